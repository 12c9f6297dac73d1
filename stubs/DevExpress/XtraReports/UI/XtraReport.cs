// Stand-in for DevExpress.XtraReports.UI.XtraReport (DevExpress 13.2, not served): a report of bands, with its data
// source, page settings, style sheet and watermark. ShowPreview/ShowPreviewDialog lay the report out (running its
// BeforePrint handlers and data bindings) and show the pages in a Windows Forms print preview; Print sends them to
// the default printer through a PrintDocument; ExportToPdf writes the same pages to a PDF file. Without an installed
// printer (where a print preview can't run), the pages show in a plain preview window instead.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.UI
{
    /// <summary>A report.</summary>
    public class XtraReport : Band, ISupportInitialize
    {
        private int pageWidth;
        private int pageHeight;

        /// <summary>Gets the font of controls without one.</summary>
        internal static Font DefaultFont { get; } = new Font("Times New Roman", 9.75F);

        /// <summary>Gets or sets the data: the detail band prints once for each row (once without data).</summary>
        public object DataSource { get; set; }

        /// <summary>Gets or sets the list member of the data.</summary>
        public string DataMember { get; set; } = string.Empty;

        /// <summary>Gets or sets the page margins (1/100 inch).</summary>
        public Margins Margins { get; set; } = new Margins(100, 100, 100, 100);

        /// <summary>Gets or sets the paper.</summary>
        public PaperKind PaperKind { get; set; } = PaperKind.Letter;

        /// <summary>Gets or sets whether the page is turned.</summary>
        public bool Landscape { get; set; }

        /// <summary>Gets or sets the page width (1/100 inch; 0: from the paper).</summary>
        public int PageWidth { get => this.pageWidth > 0 ? this.pageWidth : this.PaperSize.Width; set => this.pageWidth = value; }

        /// <summary>Gets or sets the page height (1/100 inch; 0: from the paper).</summary>
        public int PageHeight { get => this.pageHeight > 0 ? this.pageHeight : this.PaperSize.Height; set => this.pageHeight = value; }

        /// <summary>Gets the styles of the controls.</summary>
        public XRControlStyleSheet StyleSheet { get; } = new XRControlStyleSheet();

        /// <summary>Gets the formatting rules of the report.</summary>
        public FormattingRuleCollection FormattingRuleSheet { get; } = new FormattingRuleCollection();

        /// <summary>Gets the watermark of the pages.</summary>
        public XRWatermark Watermark { get; } = new XRWatermark();

        /// <summary>Gets or sets the designer version (kept).</summary>
        public string Version { get; set; }

        /// <summary>Gets or sets whether parameter values are asked for before printing (the stand-in asks none).</summary>
        public bool RequestParameters { get; set; } = true;

        /// <summary>Gets the report parameters.</summary>
        public ParameterCollection Parameters { get; } = new ParameterCollection();

        /// <summary>Gets the paper size (1/100 inch, turned for landscape).</summary>
        private Size PaperSize
        {
            get
            {
                var size = this.PaperKind == PaperKind.A4 ? new Size(827, 1169) : this.PaperKind == PaperKind.A5 ? new Size(583, 827) : this.PaperKind == PaperKind.Legal ? new Size(850, 1400) : new Size(850, 1100);
                return this.Landscape ? new Size(size.Height, size.Width) : size;
            }
        }

        /// <summary>Starts initialization (designer).</summary>
        public void BeginInit()
        {
        }

        /// <summary>Ends initialization (designer).</summary>
        public void EndInit()
        {
        }

        /// <summary>Holds back layout while the caller changes the report (the stand-in lays out when printing).</summary>
        public void SuspendLayout()
        {
        }

        /// <summary>Ends <see cref="SuspendLayout"/>.</summary>
        public void ResumeLayout()
        {
        }

        /// <summary>Lays the report out and shows it in a print preview window.</summary>
        public void ShowPreview() => this.CreatePreview().Show();

        /// <summary>Lays the report out and shows it in a modal print preview window.</summary>
        public void ShowPreviewDialog()
        {
            using (var preview = this.CreatePreview())
            {
                preview.ShowDialog();
            }
        }

        /// <summary>Lays the report out and prints it on the default printer.</summary>
        public void Print()
        {
            using (var document = new ReportPrintDocument(this, ReportLayout.Build(this)))
            {
                document.Print();
            }
        }

        /// <summary>Lays the report out and writes its pages to a PDF file.</summary>
        /// <param name="path">The file.</param>
        public void ExportToPdf(string path) => PdfExport.Write(ReportLayout.Build(this), path);

        private Form CreatePreview()
        {
            var layout = ReportLayout.Build(this);
            var title = string.IsNullOrEmpty(this.Name) ? this.GetType().Name : this.Name;
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                return new ReportPreviewForm(this, layout) { Text = title };
            }

            var document = new ReportPrintDocument(this, layout);
            var preview = new PrintPreviewDialog { Document = document, Text = title, Width = 900, Height = 1000 };
            preview.FormClosed += (s, e) => document.Dispose();
            return preview;
        }
    }

    /// <summary>The watermark of a report.</summary>
    public class XRWatermark : DevExpress.XtraPrinting.Drawing.Watermark
    {
    }
}

namespace DevExpress.XtraReports.Parameters
{
    /// <summary>A parameter of a report.</summary>
    public class Parameter
    {
        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the value.</summary>
        public object Value { get; set; }
    }

    /// <summary>The parameters of a report.</summary>
    public class ParameterCollection : System.Collections.ObjectModel.Collection<Parameter>
    {
    }
}
