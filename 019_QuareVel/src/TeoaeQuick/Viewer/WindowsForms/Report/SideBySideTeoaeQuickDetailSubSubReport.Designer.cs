namespace QuareVel.TeoaeQuick.Viewer.WindowsForms.Report {
    partial class SideBySideTeoaeQuickDetailSubSubReport {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Report.SideBySideTeoaeQuickDetailSubSubReport));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            this.EmptyDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.resultValue = new DevExpress.XtraReports.UI.XRLabel();
            this.artefactValue = new DevExpress.XtraReports.UI.XRLabel();
            this.stabilityValue = new DevExpress.XtraReports.UI.XRLabel();
            this.resultText = new DevExpress.XtraReports.UI.XRLabel();
            this.stabilityText = new DevExpress.XtraReports.UI.XRLabel();
            this.artefactText = new DevExpress.XtraReports.UI.XRLabel();
            this.winControlContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.waveForm = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.spectrumChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)(this.waveForm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spectrumChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel2,
            this.winControlContainer1,
            this.winControlContainer2,
            this.artefactText,
            this.artefactValue,
            this.stabilityText,
            this.stabilityValue,
            this.resultText,
            this.resultValue});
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
            // EmptyDetails
            // 
            this.EmptyDetails.Expanded = false;
            resources.ApplyResources(this.EmptyDetails, "EmptyDetails");
            this.EmptyDetails.Name = "EmptyDetails";
            this.EmptyDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.EmptyDetails.StylePriority.UseFont = false;
            // 
            // resultValue
            // 
            resources.ApplyResources(this.resultValue, "resultValue");
            this.resultValue.Name = "resultValue";
            this.resultValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.resultValue.StylePriority.UseFont = false;
            // 
            // artefactValue
            // 
            resources.ApplyResources(this.artefactValue, "artefactValue");
            this.artefactValue.Name = "artefactValue";
            this.artefactValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.artefactValue.StylePriority.UseFont = false;
            // 
            // stabilityValue
            // 
            resources.ApplyResources(this.stabilityValue, "stabilityValue");
            this.stabilityValue.Name = "stabilityValue";
            this.stabilityValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.stabilityValue.StylePriority.UseFont = false;
            // 
            // resultText
            // 
            resources.ApplyResources(this.resultText, "resultText");
            this.resultText.Name = "resultText";
            this.resultText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.resultText.StylePriority.UseFont = false;
            // 
            // stabilityText
            // 
            resources.ApplyResources(this.stabilityText, "stabilityText");
            this.stabilityText.Name = "stabilityText";
            this.stabilityText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.stabilityText.StylePriority.UseFont = false;
            // 
            // artefactText
            // 
            resources.ApplyResources(this.artefactText, "artefactText");
            this.artefactText.Name = "artefactText";
            this.artefactText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.artefactText.StylePriority.UseFont = false;
            // 
            // winControlContainer2
            // 
            resources.ApplyResources(this.winControlContainer2, "winControlContainer2");
            this.winControlContainer2.Name = "winControlContainer2";
            this.winControlContainer2.WinControl = this.waveForm;
            // 
            // waveForm
            // 
            this.waveForm.BorderlineColor = System.Drawing.Color.Empty;
            chartArea1.Name = "waveFormChartArea";
            this.waveForm.ChartAreas.Add(chartArea1);
            resources.ApplyResources(this.waveForm, "waveForm");
            this.waveForm.Name = "waveForm";
            // 
            // xrLabel2
            // 
            resources.ApplyResources(this.xrLabel2, "xrLabel2");
            this.xrLabel2.Multiline = true;
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.StylePriority.UseBackColor = false;
            this.xrLabel2.StylePriority.UseFont = false;
            // 
            // winControlContainer1
            // 
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this.spectrumChart;
            // 
            // spectrumChart
            // 
            this.spectrumChart.BorderlineColor = System.Drawing.Color.Empty;
            this.spectrumChart.BorderSkin.BackColor = System.Drawing.Color.LightGray;
            this.spectrumChart.BorderSkin.BorderWidth = 2;
            chartArea2.AxisX.IsLogarithmic = true;
            chartArea2.AxisX.IsStartedFromZero = false;
            chartArea2.AxisX.MajorGrid.Enabled = false;
            chartArea2.AxisX.MajorTickMark.Enabled = false;
            chartArea2.AxisX.Minimum = 500D;
            chartArea2.AxisX.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Horizontal;
            chartArea2.AxisX.Title = "kHz";
            chartArea2.AxisX.TitleAlignment = System.Drawing.StringAlignment.Far;
            chartArea2.AxisY.LabelStyle.Enabled = false;
            chartArea2.AxisY.MajorGrid.Enabled = false;
            chartArea2.AxisY.MajorTickMark.Enabled = false;
            chartArea2.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea2.AxisY2.MajorGrid.Enabled = false;
            chartArea2.AxisY2.MajorTickMark.Enabled = false;
            chartArea2.Name = "teoaeSpectrum";
            this.spectrumChart.ChartAreas.Add(chartArea2);
            resources.ApplyResources(this.spectrumChart, "spectrumChart");
            this.spectrumChart.Name = "spectrumChart";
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
            // SideBySideTeoaeQuickDetailSubSubReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin});
            resources.ApplyResources(this, "$this");
            this.Version = "13.2";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.TeoaeQuickSubSubReportBeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this.waveForm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spectrumChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private DevExpress.XtraReports.UI.DetailBand EmptyDetails;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer1;
        private System.Windows.Forms.DataVisualization.Charting.Chart spectrumChart;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer2;
        private System.Windows.Forms.DataVisualization.Charting.Chart waveForm;
        private DevExpress.XtraReports.UI.XRLabel artefactValue;
        private DevExpress.XtraReports.UI.XRLabel stabilityValue;
        private DevExpress.XtraReports.UI.XRLabel resultText;
        private DevExpress.XtraReports.UI.XRLabel stabilityText;
        private DevExpress.XtraReports.UI.XRLabel artefactText;
        private DevExpress.XtraReports.UI.XRLabel resultValue;
    }
}
