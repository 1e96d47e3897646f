/*
 * Wraps one PAC_Persona and its CLI_Contacto for the framework's entity screens. NuevoBD builds a
 * new person and queues it, CargarBD loads one by key, and Eliminar decides how much of a person
 * to remove. All of this works through the base class's DC context. Rows queued by NuevoBD are
 * written only when that context's SubmitChanges is called later.
 */
using System;
using System.Linq;
using BD;
using Modulo_GestionVisitas.Properties;
using PGNucleo;
using PGNucleo.Clases.Areas.PGBuscador;

namespace Modulo_GestionVisitas
{
    /// <summary>
    /// Persona de contacto (PAC_Persona con su CLI_Contacto); el apartado 3003 y las visitas la abren
    /// por el nombre "Entidad_Contacto".
    /// </summary>
    public class Entidad_Contacto : PGEntidadBD
    {
        private PAC_Persona _BDPersona = new PAC_Persona();

        public PAC_Persona BDPersona
        {
            get { return _BDPersona; }
            set { _BDPersona = value; }
        }

        public override int? ID { get { return this._BDPersona.ID; } }

        public override PGConfigBuscador ConfiguracionBuscador
        {
            get { return PAComun.Buscadores.BuscadorContactos; }
        }

        public override string NombreTipo => Resources.Entidad_Contacto_Contacto;

        /// <summary>
        /// A person whose ID is 0 shows the type name in parentheses. Any other person shows the
        /// type name followed by NombreCompleto.
        /// </summary>
        public override string NombreElemento => _BDPersona.ID == 0 ?
            "(" + Resources.Entidad_Contacto_Contacto + ")" : Resources.Entidad_Contacto_Contacto + " " + this._BDPersona.NombreCompleto;

        public override void NuevoBD()
        {
            // Only the person is passed to InsertOnSubmit. The new CLI_Contacto reaches the
            // context through the person's reference.
            this._BDPersona = new PAC_Persona { IDTipoDocumento = -1, CLI_Contacto = new CLI_Contacto() };
            this.DC.PAC_Personas.InsertOnSubmit(this._BDPersona);
        }

        public override void CargarBD(int id)
        {
            // This replaces _BDPersona. FirstOrDefault gives null when no person has that ID.
            this._BDPersona = this.DC.PAC_Personas.FirstOrDefault(p => p.ID == id);
        }

        /// <summary>
        /// Trabajadores y clientes no se eliminan desde aquí. Una persona con actividad (visitas o
        /// accesos) deja de ser contacto pero se conserva con su histórico.
        /// </summary>
        public override bool Eliminar(int id)
        {
            PAC_Persona persona = DC.PAC_Personas.FirstOrDefault(p => p.ID == id);
            // The worker and client checks come before the activity question, so the user is never
            // asked about deleting a worker or a client.
            if (persona.TRA_Trabajador != null)
            {
                PGMessageBox.Avisar(Resources.Entidad_Contacto_ElContactoSeleccionadoEsUnTrabajadorParaElimin_Etc);
                return false;
            }
            if (persona.CLI_Cliente != null)
            {
                PGMessageBox.Avisar(Resources.Entidad_Contacto_ElContactoSeleccionadoEsUnClienteParaEliminarl_Etc);
                return false;
            }
            // Activity means at least one VIS_VisitaPersonas row or one ACC_Accesos row.
            bool conActividad = persona.VIS_VisitaPersonas.Any() || persona.ACC_Accesos.Any();
            if (conActividad && !PGMessageBox.Preguntar(Resources.Entidad_Contacto_PreguntarEliminarContactoConActividad))
            {
                PGMessageBox.Informar(Resources.Entidad_Contacto_ElUsuarioHaCanceladoLaEliminacionDelContacto);
                return false;
            }
            try
            {
                // With activity, only the CLI_Contacto row is deleted and the person row stays
                // with its history. For example, a person with two visits keeps the PAC_Persona
                // row and stops being a contact. Without activity, both rows go.
                if (persona.CLI_Contacto != null)
                    DC.CLI_Contactos.DeleteOnSubmit(persona.CLI_Contacto);
                if (!conActividad)
                    DC.PAC_Personas.DeleteOnSubmit(persona);
                // Both deletes are written in this single call. A failure is shown with the
                // exception's message and returns false.
                DC.SubmitChanges();
            }
            catch (Exception e)
            {
                PGMessageBox.Avisar(Resources.Entidad_Contacto_ErrorEliminadoContactoBD + "\n" + e.Message);
                return false;
            }
            return true;
        }

        public override void Validar()
        {

        }
    }
}
