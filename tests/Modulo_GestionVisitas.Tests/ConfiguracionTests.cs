/*
 * Drives the entry-post configuration section through a live host window, as a user would. Each
 * test queues answers for the modal dialogs a button opens, then checks the grids and the database
 * rows that result. The Anfitrion timer answers the dialogs in queue order while a button's modal
 * loop runs. Editar, Mover and ElegirPuesto work the post editor and the posts grid by control
 * name. Puesto and Lectores read back the stored state. The first test puts the module
 * configuration back and deletes its posts in a finally block, because it changes shared rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Modulo_GestionVisitas.Apartado_Configuracion;
using PGNucleo;
using Xunit;
using static Modulo_GestionVisitas.Tests.Garita;

namespace Modulo_GestionVisitas.Tests
{
    /// <summary>
    /// Every test opens the section by its ID through the container, so the container's licence
    /// check still applies.
    /// </summary>
    public class ConfiguracionTests
    {
        [Fact]
        public void Los_puestos_de_entrada_se_crean_editan_y_eliminan_con_sus_lectores()
        {
            // The module configuration is read before anything changes, so the finally block can
            // write it back whatever fails.
            string nombre = "Puesto " + Unico(), mac = "0A" + Unico() + "0B", configuracion = Leer(dc => dc.PGT_Modulos.First(x => x.ID == 14000).Configuracion);
            var mensajes = new List<string>();
            try
            {
                using (var a = new Anfitrion())
                {
                    var ventana = (PGVentanaConfiguracion)a.Contenedor.AbrirApartado(14006);
                    // The reader must start unassigned, because the first edit moves it into the
                    // new post.
                    Assert.Contains("NX0120-0005", Lectores(ventana, "GridLectoresSinAsignar"));

                    // A new post starts with this machine's MAC, which the sample post already has; then a MAC
                    // that is not hexadecimal; each is refused with its message and the window comes back.
                    a.AlAbrirse(f => Editar(f, nombre, null, new[] { "NX0120-0005" }, null));
                    // Answers are used one per handled dialog, in the order queued. This
                    // interleaves each editor answer with the Mensaje answer for the refusal
                    // message that follows it.
                    Mensaje(a, mensajes, "OK");
                    a.AlAbrirse(f => Editar(f, null, "00-1G-2B-3C-4D-5E", null, null));
                    Mensaje(a, mensajes, "OK");
                    // Builds a valid MAC from the first twelve characters of mac, as six
                    // lower-case pairs joined by colons. For example, "0A1B2C3D4E0B" becomes
                    // "0a:1b:2c:3d:4e:0b".
                    a.AlAbrirse(f => Editar(f, null, string.Join(":", Enumerable.Range(0, 6).Select(i => mac.Substring(2 * i, 2).ToLower())), null, null));
                    // One Nuevo click drives the whole sequence. The editor is refused twice and
                    // reopened, and the third answer is accepted.
                    Boton(ventana, "pgControlPanelGestion1", "Nuevo");
                    Assert.Equal(new[] { "Ya existe un puesto con esa MAC.", "La MAC introducida no es válida." }, mensajes);
                    // The reader left the unassigned grid while the window was still unsaved. The
                    // save on the next line is what writes it.
                    Assert.DoesNotContain("NX0120-0005", Lectores(ventana, "GridLectoresSinAsignar"));
                    Assert.True(ventana.GuardarCambios());
                    // Puesto returns the reader IDs of the post with that name and MAC. Here that
                    // is exactly one link, to reader 5.
                    Assert.Equal(new[] { 5 }, Puesto(nombre, mac));

                    // Reopened: renamed, its reader swapped for another, the option to add readers unticked.
                    a.Contenedor.CerrarVentana(ventana);
                    ventana = (PGVentanaConfiguracion)a.Contenedor.AbrirApartado(14006);
                    // The post must be selected before Editar, so the edit applies to this post
                    // and its readers show in GridLectores.
                    ElegirPuesto(ventana, nombre);
                    Assert.Equal(new[] { "NX0120-0005" }, Lectores(ventana, "GridLectores"));
                    a.AlAbrirse(f => Editar(f, nombre + " bis", null, new[] { "PFX-0001" }, new[] { "NX0120-0005" }));
                    Boton(ventana, "pgControlPanelGestion1", "Editar");
                    // The option is unticked through the window's configuration manager. The XML
                    // check below shows it reaches the module row as AnadirLectoresInOut.
                    C<GestorClase>(ventana, "_GCConfiguracion")["AnadirLectores"].Valor = false;
                    Assert.True(ventana.GuardarCambios());
                    // After the swap the post holds reader 6 only, and the stored MAC has not
                    // changed.
                    Assert.Equal(new[] { 6 }, Puesto(nombre + " bis", mac));
                    Assert.Contains("<AnadirLectoresInOut>false</AnadirLectoresInOut>", Leer(dc => dc.PGT_Modulos.First(x => x.ID == 14000).Configuracion));

                    ElegirPuesto(ventana, nombre + " bis");
                    Boton(ventana, "pgControlPanelGestion1", "Eliminar");
                    Assert.True(ventana.GuardarCambios());
                    Assert.Null(Puesto(nombre + " bis", mac));
                    // Deleting the post returns its reader to the unassigned grid.
                    Assert.Contains("PFX-0001", Lectores(ventana, "GridLectoresSinAsignar"));
                    // The link rows are gone as well, not just the post.
                    Assert.False(Leer(dc => dc.VIS_PuestoEntrada_Lectors.Any(x => x.IDLector == 5 || x.IDLector == 6)));
                }
            }
            finally
            {
                // Cleanup runs even when an assertion fails.
                Cambiar(dc =>
                {
                    dc.PGT_Modulos.First(x => x.ID == 14000).Configuracion = configuracion;
                    // The link rows go first because they refer to the posts. The LIKE prefix also
                    // catches the renamed " bis" post.
                    dc.EjecutarSQL("DELETE FROM VIS_PuestoEntrada_Lector WHERE IDPuestoEntrada IN (SELECT ID FROM VIS_PuestoEntrada WHERE Nombre LIKE @n);" +
                        "DELETE FROM VIS_PuestoEntrada WHERE Nombre LIKE @n", new Npgsql.NpgsqlParameter("n", nombre + "%"));
                });
            }
        }

        [Fact]
        public void Un_puesto_nuevo_cancelado_no_se_guarda()
        {
            // Counts the posts before the test, for the comparison after the save.
            int puestos = Leer(dc => dc.VIS_PuestoEntradas.Count());
            using (var a = new Anfitrion())
            {
                var ventana = (PGVentanaConfiguracion)a.Contenedor.AbrirApartado(14006);
                // The answer succeeds only when the dialog holds the post editor and a Cancelar
                // button. Any other dialog leaves it queued.
                a.AlAbrirse(f => Anfitrion.Todos<VEditarPuestoEntrada>(f).Any() && Anfitrion.PulsarBoton(f, "Cancelar"));
                Boton(ventana, "pgControlPanelGestion1", "Nuevo");
                Assert.True(ventana.GuardarCambios());
                Assert.Equal(puestos, Leer(dc => dc.VIS_PuestoEntradas.Count()));
            }
        }

        [Fact]
        public void Un_fallo_al_cargar_los_puestos_se_avisa()
        {
            // Keeps the current value so the finally block can restore it for later tests.
            string cadena = Environment.GetEnvironmentVariable("VISITAS_BD");
            using (var a = new Anfitrion())
            {
                try
                {
                    // Copies the current connection string and swaps in a database name that does
                    // not exist.
                    Environment.SetEnvironmentVariable("VISITAS_BD", new Npgsql.NpgsqlConnectionStringBuilder(new BD.BDDataContext().CadenaConexion) { Database = "visitas_no_existe" }.ToString());
                    a.Contenedor.AbrirApartado(14006);
                    // The error dialog had no queued answer, so Responder recorded its text and
                    // closed it.
                    Assert.Contains(a.Dialogos, d => d.StartsWith("Se ha producido un error."));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("VISITAS_BD", cadena);
                }
            }
        }

        /// <summary>In the post window of a dialog: name and MAC (when given), readers moved in and out, then Aceptar.</summary>
        private static bool Editar(Form f, string nombre, string mac, string[] entran, string[] salen)
        {
            // Returns false when the dialog is not the editor, so the answer stays queued for the
            // next dialog.
            VEditarPuestoEntrada editor = Anfitrion.Todos<VEditarPuestoEntrada>(f).FirstOrDefault();
            if (editor == null)
                return false;
            if (nombre != null)
                C<TextBox>(editor, "tbNombre").Text = nombre;
            if (mac != null)
                C<TextBox>(editor, "tbMAC").Text = mac;
            // Readers are assigned before any are removed. A null list skips that move.
            Mover(editor, "GridLectoresSinAsignar", "BotonAsignar", entran);
            Mover(editor, "GridLectores", "BotonQuitar", salen);
            return Anfitrion.PulsarBoton(f, "Aceptar");
        }

        /// <summary>
        /// Selects every row whose first cell is one of the given serials, then clicks the button
        /// once for all of them. Clearing the selection first stops an earlier selection from being
        /// moved too.
        /// </summary>
        private static void Mover(Control editor, string rejilla, string boton, string[] series)
        {
            if (series == null)
                return;
            var origen = C<DataGridView>(editor, rejilla);
            origen.ClearSelection();
            foreach (DataGridViewRow fila in origen.Rows.Cast<DataGridViewRow>().Where(r => series.Contains((string)r.Cells[0].Value)))
                fila.Selected = true;
            ((Button)C<Control>(editor, boton)).PerformClick();
        }

        /// <summary>Clicks the post's row, as the user does to see its readers.</summary>
        private static void ElegirPuesto(Control ventana, string nombre)
        {
            var puestos = C<DataGridView>(ventana, "GridPuestos");
            // Single throws unless exactly one row has that name in its second column.
            DataGridViewRow fila = puestos.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == nombre);
            // Setting CurrentCell does not raise CellClick. The protected OnCellClick is therefore
            // invoked through reflection, so the window runs its click handler.
            puestos.CurrentCell = fila.Cells[1];
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(puestos, new object[] { new DataGridViewCellEventArgs(1, fila.Index) });
        }

        /// <summary>
        /// The reader serials of a grid, taken from the first column of each row in display order.
        /// </summary>
        private static List<string> Lectores(Control ventana, string rejilla) =>
            C<DataGridView>(ventana, rejilla).Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToList();

        /// <summary>The readers of the post with that name and MAC, or null when there is none.</summary>
        private static int[] Puesto(string nombre, string mac) =>
            Leer(dc => dc.VIS_PuestoEntradas.SingleOrDefault(x => x.Nombre == nombre && x.MAC == mac)?.VIS_PuestoEntrada_Lectors.Select(l => l.IDLector).ToArray());
    }
}
