// Stand-in for the controls of DevExpress.XtraReports.UI (DevExpress 13.2, not served): labels, tables (rows of
// cells), lines, pictures, page breaks, page numbers, subreports and hosted Windows Forms controls.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    /// <summary>How a hosted Windows Forms control is drawn (kept; the stand-in draws a bitmap).</summary>
    public enum WinControlDrawMethod { Metafile, Bitmap, MetafileAndBitmap }

    /// <summary>The direction of a line.</summary>
    public enum LineDirection { Horizontal, Vertical, Slant, BackSlant }

    /// <summary>A text.</summary>
    public class XRLabel : XRControl
    {
        /// <summary>Gets or sets whether the text keeps its line breaks.</summary>
        public bool Multiline { get; set; }

        /// <summary>Gets or sets whether long lines wrap.</summary>
        public bool WordWrap { get; set; } = true;

        /// <summary>Gets or sets whether the width follows the text (kept).</summary>
        public bool AutoWidth { get; set; }

        /// <summary>Gets or sets what prints for a null or repeated bound value.</summary>
        public ValueSuppressType ProcessNullValues { get; set; }
    }

    /// <summary>A cell of a table row.</summary>
    public class XRTableCell : XRLabel
    {
        /// <summary>Gets or sets the share of the row's width (used when no width is given).</summary>
        public double Weight { get; set; } = 1;
    }

    /// <summary>A row of a table.</summary>
    public class XRTableRow : XRControl
    {
        /// <summary>Initializes a new instance of the <see cref="XRTableRow"/> class.</summary>
        public XRTableRow()
        {
            this.Cells = new XRTableCellCollection(this);
        }

        /// <summary>Gets the cells.</summary>
        public XRTableCellCollection Cells { get; }

        /// <summary>Gets or sets the share of the table's height (kept).</summary>
        public double Weight { get; set; } = 1;
    }

    /// <summary>A table: rows of cells.</summary>
    public class XRTable : XRControl, System.ComponentModel.ISupportInitialize
    {
        /// <summary>Initializes a new instance of the <see cref="XRTable"/> class.</summary>
        public XRTable()
        {
            this.Rows = new XRTableRowCollection(this);
        }

        /// <summary>Gets the rows.</summary>
        public XRTableRowCollection Rows { get; }

        /// <summary>Starts initialization (designer).</summary>
        public void BeginInit()
        {
        }

        /// <summary>Ends initialization (designer).</summary>
        public void EndInit()
        {
        }
    }

    /// <summary>The rows of a table (they are its child controls).</summary>
    public class XRTableRowCollection : Collection<XRTableRow>
    {
        private readonly XRTable table;

        internal XRTableRowCollection(XRTable table) => this.table = table;

        /// <summary>Adds rows.</summary>
        /// <param name="rows">The rows.</param>
        public void AddRange(XRTableRow[] rows)
        {
            foreach (var row in rows)
            {
                this.Add(row);
            }
        }

        /// <inheritdoc/>
        protected override void InsertItem(int index, XRTableRow item)
        {
            base.InsertItem(index, item);
            item.Parent = this.table;
        }

        /// <inheritdoc/>
        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }
    }

    /// <summary>The cells of a row (they are its child controls).</summary>
    public class XRTableCellCollection : Collection<XRTableCell>
    {
        private readonly XRTableRow row;

        internal XRTableCellCollection(XRTableRow row) => this.row = row;

        /// <summary>Adds cells.</summary>
        /// <param name="cells">The cells.</param>
        public void AddRange(XRTableCell[] cells)
        {
            foreach (var cell in cells)
            {
                this.Add(cell);
            }
        }

        /// <inheritdoc/>
        protected override void InsertItem(int index, XRTableCell item)
        {
            base.InsertItem(index, item);
            item.Parent = this.row;
        }

        /// <inheritdoc/>
        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }
    }

    /// <summary>A line.</summary>
    public class XRLine : XRControl
    {
        /// <summary>Gets or sets the direction.</summary>
        public LineDirection LineDirection { get; set; }

        /// <summary>Gets or sets the width (in 1/96 inch).</summary>
        public int LineWidth { get; set; } = 1;
    }

    /// <summary>A picture.</summary>
    public class XRPictureBox : XRControl
    {
        /// <summary>Gets or sets the image.</summary>
        public Image Image { get; set; }

        /// <summary>Gets or sets how the image is sized.</summary>
        public ImageSizeMode Sizing { get; set; }

        /// <inheritdoc/>
        internal override void SetBoundValue(string propertyName, object value, string formatString)
        {
            if (propertyName == "Image")
            {
                this.Image = value as Image ?? (value is byte[] bytes ? Image.FromStream(new MemoryStream(bytes)) : null);
                return;
            }

            base.SetBoundValue(propertyName, value, formatString);
        }
    }

    /// <summary>A page break: the content below it starts a new page.</summary>
    public class XRPageBreak : XRControl
    {
    }

    /// <summary>The page number (or date) of the page it prints on.</summary>
    public class XRPageInfo : XRLabel
    {
        /// <summary>Gets or sets what is shown.</summary>
        public PageInfo PageInfo { get; set; } = PageInfo.NumberOfTotal;

        /// <summary>Gets or sets the composite format: {0} the number (or date), {1} the page count.</summary>
        public string Format { get; set; }

        /// <summary>The text on page <paramref name="number"/> of <paramref name="count"/>.</summary>
        internal string GetText(int number, int count)
        {
            switch (this.PageInfo)
            {
                case PageInfo.Number:
                    return string.Format(string.IsNullOrEmpty(this.Format) ? "{0}" : this.Format, number, count);
                case PageInfo.NumberOfTotal:
                    return string.Format(string.IsNullOrEmpty(this.Format) ? "{0} / {1}" : this.Format, number, count);
                case PageInfo.DateTime:
                    return string.Format(string.IsNullOrEmpty(this.Format) ? "{0}" : this.Format, DateTime.Now);
                default:
                    return this.Text;
            }
        }
    }

    /// <summary>A report printed inside another report.</summary>
    public class XRSubreport : XRControl
    {
        /// <summary>Gets or sets the report printed.</summary>
        public XtraReport ReportSource { get; set; }
    }

    /// <summary>A Windows Forms control (such as a chart) printed as a picture.</summary>
    public class WinControlContainer : XRControl
    {
        /// <summary>Gets or sets the control.</summary>
        public Control WinControl { get; set; }

        /// <summary>Gets or sets how the control is drawn (kept).</summary>
        public WinControlDrawMethod DrawMethod { get; set; }

        /// <summary>A picture of the control at the container's size (1/100 inch at 96 dpi).</summary>
        internal Image Capture()
        {
            var control = this.WinControl;
            if (control == null || this.WidthF < 1 || this.HeightF < 1)
            {
                return null;
            }

            var size = new Size((int)Math.Ceiling(this.WidthF * 0.96F), (int)Math.Ceiling(this.HeightF * 0.96F));
            if (control.Size != size)
            {
                control.Size = size;
            }

            var bitmap = new Bitmap(size.Width, size.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, size));
            return bitmap;
        }
    }
}
