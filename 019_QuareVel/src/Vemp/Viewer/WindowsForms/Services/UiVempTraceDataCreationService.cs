/*
 * Turns a stored VEMP test record into per-trace display objects, then folds those into one
 * weighted curve per stimulus level and frequency pair. CreateVempTraces reads raw samples,
 * labels, styles, peaks, visibility and scaling from the record and numbers the traces into a
 * display sequence. CreateWeightedAverageVempTraces consumes that output in sequence order and
 * accumulates visible traces into groups. AdjustWeightedVempTraces rebuilds a single group after
 * one trace is switched on or off, and ResetCustomAndSavedPostions clears user Y positions. Apart
 * from a static logger, the class holds no state between calls.
 */
using QuareVel.Logging;
using QuareVel.Vemp.Viewer.WindowsForms.Viewer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.Vemp.Viewer.WindowsForms.Services
{
    /// <summary>
    /// Holds no instance state, so one instance can serve any number of tests and calls.
    /// </summary>
    public class UiVempTraceDataCreationService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        #region Public Methods

        /// <summary>
        /// Create the VempTraces for viewing.
        /// </summary>
        public Dictionary<int, UiVempTrace> CreateVempTraces(VempTestInformation testEntity, int scalingFactor, VempPeakMarker vempPeakMarker,
            Dictionary<int, string> traceLabels, Dictionary<int, int> traceStyles)
        {
            var result = new Dictionary<int, UiVempTrace>();

            try
            {
                // A null trace count means the loop never runs and the method returns an empty
                // dictionary.
                var numberOfTraces = testEntity.NumberOfTraces ?? 0;
                var defaultNumberOfPeaksPerTrace = VempTestHelper.DefaultNumberOfPeaksPerTrace(testEntity);
                var markerMode = VempTestHelper.GetMarkerMode(testEntity);
                var visibilityFlags = vempPeakMarker?.VempTraceVisibilityFlags;

                for (int traceNumber = 0; traceNumber < numberOfTraces; traceNumber++)
                {
                    // Create trace
                    var rawData = VempTestHelper.GetTrace(testEntity, traceNumber + 1);
                    // The record is read with 1-based trace numbers while the result is keyed
                    // 0-based. Empty or missing traces are skipped, which leaves gaps in the keys,
                    // e.g. keys 0 and 2 when trace 2 (raw number 2) has no data.
                    if (rawData == null || rawData.Length <= 0) continue;

                    string label = null;
                    // When the dictionary exists, TryGetValue resets the out value to its default
                    // on a miss, so a trace without an entry gets a null label and style 0. When
                    // the dictionary itself is null, the initial values are kept.
                    traceLabels?.TryGetValue(traceNumber, out label);
                    var style = 0;
                    traceStyles?.TryGetValue(traceNumber, out style);

                    int[] peaks = null;
                    Model.PeakMarkerState[] peakValidFlags = null;
                    if (vempPeakMarker != null)
                    {
                        // Peaks and their valid flags are only filled when a peak marker is
                        // supplied; otherwise both stay null on the trace.
                        peaks = vempPeakMarker.GetPeakValuesForTrace(traceNumber, defaultNumberOfPeaksPerTrace);
                        peakValidFlags = vempPeakMarker.GetPeakValidFlagsForTrace(traceNumber, defaultNumberOfPeaksPerTrace);
                    }

                    var isVisible = true;
                    // A flag array shorter than the trace count leaves the remaining traces
                    // visible.
                    if (visibilityFlags != null && traceNumber < visibilityFlags.Length)
                    {
                        // Only a flag of exactly 0 shows the trace; any other value hides it.
                        isVisible = visibilityFlags[traceNumber] == 0;
                    }

                    var vempTrace = new UiVempTrace
                    {
                        TraceNumber = traceNumber,
                        Ear = testEntity.Ear.Value == (int)AudiologyTest.DeviceEarCode.RightEar
                                ? AudiologyTest.TestObject.RightEar
                                : AudiologyTest.TestObject.LeftEar,
                        VempTraceRawData = rawData,
                        TestId = testEntity.Id,
                        IsVisible = isVisible,
                        StimulusLevel = testEntity.StimulusLevel[traceNumber],
                        StimulusFrequency = testEntity.StimulusFrequencies[traceNumber],
                        TraceLabel = label,
                        TraceStyle = style,
                        VempTracePeaks = peaks,
                        VempTracePeakValidFlags = peakValidFlags,
                        MarkerMode = markerMode,
                        PlotStart = testEntity.PlotStart ?? -40,
                        ZoomFactor = scalingFactor
                    };

                    // Scaling and weight factors are copied only when the record has an entry for
                    // this trace, so traces beyond the array length keep the UiVempTrace defaults.
                    var usedScalingFactors = testEntity.VempTraceScalingFactorList;
                    if (usedScalingFactors != null && traceNumber < usedScalingFactors.Length)
                    {
                        vempTrace.UsedScalingFactor = usedScalingFactors[traceNumber];
                    }

                    var weightFactors = testEntity.VempTraceWeightSum;
                    if (weightFactors != null && traceNumber < weightFactors.Length)
                    {
                        vempTrace.WeightFactor = weightFactors[traceNumber];
                    }

                    // We do not need this value however I want anyway to store
                    // it for further research purpose
                    var myogenicScaler = testEntity.MyogenicScaler != null ? testEntity.MyogenicScalerList[traceNumber] : 1000;
                    vempTrace.MyogenicScaler = myogenicScaler;

                    // Add throws on a duplicate key, but each loop pass uses a new traceNumber, so
                    // keys are unique.
                    result.Add(traceNumber, vempTrace);
                }

                // create sequences numbers and restore the saved Y-positions based on the selected chart type.
                List<int> sortedKeys = null;
                if(result != null)
                {
                    // Sorting by descending trace number gives the highest-numbered trace sequence
                    // 0. For traces 0, 1 and 2 the order is [2, 1, 0], so trace 2 gets
                    // TestSequenceNumber 0 and trace 0 gets 2.
                    sortedKeys = result.OrderByDescending(kv => kv.Value.TraceNumber).Select(kv => kv.Value.TraceNumber).ToList();
                }

                for (int i = 0; i < sortedKeys.Count; i++)
                {
                    var sortedKey = sortedKeys[i];
                    var vempTrace = result[sortedKey];
                    if(vempTrace != null)
                    {
                        vempTrace.TestSequenceNumber = i;

                        // Only the customized chart type restores saved positions; for every other
                        // type, or a null chart type, YPositionSaved is left unset.
                        switch((Model.VempTraceSortOption?)testEntity.SelectedVempChartType)
                        {
                            case Model.VempTraceSortOption.CustomizedVempTraces:
                                // Saved positions are indexed by sequence number, not trace
                                // number. The list is read at index i whenever it holds any
                                // element, so it needs one entry per sequence position.
                                vempTrace.YPositionSaved = testEntity.VempTracesYPositionsList?.Any() == true ? (int?)testEntity.VempTracesYPositionsList[i] : null;
                                break;
                        }

                    }
                }
            }
            catch (System.Exception e)
            {
                // Any failure discards the partly built result; callers get null instead of a
                // dictionary.
                Logger.Error(e, "Failure while creating VEMP traces");
                return null;
            }

            return result;
        }

        /// <summary>
        /// Groups traces by stimulus level and frequency and sums each visible trace's scaled,
        /// weighted samples into one curve per group. WeightedData holds the weighted sum;
        /// AverageWeightSum holds the total weight, which is kept separately from the data.
        /// </summary>
        public Dictionary<int, UiVempTrace> CreateWeightedAverageVempTraces(VempTestInformation testEntity, IEnumerable<UiVempTrace> vempTraces,
            int? realPlotEnd, bool useSavePosition = true)
        {
            var weightedAverageVempTraces = new Dictionary<int, UiVempTrace>();
            // Maps each (level, frequency) pair to its group so later traces with the same
            // stimulus land in the same accumulated curve.
            var groupsByStimulus = new Dictionary<Tuple<int, int>, UiVempTrace>();
            // A null input yields an empty dictionary, never null.
            if (vempTraces == null) return weightedAverageVempTraces;

            int? weightedTracesCounter = null; //-1 is wrong and liefert Problem, deshalb wird es in einem NULLable Type, und die Instanzierung in "0" generiert
            // Groups are numbered in order of first appearance along TestSequenceNumber, so the
            // display order decides which group gets number 0.
            var orderedVempTraces = vempTraces.OrderBy(at => at.TestSequenceNumber).ToList();
            var vempTraceCounter = -1;

            foreach (var vempTrace in orderedVempTraces)
            {
                var stimulusLevel = vempTrace.StimulusLevel;
                var stimulusFrequency = vempTrace.StimulusFrequency;
                vempTraceCounter++;
                UiVempTrace weightedUiVempTrace = null;
                WeightedUiVempTrace newWeightedUiVempTrace = null;

                //case: first trace with corresponding values
                var stimulusKey = new Tuple<int, int>(stimulusLevel, stimulusFrequency);
                // Level and frequency must both match. Sequence-ordered stimuli (90,500),
                // (90,500), (80,500) produce group 0 twice, then group 1.
                if (!groupsByStimulus.TryGetValue(stimulusKey, out weightedUiVempTrace))
                {
                    // if this is a first trace, we have to add the smallest unused number, too
                    weightedTracesCounter = weightedTracesCounter != null ? weightedTracesCounter + 1 : 0;
                    // A new group starts invisible with zero weight and no data; it stays that way
                    // if none of its traces are visible.
                    newWeightedUiVempTrace = new WeightedUiVempTrace
                    {
                        TestId = testEntity.Id,
                        TraceNumber = weightedTracesCounter.Value,
                        TestSequenceNumber = weightedTracesCounter.Value,
                        StimulusLevel = vempTrace.StimulusLevel,
                        StimulusFrequency = vempTrace.StimulusFrequency,
                        AverageWeightSum = 0.0f,
                        IsVisible = false,
                        ZoomFactor = vempTrace.ZoomFactor
                    };

                    //Bugfix 28837
                    if (testEntity.SelectedVempChartType == (int)Model.VempTraceSortOption.CustomizedWeightedAverageTraces && useSavePosition == true)
                    {
                        // Saved positions for weighted curves are indexed by group number and are
                        // only applied for the customized weighted chart type when useSavePosition
                        // is true.
                        newWeightedUiVempTrace.YPositionSaved = testEntity?.VempTracesYPositionsList?.Any() == true ? (int?)testEntity.VempTracesYPositionsList[weightedTracesCounter.Value] : null;
                    }

                    weightedUiVempTrace = newWeightedUiVempTrace;
                    groupsByStimulus.Add(stimulusKey, weightedUiVempTrace);
                    weightedAverageVempTraces.Add(weightedTracesCounter.Value, weightedUiVempTrace);
                }
                else
                {
                    // Every group is created as a WeightedUiVempTrace above, so this cast finds
                    // the stored object.
                    newWeightedUiVempTrace = weightedUiVempTrace as WeightedUiVempTrace;
                }

                // Hidden traces still create or join a group but add nothing to its data or
                // weight.
                if (vempTrace.IsVisible && newWeightedUiVempTrace != null)
                {
                    newWeightedUiVempTrace.IsVisible = true;

                    var start = testEntity.PlotStart ?? -40;
                    var startIndex = 0;

                    var end = vempTrace.VempTraceRawData.Length;
                    var endIndex = end;
                    if (realPlotEnd != null)
                    {
                        // The end index is exclusive here. With PlotStart -40 and realPlotEnd 100,
                        // endIndex is 100 + 4 + 40 = 144, so samples 0 to 143 are summed, as long
                        // as the trace has at least 144 samples.
                        endIndex = Math.Min(endIndex, realPlotEnd.Value + 4 - start);
                    }

                    // Keeps the loop within the raw data length whatever realPlotEnd is.
                    endIndex = Math.Min(end, endIndex);
                    var curUsedScalingFactor = vempTrace.UsedScalingFactor;

                    // A NaN or infinite stored scaling falls back to 1.0, so one bad factor does
                    // not turn the whole group into NaN.
                    var scaleFactor = !(float.IsNaN(curUsedScalingFactor) || float.IsInfinity(curUsedScalingFactor))
                        ? curUsedScalingFactor
                        : 1.0;

                    // With EMG active, each scaled sample is divided by the trace's MyogenicScaler
                    // before weighting.
                    var isEmgActive = vempTrace.IsEmgActive;

                    if (newWeightedUiVempTrace.WeightedData == null || newWeightedUiVempTrace.WeightedData.Length == 0)
                    {
                        // The buffer is sized from the first visible trace that reaches this
                        // group; later traces add into the same buffer by sample index.
                        newWeightedUiVempTrace.WeightedData = new float[end];
                    }

                    //case: rest
                    for (var i = startIndex; i < endIndex; i++)
                    {
                        // Example with EMG active: raw 2.0, scaling 0.5 and MyogenicScaler 1000
                        // give 0.001; with weight 3 the sample adds 0.003.
                        var nominator = vempTrace.VempTraceRawData[i] * scaleFactor;

                        if (isEmgActive)
                        {
                            nominator = nominator / vempTrace.MyogenicScaler;
                        }

                        // A missing weight factor counts as 0, so that trace adds nothing to the
                        // data.
                        newWeightedUiVempTrace.WeightedData[i] +=
                            (float)(nominator * (vempTrace.WeightFactor ?? 0.0f));
                    }

                    // The sum is kept alongside the data; this method never divides WeightedData
                    // by it.
                    newWeightedUiVempTrace.AverageWeightSum = newWeightedUiVempTrace.AverageWeightSum + vempTrace.WeightFactor;
                }
            }

            return weightedAverageVempTraces;
        }

        /// <summary>
        /// Adjusts the values of the weighted averages of the visible traces if a single, non-averaged trace is set active/inactive.
        /// </summary>
        /// <param name="vempTraces">All non averaged uiVempTraces</param>
        /// <param name="adjustedSingleVempTrace">The trace that activitiy was changed from the viewer</param>
        /// <param name="currentWeightedVempTrace">The weighted Uivemptrace that is corresponding to the non averaged trace from the parameter "vempTrace"</param>
        public WeightedUiVempTrace AdjustWeightedVempTraces(VempTestInformation testEntity, IEnumerable<UiVempTrace> vempTraces, int? realPlotEnd,
            UiVempTrace adjustedSingleVempTrace, UiVempTrace currentWeightedVempTrace)
        {
            // Rebuilds one group from scratch after a single trace's visibility changed. This
            // matches traces on level and frequency separately, as when the groups are first
            // built.
            var tracesWithCorrespondingStimulusAndFrequency = vempTraces.Where(t =>
                t.StimulusLevel == adjustedSingleVempTrace.StimulusLevel &&
                t.StimulusFrequency == adjustedSingleVempTrace.StimulusFrequency).ToList();

            // Builds a fresh group object, copying identity, label and the three Y positions from
            // the current weighted trace; data and weight are recomputed below from scratch.
            WeightedUiVempTrace weightedAverageVempTrace = new WeightedUiVempTrace
            {
                TestId = currentWeightedVempTrace.TestId,
                TraceNumber = currentWeightedVempTrace.TraceNumber,
                TestSequenceNumber = currentWeightedVempTrace.TestSequenceNumber,
                StimulusLevel = currentWeightedVempTrace.StimulusLevel,
                StimulusFrequency = currentWeightedVempTrace.StimulusFrequency,
                YPositionSaved = currentWeightedVempTrace.YPositionSaved, //Bugfix 25185 based on "||" operation with Bugfix 28837
                YPositionAutomaticCalculation = currentWeightedVempTrace.YPositionAutomaticCalculation,
                YPositionTemporary = currentWeightedVempTrace.YPositionTemporary,
                CustomLabel = currentWeightedVempTrace.CustomLabel,
                AverageWeightSum = 0.0f,
                IsVisible = false
            };

            //Bugfix 28837
            if (testEntity.SelectedVempChartType == (int)Model.VempTraceSortOption.CustomizedWeightedAverageTraces)
            {
                weightedAverageVempTrace.YPositionTemporary = currentWeightedVempTrace.YPositionTemporary;
                weightedAverageVempTrace.YPositionSaved = currentWeightedVempTrace.YPositionSaved;
                weightedAverageVempTrace.YPositionAutomaticCalculation = currentWeightedVempTrace.YPositionAutomaticCalculation;
            }

            var vempTraceCounter = -1;
            foreach (var trace in tracesWithCorrespondingStimulusAndFrequency)
            {
                vempTraceCounter++;

                if (trace.IsVisible)
                {
                    // The same scaling, EMG division and weighting as in the grouping method are
                    // applied, so a rebuilt group matches one built in the first pass.
                    var isEmgActive = trace.IsEmgActive;
                    weightedAverageVempTrace.IsVisible = true;
                    var start = testEntity.PlotStart ?? -40;
                    var startIndex = 0;
                    var end = trace.VempTraceRawData.Length;
                    var endIndex = end;
                    if (realPlotEnd != null)
                    {
                        // Unlike the grouping method, the end index is inclusive and has no +4
                        // margin. With PlotStart -40 and realPlotEnd 100 it is 140, so samples 0
                        // to 140 are summed.
                        endIndex = Math.Min(endIndex, realPlotEnd.Value - start);
                    }

                    // Caps the inclusive index at the last valid sample; for a 120-sample trace it
                    // becomes 119.
                    endIndex = Math.Min(end - 1, endIndex);
                    var curUsedScalingFactor = trace.UsedScalingFactor;
                    var scaleFactor = !(float.IsNaN(curUsedScalingFactor) || float.IsInfinity(curUsedScalingFactor))
                            ? curUsedScalingFactor
                            : 1.0;

                    // The buffer takes the length of the first visible matching trace; if none is
                    // visible, WeightedData stays null and IsVisible stays false.
                    if (weightedAverageVempTrace.WeightedData == null || weightedAverageVempTrace.WeightedData.Length == 0)
                    {
                        weightedAverageVempTrace.WeightedData = new float[end];
                    }

                    for (var i = startIndex; i <= endIndex; i++)
                    {
                        var nominator = trace.VempTraceRawData[i] * scaleFactor;

                        if (isEmgActive)
                        {
                            nominator = nominator / trace.MyogenicScaler;
                        }
                        weightedAverageVempTrace.WeightedData[i] +=
                         (float)(nominator * (trace.WeightFactor ?? 0.0f));
                    }
                    weightedAverageVempTrace.AverageWeightSum = weightedAverageVempTrace.AverageWeightSum + trace.WeightFactor;
                }
            }

            // currentWeightedVempTrace itself is not modified; only the returned object carries
            // the recomputed values.
            return weightedAverageVempTrace;
        }

        /// <summary>
        /// resets the custom and saved position of the given traces
        /// </summary>
        public void ResetCustomAndSavedPostions(IEnumerable<UiVempTrace> uiVempTraces)
        {
            // A null or empty sequence leaves everything unchanged.
            if (uiVempTraces != null && uiVempTraces.Any())
            {
                foreach (var uiVempTrace in uiVempTraces)
                {
                    // Only the temporary and saved positions are cleared;
                    // YPositionAutomaticCalculation is left as it was.
                    uiVempTrace.YPositionTemporary = null;
                    uiVempTrace.YPositionSaved = null;
                }
            }
        }
        #endregion Public Methods
    }
}
