/*
 * Tests the visit window, which section 14001 opens as FEntidad_Visita, end to end through the
 * test host, along with the helpers they share. Usuario imitates a user: it writes people and open
 * visits straight to the database, presses buttons by their text, picks rows in search dialogs and
 * fills visitor rows, waiting until a row has looked up the typed document. Oyente<T> is a window
 * that records the events of one class while it exists. Each test seeds data, opens the window,
 * answers dialogs through AlAbrirse callbacks set before the step that opens them, saves, then
 * checks a fresh BDDataContext and the events heard.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BD;
using Modulo_GestionVisitas.ControlesVisitas;
using PAComun.Clases.ModuloGestionVisitas;
using PGNucleo;
using Xunit;

using static Modulo_GestionVisitas.Tests.Anfitrion;

namespace Modulo_GestionVisitas.Tests
{
    /// <summary>What the user does on the visit, vehicle and contact windows, for these tests.</summary>
    internal static class Usuario
    {

        /// <summary>
        /// A T followed by the first eight hex digits of a new Guid in upper case, for example
        /// T3F9A0C1B. It serves as a document number and as the suffix of plates and card codes, so
        /// repeated runs do not clash.
        /// </summary>
        public static string Documento() => "T" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();

        /// <summary>A person with a unique document (a client's contact if asked), written straight to the database.</summary>
        public static PAC_Persona NuevaPersona(string nombre, bool contacto = false)
        {
            using (var dc = new BDDataContext())
            {
                var p = new PAC_Persona { Nombre = nombre, Apellido1 = "Prueba", Documento = Documento(), IDTipoDocumento = 1 };
                if (contacto)
                    p.CLI_Contacto = new CLI_Contacto { IDCliente = 2 };
                dc.PAC_Personas.InsertOnSubmit(p);
                // The returned entity keeps the ID that SubmitChanges assigned, and callers use it
                // after this context is disposed.
                dc.SubmitChanges();
                return p;
            }
        }

        /// <summary>Presses the visible, enabled button with that text (false if there is none).</summary>
        public static bool Pulsar(Control raiz, string texto)
        {
            // Ampersands are removed, so a mnemonic text like &Aceptar still matches Aceptar.
            // Hidden or disabled buttons are skipped, so false can also mean the button is not
            // usable yet.
            Button boton = Anfitrion.Todos<Button>(raiz).FirstOrDefault(b => b.Visible && b.Enabled && b.Text.Replace("&", "") == texto);
            boton?.PerformClick();
            return boton != null;
        }

        /// <summary>Presses the visible tool bar button with that text.</summary>
        public static void PulsarEnBarra(Control raiz, string texto) =>
            Anfitrion.Todos<ToolStrip>(raiz).SelectMany(b => b.Items.Cast<ToolStripItem>()).First(i => i.Visible && i.Text == texto).PerformClick();

        /// <summary>
        /// In a search dialog, picks the row with that ID and accepts; when the search has run and
        /// the row is not there, cancels (false while the rows are not there yet).
        /// </summary>
        public static bool ElegirEnBuscador(Form dialogo, int id)
        {
            DataGridView rejilla = Anfitrion.Todos<DataGridView>(dialogo).FirstOrDefault();
            // A grid with no DataSource means the search has not loaded yet, so the caller gets
            // false and can try again.
            if (rejilla?.DataSource == null)
                return false;
            // Matches on the ID column of the bound DataRowView. Rows bound to anything else are
            // ignored.
            DataGridViewRow fila = rejilla.Rows.Cast<DataGridViewRow>()
                .FirstOrDefault(f => f.DataBoundItem is DataRowView v && Convert.ToInt32(v.Row["ID"]) == id);
            if (fila == null)
                return Pulsar(dialogo, "Cancelar");
            // Setting CurrentCell selects the row. The first visible cell is used because WinForms
            // throws when CurrentCell is set to a hidden cell, such as one in a hidden ID column.
            rejilla.CurrentCell = fila.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            return Pulsar(dialogo, "Aceptar");
        }

        /// <summary>A mouse click on a grid cell.</summary>
        public static void Clic(DataGridView rejilla, int fila, string columna)
        {
            rejilla.CurrentCell = rejilla.Rows[fila].Cells[columna];
            // OnCellMouseClick is protected, so it is invoked through reflection to raise
            // CellMouseClick as a real left click would. The cell is made current first because
            // handlers may read CurrentCell.
            typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(rejilla, new object[]
                { new DataGridViewCellMouseEventArgs(rejilla.Columns[columna].Index, fila, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)) });
        }

        /// <summary>Types a document into a visitor row, waits for the row to look it up and picks the profile.</summary>
        public static ControlVisitaPersona Visitante(ControlVisitaPersona fila, string documento, string perfil = "Visitas")
        {
            // The name button's text and visibility show what the row's document lookup found.
            Button nombre = Anfitrion.Campo<Button>(fila, "_BNuevo");
            Anfitrion.Campo<TextBox>(fila, "_ENIF").Text = documento;
            // Waits until the lookup settles. For an empty document, the row must be empty and the
            // name button hidden. Otherwise, the row must hold the person with that document, or
            // stay empty with the button text starting with Desconocido for an unknown document.
            Esperar(() => documento == "" ? fila.Vacio && !nombre.Visible
                : fila.BDVisitaPersona.PAC_Persona?.Documento == documento || fila.Vacio && nombre.Text.StartsWith("Desconocido"));
            var combo = Anfitrion.Campo<ComboBox>(fila, "_CBPerfil");
            // The profile is chosen only when a person was found. Passing null leaves the combo
            // untouched, for tests that then pick Crear Perfil Temporal themselves.
            if (perfil != null && !fila.Vacio)
                combo.SelectedItem = combo.Items.Cast<ACC_Perfil>().First(p => p.Nombre == perfil);
            return fila;
        }

        public static List<ControlVisitaPersona> Filas(Control ventana) => Anfitrion.Todos<ControlVisitaPersona>(ventana).ToList();

        public static ControlVisitaPersona NuevaFila(Control ventana)
        {
            // The added row is taken to be the last ControlVisitaPersona found under the window.
            Pulsar(ventana, "Añadir visitante");
            return Filas(ventana).Last();
        }

        /// <summary>An open visit of one person with the Visitas profile, written straight to the database.</summary>
        public static int VisitaAbierta(PAC_Persona persona, string empresa = "Prueba")
        {
            using (var dc = new BDDataContext())
            {
                // The person is loaded again in this context so the new rows can reference it.
                var p = dc.PAC_Personas.First(x => x.ID == persona.ID);
                // Started an hour ago, so the visit is open and the current time falls after its
                // start.
                var visita = new VIS_Visita { FechaInicio = DateTime.Now.AddHours(-1), Empresa = empresa, IDPersonaContacto = 1 };
                // The visitor gets profile 1, validity until leaving and a profile history row.
                // The person's access is set to the same profile just below.
                visita.VIS_VisitaPersonas.Add(new VIS_VisitaPersona { PAC_Persona = p, IDPerfil = 1, EliminarPerfil = ControlVisitaPersona.ValidezHastaSalida,
                    ACC_HistoricoPerfilPersona = new ACC_HistoricoPerfilPersona { PAC_Persona = p, IDPerfil = 1, FechaAsignacion = DateTime.Now } });
                p.ACC_Persona = new ACC_Persona { IDPerfil = 1 };
                dc.VIS_Visitas.InsertOnSubmit(visita);
                dc.SubmitChanges();
                return visita.ID;
            }
        }
    }

    /// <summary>Hears the events of one class, as the gate screen does.</summary>
    internal class Oyente<T> : PGVentana, PGIReceptorEventos where T : PGEvento
    {
        public Oyente()
        {
            // The handle is created here because this window is never shown.
            CreateHandle();
        }

        public List<T> Eventos { get; } = new List<T>();
        public List<Type> ClasesEventoRecepcion => new List<Type> { typeof(T) };
        public bool RequiereConexionConServidor => false;
        /// <summary>
        /// The cast to T relies on deliveries being limited to the class listed in
        /// ClasesEventoRecepcion.
        /// </summary>
        public void ProcesarEvento(PGEvento evento) => Eventos.Add((T)evento);
    }

    public class VisitasTests
    {
        [Fact]
        public void Nueva_visita_con_un_visitante_conocido_y_otro_desconocido_guarda_visitantes_perfiles_y_avisa()
        {
            PAC_Persona conocida = Usuario.NuevaPersona("Conocida");
            string documentoNuevo = Usuario.Documento();
            using (var a = new Anfitrion())
            using (var oyente = new Oyente<PGEvento_ActualizacionVisita>())
            {
                var v = (FEntidad_Visita)a.Contenedor.AbrirApartado(14001);
                // Cargar(null) starts a new visit with a single blank visitor row, as
                // Filas(v).Single() below relies on.
                v.Cargar(null);
                var g = Anfitrion.Campo<GestorClase>(v, "_GCVisita");
                // Set before the contact button is pressed, since that button opens the search.
                // The callback picks the row with ID 1, and the saved IDPersonaContacto checks it
                // later.
                a.AlAbrirse(f => Usuario.ElegirEnBuscador(f, 1));
                Usuario.Pulsar(g, "Ninguno, pulse para asignar");
                g["Empresa"].Valor = "Empresa visitante";
                g["Observaciones"].Valor = "Reunión";
                ControlVisitaPersona primera = Usuario.Visitante(Usuario.Filas(v).Single(), conocida.Documento);
                // The second row gets a document nobody has yet, so it stays empty and its name
                // button offers to add the person.
                ControlVisitaPersona nueva = Usuario.Visitante(Usuario.NuevaFila(v), documentoNuevo);
                // Fills the new-person form opened by the Desconocido button, setting only Nombre
                // before accepting. It returns false until the form's GestorClase exists.
                a.AlAbrirse(f =>
                {
                    GestorClase ficha = Anfitrion.Todos<GestorClase>(f).FirstOrDefault();
                    if (ficha == null)
                        return false;
                    ficha["Nombre"].Valor = "Nueva";
                    return Usuario.Pulsar(f, "Aceptar");
                });
                Usuario.Pulsar(nueva, "Desconocido, pulse para añadir");
                // Typing the same document again now finds the person just created and sets the
                // Visitas profile.
                Usuario.Visitante(nueva, documentoNuevo);
                // Validity: one until leaving, the other until a date.
                Anfitrion.Campo<ComboBox>(primera, "_CBCaducidad").SelectedValue = ControlVisitaPersona.ValidezHastaSalida;
                Anfitrion.Campo<ComboBox>(nueva, "_CBCaducidad").SelectedValue = ControlVisitaPersona.ValidezHastaFecha;
                // Tomorrow at 18:00, a time later than the visit's start.
                DateTime fin = DateTime.Today.AddDays(1).AddHours(18);
                Anfitrion.Campo<DateTimePicker>(nueva, "_DTFechaFinVisita").Value = fin;

                Assert.True(v.GuardarCambios(), v.MensajeEstado);
                int id = v.Entidad.ID.Value;
                using (var dc = new BDDataContext())
                {
                    VIS_Visita visita = dc.VIS_Visitas.Single(x => x.ID == id);
                    // The contact ID matches the row picked in the search above.
                    Assert.Equal(new object[] { 1, "Empresa visitante", "Reunión" }, new object[] { visita.IDPersonaContacto, visita.Empresa, visita.Observaciones });
                    PAC_Persona creada = dc.PAC_Personas.Single(p => p.Documento == documentoNuevo);
                    Assert.Equal("Nueva", creada.Nombre);
                    Assert.Equal(new[] { conocida.ID, creada.ID }, visita.VIS_VisitaPersonas.Select(vp => vp.IDPersona).OrderBy(x => x));
                    foreach (VIS_VisitaPersona vp in visita.VIS_VisitaPersonas)
                    {
                        // Only the created person was given a date. The known person must keep a
                        // null end date on both the access and the history row.
                        bool hastaFecha = vp.IDPersona == creada.ID;
                        Assert.Equal(1, vp.IDPerfil);
                        Assert.Equal(hastaFecha ? ControlVisitaPersona.ValidezHastaFecha : ControlVisitaPersona.ValidezHastaSalida, vp.EliminarPerfil);
                        Assert.Equal(1, vp.PAC_Persona.ACC_Persona.IDPerfil);
                        Assert.Equal(hastaFecha ? fin : (DateTime?)null, vp.PAC_Persona.ACC_Persona.FechaFin);
                        Assert.Equal(hastaFecha ? fin : (DateTime?)null, vp.ACC_HistoricoPerfilPersona.FechaFin);
                    }
                }
                // The listener, created alongside the host, heard a Nueva update event for this
                // visit's ID.
                Assert.Contains(oyente.Eventos, e => e.IDVisita == id && e.AccionRealizada == PGEvento_ActualizacionVisita.Accion.Nueva);
            }
        }

        [Fact]
        public void La_fecha_de_fin_elegida_se_conserva_al_anadir_otro_visitante()
        {
            PAC_Persona primera = Usuario.NuevaPersona("ConFecha"), segunda = Usuario.NuevaPersona("SinFecha");
            using (var a = new Anfitrion())
            {
                var v = (FEntidad_Visita)a.Contenedor.AbrirApartado(14001);
                v.Cargar(null);
                ControlVisitaPersona fila = Usuario.Visitante(Usuario.Filas(v).Single(), primera.Documento);
                Anfitrion.Campo<ComboBox>(fila, "_CBCaducidad").SelectedValue = ControlVisitaPersona.ValidezHastaFecha;
                DateTime fin = DateTime.Today.AddDays(1).AddHours(18);
                Anfitrion.Campo<DateTimePicker>(fila, "_DTFechaFinVisita").Value = fin;
                // The second visitor is added after the first row's date was set, and this must
                // not reset that date.
                Usuario.Visitante(Usuario.NuevaFila(v), segunda.Documento);
                Assert.True(v.GuardarCambios(), v.MensajeEstado);
                using (var dc = new BDDataContext())
                {
                    VIS_VisitaPersona vp = dc.VIS_VisitaPersonas.Single(x => x.IDVisita == v.Entidad.ID && x.IDPersona == primera.ID);
                    // Both the person's access and the history row keep the chosen end date.
                    Assert.Equal(new DateTime?[] { fin, fin }, new[] { vp.PAC_Persona.ACC_Persona.FechaFin, vp.ACC_HistoricoPerfilPersona.FechaFin });
                }
            }
        }

        [Fact]
        public void Una_visita_guardada_o_reabierta_sin_cambios_no_pregunta_al_volver_ni_pone_fin_al_acceso()
        {
            PAC_Persona persona = Usuario.NuevaPersona("HastaSalida");
            using (var a = new Anfitrion())
            {
                var v = (FEntidad_Visita)a.Contenedor.AbrirApartado(14001);
                v.Cargar(null);
                ControlVisitaPersona fila = Usuario.Visitante(Usuario.Filas(v).Single(), persona.Documento);
                Anfitrion.Campo<ComboBox>(fila, "_CBCaducidad").SelectedValue = ControlVisitaPersona.ValidezHastaSalida;
                Assert.True(v.GuardarCambios(), v.MensajeEstado);
                int id = v.Entidad.ID.Value;
                // Goes back to the list and reopens the saved visit twice. No dialog may appear,
                // because nothing changed.
                for (int vez = 0; vez < 2; vez++)
                {
                    Usuario.PulsarEnBarra(v, "Volver a la lista");
                    Assert.True(v.ModoLista);
                    Assert.True(v.SeleccionarEnLista(id));
                    v.AbrirSeleccionado();
                }
                Assert.Empty(a.Dialogos);
                // Saving again without changes must leave both end dates null, since the validity
                // is until leaving.
                Assert.True(v.GuardarCambios(), v.MensajeEstado);
                using (var dc = new BDDataContext())
                {
                    VIS_VisitaPersona vp = dc.VIS_VisitaPersonas.Single(x => x.IDVisita == id);
                    Assert.Equal(new DateTime?[] { null, null }, new[] { vp.PAC_Persona.ACC_Persona.FechaFin, vp.ACC_HistoricoPerfilPersona.FechaFin });
                }
            }
        }

        [Fact]
        public void Guardar_avisa_del_cambio_de_accesos_tambien_al_visitante_quitado()
        {
            PAC_Persona quitada = Usuario.NuevaPersona("Quitada"), nueva = Usuario.NuevaPersona("Entra");
            // The visit starts with the person who is about to be removed.
            int id = Usuario.VisitaAbierta(quitada);
            using (var a = new Anfitrion())
            using (var oyente = new Oyente<PAComun.ModuloGestionAccesos.Evento_CambioAccesosPersonas>())
            {
                var v = (FEntidad_Visita)a.Contenedor.AbrirApartado(14001);
                v.Cargar(id);
                // Clearing the document empties the first row, which takes that visitor out.
                Usuario.Visitante(Usuario.Filas(v)[0], "");
                Usuario.Visitante(Usuario.NuevaFila(v), nueva.Documento);
                Assert.True(v.GuardarCambios(), v.MensajeEstado);
                // A single access change event lists both the removed person and the added one.
                Assert.Equal(new[] { quitada.ID, nueva.ID }, oyente.Eventos.Single().IDPersonas.OrderBy(x => x));
            }
        }

        [Fact]
        public void Guardar_una_visita_con_un_visitante_sin_perfil_no_falla_tras_el_primer_envio()
        {
            PAC_Persona persona = Usuario.NuevaPersona("SinPerfil");
            using (new Anfitrion())
            {
                // Uses Entidad_Visita directly, without the window. NuevoBD creates one visitor
                // row, which gets a person but no profile.
                var entidad = new Entidad_Visita();
                entidad.NuevoBD();
                entidad.BDVisita.VIS_VisitaPersonas.Single().PAC_Persona = entidad.DC.PAC_Personas.Single(p => p.ID == persona.ID);
                entidad.GuardarBD();
                using (var dc = new BDDataContext())
                    Assert.Null(dc.VIS_VisitaPersonas.Single(vp => vp.IDVisita == entidad.BDVisita.ID).IDPerfil);
            }
        }

        [Fact]
        public void Una_visita_con_perfil_ordinario_no_lo_toma_por_temporal()
        {
            int id = Usuario.VisitaAbierta(Usuario.NuevaPersona("Ordinario"));
            using (var a = new Anfitrion())
            {
                var v = (FEntidad_Visita)a.Contenedor.AbrirApartado(14001);
                v.Cargar(id);
                // The profile written by VisitaAbierta is not listed as temporary, and the
                // validity combo stays enabled.
                Assert.Empty(v.PerfilesTemporales);
                Assert.True(Anfitrion.Campo<ComboBox>(Usuario.Filas(v).Single(), "_CBCaducidad").Enabled);
            }
        }

        [Fact]
        public void Cerrar_la_ventana_de_visita_para_sus_temporizadores()
        {
            PAC_Persona visitante = Usuario.NuevaPersona("Abierta"), otra = Usuario.NuevaPersona("Tecleada");
            int id = Usuario.VisitaAbierta(visitante);
            string matricula = "M" + Usuario.Documento();
            using (var dc = new BDDataContext())
            {
                dc.VIS_Vehiculos.InsertOnSubmit(new VIS_Vehiculo { Matricula = matricula });
                dc.SubmitChanges();
            }
            using (var a = new Anfitrion())
            {
                var v = (FEntidad_Visita)a.Contenedor.AbrirApartado(14001);
                v.Cargar(id);
                var entidad = (Entidad_Visita)v.Entidad;
                ControlVisitaPersona fila = Usuario.Filas(v).Single();
                // Typed just before the window is closed: nothing may look them up afterwards.
                Anfitrion.Campo<TextBox>(fila, "_ENIF").Text = otra.Documento;
                Anfitrion.Campo<TextBox>(v, "_EMatricula").Text = matricula;
                // Closing from the container's toolbar disposes the visitor rows.
                Usuario.PulsarEnBarra(a.Contenedor, "Cerrar");
                Assert.True(fila.IsDisposed);
                // The condition never holds, so this only waits out the 1500 timeout and gives any
                // pending timer time to fire.
                Anfitrion.Esperar(() => false, 1500);
                // The row still holds the original visitor and the visit has no vehicle, so
                // neither typed value was acted on after closing.
                Assert.Equal(visitante.ID, fila.BDVisitaPersona.PAC_Persona.ID);
                Assert.Null(entidad.BDVisita.VIS_Vehiculo);
            }
        }

        [Fact]
        public void Crear_perfil_temporal_elige_lectores_en_el_selector_de_accesos()
        {
            PAC_Persona persona = Usuario.NuevaPersona("Temporal");
            var elegidos = new List<int>();
            // Starts as true, so the assertion below fails if the callback never reads the cell.
            bool puertaMarcada = true;
            using (var a = new Anfitrion())
            {
                var v = (FEntidad_Visita)a.Contenedor.AbrirApartado(14001);
                v.Cargar(null);
                ControlVisitaPersona fila = Usuario.Visitante(Usuario.Filas(v).Single(), persona.Documento, null);
                // In the access selector, waits for the resource grid to fill and reads whether
                // resource 5 is already selected. It then clicks that resource's Seleccionado
                // cell, records every access listed in pgGridAccesos, and accepts.
                a.AlAbrirse(f =>
                {
                    DataGridView recursos = Anfitrion.Todos<DataGridView>(f).FirstOrDefault(d => d.Name == "pgGridRecursos");
                    if (recursos == null || recursos.Rows.Count == 0)
                        return false;
                    // The office door is not preselected; a click on its row adds it.
                    int puerta = recursos.Rows.Cast<DataGridViewRow>().First(r => (int)r.Cells["ID_Recurso"].Value == 5).Index;
                    puertaMarcada = (bool)recursos.Rows[puerta].Cells["Seleccionado"].Value;
                    Usuario.Clic(recursos, puerta, "Seleccionado");
                    elegidos.AddRange(Anfitrion.Todos<DataGridView>(f).Single(d => d.Name == "pgGridAccesos").Rows.Cast<DataGridViewRow>().Select(r => (int)r.Cells["ID_Acceso"].Value));
                    return Usuario.Pulsar(f, "Aceptar");
                });
                var combo = Anfitrion.Campo<ComboBox>(fila, "_CBPerfil");
                // Choosing Crear Perfil Temporal opens the selector. Afterwards the row's profile
                // is a new one whose name starts with PerfilTemporal.
                combo.SelectedItem = combo.Items.Cast<ACC_Perfil>().Single(p => p.Nombre == "Crear Perfil Temporal");
                ACC_Perfil temporal = fila.Perfil;
                Assert.False(puertaMarcada);
                Assert.StartsWith("PerfilTemporal", temporal.Nombre);
                Assert.True(v.GuardarCambios(), v.MensajeEstado);

                using (var dc = new BDDataContext())
                {
                    ACC_Perfil perfil = dc.ACC_Perfils.Single(p => p.ID == temporal.ID);
                    Assert.True(perfil.Temporal);
                    Assert.Contains(5, elegidos);
                    // The saved profile's resources equal the accesses recorded in the dialog,
                    // compared as sorted lists.
                    Assert.Equal(elegidos.OrderBy(x => x), perfil.ACC_Perfil_Recursos.Select(r => r.IDRecurso).OrderBy(x => x));
                    Assert.Equal(temporal.ID, dc.VIS_VisitaPersonas.Single(vp => vp.IDVisita == v.Entidad.ID).IDPerfil);
                    ACC_Persona acceso = dc.PAC_Personas.Single(p => p.ID == persona.ID).ACC_Persona;
                    Assert.Equal(temporal.ID, acceso.IDPerfil);
                    // The person's access points to the temporary profile and has an end date set.
                    Assert.NotNull(acceso.FechaFin);
                }
            }
        }

        [Fact]
        public void En_el_plano_de_accesos_una_zona_estrecha_no_encoge_los_iconos_de_las_demas()
        {
            PAC_Persona persona = Usuario.NuevaPersona("Plano");
            var tamaños = new List<SizeF>();
            using (var a = new Anfitrion())
            {
                var v = (FEntidad_Visita)a.Contenedor.AbrirApartado(14001);
                v.Cargar(null);
                ControlVisitaPersona fila = Usuario.Visitante(Usuario.Filas(v).Single(), persona.Documento, null);
                a.AlAbrirse(f =>
                {
                    TreeView arbol = Anfitrion.Todos<TreeView>(f).FirstOrDefault();
                    PAComun.Zonas.PAVisorPlano visor = Anfitrion.Todos<PAComun.Zonas.PAVisorPlano>(f).FirstOrDefault();
                    if (arbol == null || arbol.Nodes.Count == 0 || visor == null)
                        return false;
                    // The plan pane narrowed: the site's two buildings side by side are narrower than an icon.
                    visor.Dock = DockStyle.None;
                    visor.Size = new Size(130, 300);
                    Func<TreeNodeCollection, IEnumerable<TreeNode>> nodos = null;
                    // A recursive flattening of every tree node. The variable is declared as null
                    // first so the lambda can refer to itself.
                    nodos = n => n.Cast<TreeNode>().SelectMany(x => new[] { x }.Concat(nodos(x.Nodes)));
                    foreach (string zona in new[] { "Oficinas", "Recinto", "Garita principal" })
                        arbol.SelectedNode = nodos(arbol.Nodes).First(x => x.Text == zona);
                    // Collects the size of every child of every object in the scene.
                    tamaños.AddRange(visor.Escena.Objetos.SelectMany(o => o.Hijos).Select(i => i.Area.Size));
                    return Usuario.Pulsar(f, "Cancelar");
                });
                var combo = Anfitrion.Campo<ComboBox>(fila, "_CBPerfil");
                combo.SelectedItem = combo.Items.Cast<ACC_Perfil>().Single(p => p.Nombre == "Crear Perfil Temporal");
            }
            // The gate zone alone is wide enough for its four readers at full size.
            Assert.Equal(Enumerable.Repeat(new SizeF(56, 56), 4), tamaños);
        }

        [Fact]
        public void Vehiculo_de_la_visita_se_registra_con_su_conductor_y_sus_recursos()
        {
            PAC_Persona conductor = Usuario.NuevaPersona("Conductor");
            PAC_Persona acompanante = Usuario.NuevaPersona("Acompañante");
            string matricula = "M" + Usuario.Documento();
            // Two free resources are created before the window opens, so the search dialogs can
            // pick them by ID.
            var ucr = new REC_Recurso { Nombre = "UCR " + matricula, IDTipoRecurso = -3 };
            var tag = new REC_Recurso { Nombre = "TAG " + matricula, IDTipoRecurso = -31 };
            using (var dc = new BDDataContext())
            {
                dc.REC_Recursos.InsertOnSubmit(ucr);
                dc.REC_Recursos.InsertOnSubmit(tag);
                dc.SubmitChanges();
            }
            object matriculaEnFicha = null;
            using (var a = new Anfitrion())
            {
                var v = (FEntidad_Visita)a.Contenedor.AbrirApartado(14001);
                v.Cargar(null);
                Usuario.Visitante(Usuario.Filas(v).Single(), acompanante.Documento);
                Usuario.Visitante(Usuario.NuevaFila(v), conductor.Documento);
                Anfitrion.Campo<TextBox>(v, "_EMatricula").Text = matricula;
                var registrar = Anfitrion.Campo<Button>(v, "_BRegistrarVehiculo");
                // An unknown plate makes the register button appear once its lookup ends.
                Assert.True(Anfitrion.Esperar(() => registrar.Visible));
                // The vehicle form opened by the register button must arrive with the typed plate.
                // The callback records that plate and sets the model.
                a.AlAbrirse(f =>
                {
                    GestorClase ficha = Anfitrion.Todos<GestorClase>(f).FirstOrDefault();
                    if (ficha == null)
                        return false;
                    matriculaEnFicha = ficha["Matricula"].Valor;
                    ficha["Modelo"].Valor = "Furgoneta";
                    return Usuario.Pulsar(f, "Aceptar");
                });
                registrar.PerformClick();
                Assert.Equal(matricula, matriculaEnFicha);
                var conductores = Anfitrion.Campo<ComboBox>(v, "_CBConductor");
                // The driver combo lists the visitors in row order, so index 1 is the person meant
                // to drive.
                Assert.Equal(new[] { acompanante.ID, conductor.ID }, conductores.Items.Cast<PAC_Persona>().Select(p => p.ID));
                conductores.SelectedIndex = 1;
                // Each picker button opens a search, and the callback chooses the resource created
                // above.
                a.AlAbrirse(f => Usuario.ElegirEnBuscador(f, ucr.ID));
                Anfitrion.Campo<Button>(v, "_BUCRVehiculo").PerformClick();
                a.AlAbrirse(f => Usuario.ElegirEnBuscador(f, tag.ID));
                Anfitrion.Campo<Button>(v, "_BTAGConductor").PerformClick();
                Assert.True(v.GuardarCambios(), v.MensajeEstado);

                using (var dc = new BDDataContext())
                {
                    VIS_Vehiculo vehiculo = dc.VIS_Visitas.Single(x => x.ID == v.Entidad.ID).VIS_Vehiculo;
                    Assert.Equal(new object[] { matricula, "Furgoneta", conductor.ID }, new object[] { vehiculo.Matricula, vehiculo.Modelo, vehiculo.IDPersonaConductor });
                    // Saving recorded one driver history row and linked the UCR to the vehicle and
                    // the TAG to the driver.
                    Assert.Equal(conductor.ID, vehiculo.VIS_HistoricoConductors.Single().IDPersona);
                    Assert.Equal(vehiculo.ID, dc.REC_Recursos.Single(r => r.ID == ucr.ID).IDVehiculo);
                    Assert.Equal(conductor.ID, dc.REC_Recursos.Single(r => r.ID == tag.ID).IDPersona);
                }
            }
        }

        [Fact]
        public void Tarjeta_leida_con_la_visita_abierta_se_asigna_al_visitante_y_no_al_contacto()
        {
            PAC_Persona persona = Usuario.NuevaPersona("Tarjeta");
            string codigo = "C" + Usuario.Documento();
            int idVisita = Usuario.VisitaAbierta(persona);
            using (var a = new Anfitrion())
            {
                var v = (FEntidad_Visita)a.Contenedor.AbrirApartado(14001);
                v.Cargar(idVisita);
                // An exit reader (to zone -2) is not a desk where cards are given: nothing happens.
                a.Contenedor.PanelLectores.PasarTarjeta("NX0120-0004", codigo);
                Assert.Empty(a.Dialogos);
                // Answers Sí or Yes to the confirmation that the next card read raises.
                a.Pulsar("Sí", "Yes");
                a.Contenedor.PanelLectores.PasarTarjeta("NX0120-0003", codigo);
                // The card read on the second reader becomes the code of the only visitor row.
                Assert.Equal(codigo, Usuario.Filas(v).Single().Codigo);
                using (var dc = new BDDataContext())
                    Assert.Equal(persona.ID, dc.REC_Recursos.Single(r => r.Codigo == codigo && r.IDTipoRecurso == -2).IDPersona);

                // The only visitor holds a card now: a second card finds no one to give it to.
                a.Contenedor.PanelLectores.PasarTarjeta("NX0120-0003", codigo + "B");
                // The last dialog is a notice, and the second card is not created.
                Assert.Equal("Aviso", a.Dialogos.Last());
                using (var dc = new BDDataContext())
                    Assert.False(dc.REC_Recursos.Any(r => r.Codigo == codigo + "B"));
            }
        }

        [Fact]
        public void Documento_escaneado_crea_la_persona_desconocida_y_encuentra_la_conocida()
        {
            PAC_Persona conocida = Usuario.NuevaPersona("Escaneada");
            string documentoNuevo = Usuario.Documento();
            string desconocido = Path.Combine(Path.GetTempPath(), documentoNuevo + ".xml");
            string conocido = Path.Combine(Path.GetTempPath(), conocida.Documento + ".xml");
            // Each scan is fed as an XML file in the temp folder. The second file carries a
            // different name for a document that is already known.
            File.WriteAllText(desconocido, "<Documento><NumeroDocumento>" + documentoNuevo + "</NumeroDocumento><Nombre>Lucía</Nombre><Apellido1>Ruiz</Apellido1></Documento>");
            File.WriteAllText(conocido, "<Documento><NumeroDocumento>" + conocida.Documento + "</NumeroDocumento><Nombre>Otro nombre</Nombre></Documento>");
            using (var a = new Anfitrion())
            {
                var v = (FEntidad_Visita)a.Contenedor.AbrirApartado(14001);
                v.Cargar(null);
                foreach (string fichero in new[] { desconocido, conocido })
                {
                    // In the file dialog, the callback types the path into the plain drop-down
                    // ComboBox and presses Open.
                    a.AlAbrirse(f =>
                    {
                        ComboBox nombre = Anfitrion.Todos<ComboBox>(f).FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                        if (nombre == null)
                            return false;
                        nombre.Text = fichero;
                        return Usuario.Pulsar(f, "Open");
                    });
                    Usuario.Pulsar(v, "Escanear documento");
                    // The file is deleted once its scan has been taken.
                    File.Delete(fichero);
                }
                // The empty row is replaced by the scanned ones.
                Assert.Equal(new[] { documentoNuevo, conocida.Documento }, Usuario.Filas(v).Select(f => f.BDVisitaPersona.PAC_Persona?.Documento));
                foreach (ControlVisitaPersona fila in Usuario.Filas(v))
                    Usuario.Visitante(fila, fila.BDVisitaPersona.PAC_Persona.Documento);
                Assert.True(v.GuardarCambios(), v.MensajeEstado);
                using (var dc = new BDDataContext())
                {
                    Assert.Equal(2, dc.VIS_VisitaPersonas.Count(vp => vp.IDVisita == v.Entidad.ID));
                    Assert.Equal("Lucía Ruiz", dc.PAC_Personas.Single(p => p.Documento == documentoNuevo).NombreCompleto.Trim());
                    // The known person keeps the stored name, and the scan's Otro nombre is not
                    // written.
                    Assert.Equal("Escaneada", dc.PAC_Personas.Single(p => p.Documento == conocida.Documento).Nombre);
                }
            }
        }

        [Fact]
        public void Abrir_cambiar_y_eliminar_una_visita()
        {
            PAC_Persona primera = Usuario.NuevaPersona("Primera");
            PAC_Persona segunda = Usuario.NuevaPersona("Segunda");
            string matricula = "M" + Usuario.Documento();
            int idVehiculo;
            using (var dc = new BDDataContext())
            {
                var vehiculo = new VIS_Vehiculo { Matricula = matricula };
                dc.VIS_Vehiculos.InsertOnSubmit(vehiculo);
                dc.SubmitChanges();
                idVehiculo = vehiculo.ID;
            }
            int id = Usuario.VisitaAbierta(primera, "Antes");
            using (var a = new Anfitrion())
            using (var oyente = new Oyente<PGEvento_ActualizacionVisita>())
            {
                var v = (FEntidad_Visita)a.Contenedor.AbrirApartado(14001);
                // This time the visit is opened from the list rather than with Cargar.
                Assert.True(v.SeleccionarEnLista(id));
                v.AbrirSeleccionado();
                var g = Anfitrion.Campo<GestorClase>(v, "_GCVisita");
                Assert.Equal("Antes", g["Empresa"].Valor);
                g["Empresa"].Valor = "Después";
                // The first visitor is taken out by clearing the document; a second one comes in and drives a known vehicle.
                Usuario.Visitante(Usuario.Filas(v)[0], "");
                Usuario.Visitante(Usuario.NuevaFila(v), segunda.Documento);
                Anfitrion.Campo<TextBox>(v, "_EMatricula").Text = matricula;
                var conductores = Anfitrion.Campo<ComboBox>(v, "_CBConductor");
                // A known plate makes the driver combo appear, and its first entry is picked.
                Assert.True(Anfitrion.Esperar(() => conductores.Visible));
                conductores.SelectedIndex = 0;
                Assert.True(v.GuardarCambios(), v.MensajeEstado);
                using (var dc = new BDDataContext())
                {
                    VIS_Visita visita = dc.VIS_Visitas.Single(x => x.ID == id);
                    // The visit now has the new company, the vehicle and only the second visitor.
                    Assert.Equal(new object[] { "Después", idVehiculo, segunda.ID }, new object[] { visita.Empresa, visita.IDVehiculo, visita.VIS_VisitaPersonas.Single().IDPersona });
                }

                a.Pulsar("Sí", "Yes");
                Usuario.PulsarEnBarra(v, "Eliminar");
                Assert.True(v.ModoLista);
                using (var dc = new BDDataContext())
                {
                    Assert.False(dc.VIS_Visitas.Any(x => x.ID == id));
                    Assert.False(dc.VIS_VisitaPersonas.Any(x => x.IDVisita == id));
                }
                // For this visit, the listener heard GuardarVisita for the save and then Eliminar
                // for the delete.
                Assert.Equal(new[] { PGEvento_ActualizacionVisita.Accion.GuardarVisita, PGEvento_ActualizacionVisita.Accion.Eliminar },
                    oyente.Eventos.Where(e => e.IDVisita == id).Select(e => e.AccionRealizada).ToArray());
            }
        }

        [Fact]
        public void Guardar_visita_rechaza_sin_visitantes_visitante_ocupado_o_repetido_y_conductor_ajeno()
        {
            PAC_Persona enOtraVisita = Usuario.NuevaPersona("Ocupada");
            PAC_Persona libre = Usuario.NuevaPersona("Libre");
            Usuario.VisitaAbierta(enOtraVisita);
            string matricula = "M" + Usuario.Documento();
            using (var dc = new BDDataContext())
            {
                dc.VIS_Vehiculos.InsertOnSubmit(new VIS_Vehiculo { Matricula = matricula, IDPersonaConductor = enOtraVisita.ID });
                dc.SubmitChanges();
            }
            using (var a = new Anfitrion())
            {
                var v = (FEntidad_Visita)a.Contenedor.AbrirApartado(14001);
                v.Cargar(null);
                // An empty visit fails first on the missing visitor.
                Assert.False(v.GuardarCambios());
                Assert.Contains(v.Errores, e => e.Contains("al menos un visitante"));

                ControlVisitaPersona fila = Usuario.Visitante(Usuario.Filas(v).Single(), enOtraVisita.Documento);
                // A person who is already in another open visit is refused.
                Assert.False(v.GuardarCambios());
                Assert.Contains(v.Errores, e => e.Contains("ya está en otra visita"));

                Usuario.Visitante(fila, libre.Documento);
                Usuario.Visitante(Usuario.NuevaFila(v), libre.Documento);
                // The same person in two rows is refused.
                Assert.False(v.GuardarCambios());
                Assert.Contains(v.Errores, e => e.Contains("No puede repetir al visitante"));

                // A vehicle whose driver is not among the visitors.
                Usuario.Visitante(Usuario.Filas(v)[1], "");
                Anfitrion.Campo<TextBox>(v, "_EMatricula").Text = matricula;
                Assert.True(Anfitrion.Esperar(() => Anfitrion.Campo<ComboBox>(v, "_CBConductor").Visible));
                Assert.False(v.GuardarCambios());
                Assert.Contains("conductor", v.Errores.Single());
                // None of the failed saves wrote this visitor.
                using (var dc = new BDDataContext())
                    Assert.False(dc.VIS_VisitaPersonas.Any(vp => vp.IDPersona == libre.ID));
            }
        }

        [Fact]
        public void Registrar_salida_cierra_la_visita_devuelve_la_tarjeta_pasada_y_cierra_el_perfil()
        {
            PAC_Persona persona = Usuario.NuevaPersona("Salida");
            string codigo = "C" + Usuario.Documento();
            int id = Usuario.VisitaAbierta(persona);
            using (var dc = new BDDataContext())
            {
                // A card already assigned to the visitor, which the exit has to return.
                dc.REC_Recursos.InsertOnSubmit(new REC_Recurso { Nombre = "Tarjeta " + codigo, Codigo = codigo, IDTipoRecurso = -2, IDPersona = persona.ID });
                dc.SubmitChanges();
            }
            int marcadas = 0;
            using (var a = new Anfitrion())
            using (var oyente = new Oyente<PGEvento_ActualizacionVisita>())
            {
                var v = (FEntidad_Visita)a.Contenedor.AbrirApartado(14001);
                Assert.True(v.SeleccionarEnLista(id));
                var salida = a.Contenedor.AccionesDeApartado(14001).OfType<Accion_RegistrarSalidaVisita>().Single();
                // In the exit dialog, waits for the resource list to fill, then passes the card on
                // the reader with a null name and records how many items are ticked after that.
                a.AlAbrirse(f =>
                {
                    var recursos = Anfitrion.Todos<CheckedListBox>(f).FirstOrDefault();
                    if (recursos == null || recursos.Items.Count == 0)
                        return false;
                    // The card passed on the desktop reader ticks itself.
                    a.Contenedor.PanelLectores.PasarTarjeta(null, codigo);
                    marcadas = recursos.CheckedItems.Count;
                    return Usuario.Pulsar(f, "Aceptar");
                });
                a.Contenedor.EjecutarAccion(salida);
                Assert.Equal(1, marcadas);

                using (var dc = new BDDataContext())
                {
                    VIS_VisitaPersona visitante = dc.VIS_VisitaPersonas.Single(vp => vp.IDVisita == id);
                    // The exit closed the visit, the visitor row, the profile history and the
                    // access, and freed the card.
                    Assert.NotNull(visitante.VIS_Visita.FechaFin);
                    Assert.True(visitante.VisitaFinalizada);
                    Assert.NotNull(visitante.ACC_HistoricoPerfilPersona.FechaFin);
                    Assert.NotNull(visitante.PAC_Persona.ACC_Persona.FechaFin);
                    Assert.Null(dc.REC_Recursos.Single(r => r.Codigo == codigo).IDPersona);
                }
                // The open window's FechaFin field is filled as well.
                Assert.NotNull(Anfitrion.Campo<GestorClase>(v, "_GCVisita")["FechaFin"].Valor);
                // The exit is reported with a single Edicion event for this visit.
                Assert.Equal(PGEvento_ActualizacionVisita.Accion.Edicion, oyente.Eventos.Single(e => e.IDVisita == id).AccionRealizada);

                // A visit already finished is not finished again.
                int dialogos = a.Dialogos.Count;
                a.Contenedor.EjecutarAccion(salida);
                // The second run adds exactly one notice and nothing else.
                Assert.Equal(new[] { "Aviso" }, a.Dialogos.Skip(dialogos));
            }
        }

        [Fact]
        public void Registrar_salida_no_acepta_una_salida_anterior_a_la_entrada()
        {
            int id = Usuario.VisitaAbierta(Usuario.NuevaPersona("Antes"));
            using (var a = new Anfitrion())
            {
                var v = (FEntidad_Visita)a.Contenedor.AbrirApartado(14001);
                v.Cargar(id);
                // Sets the exit date to a day ago, which is before the visit's start an hour ago.
                // Accepting through BeginInvoke lets the callback return before the error dialog
                // shows.
                a.AlAbrirse(f =>
                {
                    var fecha = Anfitrion.Todos<DateTimePicker>(f).FirstOrDefault();
                    if (fecha == null)
                        return false;
                    fecha.Value = DateTime.Now.AddDays(-1);
                    f.BeginInvoke(new Action(() => Usuario.Pulsar(f, "Aceptar")));
                    return true;
                });
                // Closes the error box with OK.
                a.AlAbrirse(f => f.Text == "Error" && Anfitrion.PulsarBoton(f, "OK"));
                a.Pulsar("Cancelar");
                a.Contenedor.EjecutarAccion(a.Contenedor.AccionesDeApartado(14001).OfType<Accion_RegistrarSalidaVisita>().Single());
                // The second recorded dialog is the error.
                Assert.Equal("Error", a.Dialogos[1]);
                using (var dc = new BDDataContext())
                    Assert.Null(dc.VIS_Visitas.Single(x => x.ID == id).FechaFin);
            }
        }
    }
}
