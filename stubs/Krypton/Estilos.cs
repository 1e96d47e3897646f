// Stand-in for the third-party WinForms control set ComponentFactory.Krypton.Toolkit: style enums and palette settings (purely visual, they change nothing).
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public enum InheritBool
    {
        True
    }

    public enum PaletteRelativeAlign
    {
        Near,
        Center,
        Far
    }

    public enum PaletteBackStyle
    {
        ControlClient,
        ControlAlternate,
        PanelAlternate,
        GridBackgroundList,
        GridBackgroundCustom1
    }

    public enum PaletteBorderStyle
    {
        ButtonLowProfile
    }

    public enum LabelStyle
    {
        BoldControl,
        ItalicPanel
    }

    public enum HeaderStyle
    {
        Custom1,
        Custom2
    }

    public enum GridStyle
    {
        Sheet,
        Custom1
    }

    public enum DataGridViewStyle
    {
        Sheet,
        Custom1
    }

    /// <summary>Text settings of a content (short text, long text).</summary>
    public class PaletteContentText
    {
        public Color Color1 { get; set; }
        public Font Font { get; set; }
        public InheritBool MultiLine { get; set; }
        public PaletteRelativeAlign MultiLineH { get; set; }
        public PaletteRelativeAlign TextH { get; set; }
        public PaletteRelativeAlign TextV { get; set; }
    }

    /// <summary>Content settings: colour, padding and its two texts.</summary>
    public class PaletteContent
    {
        public Color Color1 { get; set; }
        public Padding Padding { get; set; }
        public PaletteContentText ShortText { get; } = new PaletteContentText();
        public PaletteContentText LongText { get; } = new PaletteContentText();
    }

    /// <summary>State settings of a control that has a content (button, text box, header).</summary>
    public class PaletteState
    {
        public PaletteContent Content { get; } = new PaletteContent();
    }

    /// <summary>Background settings of a panel.</summary>
    public class PaletteBack
    {
        public Color Color1 { get; set; }
    }

    /// <summary>State settings of a header group.</summary>
    public class PaletteHeaderGroupState
    {
        public PaletteState HeaderPrimary { get; } = new PaletteState();
    }

    /// <summary>Style settings of a grid.</summary>
    public class DataGridViewStyles
    {
        public DataGridViewStyle Style { get; set; }
        public PaletteBackStyle StyleBackground { get; set; }
        public GridStyle StyleColumn { get; set; }
        public GridStyle StyleDataCells { get; set; }
        public GridStyle StyleRow { get; set; }
    }
}
