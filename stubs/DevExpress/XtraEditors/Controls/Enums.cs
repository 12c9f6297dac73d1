// Stand-in for the enumerations of DevExpress.XtraEditors.Controls (DevExpress 13.2, not served): the values that the
// parts name.
namespace DevExpress.XtraEditors.Controls
{
    /// <summary>The border of an editor.</summary>
    public enum BorderStyles { Default, NoBorder, Simple }

    /// <summary>What an editor button shows.</summary>
    public enum ButtonPredefines { Glyph, Close, Combo, DropDown, Ellipsis }

    /// <summary>How a picture edit sizes its image.</summary>
    public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }

    /// <summary>The direction of a progress bar.</summary>
    public enum ProgressKind { Horizontal, Vertical }

    /// <summary>How a progress bar draws its progress.</summary>
    public enum ProgressViewStyle { Broken, Solid }

    /// <summary>When the list of an image combo box drops down.</summary>
    public enum ShowDropDown { SingleClick, DoubleClick, Never }

    /// <summary>Whether the text of a combo box can be typed.</summary>
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
}
