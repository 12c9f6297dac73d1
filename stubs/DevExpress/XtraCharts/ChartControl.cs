// Stand-in for DevExpress.XtraCharts (DevExpress 13.2, not served): a chart control with its series template and
// legend, as the parts' chart prototypes set them up (with no series); it draws an empty plot area.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraCharts
{
    /// <summary>A chart.</summary>
    public class ChartControl : Control, ISupportInitialize
    {
        /// <summary>Initializes a new instance of the <see cref="ChartControl"/> class.</summary>
        public ChartControl()
        {
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            this.BackColor = Color.White;
        }

        /// <summary>Gets the legend.</summary>
        public Legend Legend { get; } = new Legend();

        /// <summary>Gets or sets the series.</summary>
        public Series[] SeriesSerializable { get; set; } = new Series[0];

        /// <summary>Gets the template of new series.</summary>
        public Series SeriesTemplate { get; } = new Series();

        /// <summary>Starts initialization (designer).</summary>
        public void BeginInit()
        {
        }

        /// <summary>Ends initialization (designer).</summary>
        public void EndInit() => this.Invalidate();

        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var plot = Rectangle.FromLTRB(40, 10, this.ClientSize.Width - 10, this.ClientSize.Height - 30);
            if (plot.Width > 0 && plot.Height > 0)
            {
                e.Graphics.DrawLine(Pens.Black, plot.Left, plot.Top, plot.Left, plot.Bottom);
                e.Graphics.DrawLine(Pens.Black, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
            }
        }
    }

    /// <summary>The legend of a chart.</summary>
    public class Legend
    {
        /// <summary>Gets or sets whether the legend shows.</summary>
        public bool Visible { get; set; } = true;
    }

    /// <summary>A series of a chart.</summary>
    public class Series
    {
        /// <summary>Gets or sets how the series is drawn.</summary>
        public SplineSeriesView View { get; set; }
    }

    /// <summary>A series drawn as a smooth line.</summary>
    public class SplineSeriesView : ISupportInitialize
    {
        /// <summary>Gets or sets the x axis.</summary>
        public string AxisXName { get; set; }

        /// <summary>Gets or sets the y axis.</summary>
        public string AxisYName { get; set; }

        /// <summary>Gets or sets the pane.</summary>
        public string PaneName { get; set; }

        /// <summary>Starts initialization (designer).</summary>
        public void BeginInit()
        {
        }

        /// <summary>Ends initialization (designer).</summary>
        public void EndInit()
        {
        }
    }
}
