// Stand-in for the host framework (PGNucleo): the base windows (PGVentana with its category panels, PGVentanaCliente).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PGNucleo
{
    /// <summary>
    /// Base of the module's windows. The designer code puts the controls on PanelCategoria1..20 and
    /// lists the panels in use in Categorias; when the window loads, _PanelFondo shows the panel of a
    /// single category, or one tab per category.
    /// </summary>
    public class PGVentana : Form
    {
        /// <summary>
        /// False while the host builds a window only to read something from it (e.g. ClaseEntidad):
        /// the windows then skip InitializeComponent.
        /// </summary>
        public static bool InicializarComponentes { get; set; } = true;

        protected PGPanelCategoria _PanelFondo;
        protected PGPanelCategoria PanelCategoria1, PanelCategoria2, PanelCategoria3, PanelCategoria4, PanelCategoria5,
            PanelCategoria6, PanelCategoria7, PanelCategoria8, PanelCategoria9, PanelCategoria10,
            PanelCategoria11, PanelCategoria12, PanelCategoria13, PanelCategoria14, PanelCategoria15,
            PanelCategoria16, PanelCategoria17, PanelCategoria18, PanelCategoria19, PanelCategoria20;

        private bool _CategoriasColocadas;
        private bool _Cargada;
        private bool _ShownLanzado;
        private bool _ShownPendiente;
        private bool _SoloLectura;

        public PGVentana()
        {
            _PanelFondo = new PGPanelCategoria { Name = "_PanelFondo", Dock = DockStyle.Fill };
            PanelCategoria1 = new PGPanelCategoria(); PanelCategoria2 = new PGPanelCategoria();
            PanelCategoria3 = new PGPanelCategoria(); PanelCategoria4 = new PGPanelCategoria();
            PanelCategoria5 = new PGPanelCategoria(); PanelCategoria6 = new PGPanelCategoria();
            PanelCategoria7 = new PGPanelCategoria(); PanelCategoria8 = new PGPanelCategoria();
            PanelCategoria9 = new PGPanelCategoria(); PanelCategoria10 = new PGPanelCategoria();
            PanelCategoria11 = new PGPanelCategoria(); PanelCategoria12 = new PGPanelCategoria();
            PanelCategoria13 = new PGPanelCategoria(); PanelCategoria14 = new PGPanelCategoria();
            PanelCategoria15 = new PGPanelCategoria(); PanelCategoria16 = new PGPanelCategoria();
            PanelCategoria17 = new PGPanelCategoria(); PanelCategoria18 = new PGPanelCategoria();
            PanelCategoria19 = new PGPanelCategoria(); PanelCategoria20 = new PGPanelCategoria();
            Controls.Add(_PanelFondo);
        }

        /// <summary>The categories (panels) of the window, as the designer lists them.</summary>
        public List<PGCategoriaVentana> Categorias { get; } = new List<PGCategoriaVentana>();

        public PGToolTipVentana ToolTipVentana { get; } = new PGToolTipVentana();

        /// <summary>The host's main window.</summary>
        public PGFContenedorCliente ContenedorCliente => PGFContenedorCliente.IContenedorCliente;

        /// <summary>True disables every category of the window.</summary>
        public bool SoloLectura
        {
            get => _SoloLectura;
            set
            {
                _SoloLectura = value;
                _PanelFondo.Enabled = !value;
            }
        }

        /// <summary>Text the host shows for the window (its tab).</summary>
        public virtual string ObtenerDescripcionVentana() => Text;

        /// <summary>Icon the host shows for the window.</summary>
        public virtual Icon ObtenerIconoVentana() => Icon;

        /// <summary>Called by the host when the window becomes, or stops being, the active section.</summary>
        protected virtual void OnWindowActiveChanged()
        {
        }

        internal void NotificarCambioActivacion() => OnWindowActiveChanged();

        protected override void OnLoad(EventArgs e)
        {
            ColocarCategorias();
            base.OnLoad(e);
            _Cargada = true;
            if (_ShownPendiente)
                BeginInvoke(new Action(AsegurarShown));
        }

        protected override void OnShown(EventArgs e)
        {
            // Shown always follows Load, even for a window inside another.
            if (!_Cargada)
            {
                _ShownPendiente = true;
                return;
            }
            if (_ShownLanzado)
                return;
            _ShownLanzado = true;
            base.OnShown(e);
        }

        /// <summary>
        /// A window shown inside another (a host tab, a dialog) gets its Shown event here, after its
        /// Load, as a top-level window would.
        /// </summary>
        internal void AsegurarShown()
        {
            if (!_ShownLanzado && !IsDisposed)
                OnShown(EventArgs.Empty);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (this is PGIReceptorEventos receptor)
                PGServidorEventos.Registrar(receptor);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (this is PGIReceptorEventos receptor && !RecreatingHandle)
                PGServidorEventos.Quitar(receptor);
            base.OnHandleDestroyed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this is PGIReceptorEventos receptor)
                PGServidorEventos.Quitar(receptor);
            base.Dispose(disposing);
        }

        /// <summary>Puts the visible categories on _PanelFondo: one fills it, several get a tab each.</summary>
        private void ColocarCategorias()
        {
            if (_CategoriasColocadas)
                return;
            _CategoriasColocadas = true;

            List<PGCategoriaVentana> visibles = Categorias.Where(c => c.Visible && c.Panel != null).OrderBy(c => c.NumPanel).ToList();
            if (visibles.Count == 1)
            {
                visibles[0].Panel.Dock = DockStyle.Fill;
                _PanelFondo.Controls.Add(visibles[0].Panel);
            }
            else if (visibles.Count > 1)
            {
                var pestanas = new TabControl { Dock = DockStyle.Fill, Name = "_PestanasCategorias" };
                foreach (PGCategoriaVentana categoria in visibles)
                {
                    var pagina = new TabPage(categoria.Titulo ?? ("Categoría " + (categoria.NumPanel + 1)));
                    pagina.ToolTipText = categoria.Descripcion;
                    categoria.Panel.Dock = DockStyle.Fill;
                    pagina.Controls.Add(categoria.Panel);
                    pestanas.TabPages.Add(pagina);
                }
                _PanelFondo.Controls.Add(pestanas);
            }

            // Docked siblings (tool bars, button rows) are laid out before the filling panel.
            if (Controls.Cast<Control>().All(c => c == _PanelFondo || c.Dock != DockStyle.None))
                _PanelFondo.BringToFront();
        }

        /// <summary>A category of a window: a panel with a title, shown as a tab when there are several.</summary>
        public class PGCategoriaVentana
        {
            private Panel _Panel;
            private bool _SoloLectura;

            public string Titulo { get; set; }
            public string Descripcion { get; set; }
            public bool IncluirTituloEnDescripcion { get; set; }
            /// <summary>Order of the category (0 for PanelCategoria1).</summary>
            public int NumPanel { get; set; }
            public bool Visible { get; set; } = true;

            public Panel Panel
            {
                get => _Panel;
                set
                {
                    _Panel = value;
                    if (_Panel != null)
                        _Panel.Enabled = !_SoloLectura;
                }
            }

            /// <summary>True disables the category's panel.</summary>
            public bool SoloLectura
            {
                get => _SoloLectura;
                set
                {
                    _SoloLectura = value;
                    if (_Panel != null)
                        _Panel.Enabled = !value;
                }
            }
        }
    }

    /// <summary>Panel of a window category (and the window's background panel); it scrolls when its controls do not fit.</summary>
    public class PGPanelCategoria : Panel, ISupportInitialize
    {
        public PGPanelCategoria()
        {
            AutoScroll = true;
        }

        public void BeginInit() => SuspendLayout();
        public void EndInit() => ResumeLayout(false);
    }

    /// <summary>Tooltips of a window: each control shows its title and its text.</summary>
    public class PGToolTipVentana
    {
        private readonly ToolTip _ToolTip = new ToolTip();
        private readonly Dictionary<Control, string> _Titulos = new Dictionary<Control, string>();
        private readonly Dictionary<Control, string> _Textos = new Dictionary<Control, string>();

        public void SetTitulo(Control control, string titulo)
        {
            _Titulos[control] = titulo;
            Aplicar(control);
        }

        public void SetTexto(Control control, string texto)
        {
            _Textos[control] = texto;
            Aplicar(control);
        }

        private void Aplicar(Control control)
        {
            _Titulos.TryGetValue(control, out string titulo);
            _Textos.TryGetValue(control, out string texto);
            _ToolTip.SetToolTip(control, string.Join(Environment.NewLine, new[] { titulo, texto }.Where(t => !string.IsNullOrEmpty(t))));
        }
    }

    /// <summary>
    /// A window the host opens for a section (entity and configuration windows). It marks wrong
    /// controls with MostrarErrorEnControl and checks the whole window with ValidarVentana.
    /// </summary>
    public class PGVentanaCliente : PGVentana
    {
        private readonly ErrorProvider _ProveedorErrores = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        private readonly List<string> _Errores = new List<string>();

        /// <summary>The messages shown by the last validation.</summary>
        public IReadOnlyList<string> Errores => _Errores;

        public void MostrarErrorEnControl(Control control, string mensaje)
        {
            _ProveedorErrores.SetError(control, mensaje);
            _Errores.Add(mensaje);
        }

        /// <summary>
        /// Clears the marks, then checks the required fields of every GestorClase of the window and
        /// the form's own ValidarControles. False when anything is wrong (see Errores).
        /// </summary>
        public bool ValidarVentana()
        {
            _ProveedorErrores.Clear();
            _Errores.Clear();
            bool correcto = true;
            // Category panels are children of the window only once it has loaded.
            IEnumerable<GestorClase> gestores = Descendientes<GestorClase>(this).Concat(Categorias
                .Where(c => c.Panel != null && !Contains(c.Panel))
                .SelectMany(c => Descendientes<GestorClase>(c.Panel)));
            foreach (GestorClase gestor in gestores.Distinct().ToList())
                correcto &= gestor.ValidarObligatorios(MostrarErrorEnControl);
            if (this is PGIFormularioEntidad formularioEntidad)
                correcto &= formularioEntidad.ValidarControles();
            else if (this is PGIFormularioConfiguracion formularioConfiguracion)
                correcto &= formularioConfiguracion.ValidarControles();
            return correcto;
        }

        /// <summary>
        /// What a Guardar button does: ValidarVentana, then guardar (read the controls and save). The
        /// outcome, or the reason it failed, is shown on the tool-bar label; false on failure.
        /// </summary>
        protected bool GuardarMostrandoEstado(ToolStripLabel estado, Func<bool> guardar)
        {
            estado.Text = "";
            estado.ForeColor = Color.DarkRed;
            if (!ValidarVentana())
            {
                estado.Text = string.Join("; ", Errores);
                return false;
            }
            try
            {
                if (!guardar())
                    return false;
            }
            catch (Exception excepcion)
            {
                PGLog.LogError("Guardar " + GetType().Name, excepcion);
                estado.Text = excepcion.Message;
                return false;
            }
            estado.ForeColor = Color.DarkGreen;
            estado.Text = "Guardado";
            return true;
        }

        internal static IEnumerable<T> Descendientes<T>(Control padre) where T : Control
        {
            foreach (Control hijo in padre.Controls)
            {
                if (hijo is T encontrado)
                    yield return encontrado;
                foreach (T nieto in Descendientes<T>(hijo))
                    yield return nieto;
            }
        }
    }
}
