// Stand-in for the third-party WinForms control set ComponentFactory.Krypton.Toolkit: the simple controls, each the plain WinForms control it looks like.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public class KryptonForm : Form
    {
    }

    public class KryptonPanel : Panel, ISupportInitialize
    {
        public PaletteBackStyle PanelBackStyle { get; set; }
        public PaletteBack StateCommon { get; } = new PaletteBack();

        // Initialisation brackets of the designer; the panel has nothing to defer.
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class KryptonButton : Button
    {
        public KryptonButton()
        {
            Values = new ContentValues(this);
            UseVisualStyleBackColor = true;
        }

        public ContentValues Values { get; }
        public PaletteState StateCommon { get; } = new PaletteState();
    }

    public class KryptonLabel : Label
    {
        public KryptonLabel()
        {
            Values = new ContentValues(this);
            AutoSize = true;
        }

        public ContentValues Values { get; }
        public LabelStyle LabelStyle { get; set; }
        public PaletteContent StateCommon { get; } = new PaletteContent();
        public PaletteContent StateNormal { get; } = new PaletteContent();
    }

    /// <summary>A label whose text wraps inside its bounds.</summary>
    public class KryptonWrapLabel : Label
    {
    }

    public class KryptonTextBox : TextBox
    {
        public PaletteState StateCommon { get; } = new PaletteState();
    }

    public class KryptonComboBox : ComboBox, ISupportInitialize
    {
        // Initialisation brackets of the designer; the combo box has nothing to defer.
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class KryptonCheckedListBox : CheckedListBox
    {
    }

    public class KryptonRadioButton : RadioButton
    {
        public KryptonRadioButton()
        {
            Values = new ContentValues(this);
            AutoSize = true;
        }

        public ContentValues Values { get; }
    }

    public class KryptonDateTimePicker : DateTimePicker
    {
        /// <summary>The value as an object; setting a DateTime sets Value.</summary>
        public object ValueNullable
        {
            get { return Value; }
            set
            {
                if (value is DateTime fecha)
                    Value = fecha;
            }
        }
    }

    /// <summary>A thin line that separates areas; it is drawn along its longer side.</summary>
    public class KryptonBorderEdge : Control
    {
        public KryptonBorderEdge()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public PaletteBorderStyle BorderStyle { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen lapiz = new Pen(SystemColors.ControlDark))
            {
                if (Width >= Height)
                    e.Graphics.DrawLine(lapiz, 0, Height / 2, Width, Height / 2);
                else
                    e.Graphics.DrawLine(lapiz, Width / 2, 0, Width / 2, Height);
            }
        }
    }

    /// <summary>Each side of the split container holds a panel that receives the children.</summary>
    public class KryptonSplitterPanel : KryptonPanel
    {
    }

    public class KryptonSplitContainer : SplitContainer
    {
        public KryptonSplitContainer()
        {
            Panel1 = new KryptonSplitterPanel { Dock = DockStyle.Fill };
            Panel2 = new KryptonSplitterPanel { Dock = DockStyle.Fill };
            base.Panel1.Controls.Add(Panel1);
            base.Panel2.Controls.Add(Panel2);
        }

        public new KryptonSplitterPanel Panel1 { get; }
        public new KryptonSplitterPanel Panel2 { get; }
    }
}
