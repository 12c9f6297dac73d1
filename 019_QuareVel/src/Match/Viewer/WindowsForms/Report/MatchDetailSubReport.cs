/*
 * Builds the printed detail section for a Match test as a DevExpress sub report. When the report
 * raises BeforePrint, the handler reads the test detail from the base class as
 * MatchTestInformation. It then adds a common information sub report as a group header, fills the
 * result labels and, if there are comments, adds a comments sub report as a group footer. Two
 * charts and an item table are drawn through MatchTestViewer. These are Windows Forms controls
 * hosted in WinControlContainer elements of the detail band, so they must be filled before the
 * band renders.
 */
using System;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing.Printing;
using System.Windows.Forms;

using DevExpress.XtraReports.UI;

using QuareVel.Match;
using QuareVel.UserInterface.WindowsForms.Reports;

using AudiologyTest.Viewer.WindowsForms;
using AudiologyTest.Viewer.WindowsForms.CommonTestInformationReport;
using AudiologyTest.Viewer.WindowsForms.TestCommentsReport;

namespace QuareVel.Match.Viewer.WindowsForms.Report {
    /// <summary>
    /// Defines the <see cref="MatchDetailSubReport"/> type. This is
    /// a sub report for the overview about an MatchMe test.
    /// </summary>
    public class MatchDetailSubReport : XtraTestSubReportBase {

        public MatchDetailSubReport() {
            InitializeComponent();
        }

        #region Event handling

        /// <summary>
        /// Wired to BeforePrint at the end of InitializeComponent. If the test detail is null or
        /// not a MatchTestInformation, the handler returns at once: no header, footer, label text,
        /// charts or table are produced, and the layout prints with its resource defaults.
        /// </summary>
        private void OnMatchDetailSubSubReportBeforePrint(
            object sender,
            PrintEventArgs e)
        {
            MatchTestInformation matchInformation = TestDetailInformation as MatchTestInformation;
            if (matchInformation == null)
                return;

            // NOTE: The following order is chosen to improve readability of the report
            // series.

            // Add the common part.
            var infoReport =
                CommonTestInformationSubReport.CreateCommonTestInformationSubReport(
                        AudiologyTestInformation,
                        TestDetailInformation
                    );
            // The common information goes into a group header band so it prints above the
            // Match-specific results in the detail band.
            ReportHelper.AddGroupHeaderBand(this, infoReport);

            // Add the result part.
            FillFields(matchInformation);

            // Add the comments.
            if (matchInformation.HasComments) {
                // The parameter value is read as a nullable bool, so a missing parameter or a
                // non-bool value falls back to false, and demographics are shown by default.
                bool hidePatientInformation =
                    (GetPrintParameter(Signatures.PrintParameterHidePatientDemographics)?.Value as bool?) ?? false;

                // The comments sub report is built and attached only when HasComments is true, so
                // tests without comments get no footer content.
                var commentsReport = TestCommentSubReport.CreateTestCommentReport(matchInformation, hidePatientInformation);
                ReportHelper.AddGroupFooterBand(this, commentsReport);
            }

            // Add the curves.
            MatchTestViewer.GenerateProgressChart(matchInformation, progrChart);
            MatchTestViewer.GeneratePsychometricFunctionChart(matchInformation, psychChart, 9);

            // Add the response table.
            MatchTestViewer.GenerateInfoTable(matchInformation, itemTable);
        }

        #endregion Event handling

        #region Report Generation

        /// <summary>
        /// Writes the result values into the detail band's labels. The null check guards direct
        /// calls; from the handler the argument is already known to be non-null.
        /// </summary>
        private void FillFields(MatchTestInformation testInformation) {
            if (testInformation == null)
                return;

            // Only the intelligibility caption is toggled: it is visible only for fixed-mode
            // tests. intelligibilityValue below still receives its text in both modes.
            if (testInformation.IsFixedModeTest)
                intelligibility.Visible = true;
            else
                intelligibility.Visible = false;

            languageValue.Text = MatchTestViewer.GenerateFormatedResultText(testInformation, MatchTestViewer.MatchTextMode.language);
            thresholdLabel.Text = MatchTestViewer.GenerateFormatedResultText(testInformation, MatchTestViewer.MatchTextMode.threshLabel);
            thresholdValue.Text = MatchTestViewer.GenerateFormatedResultText(testInformation, MatchTestViewer.MatchTextMode.threshold);
            intelligibilityValue.Text = MatchTestViewer.GenerateFormatedResultText(testInformation, MatchTestViewer.MatchTextMode.intelligibility);
            // Shows correct over total items, e.g. CorrectItems 18 and TotalItems 20 give "18 /
            // 20".
            scoreValue.Text = string.Format("{0} / {1}", testInformation.CorrectItems, testInformation.TotalItems);
        }

        #endregion Report Generation

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MatchDetailSubReport));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.testDetailOverviewDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.scoreValue = new DevExpress.XtraReports.UI.XRLabel();
            this.scoreLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.thresholdValue = new DevExpress.XtraReports.UI.XRLabel();
            this.thresholdLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPageBreak1 = new DevExpress.XtraReports.UI.XRPageBreak();
            this.winControlContainer3 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.itemTable = new System.Windows.Forms.DataGridView();
            this.winControlContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.psychChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.progrChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.intelligibility = new DevExpress.XtraReports.UI.XRLabel();
            this.intelligibilityValue = new DevExpress.XtraReports.UI.XRLabel();
            this.languageLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.languageValue = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            ((System.ComponentModel.ISupportInitialize)(this.itemTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.psychChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progrChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.scoreLabel,
            this.thresholdValue,
            this.intelligibilityValue,
            this.scoreValue,
            this.intelligibility,
            this.languageLabel,
            this.languageValue,
            this.thresholdLabel,
            this.winControlContainer1,
            this.winControlContainer2,
            this.winControlContainer3,
            this.xrPageBreak1 });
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
            // testDetailOverviewDetails
            // 
            resources.ApplyResources(this.testDetailOverviewDetails, "testDetailOverviewDetails");
            this.testDetailOverviewDetails.Name = "testDetailOverviewDetails";
            this.testDetailOverviewDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.testDetailOverviewDetails.StylePriority.UseFont = false;
            // 
            // scoreValue
            // 
            resources.ApplyResources(this.scoreValue, "scoreValue");
            this.scoreValue.Name = "scoreValue";
            this.scoreValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.scoreValue.StylePriority.UseFont = false;
            this.scoreValue.StylePriority.UsePadding = false;
            this.scoreValue.StylePriority.UseTextAlignment = false;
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
            // thresholdValue
            // 
            resources.ApplyResources(this.thresholdValue, "thresholdValue");
            this.thresholdValue.Name = "thresholdValue";
            this.thresholdValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.thresholdValue.StylePriority.UseFont = false;
            this.thresholdValue.StylePriority.UsePadding = false;
            this.thresholdValue.StylePriority.UseTextAlignment = false;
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
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel1});
            resources.ApplyResources(this.PageHeader, "PageHeader");
            this.PageHeader.Name = "PageHeader";
            // 
            // xrLabel1
            // 
            resources.ApplyResources(this.xrLabel1, "xrLabel1");
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.StylePriority.UseFont = false;
            // 
            // xrPageBreak1
            // 
            resources.ApplyResources(this.xrPageBreak1, "xrPageBreak1");
            this.xrPageBreak1.Name = "xrPageBreak1";
            // 
            // winControlContainer3
            // 
            resources.ApplyResources(this.winControlContainer3, "winControlContainer3");
            this.winControlContainer3.Name = "winControlContainer3";
            this.winControlContainer3.WinControl = this.itemTable;
            // 
            // itemTable
            // 
            resources.ApplyResources(this.itemTable, "itemTable");
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.itemTable.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.itemTable.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.itemTable.BackgroundColor = System.Drawing.SystemColors.Control;
            this.itemTable.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.itemTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.itemTable.Name = "itemTable";
            this.itemTable.RowHeadersVisible = false;
            this.itemTable.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            // 
            // winControlContainer2
            // 
            resources.ApplyResources(this.winControlContainer2, "winControlContainer2");
            this.winControlContainer2.Name = "winControlContainer2";
            this.winControlContainer2.WinControl = this.psychChart;
            // 
            // psychChart
            // 
            chartArea1.Name = "ChartArea1";
            this.psychChart.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.psychChart.Legends.Add(legend1);
            resources.ApplyResources(this.psychChart, "psychChart");
            this.psychChart.Name = "psychChart";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.psychChart.Series.Add(series1);
            // 
            // winControlContainer1
            // 
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this.progrChart;
            // 
            // progrChart
            // 
            chartArea2.Name = "ChartArea1";
            this.progrChart.ChartAreas.Add(chartArea2);
            legend2.Name = "Legend1";
            this.progrChart.Legends.Add(legend2);
            resources.ApplyResources(this.progrChart, "progrChart");
            this.progrChart.Name = "progrChart";
            series2.ChartArea = "ChartArea1";
            series2.Legend = "Legend1";
            series2.Name = "Series1";
            this.progrChart.Series.Add(series2);
            // 
            // intelligibility
            // 
            resources.ApplyResources(this.intelligibility, "intelligibility");
            this.intelligibility.Name = "intelligibility";
            this.intelligibility.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.intelligibility.StylePriority.UseFont = false;
            this.intelligibility.StylePriority.UsePadding = false;
            this.intelligibility.StylePriority.UseTextAlignment = false;
            // 
            // intelligibilityValue
            // 
            resources.ApplyResources(this.intelligibilityValue, "intelligibilityValue");
            this.intelligibilityValue.Name = "intelligibilityValue";
            this.intelligibilityValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.intelligibilityValue.StylePriority.UseFont = false;
            this.intelligibilityValue.StylePriority.UsePadding = false;
            this.intelligibilityValue.StylePriority.UseTextAlignment = false;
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
            this.languageValue.StylePriority.UseTextAlignment = false;
            // 
            // GroupHeader1
            // 
            resources.ApplyResources(this.GroupHeader1, "GroupHeader1");
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // GroupFooter1
            // 
            resources.ApplyResources(this.GroupFooter1, "GroupFooter1");
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // MatchDetailSubReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin,
            this.PageHeader,
            this.GroupHeader1,
            this.GroupFooter1});
            resources.ApplyResources(this, "$this");
            this.Version = "13.2";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.OnMatchDetailSubSubReportBeforePrint);
            this.Controls.SetChildIndex(this.GroupFooter1, 0);
            this.Controls.SetChildIndex(this.GroupHeader1, 0);
            this.Controls.SetChildIndex(this.PageHeader, 0);
            this.Controls.SetChildIndex(this.BottomMargin, 0);
            this.Controls.SetChildIndex(this.TopMargin, 0);
            this.Controls.SetChildIndex(this.DetailBand, 0);
            ((System.ComponentModel.ISupportInitialize)(this.itemTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.psychChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progrChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // The container is disposed only on an explicit Dispose, not from a finalizer; the
            // base class then releases its own resources.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Private declarations

        /// <summary>
        /// Holds the container created at the start of InitializeComponent and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraReports.UI.DetailBand testDetailOverviewDetails;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel thresholdLabel;
        private DevExpress.XtraReports.UI.XRLabel scoreValue;
        private DevExpress.XtraReports.UI.XRLabel scoreLabel;
        private DevExpress.XtraReports.UI.XRLabel thresholdValue;
        private DevExpress.XtraReports.UI.XRLabel intelligibility;
        private DevExpress.XtraReports.UI.XRLabel intelligibilityValue;
        private DevExpress.XtraReports.UI.XRLabel languageLabel;
        private DevExpress.XtraReports.UI.XRLabel languageValue;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer2;
        private System.Windows.Forms.DataVisualization.Charting.Chart psychChart;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer1;
        private System.Windows.Forms.DataVisualization.Charting.Chart progrChart;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer3;
        private System.Windows.Forms.DataGridView itemTable;
        private DevExpress.XtraReports.UI.XRPageBreak xrPageBreak1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;

        #endregion Private declarations
    }
}
