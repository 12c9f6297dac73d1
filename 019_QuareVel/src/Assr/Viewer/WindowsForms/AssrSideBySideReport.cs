/*
 * Lays out a printed ASSR test report. The BeforePrint handler, wired up in InitializeComponent,
 * reads the test details and fills the header labels and the settings text. It then removes the
 * controls the test does not use, draws the adaptive threshold charts when needed, and adds one
 * results table per shown ear. The designer layout starts with the controls for both ears in the
 * detail band. The handler only ever removes controls from that layout, so it shapes the report
 * for single-ear or non-adaptive tests.
 */
namespace QuareVel.Assr.Viewer.WindowsForms
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.Contracts;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.UI;
    using global::AudiologyTest.Viewer.WindowsForms;
    using QuareVel.AudiologyTest;
    using QuareVel.UserInterface.WindowsForms.Reports;
    using QuareVel.PatientManagement;
    using QuareVel.UserInterface;
    using QuareVel.UserInterface.WindowsForms;
    
    public class AssrSideBySideReport : XtraSideBySideTestReportBase
    {
        public AssrSideBySideReport()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs once before printing. If the test detail is not an AssrTestInformation, the band is
        /// left exactly as the designer built it.
        /// </summary>
        private void OnDetailSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            Contract.Requires<ArgumentNullException>(this.AudiologyTestInformation != null);
            Contract.Requires<ArgumentNullException>(this.TestDetailInformation != null);


            // These values are the only difference between the two ApplySideBySideHeader calls
            // below: the first header gets 112 and the second gets 7.
            Int32? fullHeight = 112;
            Int32? topHeight = 7;
            // Returns before any layout change, so a missing test leaves the designer layout in
            // place even when the contract checks above are not enforced.
            if (this.AudiologyTestInformation == null) return;

            var testDetailInfo = this.TestDetailInformation as AssrTestInformation;
            if (testDetailInfo != null)
            {
                ReportHelper.ApplySideBySideHeader(
                    this.labelHeader,
                    this.AudiologyTestInformation.TestName,
                    testDetailInfo.TestTimeStamp,
                    fullHeight,
                    testDetailInfo.TestResult,
                    testDetailInfo.TransducerTypeList,
                    testDetailInfo.TransducerSerialNumberList);


                ReportHelper.ApplySideBySideHeader(
                    this.labelHeader2,
                    this.AudiologyTestInformation.TestName,
                    testDetailInfo.TestTimeStamp,
                    topHeight,
                    testDetailInfo.TestResult,
                    testDetailInfo.TransducerTypeList,
                    testDetailInfo.TransducerSerialNumberList);

                var testSettingStr = TestSettingViewer.AddStimBandwidthSetting(
                    testDetailInfo.AssrSetting?.AdaptiveMode, null);

                var testParameters = AssrViewHelper.GetTestParameterSummary(testDetailInfo.AssrPointList);
                // The left label gets a copy of the same text, but it stays in the report only for
                // both-ears tests; single-ear tests remove it further down.
                this.xrRightEarTestSettings.Text = String.Format("{0} | Stim: {1}", testParameters, testSettingStr);
                this.xrLeftEarTestSettings.Text = this.xrRightEarTestSettings.Text;

                // Without the adaptive charts both containers are removed and the band is shrunk
                // to 50. The tables added later are then positioned against the settings labels
                // instead of the chart containers.
                if (!testDetailInfo.IsAssrAdaptiveTest)
                {
                    ReportHelper.RemoveControlFromBand(DetailBand, this.assrAdaptiveChartContainer);
                    ReportHelper.RemoveControlFromBand(DetailBand, this.assrAdaptiveChartContainer2);
                    DetailBand.Height = 50;
                }

                if (testDetailInfo.IsAssrAdaptiveTest)
                {
                    AssrViewHelper.InitializeAssrAdaptiveChart(this._assrAdaptiveChart);

                    // A both-ears test holds the data of both ears, so each chart shows one
                    // ear.
                    if (testDetailInfo.EEar == DeviceEarCode.BothEars)
                    {
                        AssrViewHelper.InitializeAssrAdaptiveChart(this._assrAdaptiveChart2);
                        AssrViewHelper.UpdateAssrThresholdChart(testDetailInfo, this._assrAdaptiveChart, DeviceEarCode.RightEar);
                        AssrViewHelper.UpdateAssrThresholdChart(testDetailInfo, this._assrAdaptiveChart2, DeviceEarCode.LeftEar);
                    }
                    else
                    {
                        // A single-ear test keeps only the first chart and header. A null ear
                        // falls back to BothEars when the chart is updated.
                        ReportHelper.RemoveControlFromBand(DetailBand, this.assrAdaptiveChartContainer2);
                        ReportHelper.RemoveControlFromBand(DetailBand, this.labelHeader2);
                        AssrViewHelper.UpdateAssrThresholdChart(testDetailInfo, this._assrAdaptiveChart, testDetailInfo.EEar ?? DeviceEarCode.BothEars);
                    }
                }

                // If the data is for both ears, the report is configured side-by-side
                if (testDetailInfo.EEar == DeviceEarCode.BothEars)
                {
                    // Add the Test Results.
                    var rightEarTable = AssrViewHelper.CreateDetailXrTable(DeviceEarCode.RightEar, testDetailInfo, this.Font);
                    // The anchor control must be one still in the band: the settings label for
                    // non-adaptive tests, or otherwise the chart container for the same ear.
                    ReportHelper.AddControlToBand(
                        DetailBand,
                        rightEarTable,
                        !testDetailInfo.IsAssrAdaptiveTest ? this.xrRightEarTestSettings : this.assrAdaptiveChartContainer,
                        10);

                    var leftEarTable = AssrViewHelper.CreateDetailXrTable(DeviceEarCode.LeftEar, testDetailInfo, this.Font);
                    ReportHelper.AddControlToBand(
                        DetailBand,
                        leftEarTable,
                        !testDetailInfo.IsAssrAdaptiveTest ? this.xrLeftEarTestSettings : this.assrAdaptiveChartContainer2,
                        10);
                }
                else
                {
                    // For a single ear the left column's header and settings are dropped. The
                    // table is built from EEar as stored, which may be null here.
                    ReportHelper.RemoveControlFromBand(DetailBand, this.labelHeader2);
                    ReportHelper.RemoveControlFromBand(DetailBand, this.xrLeftEarTestSettings);

                    var sideTable = AssrViewHelper.CreateDetailXrTable(testDetailInfo.EEar, testDetailInfo, this.Font);

                    ReportHelper.AddControlToBand(
                        DetailBand,
                        sideTable,
                        !testDetailInfo.IsAssrAdaptiveTest ? this.xrRightEarTestSettings : this.assrAdaptiveChartContainer,
                        10);
                }
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            // components is never assigned in the code shown, so this check keeps Dispose from
            // failing when it is null.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds all six controls to DetailBand, with their sizes and positions taken from the
        /// resource file. It also attaches the BeforePrint handler, without which none of the
        /// per-test layout above would run.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssrSideBySideReport));
            this.EmptyDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.testProtocolDetail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.labelHeader2 = new DevExpress.XtraReports.UI.XRLabel();
            this.assrAdaptiveChartContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
            this._assrAdaptiveChart2 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.labelHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.assrAdaptiveChartContainer = new DevExpress.XtraReports.UI.WinControlContainer();
            this._assrAdaptiveChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.xrRightEarTestSettings = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLeftEarTestSettings = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this._assrAdaptiveChart2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._assrAdaptiveChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLeftEarTestSettings,
            this.xrRightEarTestSettings,
            this.assrAdaptiveChartContainer,
            this.labelHeader2,
            this.labelHeader,
            this.assrAdaptiveChartContainer2});
            resources.ApplyResources(this.DetailBand, "DetailBand");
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
            // EmptyDetails
            // 
            resources.ApplyResources(this.EmptyDetails, "EmptyDetails");
            this.EmptyDetails.Name = "EmptyDetails";
            this.EmptyDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.EmptyDetails.StylePriority.UseFont = false;
            // 
            // testProtocolDetail
            // 
            resources.ApplyResources(this.testProtocolDetail, "testProtocolDetail");
            this.testProtocolDetail.Name = "testProtocolDetail";
            // 
            // xrControlStyle1
            // 
            this.xrControlStyle1.Name = "xrControlStyle1";
            this.xrControlStyle1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // labelHeader2
            // 
            resources.ApplyResources(this.labelHeader2, "labelHeader2");
            this.labelHeader2.KeepTogether = true;
            this.labelHeader2.Name = "labelHeader2";
            this.labelHeader2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelHeader2.StylePriority.UseBackColor = false;
            this.labelHeader2.StylePriority.UseFont = false;
            this.labelHeader2.StylePriority.UseTextAlignment = false;
            // 
            // assrAdaptiveChartContainer2
            // 
            resources.ApplyResources(this.assrAdaptiveChartContainer2, "assrAdaptiveChartContainer2");
            this.assrAdaptiveChartContainer2.Name = "assrAdaptiveChartContainer2";
            this.assrAdaptiveChartContainer2.WinControl = this._assrAdaptiveChart2;
            // 
            // _assrAdaptiveChart2
            // 
            resources.ApplyResources(this._assrAdaptiveChart2, "_assrAdaptiveChart2");
            chartArea1.Name = "_chartAreaAssrThreshold";
            this._assrAdaptiveChart2.ChartAreas.Add(chartArea1);
            this._assrAdaptiveChart2.Name = "_assrAdaptiveChart2";
            // 
            // labelHeader
            // 
            resources.ApplyResources(this.labelHeader, "labelHeader");
            this.labelHeader.KeepTogether = true;
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelHeader.StylePriority.UseBackColor = false;
            this.labelHeader.StylePriority.UseFont = false;
            this.labelHeader.StylePriority.UseTextAlignment = false;
            // 
            // assrAdaptiveChartContainer
            // 
            resources.ApplyResources(this.assrAdaptiveChartContainer, "assrAdaptiveChartContainer");
            this.assrAdaptiveChartContainer.Name = "assrAdaptiveChartContainer";
            this.assrAdaptiveChartContainer.WinControl = this._assrAdaptiveChart;
            // 
            // _assrAdaptiveChart
            // 
            resources.ApplyResources(this._assrAdaptiveChart, "_assrAdaptiveChart");
            chartArea2.Name = "_chartAreaAssrThreshold";
            this._assrAdaptiveChart.ChartAreas.Add(chartArea2);
            this._assrAdaptiveChart.Name = "_assrAdaptiveChart";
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
            // xrRightEarTestSettings
            // 
            resources.ApplyResources(this.xrRightEarTestSettings, "xrRightEarTestSettings");
            this.xrRightEarTestSettings.KeepTogether = true;
            this.xrRightEarTestSettings.Multiline = true;
            this.xrRightEarTestSettings.Name = "xrRightEarTestSettings";
            this.xrRightEarTestSettings.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrRightEarTestSettings.StylePriority.UseBackColor = false;
            this.xrRightEarTestSettings.StylePriority.UseFont = false;
            this.xrRightEarTestSettings.StylePriority.UseTextAlignment = false;
            // 
            // xrLeftEarTestSettings
            // 
            resources.ApplyResources(this.xrLeftEarTestSettings, "xrLeftEarTestSettings");
            this.xrLeftEarTestSettings.KeepTogether = true;
            this.xrLeftEarTestSettings.Multiline = true;
            this.xrLeftEarTestSettings.Name = "xrLeftEarTestSettings";
            this.xrLeftEarTestSettings.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLeftEarTestSettings.StylePriority.UseBackColor = false;
            this.xrLeftEarTestSettings.StylePriority.UseFont = false;
            this.xrLeftEarTestSettings.StylePriority.UseTextAlignment = false;
            // 
            // AssrSideBySideReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin});
            resources.ApplyResources(this, "$this");
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.xrControlStyle1});
            this.Version = "13.2";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.OnDetailSubSubReportBeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this._assrAdaptiveChart2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._assrAdaptiveChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        private IContainer components;

        private DetailBand EmptyDetails;
        
        private DetailBand testProtocolDetail;
        
        private XRControlStyle xrControlStyle1;
        
        /// <summary>
        /// Wraps the Windows Forms chart so the report can print it. The handler removes this
        /// container for non-adaptive tests.
        /// </summary>
        private WinControlContainer assrAdaptiveChartContainer;

        private Chart _assrAdaptiveChart;

        private XRLabel labelHeader;

        private TopMarginBand topMarginBand1;

        private BottomMarginBand bottomMarginBand1;

        /// <summary>
        /// Holds the left-ear chart, which is kept only when an adaptive test covers both ears.
        /// </summary>
        private WinControlContainer assrAdaptiveChartContainer2;

        private Chart _assrAdaptiveChart2;

        private XRLabel labelHeader2;

        /// <summary>
        /// Its text is shared with xrLeftEarTestSettings. It also serves as the table anchor for
        /// non-adaptive tests.
        /// </summary>
        private XRLabel xrRightEarTestSettings;

        private XRLabel xrLeftEarTestSettings;
    }
}
