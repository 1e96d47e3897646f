/*
 * Removes a contact's web login: it loads the person by ID in its own data context and stops with
 * a warning for a missing person, a worker, a client or a contact without a linked user. Otherwise
 * it asks for confirmation, then deletes the user row and clears the contact's link to it in one
 * SubmitChanges. A failed submit is reported to the user with the exception message.
 */
using System;
using System.Drawing;
using System.Linq;

using BD;

using PAComun;

using PGNucleo;

namespace Modulo_GestionVisitas
{
    public class Accion_EliminarPasswordContacto : PGAccionApartado
    {
        public override int IDApartado => 3003;
        public override string Grupo => "Acceso Web";
        public override string Nombre => "Eliminar acceso";
        public override string Descripcion => "Eliminar la información de acceso asociada para impedir que pueda acceder a la información de sus contactos";
        public override Image Imagen => ContenedorCliente.CrearIconoCompuesto(PAComun.Properties.Resources.Web, PGTipoIcono.remove, new Size(32, 32));
        public override bool RequiereIDEntidad => true;

        public override void EjecutarAccion(int? idEntidad, PGVentanaCliente ventana)
        {
            using (BDDataContext BD = new BDDataContext())
            {
                PAC_Persona BDPersona;
                try
                {
                    // Any exception during the lookup, including one from a null ID, gets the same
                    // "not found" warning as a missing row.
                    BDPersona = BD.PAC_Personas.FirstOrDefault(x => x.ID == idEntidad.Value);
                    if (BDPersona == null)
                        throw new Exception();
                }
                catch
                {
                    PGMessageBox.Avisar("No se ha podido encontrar a la persona seleccionada en la Base de Datos");
                    return;
                }
                // Workers and clients are checked before the contact branch, so the contact's user
                // link is only read for people who are neither.
                if (BDPersona.TRA_Trabajador != null)
                {
                    PGMessageBox.Avisar("La información de acceso de los trabajadores se modifica desde el módulo de Gestión de Trabajadores");
                    return;
                }
                else if (BDPersona.CLI_Cliente != null)
                {
                    PGMessageBox.Avisar("Los clientes no tienen información de acceso que eliminar");
                    return;
                }
                else if (BDPersona.CLI_Contacto.PGT_Usuario == null)
                {
                    PGMessageBox.Avisar("El contacto seleccionado no tiene información de acceso para el módulo Web");
                    return;
                }
                //Tiene información de acceso, preguntamos si está seguro de eliminarla                
                else if (PGMessageBox.Preguntar("Esta acción eliminará la información de acceso para el módulo Web asociada a este contacto. ¿Está seguro de que desea continuar y eliminar la información?"))
                {
                    // The deletion is only queued here and runs when SubmitChanges is called.
                    BD.PGT_Usuarios.DeleteOnSubmit(BDPersona.CLI_Contacto.PGT_Usuario);
                    // Clearing the reference keeps the contact from pointing at the row being
                    // deleted, so both changes go to the database together.
                    BDPersona.CLI_Contacto.PGT_Usuario = null;
                    try
                    {
                        BD.SubmitChanges();
                        PGMessageBox.Informar("La información de acceso vía Web ha sido eliminada correctamente");
                        return;
                    }
                    catch(Exception e)
                    {
                        // On failure the message is shown and the method ends without retrying.
                        PGMessageBox.Avisar("Se ha producido un error eliminando la información de acceso para el módulo Web del contacto :\n" + e.Message);
                    }
                }
            }
        }
        public override bool ModificaDatos => true;
    }
}
