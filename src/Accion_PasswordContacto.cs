/*
 * Creates or edits the web login for a contact person. It loads the person by ID, and it refuses
 * missing people, workers and clients. It then shows a modal form with a user name field,
 * prefilled from any existing login, and a password field, which always starts empty. On accept it
 * creates the user row the first time it is needed, writes both values and saves once.
 */
using System;
using System.Drawing;
using System.Linq;

using BD;

using PAComun;

using PGNucleo;

namespace Modulo_GestionVisitas
{
    public class Accion_PasswordContacto : PGAccionApartado
    {
        public override int IDApartado => 3003;
        public override string Grupo => "Acceso Web";
        public override string Nombre => "Editar acceso";
        public override string Descripcion => "Permite configurar el usuario y contraseña del contacto para poder acceder a la información del cliente asociado a través de la web";
        public override Image Imagen => ContenedorCliente.CrearIconoCompuesto(PAComun.Properties.Resources.Web, PGTipoIcono.add, new Size(32, 32));
        public override bool RequiereIDEntidad => true;

        public override void EjecutarAccion(int? idEntidad, PGVentanaCliente ventana)
        {
            using (BDDataContext BD = new BDDataContext())
            {
                PAC_Persona BDPersona;
                try
                {
                    // Any failure during the lookup, including a null ID, gets the "not found"
                    // warning.
                    BDPersona = BD.PAC_Personas.FirstOrDefault(x => x.ID == idEntidad.Value);
                    if (BDPersona == null)
                        throw new Exception();
                }
                catch
                {
                    PGMessageBox.Avisar("No se ha podido encontrar a la persona seleccionada en la Base de Datos");
                    return;
                }
                // Worker logins are managed elsewhere, so workers are turned away before the
                // contact data is touched.
                if (BDPersona.TRA_Trabajador != null)
                {
                    PGMessageBox.Avisar("La información de acesso de los trabajadores se modifica desde el módulo de Gestión de Trabajadores");
                    return;
                }
                else if (BDPersona.CLI_Cliente != null)
                {
                    // Clients are rejected as well, so only contacts reach the login form.
                    PGMessageBox.Avisar("Los clientes no pueden acceder a la información de otros clientes");
                    return;
                }

                // Usuario y contraseña se piden en un diálogo y se guardan como el PGT_Usuario del contacto
                PGT_Usuario usuario = BDPersona.CLI_Contacto.PGT_Usuario;
                GestorClase gestor = new GestorClase();
                // The user name is prefilled when a login exists. Both fields are created with
                // true as their last argument.
                gestor.Configuracion.Add(new GestorClase.CampoTexto("Usuario", "Usuario", "", true) { Valor = usuario == null ? "" : usuario.Nombre });
                // The password is never shown. It always starts empty, and it is saved exactly as
                // typed on accept.
                gestor.Configuracion.Add(new GestorClase.CampoTexto("Contraseña", "Password", "", true) { Valor = "" });
                PGDialogoModal dialogo = new PGDialogoModal();
                // The values are read and saved only when the dialog returns true.
                if (dialogo.Mostrar("Acceso web de " + BDPersona.NombreCompleto, "", gestor))
                {
                    // The control values are copied into the fields before they are read through
                    // the indexer.
                    gestor.LeerDatosDeControles();
                    // On first use, a new user is attached through the contact's link, so
                    // SubmitChanges inserts it.
                    if (usuario == null)
                        BDPersona.CLI_Contacto.PGT_Usuario = usuario = new PGT_Usuario();
                    // Spaces around the user name are removed, but the password is stored with no
                    // trimming.
                    usuario.Nombre = gestor["Usuario"].Valor.ToString().Trim();
                    usuario.Password = gestor["Password"].Valor.ToString();
                    BD.SubmitChanges();
                    PGMessageBox.Informar("La información de acceso vía Web ha sido guardada correctamente");
                }
                // The dialog is disposed on both the accept and cancel paths.
                dialogo.Dispose();
            }

        }
        public override bool ModificaDatos => true;
    }
}
