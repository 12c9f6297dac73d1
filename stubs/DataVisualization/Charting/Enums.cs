// Stand-in for the enumerations of System.Windows.Forms.DataVisualization.Charting (the Microsoft chart control):
// the members that the parts name.
namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>Which parts of a chart are drawn smoothed.</summary>
    [Flags]
    public enum AntiAliasingStyles
    {
        /// <summary>Nothing is smoothed.</summary>
        None = 0,

        /// <summary>Text is smoothed.</summary>
        Text = 1,

        /// <summary>Lines and shapes are smoothed.</summary>
        Graphics = 2,

        /// <summary>Everything is smoothed.</summary>
        All = Text | Graphics,
    }

    /// <summary>Whether an axis is shown.</summary>
    public enum AxisEnabled
    {
        /// <summary>Primary axes are shown, secondary ones not.</summary>
        Auto,

        /// <summary>Shown.</summary>
        True,

        /// <summary>Hidden.</summary>
        False,
    }

    /// <summary>How a callout annotation frames its text.</summary>
    public enum CalloutStyle
    {
        /// <summary>The text is underlined by a line that runs to the anchor.</summary>
        SimpleLine,

        /// <summary>The text is drawn in a framed rectangle.</summary>
        Rectangle,
    }

    /// <summary>The dash style of a line.</summary>
    public enum ChartDashStyle
    {
        /// <summary>No line.</summary>
        NotSet,

        /// <summary>Dashes.</summary>
        Dash,

        /// <summary>A solid line.</summary>
        Solid,
    }

    /// <summary>The kinds of chart elements that a hit test looks for.</summary>
    public enum ChartElementType
    {
        /// <summary>No element.</summary>
        Nothing,

        /// <summary>The labels of an axis.</summary>
        AxisLabels,

        /// <summary>A data point.</summary>
        DataPoint,
    }

    /// <summary>The hatch of a filled shape.</summary>
    public enum ChartHatchStyle
    {
        /// <summary>No hatch.</summary>
        None,

        /// <summary>Half of the pixels in the fore colour.</summary>
        Percent50,
    }

    /// <summary>The unit of an interval.</summary>
    public enum DateTimeIntervalType
    {
        /// <summary>Chosen by the chart.</summary>
        Auto,

        /// <summary>Plain numbers.</summary>
        Number,
    }

    /// <summary>The edge to which a legend or title docks.</summary>
    public enum Docking
    {
        /// <summary>The top edge.</summary>
        Top,

        /// <summary>The right edge.</summary>
        Right,

        /// <summary>The bottom edge.</summary>
        Bottom,

        /// <summary>The left edge.</summary>
        Left,
    }

    /// <summary>The direction of a gradient fill.</summary>
    public enum GradientStyle
    {
        /// <summary>No gradient.</summary>
        None,

        /// <summary>From the colour on the left to the secondary colour on the right.</summary>
        LeftRight,
    }

    /// <summary>What a custom label draws at its position besides its text.</summary>
    [Flags]
    public enum GridTickTypes
    {
        /// <summary>Nothing.</summary>
        None = 0,

        /// <summary>A tick mark.</summary>
        TickMark = 1,

        /// <summary>A grid line.</summary>
        Gridline = 2,

        /// <summary>A tick mark and a grid line.</summary>
        All = TickMark | Gridline,
    }

    /// <summary>How axis labels are fitted.</summary>
    [Flags]
    public enum LabelAutoFitStyles
    {
        /// <summary>Not fitted.</summary>
        None = 0,

        /// <summary>The font may grow up to the maximum size.</summary>
        IncreaseFont = 1,

        /// <summary>The font may shrink down to the minimum size.</summary>
        DecreaseFont = 2,

        /// <summary>Labels may be turned by 90 degrees.</summary>
        LabelsAngleStep90 = 16,
    }

    /// <summary>The mark that spans a custom label's range.</summary>
    public enum LabelMarkStyle
    {
        /// <summary>No mark.</summary>
        None,

        /// <summary>Short marks at both ends of the range.</summary>
        SideMark,

        /// <summary>A line along the range with marks at both ends.</summary>
        LineSideMark,
    }

    /// <summary>What a legend column shows.</summary>
    public enum LegendCellColumnType
    {
        /// <summary>Text (with keywords such as #LEGENDTEXT).</summary>
        Text,

        /// <summary>The series' symbol.</summary>
        SeriesSymbol,
    }

    /// <summary>How legend items are arranged.</summary>
    public enum LegendStyle
    {

        /// <summary>In a table: a column when docked right, else rows.</summary>
        Table,
    }

    /// <summary>The marker drawn at a data point.</summary>
    public enum MarkerStyle
    {
        /// <summary>No marker.</summary>
        None,

        /// <summary>A square.</summary>
        Square,

        /// <summary>A circle.</summary>
        Circle,

        /// <summary>A diamond.</summary>
        Diamond,

        /// <summary>A triangle.</summary>
        Triangle,

        /// <summary>A cross.</summary>
        Cross,
    }

    /// <summary>How a series is drawn.</summary>
    public enum SeriesChartType
    {
        /// <summary>Markers only.</summary>
        Point,

        /// <summary>Straight lines between the points.</summary>
        FastLine,

        /// <summary>Straight lines between the points.</summary>
        Line,

        /// <summary>A smooth curve through the points.</summary>
        Spline,

        /// <summary>Columns from zero.</summary>
        Column,

        /// <summary>The area between the line and zero, filled.</summary>
        Area,

        /// <summary>The area between two Y values of each point, filled.</summary>
        Range,

        /// <summary>Columns between two Y values of each point.</summary>
        RangeColumn,
    }

    /// <summary>How an axis title is turned.</summary>
    public enum TextOrientation
    {
        /// <summary>Horizontal for X axes, turned for Y axes.</summary>
        Auto,

        /// <summary>Horizontal.</summary>
        Horizontal,

        /// <summary>Turned by 270 degrees (read from bottom to top).</summary>
        Rotated270,
    }

    /// <summary>Where tick marks are drawn.</summary>
    public enum TickMarkStyle
    {
        /// <summary>No tick marks.</summary>
        None,

        /// <summary>Outside the plotting area.</summary>
        OutsideArea,

        /// <summary>Inside the plotting area.</summary>
        InsideArea,
    }
}
