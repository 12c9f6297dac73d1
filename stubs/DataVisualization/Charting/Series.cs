// Stand-in for Series, DataPoint, DataPointCollection and their look (DataPointCustomProperties, SmartLabelStyle)
// of System.Windows.Forms.DataVisualization.Charting (the Microsoft chart control): a data point takes each look
// property that it does not set itself from its series.
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>The look of a series or of one of its data points.</summary>
    public abstract class DataPointCustomProperties : ChartNamedElement
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>Initializes a new instance of the <see cref="DataPointCustomProperties"/> class.</summary>
        protected DataPointCustomProperties()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="DataPointCustomProperties"/> class.</summary>
        /// <param name="name">The name.</param>
        protected DataPointCustomProperties(string name)
            : base(name)
        {
        }

        /// <summary>Gets or sets the colour of lines, fills and markers.</summary>
        public Color Color { get => this.Get(Color.Empty); set => this.SetValue(value); }

        /// <summary>Gets or sets the secondary colour of gradient and hatch fills.</summary>
        public Color BackSecondaryColor { get => this.Get(Color.Empty); set => this.SetValue(value); }

        /// <summary>Gets or sets the gradient of fills.</summary>
        public GradientStyle BackGradientStyle { get => this.Get(GradientStyle.None); set => this.SetValue(value); }

        /// <summary>Gets or sets the hatch of fills.</summary>
        public ChartHatchStyle BackHatchStyle { get => this.Get(ChartHatchStyle.None); set => this.SetValue(value); }

        /// <summary>Gets or sets the colour of the border of filled shapes.</summary>
        public Color BorderColor { get => this.Get(Color.Empty); set => this.SetValue(value); }

        /// <summary>Gets or sets the dash style of lines (NotSet: no line to this point).</summary>
        public ChartDashStyle BorderDashStyle { get => this.Get(ChartDashStyle.Solid); set => this.SetValue(value); }

        /// <summary>Gets or sets the width of lines in pixels.</summary>
        public int BorderWidth { get => this.Get(1); set => this.SetValue(value); }

        /// <summary>Gets or sets the font of labels.</summary>
        public Font Font { get => this.Get(Chart.ElementFont); set => this.SetValue(value); }

        /// <summary>Gets or sets whether the series shows in the legend.</summary>
        public bool IsVisibleInLegend { get => this.Get(true); set => this.SetValue(value); }

        /// <summary>Gets or sets the label drawn at the point ("\n" breaks the line).</summary>
        public string Label { get => this.Get(string.Empty); set => this.SetValue(value); }

        /// <summary>Gets or sets the colour of labels.</summary>
        public Color LabelForeColor { get => this.Get(Color.Black); set => this.SetValue(value); }

        /// <summary>Gets or sets the legend text (the series' name when empty).</summary>
        public string LegendText { get => this.Get(string.Empty); set => this.SetValue(value); }

        /// <summary>Gets or sets the border colour of markers (none when empty).</summary>
        public Color MarkerBorderColor { get => this.Get(Color.Empty); set => this.SetValue(value); }

        /// <summary>Gets or sets the border width of markers.</summary>
        public int MarkerBorderWidth { get => this.Get(1); set => this.SetValue(value); }

        /// <summary>Gets or sets the colour of markers (the series' colour when empty).</summary>
        public Color MarkerColor { get => this.Get(Color.Empty); set => this.SetValue(value); }

        /// <summary>Gets or sets the image drawn as marker: a named image of the chart or a file.</summary>
        public string MarkerImage { get => this.Get(string.Empty); set => this.SetValue(value); }

        /// <summary>Gets or sets the size of markers in pixels.</summary>
        public int MarkerSize { get => this.Get(5); set => this.SetValue(value); }

        /// <summary>Gets or sets the marker.</summary>
        public MarkerStyle MarkerStyle { get => this.Get(MarkerStyle.None); set => this.SetValue(value); }

        /// <summary>Gets or sets the tool tip shown when the pointer rests on the point.</summary>
        public string ToolTip { get => this.Get(string.Empty); set => this.SetValue(value); }

        /// <summary>Gets the properties from which unset ones are taken, or null.</summary>
        internal virtual DataPointCustomProperties Inherited => null;

        /// <summary>Gets a property's value: its own, else the inherited one, else <paramref name="defaultValue"/>.</summary>
        /// <typeparam name="T">The type of the property.</typeparam>
        /// <param name="defaultValue">The default.</param>
        /// <param name="property">The name of the property.</param>
        /// <returns>The value.</returns>
        private T Get<T>(T defaultValue, [CallerMemberName] string property = null)
        {
            for (var properties = this; properties != null; properties = properties.Inherited)
            {
                if (properties.values.TryGetValue(property, out var value))
                {
                    return (T)value;
                }
            }

            return defaultValue;
        }

        /// <summary>Sets a property's own value.</summary>
        /// <param name="value">The value.</param>
        /// <param name="property">The name of the property.</param>
        private void SetValue(object value, [CallerMemberName] string property = null)
        {
            this.values[property] = value;
            this.Invalidate();
        }
    }

    /// <summary>A series of data points drawn in one way.</summary>
    public class Series : DataPointCustomProperties
    {
        private string chartArea = string.Empty;
        private SeriesChartType chartType = SeriesChartType.Column;
        private bool enabled = true;
        private string legend = string.Empty;
        private int markerStep = 1;

        /// <summary>Initializes a new instance of the <see cref="Series"/> class.</summary>
        public Series()
            : this(string.Empty)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="Series"/> class.</summary>
        /// <param name="name">The name.</param>
        public Series(string name)
            : base(name)
        {
            this.Points = new DataPointCollection(this);
        }

        /// <summary>Gets or sets the name of the chart area that shows the series (the first when empty).</summary>
        public string ChartArea { get => this.chartArea; set => this.Set(ref this.chartArea, value ?? string.Empty); }

        /// <summary>Gets or sets how the series is drawn.</summary>
        public SeriesChartType ChartType { get => this.chartType; set => this.Set(ref this.chartType, value); }

        /// <summary>Gets or sets whether the series is drawn.</summary>
        public bool Enabled { get => this.enabled; set => this.Set(ref this.enabled, value); }

        /// <summary>Gets or sets the name of the legend that lists the series (the first when empty).</summary>
        public string Legend { get => this.legend; set => this.Set(ref this.legend, value ?? string.Empty); }

        /// <summary>Gets or sets the step between points that get a marker.</summary>
        public int MarkerStep { get => this.markerStep; set => this.Set(ref this.markerStep, Math.Max(1, value)); }

        /// <summary>Gets the data points.</summary>
        public DataPointCollection Points { get; }

        /// <summary>Gets or sets how labels avoid each other (kept).</summary>
        public SmartLabelStyle SmartLabelStyle { get; set; } = new SmartLabelStyle();

        /// <summary>Gets the colour that the series is drawn in: its own, else one of the chart's palette.</summary>
        internal Color DrawColor
        {
            get
            {
                if (!this.Color.IsEmpty)
                {
                    return this.Color;
                }

                var index = this.Chart?.Series.IndexOf(this) ?? 0;
                return Chart.Palette[Math.Max(0, index) % Chart.Palette.Length];
            }
        }

        /// <summary>Gets whether points are drawn with their index as X (all X values are 0).</summary>
        internal bool IsIndexed => this.Points.Count > 0 && this.Points.All(point => point.XValue == 0);

        /// <summary>Gets the X value that a point is drawn at.</summary>
        /// <param name="index">The index of the point.</param>
        /// <returns>The X value.</returns>
        internal double GetX(int index)
        {
            return this.IsIndexed ? index + 1 : this.Points[index].XValue;
        }
    }

    /// <summary>A data point: an X value and one or more Y values.</summary>
    public class DataPoint : DataPointCustomProperties
    {
        private double xValue;
        private bool isEmpty;

        /// <summary>Initializes a new instance of the <see cref="DataPoint"/> class at X 0 with Y 0.</summary>
        public DataPoint()
        {
            this.YValues = new double[1];
        }

        /// <summary>Initializes a new instance of the <see cref="DataPoint"/> class.</summary>
        /// <param name="xValue">The X value.</param>
        /// <param name="yValue">The Y value.</param>
        public DataPoint(double xValue, double yValue)
        {
            this.xValue = xValue;
            this.YValues = new[] { yValue };
        }

        /// <summary>Initializes a new instance of the <see cref="DataPoint"/> class.</summary>
        /// <param name="xValue">The X value.</param>
        /// <param name="yValues">The Y values (two for range types: upper and lower).</param>
        public DataPoint(double xValue, double[] yValues)
        {
            this.xValue = xValue;
            this.YValues = yValues ?? new double[1];
        }

        /// <summary>Gets or sets the X value.</summary>
        public double XValue { get => this.xValue; set => this.Set(ref this.xValue, value); }

        /// <summary>Gets or sets the Y values.</summary>
        public double[] YValues { get; set; }

        /// <summary>Gets or sets whether the point is empty (not drawn; lines break there).</summary>
        public bool IsEmpty { get => this.isEmpty; set => this.Set(ref this.isEmpty, value); }

        /// <summary>Gets the series that holds the point, or null.</summary>
        internal Series Series => (this.Parent as DataPointCollection)?.Series;

        /// <inheritdoc/>
        internal override DataPointCustomProperties Inherited => this.Series;

        /// <summary>Sets the Y values.</summary>
        /// <param name="yValue">The Y values (numbers).</param>
        public void SetValueY(params object[] yValue)
        {
            this.YValues = yValue.Select(DataPointCollection.ToDouble).ToArray();
            this.Invalidate();
        }
    }

    /// <summary>The data points of a series.</summary>
    public class DataPointCollection : ChartElementCollection<DataPoint>
    {
        internal DataPointCollection(Series series)
            : base(series)
        {
        }

        /// <summary>Gets the series that holds the points.</summary>
        internal Series Series => (Series)this.Owner;

        /// <summary>Adds a point.</summary>
        /// <param name="xValue">The X value.</param>
        /// <param name="yValue">The Y value.</param>
        /// <returns>The index of the point.</returns>
        public int AddXY(double xValue, double yValue)
        {
            this.Add(new DataPoint(xValue, yValue));
            return this.Count - 1;
        }

        /// <summary>Adds a point.</summary>
        /// <param name="xValue">The X value (a number or a date).</param>
        /// <param name="yValue">The Y values (numbers); one array of them may stand for all.</param>
        /// <returns>The index of the point.</returns>
        public int AddXY(object xValue, params object[] yValue)
        {
            if (yValue.Length == 1 && yValue[0] is Array array && !(yValue[0] is string))
            {
                yValue = array.Cast<object>().ToArray();
            }

            this.Add(new DataPoint(ToDouble(xValue), yValue.Select(ToDouble).ToArray()));
            return this.Count - 1;
        }

        /// <summary>Converts a value given as object to a number.</summary>
        /// <param name="value">The value.</param>
        /// <returns>The number (dates as OLE automation dates).</returns>
        internal static double ToDouble(object value)
        {
            return value is DateTime date ? date.ToOADate() : Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>How the labels of a series avoid each other (kept; labels are drawn where they belong).</summary>
    public class SmartLabelStyle
    {
        /// <summary>Gets or sets whether labels are moved to avoid each other.</summary>
        public bool Enabled { get; set; } = true;
    }
}
