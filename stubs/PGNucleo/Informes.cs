// Stand-in for the host framework (PGNucleo): the result list of a search and the report viewer (PGVisorInformes).
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PGNucleo.Clases.Areas.PGConfigInforme;

namespace PGNucleo
{
    /// <summary>
    /// The rows of a search in a grid, with a box that narrows them by any text. Used by the report
    /// viewer, the entity windows' lists and the modal element picker.
    /// </summary>
    internal class PGListaResultados : UserControl
    {
        private readonly TextBox _Filtro = new TextBox { Dock = DockStyle.Fill };
        private readonly Panel _PanelFiltro = new Panel { Dock = DockStyle.Top, Height = 28, Padding = new Padding(3) };
        private readonly DataGridView _Rejilla = new DataGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            MultiSelect = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
            BackgroundColor = SystemColors.Window
        };
        private readonly Label _Estado = new Label { Dock = DockStyle.Bottom, Height = 20, TextAlign = ContentAlignment.MiddleLeft };
        private DataTable _Tabla;
        private bool _Mostrada;

        public PGListaResultados()
        {
            _PanelFiltro.Controls.Add(_Filtro);
            _PanelFiltro.Controls.Add(new Label { Text = "Filtrar:", Dock = DockStyle.Left, Width = 50, TextAlign = ContentAlignment.MiddleLeft });
            Controls.Add(_Rejilla);
            Controls.Add(_Estado);
            Controls.Add(_PanelFiltro);
            _Filtro.TextChanged += (s, e) => Filtrar();
            _Rejilla.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) ElementoElegido?.Invoke(this, EventArgs.Empty); };
            _Rejilla.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter && IDSeleccionado.HasValue) { e.Handled = true; ElementoElegido?.Invoke(this, EventArgs.Empty); } };
        }

        public PGBuscador.PGConfigBuscador Configuracion { get; set; }

        /// <summary>Search when the list is first shown.</summary>
        public bool BuscarAlMostrar { get; set; }

        /// <summary>Double click or Enter on a row.</summary>
        public event EventHandler ElementoElegido;

        /// <summary>The rows shown (after the text filter).</summary>
        public DataTable Resultados => _Rejilla.DataSource as DataTable;

        internal DataGridView Rejilla => _Rejilla;

        /// <summary>ID (CampoID column) of the selected row.</summary>
        public int? IDSeleccionado
        {
            get
            {
                DataRowView fila = _Rejilla.CurrentRow?.DataBoundItem as DataRowView;
                if (fila == null || Configuracion == null || !fila.Row.Table.Columns.Contains(Configuracion.CampoID))
                    return null;
                object id = fila.Row[Configuracion.CampoID];
                return id == null || id == DBNull.Value ? (int?)null : Convert.ToInt32(id);
            }
        }

        /// <summary>Runs the search again. A failure is shown under the grid and logged.</summary>
        public void Buscar()
        {
            _PanelFiltro.Visible = Configuracion.BusquedaGlobalVisible;
            try
            {
                _Tabla = Configuracion.Ejecutar();
                _Estado.ForeColor = SystemColors.ControlText;
            }
            catch (Exception excepcion)
            {
                PGLog.LogError("Búsqueda " + Configuracion.Titulo, excepcion);
                _Tabla = null;
                _Estado.ForeColor = Color.DarkRed;
                _Estado.Text = "Error en la búsqueda: " + excepcion.Message;
            }
            Filtrar();
        }

        /// <summary>Selects the row with that ID; false when it is not listed.</summary>
        public bool SeleccionarID(int id)
        {
            foreach (DataGridViewRow fila in _Rejilla.Rows)
            {
                if (fila.DataBoundItem is DataRowView vista && Equals(Convert.ToInt32(vista.Row[Configuracion.CampoID]), id))
                {
                    _Rejilla.CurrentCell = fila.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                    fila.Selected = true;
                    return true;
                }
            }
            return false;
        }

        private void Filtrar()
        {
            if (_Tabla == null)
            {
                _Rejilla.DataSource = null;
                return;
            }
            string texto = _Filtro.Text.Trim();
            DataTable visible = _Tabla;
            if (texto.Length > 0)
            {
                visible = _Tabla.Clone();
                foreach (DataRow fila in _Tabla.Rows)
                    if (fila.ItemArray.Any(v => v != null && v != DBNull.Value && v.ToString().IndexOf(texto, StringComparison.OrdinalIgnoreCase) >= 0))
                        visible.ImportRow(fila);
            }
            _Rejilla.DataSource = visible;
            // Mono leaves bound columns at their header width; size them to the rows shown.
            _Rejilla.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            _Estado.Text = visible.Rows.Count + " de " + _Tabla.Rows.Count + " elementos";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (BuscarAlMostrar && !_Mostrada)
                Buscar();
            _Mostrada = true;
        }
    }

    /// <summary>
    /// Report viewer: the title and description of a search, its filter fields (MostrarBuscador), and
    /// the rows of EjecutarBusqueda in a grid. Shown modally by the actions or in a host tab.
    /// </summary>
    public class PGVisorInformes : Form
    {
        private readonly Label _Titulo = new Label { Dock = DockStyle.Top, Height = 24, Font = new Font(Control.DefaultFont.FontFamily, 11f, FontStyle.Bold), Padding = new Padding(4, 4, 0, 0) };
        private readonly Label _Descripcion = new Label { Dock = DockStyle.Top, Height = 20, Padding = new Padding(4, 0, 0, 0) };
        private readonly FlowLayoutPanel _PanelCampos = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(3) };
        private readonly PGListaResultados _Lista = new PGListaResultados { Dock = DockStyle.Fill };
        private readonly List<(PGCampoBusqueda Campo, Func<object> Leer)> _Editores = new List<(PGCampoBusqueda, Func<object>)>();
        private bool _MostrarBuscador = true;
        private bool _MostrarTitulo;
        private string _TextoTitulo;

        public PGVisorInformes()
        {
            Text = "Informe";
            Size = new Size(980, 640);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(_Lista);
            Controls.Add(_PanelCampos);
            Controls.Add(_Descripcion);
            Controls.Add(_Titulo);
        }

        /// <summary>Shows the filter fields and the Buscar button (alone when the search has no fields).</summary>
        public bool MostrarBuscador
        {
            get => _MostrarBuscador;
            set { _MostrarBuscador = value; _PanelCampos.Visible = value && _PanelCampos.Controls.Count > 0; }
        }

        /// <summary>Whether the user may switch to another report (the viewer shows one report).</summary>
        public bool PermitirCambiarDeInforme { get; set; }

        /// <summary>Puts the report's title in the window's caption.</summary>
        public bool MostrarTituloInformeEnVentana
        {
            get => _MostrarTitulo;
            set { _MostrarTitulo = value; if (value && _TextoTitulo != null) Text = _TextoTitulo; }
        }

        public string Titulo
        {
            get => _TextoTitulo;
            set
            {
                _TextoTitulo = value;
                _Titulo.Text = value;
                if (_MostrarTitulo || Text == "Informe")
                    Text = value;
            }
        }

        public string Descripcion
        {
            get => _Descripcion.Text;
            set => _Descripcion.Text = value;
        }

        public PGBuscador.PGConfigBuscador Configuracion { get; private set; }

        /// <summary>The rows of the last search, as shown.</summary>
        public DataTable Resultados => _Lista.Resultados;

        /// <summary>Loads a search (and the report view it belongs to, if any): title, description and filter fields.</summary>
        public void CargarInforme(PGBuscador.PGConfigBuscador configuracion, PGVistaInforme vista = null)
        {
            Configuracion = configuracion;
            _Lista.Configuracion = configuracion;
            if (Titulo == null)
                Titulo = vista?.Nombre ?? configuracion.Titulo;
            if (string.IsNullOrEmpty(Descripcion))
                Descripcion = vista?.Descripcion ?? configuracion.Descripcion;
            CrearEditores();
        }

        /// <summary>Takes the values of the filter fields and runs the search.</summary>
        public void EjecutarBusqueda()
        {
            if (Configuracion.PermitirConfigurarBusqueda)
                foreach (var editor in _Editores)
                    editor.Campo.Valor = editor.Leer();
            _Lista.Buscar();
        }

        private void CrearEditores()
        {
            _PanelCampos.Controls.Clear();
            _Editores.Clear();
            if (Configuracion.BusquedaPorCamposVisible)
            {
                foreach (PGCampoBusqueda campo in Configuracion.CamposBusqueda)
                {
                    _PanelCampos.Controls.Add(new Label { Text = campo.Titulo ?? campo.Campo, AutoSize = true, Margin = new Padding(6, 7, 2, 0) });
                    _Editores.Add((campo, CrearEditor(campo)));
                }
                var buscar = new Button { Text = "Buscar", AutoSize = true };
                buscar.Click += (s, e) => EjecutarBusqueda();
                _PanelCampos.Controls.Add(buscar);
            }
            _PanelCampos.Enabled = Configuracion.PermitirConfigurarBusqueda;
            MostrarBuscador = _MostrarBuscador;
        }

        /// <summary>Adds the editor of a field, showing its current value; returns how to read it back.</summary>
        private Func<object> CrearEditor(PGCampoBusqueda campo)
        {
            switch (campo.Tipo)
            {
                case PGTipoCampoBusqueda.RangoFecha:
                    var rango = campo.Valor as PGRangoFecha;
                    DateTimePicker desde = SelectorFecha(rango?.Desde), hasta = SelectorFecha(rango?.Hasta);
                    _PanelCampos.Controls.Add(desde);
                    _PanelCampos.Controls.Add(new Label { Text = "a", AutoSize = true, Margin = new Padding(2, 7, 2, 0) });
                    _PanelCampos.Controls.Add(hasta);
                    return () => desde.Checked || hasta.Checked
                        ? new PGRangoFecha(desde.Checked ? desde.Value : (DateTime?)null, hasta.Checked ? hasta.Value : (DateTime?)null)
                        : null;
                case PGTipoCampoBusqueda.Booleano:
                    var opciones = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 80 };
                    opciones.Items.AddRange(new object[] { "(todos)", "Sí", "No" });
                    opciones.SelectedIndex = campo.Valor is bool valor ? (valor ? 1 : 2) : 0;
                    _PanelCampos.Controls.Add(opciones);
                    return () => opciones.SelectedIndex == 0 ? (object)null : opciones.SelectedIndex == 1;
                case PGTipoCampoBusqueda.Entero:
                    var numero = new TextBox { Width = 80, Text = campo.Valor?.ToString() ?? "" };
                    _PanelCampos.Controls.Add(numero);
                    return () => int.TryParse(numero.Text.Trim(), out int n) ? (object)n : null;
                default:
                    var texto = new TextBox { Width = 140, Text = campo.Valor?.ToString() ?? "" };
                    _PanelCampos.Controls.Add(texto);
                    return () => texto.Text.Trim().Length == 0 ? null : texto.Text.Trim();
            }
        }

        private static DateTimePicker SelectorFecha(DateTime? valor)
        {
            var selector = new DateTimePicker { ShowCheckBox = true, Format = DateTimePickerFormat.Custom, CustomFormat = "dd/MM/yyyy HH:mm", Width = 150 };
            if (valor.HasValue)
                selector.Value = valor.Value;
            selector.Checked = valor.HasValue;
            return selector;
        }
    }
}
