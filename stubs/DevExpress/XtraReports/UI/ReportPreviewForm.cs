// Part of the XtraReports stand-in (DevExpress 13.2, not served): the preview window used where no printer is
// installed (a Windows Forms print preview needs one): the laid-out pages, drawn by the same drawing as the printer,
// one below the other, with zoom and print buttons.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraReports.UI
{
    /// <summary>Shows the pages of a laid-out report.</summary>
    internal sealed class ReportPreviewForm : Form
    {
        private readonly XtraReport report;
        private readonly ReportDocument document;
        private readonly FlowLayoutPanel pages = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = SystemColors.AppWorkspace };
        private float zoom = 1F;

        public ReportPreviewForm(XtraReport report, ReportDocument document)
        {
            this.report = report;
            this.document = document;
            this.Size = new Size(900, 1000);
            var tools = new ToolStrip { Dock = DockStyle.Top };
            tools.Items.Add("Print", null, (s, e) => this.Print());
            tools.Items.Add("Zoom in", null, (s, e) => this.ShowPages(this.zoom * 1.25F));
            tools.Items.Add("Zoom out", null, (s, e) => this.ShowPages(this.zoom / 1.25F));
            tools.Items.Add(new ToolStripLabel(document.Pages.Count + " page(s)"));
            this.Controls.Add(this.pages);
            this.Controls.Add(tools);
            this.ShowPages(1F);
        }

        private void ShowPages(float newZoom)
        {
            this.zoom = Math.Max(0.25F, Math.Min(4F, newZoom));
            // The old pages leave the panel and are gone (with their windows) before their images are freed.
            var oldPages = new Control[this.pages.Controls.Count];
            this.pages.Controls.CopyTo(oldPages, 0);
            this.pages.Controls.Clear();
            foreach (Control old in oldPages)
            {
                var image = (old as PictureBox)?.Image;
                old.Dispose();
                image?.Dispose();
            }
            float dpi = 96F * this.zoom;
            for (int number = 1; number <= this.document.Pages.Count; number++)
            {
                var bitmap = new Bitmap((int)(this.document.PageSize.Width * dpi / 100F), (int)(this.document.PageSize.Height * dpi / 100F));
                bitmap.SetResolution(dpi, dpi);
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    PrintItem.Prepare(graphics);
                    PrintItem.DrawPage(graphics, this.document, number);
                }

                this.pages.Controls.Add(new PictureBox { Image = bitmap, Size = bitmap.Size, Margin = new Padding(12), BorderStyle = BorderStyle.FixedSingle });
            }
        }

        private void Print()
        {
            try
            {
                using (var printDocument = new ReportPrintDocument(this.report, this.document))
                {
                    printDocument.Print();
                }
            }
            catch (System.Drawing.Printing.InvalidPrinterException exception)
            {
                MessageBox.Show(this, exception.Message, this.Text);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (Control page in this.pages.Controls)
                {
                    (page as PictureBox)?.Image?.Dispose();
                }
            }

            base.Dispose(disposing);
        }
    }
}
