// Stand-in for Legend, LegendCellColumn, Title, NamedImage and BorderSkin of
// System.Windows.Forms.DataVisualization.Charting (the Microsoft chart control): a legend lists its series (symbol
// and text, or the cell columns it is given) docked to an edge of the chart or of a chart area; titles stand above
// the chart; named images are what marker images and image annotations name.
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>A legend that lists series.</summary>
    public class Legend : ChartNamedElement
    {
        private bool enabled = true;
        private Docking docking = Docking.Right;
        private string dockedToChartArea = string.Empty;

        /// <summary>Initializes a new instance of the <see cref="Legend"/> class.</summary>
        public Legend()
            : this(string.Empty)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="Legend"/> class.</summary>
        /// <param name="name">The name.</param>
        public Legend(string name)
            : base(name)
        {
            this.CellColumns = new LegendCellColumnCollection(this);
        }

        /// <summary>Gets or sets whether the legend is drawn.</summary>
        public bool Enabled { get => this.enabled; set => this.Set(ref this.enabled, value); }

        /// <summary>Gets or sets the edge to which the legend docks.</summary>
        public Docking Docking { get => this.docking; set => this.Set(ref this.docking, value); }

        /// <summary>Gets or sets where along its edge the legend stands.</summary>
        public StringAlignment Alignment { get; set; } = StringAlignment.Near;

        /// <summary>Gets or sets the name of the chart area to which the legend docks (the chart when empty or unknown).</summary>
        public string DockedToChartArea { get => this.dockedToChartArea; set => this.Set(ref this.dockedToChartArea, value ?? string.Empty); }

        /// <summary>Gets or sets whether a legend docked to a chart area stands inside its plot.</summary>
        public bool IsDockedInsideChartArea { get; set; } = true;

        /// <summary>Gets or sets how the items are arranged.</summary>
        public LegendStyle LegendStyle { get; set; } = LegendStyle.Table;

        /// <summary>Gets the columns of each item (symbol and text when there are none).</summary>
        public LegendCellColumnCollection CellColumns { get; }
    }

    /// <summary>A column of a legend's items.</summary>
    public class LegendCellColumn : ChartNamedElement
    {
        /// <summary>Initializes a new instance of the <see cref="LegendCellColumn"/> class.</summary>
        /// <param name="headerText">The header (kept; no header row is drawn).</param>
        /// <param name="columnType">What the column shows.</param>
        /// <param name="text">The text, with #LEGENDTEXT and #SER standing for the series' legend text and name.</param>
        public LegendCellColumn(string headerText, LegendCellColumnType columnType, string text)
        {
            this.HeaderText = headerText;
            this.ColumnType = columnType;
            this.Text = text ?? string.Empty;
        }

        /// <summary>Gets the header.</summary>
        internal string HeaderText { get; }

        /// <summary>Gets what the column shows.</summary>
        internal LegendCellColumnType ColumnType { get; }

        /// <summary>Gets the text.</summary>
        internal string Text { get; }
    }

    /// <summary>A title of the chart, drawn above the chart areas.</summary>
    public class Title : ChartNamedElement
    {
        private string text;

        /// <summary>Initializes a new instance of the <see cref="Title"/> class.</summary>
        /// <param name="text">The text.</param>
        public Title(string text)
        {
            this.text = text ?? string.Empty;
        }

        /// <summary>Gets or sets the text.</summary>
        public string Text { get => this.text; set => this.Set(ref this.text, value ?? string.Empty); }

        /// <summary>Gets or sets the font.</summary>
        public Font Font { get; set; } = Chart.ElementFont;
    }

    /// <summary>An image of the chart, found by name.</summary>
    public class NamedImage : ChartNamedElement
    {
        /// <summary>Initializes a new instance of the <see cref="NamedImage"/> class.</summary>
        public NamedImage()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="NamedImage"/> class.</summary>
        /// <param name="name">The name.</param>
        /// <param name="image">The image.</param>
        public NamedImage(string name, Image image)
            : base(name)
        {
            this.Image = image;
        }

        /// <summary>Gets or sets the image.</summary>
        public Image Image { get; set; }
    }

    /// <summary>The frame drawn around a chart (kept; only the plain border line is drawn).</summary>
    public class BorderSkin
    {
        /// <summary>Gets or sets the colour of the frame.</summary>
        public Color BackColor { get; set; } = Color.Gray;

        /// <summary>Gets or sets the width of the frame.</summary>
        public int BorderWidth { get; set; } = 1;
    }
}
