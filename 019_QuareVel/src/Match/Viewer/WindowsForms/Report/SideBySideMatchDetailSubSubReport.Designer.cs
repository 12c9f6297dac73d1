namespace QuareVel.Match.Viewer.WindowsForms.Report
{
    partial class SideBySideMatchDetailSubSubReport
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        private DevExpress.XtraReports.UI.DetailBand testDetailOverviewDetails;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel languageLabel;
        private DevExpress.XtraReports.UI.XRLabel languageValue;
        private DevExpress.XtraReports.UI.XRLabel intelligibilityLabel;
        private DevExpress.XtraReports.UI.XRLabel intelligibilityValue;
        private DevExpress.XtraReports.UI.XRLabel thresholdValue;
        private DevExpress.XtraReports.UI.XRLabel thresholdLabel;
        private DevExpress.XtraReports.UI.XRLabel scoreValue;
        private DevExpress.XtraReports.UI.XRLabel scoreLabel;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer1;
        private System.Windows.Forms.DataVisualization.Charting.Chart discriminationChart;
        #region Component Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SideBySideMatchDetailSubSubReport));
            this.testDetailOverviewDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.languageLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.languageValue = new DevExpress.XtraReports.UI.XRLabel();
            this.intelligibilityLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.intelligibilityValue = new DevExpress.XtraReports.UI.XRLabel();
            this.thresholdValue = new DevExpress.XtraReports.UI.XRLabel();
            this.thresholdLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.scoreValue = new DevExpress.XtraReports.UI.XRLabel();
            this.scoreLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.discriminationChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            ((System.ComponentModel.ISupportInitialize)(this.discriminationChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.winControlContainer1,
            this.xrLabel2,
            this.intelligibilityLabel,
            this.languageValue,
            this.thresholdLabel,
            this.thresholdValue,
            this.scoreLabel,
            this.scoreValue,
            this.languageLabel,
            this.intelligibilityValue});
            resources.ApplyResources(this.DetailBand, "DetailBand");
            this.DetailBand.KeepTogether = true;
            this.DetailBand.StylePriority.UseFont = false;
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
            // languageLabel
            // 
            resources.ApplyResources(this.languageLabel, "languageLabel");
            this.languageLabel.Name = "languageLabel";
            this.languageLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.languageLabel.StylePriority.UseFont = false;
            this.languageLabel.StylePriority.UsePadding = false;
            this.languageLabel.StylePriority.UseTextAlignment = false;
            // 
            // languageValue
            // 
            resources.ApplyResources(this.languageValue, "languageValue");
            this.languageValue.Name = "languageValue";
            this.languageValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.languageValue.StylePriority.UseFont = false;
            this.languageValue.StylePriority.UsePadding = false;
            // 
            // intelligibilityLabel
            // 
            resources.ApplyResources(this.intelligibilityLabel, "intelligibilityLabel");
            this.intelligibilityLabel.Name = "intelligibilityLabel";
            this.intelligibilityLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.intelligibilityLabel.StylePriority.UseFont = false;
            this.intelligibilityLabel.StylePriority.UsePadding = false;
            this.intelligibilityLabel.StylePriority.UseTextAlignment = false;
            // 
            // intelligibilityValue
            // 
            resources.ApplyResources(this.intelligibilityValue, "intelligibilityValue");
            this.intelligibilityValue.Name = "intelligibilityValue";
            this.intelligibilityValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.intelligibilityValue.StylePriority.UseFont = false;
            this.intelligibilityValue.StylePriority.UsePadding = false;
            // 
            // thresholdValue
            // 
            resources.ApplyResources(this.thresholdValue, "thresholdValue");
            this.thresholdValue.Name = "thresholdValue";
            this.thresholdValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.thresholdValue.StylePriority.UseFont = false;
            this.thresholdValue.StylePriority.UsePadding = false;
            // 
            // thresholdLabel
            // 
            resources.ApplyResources(this.thresholdLabel, "thresholdLabel");
            this.thresholdLabel.Name = "thresholdLabel";
            this.thresholdLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.thresholdLabel.StylePriority.UseFont = false;
            this.thresholdLabel.StylePriority.UsePadding = false;
            this.thresholdLabel.StylePriority.UseTextAlignment = false;
            // 
            // scoreValue
            // 
            resources.ApplyResources(this.scoreValue, "scoreValue");
            this.scoreValue.Name = "scoreValue";
            this.scoreValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.scoreValue.StylePriority.UseFont = false;
            this.scoreValue.StylePriority.UsePadding = false;
            // 
            // scoreLabel
            // 
            resources.ApplyResources(this.scoreLabel, "scoreLabel");
            this.scoreLabel.Name = "scoreLabel";
            this.scoreLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.scoreLabel.StylePriority.UseFont = false;
            this.scoreLabel.StylePriority.UsePadding = false;
            this.scoreLabel.StylePriority.UseTextAlignment = false;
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
            // discriminationChart
            // 
            resources.ApplyResources(this.discriminationChart, "discriminationChart");
            chartArea1.Name = "ChartArea1";
            this.discriminationChart.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.discriminationChart.Legends.Add(legend1);
            this.discriminationChart.Name = "discriminationChart";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.discriminationChart.Series.Add(series1);
            // 
            // winControlContainer1
            // 
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this.discriminationChart;
            // 
            // SideBySideMatchDetailSubSubReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin});
            resources.ApplyResources(this, "$this");
            this.Version = "13.2";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.OnMatchDetailSubSubReportBeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this.discriminationChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
