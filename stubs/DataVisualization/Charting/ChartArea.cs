// Stand-in for ChartArea, ElementPosition, Cursor and AxisScaleView of System.Windows.Forms.DataVisualization.Charting
// (the Microsoft chart control): a chart area with its four axes, its position in the chart and the position of its
// plot inside it (percentages, or laid out by the chart), and the cursor lines set from pixel positions.
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>A rectangular area of a chart with axes in which series are plotted.</summary>
    public class ChartArea : ChartNamedElement
    {
        private int borderWidth = 1;
        private bool visible = true;

        /// <summary>Initializes a new instance of the <see cref="ChartArea"/> class.</summary>
        public ChartArea()
            : this(string.Empty)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="ChartArea"/> class.</summary>
        /// <param name="name">The name.</param>
        public ChartArea(string name)
            : base(name)
        {
            this.AxisX = new Axis(this, true, false);
            this.AxisY = new Axis(this, false, false);
            this.AxisX2 = new Axis(this, true, true);
            this.AxisY2 = new Axis(this, false, true);
            this.Position = new ElementPosition(this);
            this.InnerPlotPosition = new ElementPosition(this);
            this.CursorX = new Cursor(this.AxisX);
            this.CursorY = new Cursor(this.AxisY);
        }

        /// <summary>Gets the primary X axis (bottom).</summary>
        public Axis AxisX { get; }

        /// <summary>Gets the primary Y axis (left).</summary>
        public Axis AxisY { get; }

        /// <summary>Gets the secondary X axis (top).</summary>
        public Axis AxisX2 { get; }

        /// <summary>Gets the secondary Y axis (right).</summary>
        public Axis AxisY2 { get; }

        /// <summary>Gets the position of the area in the chart, in percent of the chart.</summary>
        public ElementPosition Position { get; }

        /// <summary>Gets the position of the plot in the area, in percent of the area.</summary>
        public ElementPosition InnerPlotPosition { get; }

        /// <summary>Gets the cursor along the X axis (a vertical line).</summary>
        public Cursor CursorX { get; }

        /// <summary>Gets the cursor along the Y axis (a horizontal line).</summary>
        public Cursor CursorY { get; }

        /// <summary>Gets or sets the width of the plot's frame.</summary>
        public int BorderWidth { get => this.borderWidth; set => this.Set(ref this.borderWidth, value); }

        /// <summary>Gets or sets whether the area is shown.</summary>
        public bool Visible { get => this.visible; set => this.Set(ref this.visible, value); }

        /// <summary>Gets the four axes.</summary>
        internal Axis[] Axes => new[] { this.AxisX, this.AxisY, this.AxisX2, this.AxisY2 };

        /// <summary>Gets or sets whether series are plotted in the area, as last laid out.</summary>
        internal bool HasSeries { get; set; }

        /// <summary>Gets or sets the area's rectangle in pixels, as last laid out.</summary>
        internal RectangleF AreaRectangle { get; set; }

        /// <summary>Gets or sets the plot's rectangle in pixels, as last laid out.</summary>
        internal RectangleF PlotRectangle { get; set; }
    }

    /// <summary>The position and size of an element in percent of the element that holds it.</summary>
    public class ElementPosition
    {
        private readonly ChartElement owner;
        private bool auto = true;
        private float x;
        private float y;
        private float width;
        private float height;

        internal ElementPosition(ChartElement owner)
        {
            this.owner = owner;
        }

        /// <summary>Gets or sets whether the chart lays the element out itself; setting a value turns it off.</summary>
        public bool Auto { get => this.auto; set => this.Change(ref this.auto, value); }

        /// <summary>Gets or sets the left edge in percent (the width shrinks to end at 100).</summary>
        public float X
        {
            get => this.x;
            set
            {
                this.Change(ref this.x, value);
                if (this.x + this.width > 100)
                {
                    this.Width = 100 - this.x;
                }
            }
        }

        /// <summary>Gets or sets the top edge in percent (the height shrinks to end at 100).</summary>
        public float Y
        {
            get => this.y;
            set
            {
                this.Change(ref this.y, value);
                if (this.y + this.height > 100)
                {
                    this.Height = 100 - this.y;
                }
            }
        }

        /// <summary>Gets or sets the width in percent (the left edge moves back to end at 100).</summary>
        public float Width
        {
            get => this.width;
            set
            {
                this.Change(ref this.width, value);
                if (this.x + this.width > 100)
                {
                    this.Change(ref this.x, 100 - this.width);
                }
            }
        }

        /// <summary>Gets or sets the height in percent (the top edge moves up to end at 100).</summary>
        public float Height
        {
            get => this.height;
            set
            {
                this.Change(ref this.height, value);
                if (this.y + this.height > 100)
                {
                    this.Change(ref this.y, 100 - this.height);
                }
            }
        }

        /// <summary>Gets the part of <paramref name="outer"/> that the position names.</summary>
        /// <param name="outer">The rectangle of the element that holds this one.</param>
        /// <returns>The rectangle.</returns>
        internal RectangleF Within(RectangleF outer)
        {
            return new RectangleF(
                outer.X + outer.Width * this.x / 100F,
                outer.Y + outer.Height * this.y / 100F,
                outer.Width * this.width / 100F,
                outer.Height * this.height / 100F);
        }

        private void Change(ref float field, float value)
        {
            field = value;
            this.auto = false;
            this.owner.Invalidate();
        }

        private void Change(ref bool field, bool value)
        {
            field = value;
            this.owner.Invalidate();
        }
    }

    /// <summary>A cursor of a chart area: a line across the plot at a position of its axis.</summary>
    public class Cursor
    {
        private readonly Axis axis;

        internal Cursor(Axis axis)
        {
            this.axis = axis;
        }

        /// <summary>Gets or sets whether the user moves the cursor with the mouse (kept).</summary>
        public bool IsUserEnabled { get; set; }

        /// <summary>Gets or sets whether the user selects ranges with the mouse (kept).</summary>
        public bool IsUserSelectionEnabled { get; set; }

        /// <summary>Gets or sets the colour of the cursor line.</summary>
        public Color LineColor { get; set; } = Color.Red;

        /// <summary>Gets or sets the position on the axis (NaN: no cursor).</summary>
        internal double Position { get; set; } = double.NaN;

        /// <summary>Moves the cursor to a pixel position of the chart.</summary>
        /// <param name="point">The pixel position.</param>
        /// <param name="roundToBoundary">Whether a position outside the plot moves to its edge; otherwise the cursor is hidden.</param>
        public void SetCursorPixelPosition(PointF point, bool roundToBoundary)
        {
            var plot = this.axis.Area.PlotRectangle;
            var pixel = this.axis.IsX ? point.X : point.Y;
            var low = this.axis.IsX ? plot.Left : plot.Top;
            var high = this.axis.IsX ? plot.Right : plot.Bottom;
            if (pixel < low || pixel > high)
            {
                if (!roundToBoundary)
                {
                    this.Position = double.NaN;
                    this.axis.Area.Invalidate();
                    return;
                }

                pixel = Math.Max(low, Math.Min(high, pixel));
            }

            this.Position = this.axis.PixelPositionToValue(pixel);
            this.axis.Area.Invalidate();
        }
    }

    /// <summary>The view of an axis (zooming is not offered; kept).</summary>
    public class AxisScaleView
    {
        /// <summary>Gets or sets whether the user may zoom the axis.</summary>
        public bool Zoomable { get; set; } = true;
    }
}
