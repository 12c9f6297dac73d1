/*
 * Turns VEMP test entities and their per-trace UI maps into rows for a details table. Get pairs
 * each test entity with the trace map at the same index and sorts that map's traces. It derives
 * peak latency, peak-to-peak and amplitude text through the private helpers, and reads per-trace
 * measurements from the entity's lists by trace number. Whether a peak counts depends on the
 * reporting flag, and only screen output gets inter-aural values added by
 * VempInterAuralDataProviderService once all rows exist.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using QuareVel.AudiologyTest;
using QuareVel.PatientManagement;
using QuareVel.Properties;
using QuareVel.Vemp.Model;
using QuareVel.Vemp.Viewer.WindowsForms.Viewer;
using QuareVel.Vemp.Viewer.WindowsForms.Viewer.VempDetailsViewer;

namespace QuareVel.Vemp.Viewer.WindowsForms.Services
{
    public class VempDetailDataProviderService
    {
        private readonly ChartLineStyleProviderService _chartLineStyleImageProviderService;
        private readonly VempInterAuralDataProviderService _vempInterAuralDataProviderService;

        public VempDetailDataProviderService()
        {
            _chartLineStyleImageProviderService = new ChartLineStyleProviderService();
            _vempInterAuralDataProviderService = new VempInterAuralDataProviderService();
        }

        /// <summary>
        /// testEntities and uiVempTraces are parallel, so index i of one belongs with index i of
        /// the other and uiVempTraces must be at least as long as testEntities; a null entity or
        /// null map at an index skips that index.
        /// </summary>
        public ObservableCollection<VempDetailsUiData> Get(
            List<VempTestInformation> testEntities, 
            Dictionary<int, UiVempTrace>[] uiVempTraces, 
            int?[] highlightedVempTraceNumbers,
            bool suppressHiddenVempTraces = false, 
            bool forReporting = false)
        {
            var result = new ObservableCollection<VempDetailsUiData>();

            for (var entityIndex = 0; entityIndex < testEntities.Count; entityIndex++)
            {
                var testEntity = testEntities[entityIndex];

                if (testEntity == null || uiVempTraces[entityIndex] == null)
                    continue;

                var traceKeys = uiVempTraces?[entityIndex].Keys;
                // An empty trace map is skipped without adding rows; later entries are still read.
                if (traceKeys == null || !traceKeys.Any())
                    continue;

                var stimulusLevelsForAllTraces = testEntity.StimulusLevel;
                var stimulusFrequenciesForAllTraces = testEntity.StimulusFrequencies;
                var vempOptions = testEntity.Options;
                var hasEmgScaling = TestHelper.IsVempOptionEnabled(vempOptions, VempOptions.HasEmgScaling);

                var numberOfFramesForAllTraces = testEntity.NumberOfFramesList;
                var electrode1ImpedancesForAllTraces = testEntity.ElectrodeImpedance1List;
                var electrode2ImpedancesForAllTraces = testEntity.ElectrodeImpedance2List;
                var residualNoisesForAllTraces = testEntity.ResidualNoiseList;
                var vempCriteriumPercentageForAllTraces = testEntity.VempCriterionList;
                var numberOfPeaksPerTrace = VempTestHelper.DefaultNumberOfPeaksPerTrace(testEntity);

                var notAvailableText = PriroVel.VempInformationViewer_NotAvailableText;
                var dbValueStringFormat = PriroVel.VempViewer_DbValueNhl;

                // The sort keys, all descending, are stimulus frequency, then stimulus level, then
                // test sequence number; ear plays no part, so right and left traces interleave
                // within a frequency and level.
                var orderedByFrequencyThenByEarThenByLevel = uiVempTraces[entityIndex].Values
                    .OrderByDescending(t => t.StimulusFrequency)
                    .ThenByDescending(t => t.StimulusLevel)
                    .ThenByDescending(t => t.TestSequenceNumber);

                foreach (var vempTrace in orderedByFrequencyThenByEarThenByLevel)
                {
                    var traceNumber = vempTrace.TraceNumber;

                    var peakValues = new string[0];
                    var peakNumericValues = new int[0];
                    var peakToPeakValues = new string[0];
                    var peakToPeakNumericValues = new double?[0];
                    string peakToPeakAmplitudeValue;
                    // At least two peak slots are kept so indices 0 and 1 exist for the
                    // peak-to-peak and amplitude helpers even when the default count is lower.
                    var peaksPerTrace = Math.Max(numberOfPeaksPerTrace, 2);
                    peakValues = new string[peaksPerTrace];
                    peakNumericValues = new int[peaksPerTrace];
                    peakToPeakValues = new string[peaksPerTrace];
                    peakToPeakNumericValues = new double?[peaksPerTrace];
                    var isPeakActive = new bool[peaksPerTrace];
                    var peaks = new int[peaksPerTrace];

                    // Missing flags or peaks are written back onto the trace itself: two flags at
                    // the enum's default value and latencies 130 and 230. These defaults stay on
                    // the trace after this call, even for rows later dropped as hidden.
                    vempTrace.VempTracePeakValidFlags = vempTrace.VempTracePeakValidFlags ?? new PeakMarkerState[2];
                    vempTrace.VempTracePeaks = vempTrace.VempTracePeaks ?? new[] { 130, 230 };
                    var vempTracePeakValidFlags = vempTrace.VempTracePeakValidFlags;
                    var vempTracePeaks = vempTrace.VempTracePeaks;
                    // Both arrays must cover every slot; with the two-element defaults and a peak
                    // count of 3, peaksValid is false and every peak becomes inactive with value
                    // 0.
                    var peaksValid = vempTracePeakValidFlags != null &&
                                     vempTracePeakValidFlags.Length >= peaksPerTrace &&
                                     vempTracePeaks != null &&
                                     vempTracePeaks.Length >= peaksPerTrace;

                    for (var i = 0; i < peaksPerTrace; i++)
                    {
                        isPeakActive[i] = peaksValid && IsPeakActive(vempTracePeakValidFlags[i], forReporting);
                        peaks[i] = peaksValid ? vempTracePeaks[i] : 0;
                    }

                    for (var i = 0; i < peaksPerTrace; i++)
                    {
                        peakValues[i] = GetPeakText(i, isPeakActive, peaks, vempTrace, forReporting);
                        peakNumericValues[i] = peaks[i];
                    }

                    // Only the first peak-to-peak slot is filled, as peak 1 minus peak 0; the
                    // remaining slots stay null.
                    peakToPeakValues[0] = GetPeakToPeakValue(1, 0, isPeakActive, peaks, forReporting);
                    peakToPeakNumericValues[0] = GetPeakToPeakValueNumeric(1, 0, isPeakActive, peaks);
                    
                    var peakToPeakAmplitude = vempTrace.VempTracePeakToPeakAmplitude;
                    peakToPeakAmplitudeValue = GetPeakToAmplitudeValue(
                        isPeakActive, 
                        peakToPeakAmplitude, 
                        vempTrace.IsEmgActive, 
                        forReporting);

                    // Per-trace lists are indexed by TraceNumber, not by sort position; a null
                    // list yields the not-available text instead of a value.
                    var pliString = numberOfFramesForAllTraces != null ?
                        $"{numberOfFramesForAllTraces[traceNumber]}" :
                        notAvailableText;

                    // Right-ear rows keep their trace number and every other ear adds 20 (left
                    // trace 3 shows as 23). Impedance, residual noise and criterion are stored in
                    // tenths: impedance 57 becomes 5.7, and a criterion of 955 reads 95.5% while
                    // anything above 1000 is capped at 100%.
                    var testSetup = new VempDetailsUiData()
                    {
                        TraceNumber = vempTrace.Ear == TestObject.RightEar ?
                            traceNumber :
                            traceNumber + 20,
                        Ear = vempTrace.Ear,
                        IsVisible = vempTrace.IsVisible,
                        DbValue = string.Format(dbValueStringFormat, VempChartDataProviderService.StimulusLevelString(stimulusLevelsForAllTraces[traceNumber])),
                        FrequencyValue = stimulusFrequenciesForAllTraces[traceNumber] + "Hz",
                        Electrode1Impedance = electrode1ImpedancesForAllTraces != null ?
                            string.Format(PriroVel.VempInformationViewer_ImpedanceValue, Math.Round(electrode1ImpedancesForAllTraces[traceNumber] / 10d, 1)) :
                            notAvailableText,
                        Electrode2Impedance = electrode2ImpedancesForAllTraces != null ?
                            string.Format(PriroVel.VempInformationViewer_ImpedanceValue, Math.Round(electrode2ImpedancesForAllTraces[traceNumber] / 10d, 1)) :
                            notAvailableText,
                        Averages = pliString,
                        ResidualNoise = residualNoisesForAllTraces != null ?
                            string.Format(PriroVel.VempViewer_MicroVoltValue, residualNoisesForAllTraces[traceNumber] / 10d) :
                            notAvailableText,
                        Criterion = vempCriteriumPercentageForAllTraces != null ?
                            $"{(vempCriteriumPercentageForAllTraces[traceNumber] > 1000 ? 100 : Math.Round(vempCriteriumPercentageForAllTraces[traceNumber] / 10d, 1))}%" :
                            notAvailableText,
                        TraceLabel = vempTrace.TraceLabel,
                        TraceStyle = vempTrace.TraceStyle,
                        TraceStyleImage = _chartLineStyleImageProviderService.Get().FirstOrDefault(x => x.Key == vempTrace.TraceStyle).Value,
                    };

                    // Copies the first two peaks, their latencies and the amplitude into the row's
                    // fixed Peak1/Peak2 properties; any further slots are not carried over.
                    if (peakValues != null && peakValues.Length > 1)
                    {
                        testSetup.Peak1Value = peakValues[0];
                        testSetup.Peak2Value = peakValues[1];
                        testSetup.Peak1 = peakNumericValues[0];
                        testSetup.Peak2 = peakNumericValues[1];
                        testSetup.PeakToPeakAmplitudeValue = peakToPeakAmplitudeValue;
                        testSetup.PeakToPeakAmplitude = peakToPeakAmplitude;
                    }

                    // Source links the row back to the same trace object, including any defaults
                    // written above.
                    testSetup.Source = vempTrace;

                    // Hidden traces are dropped only when suppression is requested, and their rows
                    // are still fully built first.
                    if (!suppressHiddenVempTraces || testSetup.IsVisible)
                    {
                        result.Add(testSetup);
                    }
                }
            }

            // Note: Don't compute inter aural data when creating data used for reporting 
            if (!forReporting)
            {
                // Update inter-aural data for each data setup
                _vempInterAuralDataProviderService.ComputeInterAuralValuePair(
                result, 
                highlightedVempTraceNumbers);
            }

            return result;
        }

        /// <summary>
        /// For reports a peak counts only when marked Active or ActiveAutoSetByInstrument; on screen
        /// every state except Inactive counts.
        /// </summary>
        private static bool IsPeakActive(PeakMarkerState flag, bool forReporting = false)
        {
            if (forReporting)
            {
                return (flag == PeakMarkerState.Active ||
                        flag == PeakMarkerState.ActiveAutoSetByInstrument);
            }

            return flag != PeakMarkerState.Inactive;
        }

        /// <summary>
        /// Returns null unless both peaks are active; otherwise it formats the numeric difference
        /// to one decimal, e.g. peaks 230 and 130 give "10.0".
        /// </summary>
        private static string GetPeakToPeakValue(int hi, int lo, bool[] isPeakActive, int[] peakValues, bool forReporting = false)
        {
            if (!isPeakActive[hi] || !isPeakActive[lo])
            {
                return null;
            }

            return $"{GetPeakToPeakValueNumeric(hi, lo, isPeakActive, peakValues):F1}";
        }

        private static double? GetPeakToPeakValueNumeric(int hi, int lo, bool[] isPeakActive, int[] peakValues)
        {
            if (!isPeakActive[hi] || !isPeakActive[lo])
            {
                return null;
            }

            // Peaks are in tenths, so the difference is divided by 10: 230 - 130 gives 10.0, and a
            // hi peak earlier than lo gives a negative result, e.g. -1.0 for 120 and 130.
            return (peakValues[hi] - peakValues[lo]) / 10.0;
        }

        /// <summary>
        /// Returns 0 instead of throwing when the list is null or the trace number is past its end.
        /// </summary>
        private static int GetPeakValue(int[] peakValueList, int traceNumber)
        {
            if (peakValueList == null ||
                traceNumber >= peakValueList.Length)
            {
                return 0;
            }

            return peakValueList[traceNumber];
        }

        private static string GetPeakText(
            int peak, 
            bool[] peakActiveFlags,
            int[] peakValues, 
            UiVempTrace uiVempTrace,
            bool forReporting = false)
        {
            // Null means no text: the trace has no raw data, the index is beyond the flags, or the
            // peak is inactive.
            if (uiVempTrace?.VempTraceRawData == null || 
                peakActiveFlags.Length <= peak || 
                !peakActiveFlags[peak])
            {
                return null;
            }

            // The stored value is divided by 10 before formatting, so a latency of 130 is passed
            // to the format as 13.
            var peakValue = peakValues[peak];
            var peakText = peakValue / 10.0;
            var peakString = string.Format(PriroVel.VempLatenciesViewer_PeakValueInMs, peakText);
            var startOfTracePlot = uiVempTrace.PlotStart;
            var peakIndex = VempTestHelper.ConvertPeakMsToSeriesIndex(peakValue, startOfTracePlot);

            return peakString; 
        }

        private static string GetPeakToAmplitudeValue(
            bool[] isPeakActive, 
            double? peakToPeakAmplitude,
            bool isEmgScaling,
            bool forReporting = false)
        {
            // Amplitude text needs both of the first two peaks active and an amplitude value; any
            // other case returns null.
            if (!isPeakActive[0] ||
                !isPeakActive[1] ||
                !peakToPeakAmplitude.HasValue)
            {
                return null;
            }

            // The trace's IsEmgActive flag, passed in as isEmgScaling, picks the EMG-scaled format
            // over the microvolt one; the amplitude reaches the format unrounded.
            if (isEmgScaling)
            {
                return string.Format(PriroVel.VempLatenciesViewer_PeakToPeakInEmgScale, peakToPeakAmplitude);
            }
            
            return string.Format(PriroVel.VempLatenciesViewer_PeakToPeakInMicroVolt, peakToPeakAmplitude);
        }
    }
}
