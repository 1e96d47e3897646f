// Stand-in for the host framework (PGNucleo): PGFContenedorCliente, the host's main window (module list with its licence check, status bar, progress, events, timers).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PGNucleo.Clases.Areas.PGSesion;

namespace PGNucleo
{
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
