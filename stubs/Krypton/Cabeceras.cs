// Stand-in for the third-party WinForms control set ComponentFactory.Krypton.Toolkit: headers, groups, header groups and header buttons (button specs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// A header bar: image at the left, the heading in bold and the description below it,
    /// and a small button for each visible button spec at the right. Its height follows what it shows.
    /// </summary>
    public class KryptonHeader : Control
    {
        private const int Margen = 4;
        private static readonly Color ColorTexto = Color.FromArgb(21, 66, 139);

        public KryptonHeader()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Values = new HeaderValues();
            Values.Cambiado += (s, e) => { AjustarAltura(); Invalidate(); };
            ButtonSpecs = new ButtonSpecAnyCollection(this);
            AjustarAltura();
        }

        public HeaderValues Values { get; }
        public ButtonSpecAnyCollection ButtonSpecs { get; }
        public HeaderStyle HeaderStyle { get; set; }

        /// <summary>Makes one button per visible spec; pressing it raises the spec's Click.</summary>
        internal void ColocarBotones()
        {
            SuspendLayout();
            while (Controls.Count > 0)
                Controls[0].Dispose();
            foreach (ButtonSpecAny spec in ButtonSpecs)
            {
                if (!spec.Visible)
                    continue;
                Button boton = new Button
                {
                    Text = spec.Text,
                    Image = spec.Image,
                    TextImageRelation = TextImageRelation.ImageBeforeText,
                    Dock = DockStyle.Right,
                    UseVisualStyleBackColor = true
                };
                boton.Width = TextRenderer.MeasureText(spec.Text ?? "", boton.Font).Width
                    + (spec.Image != null ? spec.Image.Width + Margen : 0) + 4 * Margen;
                ButtonSpecAny pulsado = spec;
                boton.Click += (s, e) => pulsado.PerformClick();
                Controls.Add(boton);
            }
            ResumeLayout();
            AjustarAltura();
            Invalidate();
        }

        // A width change can change the wrapping of the description; the height is set after
        // the layout in progress, because changing it in the middle of one is not taken into account.
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (IsHandleCreated)
                BeginInvoke((Action)AjustarAlturaSiSigue);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            BeginInvoke((Action)AjustarAlturaSiSigue);
        }

        private void AjustarAlturaSiSigue()
        {
            if (!IsDisposed)
                AjustarAltura();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            AjustarAltura();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle todo = ClientRectangle;
            if (todo.Width <= 0 || todo.Height <= 0)
                return;
            using (LinearGradientBrush fondo = new LinearGradientBrush(todo,
                Color.FromArgb(227, 239, 255), Color.FromArgb(196, 214, 238), LinearGradientMode.Vertical))
                e.Graphics.FillRectangle(fondo, todo);
            using (Pen borde = new Pen(Color.FromArgb(132, 157, 189)))
                e.Graphics.DrawLine(borde, 0, Height - 1, Width, Height - 1);

            int x = Margen;
            if (Values.Image != null)
            {
                e.Graphics.DrawImage(Values.Image, x, (Height - Values.Image.Height) / 2, Values.Image.Width, Values.Image.Height);
                x += Values.Image.Width + Margen;
            }
            int ancho = LimiteDerecho() - x - Margen;
            Size titulo, descripcion;
            using (Font negrita = new Font(Font, FontStyle.Bold))
            {
                MedirTextos(negrita, ancho, out titulo, out descripcion);
                int y = (Height - titulo.Height - descripcion.Height) / 2;
                TextRenderer.DrawText(e.Graphics, Values.Heading, negrita, new Rectangle(x, y, ancho, titulo.Height),
                    ColorTexto, TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                TextRenderer.DrawText(e.Graphics, Values.Description, Font, new Rectangle(x, y + titulo.Height, ancho, descripcion.Height),
                    ColorTexto, TextFormatFlags.Left | TextFormatFlags.WordBreak);
            }
        }

        /// <summary>Right end of the text area: left of the header buttons, which sit at the right.</summary>
        private int LimiteDerecho()
        {
            int limite = Width;
            foreach (Control boton in Controls)
                limite -= boton.Width;
            return limite;
        }

        private void MedirTextos(Font negrita, int ancho, out Size titulo, out Size descripcion)
        {
            titulo = string.IsNullOrEmpty(Values.Heading) ? Size.Empty : TextRenderer.MeasureText(Values.Heading, negrita);
            // Before the header has its width the description is measured on one line.
            if (string.IsNullOrEmpty(Values.Description))
                descripcion = Size.Empty;
            else if (ancho < 100)
                descripcion = TextRenderer.MeasureText(Values.Description, Font);
            else
                descripcion = TextRenderer.MeasureText(Values.Description, Font, new Size(ancho, 0), TextFormatFlags.WordBreak);
        }

        private void AjustarAltura()
        {
            int x = Margen + (Values.Image != null ? Values.Image.Width + Margen : 0);
            Size titulo, descripcion;
            using (Font negrita = new Font(Font, FontStyle.Bold))
                MedirTextos(negrita, LimiteDerecho() - x - Margen, out titulo, out descripcion);
            int alto = Math.Max(titulo.Height + descripcion.Height, Font.Height);
            if (Values.Image != null)
                alto = Math.Max(alto, Values.Image.Height);
            alto = Math.Max(alto + 2 * Margen, 26);
            if (Height != alto)
                Height = alto;
        }
    }

    /// <summary>A container whose children go into Panel, which has a thin border.</summary>
    public class KryptonGroup : Control, ISupportInitialize
    {
        public KryptonGroup()
        {
            Panel = new KryptonPanel { Dock = DockStyle.Fill, BorderStyle = BorderStyle.FixedSingle };
            Controls.Add(Panel);
        }

        public KryptonPanel Panel { get; }
        public PaletteBorderStyle GroupBorderStyle { get; set; }

        // Initialisation brackets of the designer; the group has nothing to defer.
        public void BeginInit() { }
        public void EndInit() { }

        // Mono does not lay out the docked Panel of a group sized while its layout was suspended.
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            PerformLayout();
        }
    }

    /// <summary>
    /// A group with a header at the top (ValuesPrimary); its Text is the heading.
    /// </summary>
    public class KryptonHeaderGroup : KryptonGroup
    {
        // Made before the base constructor runs, so Text works from the start.
        private readonly KryptonHeader _cabecera = new KryptonHeader { Dock = DockStyle.Top };
        private bool _cabeceraVisible = true;

        public KryptonHeaderGroup()
        {
            Controls.Add(_cabecera);
        }

        public HeaderValues ValuesPrimary => _cabecera.Values;
        public PaletteHeaderGroupState StateCommon { get; } = new PaletteHeaderGroupState();
        public HeaderStyle HeaderStylePrimary { get; set; }
        public HeaderStyle HeaderStyleSecondary { get; set; }

        /// <summary>There is no secondary header; the setting is kept only.</summary>
        public bool HeaderVisibleSecondary { get; set; }

        public bool HeaderVisiblePrimary
        {
            get { return _cabeceraVisible; }
            set { _cabeceraVisible = value; _cabecera.Visible = value; }
        }

        public override string Text
        {
            get { return _cabecera.Values.Heading ?? string.Empty; }
            set { _cabecera.Values.Heading = value; }
        }
    }

    /// <summary>A button shown on a header; Click is raised when it is pressed.</summary>
    public class ButtonSpecAny : Component
    {
        private string _text;
        private Image _image;
        private bool _visible = true;

        internal event EventHandler Cambiado;
        public event EventHandler Click;

        public string UniqueName { get; set; }

        public string Text
        {
            get { return _text; }
            set { _text = value; Cambiado?.Invoke(this, EventArgs.Empty); }
        }

        public Image Image
        {
            get { return _image; }
            set { _image = value; Cambiado?.Invoke(this, EventArgs.Empty); }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; Cambiado?.Invoke(this, EventArgs.Empty); }
        }

        internal void PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>The button specs of a header; the header redraws its buttons when they change.</summary>
    public class ButtonSpecAnyCollection : IEnumerable<ButtonSpecAny>
    {
        private readonly List<ButtonSpecAny> _lista = new List<ButtonSpecAny>();
        private readonly KryptonHeader _cabecera;

        internal ButtonSpecAnyCollection(KryptonHeader cabecera)
        {
            _cabecera = cabecera;
        }

        public void AddRange(ButtonSpecAny[] specs)
        {
            foreach (ButtonSpecAny spec in specs)
            {
                _lista.Add(spec);
                spec.Cambiado += (s, e) => _cabecera.ColocarBotones();
            }
            _cabecera.ColocarBotones();
        }

        public IEnumerator<ButtonSpecAny> GetEnumerator() => _lista.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => _lista.GetEnumerator();
    }
}
