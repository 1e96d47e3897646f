// Stand-in for the host framework (PGNucleo): panels and grids (PGControlPanelGestion, PGFlowLayoutPanel, PGDataGridEnPanel, PGDataGridViewColumn_Extra).
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace PGNucleo
{
    /// <summary>
    /// A panel with a strip at the top holding its Text and the buttons Nuevo, Editar, Eliminar,
    /// Subir, Bajar, Extra1 and Extra2; the controls put on it go below the strip. When it holds a
    /// grid, Editar and Eliminar are enabled only while a row is selected.
    /// </summary>
    public class PGControlPanelGestion : Panel
    {
        public delegate void Delegate_BotonPulsado(object sender);

        private const int AltoBarra = 30;
        private readonly Panel _Barra = new Panel { Height = AltoBarra, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
        private readonly Label _Titulo = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Font = new Font(Control.DefaultFont, FontStyle.Bold), ImageAlign = ContentAlignment.MiddleLeft };
        private readonly FlowLayoutPanel _Botones = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, WrapContents = false, FlowDirection = FlowDirection.RightToLeft };
        private readonly Button _Nuevo = Boton("Nuevo"), _Editar = Boton("Editar"), _Eliminar = Boton("Eliminar"),
            _Subir = Boton("Subir"), _Bajar = Boton("Bajar"), _Extra1 = Boton(""), _Extra2 = Boton("");
        private bool _SoloLectura;

        public PGControlPanelGestion()
        {
            Padding = new Padding(0, AltoBarra, 0, 0);
            _Botones.Controls.AddRange(new Control[] { _Extra2, _Extra1, _Bajar, _Subir, _Eliminar, _Editar, _Nuevo });
            _Barra.Controls.Add(_Titulo);
            _Barra.Controls.Add(_Botones);
            _Barra.Width = Width;
            Controls.Add(_Barra);
            _Nuevo.Click += (s, e) => BotonNuevoPulsado?.Invoke(this);
            _Editar.Click += (s, e) => BotonEditarPulsado?.Invoke(this);
            _Eliminar.Click += (s, e) => BotonEliminarPulsado?.Invoke(this);
            _Extra1.Click += (s, e) => BotonExtra1Pulsado?.Invoke(this);
            _Subir.Visible = _Bajar.Visible = _Extra1.Visible = _Extra2.Visible = false;
        }

        public event Delegate_BotonPulsado BotonNuevoPulsado;
        public event Delegate_BotonPulsado BotonEditarPulsado;
        public event Delegate_BotonPulsado BotonEliminarPulsado;
        public event Delegate_BotonPulsado BotonExtra1Pulsado;

        public override string Text
        {
            get => base.Text;
            set { base.Text = value; _Titulo.Text = value; }
        }

        public Image Imagen
        {
            get => _Titulo.Image;
            set => _Titulo.Image = value;
        }

        public bool BotonNuevoVisible { get => _Nuevo.Visible; set => _Nuevo.Visible = value; }
        public bool BotonNuevoEnabled { get => _Nuevo.Enabled; set => _Nuevo.Enabled = value; }
        public bool BotonEditarVisible { get => _Editar.Visible; set => _Editar.Visible = value; }
        public bool BotonEditarEnabled { get => _Editar.Enabled; set => _Editar.Enabled = value; }
        public bool BotonEliminarVisible { get => _Eliminar.Visible; set => _Eliminar.Visible = value; }
        public bool BotonEliminarEnabled { get => _Eliminar.Enabled; set => _Eliminar.Enabled = value; }
        public bool BotonSubirVisible { get => _Subir.Visible; set => _Subir.Visible = value; }
        public bool BotonSubirEnabled { get => _Subir.Enabled; set => _Subir.Enabled = value; }
        public bool BotonBajarVisible { get => _Bajar.Visible; set => _Bajar.Visible = value; }
        public bool BotonBajarEnabled { get => _Bajar.Enabled; set => _Bajar.Enabled = value; }
        public bool BotonExtra1Visible { get => _Extra1.Visible; set => _Extra1.Visible = value; }
        public bool BotonExtra1Enabled { get => _Extra1.Enabled; set => _Extra1.Enabled = value; }
        public Image BotonExtra1Imagen { get => _Extra1.Image; set => PonerImagen(_Extra1, value); }
        public bool BotonExtra2Visible { get => _Extra2.Visible; set => _Extra2.Visible = value; }
        public bool BotonExtra2Enabled { get => _Extra2.Enabled; set => _Extra2.Enabled = value; }
        public Image BotonExtra2Imagen { get => _Extra2.Image; set => PonerImagen(_Extra2, value); }

        /// <summary>True disables the editing buttons (Nuevo, Editar, Eliminar, Subir, Bajar).</summary>
        public bool SoloLectura
        {
            get => _SoloLectura;
            set
            {
                _SoloLectura = value;
                _Nuevo.Enabled = _Editar.Enabled = _Eliminar.Enabled = _Subir.Enabled = _Bajar.Enabled = !value;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is DataGridView rejilla)
                rejilla.SelectionChanged += (s, a) => ActualizarBotonesSeleccion(rejilla);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            _Barra.Bounds = new Rectangle(0, 0, ClientSize.Width, AltoBarra);
            base.OnLayout(levent);
        }

        private void ActualizarBotonesSeleccion(DataGridView rejilla)
        {
            bool haySeleccion = rejilla.SelectedRows.Count > 0 || rejilla.SelectedCells.Count > 0;
            _Editar.Enabled = _Eliminar.Enabled = haySeleccion && !_SoloLectura;
        }

        private static Button Boton(string texto) => new Button { Text = texto, AutoSize = true, Height = 24, Margin = new Padding(2, 3, 2, 0) };

        /// <summary>A button with an image shows the image alone, or "..." when the image is missing.</summary>
        private static void PonerImagen(Button boton, Image imagen)
        {
            boton.Image = imagen;
            boton.Text = imagen == null ? "..." : "";
        }
    }

    /// <summary>The host's flow panel: a FlowLayoutPanel that scrolls.</summary>
    public class PGFlowLayoutPanel : FlowLayoutPanel
    {
        public PGFlowLayoutPanel()
        {
            AutoScroll = true;
        }
    }
}

namespace PGNucleo.Controles
{
    /// <summary>The host's grid (styles as the designer sets them); SuspenderRepintado holds back painting while rows are filled.</summary>
    public class PGDataGridEnPanel : KryptonDataGridView
    {
        private bool _SuspenderRepintado;

        public bool SuspenderRepintado
        {
            get => _SuspenderRepintado;
            set
            {
                if (value == _SuspenderRepintado)
                    return;
                _SuspenderRepintado = value;
                if (value)
                    SuspendLayout();
                else
                {
                    ResumeLayout();
                    Invalidate();
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!_SuspenderRepintado)
                base.OnPaint(e);
        }

        protected override DataGridViewRowCollection CreateRowsInstance() => new FilasEnlazadas(this);

        /// <summary>
        /// Removing a row of a grid bound to a list that allows it removes the bound item, as the
        /// WinForms grid does (Mono's drops only the grid row and leaves the list as it was).
        /// </summary>
        private class FilasEnlazadas : DataGridViewRowCollection
        {
            public FilasEnlazadas(DataGridView rejilla) : base(rejilla)
            {
            }

            public override void RemoveAt(int index)
            {
                if (DataGridView.DataSource is System.ComponentModel.IBindingList lista && lista.AllowRemove)
                    lista.RemoveAt(index);
                else
                    base.RemoveAt(index);
            }
        }
    }

    /// <summary>A two-line cell value: a title and a description.</summary>
    public class PGTextoCompuesto
    {
        public string Titulo { get; set; }
        public string Descripcion { get; set; }

        public override string ToString() => string.IsNullOrEmpty(Descripcion) ? Titulo : Titulo + Environment.NewLine + Descripcion;
    }

    /// <summary>A grid column for PGTextoCompuesto values: title and description on two lines.</summary>
    public class PGDataGridViewColumn_Extra : DataGridViewTextBoxColumn
    {
        public PGDataGridViewColumn_Extra()
        {
            DefaultCellStyle.WrapMode = DataGridViewTriState.True;
        }
    }
}
