using QuareVel.Abr.Model;
using QuareVel.AbrQuick;
using QuareVel.AbrQuick.Viewer.WindowsForms.Viewer;
using QuareVel.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.Abr.Viewer.WindowsForms.Services
{
    /// <summary>
    /// Builds the per-trace view models of an ABR test and combines traces with equal stimulus
    /// level into weighted averages.
    /// </summary>
    public class UiAbrTraceDataCreationService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        #region Public Methods

        /// <summary>
        /// Create the AbrTraces for viewing, keyed by trace number (0-based).
        /// </summary>
        public Dictionary<int, UiAbrTrace> Create(AbrQuickTestInformation testEntity, AbrQuickJewettMarker jewettMarker,
            Dictionary<int, string> traceLabels, Dictionary<int, int> traceStyles)
        {
            var result = new Dictionary<int, UiAbrTrace>();

            try
            {
                // A null trace count gives an empty result instead of an error.
                var numberOfTraces = testEntity.NumberOfTraces ?? 0;
                var numberOfJewettsPerTrace = AbrQuickTestHelper.DefaultNumberOfJewettsPerTrace(testEntity);
                var markerMode = AbrQuickTestHelper.GetMarkerMode(testEntity);
                var visibilityFlags = jewettMarker?.AbrTraceVisibilityFlags;

                for (int traceNumber = 0; traceNumber < numberOfTraces; traceNumber++)
                {
                    // Traces without raw data are skipped, so the result keys can have gaps in
                    // trace numbers.
                    var rawData = AbrQuickTestHelper.GetTrace(testEntity, traceNumber + 1);
                    if (rawData == null || rawData.Length <= 0) continue;

                    string label = null;
                    traceLabels?.TryGetValue(traceNumber, out label);
                    var style = 0;
                    traceStyles?.TryGetValue(traceNumber, out style);

                    int[] jewetts = null;
                    JewettMarkerState[] jewettValidFlags = null;
                    if (jewettMarker != null)
                    {
                        // ECochG markers are one row shared by all traces, with flags per trace.
                        if (testEntity.IsECochG)
                        {
                            jewetts = jewettMarker.EcochgMarkerValueList;
                            jewettValidFlags = jewettMarker.GetECochGValidFlagsForTrace(traceNumber, numberOfJewettsPerTrace);
                        }
                        else
                        {
                            jewetts = jewettMarker.GetJewettValuesForTrace(traceNumber, numberOfJewettsPerTrace);
                            jewettValidFlags = jewettMarker.GetJewettValidFlagsForTrace(traceNumber, numberOfJewettsPerTrace);
                        }
                    }

                    // A flag of zero means visible; traces beyond the flag array stay visible.
                    var isVisible = visibilityFlags == null || traceNumber >= visibilityFlags.Length || visibilityFlags[traceNumber] == 0;

                    var abrTrace = new UiAbrTrace
                    {
                        TraceNumber = traceNumber,
                        AbrTraceRawData = rawData,
                        TestId = testEntity.Id,
                        IsVisible = isVisible,
                        StimulusLevel = testEntity.StimulusLevel != null && traceNumber < testEntity.StimulusLevel.Length ? testEntity.StimulusLevel[traceNumber] : 0,
                        TraceLabel = label ?? jewettMarker?.GetTraceLabel(traceNumber),
                        TraceStyle = style,
                        AbrTraceJewetts = jewetts,
                        AbrTraceJewettValidFlags = jewettValidFlags,
                        MarkerMode = markerMode,
                        PlotStart = testEntity.PlotStart ?? 0
                    };

                    var usedScalingFactors = testEntity.AbrTraceScalingFactorList;
                    if (usedScalingFactors != null && traceNumber < usedScalingFactors.Length)
                    {
                        abrTrace.UsedScalingFactor = usedScalingFactors[traceNumber];
                    }

                    var weightFactors = testEntity.AbrTraceWeightSum;
                    if (weightFactors != null && traceNumber < weightFactors.Length)
                    {
                        abrTrace.WeightFactor = weightFactors[traceNumber];
                    }

                    result.Add(traceNumber, abrTrace);
                }

                // Sequence numbers run in descending trace order, so the highest trace number gets
                // sequence 0 and index 0 of the saved Y positions. Saved positions are restored
                // for the customized chart only.
                var sortedKeys = result.Values.OrderByDescending(t => t.TraceNumber).Select(t => t.TraceNumber).ToList();
                var savedPositions = testEntity.SelectedAbrChartType == (int)AbrTraceSortOption.CustomizedAbrTraces ? testEntity.AbrTracesYPositions : null;
                for (int i = 0; i < sortedKeys.Count; i++)
                {
                    var abrTrace = result[sortedKeys[i]];
                    abrTrace.TestSequenceNumber = i;
                    abrTrace.YPositionSaved = savedPositions != null && i < savedPositions.Length ? (double?)savedPositions[i] : null;
                }
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while creating ABR traces");
                // Callers get null rather than a partial dictionary on any failure.
                return null;
            }

            return result;
        }

        /// <summary>
        /// Groups traces by stimulus level and sums each visible trace's scaled, weighted samples
        /// into one curve per level, keyed by the level. WeightedData holds the weighted sum;
        /// AverageWeightSum holds the total weight, which the chart divides by.
        /// </summary>
        public Dictionary<int, UiAbrTrace> CreateWeightedAverageAbrTraceData(AbrQuickTestInformation testEntity, IEnumerable<UiAbrTrace> abrTraces,
            int? realPlotEnd, bool useSavePosition = true)
        {
            var weightedAverageAbrTraces = new Dictionary<int, UiAbrTrace>();
            if (abrTraces == null) return weightedAverageAbrTraces;

            // Groups get their numbers in order of first appearance by sequence number, from 0.
            var weightedTracesCounter = 0;
            var savedPositions = useSavePosition && testEntity.SelectedAbrChartType == (int)AbrTraceSortOption.CustomizedWeightedAverageTraces
                ? testEntity.AbrTracesYPositions
                : null;

            foreach (var abrTrace in abrTraces.OrderBy(at => at.TestSequenceNumber))
            {
                UiAbrTrace weightedUiAbrTrace;
                if (!weightedAverageAbrTraces.TryGetValue(abrTrace.StimulusLevel, out weightedUiAbrTrace))
                {
                    weightedUiAbrTrace = new WeightedUiAbrTrace
                    {
                        TestId = testEntity.Id,
                        TraceNumber = weightedTracesCounter,
                        TestSequenceNumber = weightedTracesCounter,
                        StimulusLevel = abrTrace.StimulusLevel,
                        PlotStart = abrTrace.PlotStart,
                        AverageWeightSum = 0.0f,
                        IsVisible = false,
                        // The saved position of a group is indexed by its group number.
                        YPositionSaved = savedPositions != null && weightedTracesCounter < savedPositions.Length ? (double?)savedPositions[weightedTracesCounter] : null
                    };
                    weightedTracesCounter++;
                    weightedAverageAbrTraces.Add(abrTrace.StimulusLevel, weightedUiAbrTrace);
                }

                // Hidden traces still create their group but add nothing, so a group whose traces
                // are all hidden stays invisible with no data.
                AddToWeightedAverage(testEntity, (WeightedUiAbrTrace)weightedUiAbrTrace, abrTrace, realPlotEnd);
            }

            return weightedAverageAbrTraces;
        }

        /// <summary>
        /// Adjusts the values of the weighted averages of the visible traces if a single, non-averaged trace is set active/inactive.
        /// </summary>
        /// <param name="testEntity">The test.</param>
        /// <param name="abrTraces">All non averaged UiAbrTraces</param>
        /// <param name="realPlotEnd">The end of the plotted range (x value).</param>
        /// <param name="adjustedSingleAbrTrace">The trace that activitiy was changed from the viewer</param>
        /// <param name="currentWeightedAbrTrace">The weighted UiAbrTrace of the level of <paramref name="adjustedSingleAbrTrace"/></param>
        public WeightedUiAbrTrace AdjustWeightedAbrTraceData(AbrQuickTestInformation testEntity, IEnumerable<UiAbrTrace> abrTraces, int? realPlotEnd,
            UiAbrTrace adjustedSingleAbrTrace, UiAbrTrace currentWeightedAbrTrace)
        {
            // Rebuilds the group from scratch, keeping its number and positions.
            var weightedAverageAbrTrace = new WeightedUiAbrTrace
            {
                TestId = currentWeightedAbrTrace.TestId,
                TraceNumber = currentWeightedAbrTrace.TraceNumber,
                TestSequenceNumber = currentWeightedAbrTrace.TestSequenceNumber,
                StimulusLevel = currentWeightedAbrTrace.StimulusLevel,
                PlotStart = currentWeightedAbrTrace.PlotStart,
                YPositionSaved = currentWeightedAbrTrace.YPositionSaved,
                YPositionAutomaticCalculation = currentWeightedAbrTrace.YPositionAutomaticCalculation,
                YPositionTemporary = currentWeightedAbrTrace.YPositionTemporary,
                CustomLabel = currentWeightedAbrTrace.CustomLabel,
                AverageWeightSum = 0.0f,
                IsVisible = false
            };

            foreach (var trace in abrTraces.Where(t => t.StimulusLevel == adjustedSingleAbrTrace.StimulusLevel))
            {
                AddToWeightedAverage(testEntity, weightedAverageAbrTrace, trace, realPlotEnd);
            }

            return weightedAverageAbrTrace;
        }

        /// <summary>
        /// resets the custom and saved position of the given traces
        /// </summary>
        public void ResetCustomAndSavedPostions(IEnumerable<UiAbrTrace> uiAbrTraces)
        {
            // The positions are cleared on the given trace objects themselves, not on copies.
            if (uiAbrTraces != null)
            {
                foreach (var uiAbrTrace in uiAbrTraces)
                {
                    uiAbrTrace.YPositionTemporary = null;
                    uiAbrTrace.YPositionSaved = null;
                }
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Adds the scaled, weighted samples of a visible <paramref name="abrTrace"/> up to the
        /// plot end to <paramref name="weightedTrace"/> and its weight to the weight sum.
        /// </summary>
        private static void AddToWeightedAverage(AbrQuickTestInformation testEntity, WeightedUiAbrTrace weightedTrace, UiAbrTrace abrTrace, int? realPlotEnd)
        {
            if (!abrTrace.IsVisible || abrTrace.AbrTraceRawData == null)
            {
                return;
            }

            weightedTrace.IsVisible = true;
            var end = abrTrace.AbrTraceRawData.Length;
            var endIndex = end;
            if (realPlotEnd != null)
            {
                // The plot end is an x value; the samples start at the plot start.
                endIndex = Math.Min(end, realPlotEnd.Value - (testEntity.PlotStart ?? 0));
            }

            // A NaN or infinite stored scaling factor falls back to 1.
            var usedScalingFactor = abrTrace.UsedScalingFactor;
            var scaleFactor = !(float.IsNaN(usedScalingFactor) || float.IsInfinity(usedScalingFactor)) ? usedScalingFactor : 1.0;

            if (weightedTrace.WeightedData == null || weightedTrace.WeightedData.Length < end)
            {
                var data = new float[end];
                weightedTrace.WeightedData?.CopyTo(data, 0);
                weightedTrace.WeightedData = data;
            }

            for (var i = 0; i < endIndex; i++)
            {
                weightedTrace.WeightedData[i] += (float)(abrTrace.AbrTraceRawData[i] * scaleFactor * (abrTrace.WeightFactor ?? 0.0f));
            }

            // A null weight factor makes the summed weight null.
            weightedTrace.AverageWeightSum = weightedTrace.AverageWeightSum + abrTrace.WeightFactor;
        }

        #endregion Private Methods
    }
}
