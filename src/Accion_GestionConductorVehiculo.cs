/*
 * Assigns or removes a vehicle's driver. The vehicle is loaded in a local data context, and the
 * current driver is shown in an option dialog. Choosing the first option opens a person search,
 * and the chosen person becomes the driver. Choosing the second option leaves the vehicle without
 * a driver. Either change adds a dated history row, is saved in one SubmitChanges, and refreshes
 * an open vehicle window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using BD;

using PAComun;

using PGNucleo;

namespace Modulo_GestionVisitas
{
    public class Accion_GestionConductorVehiculo: PGAccionApartado
    {
        public override int IDApartado => 14002;
        public override string Grupo => global::Modulo_GestionVisitas.Properties.Resources.Acciones_Apartado_ConductorDelVehiculo;
        public override string Nombre => global::Modulo_GestionVisitas.Properties.Resources.Acciones_Apartado_AsignarConductor;
        public override string Descripcion => global::Modulo_GestionVisitas.Properties.Resources.Acciones_Apartado_AsignaODesasignaUnConductorAlVehiculoSeleccion_Etc;
        public override Image Imagen => ContenedorCliente.CrearIconoCompuesto(PAComun.Properties.Resources.Apartado_Contactos, PGTipoIcono.A_añadir, new Size(32, 32));
        public override bool RequiereIDEntidad => true;

        public override void EjecutarAccion(int? idEntidad, PGVentanaCliente ventana)
        {
            using (BDDataContext BD = new BDDataContext())
            {
                // If the vehicle was deleted after it was selected, the action stops with a
                // warning.
                VIS_Vehiculo BDVehiculo = BD.VIS_Vehiculos.FirstOrDefault(v => v.ID == idEntidad.Value);
                if (BDVehiculo == null)
                {
                    PGMessageBox.Avisar(global::Modulo_GestionVisitas.Properties.Resources.Acciones_Apartado_LosDatosDelVehiculoYaNoExistenEnLaBaseDeDatos);
                    return;
                }
                // The prompt text is built from either the "no driver" message or the current
                // driver's full name, followed by the "select an option" text.
                string sConductorActual = "";
                if (BDVehiculo.PAC_Persona == null)
                    sConductorActual = global::Modulo_GestionVisitas.Properties.Resources.Acciones_Apartado_ActualmenteNoEstaAsignadoANingunConductor;
                else
                    sConductorActual = global::Modulo_GestionVisitas.Properties.Resources.Acciones_Apartado_ConductorActual + ": " + BDVehiculo.PAC_Persona.NombreCompleto;
                sConductorActual = sConductorActual + global::Modulo_GestionVisitas.Properties.Resources.Acciones_Apartado_SeleccioneUnaOpcion + ":";
                // Index 0 always means "assign new driver". Index 1, "remove driver", is only
                // offered when a driver exists, so case 1 cannot be reached for a vehicle with no
                // driver.
                List<string> Opciones = new List<string>();
                Opciones.Add(global::Modulo_GestionVisitas.Properties.Resources.Acciones_Apartado_AsignarNuevoConductor);
                if (BDVehiculo.PAC_Persona != null)
                    Opciones.Add(global::Modulo_GestionVisitas.Properties.Resources.Acciones_Apartado_QuitaAlConductorActual);
                int? Opcion = PGDialogoModal.PedirOpcion(global::Modulo_GestionVisitas.Properties.Resources.Acciones_Apartado_ConductorDelVehiculo, sConductorActual, null, Opciones, 0);
                // A null choice means the dialog was dismissed, and nothing is changed.
                if (!Opcion.HasValue)
                    return;
                int? IDPersona = null;
                switch (Opcion)
                {
                    case 0:
                        // A null result from the person search cancels the action before anything
                        // is modified.
                        IDPersona = PGBuscador.BuscarElementoModal(Buscadores.DePersonas(true, true, true, false));
                        if (IDPersona == null)
                            return;
                        // The person is loaded through the same context so that the new assignment
                        // is tracked and saved by the SubmitChanges below.
                        BDVehiculo.PAC_Persona = BD.PAC_Personas.FirstOrDefault(p => p.ID == IDPersona);

                        // Every assignment is logged with the current time and the new driver,
                        // which builds up the vehicle's driver history.
                        VIS_HistoricoConductor BDHistoricoConductor = new VIS_HistoricoConductor();
                        BDHistoricoConductor.Fecha = DateTime.Now;
                        BDHistoricoConductor.PAC_Persona = BDVehiculo.PAC_Persona;
                        BDVehiculo.VIS_HistoricoConductors.Add(BDHistoricoConductor);
                        break;
                    case 1:
                        // Removal is logged too, as a history row with no person, so the history
                        // shows when the vehicle was left without a driver.
                        BDVehiculo.PAC_Persona = null;
                        VIS_HistoricoConductor BDHistoricoConductor1 = new VIS_HistoricoConductor();
                        BDHistoricoConductor1.Fecha = DateTime.Now;
                        BDHistoricoConductor1.PAC_Persona = null;
                        BDVehiculo.VIS_HistoricoConductors.Add(BDHistoricoConductor1);
                        break;
                }
                // The driver change and its history row are saved together.
                BD.SubmitChanges();
                // An open vehicle window is refreshed with the new driver ID, which is null after
                // a removal.
                if (ventana is FEntidad_Vehiculo)
                    (ventana as FEntidad_Vehiculo).ActualizarConductor(IDPersona);
            }
        }
        public override bool ModificaDatos => true;
    }
}
