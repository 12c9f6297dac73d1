// Stand-in for the enumerations of DevExpress.Utils (DevExpress 13.2, not served): the values that the parts name.
namespace DevExpress.Utils
{
    /// <summary>A three-state flag: default (inherit), true or false.</summary>
    public enum DefaultBoolean { True, False, Default }

    /// <summary>Horizontal alignment of text.</summary>
    public enum HorzAlignment { Default, Near, Center, Far }

    /// <summary>Vertical alignment of text.</summary>
    public enum VertAlignment { Default, Top, Center, Bottom }

    /// <summary>Whether text wraps.</summary>
    public enum WordWrap { Default, Wrap, NoWrap }

    /// <summary>Where a caption sits beside its control.</summary>
    public enum Locations { Default, Left, Top, Right, Bottom }

    /// <summary>How a value is formatted for display.</summary>
    public enum FormatType { None, Numeric, DateTime, Custom }

    /// <summary>The icon a tooltip shows.</summary>
    public enum ToolTipIconType { None, Information, Warning, Error }

    /// <summary>Where a tooltip shows.</summary>
    public enum ToolTipLocation { Default, TopLeft }

    /// <summary>The kind of tooltip.</summary>
    public enum ToolTipType { Default, SuperTip }
}
