/*
 * A DevExpress sub-report that prints one VEMP test, building its content in its BeforePrint
 * handler from the VempTestInformation it is given. The constructor creates four helper services.
 * When printing, the handler picks an ear slot and repairs peak markers. It takes viewer settings
 * from the print parameters if the viewer's current test matches, and otherwise builds them from
 * the test. It then plots the trace chart and the amplitude chart, fills the stimulus, recording
 * and averages cells, and attaches header, footer and detail sub-reports. The settings are
 * resolved first, and one trace dictionary is shared by the plot, the detail data and the detail
 * sub-report.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using QuareVel.Logging;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.Reports;
using QuareVel.Vemp.Model;
using AudiologyTest.Viewer.WindowsForms;
using QuareVel.AudiologyTest;
using QuareVel.Vemp.Viewer.WindowsForms.Services;
using QuareVel.Vemp.Viewer.WindowsForms.Viewer;

namespace QuareVel.Vemp.Viewer.WindowsForms.Report
{
    public class VempTestReport : XtraTestSubReportBase
    {
        /// <summary>
        /// Shared logger, used here to warn when peak markers are repaired before plotting.
        /// </summary>
        protected static readonly ILogger Logger = Logging.LogFactory.Instance.Create(Logging.Log.TestPlugin);

        #region fields
        private readonly VempViewerSettingsProviderService _vempSettingsService;
        private readonly VempDetailDataProviderService _uiVempDetailDataProviderService;
        private readonly VempAmplitudeLatencyDiagramPlotService _vempAmplitudeDiagramPlotService;
        private readonly VempDiagramPlotService _vempDiagramPlotService;
        #endregion

        #region ctor
        public VempTestReport()
        {
            // Runs first so the designer controls and charts exist before any service or print
            // handler touches them.
            InitializeComponent();

            _vempSettingsService = new VempViewerSettingsProviderService();
            _vempDiagramPlotService = new VempDiagramPlotService();
            _uiVempDetailDataProviderService = new VempDetailDataProviderService();
            _vempAmplitudeDiagramPlotService = new VempAmplitudeLatencyDiagramPlotService();
        }

        #endregion

        #region reportEvents
        /// <summary>
        /// Wired to BeforePrint in InitializeComponent; everything the report shows beyond designer
        /// defaults is set here.
        /// </summary>
        private void OnDetailSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            var vempTestInformation = this.TestDetailInformation as VempTestInformation;
            // The right ear gives 0 and anything else gives 1, including a null test, since a null
            // compared with an int is false. The index selects this ear's entry in the two per-ear
            // print parameter arrays.
            var earIndex = vempTestInformation?.Ear == (int)DeviceEarCode.RightEar ? 0 : 1;
            if (this.AudiologyTestInformation == null || vempTestInformation == null)
                return;

            // The marker is read before FixPeaks runs; when FixPeaks returns true, its id and
            // firmware are logged, with firmware shown as 0 when absent.
            var peakMarker = VempTestHelper.GetLatestVempPeakMarker(vempTestInformation);

            if (VempTestHelper.FixPeaks(vempTestInformation))
                Logger.Warning("Fixed peak markers {0}, firmware {1}.", peakMarker?.Id, peakMarker?.FirmwareVersion ?? 0);

            VempViewerSettings vempViewerSettings = null;
            var needUpdateViewerSettings = false;
            // The parameter holds one nullable Guid per ear; viewer settings are reused only when
            // this ear's id equals this test's id.
            var currentTestDetailIdPara = GetPrintParameter(Signatures.PrintParameterCurrentTestDetailIdInCurrentTestViewer);
            var currentTestDetailId = currentTestDetailIdPara?.Value as Guid?[];
            if (null != currentTestDetailId && currentTestDetailId[earIndex].HasValue)
            {
                try
                {
                    needUpdateViewerSettings = currentTestDetailId[earIndex].Value == vempTestInformation.Id;
                }
                catch (System.Exception)
                {
                    // Any exception during the comparison falls back to settings built from the
                    // test itself.
                    needUpdateViewerSettings = false;
                }
            }
            if (needUpdateViewerSettings)
            {
                var vempTraceViewerSettings = (GetPrintParameter(Signatures.PrintParameterTestViewerSettings)?.Value as VempViewerSettings[]);
                vempViewerSettings = vempTraceViewerSettings[earIndex];
                if (vempViewerSettings != null)
                {
                    // Matching viewer settings are written back into the test information before
                    // plotting, so the chart reflects what the viewer showed.
                    _vempSettingsService.UpdateTestInformationSettings(vempTestInformation, vempViewerSettings);
                }
            }
            if(vempViewerSettings == null)
            {
                // Used when the ids do not match or this ear's viewer settings are null.
                vempViewerSettings = _vempSettingsService.CreateSettingsFromTestInformation(vempTestInformation);
            }

            
            var protocol = vempTestInformation.TestProtocol;
            if(protocol != null)
            {
                // The title text from resources gets "c" prepended when the protocol is 0, and "o"
                // for any other non-null value.
                xrReportTitle.Text = (protocol == 0 ? "c" : "o")
                    + xrReportTitle.Text;
            }

            var commonTestInformationReport = global::AudiologyTest.Viewer.WindowsForms.CommonTestInformationReport.CommonTestInformationSubReport.CreateCommonTestInformationSubReport(this.AudiologyTestInformation, this.TestDetailInformation);
            // Common test information is placed in a group header band above the detail.
            ReportHelper.AddGroupHeaderBand(this, commonTestInformationReport);

            // These traces are built once and reused by the chart plot, the latency data provider
            // and the detail sub-report.
            var uiVempTraces = _vempDiagramPlotService.CreateMonauralUiVempTraces(vempTestInformation, peakMarker, vempViewerSettings);

            try
            {
                this.SuspendLayout();
                _vempDiagramPlotService.PlotSingleGraph(this.vempChart, vempTestInformation, peakMarker, vempViewerSettings, uiVempTraces);

                
            }
            finally
            {
                // Runs in finally, so layout resumes even if plotting throws.
                this.ResumeLayout();
            }


            AssignRecordingOptions(vempTestInformation);

            // Called with single-element collections for this one test; the null and the two true
            // flags are passed as they stand.
            var latencyData = _uiVempDetailDataProviderService.Get(
            new List<VempTestInformation> { vempTestInformation }, new Dictionary<int, UiVempTrace>[] { uiVempTraces }, new int?[] { null }, true, true);

            // Peak-to-peak amplitudes must be stored in the settings before the next call, which
            // plots them into the vempLatency chart.
            vempViewerSettings.VempTracePeakToPeakAmplitude = latencyData.Select(d => d.PeakToPeakAmplitude).ToArray();
            _vempAmplitudeDiagramPlotService.PlotBinauralAmplitudes(new VempViewerSettings[] { vempViewerSettings }, this.vempLatency, true, false);

            UpdateStimulus(vempTestInformation.StimulusType, vempTestInformation.StimulusPolarity, vempTestInformation.Options, vempTestInformation.InterStimulusInterval);
            UpdateAverages(vempTestInformation.MaxFramesPerTrace);

            
            if (vempTestInformation != null && vempTestInformation.HasComments)
            {
                // Defaults to false when the parameter is missing or does not hold a bool.
                var hideDemographics = GetPrintParameter(Signatures.PrintParameterHidePatientDemographics)?.Value as bool? ?? false;
                var commentReport = global::AudiologyTest.Viewer.WindowsForms.TestCommentsReport.TestCommentSubReport.CreateTestCommentReport(vempTestInformation, hideDemographics);
                ReportHelper.AddReportFooterBand(this, commentReport);
            }

            var report = new VempDetailInformationSubReport();
            if (report != null)
            {
                // The detail sub-report receives all of this report's print parameters plus the
                // traces under its own parameter name.
                report.SetPrintParameter(PrintParameters);
                report.AddPrintParameter(new PrintParameter { Name = VempDetailInformationSubReport.PrintParameterUiVempTraces, Value = uiVempTraces });
                ReportHelper.AddReportDetailBand(this, report);
            }
        }

        private void UpdateVempLatenciesGrid(VempTestInformation vempTestInformation, ObservableCollection<Viewer.VempDetailsViewer.VempDetailsUiData> vempDetailData)
        {
            try
            {
                this.SuspendLayout();
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Lo and hi cut are fixed texts and the AC filter always shows the enabled resource text.
        /// The EMG range prints the first two list entries, so a list of 50 and 500 gives "50 µV -
        /// 500 µV", and "--" is shown when the list is null.
        /// </summary>
        private void AssignRecordingOptions(VempTestInformation vempTestInformation)
        {
            this.xrLoCut.Text = "10 Hz";
            this.xrHiCut.Text = "840 Hz";
            this.xrAcFilter.Text = QuareVel.Properties.PathTestResources.Option_Enabled;
            this.xrEmgRange.Text = vempTestInformation.EmgLimitVoltagesList != null ? String.Format("{0} µV - {1} µV", vempTestInformation.EmgLimitVoltagesList[0], vempTestInformation.EmgLimitVoltagesList[1]) : "--"; 
        }

        /// <summary>
        /// Each null argument shows the not-available text, except the rate, which is left blank.
        /// </summary>
        private void UpdateStimulus(int? stimulusType, int? stimulusPolarity, int? options, int? interStimulusInterval)
        {
            var notAvailable = QuareVel.Properties.PriroVel.VempInformationViewer_NotAvailableText;
            var s = stimulusType == null ? notAvailable : QuareVel.PatientManagement.TestHelper.GetStimulusTypeName(stimulusType);
            if (QuareVel.PatientManagement.TestHelper.IsVempOptionEnabled(options, AudiologyTest.VempOptions.AllowFrequencyChange))
            {
                // With AllowFrequencyChange set, parenthesised text ending in "Hz" is removed, for
                // example "Tone Burst (500 Hz)" becomes "Tone Burst ". The greedy match also spans
                // any earlier "(" on the line.
                s = System.Text.RegularExpressions.Regex.Replace(s, @"\(.*Hz\)", "");
            }
            this.xrStimulusTypeValue.Text = s;
            this.xrStimulusPolarityValue.Text = stimulusPolarity == null ? notAvailable : QuareVel.PatientManagement.TestHelper.GetStimulusPolarityName(stimulusPolarity);
            // The rate is 4000.0 divided by the interval, shown with one decimal: an interval of
            // 400 gives "10.0 Hz".
            this.xrStimulusIntervalValue.Text = interStimulusInterval == null ? "" : string.Format("{0:F1} Hz", 4000.0 / interStimulusInterval);

            // Convert runs only on a non-null value; the option name text then has each listed
            // VempOptions member name swapped for its resource text.
            s = options == null ? notAvailable : QuareVel.PatientManagement.TestHelper.GetVempOptionName(Convert.ToInt32(options));
            s = s.Replace(AudiologyTest.VempOptions.Jitter.ToString(), QuareVel.Properties.PathTestResources.VempOptionParameter_Jitter)
                .Replace(AudiologyTest.VempOptions.AllowFrequencyChange.ToString(), QuareVel.Properties.PathTestResources.VempOptionParameter_AllowFrequencyChange)
                .Replace(AudiologyTest.VempOptions.AutoProceed.ToString(), QuareVel.Properties.PathTestResources.VempOptionParameter_AutoProceed)
                .Replace(AudiologyTest.VempOptions.AutoStop.ToString(), QuareVel.Properties.PathTestResources.VempOptionParameter_AutoStop)
                .Replace(AudiologyTest.VempOptions.InvertRightPolarity.ToString(), QuareVel.Properties.PathTestResources.VempOptionParameter_InvertRightPolarity);
            this.xrStimulusOptionsValue.Text = s;
        }

        /// <summary>
        /// Shows the frame count as plain text, or the not-available text when null.
        /// </summary>
        private void UpdateAverages(int? maxFramesPerTrace)
        {
            try
            {
                this.SuspendLayout();

                this.xrAveragesValue.Text = maxFramesPerTrace == null ? QuareVel.Properties.PriroVel.VempInformationViewer_NotAvailableText : String.Format("{0}", maxFramesPerTrace);
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        #endregion

        #region designer generated code

        /// <summary>
        /// Disposes the designer container, if one was created, before the base report.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components = null;
        private DevExpress.XtraReports.UI.DetailBand EmptyDetails;
        private TopMarginBand topMarginBand1;
        private BottomMarginBand bottomMarginBand1;
        private XRLabel xrReportTitle;
        private XRControlStyle xrControlStyle1;
        private WinControlContainer winControlContainer1;
        /// <summary>
        /// Amplitude chart hosted in winControlContainer1 and filled by PlotBinauralAmplitudes.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart vempLatency;
        private GroupHeaderBand GroupHeader1;
        private ReportHeaderBand ReportHeader;
        private XRTable xrTableRecordOptions;
        private XRTableRow xrTableRow4;
        private XRTableCell xrLabelRecordingOptions;
        private XRTableRow xrTableRow5;
        private XRTableCell xrLabelLoCut;
        private XRTableCell xrLoCut;
        private XRTableCell xrLabelHiCut;
        private XRTableCell xrHiCut;
        private XRTableRow xrTableRow6;
        private XRTableCell xrLabelAcFilter;
        private XRTableCell xrAcFilter;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrLabelStimulusType;
        private XRTableCell xrStimulusTypeValue;
        private XRTableCell xrBlank1;
        private XRTableCell xrLabelStimulusPolaraity;
        private XRTableCell xrStimulusPolarityValue;
        private XRTableRow xrTableRow2;
        private XRTableCell xrLabelStimulusRate;
        private XRTableCell xrStimulusIntervalValue;
        private XRTableCell xrBlank2;
        private XRTableCell xrLabelAverages;
        private XRTableCell xrAveragesValue;
        private XRTableRow xrTableRow3;
        private XRTableCell xrLabelStimulusOption;
        private XRTableCell xrStimulusOptionsValue;
        private WinControlContainer vempChartContainer;
        /// <summary>
        /// Trace chart hosted in vempChartContainer and filled by PlotSingleGraph.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart vempChart;
        private PageFooterBand PageFooter;
        private XRTable xrEcgResults;
        private XRTableRow xrTableRow8;
        private XRTableCell xrSp;
        private XRTableRow xrTableRow9;
        private XRTableCell xrSpAp;
        private XRTableCell xrTableCell9;
        private XRTableCell xrAp;
        private XRTableRow xrTableRow7;
        private XRTableCell xrLabelEmgRange;
        private XRTableCell xrEmgRange;

        /// <summary>
        /// Builds the bands, tables and both charts, and takes most sizes, positions and label
        /// texts from the resource file. It also hooks the BeforePrint handler. BeginInit and
        /// EndInit bracket the setup so the charts and tables apply their properties together.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VempTestReport));
            this.EmptyDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.xrReportTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.vempLatency = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.vempChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.vempChartContainer = new DevExpress.XtraReports.UI.WinControlContainer();
            this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrLabelStimulusType = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrStimulusTypeValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrBlank1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrLabelStimulusPolaraity = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrStimulusPolarityValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrLabelStimulusRate = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrStimulusIntervalValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrBlank2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrLabelAverages = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrAveragesValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrLabelStimulusOption = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrStimulusOptionsValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRecordOptions = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow4 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrLabelRecordingOptions = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow5 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrLabelLoCut = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrLoCut = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrLabelHiCut = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrHiCut = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow6 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrLabelAcFilter = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrAcFilter = new DevExpress.XtraReports.UI.XRTableCell();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.xrEcgResults = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow8 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrSp = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrAp = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow9 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrSpAp = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow7 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrLabelEmgRange = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrEmgRange = new DevExpress.XtraReports.UI.XRTableCell();
            ((System.ComponentModel.ISupportInitialize)(this.vempLatency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vempChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableRecordOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrEcgResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrEcgResults,
            this.xrTableRecordOptions,
            this.xrTable1,
            this.vempChartContainer,
            this.winControlContainer1});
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
            // winControlContainer1
            // 
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this.vempLatency;
            // 
            // vempLatency
            // 
            chartArea1.Name = "ChartArea1";
            this.vempLatency.ChartAreas.Add(chartArea1);
            resources.ApplyResources(this.vempLatency, "vempLatency");
            this.vempLatency.Name = "vempLatency";
            // 
            // GroupHeader1
            // 
            resources.ApplyResources(this.GroupHeader1, "GroupHeader1");
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrReportTitle});
            resources.ApplyResources(this.ReportHeader, "ReportHeader");
            this.ReportHeader.Name = "ReportHeader";
            // 
            // vempChart
            // 
            this.vempChart.BorderlineColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.vempChart, "vempChart");
            this.vempChart.Name = "vempChart";
            // 
            // vempChartContainer
            // 
            resources.ApplyResources(this.vempChartContainer, "vempChartContainer");
            this.vempChartContainer.Name = "vempChartContainer";
            this.vempChartContainer.WinControl = this.vempChart;
            // 
            // xrTable1
            // 
            resources.ApplyResources(this.xrTable1, "xrTable1");
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1,
            this.xrTableRow2,
            this.xrTableRow3});
            this.xrTable1.StylePriority.UseFont = false;
            this.xrTable1.StylePriority.UseTextAlignment = false;
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrLabelStimulusType,
            this.xrStimulusTypeValue,
            this.xrBlank1,
            this.xrLabelStimulusPolaraity,
            this.xrStimulusPolarityValue});
            this.xrTableRow1.Name = "xrTableRow1";
            resources.ApplyResources(this.xrTableRow1, "xrTableRow1");
            // 
            // xrLabelStimulusType
            // 
            this.xrLabelStimulusType.Multiline = true;
            this.xrLabelStimulusType.Name = "xrLabelStimulusType";
            this.xrLabelStimulusType.StylePriority.UseFont = false;
            this.xrLabelStimulusType.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrLabelStimulusType, "xrLabelStimulusType");
            // 
            // xrStimulusTypeValue
            // 
            resources.ApplyResources(this.xrStimulusTypeValue, "xrStimulusTypeValue");
            this.xrStimulusTypeValue.Multiline = true;
            this.xrStimulusTypeValue.Name = "xrStimulusTypeValue";
            this.xrStimulusTypeValue.StylePriority.UseFont = false;
            // 
            // xrBlank1
            // 
            this.xrBlank1.Multiline = true;
            this.xrBlank1.Name = "xrBlank1";
            this.xrBlank1.StylePriority.UseFont = false;
            resources.ApplyResources(this.xrBlank1, "xrBlank1");
            // 
            // xrLabelStimulusPolaraity
            // 
            this.xrLabelStimulusPolaraity.Multiline = true;
            this.xrLabelStimulusPolaraity.Name = "xrLabelStimulusPolaraity";
            this.xrLabelStimulusPolaraity.StylePriority.UseFont = false;
            this.xrLabelStimulusPolaraity.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrLabelStimulusPolaraity, "xrLabelStimulusPolaraity");
            // 
            // xrStimulusPolarityValue
            // 
            resources.ApplyResources(this.xrStimulusPolarityValue, "xrStimulusPolarityValue");
            this.xrStimulusPolarityValue.Multiline = true;
            this.xrStimulusPolarityValue.Name = "xrStimulusPolarityValue";
            this.xrStimulusPolarityValue.StylePriority.UseFont = false;
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrLabelStimulusRate,
            this.xrStimulusIntervalValue,
            this.xrBlank2,
            this.xrLabelAverages,
            this.xrAveragesValue});
            this.xrTableRow2.Name = "xrTableRow2";
            resources.ApplyResources(this.xrTableRow2, "xrTableRow2");
            // 
            // xrLabelStimulusRate
            // 
            this.xrLabelStimulusRate.Multiline = true;
            this.xrLabelStimulusRate.Name = "xrLabelStimulusRate";
            this.xrLabelStimulusRate.StylePriority.UseFont = false;
            this.xrLabelStimulusRate.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrLabelStimulusRate, "xrLabelStimulusRate");
            // 
            // xrStimulusIntervalValue
            // 
            resources.ApplyResources(this.xrStimulusIntervalValue, "xrStimulusIntervalValue");
            this.xrStimulusIntervalValue.Multiline = true;
            this.xrStimulusIntervalValue.Name = "xrStimulusIntervalValue";
            this.xrStimulusIntervalValue.StylePriority.UseFont = false;
            // 
            // xrBlank2
            // 
            this.xrBlank2.Multiline = true;
            this.xrBlank2.Name = "xrBlank2";
            this.xrBlank2.StylePriority.UseFont = false;
            resources.ApplyResources(this.xrBlank2, "xrBlank2");
            // 
            // xrLabelAverages
            // 
            this.xrLabelAverages.Multiline = true;
            this.xrLabelAverages.Name = "xrLabelAverages";
            this.xrLabelAverages.StylePriority.UseFont = false;
            this.xrLabelAverages.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrLabelAverages, "xrLabelAverages");
            // 
            // xrAveragesValue
            // 
            resources.ApplyResources(this.xrAveragesValue, "xrAveragesValue");
            this.xrAveragesValue.Multiline = true;
            this.xrAveragesValue.Name = "xrAveragesValue";
            this.xrAveragesValue.StylePriority.UseFont = false;
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrLabelStimulusOption,
            this.xrStimulusOptionsValue});
            this.xrTableRow3.Name = "xrTableRow3";
            resources.ApplyResources(this.xrTableRow3, "xrTableRow3");
            // 
            // xrLabelStimulusOption
            // 
            this.xrLabelStimulusOption.Multiline = true;
            this.xrLabelStimulusOption.Name = "xrLabelStimulusOption";
            this.xrLabelStimulusOption.StylePriority.UseFont = false;
            this.xrLabelStimulusOption.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrLabelStimulusOption, "xrLabelStimulusOption");
            // 
            // xrStimulusOptionsValue
            // 
            resources.ApplyResources(this.xrStimulusOptionsValue, "xrStimulusOptionsValue");
            this.xrStimulusOptionsValue.Multiline = true;
            this.xrStimulusOptionsValue.Name = "xrStimulusOptionsValue";
            this.xrStimulusOptionsValue.StylePriority.UseFont = false;
            // 
            // xrTableRecordOptions
            // 
            resources.ApplyResources(this.xrTableRecordOptions, "xrTableRecordOptions");
            this.xrTableRecordOptions.Name = "xrTableRecordOptions";
            this.xrTableRecordOptions.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.xrTableRecordOptions.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow4,
            this.xrTableRow5,
            this.xrTableRow6,
            this.xrTableRow7});
            this.xrTableRecordOptions.StylePriority.UseFont = false;
            this.xrTableRecordOptions.StylePriority.UseTextAlignment = false;
            // 
            // xrTableRow4
            // 
            this.xrTableRow4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrLabelRecordingOptions});
            this.xrTableRow4.Name = "xrTableRow4";
            resources.ApplyResources(this.xrTableRow4, "xrTableRow4");
            // 
            // xrLabelRecordingOptions
            // 
            this.xrLabelRecordingOptions.Multiline = true;
            this.xrLabelRecordingOptions.Name = "xrLabelRecordingOptions";
            this.xrLabelRecordingOptions.StylePriority.UseFont = false;
            resources.ApplyResources(this.xrLabelRecordingOptions, "xrLabelRecordingOptions");
            // 
            // xrTableRow5
            // 
            this.xrTableRow5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrLabelLoCut,
            this.xrLoCut,
            this.xrLabelHiCut,
            this.xrHiCut});
            this.xrTableRow5.Name = "xrTableRow5";
            resources.ApplyResources(this.xrTableRow5, "xrTableRow5");
            // 
            // xrLabelLoCut
            // 
            this.xrLabelLoCut.Multiline = true;
            this.xrLabelLoCut.Name = "xrLabelLoCut";
            this.xrLabelLoCut.StylePriority.UseFont = false;
            this.xrLabelLoCut.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrLabelLoCut, "xrLabelLoCut");
            // 
            // xrLoCut
            // 
            this.xrLoCut.Multiline = true;
            this.xrLoCut.Name = "xrLoCut";
            this.xrLoCut.StylePriority.UseFont = false;
            resources.ApplyResources(this.xrLoCut, "xrLoCut");
            // 
            // xrLabelHiCut
            // 
            this.xrLabelHiCut.Multiline = true;
            this.xrLabelHiCut.Name = "xrLabelHiCut";
            this.xrLabelHiCut.StylePriority.UseFont = false;
            this.xrLabelHiCut.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrLabelHiCut, "xrLabelHiCut");
            // 
            // xrHiCut
            // 
            this.xrHiCut.Multiline = true;
            this.xrHiCut.Name = "xrHiCut";
            this.xrHiCut.StylePriority.UseFont = false;
            resources.ApplyResources(this.xrHiCut, "xrHiCut");
            // 
            // xrTableRow6
            // 
            this.xrTableRow6.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrLabelAcFilter,
            this.xrAcFilter});
            this.xrTableRow6.Name = "xrTableRow6";
            resources.ApplyResources(this.xrTableRow6, "xrTableRow6");
            // 
            // xrLabelAcFilter
            // 
            this.xrLabelAcFilter.Multiline = true;
            this.xrLabelAcFilter.Name = "xrLabelAcFilter";
            this.xrLabelAcFilter.StylePriority.UseFont = false;
            this.xrLabelAcFilter.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrLabelAcFilter, "xrLabelAcFilter");
            // 
            // xrAcFilter
            // 
            this.xrAcFilter.Multiline = true;
            this.xrAcFilter.Name = "xrAcFilter";
            this.xrAcFilter.StylePriority.UseFont = false;
            resources.ApplyResources(this.xrAcFilter, "xrAcFilter");
            // 
            // PageFooter
            // 
            resources.ApplyResources(this.PageFooter, "PageFooter");
            this.PageFooter.Name = "PageFooter";
            // 
            // xrEcgResults
            // 
            resources.ApplyResources(this.xrEcgResults, "xrEcgResults");
            this.xrEcgResults.Name = "xrEcgResults";
            this.xrEcgResults.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.xrEcgResults.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow8,
            this.xrTableRow9});
            this.xrEcgResults.StylePriority.UseFont = false;
            this.xrEcgResults.StylePriority.UseTextAlignment = false;
            // 
            // xrTableRow8
            // 
            this.xrTableRow8.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrSp,
            this.xrAp});
            this.xrTableRow8.Name = "xrTableRow8";
            resources.ApplyResources(this.xrTableRow8, "xrTableRow8");
            // 
            // xrSp
            // 
            this.xrSp.Multiline = true;
            this.xrSp.Name = "xrSp";
            this.xrSp.StylePriority.UseFont = false;
            resources.ApplyResources(this.xrSp, "xrSp");
            // 
            // xrAp
            // 
            this.xrAp.Multiline = true;
            this.xrAp.Name = "xrAp";
            this.xrAp.StylePriority.UseFont = false;
            resources.ApplyResources(this.xrAp, "xrAp");
            // 
            // xrTableRow9
            // 
            this.xrTableRow9.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrSpAp,
            this.xrTableCell9});
            this.xrTableRow9.Name = "xrTableRow9";
            resources.ApplyResources(this.xrTableRow9, "xrTableRow9");
            // 
            // xrSpAp
            // 
            this.xrSpAp.Multiline = true;
            this.xrSpAp.Name = "xrSpAp";
            this.xrSpAp.StylePriority.UseFont = false;
            resources.ApplyResources(this.xrSpAp, "xrSpAp");
            // 
            // xrTableCell9
            // 
            this.xrTableCell9.Multiline = true;
            this.xrTableCell9.Name = "xrTableCell9";
            this.xrTableCell9.StylePriority.UseFont = false;
            resources.ApplyResources(this.xrTableCell9, "xrTableCell9");
            // 
            // xrTableRow7
            // 
            this.xrTableRow7.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrLabelEmgRange,
            this.xrEmgRange});
            this.xrTableRow7.Name = "xrTableRow7";
            resources.ApplyResources(this.xrTableRow7, "xrTableRow7");
            // 
            // xrLabelEmgRange
            // 
            this.xrLabelEmgRange.Name = "xrLabelEmgRange";
            this.xrLabelEmgRange.StylePriority.UseFont = false;
            this.xrLabelEmgRange.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(this.xrLabelEmgRange, "xrLabelEmgRange");
            // 
            // xrEmgRange
            // 
            this.xrEmgRange.Name = "xrEmgRange";
            resources.ApplyResources(this.xrEmgRange, "xrEmgRange");
            // 
            // VempTestReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin,
            this.GroupHeader1,
            this.ReportHeader,
            this.PageFooter});
            resources.ApplyResources(this, "$this");
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.xrControlStyle1});
            this.Version = "13.2";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.OnDetailSubSubReportBeforePrint);
            this.Controls.SetChildIndex(this.PageFooter, 0);
            this.Controls.SetChildIndex(this.ReportHeader, 0);
            this.Controls.SetChildIndex(this.GroupHeader1, 0);
            this.Controls.SetChildIndex(this.BottomMargin, 0);
            this.Controls.SetChildIndex(this.TopMargin, 0);
            this.Controls.SetChildIndex(this.DetailBand, 0);
            ((System.ComponentModel.ISupportInitialize)(this.vempLatency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vempChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableRecordOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrEcgResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        #endregion
    }
}
