namespace QuareVel.Ust.Viewer.WindowsForms.Report
{
    partial class SideBySideUstDetailSubSubReport
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SideBySideUstDetailSubSubReport));
            this.testDetailOverviewDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.wordUnderstandingText = new DevExpress.XtraReports.UI.XRLabel();
            this.wordUnderstandingValue = new DevExpress.XtraReports.UI.XRLabel();
            this.voiceHearingText = new DevExpress.XtraReports.UI.XRLabel();
            this.voiceHearingValue = new DevExpress.XtraReports.UI.XRLabel();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.ustResultChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.resultGraphHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.speechThresholdLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.speachThresholdValue = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ustResultChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.resultGraphHeader,
            this.winControlContainer1,
            this.speechThresholdLabel,
            this.speachThresholdValue,
            this.voiceHearingText,
            this.voiceHearingValue,
            this.wordUnderstandingText,
            this.wordUnderstandingValue});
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
            // wordUnderstandingText
            // 
            resources.ApplyResources(this.wordUnderstandingText, "wordUnderstandingText");
            this.wordUnderstandingText.Name = "wordUnderstandingText";
            this.wordUnderstandingText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.wordUnderstandingText.StylePriority.UseFont = false;
            // 
            // wordUnderstandingValue
            // 
            resources.ApplyResources(this.wordUnderstandingValue, "wordUnderstandingValue");
            this.wordUnderstandingValue.Name = "wordUnderstandingValue";
            this.wordUnderstandingValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.wordUnderstandingValue.StylePriority.UseFont = false;
            this.wordUnderstandingValue.StylePriority.UseTextAlignment = false;
            // 
            // voiceHearingText
            // 
            resources.ApplyResources(this.voiceHearingText, "voiceHearingText");
            this.voiceHearingText.Name = "voiceHearingText";
            this.voiceHearingText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.voiceHearingText.StylePriority.UseFont = false;
            // 
            // voiceHearingValue
            // 
            resources.ApplyResources(this.voiceHearingValue, "voiceHearingValue");
            this.voiceHearingValue.Name = "voiceHearingValue";
            this.voiceHearingValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.voiceHearingValue.StylePriority.UseFont = false;
            this.voiceHearingValue.StylePriority.UseTextAlignment = false;
            // 
            // winControlContainer1
            // 
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this.ustResultChart;
            // 
            // ustResultChart
            // 
            resources.ApplyResources(this.ustResultChart, "ustResultChart");
            this.ustResultChart.Name = "ustResultChart";
            // 
            // resultGraphHeader
            // 
            resources.ApplyResources(this.resultGraphHeader, "resultGraphHeader");
            this.resultGraphHeader.Multiline = true;
            this.resultGraphHeader.Name = "resultGraphHeader";
            this.resultGraphHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.resultGraphHeader.StylePriority.UseBackColor = false;
            this.resultGraphHeader.StylePriority.UseFont = false;
            this.resultGraphHeader.StylePriority.UseTextAlignment = false;
            // 
            // speechThresholdLabel
            // 
            resources.ApplyResources(this.speechThresholdLabel, "speechThresholdLabel");
            this.speechThresholdLabel.Name = "speechThresholdLabel";
            this.speechThresholdLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.speechThresholdLabel.StylePriority.UseFont = false;
            // 
            // speachThresholdValue
            // 
            resources.ApplyResources(this.speachThresholdValue, "speachThresholdValue");
            this.speachThresholdValue.Name = "speachThresholdValue";
            this.speachThresholdValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.speachThresholdValue.StylePriority.UseFont = false;
            this.speachThresholdValue.StylePriority.UseTextAlignment = false;
            // 
            // SideBySideUstDetailSubSubReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin});
            resources.ApplyResources(this, "$this");
            this.Version = "13.2";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.OnUstDetailSubSubReportBeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this.ustResultChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion

        private DevExpress.XtraReports.UI.DetailBand testDetailOverviewDetails;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private DevExpress.XtraReports.UI.XRLabel resultGraphHeader;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer1;
        private System.Windows.Forms.DataVisualization.Charting.Chart ustResultChart;
        private DevExpress.XtraReports.UI.XRLabel speechThresholdLabel;
        private DevExpress.XtraReports.UI.XRLabel speachThresholdValue;
        private DevExpress.XtraReports.UI.XRLabel wordUnderstandingText;
        private DevExpress.XtraReports.UI.XRLabel wordUnderstandingValue;
        private DevExpress.XtraReports.UI.XRLabel voiceHearingText;
        private DevExpress.XtraReports.UI.XRLabel voiceHearingValue;
    }
}
