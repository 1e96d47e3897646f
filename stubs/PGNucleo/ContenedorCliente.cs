// Stand-in for the host framework (PGNucleo): PGFContenedorCliente, the host's main window (modules, sections, actions, report views, progress, events, timers).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PGNucleo
{
    /// <summary>The user's session.</summary>
    public class PGSesion
    {
        /// <summary>Logged-in user; -1 when there is none (this stand-in has no login).</summary>
        public int IDUsuario { get; set; } = -1;
    }

    /// <summary>
    /// The host's main window. On the left, the loaded modules with their sections, each section's
    /// actions and the report views; on the right, a tab per open section or report. A module that
    /// requires a licence is checked with Licencias; unlicensed, it is listed "(sin licencia)" and
    /// nothing of it opens from the list. AbrirApartado and AbrirVistaInforme open directly.
    /// </summary>
    public partial class PGFContenedorCliente : Form
    {
        private readonly SplitContainer _Division = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
        private readonly TreeView _Arbol = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly Label _DescripcionNodo = new Label { Dock = DockStyle.Bottom, Height = 90, Padding = new Padding(4) };
        private readonly TabControl _Pestanas = new TabControl { Dock = DockStyle.Fill };
        private readonly StatusStrip _BarraEstado = new StatusStrip();
        private readonly ToolStripStatusLabel _Aviso = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
        private readonly ToolStripStatusLabel _TextoProgreso = new ToolStripStatusLabel();
        private readonly ToolStripProgressBar _Progreso = new ToolStripProgressBar { Visible = false };
        private readonly ToolStripStatusLabel _EstadoEventos = new ToolStripStatusLabel();
        private readonly Timer _Timer1s = new Timer { Interval = 1000 };
        private readonly Timer _Timer1m = new Timer { Interval = 60000 };
        private readonly List<PGModulo> _Modulos = new List<PGModulo>();
        private readonly Dictionary<PGModulo, bool> _Licenciados = new Dictionary<PGModulo, bool>();
        private readonly Dictionary<PGModulo, List<PGAccionApartado>> _Acciones = new Dictionary<PGModulo, List<PGAccionApartado>>();
        private readonly List<PaginaAbierta> _Abiertas = new List<PaginaAbierta>();
        private int _ComprobacionesEventos;
        private Form _VentanaActiva;

        public PGFContenedorCliente()
        {
            IContenedorCliente = this;
            Text = "Cliente";
            Size = new Size(1180, 760);
            StartPosition = FormStartPosition.Manual;
            Location = Point.Empty;

            _Division.Panel1.Controls.Add(_Arbol);
            _Division.Panel1.Controls.Add(_DescripcionNodo);
            _Division.Panel2.Controls.Add(_Pestanas);
            var botonLectores = new ToolStripStatusLabel("Lectores") { IsLink = true };
            botonLectores.Click += (s, e) => MostrarPanelLectores();
            _BarraEstado.Items.AddRange(new ToolStripItem[] { _Aviso, _TextoProgreso, _Progreso, _EstadoEventos, botonLectores });
            Controls.Add(_Division);
            Controls.Add(_BarraEstado);
            _Division.SplitterDistance = 280;

            _Arbol.AfterSelect += (s, e) => MostrarDescripcion(e.Node);
            _Arbol.NodeMouseDoubleClick += (s, e) => AbrirDesdeLista(e.Node.Tag);
            _Arbol.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter && _Arbol.SelectedNode != null) AbrirDesdeLista(_Arbol.SelectedNode.Tag); };
            _Pestanas.SelectedIndexChanged += (s, e) => CambiarVentanaActiva();
            _Timer1s.Tick += (s, e) => EnviarEventoAlServidor(new PGEvento_Timer1s());
            _Timer1m.Tick += (s, e) => EnviarEventoAlServidor(new PGEvento_Timer1m());
            _Timer1s.Start();
            _Timer1m.Start();

            PanelLectores = new PGFLectores(this);
            Shown += (s, e) => MostrarPanelLectores();
        }

        /// <summary>The host's main window (the last one created).</summary>
        public static PGFContenedorCliente IContenedorCliente { get; private set; }

        public PGSesion Sesion { get; } = new PGSesion();

        /// <summary>The card reader stand-in (a small window next to this one).</summary>
        public PGFLectores PanelLectores { get; }

        public IReadOnlyList<PGModulo> Modulos => _Modulos;

        /// <summary>The section window or report viewer on the selected tab.</summary>
        public Form VentanaActiva => _Pestanas.SelectedTab == null ? null : _Abiertas.FirstOrDefault(a => a.Pagina == _Pestanas.SelectedTab)?.Ventana;

        #region Modules

        /// <summary>Loads a module: checks its licence, finds its actions and lists it.</summary>
        public void CargarModulo(PGModulo modulo)
        {
            _Modulos.Add(modulo);
            _Licenciados[modulo] = !modulo.RequiereLicencia || Licencias.ComprobarLicencia(modulo);
            _Acciones[modulo] = modulo.GetType().Assembly.GetTypes()
                .Where(t => typeof(PGAccionApartado).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .Select(t => (PGAccionApartado)Activator.CreateInstance(t))
                .OrderBy(a => a.Grupo).ThenBy(a => a.Posicion).ThenBy(a => a.Nombre)
                .ToList();
            _Arbol.Nodes.Add(NodoModulo(modulo));
            if (!_Licenciados[modulo])
                MostrarAviso("El módulo «" + modulo.Nombre + "» no tiene licencia");
        }

        /// <summary>Whether the module passed the licence check when it was loaded.</summary>
        public bool TieneLicencia(PGModulo modulo) => _Licenciados.TryGetValue(modulo, out bool licenciado) && licenciado;

        /// <summary>The actions of the loaded modules offered on that section.</summary>
        public List<PGAccionApartado> AccionesDeApartado(int idApartado) =>
            _Acciones.Values.SelectMany(l => l).Where(a => a.IDApartado == idApartado).ToList();

        public PGApartado BuscarApartado(int idApartado) =>
            _Modulos.SelectMany(m => m.ObtenerApartados()).FirstOrDefault(a => a.ID == idApartado);

        public PGVistaInforme BuscarVistaInforme(int idVista) =>
            _Modulos.SelectMany(m => m.ObtenerVistasInforme()).FirstOrDefault(v => v.ID == idVista);

        private TreeNode NodoModulo(PGModulo modulo)
        {
            bool licenciado = _Licenciados[modulo];
            var nodoModulo = new TreeNode(modulo.Nombre + (licenciado ? "" : " (sin licencia)")) { Tag = modulo };
            if (!licenciado)
                nodoModulo.ForeColor = Color.Gray;
            foreach (PGApartado apartado in modulo.ObtenerApartados())
            {
                var nodoApartado = new TreeNode(apartado.Nombre) { Tag = apartado, ToolTipText = apartado.Descripcion };
                foreach (PGAccionApartado accion in _Acciones[modulo].Where(a => a.IDApartado == apartado.ID))
                    nodoApartado.Nodes.Add(new TreeNode(accion.Grupo + ": " + accion.Nombre) { Tag = accion, ToolTipText = accion.Descripcion });
                nodoModulo.Nodes.Add(nodoApartado);
            }
            var nodoInformes = new TreeNode("Informes");
            foreach (PGVistaInforme vista in modulo.ObtenerVistasInforme())
                nodoInformes.Nodes.Add(new TreeNode(vista.Nombre) { Tag = vista, ToolTipText = vista.Descripcion });
            nodoModulo.Nodes.Add(nodoInformes);
            nodoModulo.Expand();
            return nodoModulo;
        }

        private PGModulo ModuloDe(object elemento)
        {
            switch (elemento)
            {
                case PGModulo modulo:
                    return modulo;
                case PGApartado apartado:
                    return _Modulos.FirstOrDefault(m => m.ObtenerApartados().Any(a => a.ID == apartado.ID));
                case PGAccionApartado accion:
                    return _Acciones.FirstOrDefault(p => p.Value.Contains(accion)).Key;
                case PGVistaInforme vista:
                    return _Modulos.FirstOrDefault(m => m.ObtenerVistasInforme().Any(v => v.ID == vista.ID));
                default:
                    return null;
            }
        }

        private void MostrarDescripcion(TreeNode nodo)
        {
            PGModulo modulo = ModuloDe(nodo.Tag) ?? ModuloDe(nodo.Parent?.Tag);
            string descripcion = nodo.Tag is PGModulo m ? m.Descripcion : nodo.ToolTipText;
            if (modulo != null && !TieneLicencia(modulo))
                descripcion += Environment.NewLine + "(Módulo sin licencia: no se puede abrir)";
            _DescripcionNodo.Text = descripcion;
        }

        /// <summary>
        /// What the list does on a double click: opens the section, runs the action (in its section)
        /// or opens the report view, if the module is licensed. Returns the window opened, or null
        /// when the licence check refuses it (the refusal is shown on the status bar).
        /// </summary>
        public Form AbrirDesdeLista(object elemento)
        {
            PGModulo modulo = ModuloDe(elemento);
            if (modulo == null || elemento is PGModulo)
                return null;
            if (!TieneLicencia(modulo))
            {
                MostrarAviso("El módulo «" + modulo.Nombre + "» no tiene licencia: no se puede abrir");
                return null;
            }
            try
            {
                switch (elemento)
                {
                    case PGApartado apartado:
                        return AbrirApartado(apartado);
                    case PGAccionApartado accion:
                        EjecutarAccion(accion);
                        return VentanaActiva;
                    case PGVistaInforme vista:
                        return AbrirVistaInforme(vista);
                }
            }
            catch (Exception excepcion)
            {
                PGLog.LogError("Abrir " + elemento, excepcion);
                MostrarAviso("Error: " + excepcion.Message);
            }
            return null;
        }

        #endregion

        #region Sections, actions and report views

        /// <summary>Opens the section with that ID (with no licence check); see AbrirApartado(PGApartado).</summary>
        public PGVentana AbrirApartado(int idApartado)
        {
            PGApartado apartado = BuscarApartado(idApartado);
            if (apartado == null)
                throw new ArgumentException("No hay ningún apartado " + idApartado + " en los módulos cargados");
            return AbrirApartado(apartado);
        }

        /// <summary>
        /// Opens a section (with no licence check): creates its ClaseFormulario and shows it in a tab
        /// with the section's actions. An open section is brought forward instead.
        /// </summary>
        public PGVentana AbrirApartado(PGApartado apartado)
        {
            PaginaAbierta abierta = _Abiertas.FirstOrDefault(a => a.Apartado != null && a.Apartado.ID == apartado.ID);
            if (abierta != null)
            {
                _Pestanas.SelectedTab = abierta.Pagina;
                return (PGVentana)abierta.Ventana;
            }
            var ventana = (PGVentana)Activator.CreateInstance(apartado.ClaseFormulario);
            var barra = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
            foreach (IGrouping<string, PGAccionApartado> grupo in AccionesDeApartado(apartado.ID).GroupBy(a => a.Grupo))
            {
                var boton = new ToolStripDropDownButton(grupo.Key);
                foreach (PGAccionApartado accion in grupo.OrderBy(a => a.Posicion))
                {
                    var elemento = new ToolStripMenuItem(accion.Nombre, accion.Imagen) { ToolTipText = accion.Descripcion };
                    elemento.Click += (s, e) => EjecutarAccionDesdeBarra(accion);
                    boton.DropDownItems.Add(elemento);
                }
                barra.Items.Add(boton);
            }
            Mostrar(ventana, apartado.Nombre, barra, apartado);
            return ventana;
        }

        /// <summary>Opens the report view with that ID (with no licence check).</summary>
        public PGVisorInformes AbrirVistaInforme(int idVista)
        {
            PGVistaInforme vista = BuscarVistaInforme(idVista);
            if (vista == null)
                throw new ArgumentException("No hay ninguna vista de informe " + idVista + " en los módulos cargados");
            return AbrirVistaInforme(vista);
        }

        /// <summary>Opens a report view in a tab (with no licence check) and searches if its search says so.</summary>
        public PGVisorInformes AbrirVistaInforme(PGVistaInforme vista)
        {
            var visor = new PGVisorInformes { MostrarBuscador = true, PermitirCambiarDeInforme = false };
            visor.CargarInforme(vista.ConfigBuscador, vista);
            Mostrar(visor, vista.Nombre, new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top }, null);
            if (vista.ConfigBuscador.BuscarAlIniciar)
                visor.EjecutarBusqueda();
            return visor;
        }

        /// <summary>
        /// Runs a section action in its section (opened if needed). An action that needs an entity
        /// gets the ID of the record open in the section; if the list is shown, the selected record
        /// is opened first.
        /// </summary>
        public void EjecutarAccion(PGAccionApartado accion)
        {
            PGApartado apartado = BuscarApartado(accion.IDApartado);
            PGVentana ventana = apartado == null ? null : AbrirApartado(apartado);
            int? idEntidad = null;
            if (accion.RequiereIDEntidad)
            {
                var ventanaEntidad = ventana as PGVentanaEntidad;
                if (ventanaEntidad == null)
                {
                    MostrarAviso("La acción «" + accion.Nombre + "» necesita un elemento abierto");
                    return;
                }
                if (ventanaEntidad.ModoLista)
                {
                    int? seleccionado = ventanaEntidad.IDSeleccionadoEnLista;
                    if (!seleccionado.HasValue)
                    {
                        MostrarAviso("Seleccione un elemento para «" + accion.Nombre + "»");
                        return;
                    }
                    ventanaEntidad.Cargar(seleccionado.Value);
                }
                idEntidad = ventanaEntidad.Entidad.ID;
                if (!idEntidad.HasValue || idEntidad.Value == 0)
                {
                    MostrarAviso("Guarde el elemento antes de «" + accion.Nombre + "»");
                    return;
                }
            }
            accion.EjecutarAccion(idEntidad, ventana as PGVentanaCliente);
        }

        private void EjecutarAccionDesdeBarra(PGAccionApartado accion)
        {
            try
            {
                EjecutarAccion(accion);
            }
            catch (Exception excepcion)
            {
                PGLog.LogError("Acción " + accion.Nombre, excepcion);
                MostrarAviso("Error en «" + accion.Nombre + "»: " + excepcion.Message);
            }
        }

        /// <summary>Closes a section window or report viewer and its tab.</summary>
        public void CerrarVentana(Form ventana)
        {
            PaginaAbierta abierta = _Abiertas.FirstOrDefault(a => a.Ventana == ventana);
            if (abierta == null)
                return;
            if (ventana is PGVentanaEntidad ventanaEntidad && ventanaEntidad.HayDatosModificados()
                && !PGMessageBox.Preguntar("Hay cambios sin guardar. ¿Desea descartarlos?"))
                return;
            _Abiertas.Remove(abierta);
            ventana.Close();
            _Pestanas.TabPages.Remove(abierta.Pagina);
            abierta.Pagina.Dispose();
            if (!ventana.IsDisposed)
                ventana.Dispose();
        }

        /// <summary>Shows a window in a new tab, under a tool bar ending in Cerrar.</summary>
        private void Mostrar(Form ventana, string titulo, ToolStrip barra, PGApartado apartado)
        {
            var cerrar = new ToolStripButton("Cerrar") { Alignment = ToolStripItemAlignment.Right };
            cerrar.Click += (s, e) => CerrarVentana(ventana);
            barra.Items.Add(cerrar);
            var pagina = new TabPage(titulo);
            ventana.TopLevel = false;
            ventana.FormBorderStyle = FormBorderStyle.None;
            ventana.Dock = DockStyle.Fill;
            pagina.Controls.Add(ventana);
            pagina.Controls.Add(barra);
            ventana.BringToFront();
            _Abiertas.Add(new PaginaAbierta { Apartado = apartado, Ventana = ventana, Pagina = pagina });
            _Pestanas.TabPages.Add(pagina);
            _Pestanas.SelectedTab = pagina;
            ventana.Show();
            (ventana as PGVentana)?.AsegurarShown();
            CambiarVentanaActiva();
        }

        private void CambiarVentanaActiva()
        {
            Form nueva = VentanaActiva;
            if (nueva == _VentanaActiva)
                return;
            Form anterior = _VentanaActiva;
            _VentanaActiva = nueva;
            (anterior as PGVentana)?.NotificarCambioActivacion();
            (nueva as PGVentana)?.NotificarCambioActivacion();
        }

        private class PaginaAbierta
        {
            public PGApartado Apartado;
            public Form Ventana;
            public TabPage Pagina;
        }

        #endregion

        #region Status bar: progress, warnings, events

        public void ComenzarProgresoAccion(string texto)
        {
            _TextoProgreso.Text = texto;
            _Progreso.Value = 0;
            _Progreso.Visible = true;
            _BarraEstado.Refresh();
        }

        public void ActualizarProgresoAccion(int porcentaje)
        {
            _Progreso.Value = Math.Max(0, Math.Min(100, porcentaje));
            _BarraEstado.Refresh();
        }

        public void FinalizarProgresoAccion()
        {
            _Progreso.Visible = false;
            _TextoProgreso.Text = "";
        }

        /// <summary>The last warning shown on the status bar.</summary>
        public string Aviso => _Aviso.Text;

        private void MostrarAviso(string texto) => _Aviso.Text = texto;

        /// <summary>Hands the event to the event server, which delivers it to every open receiver listening for it.</summary>
        public void EnviarEventoAlServidor(PGEvento evento) => PGServidorEventos.Enviar(evento);

        /// <summary>A window starts relying on event reception; the status bar shows it while any does.</summary>
        public void InicializarComprobacionRecepcionEventos()
        {
            _ComprobacionesEventos++;
            _EstadoEventos.Text = "Recepción de eventos activa";
        }

        /// <summary>A window stops relying on event reception.</summary>
        public void FinalizarcomprobacionRecepcionEventos()
        {
            _ComprobacionesEventos = Math.Max(0, _ComprobacionesEventos - 1);
            if (_ComprobacionesEventos == 0)
                _EstadoEventos.Text = "";
        }

        #endregion

        private void MostrarPanelLectores()
        {
            if (PanelLectores.IsDisposed)
                return;
            PanelLectores.Location = new Point(Right + 4, Top);
            PanelLectores.Show();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.Cancel)
                return;
            foreach (PaginaAbierta abierta in _Abiertas.ToList())
            {
                _Abiertas.Remove(abierta);
                abierta.Ventana.Close();
            }
            _Timer1s.Stop();
            _Timer1m.Stop();
            PanelLectores.CerrarDefinitivamente();
        }
    }
}
