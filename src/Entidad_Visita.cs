/*
 * Wraps one visit record and its data context for a generic entity framework. A new visit gets a
 * start time, one empty visitor row and, if one can be found, the logged-in worker as supervisor.
 * Loading fetches the visit plus the UCR and TAG resources of its vehicle and that vehicle's
 * driver. Saving also enrols visitors whose profile holds a resource of type -602. Saving and
 * deleting then notify the server. Both read the ID first, so a never-stored visit (ID 0) can be
 * told apart.
 */
using BD;
using PAComun.Clases.ModuloGestionVisitas;
using PGNucleo;
using PGNucleo.Clases.Areas.PGBuscador;
using PGNucleo.Clases.Areas.PGSesion;
using System;
using System.Linq;

namespace Modulo_GestionVisitas
{
    public class Entidad_Visita : PGEntidadBD
    {
        /// <summary>
        /// Starts as a detached empty visit so ID and NombreElemento work before NuevoBD or
        /// CargarBD replaces it.
        /// </summary>
        BD.VIS_Visita _BDVisita = new VIS_Visita();

        public BD.REC_Recurso BDUCRConductor { get => _BDUCRConductor; set => _BDUCRConductor = value; }
        public BD.REC_Recurso BDTAGConductor { get => _BDTAGConductor; set => _BDTAGConductor = value; }
        public BD.REC_Recurso BDUCRVehiculo { get => _BDUCRVehiculo; set => _BDUCRVehiculo = value; }
        public BD.REC_Recurso BDTAGVehiculo { get => _BDTAGVehiculo; set => _BDTAGVehiculo = value; }
        /// <summary>
        /// Set only by CargarBD; NuevoBD leaves them unchanged, and a reload without a vehicle
        /// keeps earlier values.
        /// </summary>
        BD.REC_Recurso _BDUCRConductor;
        BD.REC_Recurso _BDTAGConductor;
        BD.REC_Recurso _BDUCRVehiculo;
        BD.REC_Recurso _BDTAGVehiculo;

        public VIS_Visita BDVisita { get => _BDVisita; set => _BDVisita = value; }
        public override int? ID => _BDVisita.ID;
        public override PGConfigBuscador ConfiguracionBuscador
            => PAComun.Buscadores.BuscadorVisitas;
        public override string NombreTipo => Properties.Resources.Entidad_Visita_Visita;

        public override void NuevoBD()
        {
            _BDVisita = new VIS_Visita();
            _BDVisita.FechaInicio = DateTime.Now;
            _BDVisita.VIS_VisitaPersonas.Add(new VIS_VisitaPersona());
            // Queued for insertion only; the ID stays 0 until a save submits it, which
            // NombreElemento and GuardarBD rely on.
            DC.VIS_Visitas.InsertOnSubmit(_BDVisita);
            var sesion = PGFContenedorCliente.IContenedorCliente.Sesion;

            // -1 means no logged-in user; then, as when no worker matches the user, the supervisor
            // stays unset.
            if (sesion.IDUsuario != -1)
            {
                var trabajador = DC.TRA_Trabajadors.FirstOrDefault(x => x.IDUsuario == sesion.IDUsuario);
                if (trabajador != null)
                    _BDVisita.IDPersonalSupervisor = trabajador.IDPersona;
            }

        }


        public override void CargarBD(int id)
        {
            _BDVisita = DC.VIS_Visitas.FirstOrDefault(
                v => v.ID == id);

            if (BDVisita.VIS_Vehiculo != null)
            {
                // Each lookup takes the first resource matching both the owner and the type UCR or
                // TAG, or null if none.
                _BDUCRVehiculo = DC.REC_Recursos.FirstOrDefault(r => r.IDVehiculo == BDVisita.VIS_Vehiculo.ID
                 && r.IDTipoRecurso == (int)PAComun.TipoRecurso.UCR);
                _BDTAGVehiculo= DC.REC_Recursos.FirstOrDefault(r => r.IDVehiculo == BDVisita.VIS_Vehiculo.ID
                 && r.IDTipoRecurso == (int)PAComun.TipoRecurso.TAG);
                // Driver resources are searched by the person linked to the vehicle, so a vehicle
                // without a person leaves both driver fields untouched.
                if (BDVisita.VIS_Vehiculo.PAC_Persona != null)
                {
                    _BDUCRConductor = DC.REC_Recursos.FirstOrDefault
                        (r => r.IDPersona == BDVisita.VIS_Vehiculo.PAC_Persona.ID
                 && r.IDTipoRecurso == (int)PAComun.TipoRecurso.UCR);
                    _BDTAGConductor = DC.REC_Recursos.FirstOrDefault
                        (r => r.IDPersona == BDVisita.VIS_Vehiculo.PAC_Persona.ID
                 && r.IDTipoRecurso == (int)PAComun.TipoRecurso.TAG);
                }
            }
        }

        public override bool Eliminar(int id)
        {
            // Captured before deletion; 0 means the visit was never stored, so no event is sent.
            int idVisita = _BDVisita.ID;
            _BDVisita.EliminarDeBD(DC);
            DC.SubmitChanges();
            if (idVisita != 0)
            {
                PGEvento_ActualizacionVisita eventoAActualizarVisita = new PGEvento_ActualizacionVisita();
                eventoAActualizarVisita.AccionRealizada = PGEvento_ActualizacionVisita.Accion.Eliminar;
                eventoAActualizarVisita.IDVisita = _BDVisita.ID;
                PGNucleo.PGFContenedorCliente.IContenedorCliente.EnviarEventoAlServidor(eventoAActualizarVisita);
            }
            // Every path that completes returns true.
            return true;
        }

        public override void Validar() { }
        public override string NombreElemento
        {
            get
            {
                // An unsaved visit shows the new-sheet text in parentheses; a saved one shows its
                // code and start time, with the month name spelled out.
                if (_BDVisita.ID == 0) return "(" + Properties.Resources.Entidad_Visita_NuevaFichaDeVisita + ")";
                return Properties.Resources.Entidad_Visita_Visita + " " + _BDVisita.Codigo + " - "
                    + _BDVisita.FechaInicio.ToString("dd-MMMM-yyyy HH:mm");
            }
        }

        public override void GuardarBD()
        {
            // Read before saving because the save assigns the ID; 0 here selects the Nueva event.
            int idVisita = _BDVisita.ID;
            // The first save stores the visit and its visitor rows before the loop looks up
            // enrolment records by person ID.
            base.GuardarBD();
            foreach(var vp in BDVisita.VIS_VisitaPersonas)
            {
                // Only visitors whose access profile includes a resource of type -602 get an
                // enrolment record; a visitor without a profile gets none.
                if(vp.ACC_Perfil != null && vp.ACC_Perfil.ACC_Perfil_Recursos.Any(x => x.REC_Recurso.IDTipoRecurso == -602))
                {
                    // At most one enrolment is created per person; an existing record is kept
                    // unchanged, so repeated saves add none.
                    var bdProface = DC.ZK_ProfaceX_Personas.FirstOrDefault(x => x.IDPersona == vp.IDPersona);
                    if (bdProface == null)
                    {
                        // New enrolments are non-administrator with face, palm and password
                        // enabled.
                        bdProface = new ZK_ProfaceX_Persona();
                        bdProface.PAC_Persona = vp.PAC_Persona;
                        bdProface.EsAdministrador = false;
                        bdProface.UsaCara = true;
                        bdProface.UsaPalma = true;
                        bdProface.UsaPassword = true;
                        DC.ZK_ProfaceX_Personas.InsertOnSubmit(bdProface);
                    }
                }
            }
            // The second save writes the enrolment rows queued in the loop.
            base.GuardarBD();
            PGEvento_ActualizacionVisita eventoAActualizarVisita = new PGEvento_ActualizacionVisita();
            if (idVisita == 0)
            {
                eventoAActualizarVisita.AccionRealizada = PGEvento_ActualizacionVisita.Accion.Nueva;
            }
            else
            {
                eventoAActualizarVisita.AccionRealizada = PGEvento_ActualizacionVisita.Accion.GuardarVisita;
            }
            // Read after saving, so the event carries the stored ID even for a new visit.
            eventoAActualizarVisita.IDVisita = _BDVisita.ID;
            PGNucleo.PGFContenedorCliente.IContenedorCliente.EnviarEventoAlServidor(eventoAActualizarVisita);
        }
    }
}
