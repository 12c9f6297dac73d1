// Stand-in for the rendering of System.Windows.Forms.DataVisualization.Charting (the Microsoft chart control): lays a
// chart out (titles on top, legends at their edges, chart areas stacked or at their positions, each plot inside its
// axis labels and titles) and draws it with System.Drawing: strip lines, grids, the series (point, line, fast line,
// spline, column, area, range, range column; markers, marker images and point labels), axes with tick marks and
// labels (automatic or custom, with their marks), legends, annotations and cursor lines. It also finds the data
// point or axis label under a pixel.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>Lays out, draws and hit-tests a chart.</summary>
    internal sealed class ChartPainter
    {
        private const float TickLength = 4F;

        private readonly Chart chart;
        private readonly Dictionary<Title, RectangleF> titles = new Dictionary<Title, RectangleF>();
        private readonly Dictionary<Legend, RectangleF> legends = new Dictionary<Legend, RectangleF>();
        private readonly Dictionary<Axis, List<AxisLabel>> labels = new Dictionary<Axis, List<AxisLabel>>();
        private Rectangle bounds;

        internal ChartPainter(Chart chart)
        {
            this.chart = chart;
        }

        /// <summary>Makes a string format for a content alignment.</summary>
        /// <param name="alignment">The alignment.</param>
        /// <returns>The format.</returns>
        internal static StringFormat Format(ContentAlignment alignment)
        {
            var format = new StringFormat();
            var value = (int)alignment;
            format.Alignment = (value & 0x111) != 0 ? StringAlignment.Near : (value & 0x222) != 0 ? StringAlignment.Center : StringAlignment.Far;
            format.LineAlignment = value < 0x10 ? StringAlignment.Near : value < 0x100 ? StringAlignment.Center : StringAlignment.Far;
            return format;
        }

        #region Layout

        /// <summary>Lays the chart out in <paramref name="clientBounds"/>.</summary>
        /// <param name="graphics">The graphics to measure with.</param>
        /// <param name="clientBounds">The chart's client rectangle.</param>
        internal void Layout(Graphics graphics, Rectangle clientBounds)
        {
            this.bounds = clientBounds;
            this.titles.Clear();
            this.legends.Clear();
            this.labels.Clear();

            RectangleF rest = clientBounds;
            if (this.chart.BorderlineDashStyle != ChartDashStyle.NotSet)
            {
                rest.Inflate(-this.chart.BorderlineWidth - 1, -this.chart.BorderlineWidth - 1);
            }

            rest.Inflate(-2, -2);
            // Every title is stacked at the top of the chart whatever its Docking, in the order of
            // the collection. The real control also docks titles at the bottom, left or right, and
            // can dock them to a chart area.
            foreach (var title in this.chart.Titles.Where(title => !string.IsNullOrEmpty(title.Text)))
            {
                var height = graphics.MeasureString(title.Text, title.Font, (int)Math.Max(1, rest.Width)).Height + 4;
                this.titles[title] = new RectangleF(rest.X, rest.Y, rest.Width, height);
                rest.Y += height;
                rest.Height -= height;
            }

            var areas = this.chart.ChartAreas.Where(area => area.Visible).ToList();
            foreach (var legend in this.chart.Legends.Where(legend => legend.Enabled && areas.All(area => area.Name != legend.DockedToChartArea)))
            {
                this.PlaceLegend(graphics, legend, ref rest, true);
            }

            var autoAreas = areas.Where(area => area.Position.Auto).ToList();
            foreach (var area in areas)
            {
                var index = autoAreas.IndexOf(area);
                area.AreaRectangle = index < 0
                    ? area.Position.Within(clientBounds)
                    : new RectangleF(rest.X, rest.Y + rest.Height * index / autoAreas.Count, rest.Width, rest.Height / autoAreas.Count);
                this.LayoutArea(graphics, area);
            }
        }

        /// <summary>Places a legend at its edge of <paramref name="rest"/> and takes its room from it (or from the plot inside it).</summary>
        private void PlaceLegend(Graphics graphics, Legend legend, ref RectangleF rest, bool takeRoom)
        {
            var items = this.LegendItems(legend);
            if (items.Count == 0)
            {
                return;
            }

            // Only Right docking lays the legend out as a column. Left falls into the default case
            // and is placed across the top like Top docking, while the real control puts a
            // Left-docked legend at the left edge.
            var vertical = legend.Docking == Docking.Right;
            var itemSizes = items.Select(series => this.MeasureLegendItem(graphics, legend, series)).ToList();
            var size = vertical
                ? new SizeF(itemSizes.Max(item => item.Width), itemSizes.Sum(item => item.Height))
                : new SizeF(Math.Min(rest.Width, itemSizes.Sum(item => item.Width)), itemSizes.Max(item => item.Height) * (float)Math.Ceiling(itemSizes.Sum(item => item.Width) / Math.Max(1, rest.Width)));
            size = new SizeF(Math.Min(size.Width + 6, rest.Width), Math.Min(size.Height + 4, rest.Height));

            float Along(float start, float length, float extent) =>
                legend.Alignment == StringAlignment.Near ? start : legend.Alignment == StringAlignment.Center ? start + (length - extent) / 2 : start + length - extent;

            RectangleF place;
            switch (legend.Docking)
            {
                case Docking.Right:
                    place = new RectangleF(rest.Right - size.Width, Along(rest.Y, rest.Height, size.Height), size.Width, size.Height);
                    if (takeRoom)
                    {
                        rest.Width -= size.Width + 2;
                    }

                    break;
                case Docking.Bottom:
                    place = new RectangleF(Along(rest.X, rest.Width, size.Width), rest.Bottom - size.Height, size.Width, size.Height);
                    if (takeRoom)
                    {
                        rest.Height -= size.Height + 2;
                    }

                    break;
                default:
                    place = new RectangleF(Along(rest.X, rest.Width, size.Width), rest.Y, size.Width, size.Height);
                    if (takeRoom)
                    {
                        rest.Y += size.Height + 2;
                        rest.Height -= size.Height + 2;
                    }

                    break;
            }

            this.legends[legend] = place;
        }

        /// <summary>Lays out a chart area: scales its axes, places its plot and its axis labels.</summary>
        private void LayoutArea(Graphics graphics, ChartArea area)
        {
            var series = this.SeriesOf(area).ToList();
            area.HasSeries = series.Count > 0;
            var rectangle = area.AreaRectangle;
            area.AxisX.Scale(series, null, rectangle.Width);
            area.AxisY.Scale(series, null, rectangle.Height);
            area.AxisX2.Scale(series, area.AxisX, rectangle.Width);
            area.AxisY2.Scale(series, area.AxisY, rectangle.Height);

            RectangleF plot;
            if (area.InnerPlotPosition.Auto)
            {
                float left = 4, top = 4, right = 4, bottom = 4;
                foreach (var axis in area.Axes.Where(axis => axis.IsShown))
                {
                    // Labels stand centred on their positions: the ends of the axis keep room for half a label.
                    var half = this.LabelTexts(axis).Select(text => graphics.MeasureString(text, axis.LabelStyle.Font)).Select(size => (axis.IsX ? size.Width : size.Height) / 2 + 2).DefaultIfEmpty(0).Max();
                    if (axis.IsX)
                    {
                        left = Math.Max(left, half);
                        right = Math.Max(right, half);
                    }
                    else
                    {
                        top = Math.Max(top, half);
                        bottom = Math.Max(bottom, half);
                    }
                }

                float sideLeft = 0, sideTop = 0, sideRight = 0, sideBottom = 0;
                foreach (var axis in area.Axes.Where(axis => axis.IsShown))
                {
                    var room = this.AxisRoom(graphics, axis);
                    switch (this.Side(axis))
                    {
                        case Docking.Bottom:
                            sideBottom += room;
                            break;
                        case Docking.Top:
                            sideTop += room;
                            break;
                        case Docking.Right:
                            sideRight += room;
                            break;
                        default:
                            sideLeft += room;
                            break;
                    }
                }

                left = Math.Max(left, sideLeft + 4);
                top = Math.Max(top, sideTop + 4);
                right = Math.Max(right, sideRight + 4);
                bottom = Math.Max(bottom, sideBottom + 4);

                plot = new RectangleF(rectangle.X + left, rectangle.Y + top, Math.Max(1, rectangle.Width - left - right), Math.Max(1, rectangle.Height - top - bottom));
            }
            else
            {
                plot = area.InnerPlotPosition.Within(rectangle);
            }

            foreach (var legend in this.chart.Legends.Where(legend => legend.Enabled && legend.DockedToChartArea == area.Name))
            {
                this.PlaceLegend(graphics, legend, ref plot, !legend.IsDockedInsideChartArea);
            }

            area.PlotRectangle = plot;
            area.AxisX.Scale(series, null, plot.Width);
            area.AxisY.Scale(series, null, plot.Height);
            area.AxisX2.Scale(series, area.AxisX, plot.Width);
            area.AxisY2.Scale(series, area.AxisY, plot.Height);
            foreach (var axis in area.Axes.Where(axis => axis.IsShown))
            {
                this.labels[axis] = this.LayoutLabels(graphics, axis);
            }
        }

        /// <summary>Gets the room that an axis' labels, tick marks and title take beside the plot.</summary>
        private float AxisRoom(Graphics graphics, Axis axis)
        {
            var room = TickLength + 2;
            var texts = this.LabelTexts(axis).ToList();
            if (texts.Count > 0)
            {
                var sizes = texts.Select(text => graphics.MeasureString(text, axis.LabelStyle.Font)).ToList();
                room += axis.IsX ? sizes.Max(size => size.Height) : sizes.Max(size => size.Width);
            }

            if (!string.IsNullOrEmpty(axis.Title))
            {
                var size = graphics.MeasureString(axis.Title, axis.TitleFont);
                room += (axis.IsX || axis.TextOrientation != TextOrientation.Horizontal ? size.Height : size.Width) + 2;
            }

            return room;
        }

        /// <summary>Gets the texts of an axis' labels.</summary>
        private IEnumerable<string> LabelTexts(Axis axis)
        {
            if (!axis.LabelStyle.Enabled)
            {
                return Enumerable.Empty<string>();
            }

            return axis.CustomLabels.Count > 0
                ? axis.CustomLabels.Select(label => label.Text ?? string.Empty)
                : axis.Steps(axis.LabelStyle.Interval, axis.LabelStyle.IntervalOffset).Select(axis.FormatLabel);
        }

        /// <summary>Places an axis' labels beside its line, with a font that lets them stand apart where it may shrink.</summary>
        private List<AxisLabel> LayoutLabels(Graphics graphics, Axis axis)
        {
            var result = new List<AxisLabel>();
            if (!axis.LabelStyle.Enabled)
            {
                return result;
            }

            var span = axis.ViewMaximum - axis.ViewMinimum;
            var tolerance = Math.Abs(span) * 1e-9;
            if (axis.CustomLabels.Count > 0)
            {
                foreach (var label in axis.CustomLabels)
                {
                    var center = (label.FromPosition + label.ToPosition) / 2;
                    if (center >= axis.ViewMinimum - tolerance && center <= axis.ViewMaximum + tolerance)
                    {
                        result.Add(new AxisLabel { Text = label.Text ?? string.Empty, Position = center, From = label.FromPosition, To = label.ToPosition, Object = label, Color = label.ForeColor.IsEmpty ? axis.LabelStyle.ForeColor : label.ForeColor });
                    }
                }
            }
            else
            {
                foreach (var position in axis.Steps(axis.LabelStyle.Interval, axis.LabelStyle.IntervalOffset))
                {
                    if (axis.LabelStyle.IsEndLabelVisible || position < axis.ViewMaximum - tolerance)
                    {
                        result.Add(new AxisLabel { Text = axis.FormatLabel(position), Position = position, From = position, To = position, Object = axis, Color = axis.LabelStyle.ForeColor });
                    }
                }
            }

            var font = axis.LabelStyle.Font;
            // Of the label auto-fit styles, only DecreaseFont is honoured, and LabelStyle.Angle is
            // never applied. The real control can also stagger, angle or word-wrap labels to fit
            // them and rotates labels by LabelStyle.Angle.
            var shrink = axis.IsLabelAutoFit && (axis.LabelAutoFitStyle & LabelAutoFitStyles.DecreaseFont) != 0;
            while (true)
            {
                foreach (var label in result)
                {
                    label.Size = graphics.MeasureString(label.Text, font);
                }

                if (!shrink || font.SizeInPoints <= axis.LabelAutoFitMinFontSize || !Overlap(axis, result))
                {
                    break;
                }

                font = new Font(font.FontFamily, Math.Max(axis.LabelAutoFitMinFontSize, font.SizeInPoints - 1), font.Style);
            }

            if (axis.CustomLabels.Count == 0)
            {
                for (var step = 2; step < result.Count && Overlap(axis, result); step++)
                {
                    var all = result.ToList();
                    result.Clear();
                    result.AddRange(all.Where((label, index) => index % 2 == 0));
                }
            }

            var side = this.Side(axis);
            var line = this.AxisLine(axis);
            foreach (var label in result)
            {
                label.Font = font;
                var pixel = axis.PositionToPixel(label.Position);
                var size = label.Size;
                switch (side)
                {
                    case Docking.Bottom:
                        label.Bounds = new RectangleF(pixel - size.Width / 2, line + TickLength + 1, size.Width, size.Height);
                        break;
                    case Docking.Top:
                        label.Bounds = new RectangleF(pixel - size.Width / 2, line - TickLength - 1 - size.Height, size.Width, size.Height);
                        break;
                    case Docking.Right:
                        label.Bounds = new RectangleF(line + TickLength + 1, pixel - size.Height / 2, size.Width, size.Height);
                        break;
                    default:
                        label.Bounds = new RectangleF(line - TickLength - 1 - size.Width, pixel - size.Height / 2, size.Width, size.Height);
                        break;
                }

                var from = axis.PositionToPixel(label.From);
                var to = axis.PositionToPixel(label.To);
                label.HitBounds = axis.IsX
                    ? RectangleF.FromLTRB(Math.Min(label.Bounds.Left, Math.Min(from, to)), label.Bounds.Top, Math.Max(label.Bounds.Right, Math.Max(from, to)), label.Bounds.Bottom)
                    : RectangleF.FromLTRB(label.Bounds.Left, Math.Min(label.Bounds.Top, Math.Min(from, to)), label.Bounds.Right, Math.Max(label.Bounds.Bottom, Math.Max(from, to)));
            }

            return result;
        }

        /// <summary>Gets whether neighbouring labels overlap along the axis.</summary>
        private static bool Overlap(Axis axis, List<AxisLabel> labels)
        {
            var ordered = labels.Where(label => label.Text.Length > 0).Select(label => new { Pixel = axis.PositionToPixel(label.Position), Extent = axis.IsX ? label.Size.Width : label.Size.Height })
                .OrderBy(label => label.Pixel).ToList();
            for (var index = 1; index < ordered.Count; index++)
            {
                if (ordered[index].Pixel - ordered[index - 1].Pixel < (ordered[index].Extent + ordered[index - 1].Extent) / 2)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>Gets the side of the plot at which an axis' labels stand.</summary>
        private Docking Side(Axis axis)
        {
            var area = axis.Area;
            var other = axis.IsX ? (axis.IsSecondary ? area.AxisY2 : area.AxisY) : (axis.IsSecondary ? area.AxisX2 : area.AxisX);
            var atMaximum = axis.IsSecondary != other.IsReversed;
            if (axis.IsX)
            {
                return atMaximum ? Docking.Top : Docking.Bottom;
            }

            return atMaximum ? Docking.Right : Docking.Left;
        }

        /// <summary>Gets the pixel position of an axis' line (Y for X axes, X for Y axes).</summary>
        private float AxisLine(Axis axis)
        {
            var area = axis.Area;
            var other = axis.IsX ? (axis.IsSecondary ? area.AxisY2 : area.AxisY) : (axis.IsSecondary ? area.AxisX2 : area.AxisX);
            var crossing = other.Crossing;
            double position;
            if (double.IsNaN(crossing) || (other.IsLogarithmic && crossing <= 0))
            {
                position = axis.IsSecondary ? other.ViewMaximum : other.ViewMinimum;
            }
            else
            {
                position = Math.Max(other.ViewMinimum, Math.Min(other.ViewMaximum, other.ToPosition(crossing)));
            }

            return other.PositionToPixel(position);
        }

        #endregion

        #region Painting

        /// <summary>Draws the chart as last laid out.</summary>
        /// <param name="graphics">The graphics.</param>
        internal void Paint(Graphics graphics)
        {
            using (var brush = new SolidBrush(this.chart.BackColor))
            {
                graphics.FillRectangle(brush, this.bounds);
            }

            if (this.chart.BorderlineDashStyle != ChartDashStyle.NotSet)
            {
                using (var pen = CreatePen(this.chart.BorderlineColor, this.chart.BorderlineWidth, this.chart.BorderlineDashStyle))
                {
                    var half = this.chart.BorderlineWidth / 2F;
                    graphics.DrawRectangle(pen, this.bounds.X + half, this.bounds.Y + half, this.bounds.Width - this.chart.BorderlineWidth - 1, this.bounds.Height - this.chart.BorderlineWidth - 1);
                }
            }

            foreach (var title in this.titles)
            {
                using (var format = Format(ContentAlignment.MiddleCenter))
                {
                    // Titles are always drawn in black and centred. Title.ForeColor and
                    // Title.Alignment are ignored here, whereas the real control uses both.
                    graphics.DrawString(title.Key.Text, title.Key.Font, Brushes.Black, title.Value, format);
                }
            }

            foreach (var area in this.chart.ChartAreas.Where(area => area.Visible))
            {
                this.PaintArea(graphics, area);
            }

            foreach (var legend in this.legends)
            {
                this.PaintLegend(graphics, legend.Key, legend.Value);
            }

            foreach (var annotation in this.chart.Annotations.Where(annotation => annotation.Visible))
            {
                this.PaintAnnotation(graphics, annotation);
            }
        }

        /// <summary>Draws a chart area: strip lines, grids, series, axes, point labels and cursors.</summary>
        private void PaintArea(Graphics graphics, ChartArea area)
        {
            var plot = area.PlotRectangle;
            var clip = graphics.Clip;
            graphics.SetClip(plot);
            foreach (var axis in area.Axes)
            {
                this.PaintStripLines(graphics, axis);
            }

            foreach (var axis in area.Axes.Where(axis => axis.IsShown))
            {
                this.PaintGrid(graphics, axis);
            }

            graphics.SetClip(RectangleF.Inflate(plot, 1, 1));
            var series = this.SeriesOf(area).ToList();
            foreach (var item in series)
            {
                this.PaintSeries(graphics, area, item);
            }

            graphics.Clip = clip;
            foreach (var axis in area.Axes.Where(axis => axis.IsShown))
            {
                this.PaintAxis(graphics, axis);
            }

            graphics.SetClip(area.AreaRectangle);
            foreach (var item in series)
            {
                this.PaintPointLabels(graphics, area, item);
            }

            graphics.Clip = clip;
            this.PaintCursor(graphics, area.CursorX, area.AxisX, plot);
            this.PaintCursor(graphics, area.CursorY, area.AxisY, plot);
        }

        private void PaintStripLines(Graphics graphics, Axis axis)
        {
            var plot = axis.Area.PlotRectangle;
            // Each strip line is filled once, from IntervalOffset over StripWidth, and its
            // Interval, Text and border are ignored. In the real control, a strip line with a
            // positive Interval repeats every Interval along the axis and can carry text and a
            // border.
            foreach (var strip in axis.StripLines.Where(strip => !strip.BackColor.IsEmpty))
            {
                var from = axis.PositionToPixel(strip.IntervalOffset);
                var to = axis.PositionToPixel(strip.IntervalOffset + strip.StripWidth);
                var rectangle = axis.IsX
                    ? RectangleF.FromLTRB(Math.Min(from, to), plot.Top, Math.Max(from, to), plot.Bottom)
                    : RectangleF.FromLTRB(plot.Left, Math.Min(from, to), plot.Right, Math.Max(from, to));
                using (var brush = new SolidBrush(strip.BackColor))
                {
                    graphics.FillRectangle(brush, rectangle);
                }
            }
        }

        private void PaintGrid(Graphics graphics, Axis axis)
        {
            var positions = new List<Tuple<double, Color>>();
            if (axis.MinorGrid.Enabled)
            {
                var minor = double.IsNaN(axis.MinorGrid.Interval) || axis.MinorGrid.Interval <= 0 ? axis.ScaleInterval / 5 : axis.MinorGrid.Interval;
                positions.AddRange(axis.Steps(minor, axis.MinorGrid.IntervalOffset).Select(position => Tuple.Create(position, axis.MinorGrid.LineColor)));
            }

            if (axis.MajorGrid.Enabled)
            {
                positions.AddRange(axis.Steps(axis.MajorGrid.Interval, axis.MajorGrid.IntervalOffset).Select(position => Tuple.Create(position, axis.MajorGrid.LineColor)));
            }

            positions.AddRange(axis.CustomLabels.Where(label => (label.GridTicks & GridTickTypes.Gridline) != 0)
                .Select(label => Tuple.Create((label.FromPosition + label.ToPosition) / 2, axis.MajorGrid.LineColor)));
            var plot = axis.Area.PlotRectangle;
            foreach (var position in positions)
            {
                // Grid lines are one pixel wide and solid. Grid.LineWidth and Grid.LineDashStyle
                // are ignored here, while the real control draws grids with both.
                using (var pen = new Pen(position.Item2))
                {
                    var pixel = axis.PositionToPixel(position.Item1);
                    if (axis.IsX)
                    {
                        graphics.DrawLine(pen, pixel, plot.Top, pixel, plot.Bottom);
                    }
                    else
                    {
                        graphics.DrawLine(pen, plot.Left, pixel, plot.Right, pixel);
                    }
                }
            }
        }

        /// <summary>Draws an axis: its line, tick marks, labels with their marks, and title.</summary>
        private void PaintAxis(Graphics graphics, Axis axis)
        {
            var plot = axis.Area.PlotRectangle;
            var side = this.Side(axis);
            var line = this.AxisLine(axis);
            var outward = side == Docking.Bottom || side == Docking.Right ? 1 : -1;
            // The axis line, its tick marks and its label marks all use one black one-pixel pen.
            // Axis.LineColor, Axis.LineWidth, Axis.LineDashStyle and the tick marks' own colours
            // and widths are ignored, unlike in the real control.
            using (var pen = new Pen(Color.Black))
            {
                if (axis.IsX)
                {
                    graphics.DrawLine(pen, plot.Left, line, plot.Right, line);
                }
                else
                {
                    graphics.DrawLine(pen, line, plot.Top, line, plot.Bottom);
                }

                var ticks = new List<Tuple<double, float>>();
                if (axis.MajorTickMark.Enabled)
                {
                    ticks.AddRange(axis.Steps(axis.MajorTickMark.Interval, axis.MajorTickMark.IntervalOffset).Select(position => Tuple.Create(position, TickLength)));
                }

                if (axis.MinorTickMark.Enabled)
                {
                    var minor = double.IsNaN(axis.MinorTickMark.Interval) || axis.MinorTickMark.Interval <= 0 ? axis.ScaleInterval / 5 : axis.MinorTickMark.Interval;
                    ticks.AddRange(axis.Steps(minor, axis.MinorTickMark.IntervalOffset).Select(position => Tuple.Create(position, TickLength / 2)));
                }

                ticks.AddRange(axis.CustomLabels.Where(label => (label.GridTicks & GridTickTypes.TickMark) != 0)
                    .Select(label => Tuple.Create((label.FromPosition + label.ToPosition) / 2, TickLength)));
                // Minor tick marks follow the major tick mark's style rather than their own. Any
                // style other than None and InsideArea is drawn outside the plot, so AcrossAxis
                // does not cross the axis as it does in the real control.
                var style = axis.MajorTickMark.TickMarkStyle;
                if (style != TickMarkStyle.None)
                {
                    foreach (var tick in ticks)
                    {
                        var pixel = axis.PositionToPixel(tick.Item1);
                        var length = style == TickMarkStyle.InsideArea ? -tick.Item2 * outward : tick.Item2 * outward;
                        if (axis.IsX)
                        {
                            graphics.DrawLine(pen, pixel, line, pixel, line + length);
                        }
                        else
                        {
                            graphics.DrawLine(pen, line, pixel, line + length, pixel);
                        }
                    }
                }

                if (!this.labels.TryGetValue(axis, out var axisLabels))
                {
                    axisLabels = new List<AxisLabel>();
                }

                foreach (var label in axisLabels)
                {
                    using (var brush = new SolidBrush(label.Color))
                    {
                        // All custom labels are drawn in a single row beside the axis. The real
                        // control stacks custom labels in rows by their RowIndex.
                        graphics.DrawString(label.Text, label.Font, brush, label.Bounds.Location);
                    }

                    if (label.Object is CustomLabel custom && custom.LabelMark != LabelMarkStyle.None)
                    {
                        var from = axis.PositionToPixel(custom.FromPosition);
                        var to = axis.PositionToPixel(custom.ToPosition);
                        var edge = axis.IsX ? (outward > 0 ? label.Bounds.Bottom : label.Bounds.Top) : (outward > 0 ? label.Bounds.Right : label.Bounds.Left);
                        var back = edge - 3 * outward;
                        if (axis.IsX)
                        {
                            graphics.DrawLine(pen, from, back, from, edge);
                            graphics.DrawLine(pen, to, back, to, edge);
                            if (custom.LabelMark == LabelMarkStyle.LineSideMark)
                            {
                                graphics.DrawLine(pen, from, edge, to, edge);
                            }
                        }
                        else
                        {
                            graphics.DrawLine(pen, back, from, edge, from);
                            graphics.DrawLine(pen, back, to, edge, to);
                            if (custom.LabelMark == LabelMarkStyle.LineSideMark)
                            {
                                graphics.DrawLine(pen, edge, from, edge, to);
                            }
                        }
                    }
                }
            }

            this.PaintAxisTitle(graphics, axis, side);
        }

        private void PaintAxisTitle(Graphics graphics, Axis axis, Docking side)
        {
            if (string.IsNullOrEmpty(axis.Title))
            {
                return;
            }

            var plot = axis.Area.PlotRectangle;
            var area = axis.Area.AreaRectangle;
            var size = graphics.MeasureString(axis.Title, axis.TitleFont);
            using (var format = new StringFormat { Alignment = axis.TitleAlignment, LineAlignment = StringAlignment.Center })
            {
                if (axis.IsX)
                {
                    var y = side == Docking.Bottom ? Math.Max(plot.Bottom, area.Bottom - size.Height - 1) : Math.Min(plot.Top - size.Height, area.Top + 1);
                    // The axis title is always drawn in black, whereas the real control uses
                    // Axis.TitleForeColor.
                    graphics.DrawString(axis.Title, axis.TitleFont, Brushes.Black, new RectangleF(plot.Left, y, plot.Width, size.Height), format);
                    return;
                }

                if (axis.TextOrientation == TextOrientation.Horizontal)
                {
                    var x = side == Docking.Left ? area.Left + 1 : area.Right - size.Width - 1;
                    var y = axis.TitleAlignment == StringAlignment.Near ? plot.Bottom - size.Height : axis.TitleAlignment == StringAlignment.Far ? plot.Top : plot.Top + (plot.Height - size.Height) / 2;
                    graphics.DrawString(axis.Title, axis.TitleFont, Brushes.Black, x, y);
                    return;
                }

                var state = graphics.Save();
                var centerX = side == Docking.Left ? area.Left + 1 + size.Height / 2 : area.Right - 1 - size.Height / 2;
                graphics.TranslateTransform(centerX, plot.Top + plot.Height / 2);
                graphics.RotateTransform(270);
                graphics.DrawString(axis.Title, axis.TitleFont, Brushes.Black, new RectangleF(-plot.Height / 2, -size.Height / 2, plot.Height, size.Height), format);
                graphics.Restore(state);
            }
        }

        private void PaintCursor(Graphics graphics, Cursor cursor, Axis axis, RectangleF plot)
        {
            if (double.IsNaN(cursor.Position))
            {
                return;
            }

            var pixel = axis.PositionToPixel(axis.ToPosition(cursor.Position));
            // The cursor line is one pixel wide and solid. Cursor.LineWidth and
            // Cursor.LineDashStyle are ignored here, while the real control applies them.
            using (var pen = new Pen(cursor.LineColor))
            {
                if (axis.IsX && pixel >= plot.Left && pixel <= plot.Right)
                {
                    graphics.DrawLine(pen, pixel, plot.Top, pixel, plot.Bottom);
                }
                else if (!axis.IsX && pixel >= plot.Top && pixel <= plot.Bottom)
                {
                    graphics.DrawLine(pen, plot.Left, pixel, plot.Right, pixel);
                }
            }
        }

        /// <summary>Draws a series in its chart type, then its markers.</summary>
        private void PaintSeries(Graphics graphics, ChartArea area, Series series)
        {
            var pixels = this.Pixels(area, series);
            // Only these chart types draw a shape; every other type, such as Bar, Pie or the
            // stacked types, shows only its markers. Column series in one area are drawn on top of
            // each other, while the real control places them side by side within each interval.
            switch (series.ChartType)
            {
                case SeriesChartType.Line:
                case SeriesChartType.FastLine:
                case SeriesChartType.Spline:
                    PaintLines(graphics, series, pixels);
                    break;
                case SeriesChartType.Area:
                case SeriesChartType.Range:
                    this.PaintFilled(graphics, area, series, pixels);
                    break;
                case SeriesChartType.Column:
                case SeriesChartType.RangeColumn:
                    foreach (var column in this.Columns(area, series, pixels))
                    {
                        PaintShape(graphics, series.Points[column.Key], column.Value, path => path.AddRectangle(column.Value));
                    }

                    break;
            }

            for (var index = 0; index < series.Points.Count; index += series.MarkerStep)
            {
                var point = series.Points[index];
                var style = point.MarkerStyle == MarkerStyle.None && series.ChartType == SeriesChartType.Point && string.IsNullOrEmpty(point.MarkerImage) ? MarkerStyle.Circle : point.MarkerStyle;
                if (pixels[index] is PointF pixel && (style != MarkerStyle.None || !string.IsNullOrEmpty(point.MarkerImage)))
                {
                    this.PaintMarker(graphics, point, series, style, pixel);
                }
            }
        }

        /// <summary>Draws the lines between neighbouring points; a point with no dash style gets no line to it.</summary>
        private static void PaintLines(Graphics graphics, Series series, PointF?[] pixels)
        {
            var run = new List<PointF>();
            DataPoint style = null;

            void Flush()
            {
                if (run.Count > 1)
                {
                    using (var pen = CreatePen(style.Color.IsEmpty ? series.DrawColor : style.Color, style.BorderWidth, style.BorderDashStyle))
                    {
                        if (series.ChartType == SeriesChartType.Spline && run.Count > 2)
                        {
                            graphics.DrawCurve(pen, run.ToArray(), 0.5F);
                        }
                        else
                        {
                            graphics.DrawLines(pen, run.ToArray());
                        }
                    }
                }

                run.Clear();
            }

            for (var index = 0; index < pixels.Length; index++)
            {
                var point = series.Points[index];
                if (!(pixels[index] is PointF pixel))
                {
                    Flush();
                    continue;
                }

                var drawn = run.Count > 0 && point.BorderDashStyle != ChartDashStyle.NotSet && point.BorderWidth > 0;
                if (drawn && style != null && !SameLine(style, point))
                {
                    var last = run[run.Count - 1];
                    Flush();
                    run.Add(last);
                }
                else if (!drawn)
                {
                    Flush();
                }

                if (drawn || run.Count == 0)
                {
                    style = point;
                }

                run.Add(pixel);
            }

            Flush();
        }

        private static bool SameLine(DataPoint first, DataPoint second)
        {
            return first.Color == second.Color && first.BorderWidth == second.BorderWidth && first.BorderDashStyle == second.BorderDashStyle;
        }

        /// <summary>Draws an area (to zero) or a range (between the first two Y values) series.</summary>
        private void PaintFilled(Graphics graphics, ChartArea area, Series series, PointF?[] pixels)
        {
            var upper = new List<PointF>();
            var lower = new List<PointF>();
            var baseline = this.Baseline(area.AxisY);
            DataPoint first = null;

            void Flush()
            {
                if (upper.Count > 1)
                {
                    var outline = upper.Concat(Enumerable.Reverse(lower)).ToArray();
                    var box = Bounds(outline);
                    PaintShape(graphics, first, box, path => path.AddPolygon(outline));
                }

                upper.Clear();
                lower.Clear();
                first = null;
            }

            for (var index = 0; index < pixels.Length; index++)
            {
                if (!(pixels[index] is PointF pixel))
                {
                    Flush();
                    continue;
                }

                var point = series.Points[index];
                first = first ?? point;
                upper.Add(pixel);
                if (series.ChartType == SeriesChartType.Range && point.YValues.Length > 1)
                {
                    lower.Add(new PointF(pixel.X, area.AxisY.PositionToPixel(area.AxisY.ToPosition(point.YValues[1]))));
                }
                else
                {
                    lower.Add(new PointF(pixel.X, baseline));
                }
            }

            Flush();
        }

        /// <summary>Gets the rectangles of a column series' points by index.</summary>
        private Dictionary<int, RectangleF> Columns(ChartArea area, Series series, PointF?[] pixels)
        {
            var xs = pixels.Where(pixel => pixel.HasValue).Select(pixel => pixel.Value.X).Distinct().OrderBy(x => x).ToList();
            var gap = xs.Count > 1 ? xs.Zip(xs.Skip(1), (a, b) => b - a).Min() : area.PlotRectangle.Width / 2;
            var width = Math.Max(1, gap * 0.8F);
            var result = new Dictionary<int, RectangleF>();
            for (var index = 0; index < pixels.Length; index++)
            {
                if (!(pixels[index] is PointF pixel))
                {
                    continue;
                }

                var point = series.Points[index];
                var other = series.ChartType == SeriesChartType.RangeColumn && point.YValues.Length > 1
                    ? area.AxisY.PositionToPixel(area.AxisY.ToPosition(point.YValues[1]))
                    : this.Baseline(area.AxisY);
                result[index] = RectangleF.FromLTRB(pixel.X - width / 2, Math.Min(pixel.Y, other), pixel.X + width / 2, Math.Max(pixel.Y, other));
            }

            return result;
        }

        /// <summary>Fills a shape in a point's colour (gradient or hatch if it has one) and draws its border.</summary>
        private static void PaintShape(Graphics graphics, DataPoint point, RectangleF box, Action<GraphicsPath> shape)
        {
            var color = point.Color.IsEmpty ? point.Series.DrawColor : point.Color;
            using (var path = new GraphicsPath())
            using (var brush = CreateFill(point, color, box))
            {
                shape(path);
                graphics.FillPath(brush, path);
                if (!point.BorderColor.IsEmpty && point.BorderWidth > 0 && point.BorderDashStyle != ChartDashStyle.NotSet)
                {
                    using (var pen = CreatePen(point.BorderColor, point.BorderWidth, point.BorderDashStyle))
                    {
                        graphics.DrawPath(pen, path);
                    }
                }
            }
        }

        private void PaintMarker(Graphics graphics, DataPoint point, Series series, MarkerStyle style, PointF pixel)
        {
            var image = this.chart.FindImage(point.MarkerImage);
            if (image != null)
            {
                graphics.DrawImage(image, pixel.X - image.Width / 2F, pixel.Y - image.Height / 2F, image.Width, image.Height);
                return;
            }

            var color = !point.MarkerColor.IsEmpty ? point.MarkerColor : point.Color.IsEmpty ? series.DrawColor : point.Color;
            var half = point.MarkerSize / 2F;
            var box = new RectangleF(pixel.X - half, pixel.Y - half, point.MarkerSize, point.MarkerSize);
            using (var path = new GraphicsPath())
            {
                // Only Square, Circle, Diamond, Triangle and Cross get a shape. The star styles
                // leave the path empty, so nothing is drawn for them, whereas the real control
                // draws Star4, Star5, Star6 and Star10 markers.
                switch (style)
                {
                    case MarkerStyle.Square:
                        path.AddRectangle(box);
                        break;
                    case MarkerStyle.Circle:
                        path.AddEllipse(box);
                        break;
                    case MarkerStyle.Diamond:
                        path.AddPolygon(new[] { new PointF(pixel.X, box.Top), new PointF(box.Right, pixel.Y), new PointF(pixel.X, box.Bottom), new PointF(box.Left, pixel.Y) });
                        break;
                    case MarkerStyle.Triangle:
                        path.AddPolygon(new[] { new PointF(pixel.X, box.Top), new PointF(box.Right, box.Bottom), new PointF(box.Left, box.Bottom) });
                        break;
                    case MarkerStyle.Cross:
                        var arm = Math.Max(1, point.MarkerSize / 8F);
                        path.AddPolygon(new[]
                        {
                            new PointF(box.Left, box.Top + arm), new PointF(box.Left + arm, box.Top), new PointF(pixel.X, pixel.Y - arm),
                            new PointF(box.Right - arm, box.Top), new PointF(box.Right, box.Top + arm), new PointF(pixel.X + arm, pixel.Y),
                            new PointF(box.Right, box.Bottom - arm), new PointF(box.Right - arm, box.Bottom), new PointF(pixel.X, pixel.Y + arm),
                            new PointF(box.Left + arm, box.Bottom), new PointF(box.Left, box.Bottom - arm), new PointF(pixel.X - arm, pixel.Y),
                        });
                        break;
                }

                using (var brush = new SolidBrush(color))
                {
                    graphics.FillPath(brush, path);
                }

                if (!point.MarkerBorderColor.IsEmpty && point.MarkerBorderWidth > 0)
                {
                    using (var pen = new Pen(point.MarkerBorderColor, point.MarkerBorderWidth))
                    {
                        graphics.DrawPath(pen, path);
                    }
                }
            }
        }

        private void PaintPointLabels(Graphics graphics, ChartArea area, Series series)
        {
            var pixels = this.Pixels(area, series);
            for (var index = 0; index < pixels.Length; index++)
            {
                var point = series.Points[index];
                if (!(pixels[index] is PointF pixel) || string.IsNullOrEmpty(point.Label))
                {
                    continue;
                }

                // Apart from turning a written \n into a line break, the label text is shown as it
                // is. The real control replaces keywords such as #VALY, #VALX or #SERIESNAME in
                // point labels with their values, and it also draws labels for
                // IsValueShownAsLabel, which is ignored here.
                var text = point.Label.Replace("\\n", "\n");
                var size = graphics.MeasureString(text, point.Font);
                var top = pixel.Y - point.MarkerSize / 2F - 2 - size.Height;
                using (var brush = new SolidBrush(point.LabelForeColor))
                {
                    graphics.DrawString(text, point.Font, brush, new RectangleF(pixel.X - size.Width / 2, top, size.Width + 1, size.Height), Format(ContentAlignment.TopCenter));
                }
            }
        }

        private void PaintLegend(Graphics graphics, Legend legend, RectangleF place)
        {
            var vertical = legend.Docking == Docking.Right;
            float x = place.X + 3, y = place.Y + 2;
            foreach (var series in this.LegendItems(legend))
            {
                var size = this.MeasureLegendItem(graphics, legend, series);
                if (!vertical && x + size.Width > place.Right && x > place.X + 3)
                {
                    x = place.X + 3;
                    y += size.Height;
                }

                var cellX = x;
                foreach (var column in Columns(legend))
                {
                    if (column.ColumnType == LegendCellColumnType.SeriesSymbol)
                    {
                        this.PaintLegendSymbol(graphics, series, new RectangleF(cellX, y + 2, 24, size.Height - 4));
                        cellX += 28;
                    }
                    else
                    {
                        var text = LegendText(column, series);
                        // Legend texts are always drawn in black in Chart.ElementFont. The real
                        // control uses Legend.ForeColor and Legend.Font, and this stub also draws
                        // no legend background or border.
                        graphics.DrawString(text, Chart.ElementFont, Brushes.Black, cellX, y + (size.Height - graphics.MeasureString(text, Chart.ElementFont).Height) / 2);
                        cellX += graphics.MeasureString(text, Chart.ElementFont).Width + 2;
                    }
                }

                if (vertical)
                {
                    y += size.Height;
                }
                else
                {
                    x += size.Width;
                }
            }
        }

        private void PaintLegendSymbol(Graphics graphics, Series series, RectangleF box)
        {
            var middle = box.Y + box.Height / 2;
            switch (series.ChartType)
            {
                case SeriesChartType.Line:
                case SeriesChartType.FastLine:
                case SeriesChartType.Spline:
                case SeriesChartType.Point:
                    if (series.ChartType != SeriesChartType.Point && series.BorderDashStyle != ChartDashStyle.NotSet)
                    {
                        using (var pen = CreatePen(series.DrawColor, Math.Min(3, series.BorderWidth), series.BorderDashStyle))
                        {
                            graphics.DrawLine(pen, box.Left, middle, box.Right, middle);
                        }
                    }

                    var style = series.MarkerStyle == MarkerStyle.None && series.ChartType == SeriesChartType.Point ? MarkerStyle.Circle : series.MarkerStyle;
                    if (style != MarkerStyle.None || !string.IsNullOrEmpty(series.MarkerImage))
                    {
                        var sample = new DataPoint { Parent = series.Points };
                        this.PaintMarker(graphics, sample, series, style, new PointF(box.X + box.Width / 2, middle));
                    }

                    break;
                default:
                    using (var brush = CreateFill(series, series.DrawColor, box))
                    {
                        graphics.FillRectangle(brush, box);
                    }

                    break;
            }
        }

        /// <summary>Places an annotation (at its data point, at axis values or in percent of the chart) and draws it.</summary>
        private void PaintAnnotation(Graphics graphics, Annotation annotation)
        {
            var relative = new RectangleF(this.bounds.X, this.bounds.Y, this.bounds.Width, this.bounds.Height);
            PointF? anchor = null;
            var anchorPoint = annotation.AnchorDataPoint;
            if (anchorPoint?.Series != null)
            {
                var series = anchorPoint.Series;
                var area = this.AreaOf(series);
                var index = series.Points.IndexOf(anchorPoint);
                if (area == null || !(this.Pixels(area, series)[index] is PointF pixel))
                {
                    return;
                }

                anchor = pixel;
            }

            float Left(double value) => annotation.AxisX != null ? annotation.AxisX.PositionToPixel(annotation.AxisX.ToPosition(value)) : relative.X + (float)value * relative.Width / 100F;
            float Top(double value) => annotation.AxisY != null ? annotation.AxisY.PositionToPixel(annotation.AxisY.ToPosition(value)) : relative.Y + (float)value * relative.Height / 100F;

            var content = annotation.MeasureContent(graphics);
            var sizeInAxes = !annotation.IsSizeAlwaysRelative;
            var hasX = !double.IsNaN(annotation.X) || anchor == null;
            var hasY = !double.IsNaN(annotation.Y) || anchor == null;
            var x = hasX ? Left(double.IsNaN(annotation.X) ? 0 : annotation.X) : anchor.Value.X;
            var y = hasY ? Top(double.IsNaN(annotation.Y) ? 0 : annotation.Y) : anchor.Value.Y;
            float width, height;
            if (double.IsNaN(annotation.Width))
            {
                width = content.Width;
            }
            else
            {
                width = sizeInAxes && annotation.AxisX != null && hasX ? Left(annotation.X + annotation.Width) - x : (float)annotation.Width * relative.Width / 100F;
            }

            if (double.IsNaN(annotation.Height))
            {
                height = content.Height;
            }
            else
            {
                height = sizeInAxes && annotation.AxisY != null && hasY ? Top(annotation.Y + annotation.Height) - y : (float)annotation.Height * relative.Height / 100F;
            }

            if (annotation is LineAnnotation line)
            {
                line.DrawLine(graphics, new PointF(x, y), new PointF(x + width, y + height));
                return;
            }

            if (anchor != null && !hasX)
            {
                var value = (int)annotation.AnchorAlignment;
                x -= (value & 0x111) != 0 ? 0 : (value & 0x222) != 0 ? width / 2 : width;
            }

            if (anchor != null && !hasY)
            {
                var value = (int)annotation.AnchorAlignment;
                y -= value < 0x10 ? 0 : value < 0x100 ? height / 2 : height;
            }

            var box = RectangleF.FromLTRB(Math.Min(x, x + width), Math.Min(y, y + height), Math.Max(x, x + width), Math.Max(y, y + height));
            annotation.Draw(graphics, box);
        }

        #endregion

        #region Hit testing

        /// <summary>Finds the element of the requested kind under a pixel, as last laid out.</summary>
        /// <param name="x">The X pixel position.</param>
        /// <param name="y">The Y pixel position.</param>
        /// <param name="requested">The kind of element.</param>
        /// <returns>The result (of type Nothing when none lies there).</returns>
        internal HitTestResult HitTest(int x, int y, ChartElementType requested)
        {
            var point = new PointF(x, y);
            // Only the AxisLabels and DataPoint kinds can be found; any other requested kind gives
            // Nothing. The real control also reports legend items, titles, grid lines, the
            // plotting area and other elements.
            if (requested == ChartElementType.AxisLabels)
            {
                foreach (var label in this.labels.Values.SelectMany(list => list))
                {
                    if (label.HitBounds.Contains(point))
                    {
                        return new HitTestResult { ChartElementType = ChartElementType.AxisLabels, Object = label.Object };
                    }
                }
            }
            else if (requested == ChartElementType.DataPoint)
            {
                var hit = this.HitMarker(point) ?? this.HitPoint(point) ?? this.HitShape(point);
                if (hit != null)
                {
                    return new HitTestResult { ChartElementType = ChartElementType.DataPoint, Object = hit.Item1.Points[hit.Item2], Series = hit.Item1, PointIndex = hit.Item2 };
                }
            }

            return new HitTestResult { ChartElementType = ChartElementType.Nothing };
        }

        /// <summary>Finds the closest drawn marker under a pixel (later series first).</summary>
        private Tuple<Series, int> HitMarker(PointF point)
        {
            Tuple<Series, int> best = null;
            var bestDistance = float.MaxValue;
            foreach (var series in this.DrawnSeries().Reverse())
            {
                var pixels = this.Pixels(this.AreaOf(series), series);
                for (var index = 0; index < pixels.Length; index += series.MarkerStep)
                {
                    var data = series.Points[index];
                    var marked = data.MarkerStyle != MarkerStyle.None || series.ChartType == SeriesChartType.Point || !string.IsNullOrEmpty(data.MarkerImage);
                    if (!marked || !(pixels[index] is PointF pixel))
                    {
                        continue;
                    }

                    var image = this.chart.FindImage(data.MarkerImage);
                    var half = (image != null ? Math.Max(image.Width, image.Height) : data.MarkerSize) / 2F + 2;
                    var distance = Distance(point, pixel);
                    if (Math.Abs(point.X - pixel.X) <= half && Math.Abs(point.Y - pixel.Y) <= half && distance < bestDistance)
                    {
                        best = Tuple.Create(series, index);
                        bestDistance = distance;
                    }
                }

                if (best != null)
                {
                    return best;
                }
            }

            return null;
        }

        /// <summary>Finds the closest point of a line series near a pixel: at the point itself, or along the line to it.</summary>
        private Tuple<Series, int> HitPoint(PointF point)
        {
            foreach (var series in this.DrawnSeries().Reverse().Where(series => series.ChartType <= SeriesChartType.Spline))
            {
                var pixels = this.Pixels(this.AreaOf(series), series);
                var tolerance = Math.Max(4, series.BorderWidth / 2F + 3);
                var best = -1;
                var bestDistance = float.MaxValue;
                for (var index = 0; index < pixels.Length; index++)
                {
                    if (!(pixels[index] is PointF pixel))
                    {
                        continue;
                    }

                    var distance = Distance(point, pixel);
                    if (index > 0 && pixels[index - 1] is PointF previous && series.ChartType != SeriesChartType.Point && SegmentDistance(point, previous, pixel) <= tolerance)
                    {
                        var nearer = Distance(point, previous) < distance ? index - 1 : index;
                        distance = Math.Min(distance, tolerance);
                        if (distance < bestDistance)
                        {
                            best = nearer;
                            bestDistance = distance;
                        }
                    }
                    else if (distance <= tolerance && distance < bestDistance)
                    {
                        best = index;
                        bestDistance = distance;
                    }
                }

                if (best >= 0)
                {
                    return Tuple.Create(series, best);
                }
            }

            return null;
        }

        /// <summary>Finds the point of an area, range or column series whose shape lies under a pixel.</summary>
        private Tuple<Series, int> HitShape(PointF point)
        {
            foreach (var series in this.DrawnSeries().Reverse().Where(series => series.ChartType > SeriesChartType.Spline))
            {
                var area = this.AreaOf(series);
                var pixels = this.Pixels(area, series);
                if (series.ChartType == SeriesChartType.Column || series.ChartType == SeriesChartType.RangeColumn)
                {
                    var column = this.Columns(area, series, pixels).FirstOrDefault(pair => pair.Value.Contains(point));
                    if (!column.Value.IsEmpty)
                    {
                        return Tuple.Create(series, column.Key);
                    }

                    continue;
                }

                for (var index = 1; index < pixels.Length; index++)
                {
                    if (!(pixels[index - 1] is PointF left) || !(pixels[index] is PointF right) || point.X < Math.Min(left.X, right.X) || point.X > Math.Max(left.X, right.X))
                    {
                        continue;
                    }

                    var fraction = right.X == left.X ? 0 : (point.X - left.X) / (right.X - left.X);
                    var top = left.Y + (right.Y - left.Y) * fraction;
                    var bottom = this.Baseline(area.AxisY);
                    if (series.ChartType == SeriesChartType.Range)
                    {
                        var lowLeft = this.LowerPixel(area, series.Points[index - 1], bottom);
                        var lowRight = this.LowerPixel(area, series.Points[index], bottom);
                        bottom = lowLeft + (lowRight - lowLeft) * fraction;
                    }

                    if (point.Y >= Math.Min(top, bottom) && point.Y <= Math.Max(top, bottom))
                    {
                        return Tuple.Create(series, fraction < 0.5 ? index - 1 : index);
                    }
                }
            }

            return null;
        }

        private float LowerPixel(ChartArea area, DataPoint point, float baseline)
        {
            return point.YValues.Length > 1 ? area.AxisY.PositionToPixel(area.AxisY.ToPosition(point.YValues[1])) : baseline;
        }

        private static float Distance(PointF a, PointF b)
        {
            return (float)Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
        }

        private static float SegmentDistance(PointF point, PointF start, PointF end)
        {
            var dx = end.X - start.X;
            var dy = end.Y - start.Y;
            var length = dx * dx + dy * dy;
            var t = length == 0 ? 0 : Math.Max(0, Math.Min(1, ((point.X - start.X) * dx + (point.Y - start.Y) * dy) / length));
            return Distance(point, new PointF(start.X + t * dx, start.Y + t * dy));
        }

        #endregion

        #region Helpers

        private static Pen CreatePen(Color color, int width, ChartDashStyle dashStyle)
        {
            // Only ChartDashStyle.Dash gives a dashed line; Dot, DashDot and DashDotDot are drawn
            // solid here, while the real control draws each with its own pattern.
            return new Pen(color, Math.Max(1, width)) { DashStyle = dashStyle == ChartDashStyle.Dash ? DashStyle.Dash : DashStyle.Solid };
        }

        private static Brush CreateFill(DataPointCustomProperties properties, Color color, RectangleF box)
        {
            // Only the Percent50 hatch and the LeftRight gradient are supported; every other hatch
            // or gradient style fills solid in the primary colour. The real control supports all
            // of its hatch and gradient styles.
            if (properties.BackHatchStyle == ChartHatchStyle.Percent50)
            {
                return new HatchBrush(HatchStyle.Percent50, color, properties.BackSecondaryColor.IsEmpty ? Color.Transparent : properties.BackSecondaryColor);
            }

            if (properties.BackGradientStyle == GradientStyle.LeftRight && box.Width > 0 && box.Height > 0)
            {
                return new LinearGradientBrush(box, color, properties.BackSecondaryColor.IsEmpty ? Color.White : properties.BackSecondaryColor, LinearGradientMode.Horizontal);
            }

            return new SolidBrush(color);
        }

        private static RectangleF Bounds(PointF[] points)
        {
            return RectangleF.FromLTRB(points.Min(p => p.X), points.Min(p => p.Y), points.Max(p => p.X) + 1, points.Max(p => p.Y) + 1);
        }

        private static IEnumerable<LegendCellColumn> Columns(Legend legend)
        {
            return legend.CellColumns.Count > 0
                ? (IEnumerable<LegendCellColumn>)legend.CellColumns
                : new[] { new LegendCellColumn(string.Empty, LegendCellColumnType.SeriesSymbol, string.Empty), new LegendCellColumn(string.Empty, LegendCellColumnType.Text, "#LEGENDTEXT") };
        }

        private static string LegendText(LegendCellColumn column, Series series)
        {
            var legendText = string.IsNullOrEmpty(series.LegendText) ? series.Name : series.LegendText;
            return column.Text.Replace("#LEGENDTEXT", legendText).Replace("#SER", series.Name);
        }

        /// <summary>Gets the pixel position of zero on a Y axis, kept inside its view.</summary>
        private float Baseline(Axis axis)
        {
            var position = axis.IsLogarithmic ? axis.ViewMinimum : Math.Max(axis.ViewMinimum, Math.Min(axis.ViewMaximum, 0));
            return axis.PositionToPixel(position);
        }

        /// <summary>Gets the pixel positions of a series' points (null for empty points and values a logarithmic axis cannot show).</summary>
        private PointF?[] Pixels(ChartArea area, Series series)
        {
            var result = new PointF?[series.Points.Count];
            var indexed = series.IsIndexed;
            for (var index = 0; index < result.Length; index++)
            {
                var point = series.Points[index];
                var x = indexed ? index + 1 : point.XValue;
                var y = point.YValues.Length > 0 ? point.YValues[0] : 0;
                if (point.IsEmpty || (area.AxisX.IsLogarithmic && x <= 0) || (area.AxisY.IsLogarithmic && y <= 0) || double.IsNaN(x) || double.IsNaN(y))
                {
                    continue;
                }

                result[index] = new PointF(area.AxisX.PositionToPixel(area.AxisX.ToPosition(x)), area.AxisY.PositionToPixel(area.AxisY.ToPosition(y)));
            }

            return result;
        }

        /// <summary>Gets the chart area that shows a series: the one it names, else the first.</summary>
        private ChartArea AreaOf(Series series)
        {
            var areas = this.chart.ChartAreas;
            return areas.FindByName(series.ChartArea) ?? (string.IsNullOrEmpty(series.ChartArea) || areas.Count == 1 ? areas.FirstOrDefault() : null);
        }

        private IEnumerable<Series> SeriesOf(ChartArea area)
        {
            return this.chart.Series.Where(series => series.Enabled && this.AreaOf(series) == area);
        }

        private IEnumerable<Series> DrawnSeries()
        {
            return this.chart.Series.Where(series => series.Enabled && this.AreaOf(series)?.Visible == true);
        }

        /// <summary>Gets the series that a legend lists.</summary>
        private List<Series> LegendItems(Legend legend)
        {
            var first = this.chart.Legends.FirstOrDefault();
            return this.chart.Series
                .Where(series => series.Enabled && series.IsVisibleInLegend)
                .Where(series => series.Legend == legend.Name || (legend == first && this.chart.Legends.FindByName(series.Legend) == null))
                .ToList();
        }

        private SizeF MeasureLegendItem(Graphics graphics, Legend legend, Series series)
        {
            float width = 0, height = 0;
            foreach (var column in Columns(legend))
            {
                var size = column.ColumnType == LegendCellColumnType.SeriesSymbol ? new SizeF(28, 0) : graphics.MeasureString(LegendText(column, series), Chart.ElementFont);
                width += size.Width + 2;
                height = Math.Max(height, size.Height + 2);
            }

            return new SizeF(width + 6, Math.Max(height, 14));
        }

        #endregion

        /// <summary>An axis label as laid out.</summary>
        private sealed class AxisLabel
        {
            public string Text { get; set; }

            public double Position { get; set; }

            public double From { get; set; }

            public double To { get; set; }

            public object Object { get; set; }

            public Color Color { get; set; }

            public Font Font { get; set; }

            public SizeF Size { get; set; }

            public RectangleF Bounds { get; set; }

            public RectangleF HitBounds { get; set; }
        }
    }
}
