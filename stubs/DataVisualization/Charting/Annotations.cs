// Stand-in for the annotations of System.Windows.Forms.DataVisualization.Charting (the Microsoft chart control): text,
// callout, image and line annotations placed in percent of the chart, in values of the axes they are given, or at a
// data point (AnchorDataPoint, with AnchorAlignment naming the point of the annotation that sits on it).
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>A shape or text drawn over the chart.</summary>
    public abstract class Annotation : ChartNamedElement
    {
        private double x = double.NaN;
        private double y = double.NaN;
        private double width = double.NaN;
        private double height = double.NaN;
        private bool visible = true;
        private DataPoint anchorDataPoint;

        /// <summary>Gets or sets how the content is aligned in the annotation.</summary>
        public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleCenter;

        /// <summary>Gets or sets the point of the annotation that sits on its anchor.</summary>
        public ContentAlignment AnchorAlignment { get; set; } = ContentAlignment.BottomCenter;

        /// <summary>Gets or sets the data point that the annotation is anchored to.</summary>
        public DataPoint AnchorDataPoint { get => this.anchorDataPoint; set => this.Set(ref this.anchorDataPoint, value); }

        /// <summary>Gets or sets the X axis in whose values X (and Width, when sizes are not relative) are given.</summary>
        public Axis AxisX { get; set; }

        /// <summary>Gets or sets the Y axis in whose values Y (and Height, when sizes are not relative) are given.</summary>
        public Axis AxisY { get; set; }

        /// <summary>Gets or sets the left edge (NaN: from the anchor).</summary>
        public double X { get => this.x; set => this.Set(ref this.x, value); }

        /// <summary>Gets or sets the top edge (NaN: from the anchor).</summary>
        public double Y { get => this.y; set => this.Set(ref this.y, value); }

        /// <summary>Gets or sets the width (NaN: from the content).</summary>
        public double Width { get => this.width; set => this.Set(ref this.width, value); }

        /// <summary>Gets or sets the height (NaN: from the content).</summary>
        public double Height { get => this.height; set => this.Set(ref this.height, value); }

        /// <summary>Gets or sets whether Width and Height are in percent of the chart rather than in axis values.</summary>
        public bool IsSizeAlwaysRelative { get; set; } = true;

        /// <summary>Gets or sets the width of lines and frames.</summary>
        public int LineWidth { get; set; } = 1;

        /// <summary>Gets or sets the colour of lines and frames.</summary>
        internal Color LineColor { get; set; } = Color.Black;

        /// <summary>Gets or sets the fill colour.</summary>
        public virtual Color BackColor { get; set; } = Color.Empty;

        /// <summary>Gets or sets the colour of text.</summary>
        internal Color ForeColor { get; set; } = Color.Black;

        /// <summary>Gets or sets whether the annotation is drawn.</summary>
        public bool Visible { get => this.visible; set => this.Set(ref this.visible, value); }

        /// <summary>Gets or sets how the annotation avoids labels (kept).</summary>
        public AnnotationSmartLabelStyle SmartLabelStyle { get; set; } = new AnnotationSmartLabelStyle();

        /// <summary>Measures the content.</summary>
        /// <param name="graphics">The graphics to measure with.</param>
        /// <returns>The size in pixels.</returns>
        internal abstract SizeF MeasureContent(Graphics graphics);

        /// <summary>Draws the annotation.</summary>
        /// <param name="graphics">The graphics.</param>
        /// <param name="bounds">The annotation's rectangle in pixels.</param>
        internal abstract void Draw(Graphics graphics, RectangleF bounds);

        /// <summary>Draws text aligned in a rectangle.</summary>
        internal void DrawText(Graphics graphics, string text, Font font, RectangleF bounds)
        {
            using (var brush = new SolidBrush(this.ForeColor))
            using (var format = ChartPainter.Format(this.Alignment))
            {
                graphics.DrawString(text ?? string.Empty, font, brush, bounds, format);
            }
        }
    }

    /// <summary>An annotation that shows text.</summary>
    public class TextAnnotation : Annotation
    {
        /// <summary>Gets or sets the text.</summary>
        public virtual string Text { get; set; } = string.Empty;

        /// <summary>Gets or sets the font.</summary>
        public virtual Font Font { get; set; } = Chart.ElementFont;

        /// <inheritdoc/>
        internal override SizeF MeasureContent(Graphics graphics)
        {
            var size = graphics.MeasureString(string.IsNullOrEmpty(this.Text) ? " " : this.Text, this.Font);
            return new SizeF(size.Width + 2, size.Height + 2);
        }

        /// <inheritdoc/>
        internal override void Draw(Graphics graphics, RectangleF bounds)
        {
            this.DrawText(graphics, this.Text, this.Font, bounds);
        }
    }

    /// <summary>A text annotation in a frame or over a line.</summary>
    public class CalloutAnnotation : TextAnnotation
    {
        /// <summary>Gets or sets how the text is framed.</summary>
        public CalloutStyle CalloutStyle { get; set; } = CalloutStyle.SimpleLine;

        /// <summary>Gets or sets the fill colour of the frame.</summary>
        public override Color BackColor { get; set; } = Color.Empty;

        /// <inheritdoc/>
        internal override SizeF MeasureContent(Graphics graphics)
        {
            var size = base.MeasureContent(graphics);
            return new SizeF(size.Width + 6, size.Height + 4);
        }

        /// <inheritdoc/>
        internal override void Draw(Graphics graphics, RectangleF bounds)
        {
            using (var pen = new Pen(this.LineColor, this.LineWidth))
            {
                if (this.CalloutStyle == CalloutStyle.Rectangle)
                {
                    if (!this.BackColor.IsEmpty)
                    {
                        using (var brush = new SolidBrush(this.BackColor))
                        {
                            graphics.FillRectangle(brush, bounds);
                        }
                    }

                    graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width, bounds.Height);
                }
                else
                {
                    graphics.DrawLine(pen, bounds.Left, bounds.Bottom, bounds.Right, bounds.Bottom);
                }
            }

            base.Draw(graphics, RectangleF.Inflate(bounds, -2, -1));
        }
    }

    /// <summary>An annotation that shows a named image of the chart (or an image file).</summary>
    public class ImageAnnotation : Annotation
    {
        /// <summary>Gets or sets the name of the image.</summary>
        public virtual string Image { get; set; } = string.Empty;

        /// <inheritdoc/>
        internal override SizeF MeasureContent(Graphics graphics)
        {
            var image = this.Chart?.FindImage(this.Image);
            return image == null ? SizeF.Empty : new SizeF(image.Width, image.Height);
        }

        /// <inheritdoc/>
        internal override void Draw(Graphics graphics, RectangleF bounds)
        {
            var image = this.Chart?.FindImage(this.Image);
            if (image != null)
            {
                graphics.DrawImage(image, bounds);
            }
        }
    }

    /// <summary>A straight line from (X, Y) to (X + Width, Y + Height).</summary>
    public class LineAnnotation : Annotation
    {
        /// <inheritdoc/>
        internal override SizeF MeasureContent(Graphics graphics)
        {
            return SizeF.Empty;
        }

        /// <inheritdoc/>
        internal override void Draw(Graphics graphics, RectangleF bounds)
        {
        }

        /// <summary>Draws the line between two pixel points.</summary>
        internal void DrawLine(Graphics graphics, PointF start, PointF end)
        {
            using (var pen = new Pen(this.LineColor, this.LineWidth))
            {
                graphics.DrawLine(pen, start, end);
            }
        }
    }

    /// <summary>How an annotation avoids labels (kept).</summary>
    public class AnnotationSmartLabelStyle : SmartLabelStyle
    {
    }
}
