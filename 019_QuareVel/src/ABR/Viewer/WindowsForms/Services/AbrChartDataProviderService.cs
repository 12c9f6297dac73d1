/*
 * Builds the chart series, annotations, axis labels and marker images that draw ABR and ECochG
 * traces on a Windows Forms chart. The public Inject methods sort a dictionary of UI traces into a
 * drawing order and pass it to one of three private builders. The builders share a per-trace
 * height, a running position counter and ref axis limits that they narrow trace by trace, and they
 * write each resulting series, label, marker indices and Y position back onto the UiAbrTrace. Each
 * raw trace becomes a line series through optional moving-sum smoothing and amplitude scaling.
 * Jewett positions are then mapped to point indices and given marker images from a lazily built
 * table keyed by number, state and mode, while separate helpers build norm-latency areas, the
 * green scaling bar and the level labels.
 */
using QuareVel.AbrQuick;
using QuareVel.AbrQuick.Viewer.WindowsForms.Viewer;
using QuareVel.AudiologyTest;
using QuareVel.Logging;
using QuareVel.SystemConfiguration;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using QuareVel.Abr.Model;
using QuareVel.Abr.Model.NormArea;

namespace QuareVel.Abr.Viewer.WindowsForms.Services
{
    public class AbrChartDataProviderService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);
        /// <summary>
        /// Prefix for every ECochG marker image name. The marker table reads it only once, when it
        /// is first built, so changing this field after the first marker lookup does not change the
        /// texts already stored.
        /// </summary>
        public static string EcgMarkerPrefix = "marker_ecg_";

        // key in dictionary is Tuple(MarkerNumber (0..5 or -1), JewettMarkerState, JewettMarkerBase)
        private static readonly Lazy<Dictionary<MarkerTuple, string>> JewettMarkerTexts =
            new Lazy<Dictionary<MarkerTuple, string>>(PopulateMarkerDictionary);

        /// <summary>
        /// Maps the integer trace style stored on a trace to the chart marker shape that
        /// SetTraceStyle draws. Styles outside 0..3 have no entry and fall back to
        /// MarkerStyle.None.
        /// </summary>
        public static readonly Lazy<Dictionary<int, MarkerStyle>> MarkerMap =
            new Lazy<Dictionary<int, MarkerStyle>>(
                () =>
                    new Dictionary<int, MarkerStyle>
                    {
                        {0, MarkerStyle.None},
                        {1, MarkerStyle.Cross},
                        {2, MarkerStyle.Diamond},
                        {3, MarkerStyle.Square}
                    }
            );

        /// <summary>
        /// Label fore colour for each marker state, read by GetMarkerText. A state with no entry
        /// leaves the colour null, so SetJewettMarker does not change the point's label colour.
        /// </summary>
        private static readonly Dictionary<JewettMarkerState, Color?> MarkerColors
            = new Dictionary<JewettMarkerState, Color?>
            {
                {JewettMarkerState.Active, JewettMarkerColors.ActiveMarker},
                {JewettMarkerState.ActiveAutoSetByInstrument, JewettMarkerColors.AutoSetMarker},
                {JewettMarkerState.Inactive, JewettMarkerColors.InactiveMarker}
            };

        /// <summary>
        /// Key type for the marker table. Tuple supplies value equality and hashing, so a new
        /// MarkerTuple built with the same number, state and mode finds the stored entry.
        /// </summary>
        internal class MarkerTuple : Tuple<int, JewettMarkerState, JewettMarkerMode>
        {
            public MarkerTuple(int jewettNumber, JewettMarkerState jewettState, JewettMarkerMode markerMode)
                : base(jewettNumber, jewettState, markerMode)
            {
            }
        }

        /// <summary>
        /// Builds the full marker-image table once, on first access of JewettMarkerTexts. For each
        /// of the three states it adds five ABR entries and seven ECochG entries, 36 entries in
        /// all.
        /// </summary>
        private static Dictionary<MarkerTuple, string> PopulateMarkerDictionary()
        {
            var markerStates = new Dictionary<JewettMarkerState, string>
            {
                {JewettMarkerState.Active, "green"},
                {JewettMarkerState.ActiveAutoSetByInstrument, "black"},
                {JewettMarkerState.Inactive, "gray"}
            };

            // For ABR, index i is stored under Jewett number i - 1, so the empty suffix becomes
            // number -1, the fallback key that GetMarkerText uses; "_1" becomes number 0, and so
            // on up to "_sn10" as number 3.
            var markerNumbers = new[] {string.Empty, "_1", "_3", "_5", "_sn10"};
            // For ECochG, index i is stored under number i (0..6). GetMarkerText clamps unknown
            // ECochG numbers into this same range.
            var markerBases = new[] {"BL", "CM", "SP", "AP", "II", "III", "V"};


            var returnDict = new Dictionary<MarkerTuple, string>();

            foreach (var kv in markerStates)
            {
                var state = kv.Key;
                var stateString = kv.Value;

                for (var i = 0; i < markerNumbers.Length; i++)
                {
                    // Example: Active with i = 1 gives key (0, Active, Abr) and text
                    // "marker_green_1"; i = 0 gives key (-1, Active, Abr) and text "marker_green".
                    var tuple = new MarkerTuple(i - 1, state, JewettMarkerMode.Abr);
                    var markerString =
                        $"marker_{stateString}{markerNumbers[i]}";
                    returnDict[tuple] = markerString;
                }

                for (var i = 0; i < markerBases.Length; i++)
                {
                    // Example: Inactive with i = 2 gives key (2, Inactive, ECochG) and text
                    // "marker_ecg_gray_SP", which combines EcgMarkerPrefix, the state colour word
                    // and the base name.
                    var tuple = new MarkerTuple(i, state, JewettMarkerMode.ECochG);
                    var markerString =
                        $"{EcgMarkerPrefix }{stateString}_{markerBases[i]}";
                    returnDict[tuple] = markerString;
                }
            }

            return returnDict;
        }

        /// <summary>
        ///     Gets the list of valid Jewett marker texts.
        /// </summary>
        /// <returns>Distinct list of Jewett marker texts.</returns>
        public static IEnumerable<string> GetJewettMarkerTexts()
        {
            // Returns the table's value collection. Reading it forces the lazy table to be built,
            // so EcgMarkerPrefix is fixed at this point if it was not fixed before.
            return JewettMarkerTexts.Value.Values;
        }

        /// <summary>
        /// Stacks traces by test sequence, with the highest sequence number in position 0. That
        /// position gets the highest automatic Y value, so it is drawn at the top. Saved Y
        /// positions are always ignored here. axisXMin and axisXMax are narrowed in place, and an
        /// empty or null dictionary leaves them unchanged.
        /// </summary>
        public void InjectAbrTraceSeriesOrderedChronologically(AbrQuickTestInformation testInformation,
            Dictionary<int, UiAbrTrace> uiAbrTraces, int zoomFactor, bool showInvalidMarkers, int axisYMax,
            ref int axisXMin, ref int axisXMax)
        {
            if (uiAbrTraces == null || !uiAbrTraces.Any())
            {
                return;
            }

            // Only trace numbers are kept. CreateAbrTraces looks each one up again in the
            // dictionary, so every number in this list must be a key there.
            var orderTraceNumbers = uiAbrTraces.Values
                .OrderByDescending(t => t.TestSequenceNumber)
                .Select(t => t.TraceNumber).ToList();

            CreateAbrTraces(orderTraceNumbers, testInformation, uiAbrTraces, false, zoomFactor,
                showInvalidMarkers, ref axisYMax, ref axisXMin, ref axisXMax);
        }

        /// <summary>
        /// Stacks traces one row per trace, highest stimulus level first. Ties are broken by higher
        /// sequence number and then by higher trace number, so the order is stable for equal
        /// levels. When useSavedPositionData is true, the saved or temporary Y positions are used
        /// instead of the computed ones.
        /// </summary>
        public void InjectAbrTraceSeriesOrderedByStimulusLevel(AbrQuickTestInformation testInformation,
            Dictionary<int, UiAbrTrace> uiAbrTraces, bool useSavedPositionData, int zoomFactor,
            bool showInvalidMarkers, int axisYMax, ref int axisXMin, ref int axisXMax)
        {
            if (uiAbrTraces == null || !uiAbrTraces.Any())
            {
                return;
            }

            var orderTraceNumbers = uiAbrTraces.Values.OrderByDescending(t => t.StimulusLevel)
                .ThenByDescending(t => t.TestSequenceNumber).ThenByDescending(t => t.TraceNumber)
                .Select(t => t.TraceNumber).ToList();

            CreateAbrTraces(orderTraceNumbers, testInformation, uiAbrTraces, useSavedPositionData, zoomFactor,
                showInvalidMarkers, ref axisYMax, ref axisXMin, ref axisXMax);
        }

        /// <summary>
        /// Uses the same ordering as InjectAbrTraceSeriesOrderedByStimulusLevel. The overlapped
        /// builder, however, gives all traces of one stimulus level the same row, so those traces
        /// are drawn on top of each other.
        /// </summary>
        public void InjectAbrTraceSeriesOverlappedAndOrderedByStimulusLevel(AbrQuickTestInformation testInformation,
            Dictionary<int, UiAbrTrace> uiAbrTraces, int zoomFactor, bool showInvalidMarkers, int axisYMax,
            ref int axisXMin, ref int axisXMax)
        {
            if (uiAbrTraces == null || !uiAbrTraces.Any())
            {
                return;
            }

            var orderTraceNumbers = uiAbrTraces.Values.OrderByDescending(t => t.StimulusLevel)
                .ThenByDescending(t => t.TestSequenceNumber).ThenByDescending(t => t.TraceNumber)
                .Select(t => t.TraceNumber).ToList();

            CreateOverlappedAbrTraces(orderTraceNumbers, testInformation, uiAbrTraces, zoomFactor,
                showInvalidMarkers, ref axisYMax, ref axisXMin, ref axisXMax);
        }

        /// <summary>
        /// Injects the weighted average ABR trace series ordered by stimulus level.
        /// </summary>
        /// <param name="testInformation">The test information.</param>
        /// <param name="weightedUiAbrTraces">The weighted ui ABR traces.</param>
        /// <param name="zoomFactor">The zoom factor.</param>
        /// <param name="axisYMax">The axis Y max.</param>
        /// <param name="axisXMin">The axis X min.</param>
        /// <param name="axisXMax">The axis X max.</param>
        public void InjectAbrWeightedTraceSeriesByStimulusLevel(AbrQuickTestInformation testInformation,
            Dictionary<int, UiAbrTrace> weightedUiAbrTraces, bool useSavedYPositions, int zoomFactor, int axisYMax,
            ref int axisXMin, ref int axisXMax)
        {
            if (weightedUiAbrTraces == null || !weightedUiAbrTraces.Any())
            {
                return;
            }

            // Unlike the other orderings, sequence number is not used here; ties within a level
            // are broken only by descending trace number.
            var orderTraceNumbers = weightedUiAbrTraces.Values.OrderByDescending(t => t.StimulusLevel)
                .ThenByDescending(t => t.TraceNumber).Select(t => t.TraceNumber).ToList();

            CreateWeightedAverageAbrTraceSeries(orderTraceNumbers, testInformation, weightedUiAbrTraces,
                useSavedYPositions, zoomFactor, ref axisYMax, ref axisXMin, ref axisXMax);
        }

        /// <summary>
        /// A missing plot start is treated as sample 0.
        /// </summary>
        public int GetAbrTracePlotStart(int? plotStart)
        {
            return plotStart ?? 0;
        }

        /// <summary>
        /// Works out the last X value to plot from whichever inputs are present, and returns 0 when
        /// neither an end nor a length is known. Example: start 10, end 200, length 150 gives
        /// min(200, 150 + 10) = 160; with no end, the result is 160; with no length, it is 200.
        /// </summary>
        public int GetAbrTracePlotEnd(int? abrTestPlotStart, int? abrTestPlotEnd, int? abrTraceLength)
        {
            var plotEnd = 0;

            if (abrTestPlotEnd.HasValue && abrTraceLength.HasValue)
            {
                plotEnd = Math.Min(abrTestPlotEnd.Value, abrTraceLength.Value + (abrTestPlotStart ?? 0));
            }
            else if (abrTestPlotEnd.HasValue)
            {
                plotEnd = abrTestPlotEnd.Value;
            }
            else if (abrTraceLength.HasValue)
            {
                plotEnd = abrTraceLength.Value + (abrTestPlotStart ?? 0);
            }

            return plotEnd;
        }

        private static int GetMinimumXPosition(int axisXMin, int abrTraceStart)
        {
            // Raises the shared axis minimum to at least this trace's start. Across a loop of
            // traces, the axis therefore ends at the largest start seen.
            var xMin = Math.Max(axisXMin, abrTraceStart);

            return xMin;
        }

        /// <summary>
        /// Lowers the shared axis maximum to at most this trace's end. Callers pass their int
        /// axisXMax, so the null branch does not occur from inside this class.
        /// </summary>
        private static int GetMaximumXPosition(int? xMax, int abrTraceEnd)
        {
            if (xMax.HasValue)
            {
                return Math.Min(xMax.Value, abrTraceEnd);
            }
            return abrTraceEnd;
        }

        /// <summary>
        /// Gives every trace that has data its own row. Rows are numbered in list order, skipping
        /// traces with no data, and each row's series, marker indices, label annotation and axis
        /// label are stored on the UiAbrTrace.
        /// </summary>
        private void CreateAbrTraces(List<int> orderTraceNumbers, AbrQuickTestInformation testInformation,
            Dictionary<int, UiAbrTrace> uiAbrTraces, bool useSavedYPositionData, int zoomFactor, bool showInvalidMarkers,
            ref int axisYMax, ref int axisXMin, ref int axisXMax)
        {
            // Traces with null or empty raw data get neither a row nor a series, so they are left
            // out of the height division as well.
            var numberOfValidTraces = uiAbrTraces.Count(kv => kv.Value.AbrTraceRawData != null && kv.Value.AbrTraceRawData.Length > 0);
            // The integer division leaves one extra row of space. Example: axisYMax 100 with 3
            // valid traces gives height 25, and rows 0, 1 and 2 sit at Y 75, 50 and 25.
            var traceHeight = Convert.ToInt32(axisYMax / (numberOfValidTraces + 1));

            // Computed once for all traces, so each trace's plot end is stretched to the same
            // marker extent.
            var jewettMaxXValue = MaxJewettMarkerXValue(orderTraceNumbers, uiAbrTraces);

            var tracePosition = 0;

            foreach (var abrTraceNumber in orderTraceNumbers)
            {
                var uiAbrTrace = uiAbrTraces[abrTraceNumber];

                if (uiAbrTrace.AbrTraceRawData == null || uiAbrTrace.AbrTraceRawData.Length == 0)
                {
                    continue;
                }

                uiAbrTrace.TraceHeight = traceHeight;

                var abrTracePlotStart = GetAbrTracePlotStart(testInformation.PlotStart);
                var abrTracePlotEnd = GetAbrTracePlotEnd(testInformation?.PlotStart, testInformation?.PlotEnd,
                    uiAbrTrace?.AbrTraceRawData?.Length);

                // Extends the plotted range so that the last Jewett marker of any trace, plus its
                // margin, still falls inside the plot end.
                abrTracePlotEnd = Math.Max(jewettMaxXValue, abrTracePlotEnd);

                axisXMin = GetMinimumXPosition(axisXMin, abrTracePlotStart);
                axisXMax = GetMaximumXPosition(axisXMax, abrTracePlotEnd);

                // The automatic position is always recalculated and stored, even when a saved
                // position will be used, so that it stays current as a fallback.
                uiAbrTrace.YPositionAutomaticCalculation = GetYPositionAutomaticCalculation(traceHeight, tracePosition,
                    axisYMax);

                var traceYPosition = GetYPosition(useSavedYPositionData, uiAbrTrace.YPositionSaved, uiAbrTrace.YPositionTemporary, uiAbrTrace.YPositionAutomaticCalculation ?? 0);

                // Text labels next to the trace start are created only for tests that are neither
                // Quick ABR nor ECochG.
                var createAnnotation = !testInformation.IsQuickAbr && !testInformation.IsECochG;

                int[] jewettIndices;
                TextAnnotation annotation;
                var abrTraceSeries = CreateAbrTraceSeries(uiAbrTrace, abrTracePlotStart, abrTracePlotEnd,
                    traceYPosition, zoomFactor, createAnnotation,
                    GetSeriesColor(testInformation.EEar, testInformation.TestTypeCode, uiAbrTrace.TraceNumber),
                    showInvalidMarkers, out jewettIndices, out annotation);

                // Hidden traces still get a series and markers; they are only disabled, so
                // toggling visibility later needs no rebuild.
                abrTraceSeries.Enabled = uiAbrTrace.IsVisible;
                uiAbrTrace.AbrTraceSeries = abrTraceSeries;
                uiAbrTrace.JewettMarkerIndices = jewettIndices;

                if (annotation != null)
                {
                    annotation.Visible = uiAbrTrace.IsVisible;
                    uiAbrTrace.LabelAnnotation = annotation;
                }

                var stimulusLevel = uiAbrTrace.StimulusLevel;
                // Levels of zero or below get no axis label. Any CustomLabel from an earlier build
                // stays on the trace.
                if (stimulusLevel > 0)
                {
                    if (testInformation.IsECochG)
                    {
                        uiAbrTrace.CustomLabel = GetYAxisLabelsForECochGTrace(stimulusLevel, traceYPosition);
                    }
                    else
                    {
                        uiAbrTrace.CustomLabel = GetYAxisLabelsForAbrTrace(stimulusLevel, traceYPosition, uiAbrTrace);
                    }
                }

                tracePosition++;
            }
        }

        /// <summary>
        /// Returns the X value 10 past the last Jewett marker of the trace whose last marker lies
        /// furthest right, or 0 when no trace has data and at least three markers. Missing keys and
        /// null traces are skipped rather than thrown on.
        /// </summary>
        public static int MaxJewettMarkerXValue(List<int> orderTraceNumbers,
            Dictionary<int, UiAbrTrace> uiAbrTraces)
        {
            var max = 0;
            foreach (var abrTraceNumber in orderTraceNumbers)
            {
                UiAbrTrace uiAbrTrace;
                if (!uiAbrTraces.TryGetValue(abrTraceNumber, out uiAbrTrace)
                    || uiAbrTrace == null
                    || uiAbrTrace.AbrTraceRawData == null
                    || uiAbrTrace.AbrTraceRawData.Length == 0)
                {
                    continue;
                }

                var markers = uiAbrTrace.AbrTraceJewetts;

                if (markers == null)
                {
                    continue;
                }

                var markerCount = markers.Length;
                if (markerCount < 3) // Only consider I, III and V.
                {
                    continue;
                }

                // Only the last entry of the marker array is used, on the assumption that it is
                // the furthest-right marker.
                max = Math.Max(
                    AbrQuickTestHelper.ConvertJewettMsToXValue(
                        markers[markerCount - 1]) +
                        10,
                    max);
            }
            return max;
        }

        /// <summary>
        /// Chooses black by default, red for the right ear and blue for the left ear. For an ECochG
        /// record the colour is forced back to black when the last argument equals 1.
        /// </summary>
        public Color GetSeriesColor(DeviceEarCode? earCode, int? testTypeCode, int numberOfValidAbrTraces)
        {
            var seriesColor = Color.Black;

            if (earCode == DeviceEarCode.RightEar)
            {
                seriesColor = Color.Red;
            }
            else if (earCode == DeviceEarCode.LeftEar)
            {
                seriesColor = Color.Blue;
            }

            if (testTypeCode == (int)Type1077.DataExchange.Column.RecordIdentifiers.ECochGRecord && numberOfValidAbrTraces == 1)
            {
                seriesColor = Color.Black;
            }

            return seriesColor;
        }

        /// <summary>
        /// Places traces of the same stimulus level on a shared row, so each level occupies one row
        /// and its traces overlap. Saved Y positions are never used here.
        /// </summary>
        private void CreateOverlappedAbrTraces(List<int> orderTraceNumbers, AbrQuickTestInformation testInformation,
            Dictionary<int, UiAbrTrace> uiAbrTraces, int zoomFactor,
            bool showInvalidMarkers, ref int axisYMax, ref int axisXMin, ref int axisXMax)
        {

            // Row height is based on the number of distinct levels, counted over all traces
            // including those without data. The TraceHeight stored on each trace, however, uses
            // the count of valid traces.
            var numberOfStimuliLevels =
                uiAbrTraces.Values.Select(t => t.StimulusLevel).Distinct().Count();
            var traceHeight = Convert.ToInt32(axisYMax / (numberOfStimuliLevels + 1));

            var numberOfValidTraces = uiAbrTraces.Count(kv => kv.Value.AbrTraceRawData != null && kv.Value.AbrTraceRawData.Length > 0);
            var traceHeightValidTraces = Convert.ToInt32(axisYMax / (numberOfValidTraces + 1));

            var jewettMaxXValue = MaxJewettMarkerXValue(orderTraceNumbers, uiAbrTraces);

            var tracePosition = 0;
            int? stimulusLevel = null;
            foreach (var traceNumber in orderTraceNumbers)
            {
                var uiAbrTrace = uiAbrTraces[traceNumber];

                if (uiAbrTrace.AbrTraceRawData == null || uiAbrTrace.AbrTraceRawData.Length == 0)
                {
                    continue;
                }

                // The row counter advances only when the level changes between consecutive valid
                // traces. Example: levels 80, 80, 60 give rows 0, 0, 1.
                if (!stimulusLevel.HasValue)
                {
                    stimulusLevel = uiAbrTrace.StimulusLevel;
                }
                else if (stimulusLevel != uiAbrTrace.StimulusLevel)
                {
                    stimulusLevel = uiAbrTrace.StimulusLevel;
                    tracePosition++;
                }

                var abrTracePlotStart = GetAbrTracePlotStart(testInformation.PlotStart);
                var abrTracePlotEnd = GetAbrTracePlotEnd(testInformation?.PlotStart, testInformation?.PlotEnd,
                    uiAbrTrace?.AbrTraceRawData?.Length);

                abrTracePlotEnd = Math.Max(jewettMaxXValue, abrTracePlotEnd);

                axisXMin = GetMinimumXPosition(axisXMin, abrTracePlotStart);
                axisXMax = GetMaximumXPosition(axisXMax, abrTracePlotEnd);

                uiAbrTrace.YPositionAutomaticCalculation = GetYPositionAutomaticCalculation(traceHeight, tracePosition,
                    axisYMax);
                // Passing false means the automatic row position always wins, whatever saved or
                // temporary position the trace holds.
                var traceYPosition = GetYPosition(false, uiAbrTrace.YPositionSaved, uiAbrTrace.YPositionTemporary, uiAbrTrace.YPositionAutomaticCalculation ?? 0);

                uiAbrTrace.TraceHeight = traceHeightValidTraces;

                int[] jewettIndices;
                TextAnnotation annotation;
                // An annotation is rebuilt only for a trace that already had one, so this view
                // never adds labels to traces that lacked them.
                var abrTraceSeries = CreateAbrTraceSeries(uiAbrTrace, abrTracePlotStart, abrTracePlotEnd,
                    traceYPosition, zoomFactor, uiAbrTrace.LabelAnnotation != null,
                    GetSeriesColor(testInformation.EEar, testInformation.TestTypeCode, uiAbrTrace.TraceNumber),
                    showInvalidMarkers, out jewettIndices, out annotation);

                abrTraceSeries.Enabled = uiAbrTrace.IsVisible;
                uiAbrTrace.AbrTraceSeries = abrTraceSeries;
                uiAbrTrace.JewettMarkerIndices = jewettIndices;

                if (annotation != null)
                {
                    annotation.Visible = uiAbrTrace.IsVisible;
                    uiAbrTrace.LabelAnnotation = annotation;
                }

                var level = uiAbrTrace.StimulusLevel;
                if (level > 0)
                {
                    if (testInformation.IsECochG)
                    {
                        uiAbrTrace.CustomLabel = GetYAxisLabelsForECochGTrace(level, traceYPosition);
                    }
                    else
                    {
                        uiAbrTrace.CustomLabel = GetYAxisLabelsForAbrTrace(level, traceYPosition, uiAbrTrace);
                    }
                }
            }
        }

        /// <summary>
        /// Builds series for the weighted-average traces. Rows are grouped by stimulus level as in
        /// the overlapped view, but the Y position can come from the saved value, and no Jewett
        /// markers or annotations are added.
        /// </summary>
        private void CreateWeightedAverageAbrTraceSeries(List<int> orderTraceNumbers,
            AbrQuickTestInformation testInformation, Dictionary<int, UiAbrTrace> weightedAbrTraces,
            bool useSavedYPosition, int zoomFactor, ref int axisYMax, ref int axisXMin, ref int axisXMax)
        {
            var numberOfStimuliLevels = weightedAbrTraces.Values.Select(t => t.StimulusLevel).Distinct().Count();
            var traceHeight = Convert.ToInt32(axisYMax / (numberOfStimuliLevels + 1));

            var tracePosition = 0;
            int? stimulusLevel = null;
            for (var i = 0; i < orderTraceNumbers.Count; i++)
            {
                var weightedAbrTraceNumber = orderTraceNumbers[i];
                // Only entries that are WeightedUiAbrTrace instances are drawn. A missing or
                // different-type entry yields null, and that case skips the trace but still
                // advances the row counter.
                var uiAbrTrace =
                    weightedAbrTraces.Values.FirstOrDefault(wt => wt.TraceNumber == weightedAbrTraceNumber) as
                        WeightedUiAbrTrace;
                if (uiAbrTrace == null)
                {
                    tracePosition++;
                    continue;
                }

                if (!stimulusLevel.HasValue)
                {
                    stimulusLevel = uiAbrTrace.StimulusLevel;
                }
                else if (stimulusLevel != uiAbrTrace.StimulusLevel)
                {
                    stimulusLevel = uiAbrTrace.StimulusLevel;
                    tracePosition++;
                }

                var abrTracePlotStart = GetAbrTracePlotStart(testInformation.PlotStart);
                // The weighted data length, not the raw data length, limits the plot end. These
                // traces are not stretched to reach Jewett markers.
                var abrTracePlotEnd = GetAbrTracePlotEnd(testInformation.PlotStart, testInformation.PlotEnd,
                    uiAbrTrace.WeightedData?.Length);

                axisXMin = GetMinimumXPosition(axisXMin, abrTracePlotStart);
                axisXMax = GetMaximumXPosition(axisXMax, abrTracePlotEnd);

                uiAbrTrace.YPositionAutomaticCalculation = GetYPositionAutomaticCalculation(traceHeight, tracePosition, axisYMax);
                var traceYPosition = GetYPosition(useSavedYPosition, uiAbrTrace.YPositionSaved, uiAbrTrace.YPositionTemporary, uiAbrTrace.YPositionAutomaticCalculation ?? 0);

                var level = uiAbrTrace.StimulusLevel;
                if (level > 0)
                {
                    if (testInformation.IsECochG)
                    {
                        uiAbrTrace.CustomLabel = GetYAxisLabelsForECochGTrace(level, traceYPosition);
                    }
                    else
                    {
                        uiAbrTrace.CustomLabel = GetYAxisLabelsForAbrTrace(level, traceYPosition, uiAbrTrace);
                    }
                }

                // The Y label is set even when there is no weighted data; only the series is
                // skipped, so such a trace keeps any series it had before.
                if (uiAbrTrace?.WeightedData != null && uiAbrTrace.WeightedData.Length > 0)
                {
                    // The series name is built from the stimulus level, so two weighted traces of
                    // the same level get series with the same name.
                    var abrTraceSeries = CreateWeightedAbrTraceSeries(
                        $"abrWeightedTraceLevel_{uiAbrTrace.StimulusLevel}", uiAbrTrace.WeightedData,
                        uiAbrTrace.AverageWeightSum, abrTracePlotStart, abrTracePlotEnd, traceYPosition,
                        zoomFactor);

                    abrTraceSeries.Enabled = uiAbrTrace?.IsVisible ?? false;
                    uiAbrTrace.AbrTraceSeries = abrTraceSeries;
                }
            }
        }

        /// <summary>
        ///     Gets the automatic calculated position of the Y axis.
        /// </summary>
        /// <param name="abrTraceHeight">Height of the ABR trace.</param>
        /// <param name="tracePosition">Position of the trace.</param>
        /// <param name="yMax">The Y maximum.</param>
        /// <returns>Automatically calculated Y position on chart.</returns>
        private double GetYPositionAutomaticCalculation(int abrTraceHeight, int tracePosition, int yMax)
        {
            // Row 0 sits one row height below yMax, and each later row sits one more height lower.
            // The value passes through float before being returned as a double.
            return Convert.ToSingle(yMax - abrTraceHeight * (tracePosition + 1));
        }

        /// <summary>
        ///     Gets the position of the Y axis.
        /// </summary>
        /// <param name="useSavedPosition">if set to <c>true</c> [use saved position].</param>
        /// <param name="yPositionSaved">The Y position saved.</param>
        /// <param name="yPositionTemorary">The Y position temorary.</param>
        /// <param name="yPositionAutomaticCalculation">The Y position automatic calculation.</param>
        /// <returns>Position on Y axis.</returns>
        public double GetYPosition(bool useSavedPosition, double? yPositionSaved, double? yPositionTemorary,
            double yPositionAutomaticCalculation)
        {
            // Precedence when saved positions are allowed: the temporary position, then a saved
            // position above 0.0, then the automatic value. When useSavedPosition is false, the
            // automatic value is always returned.
            var yPosition = yPositionAutomaticCalculation;
            if (useSavedPosition && yPositionTemorary != null)
            {
                yPosition = (double)yPositionTemorary;
            }
            else if (useSavedPosition && yPositionSaved != null && yPositionSaved > 0.0)
            {
                yPosition = (double)yPositionSaved;
            }

            return yPosition;
        }

        /// <summary>
        /// Uses "R-C" for level 1, "alt" for level 2 and "R,C" for any other level. The label spans
        /// 4 units above and below the trace's Y position.
        /// </summary>
        private static CustomLabel GetYAxisLabelsForECochGTrace(int level, double offsetY)
        {
            Contract.Requires<ArgumentOutOfRangeException>(offsetY >= 0.0);

            var label = "R,C";
            switch (level)
            {
                case 1:
                    label = "R-C";
                    break;
                case 2:
                    label = "alt";
                    break;
            }

            var customLabel = new CustomLabel(offsetY - 4.0, offsetY + 4.0, label, 0, LabelMarkStyle.LineSideMark,
                GridTickTypes.All);
            return customLabel;
        }

        /// <summary>
        /// Unpacks the trace's raw data, scaling factor, label, Jewett arrays, marker mode and
        /// style, then builds the series through the private overload.
        /// </summary>
        public Series CreateAbrTraceSeries(UiAbrTrace uiAbrTrace, int traceXStartPosition, int traceXEndPosition,
            double traceYPosition, int usedScalingFactor, bool createAnnotation, Color seriesColor, bool showInvalidMarkers, out int[] jewettIndices, out TextAnnotation annotation)
        {
            return CreateAbrTraceSeries(uiAbrTrace.TraceNumber, uiAbrTrace.AbrTraceRawData, uiAbrTrace.UsedScalingFactor,
                traceXStartPosition, traceXEndPosition,
                traceYPosition, usedScalingFactor, createAnnotation, uiAbrTrace.TraceLabel, uiAbrTrace.AbrTraceJewetts,
                uiAbrTrace.AbrTraceJewettValidFlags, uiAbrTrace.MarkerMode, seriesColor, uiAbrTrace.TraceStyle, showInvalidMarkers, out jewettIndices, out annotation);
        }

        /// <summary>
        /// Turns a raw sample array into a line series offset to traceYPosition. It also returns
        /// the point indices of the Jewett markers, or an empty array when any marker cannot be
        /// placed, and an optional label annotation. A null sample array gives an empty series.
        /// </summary>
        private Series CreateAbrTraceSeries(int abrTraceNumber, sbyte[] abrTrace, float abrTraceScalingFactor,
            int traceXStartPosition, int traceXEndPosition, double traceYPosition, int usedScalingFactor,
            bool createAnnotation, string traceLabel, int[] abrTraceJewetts, JewettMarkerState[] abrTraceJewettFlags,
            JewettMarkerMode markerMode, Color seriesColor, int traceStyle, bool showInvalidMarkers,
            out int[] jewettIndices, out TextAnnotation annotation)
        {
            jewettIndices = new int[0];
            annotation = null;

            var series = new Series($"abrTraceSeries{abrTraceNumber}")
            {
                ChartType = SeriesChartType.Line,
                Color = seriesColor,
                // Marker styles without a chart area show up at 0,0
                SmartLabelStyle = { Enabled = false }
            };

            if (abrTrace == null)
            {
                return series;
            }

            var smoothingPointsCount = 4;
            double sumValues = 0;
            bool aepTraceSmooth;
            bool.TryParse(
                SystemConfigurationManager.Instance.GetSystemConfigurationValue(
                    Signatures.ComponentPathSystemConfiguration, "AepTraceSmooth"), out aepTraceSmooth);

            // The display scaling is normalised by 20. Example: a factor of 20 gives 1.0, so
            // samples are plotted at their scaled size, and 40 gives 2.0, which halves the plotted
            // amplitude.
            var scalingFactor = usedScalingFactor / 20.0;
            var scalingFactorValid = !float.IsNaN(abrTraceScalingFactor) && !float.IsInfinity(abrTraceScalingFactor);
            // When the stored factor is NaN or infinite, y stays 0 further down, so the trace is
            // drawn as a flat line at its Y position.
            double scaling = scalingFactorValid ? abrTraceScalingFactor : 1;

            if (aepTraceSmooth)
            {
                // Dividing by 2 * 4 = 8 turns the 8-sample moving sum below into a moving average.
                scaling /= 2 * smoothingPointsCount;
            }

            // Value of the original ABRTrace
            double y;

            var dataPointCollection = series.Points;
            // With smoothing on, the loop starts at -4 to pre-fill the window. Samples 0..3 are
            // added before any point is emitted.
            var smoothStartIndex = aepTraceSmooth ? -smoothingPointsCount : 0;
            // Point indices run from the first index up to endIndex - 1. The last emitted index is
            // limited both by the data length and by the plot range.
            var endIndex = Math.Min(abrTrace.Length - 1, traceXEndPosition - traceXStartPosition);
            for (var j = smoothStartIndex; j < endIndex; j++)
            {
                y = 0;

                if (aepTraceSmooth)
                {
                    if (j >= smoothingPointsCount)
                    {
                        // Sample j - 4 is dropped only once j reaches 4, so the window is samples
                        // j-3..j+4, eight values. Near the start it holds fewer; at j = 0 it is
                        // samples 0..4.
                        sumValues -= Convert.ToDouble(abrTrace[j - smoothingPointsCount]);
                    }
                    // Adding stops four samples before the end of the data, so the window shrinks
                    // toward the end instead of reading past the array.
                    if (j < abrTrace.Length - smoothingPointsCount)
                    {
                        sumValues += Convert.ToDouble(abrTrace[j + smoothingPointsCount]);
                    }

                    if (j < 0)
                    {
                        // Negative indices only fill the window, and no point is created for them.
                        continue;
                    }
                }
                else
                {
                    sumValues = Convert.ToDouble(abrTrace[j]);
                }

                if (scalingFactorValid)
                {
                    y = sumValues * (scaling / scalingFactor);
                }

                y += traceYPosition;

                // important:
                // the X Value of the Point has to be recalculated back (see AbrTestViewer ConvertAbrTraceXValue(traceStartPosition, index))
                // otherwise the position of the Jewett markers isn't correct
                var xValue = AbrQuickTestHelper.ConvertSeriesIndexToXValue(j, traceXStartPosition);
                var dataPoint = new DataPoint(xValue, y);

                if (markerMode == JewettMarkerMode.ECochG)
                {
                    // In ECochG mode each point shows its time as a tooltip, the X value divided
                    // by 16 with two decimals. Example: X 80 shows "5.00 ms".
                    dataPoint.ToolTip = $"{xValue / 16.0:F2} ms";
                }

                dataPointCollection.Add(dataPoint);
            }
            // Trace-style markers are applied before the Jewett markers. A point that has both
            // keeps its style shape and also gets the Jewett marker image.
            SetTraceStyle(series, traceStyle);

            // The label annotation is anchored to the first plotted point, so a series with no
            // points gets no annotation.
            if (createAnnotation && dataPointCollection.Count > 0)
            {
                annotation = new TextAnnotation
                {
                    Text = traceLabel ?? string.Empty,
                    AnchorDataPoint = dataPointCollection[0],
                    Alignment = ContentAlignment.MiddleLeft,
                    AnchorAlignment = ContentAlignment.TopLeft,
                    SmartLabelStyle = { Enabled = false }
                };
            }

            // Markers are placed only when positions and states come in pairs of equal length. If
            // any single position maps outside the series, no marker is placed at all.
            if (abrTraceJewetts?.Length > 0 && abrTraceJewetts.Length == abrTraceJewettFlags?.Length)
            {
                var indices = new List<int>();
                foreach (var jewett in abrTraceJewetts)
                {
                    indices.Add(GetTraceIndexCorrespondingToJewettPosition(series, jewett));
                }
                if (!indices.Contains(-1))
                {
                    // done - all indexes found, no exception otherwise
                    jewettIndices = indices.ToArray();
                    SetJewettMarkers(series, jewettIndices, abrTraceJewettFlags, markerMode, showInvalidMarkers);
                }
            }

            return series;
        }

        /// <summary>
        /// Puts a size-10 marker of the trace's style on every tenth point, starting at index 4.
        /// Example: a 50-point series gets markers at 4, 14, 24, 34 and 44.
        /// </summary>
        public void SetTraceStyle(Series abrTraceSeries, int traceStyle)
        {
            var points = abrTraceSeries?.Points;
            if (points == null)
            {
                return;
            }

            // Get the marker style value that corresponds to UI value
            MarkerStyle style;
            if (!MarkerMap.Value.TryGetValue(traceStyle, out style))
            {
                style = MarkerStyle.None;
            }

            //starts with the peek:
            for (var i = 4; i < points.Count; i += 10)
            {
                var point = points[i];
                point.MarkerSize = 10;
                point.MarkerStyle = style;
            }
        }

        /// <summary>
        /// Looks up the marker image and colour for one point. The point is written to only when
        /// the value actually differs. A null text, for a hidden inactive marker or NoMarkers mode,
        /// clears an existing image.
        /// </summary>
        public static void SetJewettMarker(DataPoint point, int jewettNumber, JewettMarkerState jewettFlag,
            bool showInvalid, JewettMarkerMode markerMode)
        {
            Color? foreColor;
            var markerText = GetMarkerText(jewettNumber, jewettFlag, showInvalid, out foreColor, markerMode);

            if (point.MarkerImage != markerText)
            {
                point.MarkerImage = markerText;
            }

            // Set the marker text color
            if (foreColor != null && point.LabelForeColor != foreColor.GetValueOrDefault())
            {
                point.LabelForeColor = foreColor.Value;
            }
        }

        /// <summary>
        /// The j-th index gets Jewett number j and the j-th state, so jewettIndices and jewettFlags
        /// must have at least the same length. Indices from oldIndices that are absent from the new
        /// set have their image cleared, which supports moving markers on an existing series.
        /// </summary>
        public static void SetJewettMarkers(Series abrTraceSeries, int[] jewettIndices,
            JewettMarkerState[] jewettFlags, JewettMarkerMode markerMode, bool showInvalid, int[] oldIndices = null)
        {
            for (var j = 0; j < jewettIndices.Length; j++)
            {
                SetJewettMarker(abrTraceSeries.Points[jewettIndices[j]], j, jewettFlags[j], showInvalid, markerMode);
            }

            if (oldIndices == null)
            {
                return; // no jewett markers were previously set
            }

            foreach (var t in oldIndices)
            {
                if (Array.IndexOf(jewettIndices, t) < 0)
                {
                    // if the old index isn't among the new ones -> delete the marker
                    var point = abrTraceSeries.Points[t];
                    if (!string.IsNullOrEmpty(point.MarkerImage))
                    {
                        point.MarkerImage = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a black line series from averaged float data. The amplitude is divided by the
        /// average weight sum, or 1 when it is null, and by the display scaling. Smoothing works as
        /// in CreateAbrTraceSeries, which is why the divisor is multiplied by 8 here. X values are
        /// the sample index plus plotStart.
        /// </summary>
        public Series CreateWeightedAbrTraceSeries(string traceName, float[] abrTrace, float? averageWeightSum,
            double plotStart, double plotEnd, double yPosition, int usedScalingFactor)
        {
            var series = new Series
            {
                ChartType = SeriesChartType.Line,
                Color = Color.Black,
                Name = traceName
            };

            if (abrTrace == null)
            {
                return series;
            }

            var smoothingPointsCount = 4;
            double sumValues = 0;

            bool aepTraceSmooth;
            bool.TryParse(
                SystemConfigurationManager.Instance.GetSystemConfigurationValue(
                    Signatures.ComponentPathSystemConfiguration, "AepTraceSmooth"), out aepTraceSmooth);

            var scalingFactor = usedScalingFactor / 20.0;
            double scaling = averageWeightSum ?? 1;

            if (aepTraceSmooth)
            {
                scaling *= 2 * smoothingPointsCount;
            }

            var j = aepTraceSmooth ? -smoothingPointsCount : 0;
            // Points cover indices 0 to min(length, plotEnd - plotStart) - 1. Both plot values are
            // truncated to int before they are subtracted.
            for (var max = Math.Min(abrTrace.Length, (int)plotEnd - (int)plotStart); j < max; j++)
            {
                double y = 0;

                if (aepTraceSmooth)
                {
                    if (j >= smoothingPointsCount)
                    {
                        sumValues -= Convert.ToDouble(abrTrace[j - smoothingPointsCount]);
                    }
                    if (j < abrTrace.Length - smoothingPointsCount)
                    {
                        sumValues += Convert.ToDouble(abrTrace[j + smoothingPointsCount]);
                    }

                    if (j < 0)
                    {
                        continue;
                    }
                }
                else
                {
                    sumValues = Convert.ToDouble(abrTrace[j]);
                }


                // Example without smoothing: a sample of 40, a weight sum of 2 and
                // usedScalingFactor 20 give 40 / (2 * 1.0) = 20, which is then added to the row's
                // Y position.
                y = sumValues / (scaling * scalingFactor);

                y += yPosition;
                var point = new DataPoint(j + plotStart, y);
                series.Points.Add(point);
            }

            return series;
        }

        /// <summary>
        /// Converts a Jewett position into a point index, relative to the series' first X value, or
        /// 0 for an empty series. It returns -1 when the index falls outside the existing points,
        /// which CreateAbrTraceSeries treats as a marker that cannot be placed.
        /// </summary>
        public int GetTraceIndexCorrespondingToJewettPosition(Series abrTraceSeries, int jewettPosition)
        {
            var pointCollection = abrTraceSeries.Points;
            var numberOfPoints = pointCollection.Count;
            var firstXValue = numberOfPoints == 0 ? 0 : Convert.ToInt32(pointCollection[0].XValue);

            var myIndex = AbrQuickTestHelper.ConvertJewettMsToSeriesIndex(jewettPosition, firstXValue);

            if (myIndex < 0 || myIndex >= numberOfPoints)
            {
                return -1;
            }

            return myIndex;
        }

        /// <summary>
        /// Returns null, with no colour, for NoMarkers mode, for an inactive marker when invalid
        /// markers are hidden, and for any other state. Otherwise it looks up the exact key, then
        /// falls back to a clamped ECochG number or to ABR number -1. Example: ABR number 7 has no
        /// entry, so it falls back to the key (-1, state, Abr).
        /// </summary>
        public static string GetMarkerText(int jewettNumber, JewettMarkerState jewettFlag, bool showInvalidMarker,
            out Color? foreColor, JewettMarkerMode markerMode)
        {
            foreColor = null;
            string markerText = null;
            if (jewettFlag == JewettMarkerState.Active
                || jewettFlag == JewettMarkerState.ActiveAutoSetByInstrument
                || (jewettFlag == JewettMarkerState.Inactive && showInvalidMarker))
            {
                if (markerMode != JewettMarkerMode.NoMarkers)
                {
                    var dict = JewettMarkerTexts.Value;
                    var tuple = new MarkerTuple(jewettNumber, jewettFlag, markerMode);
                    if (!dict.TryGetValue(tuple, out markerText))
                    {
                        tuple = new MarkerTuple(
                            markerMode == JewettMarkerMode.ECochG ? Math.Max(0, Math.Min(6, jewettNumber)) : -1,
                            jewettFlag, markerMode);
                        dict.TryGetValue(tuple, out markerText);
                    }
                    MarkerColors.TryGetValue(jewettFlag, out foreColor);
                }
            }
            return markerText;
        }

        public bool CreateNormAreaSeries(NormAreaSet normAreaSet, int stimulusLevel, int abrWaveNumber, double yStart,
            double yEnd, int? interStimulusInterval, out Series series, bool rateMode = false, int? rateModeLevel = null)
        {
            Contract.Requires<ArgumentOutOfRangeException>(abrWaveNumber > 0 && abrWaveNumber <= 5);
            Contract.Requires<ArgumentOutOfRangeException>(yStart >= 0.0);
            Contract.Requires<ArgumentOutOfRangeException>(yEnd >= 0.0);
            Contract.Requires<ArgumentOutOfRangeException>(yStart <= yEnd);

            series = new Series
            {
                ChartType = SeriesChartType.Range,
                Color = Color.PaleTurquoise,
                BackHatchStyle = ChartHatchStyle.Percent50,
                BorderWidth = 0
            };

            if (normAreaSet == null)
            {
                return false;
            }

            var frequency = 10; //default for ABR
            if (interStimulusInterval != null)
            {
                // Integer division. Example: an inter-stimulus interval of 32 gives 1000 * 16 / 32
                // = 500.
                frequency = 1000 * 16 / (int)interStimulusInterval; //16 sampling rate at isi = 1ms
            }

            NormAreaEntity normAreaEntity = null;
            if (!rateMode)
            {
                normAreaEntity = normAreaSet.GetSingleNormLatencyRange(abrWaveNumber, stimulusLevel, frequency);
            }
            else if (rateModeLevel != null)
            {
                // In rate mode the roles swap: rateModeLevel is passed as the level and
                // stimulusLevel as the third argument. When rateModeLevel is null, nothing is
                // looked up and false is returned.
                normAreaEntity = normAreaSet.GetSingleNormLatencyRange(abrWaveNumber, (int)rateModeLevel, stimulusLevel);
            }

            if (normAreaEntity == null)
            {
                return false;
            }

            // Norm start and end are multiplied by 16 to reach chart X units. Example: a start of
            // 5 and an end of 6 give the range 80..96.
            series.Points.Add(new DataPoint(normAreaEntity.Start * 16, new[] { yStart, yEnd }));
            series.Points.Add(new DataPoint(normAreaEntity.End * 16, new[] { yStart, yEnd }));

            return true;
        }

        /// <summary>
        /// Creates scaling series representing the scaling lines in the top right corner.
        /// </summary>
        /// <param name="xPosition">Position on x axis.</param>
        /// <param name="nanoVoltValue">The value in Nano volts.</param>
        /// <returns>series representing the scaling lines in the top right corner</returns>
        public IEnumerable<Series> CreateScalingSeries(double xPosition, float nanoVoltValue = 0f)
        {
            // Returns the filled bar and its top and bottom ticks, in that order. The two line
            // series use the X position truncated to int.
            return new List<Series>
            {
                CreateScalingAreaSeries(xPosition, nanoVoltValue),
                CreateScalingTopSeries((int)xPosition),
                CreateScalingBottomSeries((int)xPosition)
            };
        }

        /// <summary>
        /// Creates scaling area series representing the scaling lines in the top right corner.
        /// </summary>
        /// <param name="xPosition">Position on x axis.</param>
        /// <param name="nanoVoltValue">The scaling value in nanoVolts.</param>
        /// <returns>Series representing the scaling lines in the top right corner</returns>
        public static Series CreateScalingAreaSeries(double xPosition, float nanoVoltValue = 0f)
        {
            Contract.Requires<ArgumentOutOfRangeException>(xPosition >= 0.0);

            var scalingSeries = new Series
            {
                ChartType = SeriesChartType.Range,
                Color = Color.Green
            };
            // The bar is one unit wide, from xPosition - 9 to xPosition - 8, and runs between Y 75
            // and 95, the same heights as the two line series.
            scalingSeries.Points.Add(new DataPoint(xPosition - 9, new double[] { 95.0, 75.0 }));
            scalingSeries.Points.Add(new DataPoint(xPosition - 8, new double[] { 95.0, 75.0 }));

            // Borrowed label from waveform
            if (nanoVoltValue != 0f)
            {
                // The nanovolt value is shown in microvolts through a resource format string.
                // Example: 500 nV is passed as 0.5. A value of exactly 0 leaves the bar without a
                // label.
                scalingSeries.Points[0].Label = string.Format(QuareVel.Properties.AppResources.TestViewer__MicroVoltValue,
                    nanoVoltValue / 1000.0f);
                scalingSeries.Points[0].LabelForeColor = Color.Green;
            }
            return scalingSeries;
        }

        /// <summary>
        /// Creates the scaling bottom series.
        /// </summary>
        /// <param name="scalingXPosition">The scaling X position.</param>
        /// <returns>Scaling bottom series</returns>
        public static Series CreateScalingBottomSeries(int scalingXPosition)
        {
            Contract.Requires<ArgumentOutOfRangeException>(scalingXPosition >= 0);

            var scalingSeriesBottom = new Series
            {
                ChartType = SeriesChartType.Line,
                Color = Color.Green
            };
            // Eight points, n from 0 to 7, draw a horizontal line from X - 12 to X - 5. This spans
            // the bar at X - 9..X - 8.
            var tryToRecalculateXPosition = scalingXPosition - 12;
            for (var n = 0; n <= 7; n++)
            {
                scalingSeriesBottom.Points.Add(new DataPoint(tryToRecalculateXPosition + n, 75.0));
            }
            return scalingSeriesBottom;
        }

        /// <summary>
        /// Creates the scaling top series.
        /// </summary>
        /// <param name="scalingXPosition">The scaling X position.</param>
        /// <returns>Scaling top series</returns>
        public static Series CreateScalingTopSeries(int scalingXPosition)
        {
            Contract.Requires<ArgumentOutOfRangeException>(scalingXPosition >= 0);

            var scalingSeriesTop = new Series
            {
                ChartType = SeriesChartType.Line,
                Color = Color.Green
            };
            // Draws the same eight-point line as the bottom series but at Y 95, the upper edge of
            // the bar.
            var tryToRecalculateXPosition = scalingXPosition - 12;
            for (var n = 0; n <= 7; n++)
            {
                scalingSeriesTop.Points.Add(new DataPoint(tryToRecalculateXPosition + n, 95.0));
            }
            return scalingSeriesTop;
        }

        /// <summary>
        /// The label spans 4 units above and below the trace's Y position, and the optional tag is
        /// passed to the label's Tag, so a click on the label can be mapped back to its trace.
        /// </summary>
        private static CustomLabel GetYAxisLabelsForAbrTrace(int stimulusLevel, double offsetY, object tag = null)
        {
            Contract.Requires<ArgumentOutOfRangeException>(offsetY >= 0);

            var customLabel = new CustomLabel(
                offsetY - 4.0,
                offsetY + 4.0,
                StimulusLevelString(stimulusLevel),
                0,
                LabelMarkStyle.LineSideMark,
                GridTickTypes.All)
            {
                Tag = tag
            };
            return customLabel;
        }

        /// <summary>
        /// Returns the level as text, except that -99 and 157 are shown as "--".
        /// </summary>
        public static string StimulusLevelString(int stimulusLevel)
        {
            var level = Convert.ToString(stimulusLevel);
            if (stimulusLevel == -99 ||
                stimulusLevel == 157)
            {
                level = "--";
            }
            return level;
        }
    }
}
