// Stand-in for Axis, LabelStyle, Grid, TickMark, CustomLabel and StripLine of
// System.Windows.Forms.DataVisualization.Charting (the Microsoft chart control): an axis scales its values to
// pixels of its chart area's plot (linear or logarithmic, reversed if asked), from its minimum and maximum or from
// its series' values, and finds where its labels, grid lines and tick marks go. On a logarithmic axis, Minimum,
// Maximum, data values and pixel conversions take plain values; intervals, offsets, custom label ranges and strip
// lines are in powers of the base (positions).
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>An axis of a chart area.</summary>
    public class Axis : ChartElement
    {
        private AxisEnabled enabled;
        private double minimum = double.NaN;
        private double maximum = double.NaN;
        private double interval;
        private double intervalOffset;
        private bool isLogarithmic;
        private double logarithmBase = 10;
        private bool isReversed;
        private bool isStartedFromZero = true;
        private double crossing = double.NaN;
        private string title = string.Empty;

        internal Axis(ChartArea area, bool isX, bool isSecondary)
        {
            this.Parent = area;
            this.Area = area;
            this.IsX = isX;
            this.IsSecondary = isSecondary;
            this.CustomLabels = new CustomLabelsCollection(this);
            this.StripLines = new StripLinesCollection(this);
        }

        /// <summary>Gets or sets whether the axis is shown.</summary>
        public AxisEnabled Enabled { get => this.enabled; set => this.Set(ref this.enabled, value); }

        /// <summary>Gets or sets the smallest value shown (NaN: from the data).</summary>
        public double Minimum { get => this.minimum; set => this.Set(ref this.minimum, value); }

        /// <summary>Gets or sets the largest value shown (NaN: from the data).</summary>
        public double Maximum { get => this.maximum; set => this.Set(ref this.maximum, value); }

        /// <summary>Gets or sets the distance between labels, grid lines and tick marks (0: chosen by the chart).</summary>
        public double Interval { get => this.interval; set => this.Set(ref this.interval, value); }

        /// <summary>Gets or sets the distance of the first label, grid line and tick mark from the minimum.</summary>
        public double IntervalOffset { get => this.intervalOffset; set => this.Set(ref this.intervalOffset, value); }

        /// <summary>Gets or sets the unit of the interval offset (numbers here).</summary>
        public DateTimeIntervalType IntervalOffsetType { get; set; }

        /// <summary>Gets or sets whether the scale is logarithmic.</summary>
        public bool IsLogarithmic { get => this.isLogarithmic; set => this.Set(ref this.isLogarithmic, value); }

        /// <summary>Gets or sets the base of the logarithmic scale.</summary>
        public double LogarithmBase { get => this.logarithmBase; set => this.Set(ref this.logarithmBase, value); }

        /// <summary>Gets or sets whether the axis runs from its maximum to its minimum.</summary>
        public bool IsReversed { get => this.isReversed; set => this.Set(ref this.isReversed, value); }

        /// <summary>Gets or sets whether a Y axis scaled from the data includes zero.</summary>
        public bool IsStartedFromZero { get => this.isStartedFromZero; set => this.Set(ref this.isStartedFromZero, value); }

        /// <summary>Gets or sets whether a margin is kept beside the data (kept).</summary>
        public bool IsMarginVisible { get; set; } = true;

        /// <summary>Gets or sets the value of this axis at which the other axis is drawn (NaN: at the edge).</summary>
        public double Crossing { get => this.crossing; set => this.Set(ref this.crossing, value); }

        /// <summary>Gets or sets whether the label font is fitted to the room.</summary>
        public bool IsLabelAutoFit { get; set; } = true;

        /// <summary>Gets or sets how labels are fitted (the font shrinks when labels overlap).</summary>
        public LabelAutoFitStyles LabelAutoFitStyle { get; set; } = LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont;

        /// <summary>Gets or sets the smallest font size of fitted labels.</summary>
        public int LabelAutoFitMinFontSize { get; set; } = 6;

        /// <summary>Gets or sets the largest font size of fitted labels (kept).</summary>
        public int LabelAutoFitMaxFontSize { get; set; } = 10;

        /// <summary>Gets or sets the look of the labels.</summary>
        public LabelStyle LabelStyle { get; set; } = new LabelStyle();

        /// <summary>Gets or sets the major grid.</summary>
        public Grid MajorGrid { get; set; } = new Grid();

        /// <summary>Gets or sets the minor grid.</summary>
        public Grid MinorGrid { get; set; } = new Grid { Enabled = false };

        /// <summary>Gets or sets the major tick marks.</summary>
        public TickMark MajorTickMark { get; set; } = new TickMark();

        /// <summary>Gets or sets the minor tick marks.</summary>
        public TickMark MinorTickMark { get; set; } = new TickMark { Enabled = false };

        /// <summary>Gets the view (zooming is not offered).</summary>
        public AxisScaleView ScaleView { get; } = new AxisScaleView();

        /// <summary>Gets the labels that replace the automatic ones.</summary>
        public CustomLabelsCollection CustomLabels { get; }

        /// <summary>Gets the strip lines.</summary>
        public StripLinesCollection StripLines { get; }

        /// <summary>Gets or sets the title.</summary>
        public string Title { get => this.title; set => this.Set(ref this.title, value ?? string.Empty); }

        /// <summary>Gets or sets the font of the title.</summary>
        public Font TitleFont { get; set; } = Chart.ElementFont;

        /// <summary>Gets or sets the alignment of the title along the axis.</summary>
        public StringAlignment TitleAlignment { get; set; } = StringAlignment.Center;

        /// <summary>Gets or sets how the title is turned.</summary>
        public TextOrientation TextOrientation { get; set; }

        /// <summary>Gets the chart area of the axis.</summary>
        internal ChartArea Area { get; }

        /// <summary>Gets whether this is an X axis.</summary>
        internal bool IsX { get; }

        /// <summary>Gets whether this is a secondary axis (top or right).</summary>
        internal bool IsSecondary { get; }

        /// <summary>Gets whether the axis is drawn (an automatic one only in an area that plots series).</summary>
        internal bool IsShown => this.enabled == AxisEnabled.True || (this.enabled == AxisEnabled.Auto && !this.IsSecondary && this.Area.HasSeries);

        /// <summary>Gets the smallest position shown, as last scaled.</summary>
        internal double ViewMinimum { get; private set; }

        /// <summary>Gets the largest position shown, as last scaled.</summary>
        internal double ViewMaximum { get; private set; } = 1;

        /// <summary>Gets the interval of labels, grid lines and tick marks in positions, as last scaled.</summary>
        internal double ScaleInterval { get; private set; } = 1;

        /// <summary>Converts a value of the axis to a pixel position of the chart (X or Y after the axis' direction).</summary>
        /// <param name="axisValue">The value.</param>
        /// <returns>The pixel position.</returns>
        public double ValueToPixelPosition(double axisValue)
        {
            this.Area.Chart?.EnsureLayout();
            return this.PositionToPixel(this.ToPosition(axisValue));
        }

        /// <summary>Converts a pixel position of the chart to a value of the axis.</summary>
        /// <param name="position">The pixel position (X or Y after the axis' direction).</param>
        /// <returns>The value.</returns>
        public double PixelPositionToValue(double position)
        {
            this.Area.Chart?.EnsureLayout();
            var plot = this.Area.PlotRectangle;
            var fraction = this.IsX ? (position - plot.Left) / plot.Width : (plot.Bottom - position) / plot.Height;
            if (this.isReversed)
            {
                fraction = 1 - fraction;
            }

            return this.FromPosition(this.ViewMinimum + fraction * (this.ViewMaximum - this.ViewMinimum));
        }

        /// <summary>Converts a value to a position (its logarithm on a logarithmic axis).</summary>
        /// <param name="value">The value.</param>
        /// <returns>The position.</returns>
        internal double ToPosition(double value)
        {
            return this.isLogarithmic ? Math.Log(value, this.logarithmBase) : value;
        }

        /// <summary>Converts a position to a value.</summary>
        /// <param name="position">The position.</param>
        /// <returns>The value.</returns>
        internal double FromPosition(double position)
        {
            return this.isLogarithmic ? Math.Pow(this.logarithmBase, position) : position;
        }

        /// <summary>Converts a position to a pixel position of the chart.</summary>
        /// <param name="position">The position.</param>
        /// <returns>The pixel position (X for X axes, Y for Y axes).</returns>
        internal float PositionToPixel(double position)
        {
            var plot = this.Area.PlotRectangle;
            var span = this.ViewMaximum - this.ViewMinimum;
            var fraction = span == 0 ? 0 : (position - this.ViewMinimum) / span;
            if (this.isReversed)
            {
                fraction = 1 - fraction;
            }

            var pixel = this.IsX ? plot.Left + fraction * plot.Width : plot.Bottom - fraction * plot.Height;
            return (float)Math.Max(-1e6, Math.Min(1e6, pixel));
        }

        /// <summary>Sets the scale from the minimum, maximum and interval or from the series' values.</summary>
        /// <param name="series">The series drawn against the axis.</param>
        /// <param name="primary">The primary axis of the same direction, whose scale a secondary axis shares when it has none of its own.</param>
        /// <param name="pixelLength">The length of the plot along the axis in pixels.</param>
        internal void Scale(IList<Series> series, Axis primary, float pixelLength)
        {
            double low;
            double high;
            if (primary != null && double.IsNaN(this.minimum) && double.IsNaN(this.maximum))
            {
                low = this.isLogarithmic == primary.isLogarithmic ? primary.ViewMinimum : this.ToPosition(primary.FromPosition(primary.ViewMinimum));
                high = this.isLogarithmic == primary.isLogarithmic ? primary.ViewMaximum : this.ToPosition(primary.FromPosition(primary.ViewMaximum));
            }
            else
            {
                var values = this.DataValues(series).Where(value => !this.isLogarithmic || value > 0).Select(this.ToPosition).ToList();
                low = values.Count > 0 ? values.Min() : 0;
                high = values.Count > 0 ? values.Max() : (this.isLogarithmic ? 2 : 100);
                if (!this.IsX && !this.isLogarithmic && this.isStartedFromZero)
                {
                    low = Math.Min(low, 0);
                    high = Math.Max(high, 0);
                }
            }

            var dataInterval = this.interval > 0 ? this.interval : this.isLogarithmic ? 1 : NiceInterval(high - low, pixelLength / (this.IsX ? 60F : 30F));
            if (!double.IsNaN(this.minimum))
            {
                low = this.ToPosition(this.minimum);
            }
            else if (primary == null)
            {
                low = Math.Floor(Math.Round(low / dataInterval, 9)) * dataInterval;
            }

            if (!double.IsNaN(this.maximum))
            {
                high = this.ToPosition(this.maximum);
            }
            else if (primary == null)
            {
                high = Math.Ceiling(Math.Round(high / dataInterval, 9)) * dataInterval;
            }

            if (double.IsNaN(low) || double.IsInfinity(low))
            {
                low = 0;
            }

            if (double.IsNaN(high) || double.IsInfinity(high) || high <= low)
            {
                high = low + dataInterval;
            }

            this.ViewMinimum = low;
            this.ViewMaximum = high;
            this.ScaleInterval = this.interval > 0 ? this.interval : this.isLogarithmic ? 1 : NiceInterval(high - low, pixelLength / (this.IsX ? 60F : 30F));
        }

        /// <summary>Gets the positions at an interval from the minimum up to the maximum.</summary>
        /// <param name="step">The interval (NaN or 0: the axis' interval).</param>
        /// <param name="offset">The offset from the minimum (NaN: the axis' offset).</param>
        /// <returns>The positions.</returns>
        internal IEnumerable<double> Steps(double step, double offset)
        {
            step = double.IsNaN(step) || step <= 0 ? this.ScaleInterval : step;
            offset = double.IsNaN(offset) ? this.intervalOffset : offset;
            var span = this.ViewMaximum - this.ViewMinimum;
            if (step <= 0 || span / step > 1000)
            {
                yield break;
            }

            for (var position = this.ViewMinimum + offset; position <= this.ViewMaximum + span * 1e-9; position += step)
            {
                yield return position;
            }
        }

        /// <summary>Formats the label of a position.</summary>
        /// <param name="position">The position.</param>
        /// <returns>The label text.</returns>
        internal string FormatLabel(double position)
        {
            var value = this.FromPosition(position);
            value = Math.Abs(value) < 1e-12 ? 0 : Math.Round(value, 10);
            var format = this.LabelStyle.Format;
            if (string.IsNullOrEmpty(format))
            {
                return value.ToString(CultureInfo.CurrentCulture);
            }

            try
            {
                return Format(format, value);
            }
            catch (FormatException)
            {
                // An integer format such as "{0:d}" takes the value rounded to a whole number.
                return Format(format, (long)Math.Round(value));
            }
        }

        private static string Format(string format, IFormattable value)
        {
            return format.Contains("{") ? string.Format(CultureInfo.CurrentCulture, format, value) : value.ToString(format, CultureInfo.CurrentCulture);
        }

        /// <summary>Picks an interval of 1, 2 or 5 times a power of ten that splits a span into about <paramref name="count"/> parts.</summary>
        private static double NiceInterval(double span, float count)
        {
            if (span <= 0 || double.IsNaN(span) || double.IsInfinity(span))
            {
                return 1;
            }

            var raw = span / Math.Max(2, count);
            var power = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            var fraction = raw / power;
            return (fraction <= 1 ? 1 : fraction <= 2 ? 2 : fraction <= 5 ? 5 : 10) * power;
        }

        /// <summary>Gets the values of the series along this axis.</summary>
        private IEnumerable<double> DataValues(IEnumerable<Series> series)
        {
            foreach (var item in series)
            {
                for (var index = 0; index < item.Points.Count; index++)
                {
                    var point = item.Points[index];
                    if (point.IsEmpty)
                    {
                        continue;
                    }

                    if (this.IsX)
                    {
                        yield return item.GetX(index);
                        continue;
                    }

                    foreach (var value in point.YValues)
                    {
                        yield return value;
                    }
                }
            }
        }
    }

    /// <summary>The look of an axis' labels.</summary>
    public class LabelStyle
    {
        /// <summary>Gets or sets whether labels are drawn.</summary>
        public bool Enabled { get; set; } = true;

        /// <summary>Gets or sets the font.</summary>
        public Font Font { get; set; } = Chart.ElementFont;

        /// <summary>Gets or sets the colour.</summary>
        public Color ForeColor { get; set; } = Color.Black;

        /// <summary>Gets or sets the format of the values (a .NET format string, with or without "{0:…}").</summary>
        public string Format { get; set; } = string.Empty;

        /// <summary>Gets or sets the distance between labels (NaN: the axis' interval).</summary>
        public double Interval { get; set; } = double.NaN;

        /// <summary>Gets or sets the offset of the first label (NaN: the axis' offset).</summary>
        public double IntervalOffset { get; set; } = double.NaN;

        /// <summary>Gets or sets the unit of the interval (numbers here).</summary>
        public DateTimeIntervalType IntervalType { get; set; }

        /// <summary>Gets or sets the unit of the offset (numbers here).</summary>
        public DateTimeIntervalType IntervalOffsetType { get; set; }

        /// <summary>Gets or sets the angle of the labels in degrees (kept; labels are drawn level).</summary>
        public int Angle { get; set; }

        /// <summary>Gets or sets whether a label at the maximum is drawn.</summary>
        public bool IsEndLabelVisible { get; set; } = true;
    }

    /// <summary>The grid lines of an axis.</summary>
    public class Grid
    {
        /// <summary>Gets or sets whether the lines are drawn.</summary>
        public bool Enabled { get; set; } = true;

        /// <summary>Gets or sets the colour.</summary>
        public Color LineColor { get; set; } = Color.Black;

        /// <summary>Gets or sets the distance between lines (NaN: the axis' interval).</summary>
        public double Interval { get; set; } = double.NaN;

        /// <summary>Gets or sets the offset of the first line (NaN: the axis' offset).</summary>
        public double IntervalOffset { get; set; } = double.NaN;
    }

    /// <summary>The tick marks of an axis.</summary>
    public class TickMark : Grid
    {
        /// <summary>Gets or sets where the marks are drawn.</summary>
        public TickMarkStyle TickMarkStyle { get; set; } = TickMarkStyle.OutsideArea;
    }

    /// <summary>A label of an axis over a range of it, replacing the automatic labels.</summary>
    public class CustomLabel : ChartElement
    {
        /// <summary>Initializes a new instance of the <see cref="CustomLabel"/> class.</summary>
        public CustomLabel()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="CustomLabel"/> class.</summary>
        /// <param name="fromPosition">The start of the range.</param>
        /// <param name="toPosition">The end of the range.</param>
        /// <param name="text">The text, drawn at the middle of the range.</param>
        /// <param name="labelRow">The row of labels (kept; one row is drawn).</param>
        /// <param name="markStyle">The mark that spans the range.</param>
        public CustomLabel(double fromPosition, double toPosition, string text, int labelRow, LabelMarkStyle markStyle)
            : this(fromPosition, toPosition, text, labelRow, markStyle, GridTickTypes.None)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="CustomLabel"/> class.</summary>
        /// <param name="fromPosition">The start of the range.</param>
        /// <param name="toPosition">The end of the range.</param>
        /// <param name="text">The text, drawn at the middle of the range.</param>
        /// <param name="labelRow">The row of labels (kept; one row is drawn).</param>
        /// <param name="markStyle">The mark that spans the range.</param>
        /// <param name="gridTick">The grid line and tick mark drawn at the middle of the range.</param>
        public CustomLabel(double fromPosition, double toPosition, string text, int labelRow, LabelMarkStyle markStyle, GridTickTypes gridTick)
        {
            this.FromPosition = fromPosition;
            this.ToPosition = toPosition;
            this.Text = text;
            this.LabelMark = markStyle;
            this.GridTicks = gridTick;
        }

        /// <summary>Gets or sets the start of the range (a position of the axis).</summary>
        public double FromPosition { get; set; }

        /// <summary>Gets or sets the end of the range (a position of the axis).</summary>
        public double ToPosition { get; set; }

        /// <summary>Gets or sets the text.</summary>
        public string Text { get; set; } = string.Empty;

        /// <summary>Gets or sets the mark that spans the range.</summary>
        public LabelMarkStyle LabelMark { get; set; }

        /// <summary>Gets or sets the grid line and tick mark drawn at the middle of the range.</summary>
        public GridTickTypes GridTicks { get; set; }

        /// <summary>Gets or sets the colour of the text (the axis' label colour when empty).</summary>
        public Color ForeColor { get; set; } = Color.Empty;

        /// <summary>Gets the axis that holds the label, or null.</summary>
        public Axis Axis => (this.Parent as CustomLabelsCollection)?.Owner as Axis;
    }

    /// <summary>A band across the plot over a range of an axis.</summary>
    public class StripLine : ChartElement
    {
        /// <summary>Gets or sets the fill colour.</summary>
        public Color BackColor { get; set; } = Color.Empty;

        /// <summary>Gets or sets the start of the band (a position of the axis; the band is drawn once).</summary>
        public double IntervalOffset { get; set; }

        /// <summary>Gets or sets the width of the band (in positions).</summary>
        public double StripWidth { get; set; }
    }
}
