// Stand-in for System.Windows.Forms.DataVisualization.Charting.Chart (the Microsoft chart control; Debian's Mono
// package of it throws NotImplementedException): a control holding chart areas, series, legends, titles,
// annotations and named images, drawn with System.Drawing by ChartPainter, with hit testing of data points and axis
// labels and the tool tip question asked when the pointer rests.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>A chart control.</summary>
    public class Chart : Control, ISupportInitialize
    {
        /// <summary>The font of elements that set none.</summary>
        internal static readonly Font ElementFont = new Font("Microsoft Sans Serif", 8F);

        /// <summary>The colours of series that set none, in the order of the series.</summary>
        internal static readonly Color[] Palette =
        {
            Color.SteelBlue, Color.DarkOrange, Color.ForestGreen, Color.Firebrick, Color.MediumPurple, Color.SaddleBrown,
            Color.HotPink, Color.Gray, Color.Olive, Color.DarkCyan,
        };

        private readonly ChartPainter painter;
        private readonly Timer toolTipTimer = new Timer { Interval = 500 };
        private ToolTip toolTip;
        private Point toolTipPoint;
        private bool layoutValid;
        private bool initializing;
        private ChartDashStyle borderlineDashStyle = ChartDashStyle.NotSet;

        /// <summary>Initializes a new instance of the <see cref="Chart"/> class.</summary>
        public Chart()
        {
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            this.BackColor = Color.White;
            this.painter = new ChartPainter(this);
            this.ChartAreas = new ChartAreaCollection(this);
            this.Series = new SeriesCollection(this);
            this.Legends = new LegendCollection(this);
            this.Titles = new TitleCollection(this);
            this.Annotations = new AnnotationCollection(this);
            this.Images = new NamedImagesCollection(this);
            this.toolTipTimer.Tick += this.OnToolTipTimerTick;
        }

        /// <summary>Raised when the pointer rests on the chart, to ask for the tool tip text of the element under it.</summary>
        public event EventHandler<ToolTipEventArgs> GetToolTipText;

        /// <summary>Gets the chart areas.</summary>
        public ChartAreaCollection ChartAreas { get; }

        /// <summary>Gets the series.</summary>
        public SeriesCollection Series { get; }

        /// <summary>Gets the legends.</summary>
        public LegendCollection Legends { get; }

        /// <summary>Gets the titles.</summary>
        public TitleCollection Titles { get; }

        /// <summary>Gets the annotations.</summary>
        public AnnotationCollection Annotations { get; }

        /// <summary>Gets the named images that marker images and image annotations name.</summary>
        public NamedImagesCollection Images { get; }

        /// <summary>Gets or sets what is drawn smoothed.</summary>
        public AntiAliasingStyles AntiAliasing { get; set; } = AntiAliasingStyles.All;

        /// <summary>Gets or sets the colour of the border line.</summary>
        public Color BorderlineColor { get; set; } = Color.Black;

        /// <summary>Gets or sets the dash style of the border line (NotSet: no border).</summary>
        public ChartDashStyle BorderlineDashStyle
        {
            get => this.borderlineDashStyle;
            set
            {
                this.borderlineDashStyle = value;
                this.InvalidateLayout();
            }
        }

        /// <summary>Gets or sets the width of the border line.</summary>
        public int BorderlineWidth { get; set; } = 1;

        /// <summary>Gets the frame around the chart (kept).</summary>
        public BorderSkin BorderSkin { get; } = new BorderSkin();

        /// <summary>Finds what lies under a pixel.</summary>
        /// <param name="x">The X pixel position.</param>
        /// <param name="y">The Y pixel position.</param>
        /// <param name="requestedElement">The kind of element looked for.</param>
        /// <returns>The result; its type is Nothing when no such element lies there.</returns>
        public HitTestResult HitTest(int x, int y, ChartElementType requestedElement)
        {
            this.EnsureLayout();
            return this.painter.HitTest(x, y, requestedElement);
        }

        /// <summary>Starts initialization (designer): the chart is not laid out until it ends.</summary>
        public void BeginInit()
        {
            this.initializing = true;
        }

        /// <summary>Ends initialization (designer).</summary>
        public void EndInit()
        {
            this.initializing = false;
            this.InvalidateLayout();
        }

        /// <summary>Marks the layout as out of date and redraws.</summary>
        internal void InvalidateLayout()
        {
            this.layoutValid = false;
            if (!this.initializing)
            {
                this.Invalidate();
            }
        }

        /// <summary>Lays the chart out when it changed since it was last laid out.</summary>
        internal void EnsureLayout()
        {
            if (this.layoutValid)
            {
                return;
            }

            using (var bitmap = new Bitmap(1, 1))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                this.painter.Layout(graphics, this.ClientRectangle);
            }

            this.layoutValid = true;
        }

        /// <summary>Finds an image by name: a named image of the chart, else an image file.</summary>
        /// <param name="name">The name.</param>
        /// <returns>The image, or null.</returns>
        internal Image FindImage(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            var named = this.Images.FindByName(name);
            if (named != null)
            {
                return named.Image;
            }

            if (!File.Exists(name))
            {
                return null;
            }

            var image = Image.FromFile(name);
            this.Images.Add(new NamedImage(name, image));
            return image;
        }

        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.initializing)
            {
                return;
            }

            var graphics = e.Graphics;
            var state = graphics.Save();
            graphics.SmoothingMode = (this.AntiAliasing & AntiAliasingStyles.Graphics) != 0 ? SmoothingMode.AntiAlias : SmoothingMode.None;
            graphics.TextRenderingHint = (this.AntiAliasing & AntiAliasingStyles.Text) != 0 ? Drawing.Text.TextRenderingHint.AntiAlias : Drawing.Text.TextRenderingHint.SystemDefault;
            this.painter.Layout(graphics, this.ClientRectangle);
            this.layoutValid = true;
            this.painter.Paint(graphics);
            graphics.Restore(state);
        }

        /// <inheritdoc/>
        protected override void OnResize(EventArgs e)
        {
            this.layoutValid = false;
            base.OnResize(e);
        }

        /// <inheritdoc/>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Location != this.toolTipPoint)
            {
                this.toolTipPoint = e.Location;
                this.toolTip?.Hide(this);
                this.toolTipTimer.Stop();
                this.toolTipTimer.Start();
            }
        }

        /// <inheritdoc/>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.toolTipTimer.Stop();
            this.toolTip?.Hide(this);
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.toolTipTimer.Dispose();
                this.toolTip?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>Asks for the tool tip of the element under the resting pointer and shows it.</summary>
        private void OnToolTipTimerTick(object sender, EventArgs e)
        {
            this.toolTipTimer.Stop();
            var result = this.HitTest(this.toolTipPoint.X, this.toolTipPoint.Y, ChartElementType.DataPoint);
            var args = new ToolTipEventArgs(this.toolTipPoint.X, this.toolTipPoint.Y, (result.Object as DataPoint)?.ToolTip ?? string.Empty, result);
            this.GetToolTipText?.Invoke(this, args);
            if (!string.IsNullOrEmpty(args.Text))
            {
                this.toolTip = this.toolTip ?? new ToolTip();
                this.toolTip.Show(args.Text, this, this.toolTipPoint.X + 12, this.toolTipPoint.Y + 16);
            }
        }
    }
}
