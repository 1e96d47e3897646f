/*
 * Records a visit's exit. It loads the visit, refuses a missing visit or one whose FechaFin is
 * already set, and shows a modal exit form. The dialog's accept handler checks the exit time
 * against the entry time. On a valid time it sets the visit's end, returns the resources, and
 * closes each visitor's access record and profile history. Those changes are made on entities from
 * this method's data context, so they are saved only if the dialog is accepted. After that, an
 * update event is sent to the server and an open visit window is refreshed.
 */
using System;
using System.Drawing;
using System.Linq;

using BD;

using PAComun;

using PGNucleo;

namespace Modulo_GestionVisitas
{
    public class Accion_RegistrarSalidaVisita : PGAccionApartado
    {
        public override int IDApartado => 14001;
        public override string Grupo => global::Modulo_GestionVisitas.Properties.Resources.Modulo_GestionVisitas_Salida;
        public override string Nombre => global::Modulo_GestionVisitas.Properties.Resources.Acciones_Apartado_RegistrarSalida;
        public override string Descripcion => global::Modulo_GestionVisitas.Properties.Resources.Acciones_Apartado_MarcaElFinDeLaVisita;
        public override Image Imagen => ContenedorCliente.CrearIconoCompuesto(PAComun.Properties.Resources.Apartado_Visitas, PGTipoIcono.Card_id, new Size(32, 32));
        public override bool RequiereIDEntidad => true;

        public override void EjecutarAccion(int? idEntidad, PGVentanaCliente ventana)
        {
            using (BDDataContext BD = new BDDataContext())
            {
                // The visit is loaded in this context so that the form and the accept handler
                // change tracked entities.
                VIS_Visita BDVisita = BD.VIS_Visitas.FirstOrDefault(v => v.ID == idEntidad.Value);
                if (BDVisita == null)
                {
                    PGMessageBox.Avisar(global::Modulo_GestionVisitas.Properties.Resources.Acciones_Apartado_ElElementoSeleccionadoYaNoSeEncuentraEnLaBaseD_Etc);
                    return;
                }

                // A non-null FechaFin means the exit was already recorded, so the visit cannot be
                // closed twice.
                if (BDVisita.FechaFin != null)
                {
                    PGMessageBox.Avisar(global::Modulo_GestionVisitas.Properties.Resources.Acciones_Apartado_LaVisitaSeleccionadaYaHaRegistradoSuSalida);
                    return;
                }                

                FRegistrarSalida FormRegistrar = new FRegistrarSalida(BDVisita);
                PGDialogoModal Dialogo = new PGDialogoModal();
                // The handler runs when the user accepts, and it makes all the entity changes
                // before Mostrar returns.
                Dialogo.OnAceptar += new PGDialogoModal.Delegate_General(d_OnAceptar);
                if (Dialogo.Mostrar(global::Modulo_GestionVisitas.Properties.Resources.Acciones_Apartado_RegistroDeSalidaDeVisita, global::Modulo_GestionVisitas.Properties.Resources.Acciones_Apartado_VisitaSeleccionada + BDVisita.Codigo, FormRegistrar))
                {
                    // The changes made by the handler are only saved here. If the dialog is
                    // cancelled, the context is disposed without saving them.
                    BD.SubmitChanges();

                    PAComun.Clases.ModuloGestionVisitas.PGEvento_ActualizacionVisita ActualizacionVisitaEvent = new PAComun.Clases.ModuloGestionVisitas.PGEvento_ActualizacionVisita();
                    // A nonzero ID is reported as an edit. For example, visit 57 sends Edicion,
                    // and only an ID of 0 would send Creacion.
                    if (idEntidad.Value != 0)
                        ActualizacionVisitaEvent.AccionRealizada = PAComun.Clases.ModuloGestionVisitas.PGEvento_ActualizacionVisita.Accion.Edicion;
                    else
                        ActualizacionVisitaEvent.AccionRealizada = PAComun.Clases.ModuloGestionVisitas.PGEvento_ActualizacionVisita.Accion.Creacion;
                    ActualizacionVisitaEvent.IDVisita = idEntidad.Value;
                    // The server is notified only after the changes are saved.
                    ContenedorCliente.EnviarEventoAlServidor(ActualizacionVisitaEvent);

                    // On accept, the form is disposed and the dialog is both closed and disposed.
                    // On cancel, both are only disposed.
                    FormRegistrar.Dispose();
                    Dialogo.Close();
                    Dialogo.Dispose();
                    if (ventana is FEntidad_Visita)
                        (ventana as FEntidad_Visita).Actualizar();
                }
                else
                {
                    FormRegistrar.Dispose();
                    Dialogo.Dispose();
                }
            }
        }
        /// <summary>
        /// Validates the exit time and applies the exit to the visit held by the form. It returns
        /// false, having changed nothing, when the exit is earlier than the entry. Otherwise it
        /// returns true.
        /// </summary>
        private bool d_OnAceptar(object sender)
        {
            var FormRegistrar = (sender as PGDialogoModal).Control as FRegistrarSalida;
            // Only a strictly earlier exit is rejected. With entry at 10:00, an exit at 09:59
            // fails and an exit at 10:00 passes.
            if (FormRegistrar.Fecha < FormRegistrar.BDVisita.FechaInicio)
            {
                PGMessageBox.Error(global::Modulo_GestionVisitas.Properties.Resources.Acciones_Apartado_LaFechaDeSalidaNoPuedeSerMenorQueLaDeEntrada);
                return false;
            }
            
            // The visit ends at the time entered in the form. The per-person records below use the
            // current clock instead.
            FormRegistrar.BDVisita.FechaFin = FormRegistrar.Fecha;
            //Desasociamos los recursos que se nos han entregado
            foreach (REC_Recurso Recurso in FormRegistrar.RecursosDevueltos)
                PAComun.Clases.Recursos.AsignacionRecurso.AsignarRecursoPersona(Recurso, null, true);
            
            // For each visitor, any access record is closed, and the profile history is closed or
            // created as a zero-length entry starting now. The visitor's link is then marked as
            // finished. Each DateTime.Now is read separately, so these timestamps can differ
            // slightly.
            foreach (VIS_VisitaPersona BDRelacion in FormRegistrar.BDVisita.VIS_VisitaPersonas)
            {
                if(BDRelacion.PAC_Persona.ACC_Persona != null) { BDRelacion.PAC_Persona.ACC_Persona.FechaFin = DateTime.Now; }
                if (BDRelacion.ACC_HistoricoPerfilPersona != null)
                    BDRelacion.ACC_HistoricoPerfilPersona.FechaFin = DateTime.Now;
                else
                    BDRelacion.ACC_HistoricoPerfilPersona = new ACC_HistoricoPerfilPersona()
                    {
                        PAC_Persona = BDRelacion.PAC_Persona,
                        ACC_Perfil = BDRelacion.PAC_Persona.ACC_Persona == null ? null : BDRelacion.PAC_Persona.ACC_Persona.ACC_Perfil,
                        FechaInicio = DateTime.Now,
                        FechaFin = DateTime.Now,
                        FechaAsignacion = DateTime.Now
                    };
                BDRelacion.VisitaFinalizada = true;


            }
            return true;
        }

        public override bool ModificaDatos => true;
    }
}
