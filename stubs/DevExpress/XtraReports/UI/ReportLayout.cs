// Part of the XtraReports stand-in (DevExpress 13.2, not served): lays a report out into pages. The report's
// BeforePrint runs first; then its bands are printed in order (report header, group headers, the detail band once
// per data row with the detail report bands of the row, group footers, report footer), each band after its data
// bindings took their values and its BeforePrint handlers ran. Labels and table cells grow to their text; controls
// below a grown control move down; subreports print their own bands inside the band. The bands are then placed on
// pages between the page header and page footer, inside the margins.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    /// <summary>The laid-out pages of a report.</summary>
    internal sealed class ReportDocument
    {
        public Size PageSize { get; set; }

        public List<List<PrintItem>> Pages { get; } = new List<List<PrintItem>>();

        public DevExpress.XtraPrinting.Drawing.Watermark Watermark { get; set; }
    }

    /// <summary>Lays a report out.</summary>
    internal sealed class ReportLayout : IDisposable
    {
        private readonly Bitmap measureBitmap = new Bitmap(1, 1);
        private readonly Graphics measure;

        private ReportLayout()
        {
            this.measure = Graphics.FromImage(this.measureBitmap);
            PrintItem.Prepare(this.measure);
        }

        /// <summary>Lays <paramref name="report"/> out into pages.</summary>
        public static ReportDocument Build(XtraReport report)
        {
            using (var layout = new ReportLayout())
            {
                return layout.BuildDocument(report);
            }
        }

        public void Dispose()
        {
            this.measure.Dispose();
            this.measureBitmap.Dispose();
        }

        private static IEnumerable<object> GetRows(object source, string member, object masterRow)
        {
            object data = source ?? masterRow;
            if (data is IListSource listSource && !(data is IList))
            {
                data = listSource.GetList();
            }

            if (!string.IsNullOrEmpty(member))
            {
                data = FieldAccess.GetValue(data is IList list && list.Count > 0 ? list[0] : data, member);
            }
            else if (source == null)
            {
                return new[] { masterRow };
            }

            return data is IEnumerable enumerable && !(data is string) ? enumerable.Cast<object>().ToList() : new List<object> { data };
        }

        private ReportDocument BuildDocument(XtraReport report)
        {
            var document = new ReportDocument { PageSize = new Size(report.PageWidth, report.PageHeight), Watermark = report.Watermark };
            var body = new List<Block>();
            if (report.RaiseBeforePrint() && report.Visible)
            {
                body.AddRange(this.PrintContainer(report, new DataContext(report.DataSource, report.DataMember, null), false));
            }

            var margins = report.Margins;
            var bands = report.Bands.ToList();
            Block Single<T>() where T : Band => bands.OfType<T>().Select(b => this.PrintBand(b, new DataContext(report.DataSource, report.DataMember, null))).FirstOrDefault(b => b != null);
            var topMargin = Single<TopMarginBand>();
            var bottomMargin = Single<BottomMarginBand>();
            var pageHeader = bands.OfType<PageHeaderBand>().FirstOrDefault();
            var pageFooter = bands.OfType<PageFooterBand>().FirstOrDefault();
            var header = pageHeader == null ? null : this.PrintBand(pageHeader, new DataContext(report.DataSource, report.DataMember, null));
            var footer = pageFooter == null ? null : this.PrintBand(pageFooter, new DataContext(report.DataSource, report.DataMember, null));
            bool reportHeaderFirst = bands.OfType<ReportHeaderBand>().Any(b => b.Visible);
            float bottom = report.PageHeight - margins.Bottom - (footer?.Height ?? 0);

            List<PrintItem> page = null;
            float y = 0;
            bool empty = true;
            void NewPage()
            {
                page = new List<PrintItem>();
                document.Pages.Add(page);
                int number = document.Pages.Count;
                // Of the PrintOn settings, only the page header's NotWithReportHeader cases are
                // honoured, and only on the first page; the page footer is placed on every page
                // whatever its PrintOn, unlike XtraReports.
                bool skipHeader = number == 1 && reportHeaderFirst && pageHeader != null && (pageHeader.PrintOn == PrintOnPages.NotWithReportHeader || pageHeader.PrintOn == PrintOnPages.NotWithReportHeaderAndReportFooter);
                topMargin?.PlaceAt(page, margins.Left, 0);
                y = margins.Top;
                if (header != null && !skipHeader)
                {
                    header.PlaceAt(page, margins.Left, y);
                    y += header.Height;
                }

                footer?.PlaceAt(page, margins.Left, bottom);
                bottomMargin?.PlaceAt(page, margins.Left, report.PageHeight - margins.Bottom);
                empty = true;
            }

            NewPage();
            foreach (var block in body)
            {
                // A block goes on the next page after a page break before it, or when what comes before its first page break doesn't fit.
                float height = Math.Min(block.Height, block.Breaks.Where(b => b > 0).DefaultIfEmpty(block.Height).Min());
                if (!empty && (block.Breaks.Any(b => b <= 0) || y + height > bottom))
                {
                    NewPage();
                }

                // A block with a page break inside (also one of a sub report), or taller than the rest of the page
                // (a long sub report), goes on over the next pages; a page gets nothing but what is printed on it.
                var part = block;
                while (part.CutAt(bottom - y) is Block rest)
                {
                    part.PlaceAt(page, margins.Left, y);
                    empty &= part.Items.Count == 0;
                    if (!empty)
                    {
                        NewPage();
                    }

                    part = rest;
                }

                part.PlaceAt(page, margins.Left, y);
                y += part.Height;
                empty &= part.Items.Count == 0;
            }

            if (empty && document.Pages.Count > 1)
            {
                document.Pages.RemoveAt(document.Pages.Count - 1);
            }

            return document;
        }

        /// <summary>The bands of a report or detail report band, in print order, for each of its rows.</summary>
        private IEnumerable<Block> PrintContainer(Band container, DataContext context, bool nested)
        {
            var bands = container.Bands.ToList();
            foreach (var band in bands.OfType<ReportHeaderBand>())
            {
                yield return this.PrintBand(band, context);
            }

            if (nested)
            {
                foreach (var band in bands.OfType<PageHeaderBand>())
                {
                    yield return this.PrintBand(band, context);
                }
            }

            // Group headers print once before all rows and group footers once after them, whatever
            // their group fields, and the rows are not sorted by those fields; XtraReports sorts
            // by them and prints a header and footer for each group of equal values.
            foreach (var band in bands.OfType<GroupHeaderBand>().OrderByDescending(b => b.Level))
            {
                yield return this.PrintBand(band, context);
            }

            int index = 0;
            foreach (var row in GetRows(context.Source, context.Member, context.MasterRow))
            {
                var rowContext = context.ForRow(row, index++);
                foreach (var band in bands.OfType<DetailBand>())
                {
                    yield return this.PrintBand(band, rowContext);
                }

                foreach (var detailReport in bands.OfType<DetailReportBand>().OrderBy(b => b.Level))
                {
                    if (detailReport.Visible && detailReport.RaiseBeforePrint() && detailReport.Visible)
                    {
                        var detailContext = new DataContext(detailReport.DataSource, detailReport.DataMember, detailReport.DataSource == null ? row : null);
                        foreach (var block in this.PrintContainer(detailReport, detailContext, false))
                        {
                            yield return block;
                        }
                    }
                }
            }

            foreach (var band in bands.OfType<GroupFooterBand>().OrderBy(b => b.Level))
            {
                yield return this.PrintBand(band, context);
            }

            foreach (var band in bands.OfType<ReportFooterBand>())
            {
                yield return this.PrintBand(band, context);
            }

            if (nested)
            {
                foreach (var band in bands.OfType<PageFooterBand>())
                {
                    yield return this.PrintBand(band, context);
                }
            }
        }

        /// <summary>Prints a band: binds, runs BeforePrint, prints the controls and grows the band to them.</summary>
        private Block PrintBand(Band band, DataContext context)
        {
            if (band == null || !band.Visible)
            {
                return Block.Empty;
            }

            Bind(band, context);
            if (!band.RaiseBeforePrint() || !band.Visible)
            {
                return Block.Empty;
            }

            var block = new Block();
            var look = band.Resolve(context.Parity);
            var rule = ApplyRules(band, context, look);
            if (rule == false)
            {
                return Block.Empty;
            }

            // A band grows to its content; one that may shrink also loses the room its content leaves (a band's
            // CanShrink doesn't keep it from growing: a sub report in it pushes the next band down).
            float height = this.PrintControls(band, context, block, PointF.Empty);
            block.Height = band.CanShrink ? height : Math.Max(band.HeightF, height);
            var report = band.Report;
            if (look.BackColor.A > 0 && block.Height > 0 && report != null)
            {
                block.Items.Insert(0, new BoxItem(new RectangleF(0, 0, report.PageWidth - report.Margins.Left - report.Margins.Right, block.Height), look));
            }

            block.Breaks.AddRange(band.Controls.OfType<XRPageBreak>().Where(p => p.Visible).Select(p => p.TopF));
            return block;
        }

        /// <summary>Takes the values of the data bindings of <paramref name="control"/> and its children.</summary>
        private static void Bind(XRControl control, DataContext context)
        {
            foreach (var binding in control.DataBindings)
            {
                control.SetBoundValue(binding.PropertyName, context.Resolve(binding), binding.FormatString);
            }

            foreach (var child in control is XRTable table ? table.Rows.Cast<XRControl>() : control is XRTableRow row ? row.Cells.Cast<XRControl>() : control.Controls.Where(c => !(c is Band)))
            {
                Bind(child, context);
            }
        }

        /// <summary>Applies the formatting rules of <paramref name="control"/> to <paramref name="look"/>; false: hide it.</summary>
        private static bool? ApplyRules(XRControl control, DataContext context, ResolvedLook look)
        {
            bool? visible = null;
            foreach (var rule in control.FormattingRules)
            {
                bool holds = string.IsNullOrWhiteSpace(rule.Condition) || Criteria.Evaluate(rule.Condition, rule.DataSource ?? context.Row) == true;
                if (!holds)
                {
                    continue;
                }

                var formatting = rule.Formatting;
                if (!formatting.BackColor.IsEmpty)
                {
                    look.BackColor = formatting.BackColor;
                }

                if (!formatting.ForeColor.IsEmpty)
                {
                    look.ForeColor = formatting.ForeColor;
                }

                if (formatting.Font != null)
                {
                    look.Font = formatting.Font;
                }

                if (formatting.Visible != DefaultBoolean.Default)
                {
                    visible = formatting.Visible == DefaultBoolean.True;
                }
            }

            return visible;
        }

        /// <summary>Prints the child controls of <paramref name="container"/> at <paramref name="origin"/>; returns the bottom reached.</summary>
        private float PrintControls(XRControl container, DataContext context, Block block, PointF origin)
        {
            var growths = new List<(float Bottom, float Delta)>();
            float bottom = 0;
            foreach (var control in container.Controls.Where(c => !(c is Band) && !(c is XRPageBreak)).OrderBy(c => c.TopF).ToList())
            {
                float shift = growths.Where(g => g.Bottom <= control.TopF + 0.5F).Sum(g => g.Delta);
                if (!control.Visible || !control.RaiseBeforePrint() || !control.Visible)
                {
                    continue;
                }

                var look = control.Resolve(context.Parity);
                if (ApplyRules(control, context, look) == false)
                {
                    continue;
                }

                var bounds = new RectangleF(origin.X + control.LeftF, origin.Y + control.TopF + shift, control.WidthF, control.HeightF);
                float height = this.PrintControl(control, context, block, bounds, look);
                if (height > control.HeightF + 0.5F || (control.CanShrink && height < control.HeightF - 0.5F))
                {
                    growths.Add((control.TopF + control.HeightF, height - control.HeightF));
                }

                bottom = Math.Max(bottom, bounds.Top - origin.Y + height);
            }

            return bottom;
        }

        /// <summary>Prints one control within <paramref name="bounds"/>; returns its printed height.</summary>
        private float PrintControl(XRControl control, DataContext context, Block block, RectangleF bounds, ResolvedLook look)
        {
            switch (control)
            {
                case XRTable table:
                    return this.PrintTable(table, context, block, bounds);
                case XRPageInfo pageInfo:
                    block.Items.Add(new TextItem(bounds, string.Empty, look, false, false) { PageText = pageInfo.GetText });
                    return bounds.Height;
                case XRLabel label:
                    return this.PrintText(label, context, block, bounds, look);
                case XRPictureBox picture:
                    block.Items.Add(new ImageItem(bounds, picture.Image, picture.Sizing, look));
                    return bounds.Height;
                case XRLine line:
                    block.Items.Add(new LineItem(bounds, look.ForeColor, line.LineWidth, line.LineDirection));
                    return bounds.Height;
                case WinControlContainer container:
                    block.Items.Add(new ImageItem(bounds, container.Capture(), ImageSizeMode.StretchImage, look));
                    return bounds.Height;
                case XRSubreport subreport:
                    return this.PrintSubreport(subreport, block, bounds);
                default:
                    if (look.BackColor.A > 0 || look.Borders != BorderSide.None)
                    {
                        block.Items.Add(new BoxItem(bounds, look));
                    }

                    return Math.Max(bounds.Height, this.PrintControls(control, context, block, bounds.Location));
            }
        }

        private float PrintText(XRLabel label, DataContext context, Block block, RectangleF bounds, ResolvedLook look)
        {
            var text = label.Text ?? string.Empty;
            if (label.ProcessNullValues == ValueSuppressType.SuppressAndShrink && text.Length == 0)
            {
                return 0;
            }

            float height = bounds.Height;
            if (label.CanGrow || label.CanShrink)
            {
                var inner = look.Padding.Deflate(bounds);
                float needed = TextItem.Measure(this.measure, text, look.Font, inner.Width, label.Multiline, label.WordWrap) + (bounds.Height - inner.Height);
                if ((label.CanGrow && needed > height) || (label.CanShrink && text.Length == 0))
                {
                    height = text.Length == 0 ? 0 : needed;
                }
            }

            var printed = new RectangleF(bounds.X, bounds.Y, bounds.Width, height);
            block.Items.Add(new TextItem(printed, text, look, label.Multiline, label.WordWrap));
            float children = label.Controls.Count == 0 ? 0 : this.PrintControls(label, context, block, bounds.Location);
            return Math.Max(height, children);
        }

        private float PrintTable(XRTable table, DataContext context, Block block, RectangleF bounds)
        {
            float y = bounds.Top;
            foreach (var row in table.Rows.Where(r => r.Visible))
            {
                if (!row.RaiseBeforePrint() || !row.Visible)
                {
                    continue;
                }

                var rowLook = row.Resolve(context.Parity);
                ApplyRules(row, context, rowLook);
                var cells = row.Cells.Where(c => c.Visible).ToList();
                float sum = cells.Sum(c => c.WidthF > 0 ? c.WidthF : (float)c.Weight);
                float scale = sum > 0 ? bounds.Width / sum : 1;
                var rowItems = new Block();
                float rowHeight = row.HeightF;
                float x = bounds.Left;
                foreach (var cell in cells)
                {
                    float width = (cell.WidthF > 0 ? cell.WidthF : (float)cell.Weight) * scale;
                    var cellBounds = new RectangleF(x, y, width, row.HeightF);
                    x += width;
                    if (!cell.RaiseBeforePrint() || !cell.Visible)
                    {
                        continue;
                    }

                    var look = cell.Resolve(context.Parity);
                    ApplyRules(cell, context, look);
                    rowHeight = Math.Max(rowHeight, this.PrintText(cell, context, rowItems, cellBounds, look));
                }

                if (rowLook.BackColor.A > 0)
                {
                    block.Items.Add(new BoxItem(new RectangleF(bounds.Left, y, bounds.Width, rowHeight), rowLook));
                }

                foreach (var item in rowItems.Items)
                {
                    if (item is TextItem text && Math.Abs(item.Bounds.Top - y) < 0.5F)
                    {
                        text.Bounds = new RectangleF(text.Bounds.X, text.Bounds.Y, text.Bounds.Width, rowHeight);
                    }

                    block.Items.Add(item);
                }

                y += rowHeight;
            }

            return Math.Max(bounds.Height, y - bounds.Top);
        }

        private float PrintSubreport(XRSubreport subreport, Block block, RectangleF bounds)
        {
            var report = subreport.ReportSource;
            if (report == null || !report.RaiseBeforePrint() || !report.Visible)
            {
                return subreport.CanShrink ? 0 : bounds.Height;
            }

            float y = bounds.Top;
            foreach (var part in this.PrintContainer(report, new DataContext(report.DataSource, report.DataMember, null), true))
            {
                part.PlaceAt(block.Items, bounds.Left, y);
                block.Breaks.AddRange(part.Breaks.Select(b => b + y));
                y += part.Height;
            }

            return y - bounds.Top;
        }

        /// <summary>The printed content of a band, with its items relative to the band's top-left corner.</summary>
        private sealed class Block
        {
            public static Block Empty => new Block();

            public List<PrintItem> Items { get; } = new List<PrintItem>();

            public float Height { get; set; }

            /// <summary>Gets where the page breaks (page break controls), from the top (0 or less: before the block).</summary>
            public List<float> Breaks { get; } = new List<float>();

            public void PlaceAt(List<PrintItem> target, float x, float y) => target.AddRange(this.Items.Select(i => i.Offset(x, y)));

            /// <summary>Keeps what goes before the first page break inside and fits in <paramref name="room"/>, and returns the rest, cut there or above the first item that reaches past the room (null: no such cut).</summary>
            public Block CutAt(float room)
            {
                var over = this.Items.Where(i => i.Bounds.Bottom > room + 0.5F).ToList();
                float overflow = over.Count == 0 ? 0 : over.Min(i => i.Bounds.Top);
                float cut = this.Breaks.Where(b => b > 0).Concat(overflow > 0 ? new[] { overflow } : new float[0]).DefaultIfEmpty(0).Min();
                if (cut <= 0)
                {
                    return null;
                }

                var rest = new Block { Height = Math.Max(0, this.Height - cut) };
                rest.Items.AddRange(this.Items.Where(i => i.Bounds.Top >= cut).Select(i => i.Offset(0, -cut)));
                rest.Breaks.AddRange(this.Breaks.Where(b => b > cut).Select(b => b - cut));
                this.Items.RemoveAll(i => i.Bounds.Top >= cut);
                this.Height = cut;
                return rest;
            }
        }

        /// <summary>The data a band prints: a source and member, the current row and its index.</summary>
        private sealed class DataContext
        {
            public DataContext(object source, string member, object masterRow)
            {
                this.Source = source;
                this.Member = member ?? string.Empty;
                this.MasterRow = masterRow;
                this.Row = masterRow ?? (source is IList list && list.Count > 0 ? list[0] : source);
            }

            public object Source { get; }

            public string Member { get; }

            public object MasterRow { get; }

            public object Row { get; private set; }

            public bool? Parity { get; private set; }

            public DataContext ForRow(object row, int index) => new DataContext(this.Source, this.Member, this.MasterRow) { Row = row, Parity = index % 2 == 1 };

            /// <summary>The value of <paramref name="binding"/>: its member of the current row, or of its own data.</summary>
            public object Resolve(XRBinding binding)
            {
                var member = binding.DataMember ?? string.Empty;
                if (binding.DataSource != null && !ReferenceEquals(binding.DataSource, this.Source))
                {
                    var data = binding.DataSource is System.Windows.Forms.BindingSource bindingSource ? bindingSource.Current : binding.DataSource is IList list && !(binding.DataSource is string) ? (list.Count > 0 ? list[0] : null) : binding.DataSource;
                    return FieldAccess.GetValue(data, member);
                }

                if (this.Member.Length > 0 && member.StartsWith(this.Member + ".", StringComparison.Ordinal))
                {
                    member = member.Substring(this.Member.Length + 1);
                }

                return member.Length == 0 ? this.Row : FieldAccess.GetValue(this.Row, member);
            }
        }
    }
}
