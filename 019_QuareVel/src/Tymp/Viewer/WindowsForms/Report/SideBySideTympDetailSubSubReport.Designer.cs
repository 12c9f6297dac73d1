namespace QuareVel.Tymp.Viewer.WindowsForms.Report
{
    partial class SideBySideTympDetailSubSubReport
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraReports.UI.DetailBand testDetailOverviewDetails;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel textECV;
        private DevExpress.XtraReports.UI.XRLabel labelECV;
        private DevExpress.XtraReports.UI.XRLabel labelPeak;
        private DevExpress.XtraReports.UI.XRLabel textPeak;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer1;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        private DevExpress.XtraReports.UI.XRLabel textFrq;
        private DevExpress.XtraReports.UI.XRLabel labelProbetone;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SideBySideTympDetailSubSubReport));
            this.testDetailOverviewDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.textECV = new DevExpress.XtraReports.UI.XRLabel();
            this.labelECV = new DevExpress.XtraReports.UI.XRLabel();
            this.labelPeak = new DevExpress.XtraReports.UI.XRLabel();
            this.textPeak = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.textFrq = new DevExpress.XtraReports.UI.XRLabel();
            this.labelProbetone = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.textFrq,
            this.labelProbetone,
            this.xrLabel2,
            this.textECV,
            this.labelECV,
            this.textPeak,
            this.labelPeak,
            this.winControlContainer1});
            resources.ApplyResources(this.DetailBand, "DetailBand");
            this.DetailBand.KeepTogether = true;
            // 
            // TopMargin
            // 
            resources.ApplyResources(this.TopMargin, "TopMargin");
            // 
            // BottomMargin
            // 
            resources.ApplyResources(this.BottomMargin, "BottomMargin");
            // 
            // testDetailOverviewDetails
            // 
            resources.ApplyResources(this.testDetailOverviewDetails, "testDetailOverviewDetails");
            this.testDetailOverviewDetails.Name = "testDetailOverviewDetails";
            this.testDetailOverviewDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.testDetailOverviewDetails.StylePriority.UseFont = false;
            // 
            // topMarginBand1
            // 
            resources.ApplyResources(this.topMarginBand1, "topMarginBand1");
            this.topMarginBand1.Name = "topMarginBand1";
            // 
            // bottomMarginBand1
            // 
            resources.ApplyResources(this.bottomMarginBand1, "bottomMarginBand1");
            this.bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // winControlContainer1
            // 
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this.chart1;
            // 
            // chart1
            // 
            resources.ApplyResources(this.chart1, "chart1");
            this.chart1.Name = "chart1";
            // 
            // textECV
            // 
            resources.ApplyResources(this.textECV, "textECV");
            this.textECV.Name = "textECV";
            this.textECV.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.textECV.StylePriority.UseFont = false;
            this.textECV.StylePriority.UsePadding = false;
            this.textECV.StylePriority.UseTextAlignment = false;
            // 
            // labelECV
            // 
            resources.ApplyResources(this.labelECV, "labelECV");
            this.labelECV.Name = "labelECV";
            this.labelECV.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.labelECV.StylePriority.UseFont = false;
            this.labelECV.StylePriority.UsePadding = false;
            // 
            // labelPeak
            // 
            resources.ApplyResources(this.labelPeak, "labelPeak");
            this.labelPeak.Name = "labelPeak";
            this.labelPeak.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.labelPeak.StylePriority.UseFont = false;
            this.labelPeak.StylePriority.UsePadding = false;
            // 
            // textPeak
            // 
            resources.ApplyResources(this.textPeak, "textPeak");
            this.textPeak.Name = "textPeak";
            this.textPeak.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.textPeak.StylePriority.UseFont = false;
            this.textPeak.StylePriority.UsePadding = false;
            this.textPeak.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel2
            // 
            resources.ApplyResources(this.xrLabel2, "xrLabel2");
            this.xrLabel2.Multiline = true;
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.StylePriority.UseBackColor = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            // 
            // textFrq
            // 
            resources.ApplyResources(this.textFrq, "textFrq");
            this.textFrq.Name = "textFrq";
            this.textFrq.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.textFrq.StylePriority.UseFont = false;
            this.textFrq.StylePriority.UsePadding = false;
            this.textFrq.StylePriority.UseTextAlignment = false;
            // 
            // labelProbetone
            // 
            resources.ApplyResources(this.labelProbetone, "labelProbetone");
            this.labelProbetone.Name = "labelProbetone";
            this.labelProbetone.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.labelProbetone.StylePriority.UseFont = false;
            this.labelProbetone.StylePriority.UsePadding = false;
            // 
            // Bands
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin});
            // 
            // SideBySideTympDetailSubSubReport
            // 
            resources.ApplyResources(this, "$this");
            this.Version = "13.2";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.OnTympDetailSubSubReportBeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion
    }
}
