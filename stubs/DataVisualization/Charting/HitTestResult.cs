// Stand-in for HitTestResult and ToolTipEventArgs of System.Windows.Forms.DataVisualization.Charting (the Microsoft
// chart control): what a hit test found under a pixel, and the tool tip question that the chart asks about it.
namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>What lies under a pixel of a chart.</summary>
    public class HitTestResult
    {
        /// <summary>Gets or sets the kind of element found (Nothing when none).</summary>
        public ChartElementType ChartElementType { get; set; }

        /// <summary>Gets or sets the element found: the data point, or the custom label (the axis for automatic labels).</summary>
        public object Object { get; set; }

        /// <summary>Gets or sets the series of the data point found.</summary>
        public Series Series { get; set; }

        /// <summary>Gets or sets the index of the data point found in its series (-1 when none).</summary>
        public int PointIndex { get; set; } = -1;
    }

    /// <summary>The data of the chart's question for the tool tip text of the element under the pointer.</summary>
    public class ToolTipEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="ToolTipEventArgs"/> class.</summary>
        /// <param name="x">The X pixel position of the pointer.</param>
        /// <param name="y">The Y pixel position of the pointer.</param>
        /// <param name="text">The tool tip text the element has.</param>
        /// <param name="result">What lies under the pointer.</param>
        public ToolTipEventArgs(int x, int y, string text, HitTestResult result)
        {
            this.X = x;
            this.Y = y;
            this.Text = text;
            this.HitTestResult = result;
        }

        /// <summary>Gets the X pixel position of the pointer.</summary>
        public int X { get; }

        /// <summary>Gets the Y pixel position of the pointer.</summary>
        public int Y { get; }

        /// <summary>Gets or sets the text shown (none when empty).</summary>
        public string Text { get; set; }

        /// <summary>Gets what lies under the pointer.</summary>
        public HitTestResult HitTestResult { get; }
    }
}
