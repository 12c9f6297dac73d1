/*
 * Builds the printed detail page for one ASSR test as a DevExpress sub-report. InitializeComponent
 * lays out the designer bands and hooks BeforePrint, so all data-dependent content is added only
 * when printing starts. The BeforePrint handler puts a common test-information sub-report in a
 * group header and calls BindTestResultGridData. That method fills the settings label, draws the
 * adaptive threshold chart and stacks ear captions and result tables in the detail band, placing
 * each control relative to the one before it. If the test has comments, a comment sub-report goes
 * into a group footer.
 */
namespace QuareVel.Assr.Viewer.WindowsForms
{
    using System;
    using System.Diagnostics.Contracts;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;

    using global::AudiologyTest.Viewer.WindowsForms;
    using global::AudiologyTest.Viewer.WindowsForms.CommonTestInformationReport;
    using global::AudiologyTest.Viewer.WindowsForms.DpGramView;
    using global::AudiologyTest.Viewer.WindowsForms.TestCommentsReport;
    using DevExpress.XtraReports.UI;
    using DevExpressXtraReports = global::DevExpress.XtraReports.UI;
    using DataPersistenceResources = global::QuareVel.Properties.AppResources;
    using Signatures = global::QuareVel.Signatures;
    using global::QuareVel.AudiologyTest;
    using UserInterface.WindowsForms.Reports;

    public class AssrSubReport : XtraTestSubReportBase
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.DetailBand EmptyDetails;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.XRLabel xrReportTitle;
        private DevExpress.XtraReports.UI.XRControlStyle xrControlStyle1;
        private DpGramViewer dpGramViewer;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer2;
        private System.Windows.Forms.DataVisualization.Charting.Chart _assrAdaptiveChart;
        private DevExpress.XtraReports.UI.XRLabel xrLabelTestSettings;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;

        public AssrSubReport()
        {
            this.InitializeComponent();
            this.dpGramViewer = new DpGramViewer { Dock = DockStyle.Fill };
        }

        /// <summary>
        /// Runs once per print, wired to BeforePrint in InitializeComponent, and adds all
        /// test-specific bands and controls before layout happens.
        /// </summary>
        private void OnDetailSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            Contract.Requires<ArgumentNullException>(
                this.AudiologyTestInformation != null,
                "this.AudiologyTestInformation != null");
            Contract.Requires<ArgumentNullException>(
                this.TestDetailInformation != null,
                "this.TestDetailInformation != null");

            // Whatever the contract checks do, these explicit checks still return early when the
            // data is missing. In that case the report prints only its designer content.
            if (this.AudiologyTestInformation == null)
            {
                return;
            }

            // Only ASSR detail data goes on; any other detail type leaves the report without
            // data-driven content.
            var assrTestDetail = this.TestDetailInformation as AssrTestInformation;
            if (assrTestDetail == null)
            {
                return;
            }

            // The common test information is added as a group header band, so it prints above the
            // detail band.
            var commonTestSubreport = CommonTestInformationSubReport.CreateCommonTestInformationSubReport(
                this.AudiologyTestInformation,
                this.TestDetailInformation);
            ReportHelper.AddGroupHeaderBand(this, commonTestSubreport);

            this.BindTestResultGridData(assrTestDetail);

            if (assrTestDetail.HasComments)
            {
                // A missing print parameter, or a value that is not a bool, counts as false, so
                // demographics are shown unless hiding them is explicitly requested.
                var hidePatientDemographics = GetPrintParameter(Signatures.PrintParameterHidePatientDemographics)?.Value as bool? ?? false;

                var testCommentSubreport = TestCommentSubReport.CreateTestCommentReport(assrTestDetail, hidePatientDemographics);
                ReportHelper.AddGroupFooterBand(this, testCommentSubreport);
            }
        }

        private void BindTestResultGridData(AssrTestInformation testDetail)
        {
            if (testDetail == null)
            {
                return;
            }

            // A null AssrSetting passes a null adaptive mode into the stimulus bandwidth text.
            string testParameterGridSettingsString = TestSettingViewer.AddStimBandwidthSetting(testDetail.AssrSetting?.AdaptiveMode, null);

            string paramSummaryString = AssrViewHelper.GetTestParameterSummary(testDetail.AssrPointList);

            // The result has the form "<summary> | Stim: <setting>", with the point-list summary
            // first.
            xrLabelTestSettings.Text = string.Format(
                "{0} | Stim: {1}",
                paramSummaryString,
                testParameterGridSettingsString);

            // Standard Adaptive Threshold Chart
            if (testDetail.IsAssrAdaptiveTest)
            {
                // The chart is initialized before it is updated, and the threshold plot is always
                // drawn for both ears, whatever ear the test used.
                AssrViewHelper.InitializeAssrAdaptiveChart(this._assrAdaptiveChart);
                AssrViewHelper.UpdateAssrThresholdChart(testDetail, this._assrAdaptiveChart, DeviceEarCode.BothEars);
            }

            // Holds the lowest table added below, so the legend can be placed under it; both
            // switch branches set it.
            DevExpressXtraReports.XRControl lastTableCaptionXrControl = null;

            // Bind Measurement Data 
            switch (testDetail.EEar)
            {
                // These three codes print as two ears, right above left. The right caption is
                // anchored under the chart container for adaptive tests and under the settings
                // label otherwise. Each later control passes the control added just before it as
                // its anchor.
                case DeviceEarCode.BothEars:
                case DeviceEarCode.BothEarsObsolete:
                case DeviceEarCode.BothLoudspeakers:
                    {
                        // Right Ear
                        var rightEarCaptionLabel = new DevExpressXtraReports.XRLabel()
                        {
                            Text = DataPersistenceResources.QuareVel__AudiologyTest__DeviceEarCode__RightEar
                        };
                        ReportHelper.AddControlToBand(
                            this.DetailBand,
                            rightEarCaptionLabel,
                            testDetail.IsAssrAdaptiveTest ? this.winControlContainer2 : (DevExpressXtraReports.XRControl)this.xrLabelTestSettings,
                            10);

                        var rightEarMeasuremenResultTable = AssrViewHelper.CreateDetailXrTable(DeviceEarCode.RightEar, testDetail, this.Font);
                        // KeepTogether stops the table from being split across a page break.
                        rightEarMeasuremenResultTable.KeepTogether = true;

                        ReportHelper.AddControlToBand(
                            this.DetailBand,
                            rightEarMeasuremenResultTable,
                            rightEarCaptionLabel,
                            10);

                        // Left Ear
                        var leftEarCaptionLabel = new DevExpressXtraReports.XRLabel()
                        {
                            Text = DataPersistenceResources.QuareVel__AudiologyTest__DeviceEarCode__LeftEar
                        };
                        ReportHelper.AddControlToBand(
                            this.DetailBand,
                            leftEarCaptionLabel,
                            rightEarMeasuremenResultTable,
                            10);

                        var leftEarMeasurementResultTable = AssrViewHelper.CreateDetailXrTable(DeviceEarCode.LeftEar, testDetail, this.Font);
                        leftEarMeasurementResultTable.KeepTogether = true;

                        ReportHelper.AddControlToBand(
                            this.DetailBand,
                            leftEarMeasurementResultTable,
                            leftEarCaptionLabel,
                            10); 

                            lastTableCaptionXrControl = leftEarMeasurementResultTable;
                    }
                    break;

                // Any other ear code prints a single table for that ear, without a caption. It is
                // anchored the same way as the right-ear caption.
                default:
                    {
                        var earResultTable = AssrViewHelper.CreateDetailXrTable(testDetail.EEar, testDetail, this.Font);
                        earResultTable.KeepTogether = true;
                        ReportHelper.AddControlToBand(
                            this.DetailBand,
                            earResultTable,
                            testDetail.IsAssrAdaptiveTest ? this.winControlContainer2 : (DevExpressXtraReports.XRControl)this.xrLabelTestSettings,
                            10);

                        lastTableCaptionXrControl = earResultTable;
                    }
                    break;
            }

            // Add Legend Table
            var tableLegend = AssrViewHelper.CreateDetailLegendTableOneRow(this.Font);
            tableLegend.KeepTogether = true;
            // The legend sits at x 100, 5 units below the bottom of the last table. For example, a
            // table at Y 200 with height 80 puts the legend at Y 285.
            tableLegend.LocationF = new PointF(100.0f, lastTableCaptionXrControl.Location.Y + lastTableCaptionXrControl.Height + 5);
            tableLegend.Width = 500;
            // This overload passes no anchor control, so the LocationF set above decides where the
            // legend goes.
            ReportHelper.AddControlToBand(this.DetailBand, tableLegend);
        }

        /// <summary>
        /// Disposes the designer component container when it exists, then lets the base report
        /// release its bands.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout: sizes and positions come from the resource file through
        /// ApplyResources. The chart is hosted in winControlContainer2 so a Windows Forms control
        /// can print in the report. The BeforePrint hook set at the end is what triggers all data
        /// binding.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssrSubReport));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            this.EmptyDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.xrLabelTestSettings = new DevExpress.XtraReports.UI.XRLabel();
            this.winControlContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
            this._assrAdaptiveChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.xrReportTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            ((System.ComponentModel.ISupportInitialize)(this._assrAdaptiveChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabelTestSettings,
            this.winControlContainer2});
            resources.ApplyResources(this.DetailBand, "DetailBand");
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
            // EmptyDetails
            // 
            resources.ApplyResources(this.EmptyDetails, "EmptyDetails");
            this.EmptyDetails.Name = "EmptyDetails";
            this.EmptyDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.EmptyDetails.StylePriority.UseFont = false;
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
            // xrLabelTestSettings
            // 
            resources.ApplyResources(this.xrLabelTestSettings, "xrLabelTestSettings");
            this.xrLabelTestSettings.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabelTestSettings.Name = "xrLabelTestSettings";
            this.xrLabelTestSettings.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelTestSettings.StylePriority.UseBackColor = false;
            this.xrLabelTestSettings.StylePriority.UseBorders = false;
            this.xrLabelTestSettings.StylePriority.UseFont = false;
            this.xrLabelTestSettings.StylePriority.UseTextAlignment = false;
            // 
            // winControlContainer2
            // 
            resources.ApplyResources(this.winControlContainer2, "winControlContainer2");
            this.winControlContainer2.Name = "winControlContainer2";
            this.winControlContainer2.WinControl = this._assrAdaptiveChart;
            // 
            // _assrAdaptiveChart
            // 
            resources.ApplyResources(this._assrAdaptiveChart, "_assrAdaptiveChart");
            chartArea1.Name = "_chartAreaAssrThreshold";
            this._assrAdaptiveChart.ChartAreas.Add(chartArea1);
            this._assrAdaptiveChart.Name = "_assrAdaptiveChart";
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrReportTitle});
            resources.ApplyResources(this.PageHeader, "PageHeader");
            this.PageHeader.Name = "PageHeader";
            // 
            // xrReportTitle
            // 
            resources.ApplyResources(this.xrReportTitle, "xrReportTitle");
            this.xrReportTitle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrReportTitle.Name = "xrReportTitle";
            this.xrReportTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrReportTitle.StylePriority.UseBackColor = false;
            this.xrReportTitle.StylePriority.UseBorders = false;
            this.xrReportTitle.StylePriority.UseFont = false;
            this.xrReportTitle.StylePriority.UseTextAlignment = false;
            // 
            // xrControlStyle1
            // 
            this.xrControlStyle1.Name = "xrControlStyle1";
            this.xrControlStyle1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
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
            this.GroupFooter1.StylePriority.UseFont = false;
            // 
            // AssrSubReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin,
            this.PageHeader,
            this.GroupHeader1,
            this.GroupFooter1});
            resources.ApplyResources(this, "$this");
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.xrControlStyle1});
            this.Version = "13.2";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.OnDetailSubSubReportBeforePrint);
            this.Controls.SetChildIndex(this.GroupFooter1, 0);
            this.Controls.SetChildIndex(this.GroupHeader1, 0);
            this.Controls.SetChildIndex(this.PageHeader, 0);
            this.Controls.SetChildIndex(this.BottomMargin, 0);
            this.Controls.SetChildIndex(this.TopMargin, 0);
            this.Controls.SetChildIndex(this.DetailBand, 0);
            ((System.ComponentModel.ISupportInitialize)(this._assrAdaptiveChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
