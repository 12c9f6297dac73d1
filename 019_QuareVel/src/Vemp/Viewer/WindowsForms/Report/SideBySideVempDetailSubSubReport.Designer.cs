namespace QuareVel.Vemp.Viewer.WindowsForms.Report {
    partial class SideBySideVempDetailSubSubReport {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraReports.UI.DetailBand testDetailOverviewDetails;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer1;
        private System.Windows.Forms.DataVisualization.Charting.Chart vempChart;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer2;
        private System.Windows.Forms.DataVisualization.Charting.Chart vempPeaksChart1;
        private DevExpress.XtraReports.UI.XRLabel labelAveragesValue;
        private DevExpress.XtraReports.UI.XRLabel labelAverages;
        private DevExpress.XtraReports.UI.XRLabel labelStimulusRateValue;
        private DevExpress.XtraReports.UI.XRLabel labelStimulusRate;
        private DevExpress.XtraReports.UI.XRLabel labelStimulusPolarity;
        private DevExpress.XtraReports.UI.XRLabel labelStimulusPolarityValue;
        private DevExpress.XtraReports.UI.XRLabel labelStimulusTypeValue;
        private DevExpress.XtraReports.UI.XRLabel labelStimulusType;
        private DevExpress.XtraReports.UI.XRLabel labelAsymmetryRatioValue;
        private DevExpress.XtraReports.UI.XRLabel labelBinMismatch;
        private DevExpress.XtraReports.UI.XRLabel labelEmgRangeValue;
        private DevExpress.XtraReports.UI.XRLabel labelEmgRange;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer3;
        private System.Windows.Forms.DataVisualization.Charting.Chart vempPeaksChart2;
        private DevExpress.XtraReports.UI.XRLabel labelAsymmetryRatio;
        private DevExpress.XtraReports.UI.XRLabel labelLatencyDifferenceValue;
        private DevExpress.XtraReports.UI.XRLabel labelLatencyDifference;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea3 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SideBySideVempDetailSubSubReport));
            this.testDetailOverviewDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.vempChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.vempPeaksChart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.winControlContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.labelStimulusType = new DevExpress.XtraReports.UI.XRLabel();
            this.labelStimulusTypeValue = new DevExpress.XtraReports.UI.XRLabel();
            this.labelStimulusPolarity = new DevExpress.XtraReports.UI.XRLabel();
            this.labelStimulusPolarityValue = new DevExpress.XtraReports.UI.XRLabel();
            this.labelStimulusRateValue = new DevExpress.XtraReports.UI.XRLabel();
            this.labelStimulusRate = new DevExpress.XtraReports.UI.XRLabel();
            this.labelAveragesValue = new DevExpress.XtraReports.UI.XRLabel();
            this.labelAverages = new DevExpress.XtraReports.UI.XRLabel();
            this.labelEmgRange = new DevExpress.XtraReports.UI.XRLabel();
            this.labelEmgRangeValue = new DevExpress.XtraReports.UI.XRLabel();
            this.labelBinMismatch = new DevExpress.XtraReports.UI.XRLabel();
            this.labelAsymmetryRatioValue = new DevExpress.XtraReports.UI.XRLabel();
            this.vempPeaksChart2 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.winControlContainer3 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.labelAsymmetryRatio = new DevExpress.XtraReports.UI.XRLabel();
            this.labelLatencyDifference = new DevExpress.XtraReports.UI.XRLabel();
            this.labelLatencyDifferenceValue = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.vempChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vempPeaksChart1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vempPeaksChart2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.labelLatencyDifferenceValue,
            this.labelLatencyDifference,
            this.labelAsymmetryRatio,
            this.winControlContainer3,
            this.labelAsymmetryRatioValue,
            this.labelBinMismatch,
            this.labelEmgRangeValue,
            this.labelEmgRange,
            this.labelAveragesValue,
            this.labelAverages,
            this.labelStimulusRateValue,
            this.labelStimulusRate,
            this.labelStimulusPolarity,
            this.labelStimulusPolarityValue,
            this.labelStimulusTypeValue,
            this.labelStimulusType,
            this.winControlContainer2,
            this.xrLabel2,
            this.winControlContainer1});
            resources.ApplyResources(this.DetailBand, "DetailBand");
            this.DetailBand.KeepTogether = true;
            this.DetailBand.KeepTogetherWithDetailReports = true;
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
            // xrLabel2
            // 
            resources.ApplyResources(this.xrLabel2, "xrLabel2");
            this.xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel2.Multiline = true;
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.StylePriority.UseBackColor = false;
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            // 
            // winControlContainer1
            // 
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this.vempChart;
            // 
            // vempChart
            // 
            this.vempChart.BackColor = System.Drawing.Color.Empty;
            this.vempChart.BorderlineColor = System.Drawing.Color.Empty;
            this.vempChart.BorderlineWidth = 0;
            this.vempChart.BorderSkin.BackColor = System.Drawing.Color.LightGray;
            this.vempChart.BorderSkin.BorderWidth = 2;
            chartArea1.Name = "abrChartArea";
            this.vempChart.ChartAreas.Add(chartArea1);
            resources.ApplyResources(this.vempChart, "vempChart");
            this.vempChart.Name = "vempChart";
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
            // vempPeaksChart1
            // 
            chartArea2.Name = "ChartArea1";
            this.vempPeaksChart1.ChartAreas.Add(chartArea2);
            resources.ApplyResources(this.vempPeaksChart1, "vempPeaksChart1");
            this.vempPeaksChart1.Name = "vempPeaksChart1";
            // 
            // winControlContainer2
            // 
            resources.ApplyResources(this.winControlContainer2, "winControlContainer2");
            this.winControlContainer2.Name = "winControlContainer2";
            this.winControlContainer2.WinControl = this.vempPeaksChart1;
            // 
            // labelStimulusType
            // 
            resources.ApplyResources(this.labelStimulusType, "labelStimulusType");
            this.labelStimulusType.Name = "labelStimulusType";
            this.labelStimulusType.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelStimulusType.StylePriority.UseFont = false;
            // 
            // labelStimulusTypeValue
            // 
            resources.ApplyResources(this.labelStimulusTypeValue, "labelStimulusTypeValue");
            this.labelStimulusTypeValue.Name = "labelStimulusTypeValue";
            this.labelStimulusTypeValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelStimulusTypeValue.StylePriority.UseFont = false;
            // 
            // labelStimulusPolarity
            // 
            resources.ApplyResources(this.labelStimulusPolarity, "labelStimulusPolarity");
            this.labelStimulusPolarity.Name = "labelStimulusPolarity";
            this.labelStimulusPolarity.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelStimulusPolarity.StylePriority.UseFont = false;
            // 
            // labelStimulusPolarityValue
            // 
            resources.ApplyResources(this.labelStimulusPolarityValue, "labelStimulusPolarityValue");
            this.labelStimulusPolarityValue.Name = "labelStimulusPolarityValue";
            this.labelStimulusPolarityValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelStimulusPolarityValue.StylePriority.UseFont = false;
            // 
            // labelStimulusRateValue
            // 
            resources.ApplyResources(this.labelStimulusRateValue, "labelStimulusRateValue");
            this.labelStimulusRateValue.Name = "labelStimulusRateValue";
            this.labelStimulusRateValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelStimulusRateValue.StylePriority.UseFont = false;
            // 
            // labelStimulusRate
            // 
            resources.ApplyResources(this.labelStimulusRate, "labelStimulusRate");
            this.labelStimulusRate.Name = "labelStimulusRate";
            this.labelStimulusRate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelStimulusRate.StylePriority.UseFont = false;
            // 
            // labelAveragesValue
            // 
            resources.ApplyResources(this.labelAveragesValue, "labelAveragesValue");
            this.labelAveragesValue.Name = "labelAveragesValue";
            this.labelAveragesValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelAveragesValue.StylePriority.UseFont = false;
            // 
            // labelAverages
            // 
            resources.ApplyResources(this.labelAverages, "labelAverages");
            this.labelAverages.Name = "labelAverages";
            this.labelAverages.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelAverages.StylePriority.UseFont = false;
            // 
            // labelEmgRange
            // 
            resources.ApplyResources(this.labelEmgRange, "labelEmgRange");
            this.labelEmgRange.Name = "labelEmgRange";
            this.labelEmgRange.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelEmgRange.StylePriority.UseFont = false;
            // 
            // labelEmgRangeValue
            // 
            resources.ApplyResources(this.labelEmgRangeValue, "labelEmgRangeValue");
            this.labelEmgRangeValue.Name = "labelEmgRangeValue";
            this.labelEmgRangeValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelEmgRangeValue.StylePriority.UseFont = false;
            // 
            // labelBinMismatch
            // 
            resources.ApplyResources(this.labelBinMismatch, "labelBinMismatch");
            this.labelBinMismatch.Name = "labelBinMismatch";
            this.labelBinMismatch.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelBinMismatch.StylePriority.UseFont = false;
            // 
            // labelAsymmetryRatioValue
            // 
            resources.ApplyResources(this.labelAsymmetryRatioValue, "labelAsymmetryRatioValue");
            this.labelAsymmetryRatioValue.Name = "labelAsymmetryRatioValue";
            this.labelAsymmetryRatioValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelAsymmetryRatioValue.StylePriority.UseFont = false;
            // 
            // vempPeaksChart2
            // 
            chartArea3.Name = "ChartArea1";
            this.vempPeaksChart2.ChartAreas.Add(chartArea3);
            resources.ApplyResources(this.vempPeaksChart2, "vempPeaksChart2");
            this.vempPeaksChart2.Name = "vempPeaksChart2";
            // 
            // winControlContainer3
            // 
            resources.ApplyResources(this.winControlContainer3, "winControlContainer3");
            this.winControlContainer3.Name = "winControlContainer3";
            this.winControlContainer3.WinControl = this.vempPeaksChart2;
            // 
            // labelAsymmetryRatio
            // 
            resources.ApplyResources(this.labelAsymmetryRatio, "labelAsymmetryRatio");
            this.labelAsymmetryRatio.Name = "labelAsymmetryRatio";
            this.labelAsymmetryRatio.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelAsymmetryRatio.StylePriority.UseFont = false;
            // 
            // labelLatencyDifference
            // 
            resources.ApplyResources(this.labelLatencyDifference, "labelLatencyDifference");
            this.labelLatencyDifference.Name = "labelLatencyDifference";
            this.labelLatencyDifference.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelLatencyDifference.StylePriority.UseFont = false;
            // 
            // labelLatencyDifferenceValue
            // 
            resources.ApplyResources(this.labelLatencyDifferenceValue, "labelLatencyDifferenceValue");
            this.labelLatencyDifferenceValue.Name = "labelLatencyDifferenceValue";
            this.labelLatencyDifferenceValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelLatencyDifferenceValue.StylePriority.UseFont = false;
            // 
            // SideBySideVempDetailSubSubReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin});
            resources.ApplyResources(this, "$this");
            this.Version = "13.2";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.OnDetailSubSubReportBeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this.vempChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vempPeaksChart1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vempPeaksChart2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
