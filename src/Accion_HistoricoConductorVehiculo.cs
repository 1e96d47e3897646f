/*
 * Shows the driver-assignment history of one vehicle in a modal report viewer. It first checks
 * that the vehicle still exists. It then takes the history search configuration, makes it run on
 * open and locks its filters. The search is restricted to the vehicle by appending a WHERE clause
 * on V.ID to the SQL view text. The report is loaded, the search is run, and the viewer is shown
 * and then disposed.
 */
using System.Drawing;
using System.Linq;

using BD;

using PAComun;

using PGNucleo;
using PGNucleo.Clases.Areas.PGBuscador;
using PGNucleo.Clases.Areas.PGConfigInforme;

namespace Modulo_GestionVisitas
{
    public class Accion_HistoricoConductorVehiculo : PGAccionApartado
    {
        public override int IDApartado => 14002;
        public override string Grupo => global::Modulo_GestionVisitas.Properties.Resources.Acciones_Apartado_ConductorDelVehiculo;
        public override string Nombre => global::Modulo_GestionVisitas.Properties.Resources.Acciones_Apartado_VerHistoricoDeConductores;
        
        public override string Descripcion => global::Modulo_GestionVisitas.Properties.Resources.Acciones_Apartado_MuestraUnListadoConLasAsignacionesDelVehiculoE_Etc;
        public override Image Imagen => ContenedorCliente.CrearIconoCompuesto(PAComun.Properties.Resources.Apartado_Contactos, PGTipoIcono.siluetas, new Size(32, 32));

        public override bool RequiereIDEntidad => true;

        public override void EjecutarAccion(int? idEntidad, PGVentanaCliente ventana)
        {
            using (BDDataContext BD = new BDDataContext())
            {
                // The vehicle is only loaded to confirm it still exists before the report is
                // built.
                VIS_Vehiculo BDVehiculo = BD.VIS_Vehiculos.FirstOrDefault(v => v.ID == idEntidad.Value);
                if (BDVehiculo == null)
                {
                    PGMessageBox.Avisar(global::Modulo_GestionVisitas.Properties.Resources.Acciones_Apartado_LosDatosDelVehiculoYaNoExistenEnLaBaseDeDatos);
                    return;
                }

                // The user cannot reconfigure this search, because the SQL view is narrowed to the
                // vehicle's integer ID by plain string concatenation.
                PGConfigBuscador BuscadorHistorico = Buscadores.HistoricoConductorVehiculos;
                BuscadorHistorico.BuscarAlIniciar = true;
                BuscadorHistorico.PermitirConfigurarBusqueda = false;
                (BuscadorHistorico as PGConfigBuscadorSQL).VistaSQL += " WHERE V.ID = " + idEntidad.Value.ToString();
                PGVisorInformes Visor = new PGVisorInformes();
                // The search panel is hidden and the report cannot be swapped, so the viewer only
                // ever shows this vehicle's history.
                Visor.MostrarBuscador = false;
                Visor.PermitirCambiarDeInforme = false;
                // The viewer is disposed once the modal dialog closes.
                using (Visor)
                {
                    Visor.CargarInforme(BuscadorHistorico, null);
                    Visor.EjecutarBusqueda();
                    Visor.ShowDialog();
                }
            }
        }
        public override bool ModificaDatos => true;
    }
}
