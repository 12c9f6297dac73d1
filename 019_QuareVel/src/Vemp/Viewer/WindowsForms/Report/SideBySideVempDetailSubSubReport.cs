/*
 * Fills one column of a side-by-side VEMP report page just before it prints. The BeforePrint
 * handler picks the column from the ear code and takes viewer settings from the print parameters
 * when this detail is the one open in the current viewer; otherwise it builds them from the stored
 * test information. It then moves the second column's controls right, plots the trace chart, shows
 * the interaural results in the first column only, and arranges the binaural peak charts.
 * UpdateValueFields runs last to fill the stimulus, rate, averages and EMG text. Layout stays
 * suspended for the whole handler and is resumed in a finally block.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using System.Text.RegularExpressions;
using QuareVel.AudiologyTest;
using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.UserInterface.WindowsForms.Reports;
using QuareVel.Vemp.Model;
using QuareVel.Vemp.Viewer.WindowsForms.Services;
using QuareVel.Vemp.Viewer.WindowsForms.Viewer;

namespace QuareVel.Vemp.Viewer.WindowsForms.Report
{
    /// <summary>
    /// This class contains the print view of a VEMP test detail.
    /// </summary>
    public partial class SideBySideVempDetailSubSubReport : XtraSideBySideTestReportBase {


        /// <summary>
        /// Creates a new VEMP detail report.
        /// </summary>
        public SideBySideVempDetailSubSubReport() {
            // InitializeComponent must run first so the designer controls exist before the handler
            // touches them; each report instance gets its own service objects.
            InitializeComponent();
            _vempSettingsService = new VempViewerSettingsProviderService();
            _vempDiagramPlotService = new VempDiagramPlotService();
            _vempAmplitudeDiagramPlotService = new VempAmplitudeLatencyDiagramPlotService();
        }

        protected static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        /// <summary>
        /// Horizontal shift, in report units, that moves second-column controls to the right of the
        /// first column.
        /// </summary>
        private const float X_OFFSET = 356f;
        /// <summary>
        /// Subtracted once per column index from the highlighted trace number: in column 1 a
        /// setting of 23 becomes 3, while column 0 keeps it unchanged.
        /// </summary>
        private const int HIGHLIGHTED_TRACE_NUMBER_OFFSET = 20;

        private readonly VempViewerSettingsProviderService _vempSettingsService;

        private readonly VempAmplitudeLatencyDiagramPlotService _vempAmplitudeDiagramPlotService;
        private readonly VempDiagramPlotService _vempDiagramPlotService;

        private void OnDetailSubSubReportBeforePrint(object sender, PrintEventArgs e) {
            try
            {
                // Paired with ResumeLayout in the finally block, so layout resumes even after the
                // early return or an exception.
                SuspendLayout();

                var testDetail = TestDetailInformation as VempTestInformation;

                // With either piece missing nothing is filled, and the controls keep their
                // designer text.
                if (AudiologyTestInformation == null || testDetail == null) {
                    return;
                }

                // Index 0 is the right-ear code and 1 is any other; it selects the column and the
                // slot in the two-element parameter arrays.
                var index = testDetail.Ear == (int)DeviceEarCode.RightEar ? 0 : 1;

                // The marker is read before FixPeaks runs and is reused for plotting; the warning
                // logs its id and firmware, or 0 for the firmware when there is no marker.
                var latestVempPeakMarker = VempTestHelper.GetLatestVempPeakMarker(testDetail);
                if (VempTestHelper.FixPeaks(testDetail)) {
                    Logger.Warning("Fixed peaks {0}, firmware {1}.", latestVempPeakMarker?.Id, latestVempPeakMarker?.FirmwareVersion ?? 0);
                }

                VempViewerSettings[] settingsArray = null;
                VempViewerSettings settings = null;
                bool subSubFormIsForCurrentTest = false;
                var currentTestIdParam = GetPrintParameter(Signatures.PrintParameterCurrentTestDetailIdInCurrentTestViewer);
                // The detail counts as current only when the parameter is a Guid?[] whose slot for
                // this column holds an id equal to this detail's id.
                if (currentTestIdParam?.Value is Guid?[] && ((Guid?[])currentTestIdParam.Value)[index].HasValue) {
                    try {
                        // An exception during the comparison is treated as not current.
                        subSubFormIsForCurrentTest = ((Guid?[])currentTestIdParam.Value)[index].Value == testDetail.Id;
                    }
                    catch (System.Exception) {
                        subSubFormIsForCurrentTest = false;
                    }
                }

                // Only the current detail uses the viewer's live settings, and those settings are
                // written back into the test information.
                if (subSubFormIsForCurrentTest) {
                    var currentVempSettingsParam = GetPrintParameter(Signatures.PrintParameterTestViewerSettings);
                    settingsArray = currentVempSettingsParam?.Value as VempViewerSettings[];
                    settings = settingsArray[index];
                    if (settings != null) {
                        _vempSettingsService.UpdateTestInformationSettings(testDetail, settings);
                    }
                }

                // Fallback settings fill only this column's slot; the other slot stays null, which
                // sends both binaural plots to the single chart further down.
                if (settings == null) {
                    settings = _vempSettingsService.CreateSettingsFromTestInformation(testDetail);
                    settingsArray = new VempViewerSettings[2];
                    settingsArray[index] = settings;
                }


                // The header is written first so the protocol letter below can be prepended to it.
                ReportHelper.ApplySideBySideHeader(xrLabel2, AudiologyTestInformation.TestDetailName, testDetail.TestTimeStamp, testDetail.Ear, testDetail.TestResult, testDetail.TransducerTypeList, testDetail.TransducerSerialNumberList);

                // Labels are shifted by X_OFFSET from their designer position, but the chart
                // containers are placed at X_OFFSET itself.
                if (index == 1) {
                    xrLabel2.LocationF = new System.Drawing.PointF(xrLabel2.LocationF.X + X_OFFSET, xrLabel2.LocationF.Y);
                    labelStimulusType.LocationF = new System.Drawing.PointF(labelStimulusType.LocationF.X + X_OFFSET, labelStimulusType.LocationF.Y);
                    labelStimulusTypeValue.LocationF = new System.Drawing.PointF(labelStimulusTypeValue.LocationF.X + X_OFFSET, labelStimulusTypeValue.LocationF.Y);
                    labelStimulusPolarity.LocationF = new System.Drawing.PointF(labelStimulusPolarity.LocationF.X + X_OFFSET, labelStimulusPolarity.LocationF.Y);
                    labelStimulusPolarityValue.LocationF = new System.Drawing.PointF(labelStimulusPolarityValue.LocationF.X + X_OFFSET, labelStimulusPolarityValue.LocationF.Y);
                    labelAverages.LocationF = new System.Drawing.PointF(labelAverages.LocationF.X + X_OFFSET, labelAverages.LocationF.Y);
                    labelAveragesValue.LocationF = new System.Drawing.PointF(labelAveragesValue.LocationF.X + X_OFFSET, labelAveragesValue.LocationF.Y);
                    labelEmgRange.LocationF = new System.Drawing.PointF(labelEmgRange.LocationF.X + X_OFFSET, labelEmgRange.LocationF.Y);
                    labelEmgRangeValue.LocationF = new System.Drawing.PointF(labelEmgRangeValue.LocationF.X + X_OFFSET, labelEmgRangeValue.LocationF.Y);
                    labelStimulusRate.LocationF = new System.Drawing.PointF(labelStimulusRate.LocationF.X + X_OFFSET, labelStimulusRate.LocationF.Y);
                    labelStimulusRateValue.LocationF = new System.Drawing.PointF(labelStimulusRateValue.LocationF.X + X_OFFSET, labelStimulusRateValue.LocationF.Y);
                    winControlContainer1.LocationF = new System.Drawing.PointF(X_OFFSET, winControlContainer1.LocationF.Y);
                    winControlContainer2.LocationF = new System.Drawing.PointF(X_OFFSET, winControlContainer3.LocationF.Y);
                }

                if (testDetail.TestProtocol.HasValue) {
                    // Protocol 0 prefixes "c"; any other value prefixes "o".
                    xrLabel2.Text = (testDetail.TestProtocol == 0 ? "c" : "o") + xrLabel2.Text;
                }

                var traces = _vempDiagramPlotService.CreateMonauralUiVempTraces(testDetail, latestVempPeakMarker, settings);

                // Stores each trace's peak-to-peak amplitude in trace order; the binaural plots
                // read them through settingsArray, whose slot for this column holds this same
                // settings object.
                settings.VempTracePeakToPeakAmplitude = traces.Select(d => d.Value.VempTracePeakToPeakAmplitude).ToArray();

                // The trace chart gets a fixed height of 360 and keeps its designer width.
                var vempTraceHeight = 360;
                vempChart.Size = new System.Drawing.Size(vempChart.Size.Width, vempTraceHeight);

                // The highlight is passed only when an interaural amplitude exists; otherwise null
                // is passed.
                var highlightedTraceNumber = settings.InterAuralPeakToPeakAmplitude == null ? default(int?) : (settings.HighlightedVempTraceNumber - HIGHLIGHTED_TRACE_NUMBER_OFFSET * index);

                _vempDiagramPlotService.PlotSingleGraph(vempChart, testDetail, latestVempPeakMarker, settings, traces, highlightedTraceNumber);

                // Pulls the bin-mismatch label 10 units up, into the bottom of the trace chart
                // container.
                const int dy = 10;

                // The labels below are chained vertically: bin mismatch, then asymmetry ratio and
                // its value, then latency difference, each placed at the previous one's bottom.
                labelBinMismatch.Location = new System.Drawing.Point(labelBinMismatch.Location.X, winControlContainer1.Bottom - dy);

                // Interaural results appear only in the first column and only when the interaural
                // amplitude exists.
                labelBinMismatch.Visible = index == 0 && settings.InterAuralPeakToPeakAmplitude != null;

                labelAsymmetryRatio.Location = new System.Drawing.Point(labelAsymmetryRatio.Location.X, labelBinMismatch.Bottom);
                labelAsymmetryRatioValue.Location = new System.Drawing.Point(labelAsymmetryRatioValue.Location.X, labelBinMismatch.Bottom);
                // Formatted even when hidden; a value of 12.34 gives "12.3%", and a null value
                // formats as empty, giving "%".
                labelAsymmetryRatioValue.Text = string.Format("{0:F1}", settings.InterAuralPeakToPeakAmplitude) + "%";

                labelAsymmetryRatio.Visible = index == 0 && settings.InterAuralPeakToPeakAmplitude != null;
                labelAsymmetryRatioValue.Visible = index == 0 && settings.InterAuralPeakToPeakAmplitude != null;

                labelLatencyDifference.Location = new System.Drawing.Point(labelLatencyDifference.Location.X, labelAsymmetryRatio.Bottom);
                labelLatencyDifferenceValue.Location = new System.Drawing.Point(labelLatencyDifferenceValue.Location.X, labelAsymmetryRatio.Bottom);

                if (index == 0) {
                    if (settings.InterAuralPeakToPeakAmplitude != null) {
                        // Absolute latency differences with one decimal: an InterAuralPeaks value
                        // of -1.24 shows as "1.2".
                        labelLatencyDifferenceValue.Text = string.Format("P1: {0:F1} ", Math.Abs((double)settings.InterAuralPeaks[0].Value)) +
                                                           QuareVel.Properties.PathTestResources.Common_millisec +
                                                           string.Format(",  N1: {0:F1} ", Math.Abs((double)settings.InterAuralPeaks[1].Value)) +
                                                           QuareVel.Properties.PathTestResources.Common_millisec;
                    }
                }

                labelLatencyDifference.Visible = index == 0 && settings.InterAuralPeakToPeakAmplitude != null;
                labelLatencyDifferenceValue.Visible = index == 0 && settings.InterAuralPeakToPeakAmplitude != null;

                // The peak charts are drawn in column 0, and in column 1 only when column 0 has no
                // settings; otherwise column 1 collapses both containers to zero size so the
                // charts are not repeated.
                if (index == 0 || (index == 1 && settingsArray[0] == null)) {
                    winControlContainer2.Location = new System.Drawing.Point(winControlContainer2.Location.X, labelAsymmetryRatio.Bottom);
                    // With both columns' settings, latencies go on the first peak chart and
                    // amplitudes on the second; otherwise both go on the first chart and the
                    // second container collapses.
                    if (index == 0 && settingsArray.All(d => d != null)) {
                        winControlContainer3.Location = new System.Drawing.Point(winControlContainer3.Location.X, labelAsymmetryRatio.Bottom);
                        _vempAmplitudeDiagramPlotService.PlotBinauralLatencies(settingsArray, vempPeaksChart1, true);
                        _vempAmplitudeDiagramPlotService.PlotBinauralAmplitudes(settingsArray, vempPeaksChart2, true, true);
                    }
                    else {
                        winControlContainer3.SizeF = new System.Drawing.SizeF(0, 0);
                        _vempAmplitudeDiagramPlotService.PlotBinauralLatencies(settingsArray, vempPeaksChart1, true);
                        _vempAmplitudeDiagramPlotService.PlotBinauralAmplitudes(settingsArray, vempPeaksChart1, true, true);
                    }
                }
                else {
                    winControlContainer2.SizeF = new System.Drawing.SizeF(0, 0);
                    winControlContainer3.SizeF = new System.Drawing.SizeF(0, 0);
                }

                // Value texts are filled after all layout changes.
                UpdateValueFields(testDetail);
            }
            finally {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Fills the stimulus, polarity, rate, averages and EMG value labels, using the
        /// not-available text when a value is missing.
        /// </summary>
        private void UpdateValueFields(VempTestInformation testDetail) {
            string notAvailableText = QuareVel.Properties.PriroVel.VempInformationViewer_NotAvailableText;

            var stimulusType = testDetail.StimulusType != null ? TestHelper.GetStimulusTypeName(testDetail.StimulusType) : notAvailableText;
            // The pattern is greedy, so everything from the first "(" to the last "Hz)" goes, and
            // a space before the bracket stays: "Burst (500 Hz)" becomes "Burst ".
            if (TestHelper.IsVempOptionEnabled(testDetail.Options, VempOptions.AllowFrequencyChange)) {
                // With the AllowFrequencyChange option set, any parenthesised text ending in "Hz" is removed
                // from the stimulus name.
                stimulusType = Regex.Replace(stimulusType, @"\(.*Hz\)", "");
            }
            this.labelStimulusTypeValue.Text = stimulusType;

            labelStimulusPolarityValue.Text = testDetail.StimulusPolarity != null ? TestHelper.GetStimulusPolarityName(testDetail.StimulusPolarity) : notAvailableText;
            // The rate is 4000 divided by the inter-stimulus interval: an interval of 200 shows
            // "20.0 Hz".
            this.labelStimulusRateValue.Text = testDetail.InterStimulusInterval == null ? notAvailableText : string.Format("{0:f1} Hz", 4000d / testDetail.InterStimulusInterval);


            string framesValue = QuareVel.Properties.PriroVel.VempInformationViewer_NotAvailableText;
            try {
                // The MaxFramesPerTrace text set here is replaced by the list-based text below
                // whenever reading the list succeeds; if it throws, the catch keeps whatever was
                // set before.
                if (testDetail.NumberOfFrames != null) {
                    framesValue = string.Format("{0}", testDetail.MaxFramesPerTrace);
                }
                // Differing counts show as a range, so [100, 120] shows "100-120", while [100,
                // 100] shows "100".
                if (testDetail.NumberOfFramesList.Min() != testDetail.NumberOfFramesList.Max()) {
                    framesValue = string.Format("{0}-{1}", testDetail.NumberOfFramesList.Min(), testDetail.NumberOfFramesList.Max());
                }
                else {
                    framesValue = string.Format("{0}", testDetail.NumberOfFramesList.Min());
                }
            }
            catch {
            }
            this.labelAveragesValue.Text = framesValue;

            string emgLimitValues = QuareVel.Properties.PriroVel.VempInformationViewer_NotAvailableText;
            try {
                // The first two list entries, each formatted as micro-volts, are joined by "-";
                // any exception leaves the not-available text.
                if (testDetail.EmgLimitVoltages != null) {
                    emgLimitValues = string.Format(QuareVel.Properties.AppResources.TestViewer__MicroVoltValue, testDetail.EmgLimitVoltagesList[0])
                                     + "-" + string.Format(QuareVel.Properties.AppResources.TestViewer__MicroVoltValue, testDetail.EmgLimitVoltagesList[1]);
                }
            }
            catch {
            }
            this.labelEmgRangeValue.Text = emgLimitValues;
        }
    }
}
