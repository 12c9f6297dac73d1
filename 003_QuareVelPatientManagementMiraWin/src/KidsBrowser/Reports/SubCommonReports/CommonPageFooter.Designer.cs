namespace QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports.SubCommonReports
{
    partial class CommonPageFooter
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.XRLabel xrLabelPrinted;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonPageFooter));
            this.xrLabelPrinted = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabelPrinted,
            this.xrPageInfo1});
            resources.ApplyResources(this.DetailBand, "DetailBand");
            // 
            // TopMargin
            // 
            resources.ApplyResources(this.TopMargin, "TopMargin");
            // 
            // BottomMargin
            // 
            resources.ApplyResources(this.BottomMargin, "BottomMargin");
            // 
            // xrLabelPrinted
            // 
            this.xrLabelPrinted.AutoWidth = true;
            resources.ApplyResources(this.xrLabelPrinted, "xrLabelPrinted");
            this.xrLabelPrinted.Name = "xrLabelPrinted";
            this.xrLabelPrinted.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelPrinted.StylePriority.UseFont = false;
            this.xrLabelPrinted.StylePriority.UseTextAlignment = false;
            this.xrLabelPrinted.WordWrap = false;
            // 
            // xrPageInfo1
            // 
            resources.ApplyResources(this.xrPageInfo1, "xrPageInfo1");
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo1.StylePriority.UseFont = false;
            this.xrPageInfo1.StylePriority.UseTextAlignment = false;
            // 
            // CommonPageFooter
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin});
            resources.ApplyResources(this, "$this");
            this.Version = "13.2";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
