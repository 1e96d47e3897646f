/*
 * Exercises the contacts section and its two web-access actions against the database. Accion opens
 * the section, loads a contact and runs the single action of the requested type. UsuarioWeb
 * follows a person to its contact and then to that contact's web user. Tests build their people
 * through Usuario helpers. They queue dialog answers before the call that opens a dialog, then
 * read a.Dialogos to see which dialogs appeared and in what order.
 */
using System;
using System.Linq;
using BD;
using PGNucleo;
using Xunit;

namespace Modulo_GestionVisitas.Tests
{
    /// <summary>
    /// Several tests create a fresh person with NuevaPersona first, so they do not depend on
    /// existing contact rows.
    /// </summary>
    public class ContactosTests
    {
        /// <summary>Runs a section action of the contacts section on that contact.</summary>
        private static void Accion<T>(Anfitrion a, int idContacto) where T : PGAccionApartado
        {
            // Loading the contact first makes it the selected entity that the section action then
            // works on.
            var v = (FEntidad_Contacto)a.Contenedor.AbrirApartado(3003);
            v.Cargar(idContacto);
            // Single throws if the section offers no action of type T, or more than one.
            a.Contenedor.EjecutarAccion(a.Contenedor.AccionesDeApartado(3003).OfType<T>().Single());
        }

        private static PGT_Usuario UsuarioWeb(int idContacto)
        {
            using (var dc = new BDDataContext())
                return dc.PAC_Personas.Single(p => p.ID == idContacto).CLI_Contacto.PGT_Usuario;
        }

        [Fact]
        public void Contacto_sin_nombre_avisa_y_con_el_se_guarda_edita_y_elimina()
        {
            // A document value from the helper, so the new contact does not clash with existing
            // rows.
            string documento = Usuario.Documento();
            using (var a = new Anfitrion())
            {
                var v = (FEntidad_Contacto)a.Contenedor.AbrirApartado(3003);
                Usuario.PulsarEnBarra(v, "Nuevo");
                GestorClase g = Anfitrion.Todos<GestorClase>(v).Single();
                g["Documento"].Valor = documento;
                // Saving fails on the missing name. The reason appears in the window's status
                // message, not in a dialog.
                Assert.False(v.GuardarCambios());
                Assert.Equal("El campo «Nombre» es obligatorio", v.MensajeEstado);

                g["Nombre"].Valor = "Rosa";
                g["Apellido1"].Valor = "Prieto";
                // The status message is passed as the assertion's text, so a failure shows why the
                // save was refused.
                Assert.True(v.GuardarCambios(), v.MensajeEstado);
                // The ID is kept after the first save. Changing Apellido2 next then checks that a
                // second save edits the same row.
                int id = v.Entidad.ID.Value;
                g["Apellido2"].Valor = "Lago";
                Assert.True(v.GuardarCambios(), v.MensajeEstado);
                using (var dc = new BDDataContext())
                {
                    PAC_Persona persona = dc.PAC_Personas.Single(p => p.ID == id);
                    Assert.Equal(new[] { "Rosa", "Prieto", "Lago", documento }, new[] { persona.Nombre, persona.Apellido1, persona.Apellido2, persona.Documento });
                    // A CLI_Contacto row shows the person was saved as a contact, not only as a
                    // person.
                    Assert.NotNull(persona.CLI_Contacto);
                }

                // Queues the yes answer for the delete confirmation, in Spanish or English.
                a.Pulsar("Sí", "Yes");
                Usuario.PulsarEnBarra(v, "Eliminar");
                // A successful delete brings the window back to list mode.
                Assert.True(v.ModoLista, v.MensajeEstado);
                using (var dc = new BDDataContext())
                    Assert.False(dc.PAC_Personas.Any(p => p.ID == id));
            }
        }

        [Fact]
        public void Contacto_con_visitas_deja_de_ser_contacto_y_conserva_la_persona()
        {
            PAC_Persona persona = Usuario.NuevaPersona("Visitante", true);
            // The open visit is what stops the person row from being deleted.
            Usuario.VisitaAbierta(persona);
            using (var a = new Anfitrion())
            {
                var v = (FEntidad_Contacto)a.Contenedor.AbrirApartado(3003);
                v.Cargar(persona.ID);
                a.Pulsar("Sí", "Yes");
                Assert.True(v.EliminarEntidad());
                using (var dc = new BDDataContext())
                    Assert.Null(dc.PAC_Personas.Single(p => p.ID == persona.ID).CLI_Contacto);
            }
        }

        [Fact]
        public void Editar_acceso_crea_y_cambia_el_usuario_web_del_contacto()
        {
            PAC_Persona contacto = Usuario.NuevaPersona("Web", true);
            using (var a = new Anfitrion())
            {
                // The first pass creates the web user and the second changes its password.
                foreach (string clave in new[] { "primera", "segunda" })
                {
                    a.AlAbrirse(f =>
                    {
                        // Returns false while the dialog has no GestorClase, so the answer waits
                        // for the access dialog.
                        GestorClase g = Anfitrion.Todos<GestorClase>(f).FirstOrDefault();
                        if (g == null)
                            return false;
                        g["Usuario"].Valor = "web" + contacto.Documento;
                        g["Password"].Valor = clave;
                        return Usuario.Pulsar(f, "Aceptar");
                    });
                    Accion<Accion_PasswordContacto>(a, contacto.ID);
                    // The confirmation after Aceptar had no queued answer. Responder recorded and
                    // closed it, so it is the last text in Dialogos.
                    Assert.Equal("Información", a.Dialogos.Last());
                }
                PGT_Usuario usuario = UsuarioWeb(contacto.ID);
                Assert.Equal(new[] { "web" + contacto.Documento, "segunda" }, new[] { usuario.Nombre, usuario.Password });
                using (var dc = new BDDataContext())
                    Assert.Equal(1, dc.PGT_Usuarios.Count(u => u.Nombre == usuario.Nombre));
            }
        }

        [Fact]
        public void Editar_acceso_no_acepta_un_campo_obligatorio_vacio()
        {
            PAC_Persona contacto = Usuario.NuevaPersona("SinClave", true);
            string aviso = null;
            using (var a = new Anfitrion())
            {
                a.AlAbrirse(f =>
                {
                    GestorClase g = Anfitrion.Todos<GestorClase>(f).FirstOrDefault();
                    if (g == null)
                        return false;
                    g["Usuario"].Valor = "web" + contacto.Documento;
                    // Aceptar with an empty password keeps the dialog open and shows the warning
                    // in a label. The label is read before Cancelar closes the dialog.
                    Usuario.Pulsar(f, "Aceptar");
                    aviso = Anfitrion.Todos<System.Windows.Forms.Label>(f).Select(l => l.Text).FirstOrDefault(t => t.StartsWith("El campo"));
                    // Returning the result of the Cancelar click consumes the answer only once the
                    // dialog could be closed.
                    return Usuario.Pulsar(f, "Cancelar");
                });
                Accion<Accion_PasswordContacto>(a, contacto.ID);
                Assert.Equal("El campo «Contraseña» es obligatorio", aviso);
                Assert.Null(UsuarioWeb(contacto.ID));
            }
        }

        [Fact]
        public void Eliminar_acceso_borra_el_usuario_web_y_avisa_si_no_lo_hay()
        {
            PAC_Persona contacto = Usuario.NuevaPersona("SinWeb", true);
            int idUsuario;
            using (var dc = new BDDataContext())
            {
                // The web user is set up directly in the database, so only the delete action is
                // under test.
                var usuario = new PGT_Usuario { Nombre = "web" + contacto.Documento, Password = "clave" };
                dc.PAC_Personas.Single(p => p.ID == contacto.ID).CLI_Contacto.PGT_Usuario = usuario;
                dc.SubmitChanges();
                idUsuario = usuario.ID;
            }
            using (var a = new Anfitrion())
            {
                a.Pulsar("Sí", "Yes");
                // The queued yes answers the confirmation. The following information dialog is
                // closed as unexpected.
                Accion<Accion_EliminarPasswordContacto>(a, contacto.ID);
                Assert.Null(UsuarioWeb(contacto.ID));
                using (var dc = new BDDataContext())
                    Assert.False(dc.PGT_Usuarios.Any(u => u.ID == idUsuario));

                // The second run finds no web user. It adds only one more dialog, a warning, and
                // no confirmation.
                Accion<Accion_EliminarPasswordContacto>(a, contacto.ID);
                // The three texts come from the first run's confirmation and information dialogs,
                // then the second run's warning.
                Assert.Equal(new[] { "Pregunta", "Información", "Aviso" }, a.Dialogos);
            }
        }

        [Fact]
        public void Un_contacto_que_es_trabajador_no_recibe_acceso_web_ni_se_elimina_aqui()
        {
            PAC_Persona persona = Usuario.NuevaPersona("Trabajador", true);
            using (var dc = new BDDataContext())
            {
                // Giving the person a worker row is what makes the section refuse changes.
                dc.PAC_Personas.Single(p => p.ID == persona.ID).TRA_Trabajador = new TRA_Trabajador();
                dc.SubmitChanges();
            }
            using (var a = new Anfitrion())
            {
                // The action shows a warning instead of the access dialog, and it creates no web
                // user.
                Accion<Accion_PasswordContacto>(a, persona.ID);
                var v = (FEntidad_Contacto)a.Contenedor.AbrirApartado(3003);
                Assert.True(Anfitrion.Todos<GestorClase>(v).Single().SoloLectura);
                // Deleting is refused with a second warning, and the contact link stays.
                Assert.False(v.EliminarEntidad());
                Assert.Equal(new[] { "Aviso", "Aviso" }, a.Dialogos);
                Assert.Null(UsuarioWeb(persona.ID));
                using (var dc = new BDDataContext())
                    Assert.NotNull(dc.PAC_Personas.Single(p => p.ID == persona.ID).CLI_Contacto);
            }
        }
    }
}
