// Part of the XtraReports stand-in (DevExpress 13.2, not served): what a laid-out page holds (texts, pictures, lines,
// boxes, each with its bounds in 1/100 inch and its look) and how it is drawn; the same drawing serves the preview,
// the printer and the exported file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    /// <summary>Something drawn on a page.</summary>
    internal abstract class PrintItem
    {
        protected PrintItem(RectangleF bounds) => this.Bounds = bounds;

        public RectangleF Bounds { get; set; }

        /// <summary>Sets <paramref name="graphics"/> of a picture to draw in 1/100 inch (a printer's graphics draws so already).</summary>
        public static void Prepare(Graphics graphics)
        {
            graphics.PageUnit = GraphicsUnit.Pixel;
            graphics.ScaleTransform(graphics.DpiX / 100F, graphics.DpiY / 100F);
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
        }

        /// <summary>Draws a page of <paramref name="document"/> (numbered from 1).</summary>
        public static void DrawPage(Graphics graphics, ReportDocument document, int number)
        {
            foreach (var item in document.Pages[number - 1])
            {
                item.Draw(graphics, number, document.Pages.Count);
            }

            // The watermark is always drawn over the page's items, on every page, along the -45
            // degree diagonal, and no watermark picture is drawn; XtraReports honours the
            // watermark's ShowBehind, PageRange, TextDirection and Image.
            var watermark = document.Watermark;
            if (!string.IsNullOrEmpty(watermark?.Text))
            {
                var state = graphics.Save();
                graphics.TranslateTransform(document.PageSize.Width / 2F, document.PageSize.Height / 2F);
                graphics.RotateTransform(-45);
                using (var font = WorldFont(watermark.Font ?? new Font("Verdana", 72F)))
                using (var brush = new SolidBrush(Color.FromArgb(255 - Math.Max(0, Math.Min(255, watermark.TextTransparency)), watermark.ForeColor)))
                using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                {
                    graphics.DrawString(watermark.Text, font, brush, PointF.Empty, format);
                }

                graphics.Restore(state);
            }
        }

        public abstract PrintItem Offset(float x, float y);

        /// <summary>A copy of <paramref name="font"/> sized in 1/100 inch, so that it draws the same on every device.</summary>
        public static Font WorldFont(Font font) => new Font(font.FontFamily, font.SizeInPoints * 100F / 72F, font.Style, GraphicsUnit.World);

        public abstract void Draw(Graphics graphics, int page, int pages);

        /// <summary>Draws the background and borders of <paramref name="bounds"/>.</summary>
        protected static void DrawBox(Graphics graphics, RectangleF bounds, ResolvedLook look)
        {
            // An empty box (e.g. a cell shrunk to nothing) has no background; libgdiplus refuses to fill it.
            if (look.BackColor.A > 0 && bounds.Width > 0 && bounds.Height > 0)
            {
                using (var brush = new SolidBrush(look.BackColor))
                {
                    graphics.FillRectangle(brush, bounds);
                }
            }

            if (look.Borders == BorderSide.None)
            {
                return;
            }

            using (var pen = new Pen(look.BorderColor, look.BorderWidth * 100F / 96F))
            {
                // BorderDashStyle.Double matches none of these tests and draws one solid line,
                // where XtraReports draws a double line.
                pen.DashStyle = look.BorderDashStyle == BorderDashStyle.Dash ? DashStyle.Dash : look.BorderDashStyle == BorderDashStyle.Dot ? DashStyle.Dot : look.BorderDashStyle == BorderDashStyle.DashDot ? DashStyle.DashDot : look.BorderDashStyle == BorderDashStyle.DashDotDot ? DashStyle.DashDotDot : DashStyle.Solid;
                if ((look.Borders & BorderSide.Left) != 0)
                {
                    graphics.DrawLine(pen, bounds.Left, bounds.Top, bounds.Left, bounds.Bottom);
                }

                if ((look.Borders & BorderSide.Top) != 0)
                {
                    graphics.DrawLine(pen, bounds.Left, bounds.Top, bounds.Right, bounds.Top);
                }

                if ((look.Borders & BorderSide.Right) != 0)
                {
                    graphics.DrawLine(pen, bounds.Right, bounds.Top, bounds.Right, bounds.Bottom);
                }

                if ((look.Borders & BorderSide.Bottom) != 0)
                {
                    graphics.DrawLine(pen, bounds.Left, bounds.Bottom, bounds.Right, bounds.Bottom);
                }
            }
        }
    }

    /// <summary>A background with borders.</summary>
    internal sealed class BoxItem : PrintItem
    {
        private readonly ResolvedLook look;

        public BoxItem(RectangleF bounds, ResolvedLook look) : base(bounds) => this.look = look;

        public override PrintItem Offset(float x, float y) => new BoxItem(new RectangleF(this.Bounds.X + x, this.Bounds.Y + y, this.Bounds.Width, this.Bounds.Height), this.look);

        public override void Draw(Graphics graphics, int page, int pages) => DrawBox(graphics, this.Bounds, this.look);
    }

    /// <summary>A text in a box.</summary>
    internal sealed class TextItem : PrintItem
    {
        private readonly string text;
        private readonly ResolvedLook look;
        private readonly bool multiline;
        private readonly bool wordWrap;

        public TextItem(RectangleF bounds, string text, ResolvedLook look, bool multiline, bool wordWrap) : base(bounds)
        {
            this.text = text;
            this.look = look;
            this.multiline = multiline;
            this.wordWrap = wordWrap;
        }

        /// <summary>Gets or sets the text of a page number: from the page and the page count.</summary>
        public Func<int, int, string> PageText { get; set; }

        /// <summary>The height <paramref name="text"/> needs at <paramref name="width"/>.</summary>
        public static float Measure(Graphics graphics, string text, Font font, float width, bool multiline, bool wordWrap)
        {
            if (string.IsNullOrEmpty(text))
            {
                return 0;
            }

            using (var format = CreateFormat(TextAlignment.TopLeft, wordWrap))
            using (var worldFont = WorldFont(font))
            {
                return graphics.MeasureString(multiline ? text : Flatten(text), worldFont, new SizeF(Math.Max(1, width), float.MaxValue), format).Height;
            }
        }

        public override PrintItem Offset(float x, float y) => new TextItem(new RectangleF(this.Bounds.X + x, this.Bounds.Y + y, this.Bounds.Width, this.Bounds.Height), this.text, this.look, this.multiline, this.wordWrap) { PageText = this.PageText };

        public override void Draw(Graphics graphics, int page, int pages)
        {
            DrawBox(graphics, this.Bounds, this.look);
            var text = this.PageText?.Invoke(page, pages) ?? this.text;
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            var inner = this.look.Padding.Deflate(this.Bounds);
            using (var brush = new SolidBrush(this.look.ForeColor))
            using (var format = CreateFormat(this.look.TextAlignment, this.wordWrap))
            using (var font = WorldFont(this.look.Font))
            {
                graphics.DrawString(this.multiline ? text : Flatten(text), font, brush, inner, format);
            }
        }

        private static string Flatten(string text) => text.Replace("\r\n", " ").Replace('\n', ' ');

        private static StringFormat CreateFormat(TextAlignment alignment, bool wordWrap)
        {
            string name = alignment.ToString();
            // Alignments ending in Justify match neither suffix and come out left-aligned, while
            // XtraReports spreads justified lines to both edges.
            var format = new StringFormat
            {
                Alignment = name.EndsWith("Center", StringComparison.Ordinal) ? StringAlignment.Center : name.EndsWith("Right", StringComparison.Ordinal) ? StringAlignment.Far : StringAlignment.Near,
                LineAlignment = name.StartsWith("Middle", StringComparison.Ordinal) ? StringAlignment.Center : name.StartsWith("Bottom", StringComparison.Ordinal) ? StringAlignment.Far : StringAlignment.Near,
                Trimming = StringTrimming.EllipsisCharacter,
            };
            if (!wordWrap)
            {
                format.FormatFlags |= StringFormatFlags.NoWrap;
            }

            return format;
        }
    }

    /// <summary>A picture in a box.</summary>
    internal sealed class ImageItem : PrintItem
    {
        private readonly Image image;
        private readonly ImageSizeMode sizing;
        private readonly ResolvedLook look;

        public ImageItem(RectangleF bounds, Image image, ImageSizeMode sizing, ResolvedLook look) : base(bounds)
        {
            this.image = image;
            this.sizing = sizing;
            this.look = look;
        }

        private static float Resolution(float dpi) => dpi > 0 ? dpi : 96F;

        public override PrintItem Offset(float x, float y) => new ImageItem(new RectangleF(this.Bounds.X + x, this.Bounds.Y + y, this.Bounds.Width, this.Bounds.Height), this.image, this.sizing, this.look);

        public override void Draw(Graphics graphics, int page, int pages)
        {
            DrawBox(graphics, this.Bounds, this.look);
            if (this.image == null)
            {
                return;
            }

            var inner = this.look.Padding.Deflate(this.Bounds);
            // A picture that tells no resolution (libgdiplus reads 0 from some streams) is taken at 96 dpi: its size would be infinite.
            var natural = new SizeF(this.image.Width * 100F / Resolution(this.image.HorizontalResolution), this.image.Height * 100F / Resolution(this.image.VerticalResolution));
            RectangleF target;
            switch (this.sizing)
            {
                case ImageSizeMode.StretchImage:
                    target = inner;
                    break;
                case ImageSizeMode.ZoomImage:
                case ImageSizeMode.Squeeze:
                    float scale = Math.Min(inner.Width / natural.Width, inner.Height / natural.Height);
                    if (this.sizing == ImageSizeMode.Squeeze)
                    {
                        scale = Math.Min(1F, scale);
                    }

                    var size = new SizeF(natural.Width * scale, natural.Height * scale);
                    target = new RectangleF(inner.Left + (inner.Width - size.Width) / 2, inner.Top + (inner.Height - size.Height) / 2, size.Width, size.Height);
                    break;
                case ImageSizeMode.CenterImage:
                    target = new RectangleF(inner.Left + (inner.Width - natural.Width) / 2, inner.Top + (inner.Height - natural.Height) / 2, natural.Width, natural.Height);
                    break;
                // ImageSizeMode.Tile and AutoSize also come here: the picture is drawn once at its
                // natural size from the top-left corner, while XtraReports tiles it or sizes the
                // control to the picture.
                default:
                    target = new RectangleF(inner.Location, natural);
                    break;
            }

            var state = graphics.Save();
            graphics.SetClip(inner);
            graphics.DrawImage(this.image, target);
            graphics.Restore(state);
        }
    }

    /// <summary>A line across a box.</summary>
    internal sealed class LineItem : PrintItem
    {
        private readonly Color color;
        private readonly int width;
        private readonly LineDirection direction;

        public LineItem(RectangleF bounds, Color color, int width, LineDirection direction) : base(bounds)
        {
            this.color = color;
            this.width = width;
            this.direction = direction;
        }

        public override PrintItem Offset(float x, float y) => new LineItem(new RectangleF(this.Bounds.X + x, this.Bounds.Y + y, this.Bounds.Width, this.Bounds.Height), this.color, this.width, this.direction);

        public override void Draw(Graphics graphics, int page, int pages)
        {
            var b = this.Bounds;
            using (var pen = new Pen(this.color, this.width * 100F / 96F))
            {
                switch (this.direction)
                {
                    case LineDirection.Vertical:
                        graphics.DrawLine(pen, b.Left + b.Width / 2, b.Top, b.Left + b.Width / 2, b.Bottom);
                        break;
                    case LineDirection.Slant:
                        graphics.DrawLine(pen, b.Left, b.Bottom, b.Right, b.Top);
                        break;
                    case LineDirection.BackSlant:
                        graphics.DrawLine(pen, b.Left, b.Top, b.Right, b.Bottom);
                        break;
                    default:
                        graphics.DrawLine(pen, b.Left, b.Top + b.Height / 2, b.Right, b.Top + b.Height / 2);
                        break;
                }
            }
        }
    }

    /// <summary>Prints (and previews) the laid-out pages of a report.</summary>
    internal sealed class ReportPrintDocument : PrintDocument
    {
        private readonly ReportDocument document;
        private int next;

        public ReportPrintDocument(XtraReport report, ReportDocument document)
        {
            this.document = document;
            this.DocumentName = string.IsNullOrEmpty(report.Name) ? report.GetType().Name : report.Name;
            this.DefaultPageSettings.PaperSize = new PaperSize(report.PaperKind.ToString(), document.PageSize.Width, document.PageSize.Height);
            this.DefaultPageSettings.Margins = new Margins(report.Margins.Left, report.Margins.Right, report.Margins.Top, report.Margins.Bottom);
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            this.next = 1;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            var graphics = e.Graphics;
            var state = graphics.Save();
            graphics.PageUnit = GraphicsUnit.Display;
            graphics.TranslateTransform(-e.PageSettings.HardMarginX, -e.PageSettings.HardMarginY);
            if (this.next <= this.document.Pages.Count)
            {
                PrintItem.DrawPage(graphics, this.document, this.next);
            }

            graphics.Restore(state);
            this.next++;
            e.HasMorePages = this.next <= this.document.Pages.Count;
        }
    }
}
