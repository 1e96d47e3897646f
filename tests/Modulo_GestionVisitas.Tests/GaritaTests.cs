/*
 * Tests the gate window (section 14005) end to end against the database. The static Garita helpers
 * seed visits, contractor employees, cards and accesses through BDDataContext, read the results
 * back, and drive the window's controls, grids and card readers. Each GaritaTests test opens the
 * gate inside a new Anfitrion host, queues answers for the dialogs a step will raise with
 * AlAbrirse, then presses the button that raises them and checks the screen and the database.
 * Every test tags its rows with a random key from Unico, so rows left by other tests are filtered
 * out. Tests that change shared rows put them back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BD;
using Eventos;
using Modulo_GestionVisitas.ControlesVisitas;
using PAComun.Clases;
using PGNucleo;
using Xunit;
using static Modulo_GestionVisitas.Tests.Garita;
using Accion = PAComun.Clases.ModuloGestionVisitas.PGEvento_ActualizacionVisita.Accion;
using ActualizacionVisita = PAComun.Clases.ModuloGestionVisitas.PGEvento_ActualizacionVisita;

using static Modulo_GestionVisitas.Tests.Anfitrion;

namespace Modulo_GestionVisitas.Tests
{
    /// <summary>Data and user steps for the gate (section 14005) and configuration (14006) tests.</summary>
    internal static class Garita
    {
        /// <summary>
        /// Serial numbers of the four readers on the gate's post, passed to
        /// PanelLectores.PasarTarjeta. The tests rely on each one's role as they assert it: entry
        /// turnstile, exit turnstile, card issue desk and card return desk.
        /// </summary>
        public const string TornoEntrada = "NX0120-0001", TornoSalida = "NX0120-0002", MesaEntrega = "NX0120-0003", MesaDevolucion = "NX0120-0004";


        /// <summary>
        /// Returns eight upper-case hex characters of a new GUID, e.g. "3F2A9C1B". They are
        /// prefixed to names, documents and card codes so each test finds only its own rows and
        /// unique columns do not clash across runs.
        /// </summary>
        public static string Unico() => Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();

        /// <summary>
        /// Shorthand used throughout to look up a named control of the gate or of a dialog, typed
        /// as T, through Anfitrion.Campo.
        /// </summary>
        public static T C<T>(Control raiz, string nombre) where T : Control => Anfitrion.Campo<T>(raiz, nombre);

        /// <summary>
        /// In WinForms, Visible reads false while any parent is hidden, so this tells which panel
        /// is really showing, e.g. the search panel or today's list.
        /// </summary>
        public static bool Ver(Control raiz, string nombre) => C<Control>(raiz, nombre).Visible;

        /// <summary>
        /// Each read opens and disposes its own context, so it sees committed rows, including
        /// changes the gate made through its own context, rather than entities cached by an earlier
        /// read.
        /// </summary>
        public static T Leer<T>(Func<BDDataContext, T> consulta)
        {
            using (var dc = new BDDataContext())
                return consulta(dc);
        }

        /// <summary>
        /// Each change is committed in a context of its own. Entities built outside, such as the
        /// visit in NuevaVisita, get their generated keys after SubmitChanges, which is why callers
        /// read their ID after Cambiar returns.
        /// </summary>
        public static void Cambiar(Action<BDDataContext> cambio)
        {
            using (var dc = new BDDataContext())
            {
                cambio(dc);
                // If cambio throws, SubmitChanges is skipped and the context is disposed, so
                // nothing from that change is written.
                dc.SubmitChanges();
            }
        }

        /// <summary>Presses the visible button with that text (the panels keep hidden ones with the same text).</summary>
        public static void Boton(Control raiz, string texto) =>
            Anfitrion.Todos<Button>(raiz).First(b => b.Visible && b.Enabled && b.Text == texto).PerformClick();

        /// <summary>
        /// Narrows the search to one named panel first, for texts such as "Nuevo", "Editar" or
        /// "..." that appear on more than one panel.
        /// </summary>
        public static void Boton(Control raiz, string panel, string texto) => Boton(C<Control>(raiz, panel), texto);

        /// <summary>What a click does: on a cell's content, or on a column header.</summary>
        public static void Clic(DataGridView rejilla, int columna, int fila) =>
            typeof(DataGridView).GetMethod(fila < 0 ? "OnColumnHeaderMouseClick" : "OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(rejilla, new object[] { fila < 0 ? new DataGridViewCellMouseEventArgs(columna, -1, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0))
                    : new DataGridViewCellEventArgs(columna, fila) });

        /// <summary>Opens the gate and waits for its first search tick to show today's list.</summary>
        public static FGarita AbrirGarita(Anfitrion a)
        {
            // AbrirApartado returns the section's form, and the cast expects section 14005 to be
            // an FGarita.
            var g = (FGarita)a.Contenedor.AbrirApartado(14005);
            // Waiting until today's list is visible means later grid reads see the loaded rows,
            // and a timeout fails the test here rather than in a confusing later assertion.
            Assert.True(Esperar(() => Ver(g, "_PanelVisitasHoy")));
            return g;
        }

        /// <summary>Types in the visit search box and waits for the result (by default, from today's list).</summary>
        public static void BuscarVisita(FGarita g, string texto, Func<bool> resultado = null)
        {
            // Setting Text triggers the box's change handling, which starts the search.
            C<Control>(g, "_EFiltroVis").Text = texto;
            // By default the wait accepts either result of a search: one match shows the search
            // panel, several show the coincidences label.
            Assert.True(Esperar(resultado ?? (() => Ver(g, "_PanelBusquedaVis") || Ver(g, "_LHayCoincidenciasVis"))));
        }

        public static void BuscarContrata(FGarita g, string texto, string resultado = "_HInfoContratas")
        {
            // Switches to the second tab, which holds the contractor search box, before typing in
            // it.
            C<TabControl>(g, "_PestanasCategorias").SelectedIndex = 1;
            C<Control>(g, "_EBuscar_Contratas").Text = texto;
            // resultado names the control that must become visible. The employee info panel shows
            // for one match, and callers pass _BSeleccionarCont when several employees match.
            Assert.True(Esperar(() => Ver(g, resultado)));
        }

        /// <summary>
        /// Single throws when no visitor name or more than one starts with nombre, so callers pass
        /// a prefix that fits exactly one row. The cast expects the name cell to hold a string.
        /// </summary>
        public static DataGridViewRow Visitante(FGarita g, string nombre) =>
            C<DataGridView>(g, "_DGVVisitantes").Rows.Cast<DataGridViewRow>().Single(r => ((string)r.Cells["Col_Vis_Nombre"].Value).StartsWith(nombre));

        /// <summary>
        /// Gets the column index by name and the row index from the visitor, then fires the grid's
        /// content-click handler as a click on that button cell would.
        /// </summary>
        public static void PulsarVisitante(FGarita g, string nombre, string columna) =>
            Clic(C<DataGridView>(g, "_DGVVisitantes"), C<DataGridView>(g, "_DGVVisitantes").Columns[columna].Index, Visitante(g, nombre).Index);

        public static void ElegirVisitante(FGarita g, string nombre)
        {
            // Clearing first leaves only the chosen row selected, so the visitor-panel buttons act
            // on that one visitor.
            C<DataGridView>(g, "_DGVVisitantes").ClearSelection();
            Visitante(g, nombre).Selected = true;
        }

        /// <summary>Names in the gate's list of people inside that contain the key.</summary>
        public static List<string> Dentro(FGarita g, string clave) =>
            C<DataGridView>(g, "_DGVInteriorVis").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Col_Nombre"].Value).Where(n => n.Contains(clave)).ToList();

        /// <summary>Rows of today's list whose visitors contain the key.</summary>
        public static List<DataGridViewRow> FilasHoy(FGarita g, string clave) =>
            C<DataGridView>(g, "_DGVVisitas").Rows.Cast<DataGridViewRow>().Where(r => ((string)r.Cells[3].Value).Contains(clave)).ToList();

        /// <summary>Answers the next card window by passing the card on that reader of the host's panel.</summary>
        public static void PasarAlLeer(Anfitrion a, string lector, string codigo) =>
            a.AlAbrirse(f => f is FLeerTarjeta && Pasar(a, lector, codigo));

        /// <summary>
        /// Returns true so it can sit at the end of an AlAbrirse condition joined with &amp;&amp;.
        /// The card is handed to the named reader as if it had been swiped there.
        /// </summary>
        public static bool Pasar(Anfitrion a, string lector, string codigo)
        {
            a.Contenedor.PanelLectores.PasarTarjeta(lector, codigo);
            return true;
        }

        /// <summary>Answers the next message box with that button, noting its text.</summary>
        public static void Mensaje(Anfitrion a, List<string> textos, string boton) =>
            a.AlAbrirse(f => f.GetType().Name == "MessageBoxForm" && Anotar(textos, f) && Anfitrion.PulsarBoton(f, boton));

        /// <summary>
        /// Reads the message box's private msgbox_text field by reflection and falls back to the
        /// form's caption when that field is absent. It returns true so Mensaje can go on to press
        /// the button in the same &amp;&amp; chain.
        /// </summary>
        private static bool Anotar(List<string> textos, Form f)
        {
            textos.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) ?? f.Text);
            return true;
        }

        /// <summary>Answers the next report viewer: reads its rows and title, then closes it.</summary>
        public static void Informe(Anfitrion a, Action<DataTable, string> leer) =>
            a.AlAbrirse(f => f is PGVisorInformes v && Hacer(() => { leer(v.Resultados, v.Text); v.Close(); }));

        /// <summary>Runs the steps of a dialog answer that has found its dialog.</summary>
        public static bool Hacer(Action pasos)
        {
            // Returning true after the steps lets a statement-bodied action join an && chain of
            // dialog conditions.
            pasos();
            return true;
        }

        /// <summary>A visit with new visitors (profile Visitas, valid until they leave).</summary>
        public static int NuevaVisita(DateTime inicio, DateTime? fin, params string[] nombres)
        {
            // The contact person 1 and the IDs below are fixed rows the test database already
            // holds. Empresa carries the random key so a visit can be found again by its company.
            var v = new VIS_Visita { FechaInicio = inicio, FechaFin = fin, Empresa = "Empresa " + Unico(), IDPersonaContacto = 1 };
            // Each name becomes a new person with its own document. The person is linked to the
            // visit with profile 1 and ValidezHastaSalida as the expiry, the same choices
            // RellenarVisita makes in the visit window.
            foreach (string n in nombres)
                v.VIS_VisitaPersonas.Add(new VIS_VisitaPersona
                {
                    PAC_Persona = new PAC_Persona { Nombre = n, Apellido1 = "Prueba", Documento = "D" + Unico(), IDTipoDocumento = 1 },
                    IDPerfil = 1,
                    EliminarPerfil = ControlVisitaPersona.ValidezHastaSalida
                });
            // The people and their links are inserted in the same commit as the visit, through the
            // sets the visit owns.
            Cambiar(dc => dc.VIS_Visitas.InsertOnSubmit(v));
            // Read after the commit, so this is the generated key. For example, NuevaVisita("AbX
            // Hoy") yields a visit whose visitor shows as "AbX Hoy Prueba" in the gate's lists.
            return v.ID;
        }

        /// <summary>
        /// A visit that starts now with no end date, so it appears in today's list.
        /// </summary>
        public static int NuevaVisita(params string[] nombres) => NuevaVisita(DateTime.Now, null, nombres);

        /// <summary>
        /// Uses the first person with that first name. The tests keep names unique by including
        /// their key, and First throws when no person matches.
        /// </summary>
        public static int Persona(string nombre) => Leer(dc => dc.PAC_Personas.First(x => x.Nombre == nombre).ID);

        /// <summary>A contractor employee of the sample company, profile Contratas, on its work; without the medical check unless enRegla.</summary>
        public static int NuevoEmpleado(string nombre, bool enRegla, bool conPerfil = true)
        {
            // Apellido1 "Contrata" makes the employee show as "<name> Contrata" in the gate's grid
            // of people inside.
            var p = new PAC_Persona { Nombre = nombre, Apellido1 = "Contrata", Documento = "E" + Unico(), IDTipoDocumento = 1 };
            var entidad = new CTT_Entidad { Tipo = 3 };
            // The employee belongs to company 1 through a new entity row, and that entity is what
            // the documents and the work are attached to.
            entidad.CTT_Empleados.Add(new CTT_Empleado { PAC_Persona = p, IDEmpresa = 1 });
            // Without conPerfil the person gets no ACC_Persona, which is the case where handing
            // over a card is refused.
            if (conPerfil)
                p.ACC_Persona = new ACC_Persona { IDPerfil = 2, FechaInicio = DateTime.Now.AddDays(-1) };
            // The entity is committed first so that entidad.ID is known for the raw SQL that
            // follows.
            Cambiar(dc => dc.CTT_Entidads.InsertOnSubmit(entidad));
            // Links the entity to work 1 from yesterday. unnest expands the array parameter into
            // one delivered document per type. With enRegla both types are delivered and the
            // employee is shown as allowed; otherwise only the first is, and the gate advises
            // against entry.
            Cambiar(dc => dc.EjecutarSQL(
                "INSERT INTO CTT_EntidadObra (IDEntidad, IDObra, FechaInicio) VALUES (@e, 1, now() - interval '1 day');" +
                "INSERT INTO CTT_Documento (IDEntidad, IDTipoDocumento, IDEstado, FechaEntrega) SELECT @e, t, 1, now() FROM unnest(@t) AS t",
                new Npgsql.NpgsqlParameter("e", entidad.ID), new Npgsql.NpgsqlParameter("t", enRegla ? new[] { 5, 6 } : new[] { 5 })));
            // p.ID was filled in by the entity's commit, because the person was inserted with it.
            return p.ID;
        }

        /// <summary>
        /// Finds or creates the card by code and gives it to the person. The history test shows
        /// that giving one code to a second person moves the card and records its return by the
        /// first holder.
        /// </summary>
        public static void DarTarjeta(int idPersona, string codigo) =>
            Cambiar(dc => PAComun.Clases.Recursos.AsignacionRecurso.AsignarTarjetaOCrear(dc, codigo, dc.PAC_Personas.First(x => x.ID == idPersona), true));

        /// <summary>The person's accesses, oldest first, as "reader:identification:code".</summary>
        public static string[] Accesos(int idPersona) => Leer(dc => dc.ACC_Accesos.Where(x => x.IDPersona == idPersona).ToList()
            .OrderBy(x => x.ID).Select(x => x.IDRecurso + ":" + x.IDTipoIdentificacion + ":" + x.Codigo).ToArray());

        /// <summary>
        /// Inserts an allowed access at that reader some minutes ago. The latest access decides who
        /// is inside: Acceso(p,1,6) followed by Acceso(p,2,4) leaves p outside, because the exit on
        /// reader 2 is newer.
        /// </summary>
        public static void Acceso(int idPersona, int idLector, int minutosAtras) => Cambiar(dc => dc.ACC_Accesos.InsertOnSubmit(new ACC_Acceso
            { IDPersona = idPersona, IDRecurso = idLector, Fecha = DateTime.Now.AddMinutes(-minutosAtras), Permitido = true, IDTipoEstado = 1, IDTipoIdentificacion = 1 }));

        /// <summary>
        /// First throws when no card has that code. A null result means the card exists but has no
        /// holder, as after it has been returned.
        /// </summary>
        public static int? Titular(string codigo) => Leer(dc => dc.REC_Recursos.First(x => x.Codigo == codigo).IDPersona);
    }

    /// <summary>
    /// Each test seeds its own rows, opens the gate in a new Anfitrion and checks the screen and
    /// the database. xUnit builds a new instance for each test, so _Mensajes starts empty every
    /// time.
    /// </summary>
    public class GaritaTests
    {
        /// <summary>
        /// Texts of the answered message boxes, in the order they opened. Comparing the whole list
        /// makes an extra or missing box fail the test.
        /// </summary>
        private readonly List<string> _Mensajes = new List<string>();

        /// <summary>
        /// Runs once with post 1 keeping the MAC stored for it and once with that MAC replaced. In
        /// both runs the open visit from yesterday is listed next to today's, the visit that ended
        /// two days ago is not, and the list of people inside comes from the latest accesses.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Al_abrir_encuentra_su_puesto_por_la_MAC_y_lista_las_visitas_de_hoy_y_quien_esta_dentro(bool macDelEquipo)
        {
            // Keeps post 1's MAC so the finally block can put it back, because the other tests
            // share this row.
            string k = "Ab" + Unico(), codigo = "1" + Unico(), mac = Leer(dc => dc.VIS_PuestoEntradas.First(x => x.ID == 1).MAC);
            NuevaVisita(k + " Hoy");
            NuevaVisita(DateTime.Now.AddDays(-1), null, k + " Ayer");
            NuevaVisita(DateTime.Now.AddDays(-2), DateTime.Now.AddDays(-2), k + " Acabada");
            int dentro = NuevoEmpleado(k + " Dentro", true), fuera = NuevoEmpleado(k + " Fuera", true);
            // dentro's last access is an entry five minutes ago. fuera's entry six minutes ago is
            // followed by an exit four minutes ago, so only dentro counts as inside.
            Acceso(dentro, 1, 5);
            Acceso(fuera, 1, 6);
            Acceso(fuera, 2, 4);
            DarTarjeta(fuera, codigo);
            if (!macDelEquipo)
                Cambiar(dc => dc.VIS_PuestoEntradas.First(x => x.ID == 1).MAC = "0000000000AA");
            try
            {
                using (var a = new Anfitrion())
                {
                    FGarita g = AbrirGarita(a);
                    // The names are sorted before comparing because the grid's order is not what
                    // this test checks.
                    Assert.Equal(new[] { k + " Ayer Prueba", k + " Hoy Prueba" }, FilasHoy(g, k).Select(r => (string)r.Cells[3].Value).OrderBy(n => n));
                    Assert.Equal(new[] { k + " Dentro Contrata" }, Dentro(g, k));
                    // Opening raises no dialog, whether or not a post was found.
                    Assert.Empty(a.Dialogos);

                    // Only the post found by this machine's MAC attends to its readers.
                    a.Contenedor.PanelLectores.PasarTarjeta(MesaEntrega, codigo);
                    // With its post, the gate turns both swipes into accesses and lists fuera
                    // inside: 2 seeded accesses + 2 = 4. Without its post it lists fuera nowhere,
                    // and one access is added, giving 3.
                    a.Contenedor.PanelLectores.PasarTarjeta(TornoEntrada, codigo);
                    Assert.Equal(macDelEquipo, Dentro(g, k).Contains(k + " Fuera Contrata"));
                    Assert.Equal(macDelEquipo ? 4 : 3, Accesos(fuera).Length);
                }
            }
            finally
            {
                // Restores the MAC even when an assertion above fails.
                Cambiar(dc => dc.VIS_PuestoEntradas.First(x => x.ID == 1).MAC = mac);
            }
        }

        /// <summary>
        /// Search by lower-cased name with two matching visits, refusal to accept the selection
        /// window with nothing chosen, search by document, a search with no match, and clearing.
        /// </summary>
        [Fact]
        public void Pestana_visitas_busca_por_nombre_o_documento_y_elige_entre_coincidencias()
        {
            string k = "Bu" + Unico();
            // Two visitors in one visit and a third in another make two visits match the key.
            NuevaVisita(k + " Uno", k + " Dos");
            int v2 = NuevaVisita(k + " Tres");
            int uno = Persona(k + " Uno");
            string documento = Leer(dc => dc.PAC_Personas.First(x => x.ID == uno).Documento);
            using (var a = new Anfitrion())
            {
                FGarita g = AbrirGarita(a);
                // The text is lower-cased to show the search ignores case. Two visits match, so
                // the coincidences label shows and the search panel stays hidden.
                BuscarVisita(g, k.ToLower());
                Assert.Equal("Hay 2 coincidencias", C<Control>(g, "_LHayCoincidenciasVis").Text);
                Assert.False(Ver(g, "_PanelBusquedaVis"));

                // Accepting with nothing chosen is refused with its message; then the second visit is chosen.
                DataGridView opciones = null;
                // First handler: finds the selection window by its grid of two results and clears
                // that grid's selection. Aceptar is queued with BeginInvoke so it runs after the
                // handler returns, letting the refusal message open and be answered by the next
                // handler. BeginInvoke returns a non-null result, so the condition is true once
                // the grid is found.
                a.AlAbrirse(f =>
                {
                    opciones = Anfitrion.Todos<DataGridView>(f).FirstOrDefault(d => d.Name == "_DGVSelec" && d.Rows.Count == 2);
                    opciones?.ClearSelection();
                    return opciones != null && f.BeginInvoke(new Action(() => Anfitrion.PulsarBoton(f, "Aceptar"))) != null;
                });
                // Second handler: answers the "Debe seleccionar" refusal.
                Mensaje(a, _Mensajes, "OK");
                // Third handler: matches the selection window again after the refusal, selects the
                // row whose Tag is v2's ID in the grid captured by the first handler, and accepts.
                a.AlAbrirse(f => Anfitrion.Todos<FSeleccionarVisita>(f).Any() && Hacer(() =>
                    opciones.Rows.Cast<DataGridViewRow>().Single(r => (int)r.Tag == v2).Selected = true) && Anfitrion.PulsarBoton(f, "Aceptar"));
                // Seleccionar opens the selection window that the three queued handlers answer in
                // turn.
                Boton(g, "Seleccionar");
                Assert.Equal(new[] { "Debe seleccionar un resultado." }, _Mensajes);
                Assert.True(Ver(g, "_PanelBusquedaVis"));
                // The chosen visit's company is shown, and its only visitor is the one from the
                // second visit.
                Assert.Equal(Leer(dc => dc.VIS_Visitas.First(x => x.ID == v2).Empresa), C<Control>(g, "_LEmpresaVis").Text);
                Assert.Equal(k + " Tres Prueba", Visitante(g, k).Cells["Col_Vis_Nombre"].Value);

                // A search by the first visitor's document loads his visit with both of its
                // visitors, so the wait is for two rows.
                BuscarVisita(g, documento, () => C<DataGridView>(g, "_DGVVisitantes").Rows.Count == 2);
                Assert.Equal(documento, Visitante(g, k + " Uno").Cells["Col_Vis_Documento"].Value);
                // A text that matches nothing shows the no-coincidences label.
                BuscarVisita(g, "Nadie" + Unico(), () => Ver(g, "_LNoHayCoincidenciasVis"));
                // Limpiar brings back today's list.
                Boton(g, "Limpiar");
                Assert.True(Ver(g, "_PanelVisitasHoy"));
            }
        }

        /// <summary>
        /// Sorting of today's list by header and the days-ahead filter, which is saved in module
        /// 14000's configuration. The configuration is read first so it can be restored.
        /// </summary>
        [Fact]
        public void Pestana_visitas_filtra_y_ordena_la_lista_de_hoy()
        {
            string k = "Fi" + Unico(), configuracion = Leer(dc => dc.PGT_Modulos.First(x => x.ID == 14000).Configuracion);
            NuevaVisita(k + " Hoy");
            // Tomorrow at 10:00 falls outside the default list of today's visits.
            NuevaVisita(DateTime.Today.AddDays(1).AddHours(10), null, k + " Manana");
            try
            {
                using (var a = new Anfitrion())
                {
                    FGarita g = AbrirGarita(a);
                    var hoy = C<DataGridView>(g, "_DGVVisitas");
                    Assert.Single(FilasHoy(g, k));

                    // A click on the visitors' header sorts descending, a second one ascending.
                    Func<List<string>> nombres = () => hoy.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[3].Value).ToList();
                    // A row of -1 makes Clic raise a header click on column 3, the visitors
                    // column.
                    Clic(hoy, 3, -1);
                    // Compares a sorted copy of the names with the grid's own order.
                    Assert.Equal(nombres().OrderByDescending(n => n), nombres());
                    Clic(hoy, 3, -1);
                    Assert.Equal(nombres().OrderBy(n => n), nombres());

                    // A negative number of days is refused with its message; two days ahead shows tomorrow's visit.
                    a.AlAbrirse(f => Anfitrion.Todos<_FFiltro>(f).Any() && Hacer(() =>
                    {
                        // Chooses custom days with -1. Aceptar is queued with BeginInvoke so the
                        // refusal message can open after this handler returns and be answered by
                        // the next one.
                        C<RadioButton>(f, "_RBPersonalizarVisitas").Checked = true;
                        C<Control>(f, "_EDiasDentroDe").Text = "-1";
                        f.BeginInvoke(new Action(() => Anfitrion.PulsarBoton(f, "Aceptar")));
                    }));
                    Mensaje(a, _Mensajes, "OK");
                    // The filter window is handled again: 2 days ahead is typed and accepted
                    // directly.
                    a.AlAbrirse(f => Anfitrion.Todos<_FFiltro>(f).Any() && Hacer(() => C<Control>(f, "_EDiasDentroDe").Text = "2") && Anfitrion.PulsarBoton(f, "Aceptar"));
                    // The "..." button of today's list opens the filter window the handlers
                    // answer.
                    Boton(g, "_PanelVisitasHoy", "...");
                    Assert.Equal(new[] { "El campo que indica las horas que faltan hasta que empiece una visita no puede ser menor que 0" }, _Mensajes);
                    // Two days ahead brings tomorrow's visit into the list next to today's.
                    Assert.Equal(2, FilasHoy(g, k).Count);
                    // The choice is persisted as XML in the module's configuration, which is why
                    // the finally block restores it.
                    Assert.Contains("<SoloVisitasHoy>false</SoloVisitasHoy>", Leer(dc => dc.PGT_Modulos.First(x => x.ID == 14000).Configuracion));
                }
            }
            finally
            {
                // Restores the configuration even when an assertion fails.
                Cambiar(dc => dc.PGT_Modulos.First(x => x.ID == 14000).Configuracion = configuracion);
            }
        }

        /// <summary>
        /// Creates a visit from the gate, opens it for editing, adds a second visitor, comments on
        /// the first and cancels the second.
        /// </summary>
        [Fact]
        public void Desde_la_garita_se_crea_y_edita_una_visita_y_se_anade_comenta_y_anula_un_visitante()
        {
            string k = "Nv" + Unico();
            // Both people exist beforehand with known documents, so the visit window can fill a
            // visitor in from the document alone.
            var documentos = new[] { "D" + Unico(), "D" + Unico() };
            Cambiar(dc =>
            {
                dc.PAC_Personas.InsertOnSubmit(new PAC_Persona { Nombre = k + " Uno", Apellido1 = "Prueba", Documento = documentos[0], IDTipoDocumento = 1 });
                dc.PAC_Personas.InsertOnSubmit(new PAC_Persona { Nombre = k + " Dos", Apellido1 = "Prueba", Documento = documentos[1], IDTipoDocumento = 1 });
            });
            using (var a = new Anfitrion())
            {
                FGarita g = AbrirGarita(a);
                // The handler fills in the company and the first visitor, then accepts.
                a.AlAbrirse(f => Anfitrion.Todos<FEntidad_Visita>(f).Any() && RellenarVisita(f, k, documentos[0]));
                Boton(g, "_PanelBuscarVisitas", "Nuevo");
                string empresa = "Empresa " + k;
                // Single confirms that exactly one visit was saved with that company.
                int idVisita = Leer(dc => dc.VIS_Visitas.Single(x => x.Empresa == empresa).ID);

                // Editing its row of today's list opens it, its visitor in the search box.
                C<DataGridView>(g, "_DGVVisitas").ClearSelection();
                FilasHoy(g, k).Single().Selected = true;
                // Editing the selected row of today's list opens that visit in the search panel,
                // with its visitor's name as the search text.
                Boton(g, "_PanelVisitasHoy", "Editar");
                Assert.True(Ver(g, "_PanelBusquedaVis"));
                Assert.Equal(k + " Uno Prueba", C<Control>(g, "_EFiltroVis").Text);
                ElegirVisitante(g, k + " Uno");
                // clave is null here, so the company is left as it is and only the second visitor
                // is added.
                a.AlAbrirse(f => Anfitrion.Todos<FEntidad_Visita>(f).Any() && RellenarVisita(f, null, documentos[1]));
                Boton(g, "_PanelVisitantes", "Nuevo");
                Assert.Equal(2, C<DataGridView>(g, "_DGVVisitantes").Rows.Count);

                ElegirVisitante(g, k + " Uno");
                // Editar on the visitors panel opens a GestorClase dialog. The comment is typed
                // with surrounding spaces, and the assertions show it stored and displayed
                // trimmed.
                a.AlAbrirse(f => Anfitrion.Todos<GestorClase>(f).Any() && Hacer(() => Anfitrion.Todos<GestorClase>(f).First()["Comentario"].Valor = " Trae herramientas ")
                    && Anfitrion.PulsarBoton(f, "Aceptar"));
                Boton(g, "_PanelVisitantes", "Editar");
                // The comment is kept in the Tag of the visitor's warning cell.
                Assert.Equal("Trae herramientas", Visitante(g, k + " Uno").Cells["Col_Vis_Warning"].Tag);
                int uno = Persona(k + " Uno");
                Assert.Equal("Trae herramientas", Leer(dc => dc.VIS_Comentarios.Single(x => x.IDPersona == uno).Comentario));

                ElegirVisitante(g, k + " Dos");
                // Yes confirms cancelling the selected visitor.
                Mensaje(a, _Mensajes, "Yes");
                Boton(g, "_PanelVisitantes", "Eliminar");
                Assert.Equal(new[] { "¿Está seguro de que desea anular la visita de la persona seleccionada?" }, _Mensajes);
                Assert.Single(C<DataGridView>(g, "_DGVVisitantes").Rows);
                // Only the first visitor remains linked to the visit in the database.
                Assert.Equal(new[] { uno }, Leer(dc => dc.VIS_VisitaPersonas.Where(x => x.IDVisita == idVisita).Select(x => x.IDPersona).ToList()));
            }
        }

        /// <summary>In the visit window of a dialog: the company (when given) and one more visitor by document, then Aceptar.</summary>
        private static bool RellenarVisita(Form f, string clave, string documento)
        {
            // The company is filled in only when a key is given, that is, when a new visit is
            // created.
            if (clave != null)
                Anfitrion.Todos<GestorClase>(f).First(x => x.Name == "_GCVisita")["Empresa"].Valor = "Empresa " + clave;
            // If the last visitor row already holds data, another row is added so the document
            // goes into an empty one.
            if (!Anfitrion.Todos<ControlVisitaPersona>(f).Last().Vacio)
                Anfitrion.Todos<Button>(f).First(b => b.Text == "Añadir visitante").PerformClick();
            ControlVisitaPersona fila = Anfitrion.Todos<ControlVisitaPersona>(f).Last();
            // Typing the document makes the row look up the person. The wait until the row is no
            // longer empty lets that lookup fill it before the profile and expiry are set, and a
            // timeout is not asserted here.
            C<TextBox>(fila, "_ENIF").Text = documento;
            Esperar(() => !fila.Vacio);
            C<ComboBox>(fila, "_CBPerfil").SelectedValue = 1;
            C<ComboBox>(fila, "_CBCaducidad").SelectedValue = ControlVisitaPersona.ValidezHastaSalida;
            // Returns PulsarBoton's result so the caller's && chain reports whether the dialog was
            // answered.
            return Anfitrion.PulsarBoton(f, "Aceptar");
        }

        /// <summary>
        /// Cancelling the only visitor of a visit that has not started asks a second question. No
        /// keeps the visit and its visitor, and Yes deletes both.
        /// </summary>
        [Theory]
        [InlineData("No", true)]
        [InlineData("Yes", false)]
        public void Anular_el_ultimo_visitante_sin_iniciar_elimina_la_visita_si_se_confirma(string respuesta, bool sigue)
        {
            string k = "Ul" + Unico();
            int idVisita = NuevaVisita(k + "Uno");
            NuevaVisita(k + "Otra");
            // The visitor gets a profile history row, linked to the same person, that the
            // cancellation also has to handle.
            Cambiar(dc =>
            {
                VIS_VisitaPersona vp = dc.VIS_VisitaPersonas.Single(x => x.IDVisita == idVisita);
                vp.ACC_HistoricoPerfilPersona = new ACC_HistoricoPerfilPersona { PAC_Persona = vp.PAC_Persona, IDPerfil = 1, FechaAsignacion = DateTime.Now };
            });
            using (var a = new Anfitrion())
            {
                FGarita g = AbrirGarita(a);
                // Another visit is selected in today's list while this one is opened through the search box.
                FilasHoy(g, k + "Otra").Single().Selected = true;
                BuscarVisita(g, k + "Uno");
                ElegirVisitante(g, k);
                // Answers are queued in order: Yes to cancelling the visitor, then respuesta to
                // deleting the whole visit.
                Mensaje(a, _Mensajes, "Yes");
                Mensaje(a, _Mensajes, respuesta);
                Boton(g, "_PanelVisitantes", "Eliminar");
                Assert.Equal(2, _Mensajes.Count);
                // With No, both the visit and its visitor link remain. With Yes, neither remains.
                Assert.Equal(sigue, Leer(dc => dc.VIS_Visitas.Any(x => x.ID == idVisita) && dc.VIS_VisitaPersonas.Any(x => x.IDVisita == idVisita)));
                // The key prefixes both "Uno" and "Otra", so the count is 2 when the visit is kept
                // and 1 when it is deleted.
                Assert.Equal(sigue ? 2 : 1, FilasHoy(g, k).Count);
                Assert.Single(FilasHoy(g, k + "Otra"));
            }
        }

        /// <summary>
        /// Walks one visitor through the row buttons: card, entry, exit and finishing. It checks
        /// that finishing a visitor who is inside also lets him out and, once he is the last
        /// visitor, ends the visit.
        /// </summary>
        [Fact]
        public void Botones_del_visitante_asignan_tarjeta_entran_salen_y_finalizan_la_visita()
        {
            string k = "Bt" + Unico(), codigo = "1" + Unico();
            int idVisita = NuevaVisita(k + " Uno", k + " Dos"), uno = Persona(k + " Uno"), dos = Persona(k + " Dos");
            using (var a = new Anfitrion())
            {
                FGarita g = AbrirGarita(a);
                BuscarVisita(g, k);
                // Asignar opens a card window, answered by swiping the new code on the issue desk.
                PasarAlLeer(a, MesaEntrega, codigo);
                PulsarVisitante(g, k + " Uno", "Col_Asignar");
                Assert.Equal(uno, Titular(codigo));
                Assert.Equal(1, Visitante(g, k + " Uno").Cells["Col_Tarjetas"].Value);
                // The visitor link records garita 1, and its profile history records profile 1,
                // written as "1/1".
                Assert.Equal("1/1", Leer(dc => dc.VIS_VisitaPersonas.Where(x => x.IDPersona == uno).Select(x => x.IDGarita + "/" + x.ACC_HistoricoPerfilPersona.IDPerfil).Single()));

                PulsarVisitante(g, k + " Uno", "Col_Entrar");
                // The entry button writes one access on reader 1 with identification type 9 and no
                // card code, formatted as by Accesos.
                Assert.Equal(new[] { "1:9:" }, Accesos(uno));
                Assert.Equal("Garita principal", C<DataGridView>(g, "_DGVInteriorVis").Rows.Cast<DataGridViewRow>()
                    .Single(r => ((string)r.Cells["Col_Nombre"].Value).StartsWith(k)).Cells["Col_Garita"].Value);
                // After entering, the row's exit cell reads "Salir".
                Assert.Equal("Salir", Visitante(g, k + " Uno").Cells["Col_Salir"].Value);

                // A visitor who has come in can no longer be cancelled.
                ElegirVisitante(g, k + " Uno");
                // The refusal is a single OK message, and the visitor stays linked.
                Mensaje(a, _Mensajes, "OK");
                Boton(g, "_PanelVisitantes", "Eliminar");
                Assert.Equal(new[] { "Solo se pueden anular las visitas que aún no se han iniciado." }, _Mensajes);

                PulsarVisitante(g, k + " Uno", "Col_Salir");
                // The exit button adds an access on reader 2, and the visitor leaves the list of
                // people inside.
                Assert.Equal(new[] { "1:9:", "2:9:" }, Accesos(uno));
                Assert.Empty(Dentro(g, k));
                PulsarVisitante(g, k + " Uno", "Col_Finalizar");
                Assert.Null(Titular(codigo));
                // Finishing frees the card and marks this visitor finished. The visit keeps no end
                // date because the second visitor has not finished, which gives "True/False".
                Assert.Equal("True/False", Leer(dc => dc.VIS_VisitaPersonas.Single(x => x.IDPersona == uno).VisitaFinalizada + "/" + dc.VIS_Visitas.Single(x => x.ID == idVisita).FechaFin.HasValue));
                // The finished visitor's entry cell gets a left padding of 100.
                Assert.Equal(100, Visitante(g, k + " Uno").Cells["Col_Entrar"].Style.Padding.Left);

                // The other one comes in and is finished while inside: he is let out and the visit ends.
                PulsarVisitante(g, k + " Dos", "Col_Entrar");
                Assert.Single(Dentro(g, k));
                // Finishing while inside also writes the exit access. As the last visitor
                // finishes, the visit gets its end date.
                PulsarVisitante(g, k + " Dos", "Col_Finalizar");
                Assert.Equal(new[] { "1:9:", "2:9:" }, Accesos(dos));
                Assert.Empty(Dentro(g, k));
                Assert.True(Leer(dc => dc.VIS_Visitas.Single(x => x.ID == idVisita).FechaFin.HasValue));
                // The row's ninth cell is no longer empty once the visit has an end date, a check
                // the later tests repeat.
                Assert.NotEqual("", FilasHoy(g, k).Single().Cells[8].Value);
            }
        }

        /// <summary>
        /// A visitor inside who returns the card at the return desk is let out and the visit is
        /// ended. The Oyente records the manual access events the gate raises.
        /// </summary>
        [Fact]
        public void En_la_mesa_de_devolucion_sale_el_visitante_que_esta_dentro_y_acaba_su_visita()
        {
            string k = "Dv" + Unico(), codigo = "1" + Unico();
            NuevaVisita(k);
            int visitante = Persona(k);
            using (var a = new Anfitrion())
            using (var oyente = new Oyente<PGEvento_AccesoManual>())
            {
                FGarita g = AbrirGarita(a);
                BuscarVisita(g, k);
                PasarAlLeer(a, MesaEntrega, codigo);
                PulsarVisitante(g, k, "Col_Asignar");
                PulsarVisitante(g, k, "Col_Entrar");
                // The return desk swipe writes the exit on reader 2, ends the visit, and raises an
                // exit event for this visitor.
                a.Contenedor.PanelLectores.PasarTarjeta(MesaDevolucion, codigo);
                Assert.Equal(new[] { "1:9:", "2:9:" }, Accesos(visitante));
                Assert.Empty(Dentro(g, k));
                Assert.NotEqual("", FilasHoy(g, k).Single().Cells[8].Value);
                Assert.Equal(visitante, oyente.Eventos.Last(e => !e.EsEntrada).IDPersona);
            }
        }

        /// <summary>
        /// A contractor card swiped at the exit turnstile is handled while the visit on screen is
        /// deleted from the database underneath it.
        /// </summary>
        [Fact]
        public void Una_salida_por_el_torno_se_completa_aunque_la_visita_en_pantalla_ya_no_exista()
        {
            string k = "Sb" + Unico(), codigo = "1" + Unico();
            NuevaVisita(k + " Sale");
            int borrada = NuevaVisita(k + " Borrada"), visitante = Persona(k + " Sale");
            // The visitor gets an access profile and a card directly, without going through the
            // gate's buttons.
            Cambiar(dc => dc.PAC_Personas.First(x => x.ID == visitante).ACC_Persona = new ACC_Persona { IDPerfil = 1, FechaInicio = DateTime.Now.AddDays(-1) });
            DarTarjeta(visitante, codigo);
            using (var a = new Anfitrion())
            using (var oyente = new Oyente<PGEvento_AccesoManual>())
            {
                FGarita g = AbrirGarita(a);
                // The gate now shows the visit that is deleted next.
                BuscarVisita(g, k + " Borrada");
                // Deletes the visitor links before the visit they reference.
                Cambiar(dc => dc.EjecutarSQL("DELETE FROM VIS_VisitaPersona WHERE IDVisita = @v; DELETE FROM VIS_Visita WHERE ID = @v", new Npgsql.NpgsqlParameter("v", borrada)));
                a.Contenedor.PanelLectores.PasarTarjeta(TornoSalida, codigo);
                // Exactly one exit event is raised, and it is for the person whose card was
                // swiped.
                Assert.Equal(visitante, oyente.Eventos.Single(e => !e.EsEntrada).IDPersona);
            }
        }

        /// <summary>
        /// When a search fails, the error is announced, and once the bad data is fixed the same
        /// text is searched again.
        /// </summary>
        [Fact]
        public void Un_error_al_buscar_visitas_se_avisa_y_el_mismo_texto_se_busca_de_nuevo()
        {
            string k = "Eb" + Unico();
            NuevaVisita(k + " Sin");
            NuevaVisita(k + " Otro");
            int sin = Persona(k + " Sin");
            string documento = Leer(dc => dc.PAC_Personas.First(x => x.ID == sin).Documento);
            using (var a = new Anfitrion())
            {
                FGarita g = AbrirGarita(a);
                // A visitor of today's list without a document makes the search fail until it gets one back.
                Cambiar(dc => dc.PAC_Personas.First(x => x.ID == sin).Documento = null);
                try
                {
                    // The OK answer is queued before typing, because the error message opens as a
                    // result of the text change.
                    Mensaje(a, _Mensajes, "OK");
                    C<Control>(g, "_EFiltroVis").Text = k + " Otro";
                    // Waiting is needed because the error message arrives some time after the text
                    // is set.
                    Assert.True(Esperar(() => _Mensajes.Count > 0));
                    Assert.Equal("Se ha producido un error.", _Mensajes[0]);
                }
                finally
                {
                    // Restores the document even when an assertion fails. After that, the gate's
                    // repeated search of the same text succeeds.
                    Cambiar(dc => dc.PAC_Personas.First(x => x.ID == sin).Documento = documento);
                }
                Assert.True(Esperar(() => Ver(g, "_PanelBusquedaVis")));
                Assert.Equal(k + " Otro Prueba", Visitante(g, k).Cells["Col_Vis_Nombre"].Value);
            }
        }

        /// <summary>
        /// Entry or exit for an employee removed from his entity is refused with a generic error,
        /// and no access is written.
        /// </summary>
        [Theory]
        [InlineData("Entrar")]
        [InlineData("Salir")]
        public void Entrar_o_salir_con_un_empleado_que_ya_no_esta_en_su_entidad_avisa_del_error(string boton)
        {
            string k = "Se" + Unico();
            // For the exit case the employee needs an entry first, so that the gate offers Salir.
            int persona = NuevoEmpleado(k, true);
            if (boton == "Salir")
                Acceso(persona, 1, 5);
            using (var a = new Anfitrion())
            {
                FGarita g = AbrirGarita(a);
                BuscarContrata(g, k);
                // The employee is taken off the entity elsewhere while the gate shows it.
                Cambiar(dc => dc.EjecutarSQL("DELETE FROM CTT_Empleado WHERE IDPersona = @p", new Npgsql.NpgsqlParameter("p", persona)));
                // Accesses are counted after the removal, so the check below covers only what the
                // button does.
                int accesos = Accesos(persona).Length;
                Mensaje(a, _Mensajes, "OK");
                Boton(g, boton);
                Assert.Equal(new[] { "Se ha producido un error." }, _Mensajes);
                Assert.Equal(accesos, Accesos(persona).Length);
            }
        }

        /// <summary>
        /// Uses two employees already present in the sample data, one allowed and one whose medical
        /// check is missing. It also reads the documentation and works dialogs.
        /// </summary>
        [Theory]
        [InlineData("Javier Torres", true, "Válido")]
        [InlineData("Sergio Navarro", false, "No presentado")]
        public void Pestana_contratas_muestra_los_datos_documentos_obras_y_el_veredicto_del_empleado(string nombre, bool permitido, string reconocimiento)
        {
            using (var a = new Anfitrion())
            {
                FGarita g = AbrirGarita(a);
                BuscarContrata(g, nombre);
                // The name label shows the first word of the full name given.
                Assert.Equal(nombre.Split(' ')[0], C<Control>(g, "_LNombreEmpleado").Text);
                Assert.Equal("Construcciones Ebro S.A.", C<Control>(g, "_LEmpresaEmpleado").Text);
                Assert.Equal(permitido, Ver(g, "_LPermitirAcceso"));
                Assert.Equal(!permitido, Ver(g, "_LDenegarAcceso"));

                var filas = new List<string>();
                // Documents are read from column 2 on and works from column 0 on, through
                // LeerRejilla.
                a.AlAbrirse(f => LeerRejilla(f, filas, 2));
                Boton(g, "Ver documentación");
                Assert.Contains("Reconocimiento médico=" + reconocimiento, filas);
                Assert.Contains("Formación en prevención de riesgos=Válido", filas);
                filas.Clear();
                a.AlAbrirse(f => LeerRejilla(f, filas, 0));
                Boton(g, "Ver obras");
                // The one work row has the work's name in its first cell and "Sin fecha de fin" in
                // its last.
                Assert.Equal("Ampliación de la nave", filas.Single().Split('=')[0]);
                Assert.EndsWith("=Sin fecha de fin", filas.Single());
            }
        }

        /// <summary>Notes the rows of the dialog's grid as "cell=cell..." from that column on, and accepts.</summary>
        private static bool LeerRejilla(Form f, List<string> filas, int columna)
        {
            // Takes the first grid that has rows. While the dialog has none, it returns false and
            // notes nothing.
            DataGridView rejilla = Anfitrion.Todos<DataGridView>(f).FirstOrDefault(d => d.Rows.Count > 0);
            // Joins each row's cells from columna on with "=". For example, cells A, B, C, D with
            // columna 2 give "C=D".
            filas.AddRange(rejilla?.Rows.Cast<DataGridViewRow>().Select(r => string.Join("=", r.Cells.Cast<DataGridViewCell>().Skip(columna).Select(c => c.Value))) ?? new string[0]);
            return rejilla != null && Anfitrion.PulsarBoton(f, "Aceptar");
        }

        /// <summary>
        /// Two matching employees, the one without documents chosen from the list, then entry after
        /// one refusal, exit, card handover and card return.
        /// </summary>
        [Fact]
        public void Un_empleado_de_contrata_elegido_entre_varios_entra_sale_y_recibe_y_devuelve_su_tarjeta()
        {
            string k = "Ct" + Unico(), codigo = "1" + Unico();
            NuevoEmpleado(k + " Bueno", true);
            // Only "Malo" lacks the second document, which is what makes the gate advise against
            // entry.
            int malo = NuevoEmpleado(k + " Malo", false);
            using (var a = new Anfitrion())
            {
                FGarita g = AbrirGarita(a);
                // Two employees match, so the wait is for the select button instead of the info
                // panel.
                BuscarContrata(g, k, "_BSeleccionarCont");
                Assert.Equal("Hay 2 coincidencias", C<Control>(g, "_LHayCoincidenciasCont").Text);
                // In the selection window, the row whose name contains "Malo" is selected and the
                // choice accepted.
                a.AlAbrirse(f => Anfitrion.Todos<FSeleccionarResultado>(f).Any() && Hacer(() => Anfitrion.Todos<DataGridView>(f).First().Rows.Cast<DataGridViewRow>()
                    .Single(r => ((string)r.Cells["Col_Nombre"].Value).Contains("Malo")).Selected = true) && Anfitrion.PulsarBoton(f, "Aceptar"));
                Boton(g, "Seleccionar");
                Assert.Equal(k + " Malo", C<Control>(g, "_LNombreEmpleado").Text);
                Assert.True(Ver(g, "_LDenegarAcceso"));

                // Entry is advised against: refused once, then let in.
                foreach (string respuesta in new[] { "No", "Yes" })
                {
                    // Each Entrar press raises an OK warning and then a Yes/No question. The first
                    // round answers No, so only the second round writes an access.
                    Mensaje(a, _Mensajes, "OK");
                    Mensaje(a, _Mensajes, respuesta);
                    Boton(g, "Entrar");
                }
                Assert.Equal(new[] { "1:9:" }, Accesos(malo));
                Assert.Equal(new[] { k + " Malo Contrata" }, Dentro(g, k));
                // The entry button is disabled while the employee is inside.
                Assert.False(C<Control>(g, "_BEntrar").Enabled);
                Boton(g, "Salir");
                Assert.Equal(new[] { "1:9:", "2:9:" }, Accesos(malo));
                Assert.Empty(Dentro(g, k));

                // Asignar tarjeta opens a card window, answered at the issue desk, then a Yes
                // question and an OK notice. The result is an access on reader 3 with card
                // identification, and the employee is listed inside again.
                PasarAlLeer(a, MesaEntrega, codigo);
                Mensaje(a, _Mensajes, "Yes");
                Mensaje(a, _Mensajes, "OK");
                Boton(g, "Asignar tarjeta");
                Assert.Equal(malo, Titular(codigo));
                Assert.Equal(codigo, C<Control>(g, "_LTarjetaEmpleado").Text);
                Assert.Equal("3:1:" + codigo, Accesos(malo).Last());
                Assert.Single(Dentro(g, k));

                // Retirar tarjeta is answered at the return desk with an OK notice. It frees the
                // card, writes an access on reader 4, and takes the employee out.
                PasarAlLeer(a, MesaDevolucion, codigo);
                Mensaje(a, _Mensajes, "OK");
                Boton(g, "Retirar tarjeta");
                Assert.Null(Titular(codigo));
                Assert.Equal("4:1:" + codigo, Accesos(malo).Last());
                Assert.Empty(Dentro(g, k));
            }
        }

        /// <summary>
        /// Refuses to hand a card to someone without an access profile in three ways: a card
        /// already held and swiped at the issue desk, the contractor button, and the visitor
        /// button. The issue desk then still lets in the next contractor.
        /// </summary>
        [Theory]
        [InlineData("mesa", "No se puede asignar la tarjeta porque el trabjaador externo no tiene perfil de accesos asociado")]
        [InlineData("contrata", "No se puede asignar la tarjeta porque el trabjaador externo no tiene perfil de accesos asociado")]
        [InlineData("visitante", "El visitante no tiene un perfil de accesos asignado.")]
        public void Sin_perfil_de_accesos_no_se_da_tarjeta_y_la_mesa_de_entrega_sigue_atendiendo(string quien, string mensaje)
        {
            string k = "Sp" + Unico(), codigo = "1" + Unico(), otra = "2" + Unico();
            // persona has no ACC_Persona. bueno has a profile and gets card otra for the final
            // check.
            int persona = NuevoEmpleado(k + " Sin", true, conPerfil: false), bueno = NuevoEmpleado(k + " Bueno", true);
            DarTarjeta(bueno, otra);
            // Only in the issue-desk case does the person without a profile already hold the card.
            if (quien == "mesa")
                DarTarjeta(persona, codigo);
            // In the visitor case persona becomes the new visitor, whose link has its profile
            // cleared.
            if (quien == "visitante")
            {
                int idVisita = NuevaVisita(k + " Sin");
                persona = Leer(dc => dc.VIS_VisitaPersonas.Single(x => x.IDVisita == idVisita).IDPersona);
                Cambiar(dc => dc.VIS_VisitaPersonas.Single(x => x.IDVisita == idVisita).IDPerfil = null);
            }
            using (var a = new Anfitrion())
            {
                FGarita g = AbrirGarita(a);
                // In the issue-desk case only the message is expected. In the other cases the card
                // window is answered first and the message comes after the search.
                if (quien == "mesa")
                    Mensaje(a, _Mensajes, "OK");
                else
                    PasarAlLeer(a, MesaEntrega, codigo);
                if (quien == "visitante")
                    BuscarVisita(g, k);
                if (quien == "contrata")
                    BuscarContrata(g, k + " Sin");
                if (quien != "mesa")
                    Mensaje(a, _Mensajes, "OK");
                if (quien == "visitante")
                    PulsarVisitante(g, k, "Col_Asignar");
                else if (quien == "contrata")
                    Boton(g, "Asignar tarjeta");
                else
                    a.Contenedor.PanelLectores.PasarTarjeta(MesaEntrega, codigo);
                Assert.Equal(new[] { mensaje }, _Mensajes);
                // The card is held by persona only in the issue-desk case, where it was given
                // beforehand.
                Assert.Equal(quien == "mesa", Leer(dc => dc.REC_Recursos.Any(x => x.Codigo == codigo && x.IDPersona == persona)));
                Assert.Empty(Accesos(persona));
                // After the refusal the person has no access and is not listed inside.
                Assert.Empty(Dentro(g, k + " Sin"));

                // The issue desk goes on letting in the next contractor.
                a.Contenedor.PanelLectores.PasarTarjeta(MesaEntrega, otra);
                // The next contractor's swipe at the issue desk still writes his entry on reader
                // 3.
                Assert.Equal(new[] { "3:1:" + otra }, Accesos(bueno));
            }
        }

        /// <summary>
        /// The post's four readers handle a visitor's card and a contractor's card. Unknown codes
        /// are ignored.
        /// </summary>
        [Fact]
        public void Los_lectores_del_puesto_registran_las_entradas_y_salidas_de_visitas_y_contratas()
        {
            string k = "Lc" + Unico(), deVisita = "1" + Unico(), deContrata = "2" + Unico();
            int idVisita = NuevaVisita(k + " Visitante"), visitante = Persona(k + " Visitante"), empleado = NuevoEmpleado(k + " Empleado", true);
            DarTarjeta(empleado, deContrata);
            using (var a = new Anfitrion())
            {
                FGarita g = AbrirGarita(a);
                PGFLectores lectores = a.Contenedor.PanelLectores;
                BuscarVisita(g, k);
                PasarAlLeer(a, MesaEntrega, deVisita);
                // The visitor's card comes from the Asignar button answered at the issue desk.
                PulsarVisitante(g, k, "Col_Asignar");

                lectores.PasarTarjeta(TornoEntrada, deVisita);
                Assert.Equal(new[] { k + " Visitante Prueba" }, Dentro(g, k));
                Assert.Equal("Salir", Visitante(g, k).Cells["Col_Salir"].Value);
                lectores.PasarTarjeta(TornoSalida, deVisita);
                Assert.Empty(Dentro(g, k));
                Assert.Equal("Entrar", Visitante(g, k).Cells["Col_Entrar"].Value);
                // The return desk frees the card and ends the visitor's link and, as he is the
                // only visitor, the visit: "True/True".
                lectores.PasarTarjeta(MesaDevolucion, deVisita);
                Assert.Null(Titular(deVisita));
                Assert.Equal("True/True", Leer(dc => dc.VIS_VisitaPersonas.Single(x => x.IDPersona == visitante).VisitaFinalizada + "/" + dc.VIS_Visitas.Single(x => x.ID == idVisita).FechaFin.HasValue));

                // For a contractor holding a card, the issue desk itself registers an entry, on
                // reader 3.
                lectores.PasarTarjeta(MesaEntrega, deContrata);
                Assert.Equal(new[] { "3:1:" + deContrata }, Accesos(empleado));
                Assert.Single(Dentro(g, k));
                lectores.PasarTarjeta(TornoSalida, deContrata);
                Assert.Empty(Dentro(g, k));
                lectores.PasarTarjeta(TornoEntrada, deContrata);
                Assert.Single(Dentro(g, k));
                lectores.PasarTarjeta(MesaDevolucion, deContrata);
                // Accesses come back in ID order: issue desk, exit turnstile, entry turnstile,
                // return desk.
                Assert.Equal(new[] { "3:1:" + deContrata, "2:1:" + deContrata, "1:1:" + deContrata, "4:1:" + deContrata }, Accesos(empleado));
                Assert.Empty(Dentro(g, k));

                // An unknown card, on any reader, is ignored.
                lectores.PasarTarjeta(TornoEntrada, deContrata);
                // Codes starting with "0" differ from every card code these tests create, which
                // start with "1" or "2".
                foreach (string lector in new[] { TornoEntrada, TornoSalida, MesaEntrega, MesaDevolucion })
                    lectores.PasarTarjeta(lector, "0" + Unico());
                // The condition never holds, so this only lets time pass and any late reaction to
                // the swipes would show in the checks below.
                Esperar(() => false, 200);
                Assert.Equal(new[] { k + " Empleado Contrata" }, Dentro(g, k));
                // The unknown cards open no dialog beyond the card window already answered in this
                // test.
                Assert.Single(a.Dialogos);
            }
        }

        /// <summary>
        /// A contractor without his documents in order who swipes at the issue desk is asked
        /// whether he may enter. The answer decides whether an access is written and whether he is
        /// listed inside.
        /// </summary>
        [Theory]
        [InlineData("No", 0)]
        [InlineData("Yes", 1)]
        public void En_la_mesa_de_entrega_se_pregunta_si_entra_quien_no_tiene_la_documentacion_en_regla(string respuesta, int accesos)
        {
            string k = "Dm" + Unico(), codigo = "1" + Unico();
            int persona = NuevoEmpleado(k, false);
            DarTarjeta(persona, codigo);
            using (var a = new Anfitrion())
            {
                FGarita g = AbrirGarita(a);
                // The answer is queued before the swipe that raises the question.
                Mensaje(a, _Mensajes, respuesta);
                a.Contenedor.PanelLectores.PasarTarjeta(MesaEntrega, codigo);
                Assert.StartsWith("El empleado externo " + k, _Mensajes.Single());
                Assert.Equal(accesos, Accesos(persona).Length);
                Assert.Equal(accesos, Dentro(g, k).Count);
            }
        }

        /// <summary>The names "Registrar salida" sends (the visit window's Nueva and GuardarVisita come through the tests above).</summary>
        [Theory]
        [InlineData(Accion.Creacion, false)]
        [InlineData(Accion.Edicion, true)]
        public void Los_nombres_de_accion_de_los_emisores_llegan_a_las_ramas_de_la_garita(Accion accion, bool yaListada)
        {
            // With Creacion the visit is inserted after the gate has loaded, so it appears only
            // through the event, at the top of the list. With Edicion it is already listed. Its
            // end date is set before the event in both cases, and the gate shows it after the
            // event.
            string k = "Ac" + Unico();
            int idVisita = yaListada ? NuevaVisita(k) : 0;
            using (var a = new Anfitrion())
            {
                FGarita g = AbrirGarita(a);
                if (!yaListada)
                    idVisita = NuevaVisita(k);
                Cambiar(dc => dc.VIS_Visitas.Single(x => x.ID == idVisita).FechaFin = DateTime.Now);
                a.Contenedor.EnviarEventoAlServidor(new ActualizacionVisita { IDVisita = idVisita, AccionRealizada = accion });
                DataGridViewRow fila = FilasHoy(g, k).Single();
                Assert.NotEqual("", fila.Cells[8].Value);
                // A row added by the creation event is expected at index 0.
                Assert.True(yaListada || fila.Index == 0);
            }
        }

        /// <summary>
        /// Events from another post, and saves or deletions in the visits section, reach the open
        /// gate.
        /// </summary>
        [Fact]
        public void Visitas_guardadas_o_eliminadas_en_otro_apartado_y_accesos_de_otro_puesto_llegan_a_la_garita()
        {
            string k = "Ot" + Unico();
            int idVisita = NuevaVisita(k + " Visitante"), visitante = Persona(k + " Visitante"), empleado = NuevoEmpleado(k + " Empleado", true);
            // The visitor gets an access profile, like the contractor employee.
            Cambiar(dc => dc.PAC_Personas.First(x => x.ID == visitante).ACC_Persona = new ACC_Persona { IDPerfil = 1, FechaInicio = DateTime.Now });
            using (var a = new Anfitrion())
            {
                FGarita g = AbrirGarita(a);
                PGFContenedorCliente c = a.Contenedor;
                foreach (int persona in new[] { visitante, empleado })
                    c.EnviarEventoAlServidor(new PGEvento_AccesoManual { IDPuestoSeguridad = 99, IDPersona = persona, EsEntrada = true, Fecha = DateTime.Now });
                Assert.Equal(2, Dentro(g, k).Count);
                c.EnviarEventoAlServidor(new PGEvento_AccesoManual { IDPuestoSeguridad = 99, IDPersona = empleado, EsEntrada = false, Fecha = DateTime.Now });
                // After an exit from post 99, an entry event that carries this gate's post 1 does
                // not put the employee back on the list.
                c.EnviarEventoAlServidor(new PGEvento_AccesoManual { IDPuestoSeguridad = 1, IDPersona = empleado, EsEntrada = true, Fecha = DateTime.Now });
                Assert.Equal(new[] { k + " Visitante Prueba" }, Dentro(g, k));
                // Finishing the visit from another post takes the visitor off the list.
                c.EnviarEventoAlServidor(new PGEvento_FinalizarVisita { IDPuestoSeguridad = 99, IDPersona = visitante, IDVisita = idVisita, Fecha = DateTime.Now });
                Assert.Empty(Dentro(g, k));

                // Opens the visits section (14001) in the same container. Saving an end date there
                // updates the gate's row, and deleting the visit removes it.
                var visitas = (PGVentanaEntidad)c.AbrirApartado(14001);
                visitas.Cargar(idVisita);
                Anfitrion.Todos<GestorClase>(visitas).First(x => x.Name == "_GCVisita")["FechaFin"].Valor = DateTime.Now;
                // MensajeEstado is shown when saving fails.
                Assert.True(visitas.GuardarCambios(), visitas.MensajeEstado);
                Assert.NotEqual("", FilasHoy(g, k).Single().Cells[8].Value);
                visitas.EliminarEntidad();
                Assert.Empty(FilasHoy(g, k));
            }
        }

        /// <summary>
        /// Resource events reload cards and readers, and the minute timer reloads today's list only
        /// after the date has changed.
        /// </summary>
        [Fact]
        public void Cambios_de_recursos_y_el_temporizador_de_un_minuto_recargan_la_garita()
        {
            string k = "Rc" + Unico(), codigo = "2" + Unico();
            NuevaVisita(k + " Visitante");
            int empleado = NuevoEmpleado(k + " Empleado", true), visitante = Persona(k + " Visitante");
            DarTarjeta(empleado, codigo);
            // A new reader and a second post. The finally block deletes both and every row
            // referencing them.
            var lector = new REC_Recurso { Nombre = "Torno " + k, NSerie = "T2-" + k, IDTipoRecurso = -21, IDZona = 2 };
            var otroPuesto = new VIS_PuestoEntrada { Nombre = "Otro " + k, MAC = "0000000000BB" };
            Cambiar(dc => { dc.REC_Recursos.InsertOnSubmit(lector); dc.VIS_PuestoEntradas.InsertOnSubmit(otroPuesto); });
            // Profile 2, the one NuevoEmpleado gives, is allowed on the new reader.
            Cambiar(dc => dc.ACC_Perfil_Recursos.InsertOnSubmit(new ACC_Perfil_Recurso { IDPerfil = 2, IDRecurso = lector.ID }));
            try
            {
                using (var a = new Anfitrion())
                {
                    FGarita g = AbrirGarita(a);
                    PGFContenedorCliente c = a.Contenedor;
                    // Cell 1 holds an image whose width the test reads. It is 1 pixel while the
                    // visitor has no card and 21 after one card has been assigned.
                    Func<int> anchoTarjetas = () => ((System.Drawing.Image)FilasHoy(g, k).Single().Cells[1].Value).Width;
                    Assert.Equal(1, anchoTarjetas());
                    DarTarjeta(visitante, "1" + Unico());
                    // The resource-assigned event makes the gate reload the row, so the new width
                    // shows without reopening.
                    c.EnviarEventoAlServidor(new PAEvento_RecursoAsignado { IDTipoRecurso = -2, IDPersonaActual = visitante });
                    Assert.Equal(21, anchoTarjetas());

                    // An exit turnstile put on this post counts once the readers are reloaded, and no longer once moved to another post.
                    Cambiar(dc =>
                    {
                        // The new reader gets a zone link and is attached to post 1, while the
                        // gate still holds the readers it loaded when it opened.
                        dc.ACC_Lector_ZonasAccesos.InsertOnSubmit(new ACC_Lector_ZonasAcceso { IDRecurso = lector.ID, IDZonaOrigen = 1, IDZonaDestino = -2 });
                        dc.VIS_PuestoEntrada_Lectors.InsertOnSubmit(new VIS_PuestoEntrada_Lector { IDPuestoEntrada = 1, IDLector = lector.ID });
                    });
                    c.PanelLectores.PasarTarjeta(TornoEntrada, codigo);
                    // The swipe on the new reader, not yet reloaded, leaves the employee inside.
                    c.PanelLectores.PasarTarjeta(lector.NSerie, codigo);
                    Assert.Single(Dentro(g, k));
                    // After this modification event the gate reloads its readers, and the same
                    // swipe takes the employee out.
                    c.EnviarEventoAlServidor(new PAEvento_RecursoModificado { IDTipoRecurso = -21 });
                    c.PanelLectores.PasarTarjeta(lector.NSerie, codigo);
                    Assert.Empty(Dentro(g, k));

                    c.PanelLectores.PasarTarjeta(TornoEntrada, codigo);
                    // The reader is moved to the other post before the next modification event.
                    Cambiar(dc => dc.VIS_PuestoEntrada_Lectors.Single(x => x.IDLector == lector.ID).IDPuestoEntrada = otroPuesto.ID);
                    c.EnviarEventoAlServidor(new PAEvento_RecursoModificado { IDTipoRecurso = -22 });
                    c.PanelLectores.PasarTarjeta(lector.NSerie, codigo);
                    // Once moved, the reader's swipe no longer takes the employee out.
                    Assert.Single(Dentro(g, k));

                    // The minute timer reloads today's list only once the day has changed.
                    NuevaVisita(k + " Tarde");
                    // On the same day the timer leaves the list as it was, so the visit created
                    // after opening is missing.
                    c.EnviarEventoAlServidor(new PGEvento_Timer1m());
                    Assert.Empty(FilasHoy(g, k + " Tarde"));
                    // Sets the private last-refresh date to yesterday by reflection, so the next
                    // tick sees a change of day.
                    typeof(FGarita).GetField("_FechaUltimaActualizacion", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(g, DateTime.Now.AddDays(-1));
                    c.EnviarEventoAlServidor(new PGEvento_Timer1m());
                    Assert.Single(FilasHoy(g, k + " Tarde"));
                }
            }
            finally
            {
                // Deletes rows that reference the reader and the post before the reader and the
                // post themselves.
                Cambiar(dc => dc.EjecutarSQL("DELETE FROM VIS_PuestoEntrada_Lector WHERE IDLector = @l; DELETE FROM ACC_Lector_ZonasAcceso WHERE IDRecurso = @l;" +
                    "DELETE FROM ACC_Acceso WHERE IDRecurso = @l; DELETE FROM ACC_Perfil_Recurso WHERE IDRecurso = @l;" +
                    "DELETE FROM REC_Recurso WHERE ID = @l; DELETE FROM VIS_PuestoEntrada WHERE ID = @p",
                    new Npgsql.NpgsqlParameter("l", lector.ID), new Npgsql.NpgsqlParameter("p", otroPuesto.ID)));
            }
        }

        /// <summary>
        /// The card history opens from the search panel for a card read at the issue desk. An
        /// unknown card opens no report.
        /// </summary>
        [Fact]
        public void El_historial_de_una_tarjeta_se_abre_desde_la_pestana_de_visitas()
        {
            string k = "Hi" + Unico(), codigo = "1" + Unico();
            NuevaVisita(k + " Antes", k + " Ahora");
            DarTarjeta(Persona(k + " Antes"), codigo);
            // Giving the same code to the second person moves the card, so the history lists both
            // holders and a return only for the first.
            DarTarjeta(Persona(k + " Ahora"), codigo);
            using (var a = new Anfitrion())
            {
                FGarita g = AbrirGarita(a);
                DataTable filas = null;
                string titulo = null;
                // Handlers are queued in the order the dialogs open: the card window, then the
                // report viewer.
                PasarAlLeer(a, MesaEntrega, codigo);
                Informe(a, (t, texto) => { filas = t; titulo = texto; });
                Boton(g, "_PanelBuscarVisitas", "...");
                Assert.Contains(codigo, titulo);
                // The newest holder comes first, and only the current holder has no return
                // recorded.
                Assert.Equal(new[] { k + " Ahora Prueba", k + " Antes Prueba" }, filas.Rows.Cast<DataRow>().Select(r => (string)r["Persona"]));
                Assert.Equal(new[] { true, false }, filas.Rows.Cast<DataRow>().Select(r => r["Devuelta"] == DBNull.Value));

                // An unknown card opens no report.
                PasarAlLeer(a, MesaEntrega, "0" + Unico());
                // For the unknown card the card window opens but no report does. That gives 3
                // dialogs: two card windows and one report.
                Boton(g, "_PanelBuscarVisitas", "...");
                // Lets time pass with a condition that never holds, so a late report would be
                // counted.
                Esperar(() => false, 200);
                Assert.Equal(3, a.Dialogos.Count);
            }
        }

        /// <summary>
        /// Each action of section 14005 runs without the gate window open. Its report must contain
        /// the test's own row in the given column.
        /// </summary>
        [Theory]
        [InlineData("Informe de visitas", "ID")]
        [InlineData("Dentro del centro", "ID")]
        [InlineData("Entrada/Salida", "Nombre")]
        public void Las_acciones_de_la_garita_abren_sus_informes(string accion, string columna)
        {
            string k = "In" + Unico();
            int hoy = NuevaVisita(k + " Hoy"), antigua = NuevaVisita(DateTime.Now.AddDays(-3), DateTime.Now.AddDays(-3), k + " Antigua"), persona = Persona(k + " Hoy");
            Acceso(persona, 1, 5);
            // The expected value depends on the report: the visit ID, the person ID, or the
            // visitor's full name.
            object esperado = accion == "Informe de visitas" ? hoy : accion == "Dentro del centro" ? persona : (object)(k + " Hoy Prueba");
            using (var a = new Anfitrion())
            {
                List<object> valores = null;
                Informe(a, (t, titulo) => valores = t.Rows.Cast<DataRow>().Select(r => r[columna]).ToList());
                // Runs the action by name straight from the container. The report viewer it opens
                // is read and closed by the Informe handler.
                a.Contenedor.EjecutarAccion(a.Contenedor.AccionesDeApartado(14005).Single(x => x.Nombre == accion));
                // The visit that ended three days ago is checked as absent only in the visits
                // report.
                Assert.Contains(esperado, valores);
                if (accion == "Informe de visitas")
                    Assert.DoesNotContain(antigua, valores);
            }
        }
    }
}
