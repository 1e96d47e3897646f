// Stand-in for the host framework (PGNucleo): message boxes and the modal dialog that hosts a control with Aceptar/Cancelar.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PGNucleo
{
    /// <summary>The host's message boxes (plain MessageBox).</summary>
    public static class PGMessageBox
    {
        public static void Avisar(string mensaje, string titulo = null) =>
            MessageBox.Show(mensaje, titulo ?? "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);

        public static void Informar(string mensaje, string titulo = null) =>
            MessageBox.Show(mensaje, titulo ?? "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);

        public static void Error(string mensaje, string titulo = null) =>
            MessageBox.Show(mensaje, titulo ?? "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

        /// <summary>A yes/no question; true for yes.</summary>
        public static bool Preguntar(string mensaje, string titulo = null) =>
            MessageBox.Show(mensaje, titulo ?? "Pregunta", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
    }

    /// <summary>
    /// A modal dialog that shows a control (a GestorClase, a form, a panel) under a title and a
    /// description, with Aceptar and Cancelar. Aceptar closes it only when a GestorClase shown has no
    /// empty required field and every OnAceptar handler returns true.
    /// </summary>
    public class PGDialogoModal : Form
    {
        public delegate bool Delegate_General(object sender);

        private static readonly List<PGDialogoModal> _Abiertos = new List<PGDialogoModal>();

        private readonly Label _Titulo = new Label { Dock = DockStyle.Top, Height = 22, Font = new Font(Control.DefaultFont.FontFamily, 10f, FontStyle.Bold), Padding = new Padding(6, 4, 0, 0) };
        private readonly Label _Descripcion = new Label { Dock = DockStyle.Top, Height = 20, Padding = new Padding(6, 0, 0, 0) };
        private readonly Panel _Contenido = new Panel { Dock = DockStyle.Fill, Padding = new Padding(4) };
        private readonly Panel _Pie = new Panel { Dock = DockStyle.Bottom, Height = 38 };
        private readonly Label _Aviso = new Label { Dock = DockStyle.Fill, ForeColor = Color.DarkRed, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(6, 0, 0, 0) };
        private readonly Button _Aceptar = new Button { Text = "Aceptar", Width = 90, Dock = DockStyle.Right };
        private readonly Button _Cancelar = new Button { Text = "Cancelar", Width = 90, Dock = DockStyle.Right };

        public PGDialogoModal()
        {
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.Sizable;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            _Pie.Padding = new Padding(6);
            _Pie.Controls.Add(_Aviso);
            _Pie.Controls.Add(_Aceptar);
            _Pie.Controls.Add(new Panel { Width = 6, Dock = DockStyle.Right });
            _Pie.Controls.Add(_Cancelar);
            Controls.Add(_Contenido);
            Controls.Add(_Pie);
            Controls.Add(_Descripcion);
            Controls.Add(_Titulo);
            _Aceptar.Click += (s, e) => Aceptar();
            _Cancelar.Click += (s, e) => Cancelar();
            CancelButton = _Cancelar;
            // A window shown inside the dialog gets its Shown event with the dialog's.
            Shown += (s, e) =>
            {
                ReactivarContenido();
                (Control as PGVentana)?.AsegurarShown();
            };
        }

        /// <summary>Asked when the user accepts; a handler returning false keeps the dialog open.</summary>
        public event Delegate_General OnAceptar;

        /// <summary>The control being shown.</summary>
        public Control Control { get; private set; }

        /// <summary>Dialogs open now, the last one on top.</summary>
        internal static IReadOnlyList<PGDialogoModal> Abiertos => _Abiertos;

        /// <summary>Shows the control modally; true when it was accepted.</summary>
        public bool Mostrar(string titulo, string descripcion, Control control)
        {
            Control = control;
            Text = string.IsNullOrEmpty(titulo) ? (control as Form)?.Text ?? "" : titulo;
            _Titulo.Text = titulo;
            _Titulo.Visible = !string.IsNullOrEmpty(titulo);
            _Descripcion.Text = descripcion;
            _Descripcion.Visible = !string.IsNullOrEmpty(descripcion);
            _Aviso.Text = "";

            Size tamano = TamanoContenido(control);
            if (control is Form formulario)
            {
                formulario.TopLevel = false;
                formulario.FormBorderStyle = FormBorderStyle.None;
            }
            control.Dock = DockStyle.Fill;
            _Contenido.Controls.Add(control);
            control.Visible = true;
            // Visible reads false until the dialog is shown, so the texts decide whether their rows count.
            ClientSize = new Size(Math.Max(tamano.Width + 8, 380),
                tamano.Height + 8 + _Pie.Height + (string.IsNullOrEmpty(titulo) ? 0 : _Titulo.Height) + (string.IsNullOrEmpty(descripcion) ? 0 : _Descripcion.Height));

            // While the dialog runs, other forms are disabled, and a form shown as content is one of
            // them: it is enabled again as long as this is the topmost dialog.
            EventHandler reactivar = (s, e) => { if (IsHandleCreated) BeginInvoke(new Action(ReactivarContenido)); };
            control.EnabledChanged += reactivar;
            PGFContenedorCliente contenedor = PGFContenedorCliente.IContenedorCliente;
            Form propietario = (Form)_Abiertos.LastOrDefault() ?? (contenedor != null && contenedor.Visible && !contenedor.IsDisposed ? contenedor : null);
            _Abiertos.Add(this);
            try
            {
                return (propietario == null ? ShowDialog() : ShowDialog(propietario)) == DialogResult.OK;
            }
            finally
            {
                control.EnabledChanged -= reactivar;
                _Abiertos.Remove(this);
                _Contenido.Controls.Remove(control);
            }
        }

        private void ReactivarContenido()
        {
            if (Control != null && !Control.Enabled && _Abiertos.LastOrDefault() == this)
                Control.Enabled = true;
        }

        /// <summary>
        /// What the Aceptar button does: checks the required fields of a GestorClase shown here, asks
        /// the OnAceptar handlers, then closes as accepted.
        /// </summary>
        public void Aceptar()
        {
            if (Control is GestorClase gestor && !gestor.ValidarObligatorios((c, mensaje) => MostrarAviso(mensaje)))
                return;
            if (OnAceptar != null && OnAceptar.GetInvocationList().Cast<Delegate_General>().Any(h => !h(this)))
                return;
            DialogResult = DialogResult.OK;
        }

        /// <summary>What the Cancelar button does.</summary>
        public void Cancelar()
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>Lets the shown control accept the dialog (e.g. on a double click), as Aceptar does.</summary>
        public void SalirDesdeControl() => Aceptar();

        /// <summary>Shows a short warning next to the buttons.</summary>
        internal void MostrarAviso(string texto) => _Aviso.Text = texto;

        /// <summary>
        /// Asks the user to pick one of the options (radio buttons, the given one ticked); returns its
        /// index, or null when cancelled.
        /// </summary>
        public static int? PedirOpcion(string titulo, string descripcion, Image imagen, List<string> opciones, int opcionInicial = 0)
        {
            var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Padding = new Padding(6) };
            var radios = new List<RadioButton>();
            for (int i = 0; i < opciones.Count; i++)
            {
                var radio = new RadioButton { Text = opciones[i], AutoSize = true, Checked = i == opcionInicial };
                radios.Add(radio);
                panel.Controls.Add(radio);
            }
            panel.Size = new Size(Math.Max(360, opciones.Max(o => TextRenderer.MeasureText(o, Control.DefaultFont).Width) + 60), 16 + 26 * opciones.Count);
            using (var dialogo = new PGDialogoModal())
            {
                dialogo._Titulo.Image = imagen;
                dialogo._Titulo.ImageAlign = ContentAlignment.MiddleRight;
                dialogo.OnAceptar += s => radios.Any(r => r.Checked);
                if (!dialogo.Mostrar(titulo, descripcion, panel))
                    return null;
                return radios.FindIndex(r => r.Checked);
            }
        }

        private static Size TamanoContenido(Control control)
        {
            if (control is GestorClase gestor)
                return gestor.GetPreferredSize(Size.Empty);
            if (control is Form formulario)
                return formulario.ClientSize;
            return control.Size;
        }
    }
}
