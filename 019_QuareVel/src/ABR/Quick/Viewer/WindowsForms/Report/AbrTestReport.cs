/*
 * Fills in a DevExpress sub-report for one ABR-family test just before it prints. It picks a title
 * by test kind, chooses viewer settings, plots the waveform chart and, for one kind, a
 * level–latency chart, and writes stimulus and recording options into table cells. All of this
 * runs in the BeforePrint handler, which also attaches further reports as bands: common test
 * information as a group header, comments as a report footer and a detail-data report in the
 * detail band. The traces returned by the waveform plot are passed on to the detail-data provider,
 * the level–latency plot and the detail sub-report.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using QuareVel.Abr.Viewer.WindowsForms.Services;
using QuareVel.AbrQuick;
using QuareVel.AbrQuick.Viewer.WindowsForms.Viewer;
using QuareVel.Abr.Model;
using QuareVel.Logging;
using QuareVel.AudiologyTest;
using QuareVel.PatientManagement;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.Reports;
using AudiologyTest.Viewer.WindowsForms.CommonTestInformationReport;
using AudiologyTest.Viewer.WindowsForms.TestCommentsReport;
using QuareVel.Abr.Viewer.WindowsForms.Viewer.AbrDetailsViewer;


using QuareVel.Abr.Model.NormArea;

using QuareVel.Properties;

namespace QuareVel.ABR.Quick.Viewer.WindowsForms.Report
{
    /// <summary>
    /// TestDetailInformation, AudiologyTestInformation and the print parameters must be available
    /// when printing starts; the handler leaves the designer layout unchanged if either information
    /// object is missing.
    /// </summary>
    public class AbrTestReport : XtraTestSubReportBase
    {
        /// <summary>
        /// Static, so one logger serves every report instance; it records when jewett markers had
        /// to be repaired before plotting.
        /// </summary>
        protected static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        /// <summary>
        /// Either receives the viewer's own settings through Set or builds fresh settings from the
        /// test.
        /// </summary>
        private readonly AbrViewerSettingsProviderService _abrSettingsService;
        /// <summary>
        /// Called once per print with the traces produced by the waveform plot.
        /// </summary>
        private readonly AbrDetailDataProviderService _uiAbrDetailDataProviderService;
        /// <summary>
        /// Draws into abrLatency, but only for tests that are none of quick ABR, eABR or ECochG.
        /// </summary>
        private readonly LevelLatencyDiagramPlotService _levelLatencyDiagramPlotService;
        /// <summary>
        /// Draws waveforms into abrChart and returns the traces keyed by int together with the
        /// norm-area set.
        /// </summary>
        private readonly AbrDiagramPlotService _abrDiagramPlotService;
        

        public AbrTestReport()
        {
            // Must run first: it creates the bands and cells the handler writes to and wires the
            // BeforePrint handler.
            InitializeComponent();

            _abrSettingsService = new AbrViewerSettingsProviderService();
            _abrDiagramPlotService = new AbrDiagramPlotService();
            _uiAbrDetailDataProviderService = new AbrDetailDataProviderService();
            _levelLatencyDiagramPlotService = new LevelLatencyDiagramPlotService();
        }

        // -------------------------------------------------------------------------------------------------

        private void OnDetailSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            // The as-cast yields null for other test types, so such tests make the handler return
            // early.
            var testInformation = TestDetailInformation as AbrQuickTestInformation;
            if (AudiologyTestInformation == null || testInformation == null)
            {
                return;
            }

            // The marker is read before FixJewetts, so the warning and the later Plot call both
            // get the marker as it was before any repair.
            AbrQuickJewettMarker oldJewettMarker =
                AbrQuickTestHelper.GetLatestAbrQuickJewettMarker(testInformation);
            if (AbrQuickTestHelper.FixJewetts(testInformation))
            {
                // The firmware is logged as 0 when there was no marker at all.
                Logger.Warning("Fixed jewett markers {0}, firmware {1}.", oldJewettMarker?.Id,
                    oldJewettMarker?.FirmwareVersion ?? 0);
            }

            bool isQuickAbr = testInformation.IsQuickAbr;
            bool isEAbr = testInformation.IsEAbr;
            bool isECochG = testInformation.IsECochG;

            // ECochG is tested before eABR, so its title wins if both flags are set; with neither
            // flag set, the designer title stays.
            if (isECochG)
            {
                xrReportTitle.Text = Resources.DetailReportTitle_EChochG;
            }
            else if (isEAbr)
            {
                xrReportTitle.Text = Resources.DetailReportTitle_eABR;
            }

            AbrViewerSettings abrViewerSettings = null;
            bool reuseSettings = false;
            // Viewer settings are reused only when the on-screen viewer is showing this same test,
            // found by comparing the parameter with the test Id.
            object currentTestDetailIdInCurrentViewer =
                GetPrintParameter(Signatures.PrintParameterCurrentTestDetailIdInCurrentTestViewer)?.Value;
            if (currentTestDetailIdInCurrentViewer != null)
            {
                try
                {
                    // Unboxing throws if the parameter is not a Guid; the catch then falls back to
                    // building fresh settings.
                    reuseSettings =
                        (Guid) currentTestDetailIdInCurrentViewer == testInformation.Id;
                }
                catch (System.Exception)
                {
                    reuseSettings = false;
                }
            }

            if (reuseSettings)
            {
                abrViewerSettings = 
                    GetPrintParameter(Signatures.PrintParameterTestViewerSettings)?.Value as AbrViewerSettings;
                if (abrViewerSettings != null)
                {
                    _abrSettingsService.Set(testInformation, abrViewerSettings);
                }
            }

            // Reached both when the test ids differ and when they match but the settings parameter
            // is missing or of another type.
            if (abrViewerSettings == null)
            {
                abrViewerSettings = _abrSettingsService.CreateSettingsFromTestInformation(testInformation);
            }

            XtraReport commonTestInformationSubReport =
                CommonTestInformationSubReport.CreateCommonTestInformationSubReport(
                    AudiologyTestInformation,
                    TestDetailInformation
                );

            // The common test information report is placed in a group header band above the
            // charts.
            ReportHelper.AddGroupHeaderBand(this, commonTestInformationSubReport);

            NormAreaSet normAreaSet = null;
            Dictionary<int, UiAbrTrace> uiAbrTraces;
            try
            {
                // The finally block makes sure ResumeLayout runs even if plotting throws.
                SuspendLayout();
                _abrDiagramPlotService.Plot(abrChart, testInformation, oldJewettMarker, abrViewerSettings, out uiAbrTraces, out normAreaSet);
            }
            finally
            {
                ResumeLayout();
            }

            AssignRecordingOptions(testInformation);
            if (isECochG)
            {
                if (uiAbrTraces != null)
                {
                    // The SP and AP amplitudes come from the trace with key 2; if that trace is
                    // absent or null, xrEcgResults keeps its designer visibility and texts.
                    if (uiAbrTraces.TryGetValue(2, out var spApTrace))
                    {
                        if (spApTrace != null)
                        {
                            xrEcgResults.Visible = true;
                            int? apAmp = spApTrace.EcochgApMarkerAmplitude;
                            int? spAmp = spApTrace.EcochgSpMarkerAmplitude;
                            // Each helper may return null, which is shown as an empty cell.
                            xrAp.Text = AbrQuickTestHelper.ApMarkerText(apAmp) ?? string.Empty;
                            xrSp.Text = AbrQuickTestHelper.SpMarkerText(spAmp) ?? string.Empty;
                            xrSpAp.Text = AbrQuickTestHelper.SpApMarkerText(spAmp, apAmp) ?? string.Empty;
                        }
                    }
                }
            }
                
            _uiAbrDetailDataProviderService.Get(testInformation, uiAbrTraces, true, false);

            // For quick ABR, eABR and ECochG the level–latency chart is left as the designer built
            // it.
            if (!isECochG && !isQuickAbr && !isEAbr)
            {
                _levelLatencyDiagramPlotService.Plot(uiAbrTraces, testInformation, 
                    normAreaSet, abrLatency, true);
            }

            UpdateStimulus(isQuickAbr, testInformation.StimulusType, testInformation.StimulusPolarity,
                testInformation.Options, testInformation.InterStimulusInterval, testInformation.RateModeLevel);
            UpdateAverages(isQuickAbr, testInformation.MaxFramesPerTrace);

            if (testInformation != null && testInformation.HasComments)
            {
                // Demographics are hidden only when the parameter holds true; a missing or
                // non-boolean value counts as false.
                bool? hidePatientDemographics = GetPrintParameter(Signatures.PrintParameterHidePatientDemographics)?.Value as bool?;
                bool hide = hidePatientDemographics ?? false;
                XtraReport reportFooter = TestCommentSubReport.CreateTestCommentReport(testInformation, hide);
                ReportHelper.AddReportFooterBand(this, reportFooter);
            }

            XtraTestSubReportBase detailDataReport = null;
            // Quick ABR and ECochG get the short detail report; every other kind, eABR included,
            // gets the full one.
            if (isQuickAbr || isECochG)
            {
                detailDataReport = new AbrQuickShortDetailDataReport();
            }
            else
            {
                detailDataReport = new AbrDetailInformationSubReport();
            }

            if (detailDataReport != null)
            {
                // The sub-report gets this report's parameters plus the traces, so its data comes
                // from the same traces the chart shows.
                detailDataReport.SetPrintParameter(PrintParameters);
                detailDataReport.AddPrintParameter(new PrintParameter
                {
                    Name = AbrDetailInformationSubReport.PrintParameterUiAbrTraces,
                    Value = uiAbrTraces,
                });
                ReportHelper.AddReportDetailBand(this, detailDataReport);
            }
        }

        private void UpdateAbrQuickLatenciesGrid(AbrQuickTestInformation abrQuickTestInformation, 
            ObservableCollection<AbrDetailsUiData> abrDetailData)
        {
            try
            {
                SuspendLayout();
                bool isECochG = abrQuickTestInformation.IsECochG;
            }
            finally
            {
                ResumeLayout();
            }
        }
        


        /// <summary>
        /// Fills the recording-options table from the test's option flags and reject threshold.
        /// </summary>
        private void AssignRecordingOptions(AbrQuickTestInformation abrTestInformation)
        {
            bool loCutEnabled = TestHelper.IsAbrOptionEnabled(abrTestInformation.Options, AbrOptions.HiPassFilter30HzOn);
            // The AC filter shows as enabled for every non-eABR test; for eABR it depends on the
            // AlwaysPerformEAbrAcFilter option.
            bool acFilterOn = !abrTestInformation.IsEAbr || TestHelper.IsAbrOptionEnabled(abrTestInformation.Options, AbrOptions.AlwaysPerformEAbrAcFilter);
            // Low cut is 30 Hz when the 30 Hz high-pass option is set, otherwise 80 Hz; high cut
            // is always shown as 2 kHz.
            xrLoCut.Text = loCutEnabled ? "30 Hz" : "80 Hz";
            xrHiCut.Text = "2 kHz";
            xrAcFilter.Text = acFilterOn ? PathTestResources.Option_Enabled : PathTestResources.Option_Disabled;
            // Null or above 100 prints "--"; a threshold of 50 prints "50 µV", and exactly 100
            // still prints a value.
            xrArtefact.Text = abrTestInformation.RejectThreshold == null || abrTestInformation.RejectThreshold > 100 
                ? "--" 
                : string.Format("{0} µV", abrTestInformation.RejectThreshold);
        }

        // -------------------------------------------------------------------------------------------------

        private void UpdateStimulus(bool isQuickAbr, int? stimulusType, int? stimulusPolarity, int? options, int? interStimulusInterval, int? rateModeLevel)
        {
            // Each value cell falls back to this not-available text when its input is null.
            string notAvailableString =
                PriroVel.AbrQuickInformationViewer_NotAvailableText;
            xrStimulusTypeValue.Text = stimulusType == null
                ? notAvailableString
                : TestHelper.GetStimulusTypeName(stimulusType);
            xrStimulusPolarityValue.Text = stimulusPolarity == null
                ? notAvailableString
                : TestHelper.GetStimulusPolarityName(stimulusPolarity);

            // In rate mode the row label changes to a level caption and the value cell shows
            // rateModeLevel in the dB nHL format.
            if (TestHelper.IsAbrOptionEnabled(options, AbrOptions.RateMode))
            {
                xrLabelStimulusRate.Text = PathTestResources.Common_Level;
                xrStimulusIntervalValue.Text = interStimulusInterval == null
                    ? notAvailableString
                    : string.Format(PriroVel.AbrQuickViewer_DbValueNhl, rateModeLevel);
            }
            else
            {
                // Integer division: an interval of 800 gives "20 Hz", while 700 gives 22, with the
                // remainder dropped.
                xrStimulusIntervalValue.Text = interStimulusInterval == null
                    ? notAvailableString
                    : string.Format("{0} Hz", 16000 / interStimulusInterval);
            }

            // Quick ABR hides the options cell and returns before its text is set.
            if (isQuickAbr)
            {
                xrStimulusOptionsValue.Visible = false;
                return;
            }

            xrStimulusOptionsValue.Text = options == null
                ? notAvailableString
                : TestHelper.GetAbrOptionName(Convert.ToInt32(options));
        }

        /// <summary>
        /// Writes the averages count, or hides the cell for quick ABR; the early return inside try
        /// still reaches ResumeLayout.
        /// </summary>
        private void UpdateAverages(bool isQuickAbr, int? maxFramesPerTrace)
        {
            try
            {
                SuspendLayout();

                if (isQuickAbr)
                {
                    xrAveragesValue.Visible = false;
                    return;
                }

                xrAveragesValue.Text = maxFramesPerTrace == null
                    ? PriroVel.AbrQuickInformationViewer_NotAvailableText
                    : string.Format("{0}", maxFramesPerTrace);
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Disposes the designer's component container only on an explicit dispose, then lets the
        /// base report release its bands.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            var resources = new ComponentResourceManager(typeof(AbrTestReport));
            this.EmptyDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.xrReportTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.abrLatency = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            
            this.abrChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
           
            this.abrChartContainer = new DevExpress.XtraReports.UI.WinControlContainer();
           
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
            this.xrLabelArtefact = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrArtefact = new DevExpress.XtraReports.UI.XRTableCell();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.xrEcgResults = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow8 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrSp = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow9 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrSpAp = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrAp = new DevExpress.XtraReports.UI.XRTableCell();
            ((System.ComponentModel.ISupportInitialize)(this.abrLatency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.abrChart)).BeginInit();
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
            this.abrChartContainer,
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
            this.winControlContainer1.WinControl = this.abrLatency;
            // 
            // abrLatency
            // 
            resources.ApplyResources(this.abrLatency, "abrLatency");
            chartArea1.Name = "ChartArea1";
            this.abrLatency.ChartAreas.Add(chartArea1);
            this.abrLatency.Name = "abrLatency";
           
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
            // abrChart
            // 
            resources.ApplyResources(this.abrChart, "abrChart");
            this.abrChart.BorderlineColor = System.Drawing.Color.LightGray;
            this.abrChart.Name = "abrChart";
            // 
            // abrChartContainer
            // 
            resources.ApplyResources(this.abrChartContainer, "abrChartContainer");
            this.abrChartContainer.Name = "abrChartContainer";
            this.abrChartContainer.WinControl = this.abrChart;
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
            resources.ApplyResources(this.xrTableRow1, "xrTableRow1");
            this.xrTableRow1.Name = "xrTableRow1";
            // 
            // xrLabelStimulusType
            // 
            resources.ApplyResources(this.xrLabelStimulusType, "xrLabelStimulusType");
            this.xrLabelStimulusType.Multiline = true;
            this.xrLabelStimulusType.Name = "xrLabelStimulusType";
            this.xrLabelStimulusType.StylePriority.UseFont = false;
            this.xrLabelStimulusType.StylePriority.UseTextAlignment = false;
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
            resources.ApplyResources(this.xrBlank1, "xrBlank1");
            this.xrBlank1.Multiline = true;
            this.xrBlank1.Name = "xrBlank1";
            this.xrBlank1.StylePriority.UseFont = false;
            // 
            // xrLabelStimulusPolaraity
            // 
            resources.ApplyResources(this.xrLabelStimulusPolaraity, "xrLabelStimulusPolaraity");
            this.xrLabelStimulusPolaraity.Multiline = true;
            this.xrLabelStimulusPolaraity.Name = "xrLabelStimulusPolaraity";
            this.xrLabelStimulusPolaraity.StylePriority.UseFont = false;
            this.xrLabelStimulusPolaraity.StylePriority.UseTextAlignment = false;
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
            resources.ApplyResources(this.xrTableRow2, "xrTableRow2");
            this.xrTableRow2.Name = "xrTableRow2";
            // 
            // xrLabelStimulusRate
            // 
            resources.ApplyResources(this.xrLabelStimulusRate, "xrLabelStimulusRate");
            this.xrLabelStimulusRate.Multiline = true;
            this.xrLabelStimulusRate.Name = "xrLabelStimulusRate";
            this.xrLabelStimulusRate.StylePriority.UseFont = false;
            this.xrLabelStimulusRate.StylePriority.UseTextAlignment = false;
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
            resources.ApplyResources(this.xrBlank2, "xrBlank2");
            this.xrBlank2.Multiline = true;
            this.xrBlank2.Name = "xrBlank2";
            this.xrBlank2.StylePriority.UseFont = false;
            // 
            // xrLabelAverages
            // 
            resources.ApplyResources(this.xrLabelAverages, "xrLabelAverages");
            this.xrLabelAverages.Multiline = true;
            this.xrLabelAverages.Name = "xrLabelAverages";
            this.xrLabelAverages.StylePriority.UseFont = false;
            this.xrLabelAverages.StylePriority.UseTextAlignment = false;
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
            resources.ApplyResources(this.xrTableRow3, "xrTableRow3");
            this.xrTableRow3.Name = "xrTableRow3";
            // 
            // xrLabelStimulusOption
            // 
            resources.ApplyResources(this.xrLabelStimulusOption, "xrLabelStimulusOption");
            this.xrLabelStimulusOption.Multiline = true;
            this.xrLabelStimulusOption.Name = "xrLabelStimulusOption";
            this.xrLabelStimulusOption.StylePriority.UseFont = false;
            this.xrLabelStimulusOption.StylePriority.UseTextAlignment = false;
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
            this.xrTableRow6});
            this.xrTableRecordOptions.StylePriority.UseFont = false;
            this.xrTableRecordOptions.StylePriority.UseTextAlignment = false;
            // 
            // xrTableRow4
            // 
            this.xrTableRow4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrLabelRecordingOptions});
            resources.ApplyResources(this.xrTableRow4, "xrTableRow4");
            this.xrTableRow4.Name = "xrTableRow4";
            // 
            // xrLabelRecordingOptions
            // 
            resources.ApplyResources(this.xrLabelRecordingOptions, "xrLabelRecordingOptions");
            this.xrLabelRecordingOptions.Multiline = true;
            this.xrLabelRecordingOptions.Name = "xrLabelRecordingOptions";
            this.xrLabelRecordingOptions.StylePriority.UseFont = false;
            // 
            // xrTableRow5
            // 
            this.xrTableRow5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrLabelLoCut,
            this.xrLoCut,
            this.xrLabelHiCut,
            this.xrHiCut});
            resources.ApplyResources(this.xrTableRow5, "xrTableRow5");
            this.xrTableRow5.Name = "xrTableRow5";
            // 
            // xrLabelLoCut
            // 
            resources.ApplyResources(this.xrLabelLoCut, "xrLabelLoCut");
            this.xrLabelLoCut.Multiline = true;
            this.xrLabelLoCut.Name = "xrLabelLoCut";
            this.xrLabelLoCut.StylePriority.UseFont = false;
            this.xrLabelLoCut.StylePriority.UseTextAlignment = false;
            // 
            // xrLoCut
            // 
            resources.ApplyResources(this.xrLoCut, "xrLoCut");
            this.xrLoCut.Multiline = true;
            this.xrLoCut.Name = "xrLoCut";
            this.xrLoCut.StylePriority.UseFont = false;
            // 
            // xrLabelHiCut
            // 
            resources.ApplyResources(this.xrLabelHiCut, "xrLabelHiCut");
            this.xrLabelHiCut.Multiline = true;
            this.xrLabelHiCut.Name = "xrLabelHiCut";
            this.xrLabelHiCut.StylePriority.UseFont = false;
            this.xrLabelHiCut.StylePriority.UseTextAlignment = false;
            // 
            // xrHiCut
            // 
            resources.ApplyResources(this.xrHiCut, "xrHiCut");
            this.xrHiCut.Multiline = true;
            this.xrHiCut.Name = "xrHiCut";
            this.xrHiCut.StylePriority.UseFont = false;
            // 
            // xrTableRow6
            // 
            this.xrTableRow6.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrLabelAcFilter,
            this.xrAcFilter,
            this.xrLabelArtefact,
            this.xrArtefact});
            resources.ApplyResources(this.xrTableRow6, "xrTableRow6");
            this.xrTableRow6.Name = "xrTableRow6";
            // 
            // xrLabelAcFilter
            // 
            resources.ApplyResources(this.xrLabelAcFilter, "xrLabelAcFilter");
            this.xrLabelAcFilter.Multiline = true;
            this.xrLabelAcFilter.Name = "xrLabelAcFilter";
            this.xrLabelAcFilter.StylePriority.UseFont = false;
            this.xrLabelAcFilter.StylePriority.UseTextAlignment = false;
            // 
            // xrAcFilter
            // 
            resources.ApplyResources(this.xrAcFilter, "xrAcFilter");
            this.xrAcFilter.Multiline = true;
            this.xrAcFilter.Name = "xrAcFilter";
            this.xrAcFilter.StylePriority.UseFont = false;
            // 
            // xrLabelArtefact
            // 
            resources.ApplyResources(this.xrLabelArtefact, "xrLabelArtefact");
            this.xrLabelArtefact.Multiline = true;
            this.xrLabelArtefact.Name = "xrLabelArtefact";
            this.xrLabelArtefact.StylePriority.UseFont = false;
            this.xrLabelArtefact.StylePriority.UseTextAlignment = false;
            // 
            // xrArtefact
            // 
            resources.ApplyResources(this.xrArtefact, "xrArtefact");
            this.xrArtefact.Multiline = true;
            this.xrArtefact.Name = "xrArtefact";
            this.xrArtefact.StylePriority.UseFont = false;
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
            resources.ApplyResources(this.xrTableRow8, "xrTableRow8");
            this.xrTableRow8.Name = "xrTableRow8";
            // 
            // xrSp
            // 
            resources.ApplyResources(this.xrSp, "xrSp");
            this.xrSp.Multiline = true;
            this.xrSp.Name = "xrSp";
            this.xrSp.StylePriority.UseFont = false;
            // 
            // xrTableRow9
            // 
            this.xrTableRow9.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrSpAp,
            this.xrTableCell9});
            resources.ApplyResources(this.xrTableRow9, "xrTableRow9");
            this.xrTableRow9.Name = "xrTableRow9";
            // 
            // xrSpAp
            // 
            resources.ApplyResources(this.xrSpAp, "xrSpAp");
            this.xrSpAp.Multiline = true;
            this.xrSpAp.Name = "xrSpAp";
            this.xrSpAp.StylePriority.UseFont = false;
            // 
            // xrTableCell9
            // 
            resources.ApplyResources(this.xrTableCell9, "xrTableCell9");
            this.xrTableCell9.Multiline = true;
            this.xrTableCell9.Name = "xrTableCell9";
            this.xrTableCell9.StylePriority.UseFont = false;
            // 
            // xrAp
            // 
            resources.ApplyResources(this.xrAp, "xrAp");
            this.xrAp.Multiline = true;
            this.xrAp.Name = "xrAp";
            this.xrAp.StylePriority.UseFont = false;
            // 
            // AbrTestReport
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
            ((System.ComponentModel.ISupportInitialize)(this.abrLatency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.abrChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableRecordOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrEcgResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private IContainer components;
        private DetailBand EmptyDetails;
        private TopMarginBand topMarginBand1;
        private BottomMarginBand bottomMarginBand1;
        private XRLabel xrReportTitle;
        private XRControlStyle xrControlStyle1;
        /// <summary>
        /// Hosts the WinForms abrLatency chart so it can be printed inside the report.
        /// </summary>
        private WinControlContainer winControlContainer1;
        private System.Windows.Forms.DataVisualization.Charting.Chart abrLatency;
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
        private XRTableCell xrLabelArtefact;
        private XRTableCell xrArtefact;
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
        /// <summary>
        /// Hosts abrChart, the waveform chart drawn by the plot service, inside the detail band.
        /// </summary>
        private WinControlContainer abrChartContainer;
        private System.Windows.Forms.DataVisualization.Charting.Chart abrChart;
        private PageFooterBand PageFooter;
        /// <summary>
        /// Holds the SP, AP and SP/AP cells; it is made visible only for ECochG tests that have a
        /// trace with key 2.
        /// </summary>
        private XRTable xrEcgResults;
        private XRTableRow xrTableRow8;
        private XRTableCell xrSp;
        private XRTableRow xrTableRow9;
        private XRTableCell xrSpAp;
        private XRTableCell xrTableCell9;
        private XRTableCell xrAp;
    }
}
