// Stand-in for the third-party WinForms control set ComponentFactory.Krypton.Toolkit: the Values objects that hold what a control shows.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// Text and image of a label, button or radio button; they are the control's own Text and Image.
    /// </summary>
    public class ContentValues
    {
        private readonly Control _control;

        internal ContentValues(Control control)
        {
            _control = control;
        }

        public string Text
        {
            get { return _control.Text; }
            set { _control.Text = value; }
        }

        public Image Image
        {
            get { return ((ButtonBase)_control).Image; }
            set
            {
                ButtonBase boton = (ButtonBase)_control;
                boton.Image = value;
                boton.ImageAlign = ContentAlignment.MiddleLeft;
                boton.TextImageRelation = value == null ? TextImageRelation.Overlay : TextImageRelation.ImageBeforeText;
            }
        }
    }

    /// <summary>
    /// Heading, description and image of a header; the header redraws itself when they change.
    /// </summary>
    public class HeaderValues
    {
        private string _heading;
        private string _description;
        private Image _image;

        internal event EventHandler Cambiado;

        public string Heading
        {
            get { return _heading; }
            set { _heading = value; Cambiado?.Invoke(this, EventArgs.Empty); }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; Cambiado?.Invoke(this, EventArgs.Empty); }
        }

        public Image Image
        {
            get { return _image; }
            set { _image = value; Cambiado?.Invoke(this, EventArgs.Empty); }
        }
    }
}
