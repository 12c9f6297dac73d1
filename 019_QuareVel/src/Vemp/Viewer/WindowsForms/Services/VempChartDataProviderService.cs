namespace QuareVel.Vemp.Viewer.WindowsForms.Services
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using System.Diagnostics.Contracts;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms.DataVisualization.Charting;
    using AudiologyTest;
    using Logging;
    using Model;
    using Properties;
    using SystemConfiguration;
    using Viewer;

    public class VempChartDataProviderService
    {
        #region Private/Protected Fields
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        // Markers
        private static readonly Lazy<Dictionary<MarkerTuple, string>> PeakMarkerTexts = new Lazy<Dictionary<MarkerTuple, string>>(PopulateMarkerDictionary);

        // Colors
        private static readonly Dictionary<PeakMarkerState, Color?> MarkerColors = new Dictionary<PeakMarkerState, Color?>()
        {
            { PeakMarkerState.Active, PeakMarkerColors.ActiveMarker },
            { PeakMarkerState.ActiveAutoSetByInstrument, PeakMarkerColors.AutoSetMarker },
            { PeakMarkerState.Inactive, PeakMarkerColors.InactiveMarker }
        };

        /// <summary>
        /// Maps a trace style number to the marker style drawn on its points; unknown styles fall
        /// back to None.
        /// </summary>
        public static readonly Lazy<Dictionary<int, MarkerStyle>> MarkerMap = new Lazy<Dictionary<int, MarkerStyle>>(() =>
            new Dictionary<int, MarkerStyle>()
            {
                {
                    0, MarkerStyle.None
                },
                {
                    1, MarkerStyle.Cross
                },
                {
                    2, MarkerStyle.Diamond
                },
                {
                    3, MarkerStyle.Square
                }
            });

        #endregion
        #region Nested Classes

        /// <summary>
        /// PeakTuple used for Dictionary key.
        /// </summary>
        internal class MarkerTuple : Tuple<int, PeakMarkerState, PeakMarkerMode>
        {
            public MarkerTuple(int peakNumber, PeakMarkerState peakState, PeakMarkerMode markerMode) :
                base(peakNumber, peakState, markerMode)
            {}
        }

        #endregion
        #region Public Functions and Methods
        #region Series Getters
        /// <summary>
        /// Create Viemp Trace Series on scale bar series.
        /// </summary>
        /// <param name="uiVempTrace">uiVempTrace contract-annotated view model</param>
        /// <param name="traceXStartPosition">start oof trace position</param>
        /// <param name="traceXEndPosition">end of trace position</param>
        /// <param name="traceYPosition">start of trace position in chart</param>
        /// <param name="createAnnotation"></param>
        /// <param name="peakIndices">Peak Indices on series</param>
        /// <param name="annotation">Annoattion on series/param>
        /// <param name="seriesColor">color in which series should be colored</param>
        /// <param name="showInvalidMarkers">boolean value to show invalid markers</param>
        /// <returns>chart series object</returns>
        public Series GetVempTraceSeries(
            UiVempTrace uiVempTrace,
            int traceXStartPosition,
            int traceXEndPosition,
            double traceYPosition,
            bool createAnnotation,
            Color seriesColor,
            bool showInvalidMarkers,
            out int[] peakIndices,
            out TextAnnotation annotation)
        {
            var traceNumber = uiVempTrace.TraceNumber;
            var sbyteTrace = uiVempTrace.VempTraceRawData;
            var usedScalingFactor = uiVempTrace.UsedScalingFactor;
            var zoomFactor = uiVempTrace.ZoomFactor;
            var isEmgActive = uiVempTrace.IsEmgActive;
            var traceLabel = uiVempTrace.TraceLabel;
            var peaks = uiVempTrace.VempTracePeaks;
            var peakFlags = uiVempTrace.VempTracePeakValidFlags;
            var markerMode = uiVempTrace.MarkerMode;
            var traceStyle = uiVempTrace.TraceStyle;
            var earChannel = uiVempTrace.Ear == TestObject.RightEar ? 0 : 1;

            peakIndices = new int[0];
            annotation = null;

            // Names combine the trace number with the ear channel (right 0, any other 1), so the
            // same trace number on both ears gives distinct series names.
            var vempTraceSeries = new Series(string.Format("vempTraceSeries{0}_{1}", traceNumber, earChannel))
            {
                ChartType = SeriesChartType.Line,
                Color = seriesColor,
                SmartLabelStyle = new SmartLabelStyle { Enabled = false }
            };

            #region nonExisting trace-handling

            // A trace without raw data still returns an empty, named series, so callers always get
            // a series object; peakIndices stays empty and annotation stays null.
            if (sbyteTrace == null)
            {
                return vempTraceSeries;
            }

            #endregion

            const int center = 4;

            double traceDataValue = 0;

            // Check is Esom smoothing will be applied (Esom filter)
            bool isTraceSmooth;
            bool.TryParse(
                SystemConfigurationManager.Instance.GetSystemConfigurationValue(QuareVel.Signatures.ComponentPathSystemConfiguration, "AepTraceSmooth"),
                out isTraceSmooth);

            // Apply zoom factor to X-axis
            var xScale = zoomFactor / 200d;

            // Apply zoom factor to X-axis
            if (isEmgActive)
            {
                // EMG mode shrinks xScale tenfold. Since the amplitude is divided by xScale, EMG
                // traces are drawn ten times taller for the same zoom.
                xScale = xScale / 10d;
            }

            // Apply scaling factor to y-axis
            var isScalingOk = !float.IsNaN(usedScalingFactor) && !float.IsInfinity(usedScalingFactor);
            // A NaN or infinite scaling factor falls back to 1. The loop then also skips the
            // amplitude term, so the trace is drawn flat at its Y offset.
            var yScale = isScalingOk ? usedScalingFactor : 1d;
            // The myogenic scaler divides only while EMG is active, and only when it is non-zero,
            // so a zero never reaches the divisor.
            yScale = yScale / ((isEmgActive && uiVempTrace.MyogenicScaler != 0) ? uiVempTrace.MyogenicScaler : 1d);


            if (isTraceSmooth)
            {
                // The 8-sample running sum is turned into a mean by dividing the scale by
                // 2*center. Moving this division into the loop would change the result for every
                // point.
                yScale = yScale / (2 * center);
            }

            var points = vempTraceSeries.Points;
            // allow some calculations for the Esom smoothing window
            var outsideStart = isTraceSmooth ? -center : 0;
            var outsideEnd = traceXEndPosition - traceXStartPosition;

            // With smoothing on, the loop starts at -center to preload the running sum. At rawIdx
            // -4 to -1 samples 0 to 3 are added and no point is produced. From rawIdx 0 on, sample
            // rawIdx+4 enters and sample rawIdx-4 leaves, so the sum covers indices rawIdx-3 to
            // rawIdx+4 (8 samples). Near either end fewer samples are summed. The loop stops at
            // the trace length or at the plot width, whichever is smaller.
            for (var rawIdx = outsideStart; rawIdx < Math.Min(sbyteTrace.Length, outsideEnd); rawIdx++)
            {
                double traceYPositionInChart = 0;

                // Esom: calculate mean of data values around the central trace point
                if (isTraceSmooth)
                {
                    if (rawIdx >= center)
                    {
                        traceDataValue -= Convert.ToDouble(sbyteTrace[rawIdx - center]);
                    }

                    if (rawIdx < sbyteTrace.Length - center)
                    {
                        traceDataValue += Convert.ToDouble(sbyteTrace[rawIdx + center]);
                    }

                    if (rawIdx < 0)
                    {
                        continue;
                    }
                }
                else
                {
                    traceDataValue = Convert.ToDouble(sbyteTrace[rawIdx]);
                }

                // update in chart y-coordinate taking into account zoom factor and trace y-scaling factor
                if (isScalingOk)
                {
                    // The amplitude grows with the Y scale and shrinks with the X zoom. Example:
                    // raw 10, scaling factor 2, zoom 100 (xScale 0.5) gives 10*2/0.5 = 40 chart
                    // units above traceYPosition.
                    traceYPositionInChart = traceDataValue * (yScale / xScale);
                }

                // y-position in Chart
                traceYPositionInChart += traceYPosition;

                // bind point in the diagram approriately to the trace delay
                var dataPoint = new DataPoint(VempTestHelper.ConvertSeriesIndexToXValue(rawIdx, traceXStartPosition), traceYPositionInChart);
                points.Add(dataPoint);
            }

            // Set Trace style (and marker) after data creation
            this.SetTraceStyle(vempTraceSeries, traceStyle);

            // The label is anchored to the first drawn point, so a trace with no points gets no
            // annotation.
            if (createAnnotation && points.Count > 0)
            {
                annotation = new TextAnnotation
                {
                    Text = traceLabel ?? String.Empty,
                    AnchorDataPoint = points[0],
                    Alignment = ContentAlignment.MiddleLeft,
                    AnchorAlignment = ContentAlignment.TopLeft,
                    SmartLabelStyle = new AnnotationSmartLabelStyle { Enabled = false }
                };
            }

            // Markers are placed only when every peak has a matching flag. Arrays of different
            // lengths, or empty ones, leave the trace without markers.
            if (peaks?.Length > 0 && peaks?.Length == peakFlags?.Length)
            {
                // Add Peak markers (assuming the peak indices are correct)
                List<int> peakSeriesIndices = new List<int>();
                foreach (int peakPosition in peaks)
                {
                    peakSeriesIndices.Add(this.GetTraceIndexCorrespondingToPeakPosition(vempTraceSeries, peakPosition));
                }

                // If any peak lies outside the drawn points, no markers are set for this trace and
                // peakIndices stays empty. SetPeakMarkers indexes Points directly and depends on
                // every index being in range.
                if (!peakSeriesIndices.Contains(-1))
                {
                    peakIndices = peakSeriesIndices.ToArray();
                    SetPeakMarkers(vempTraceSeries, peakIndices, peakFlags, markerMode, showInvalidMarkers);
                }
            }

            return vempTraceSeries;
        }

        public void SetTraceStyle(Series vempTraceSeries, int traceStyle)
        {
            var points = vempTraceSeries?.Points;
            if (points == null)
            {
                return;
            }
            MarkerStyle markerStyleSeriesPointSize;
            if (!MarkerMap.Value.TryGetValue(traceStyle, out markerStyleSeriesPointSize))
            {
                markerStyleSeriesPointSize = MarkerStyle.None;
            }
            const int seriesPointSize = 10;
            const int zeroCrossPosition = 4;
            const int increment = 10;
            // Markers go on every tenth point starting at index 4 (4, 14, 24, ...), not on every
            // sample. Styles outside MarkerMap keys 0 to 3 get MarkerStyle.None.
            for (int i = zeroCrossPosition; i < points.Count; i += increment)
            {
                var dataPoint = points[i];
                dataPoint.MarkerSize = seriesPointSize;
                dataPoint.MarkerStyle = markerStyleSeriesPointSize;
            }
        }

        /// <summary>
        /// Create Weigthed Viemp Trace Series on scale bar series.
        /// </summary>
        /// <param name="traceName">uiVempTrace contract-annotated view model</param>
        /// <param name="vempTrace">vempTrace</param>
        /// <param name="averageWeightSum">averhage weight of trace Sums</param>
        /// <param name="plotStart">start of trace position</param>
        /// <param name="plotEnd">end of trace position</param>
        /// <param name="yPosition">start of trace position in chart</param>
        /// <param name="zoomFactor"></param>
        /// <param name="annotation">TextAnnotation</param>
        /// <param name="myogenicScaler"></param>
        /// <param name="frequency"></param>
        /// <returns>chart series object</returns>
        public Series GetWeightedVempTraceSeries(
            string traceName,
            float[] vempTrace,
            float? averageWeightSum,
            double plotStart,
            double plotEnd,
            double yPosition,
            int zoomFactor,
            float myogenicScaler,
            int frequency,
            out TextAnnotation annotation)
        {
            // The weighted path has no EMG flag and treats any zoom below 100 as EMG scaling, for
            // both the X scale and the myogenic divisor.
            var isEmgScaled = zoomFactor < 100;
            annotation = null;

            var series = new Series
            {
                ChartType = SeriesChartType.Line,
                Color = Color.Black,
                Name = traceName
            };

            #region nonExisting trace-handling

            if (vempTrace == null)
            {
                return series;
            }

            #endregion

            const int zeroCrossPosition = 4;

            var plotYValue = 0.0;

            // Check is Esom smoothing will be applied (Esom filter)
            bool isTraceSmooth;
            bool.TryParse(
                SystemConfigurationManager.Instance.GetSystemConfigurationValue(QuareVel.Signatures.ComponentPathSystemConfiguration, "AepTraceSmooth"),
                out isTraceSmooth);

            // Apply zoom factor to X-axis
            var xScale = zoomFactor / 200d;

            // Apply zoom factor to X-axis
            if (isEmgScaled)
            {
                xScale = xScale / 10d;
            }

            // The weight sum divides the plotted value; a missing sum counts as 1. With smoothing
            // the 8-sample sum is divided too. Example: weight sum 4, smoothing on, zoom 200 gives
            // yScale 32, so a summed value of 64 plots 2 units above yPosition.
            double yScale = averageWeightSum ?? 1f;
            if (isTraceSmooth)
            {
                yScale *= 2 * zeroCrossPosition;
            }

            // allow some calculations for the Esom smoothing window
            var outsideStart = isTraceSmooth ? -zeroCrossPosition : 0;
            // Both bounds are truncated to int before subtracting, so the plot width is a whole
            // number of samples. Example: -40.0 to 200.0 gives 240 samples.
            var outsideEnd = (int)plotEnd - (int)plotStart;

            for (var i = outsideStart; i < Math.Min(vempTrace.Length, outsideEnd); i++)
            {
                var dataPlotValue = 0.0;

                // Esom: calculate mean of data values around the central trace point
                if (isTraceSmooth)
                {
                    if (i >= zeroCrossPosition)
                    {
                        plotYValue -= Convert.ToDouble(vempTrace[i - zeroCrossPosition]);
                    }

                    if (i < vempTrace.Length - zeroCrossPosition)
                    {
                        plotYValue += Convert.ToDouble(vempTrace[i + zeroCrossPosition]);
                    }

                    if (i < 0)
                    {
                        continue;
                    }
                }
                else
                {
                    plotYValue = Convert.ToDouble(vempTrace[i]);
                }

                // update in chart y-coordinate taking into account zoom factor and trace y-scaling factor
                dataPlotValue = plotYValue / (yScale * xScale);

                dataPlotValue = dataPlotValue / ((isEmgScaled && myogenicScaler != 0) ? myogenicScaler : 1d);

                dataPlotValue = dataPlotValue + yPosition;

                // bind point in the diagram approriately to the trace delay
                var dataPoint = new DataPoint(i + plotStart, dataPlotValue);
                series.Points.Add(dataPoint);
            }

            annotation = new TextAnnotation
            {
                Text = frequency.ToString() + "Hz" ?? String.Empty,
                AnchorDataPoint = series.Points[0],
                Alignment = ContentAlignment.MiddleLeft,
                AnchorAlignment = ContentAlignment.TopLeft,
                SmartLabelStyle = new AnnotationSmartLabelStyle { Enabled = false }
            };

            return series;
        }
        #endregion
        #region Injection Methods
        /// <summary>
        /// Injects Vemp ChartSeries ordered by Test Sequence number.
        /// </summary>
        /// <param name="testInformation">Test information</param>
        /// <param name="uiVempTraces">vemp ui traces</param>
        /// <param name="showInvalidMarkers"><c>true</c> if invalid markers shoud ne shown</param>
        /// <param name="axisYMax">la valeur max en y</param>
        /// <param name="axisXMin">output - la valeur min du x</param>
        /// <param name="axisXMax">output - la valeur max du x</param>
        public void InjectVempTraceSeriesOrderedChronologically(
            VempTestInformation testInformation,
            Dictionary<int, UiVempTrace> uiVempTraces,
            bool showInvalidMarkers,
            int axisYMax,
            ref int axisXMin,
            ref int axisXMax)
        {
            if (uiVempTraces == null || !uiVempTraces.Any())
            {
                return;
            }

            // Highest sequence number first, so the newest recording gets the top slot.
            var orderTraceNumbers =
                uiVempTraces.Values.OrderByDescending(t => t.TestSequenceNumber).Select(t => t.TraceNumber).ToList();

            this.CreateVempTraceSeries(
                orderTraceNumbers,
                testInformation,
                uiVempTraces,
                false,
                showInvalidMarkers,
                ref axisYMax,
                ref axisXMin,
                ref axisXMax);
        }

        /// <summary>
        /// Injects Vemp ChartSeries ordered by Stim level and Freqeunecy.
        /// With use Saved Data Position in graph
        /// </summary>
        /// <param name="testInformation">Test information</param>
        /// <param name="uiVempTraces">vemp ui traces</param>
        /// <param name="useSavedPositionData">use Saved Data Position</param>
        /// <param name="showInvalidMarkers"><c>true</c> if invalid markers shoud ne shown</param>
        /// <param name="axisYMax">la valeur max en y</param>
        /// <param name="axisXMin">output - la valeur min du x</param>
        /// <param name="axisXMax">output - la valeur max du x</param>
        public void InjectVempTraceSeriesOrderedByStimulusLevel(
            VempTestInformation testInformation,
            Dictionary<int, UiVempTrace> uiVempTraces,
            bool useSavedPositionData,
            bool showInvalidMarkers,
            int axisYMax,
            ref int axisXMin,
            ref int axisXMax)
        {
            if (uiVempTraces == null || !uiVempTraces.Any())
            {
                return;
            }

            // Grouped by frequency, then level, then sequence, all descending. Traces of one
            // frequency and level are therefore adjacent, which the overlapped layout depends on.
            var orderTraceNumbers =
                uiVempTraces.Values.OrderByDescending(t => t.StimulusFrequency)
                    .ThenByDescending(t => t.StimulusLevel)
                    .ThenByDescending(t => t.TestSequenceNumber)
                    .Select(t => t.TraceNumber).ToList();

            this.CreateVempTraceSeries(
                orderTraceNumbers,
                testInformation,
                uiVempTraces,
                useSavedPositionData,
                showInvalidMarkers,
                ref axisYMax,
                ref axisXMin,
                ref axisXMax);
        }

        /// <summary>
        /// Injects Vemp ChartSeries ordered by Stim level and Freqeunecy.
        /// With Overlapped traces
        /// </summary>
        /// <param name="testInformation">Test information</param>
        /// <param name="uiVempTraces">vemp ui traces</param>
        /// <param name="showInvalidMarkers"><c>true</c> if invalid markers shoud ne shown</param>
        /// <param name="axisYMax">la valeur max en y</param>
        /// <param name="axisXMin">output - la valeur min du x</param>
        /// <param name="axisXMax">output - la valeur max du x</param>
        public void InjectVempTraceSeriesOverlappedAndOrderedByStimulusLevel(
            VempTestInformation testInformation,
            Dictionary<int, UiVempTrace> uiVempTraces,
            bool showInvalidMarkers,
            int axisYMax,
            ref int axisXMin,
            ref int axisXMax)
        {
            if (uiVempTraces == null || !uiVempTraces.Any())
            {
                return;
            }

            var orderTraceNumbers =
                uiVempTraces.Values.OrderByDescending(t => t.StimulusFrequency)
                    .ThenByDescending(t => t.StimulusLevel)
                    .ThenByDescending(t => t.TestSequenceNumber)
                    .Select(t => t.TraceNumber).ToList();

            this.CreateOverlappedVempTraces(orderTraceNumbers, testInformation, uiVempTraces, showInvalidMarkers, ref axisYMax, ref axisXMin, ref axisXMax);
        }

        /// <summary>
        /// Injects Vemp Chart Weighted(Average) Series ordered by Stim level.
        /// With use Saved Data Position in graph
        /// </summary>
        /// <param name="testInformation">Test information</param>
        /// <param name="weightedUiVempTraces">vemp weighted ui traces</param>
        /// <param name="useSavedYPositions">use Saved Y Positions</param>
        /// <param name="axisYMax">la valeur max en y</param>
        /// <param name="axisXMin">output - la valeur min du x</param>
        /// <param name="axisXMax">output - la valeur max du x</param>
        public void InjectVempWeightedTraceSeriesByStimulusLevel(
            VempTestInformation testInformation,
            Dictionary<int, UiVempTrace> weightedUiVempTraces,
            bool useSavedYPositions,
            int axisYMax,
            ref int axisXMin,
            ref int axisXMax)
        {
            if (weightedUiVempTraces == null || !weightedUiVempTraces.Any())
            {
                return;
            }

            // Weighted traces are ordered only by frequency and level. Each weighted trace stands
            // for one frequency/level pair.
            var orderTraceNumbers =
                weightedUiVempTraces.Values.OrderByDescending(t => t.StimulusFrequency)
                    .ThenByDescending(t => t.StimulusLevel)
                    .Select(t => t.TraceNumber)
                    .ToList();

            this.CreateWeightedAverageVempTraceSeries(orderTraceNumbers, testInformation, weightedUiVempTraces, useSavedYPositions, ref axisYMax, ref axisXMin, ref axisXMax);
        }
        #endregion
        #region Plot/Position Methods
        /// <summary>
        /// With no stored plot start, traces begin at -40.
        /// </summary>
        public int GetVempTracePlotStart(int? plotStart) => plotStart ?? -40;

        public int GetVempTracePlotEnd(int? vempTestPlotStart, int? vempTestPlotEnd, int? vempTraceLength)
        {
            var vempTracePlotEnd = 0;

            if (vempTestPlotEnd != null && vempTraceLength != null)
            {
                // The end is the earlier of the configured end and the trace's own end (length
                // plus start). Example: length 300, start -40, configured end 150 gives 150.
                vempTracePlotEnd =
                    Math.Min(
                        vempTestPlotEnd.Value,
                        vempTraceLength.Value + (vempTestPlotStart ?? -40));
            }
            else if (vempTestPlotEnd != null)
            {
                vempTracePlotEnd = vempTestPlotEnd.Value;
            }
            else if (vempTraceLength != null)
            {
                // With no configured end, the trace's own end is capped at 200. Example: length
                // 300, start -40 gives 260, capped to 200. With neither value the end is 0.
                vempTracePlotEnd = vempTraceLength.Value + (vempTestPlotStart ?? -40);
                vempTracePlotEnd = Math.Min(vempTracePlotEnd, 200);
            }

            return vempTracePlotEnd;
        }

        public double GetYPosition(bool useSavedPosition, double? yPositionSaved, double? yPositionTemorary, double yPositionAutomaticCalculation)
        {

            var yPosition = yPositionAutomaticCalculation;
            // A temporary position wins over a saved one when saved data is allowed. A saved
            // position is used only if it is above 0; otherwise the automatic position applies.
            if (useSavedPosition && yPositionTemorary != null)
            {
                    yPosition = yPositionTemorary.Value;
            }
            else if (useSavedPosition && yPositionSaved != null)
            {
                if (yPositionSaved > 0)
                {
                    yPosition = yPositionSaved.Value;
                }
            }
            return yPosition;
        }
        #endregion
        #region Marker-Methods
        public static IEnumerable<string> GetPeakMarkerTexts() => PeakMarkerTexts.Value.Values;

        public static void SetPeakMarker(DataPoint point, int peakNumber, PeakMarkerState peakFlag, bool showInvalid, PeakMarkerMode markerMode)
        {
            Color? markerColor;
            string markerText = GetMarkerText(peakNumber, peakFlag, showInvalid, out markerColor, markerMode);

            // MarkerImage and LabelForeColor are written only when they change, because each write
            // makes the chart repaint.
            if (point.MarkerImage != markerText)
            {
                // Setting the value regardless is allways slow, setting the should (which means that the control should be repainted)
                point.MarkerImage = markerText;
            }

            if (markerColor != null && point.LabelForeColor != markerColor)
            {
                point.LabelForeColor = markerColor.Value;
            }
        }

        public static void SetPeakMarkers(Series vempTraceSeries, int[] peakIndices, PeakMarkerState[] peakFlags, PeakMarkerMode markerMode, bool showInvalid, int[] oldIndices = null)
        {
            for (var i = 0; i < peakIndices.Length; i++)
            {
                   SetPeakMarker(vempTraceSeries.Points[peakIndices[i]], i, peakFlags[i], showInvalid, markerMode);
            }

            // Remove peak markers that are no longer used
            if (oldIndices == null)
            {
                return;
            }

            // Old indices no longer among the new peaks have their marker image cleared. Indices
            // that are still used were overwritten above.
            foreach (int oldIndex in oldIndices)
            {
                if (Array.IndexOf(peakIndices, oldIndex) < 0)
                {
                    var point = vempTraceSeries.Points[oldIndex];

                    if (!string.IsNullOrEmpty(point.MarkerImage))
                    {
                        point.MarkerImage = string.Empty;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Maximum xvalue of all traces-peak-markers.
        /// </summary>
        /// <param name="orderTraceNumbers">order these traces</param>
        /// <param name="uiVempTraces">where to look</param>
        /// <returns>max of all ms-values of the peaks (+10ms)</returns>
        public static int MaxPeakMarkerXValue(List<int> orderTraceNumbers, Dictionary<int, UiVempTrace> uiVempTraces)
        {
            var axisXMax = 0;

            foreach (var traceNumber in orderTraceNumbers)
            {
                UiVempTrace uiVempTrace;
                if (uiVempTraces.TryGetValue(traceNumber, out uiVempTrace)
                    && (uiVempTrace != null)
                    && (uiVempTrace.VempTraceRawData != null)
                    && (uiVempTrace.VempTraceRawData.Length > 0))
                {
                    var peaks = uiVempTrace.VempTracePeaks;
                    if (peaks != null)
                    {
                        var peakLength = peaks.Length;
                        // Only traces with at least two peaks count. The last peak's X value plus
                        // 10 sets the width; with no such trace the result is 0.
                        if (peakLength >= 2)
                        {
                            axisXMax = Math.Max(VempTestHelper.ConvertPeakMsToXValue(peaks[peakLength - 1]) + 10, axisXMax);
                        }
                    }
                }
            }

            return axisXMax;
        }


        /// <summary>
        /// Get index of peak in trace; return -1 if outside displayed range.
        /// </summary>
        /// <param name="vempTraceSeries">Series containing vemp</param>
        /// <param name="peakPosition">peak position (ms)</param>
        /// <returns>index</returns>
        public int GetTraceIndexCorrespondingToPeakPosition(Series vempTraceSeries, int peakPosition)
        {
            var points = vempTraceSeries.Points;
            var numberOfDataPoints = points.Count;
            // The peak index is measured from the series' first X value. An empty series uses 0
            // and then always returns -1.
            var xValueAtSeriesStart = (numberOfDataPoints == 0) ? 0 : Convert.ToInt32(points[0].XValue);

            var traceDataIndex = VempTestHelper.ConvertPeakMsToSeriesIndex(peakPosition, xValueAtSeriesStart);

            if (traceDataIndex < 0 || traceDataIndex >= numberOfDataPoints)
            {
                return -1;
            }

            return traceDataIndex;
        }

        #endregion
        #region Public Static Functions and Methods
        /// <summary>
        /// Get MarkerText and (optional) Forecolor.
        /// </summary>
        /// <param name="peakNumber">Peaknumber for Marker</param>
        /// <param name="peakFlag">current peak-flag</param>
        /// <param name="showInvalidMarker">show too invalid markers</param>
        /// <param name="markerMode">mde</param>
        /// <param name="foreColor">mode</param>
        /// <returns>peakmarker</returns>
        public static string GetMarkerText(int peakNumber, PeakMarkerState peakFlag, bool showInvalidMarker, out Color? foreColor, PeakMarkerMode markerMode)
        {
            foreColor = null;

            string markerText = null;

            // Active and autoset markers are always shown. Inactive ones are shown only when
            // showInvalidMarker is set. Any other flag, or NoMarkers mode, returns null with no
            // colour.
            if (peakFlag == PeakMarkerState.Active || peakFlag == PeakMarkerState.ActiveAutoSetByInstrument || (peakFlag == PeakMarkerState.Inactive && showInvalidMarker))
            {
                if (markerMode != PeakMarkerMode.NoMarkers)
                {
                    var markerDictionary = PeakMarkerTexts.Value;
                    var tuple = new MarkerTuple(peakNumber, peakFlag, markerMode);
                    // When there is no entry for this peak number, the lookup falls back to peak
                    // -1, the generic marker without a peak suffix.
                    if (!markerDictionary.TryGetValue(tuple, out markerText))
                    {
                        tuple = new MarkerTuple(-1, peakFlag, markerMode);
                        markerDictionary.TryGetValue(tuple, out markerText);
                    }

                    // Set Forecolor depending on peak-flag 
                    MarkerColors.TryGetValue(peakFlag, out foreColor);
                }
            }

            return markerText;
        }
        #region Color Methods
        public Color GetSeriesColor(DeviceEarCode? earCode, int? testTypeCode, int numberOfValidVempTraces)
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

            // For this test type with a single valid trace, the colour is black whatever the ear.
            if (testTypeCode == (int)Type1077.DataExchange.Column.RecordIdentifiers.ECochGRecord && numberOfValidVempTraces == 1)
            {
                seriesColor = Color.Black;

            }

            return seriesColor;
        }
        #endregion
        #region Scalebar Methods
        /// <summary>
        /// Create Viemp Trace Series on scale bar series.
        /// </summary>
        /// <param name="xPosition">x position in chart diagramm</param>
        /// <param name="isEmgScaled"></param>
        /// <param name="barScaleValue"></param>
        /// returns>List of scale bar series</returns>
        public IEnumerable<Series> CreateScaleBarSeries(double xPosition, bool isEmgScaled, float barScaleValue = 0f)
        {
            return new List<Series> {
                CreateScaleBarAreaSeries(xPosition, isEmgScaled, barScaleValue),
                CreateScaleBarTopSeries((int)xPosition),
                CreateScaleBarBottomSeries((int)xPosition)
            };
        }

        /// <summary>
        /// Create Viemp Trace Series on scale bar series.
        /// </summary>
        /// <param name="xPosition">x position in chart diagramm</param>
        /// <param name="isEmgScaled"></param>
        /// <param name="barScaleValue"></param>
        /// <returns>chart series object</returns>
        public static Series CreateScaleBarAreaSeries(double xPosition, bool isEmgScaled, float barScaleValue = 0f)
        {
            Contract.Requires<ArgumentOutOfRangeException>(xPosition >= 0);

            const double arrowLength = -9;
            const double arrowHeight = 275;

            var result = new Series
            {
                ChartType = SeriesChartType.Range,
                Color = Color.Green
            };

            // The range series draws a bar two X units wide, from 75 to 275, ending 9 units left
            // of xPosition. Its first point carries the value label.
            result.Points.Add(new DataPoint(xPosition + arrowLength, new []{ arrowHeight, 75 }));
            result.Points.Add(new DataPoint(xPosition + arrowLength + 1, new[] { arrowHeight, 75 }));

            if (barScaleValue != 0)
            {
                if (isEmgScaled)
                {
                    // EMG labels show the bar value divided by 10; other labels divide it by 1000
                    // for the microvolt text. A value of 0 leaves the bar unlabelled.
                    result.Points[0].Label = string.Format(PriroVel.VempViewer_EmgScaleBarLabel, barScaleValue / 10f);
                }
                else
                {
                    result.Points[0].Label = string.Format(AppResources.TestViewer__MicroVoltValue, barScaleValue / 1000f);
                }

                result.Points[0].LabelForeColor = Color.Green;
            }

            return result;
        }

        /// <summary>
        /// Create Viemp Trace Series on scale bar bottom series.
        /// </summary>
        /// <param name="scalingXPosition">x position in chart diagramm for scaling</param>
        /// <returns>chart series object</returns>
        public static Series CreateScaleBarBottomSeries(int scalingXPosition)
        {
            Contract.Requires<ArgumentOutOfRangeException>(scalingXPosition >= 0);

            const int barLength = 8; // number of points
            const double yPosition = 75;

            var result = new Series
            {
                ChartType = SeriesChartType.Line,
                Color = Color.Green
            };

            // Eight points from x-12 to x-5 form the tick at the bar's bottom (75); the top tick
            // at 275 uses the same span.
            var xPoint = scalingXPosition - (barLength + 4);

            for (int i = 0; i <= 7; i++)
            {
                result.Points.Add(new DataPoint(xPoint + i, yPosition));
            }

            return result;
        }

        /// <summary>
        /// Create Viemp Trace Series on scale bar top series.
        /// </summary>
        /// <param name="scalingXPosition">x position in chart diagramm for scaling</param>
        /// <returns>chart series object</returns>
        public static Series CreateScaleBarTopSeries(int scalingXPosition)
        {
            Contract.Requires<ArgumentOutOfRangeException>(scalingXPosition >= 0);

            const int barLength = 8; // number of points
            const double yPosition = 275;

            var result = new Series
            {
                ChartType = SeriesChartType.Line,
                Color = Color.Green
            };

            var xPoint = scalingXPosition - (barLength + 4);

            for (int i = 0; i <= 7; i++)
            {
                result.Points.Add(new DataPoint(xPoint + i, yPosition));
            }

            return result;
        }
        #endregion
        public static string StimulusLevelString(int stimulusLevel)
        {
            var result = Convert.ToString(stimulusLevel);

            // The levels -99 and 157 are shown as "--" instead of a number.
            if (stimulusLevel == -99 || stimulusLevel == 157)
            {
                result = "--";
            }

            return result;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// creates the vemp trace Series ordered by the given trace numbers.
        /// </summary>
        /// <param name="orderTraceNumbers">defines both the series order and the trace numbers to use</param>
        /// <param name="testInformation">Test information</param>
        /// <param name="uiVempTraces">vemp ui traces</param>
        /// <param name="useSavedYPositionData"> must the saved Y Position be used</param>
        /// <param name="showInvalidMarkers"> must the invalif markers be shown</param>
        /// <param name="axisYMax">la valeur max en y</param>
        /// <param name="axisXMin">output - la valeur min du x</param>
        /// <param name="axisXMax">output - la valeur max du x</param>
        private void CreateVempTraceSeries(
            List<int> orderTraceNumbers,
            VempTestInformation testInformation,
            Dictionary<int, UiVempTrace> uiVempTraces,
            bool useSavedYPositionData,
            bool showInvalidMarkers,
            ref int axisYMax,
            ref int axisXMin,
            ref int axisXMax)
        {

            var numberOfValidVempTraces =
                uiVempTraces.Count(kv => kv.Value.VempTraceRawData != null && kv.Value.VempTraceRawData.Length > 0);

            // One extra slot is reserved, so traces never reach the axis edges. Example: axisYMax
            // 600 with 5 valid traces gives 100 per trace.
            var traceHeight = Convert.ToInt32(axisYMax / (numberOfValidVempTraces + 1));

            var maxPeakInOrderTraces = MaxPeakMarkerXValue(orderTraceNumbers, uiVempTraces);

            var tracePosition = 0;

            foreach (var traceNumber in orderTraceNumbers)
            {

                var uiVempTrace = uiVempTraces[traceNumber];

                if (uiVempTrace.VempTraceRawData == null || uiVempTrace.VempTraceRawData.Length == 0)
                {
                    continue;
                }

                uiVempTrace.TraceHeight = traceHeight;

                var plotStart = GetVempTracePlotStart(testInformation.PlotStart);
                // The X end is widened to the last peak plus 10 when that lies beyond the
                // configured end.
                var plotEnd = Math.Max(maxPeakInOrderTraces, testInformation.PlotEnd ?? axisXMax);

                axisXMin = plotStart;
                axisXMax = plotEnd;

                uiVempTrace.YPositionAutomaticCalculation = GetYPositionAutomaticCalculation(traceHeight, tracePosition, axisYMax);

                var yPosition = GetYPosition(useSavedYPositionData, uiVempTrace.YPositionSaved, uiVempTrace.YPositionTemporary, 
                    uiVempTrace.YPositionAutomaticCalculation == null ? 0: uiVempTrace.YPositionAutomaticCalculation.Value);

                int[] peakIndices;
                TextAnnotation labelAnnotation;
                var doCreateAnnotation = true;
                var vempTraceSeries = this.GetVempTraceSeries(
                    uiVempTrace,
                    plotStart,
                    plotEnd,
                    yPosition,
                    doCreateAnnotation,
                    this.GetSeriesColor(testInformation.EEar, testInformation.TestTypeCode, numberOfValidVempTraces),
                    showInvalidMarkers,
                    out peakIndices,
                    out labelAnnotation);

                vempTraceSeries.Enabled = uiVempTrace.IsVisible;

                uiVempTrace.VempTraceSeries = vempTraceSeries;

                uiVempTrace.PeakMarkerIndices = peakIndices;

                if (labelAnnotation != null)
                {
                    labelAnnotation.Visible = uiVempTrace.IsVisible;
                    uiVempTrace.LabelAnnotation = labelAnnotation;
                }
                
                var stimulusLevel = uiVempTrace.StimulusLevel;

                if (stimulusLevel > 0)
                {
                    uiVempTrace.CustomLabel = GetYAxisLabelsForVempTrace(
                        stimulusLevel,
                        yPosition,
                        uiVempTrace);
                }

                // Only traces with data advance the position, so empty traces leave no gap in the
                // stack.
                tracePosition++;
            }
        }

        /// <summary>
        /// createsl the overlappedt vemp trace Series ordered by the given trace numbers.
        /// hopes that the amp traces are ordered, first by frequency then by level
        /// </summary>
        /// <param name="orderTraceNumbers">defines both the series order and the trace numbers to use</param>
        /// <param name="testInformation">Test information</param>
        /// <param name="uiVempTraces">vemp ui traces</param>
        /// <param name="showInvalidMarkers"> must the invalid markers be shown</param>
        /// <param name="axisYMax">la valeur max en y</param>
        /// <param name="axisXMin">output - la valeur min du x</param>
        /// <param name="axisXMax">output - la valeur max du x</param>
        private void CreateOverlappedVempTraces(
            List<int> orderTraceNumbers,
            VempTestInformation testInformation,
            Dictionary<int, UiVempTrace> uiVempTraces,
            bool showInvalidMarkers,
            ref int axisYMax,
            ref int axisXMin,
            ref int axisXMax)
        {
            var uniqueFrequencies = from d in uiVempTraces.Values select d.StimulusFrequency;
            uniqueFrequencies = uniqueFrequencies.Distinct();

            var alsFrequencies = new List<List<int>>();
            var nrTracesPerFrequencyList = new List<int>();

            foreach (var uniqueFrequency in uniqueFrequencies)
            {
                var fTraces = from d in uiVempTraces.Values where (d.StimulusFrequency == uniqueFrequency) select d;
                var distinctLevels = from d in fTraces select d.StimulusLevel;
                alsFrequencies.Add(distinctLevels.Distinct().ToList());

                nrTracesPerFrequencyList.Add(alsFrequencies.Last().Count());
            }

            // This value holds the height per frequency/level group, not a count. It is one share
            // of axisYMax among the distinct level groups plus one.
            var numberOfValidVempTraces = Convert.ToInt32(axisYMax / (nrTracesPerFrequencyList.Sum() + 1));

            var nrTracesPerXPosition = uiVempTraces.Count(kv => kv.Value.VempTraceRawData != null && kv.Value.VempTraceRawData.Length > 0);

            var maxPeakInOrderTraces = MaxPeakMarkerXValue(orderTraceNumbers, uiVempTraces);

            var nrTraces = 0;
            int? frequency = null;
            int? level = null;
            //--- iterate all recorded traces ---
            foreach (var traceNumber in orderTraceNumbers)
            {
                var uiVempTrace = uiVempTraces[traceNumber];

                if (uiVempTrace.VempTraceRawData == null || uiVempTrace.VempTraceRawData.Length == 0)
                {
                    continue;
                }

                //---- start with fresh level-set ---
                if (!frequency.HasValue || !level.HasValue)
                {
                    frequency = uiVempTrace.StimulusFrequency;
                    level = uiVempTrace.StimulusLevel;
                }
                //--- if level or frequency changed next set of traces----
                else if (!(frequency == uiVempTrace.StimulusFrequency && level == uiVempTrace.StimulusLevel))
                {
                    frequency = uiVempTrace.StimulusFrequency;
                    level = uiVempTrace.StimulusLevel;
                    nrTraces++;
                }

                //--- find starting plot-position    ---
                //--- TestInformation.PlotStart, General-PlotStart, check for valid value, converted to int  (-40msec as default)---
                var plotStart = GetVempTracePlotStart(testInformation.PlotStart);

                //--- find end plot position  ---
                //--- TestInformation.PlotEnd, General-PlotEnd, Traceslenth, check for valid value, converted to int  (-40msec as default)---
                var plotEnd = GetVempTracePlotEnd(testInformation?.PlotStart, testInformation?.PlotEnd, uiVempTrace?.VempTraceRawData?.Length);
                plotEnd = Math.Max(maxPeakInOrderTraces, plotEnd);

                //--- overall ---
                axisXMin = plotStart;
                axisXMax = plotEnd;

                uiVempTrace.YPositionAutomaticCalculation = GetYPositionAutomaticCalculation(numberOfValidVempTraces, nrTraces, axisYMax);

                // Saved positions are never used here; overlapped groups always take the automatic
                // position.
                var yPosition = GetYPosition(false, uiVempTrace.YPositionSaved, uiVempTrace.YPositionTemporary,
                    uiVempTrace.YPositionAutomaticCalculation == null ? 0 : uiVempTrace.YPositionAutomaticCalculation.Value);

                // This height is based on the number of traces with data, not the number of
                // groups. It differs from the spacing used for positioning.
                uiVempTrace.TraceHeight = Convert.ToInt32(axisYMax / (nrTracesPerXPosition + 1));

                int[] peakIndices;
                TextAnnotation labelAnnotation;
                var doCreateAnnotation = true;
                var vempTraceSeries = this.GetVempTraceSeries(
                    uiVempTrace,
                    plotStart,
                    plotEnd,
                    yPosition,
                    doCreateAnnotation,
                    this.GetSeriesColor(testInformation.EEar,  testInformation.TestTypeCode, nrTracesPerXPosition),
                    showInvalidMarkers,
                    out peakIndices,
                    out labelAnnotation);

                vempTraceSeries.Enabled = uiVempTrace.IsVisible;

                uiVempTrace.VempTraceSeries = vempTraceSeries;

                uiVempTrace.PeakMarkerIndices = peakIndices;

                if (labelAnnotation != null)
                {
                    labelAnnotation.Visible = uiVempTrace.IsVisible;
                    uiVempTrace.LabelAnnotation = labelAnnotation;
                }

                var stimulusLevel = uiVempTrace.StimulusLevel;

                if (stimulusLevel > 0)
                {
                    uiVempTrace.CustomLabel = GetYAxisLabelsForVempTrace(
                        stimulusLevel,
                        yPosition,
                        uiVempTrace);
                }
            }

            // For each distinct Y group, only one label is kept: the trace whose first point lies
            // lowest. All other traces in the dictionary lose their annotation, so overlapping
            // traces show a single label.
            var singletonTagList = new List<int>();
            var positions = from d in uiVempTraces
                            where d.Value.VempTraceRawData != null && d.Value.VempTraceRawData.Length > 0
                            select (int)d.Value.YPositionAutomaticCalculation.Value;
            positions = positions.Distinct();
            foreach (var yposition in positions)
            {
                var onVerticalPositionTraces = (from d in uiVempTraces where d.Value.VempTraceRawData != null && d.Value.VempTraceRawData.Length > 0 && (int)d.Value.YPositionAutomaticCalculation.Value == yposition select d);

                double maxYPos = axisYMax;
                var maxYKey = onVerticalPositionTraces.First().Key;
                foreach (var keyValuePair in onVerticalPositionTraces)
                {
                    if (keyValuePair.Value.VempTraceSeries.Points[0].YValues[0] < maxYPos)
                    {
                        maxYPos = keyValuePair.Value.VempTraceSeries.Points[0].YValues[0];
                        maxYKey = keyValuePair.Key;
                    }
                }
                singletonTagList.Add(maxYKey);
            }

            foreach (var keyValuePair in uiVempTraces)
            {
                if (!singletonTagList.Contains(keyValuePair.Key))
                {
                    keyValuePair.Value.LabelAnnotation = null;
                }
            }

        }

        /// <summary>
        /// createsl the weighted average vemp trace Series ordered by the given trace numbers.
        /// </summary>
        /// <param name="orderTraceNumbers">defines both the series order and the trace numbers to use</param>
        /// <param name="testInformation">Test information</param>
        /// <param name="weightedVempTraces">vemp weighted ui traces</param>
        /// <param name="useSavedYPosition"> must the saved Y Position be used</param>
        /// <param name="axisYMax">la valeur max en y</param>
        /// <param name="axisXMin">output - la valeur min du x</param>
        /// <param name="axisXMax">output - la valeur max du x</param>
        private void CreateWeightedAverageVempTraceSeries(
            List<int> orderTraceNumbers,
            VempTestInformation testInformation,
            Dictionary<int, UiVempTrace> weightedVempTraces,
            bool useSavedYPosition,
            ref int axisYMax,
            ref int axisXMin,
            ref int axisXMax)
        {
            //--- weighted traces has no left/right view, they are saved corresponding the the tested ear ---
            var earChannel = testInformation.EEar == DeviceEarCode.RightEar ? 0 : 1;

            // Every weighted entry counts toward the height, including ones that are skipped
            // later.
            var numberOfValidVempTraces = weightedVempTraces.Count;

            var traceHeight = Convert.ToInt32(axisYMax / (numberOfValidVempTraces + 1));

            //--- use positioning starting with 0 --- 
            var tracePosition = 0;
            int? prevFrequency = null;
            int? prevStimulusLevel = null;
            for (var listPosition = 0; listPosition < orderTraceNumbers.Count; listPosition++)
            {
                var weightedVempTraceNumber = orderTraceNumbers[listPosition];
                //--- iterate all recorded traces ---
                var uiVempTrace = weightedVempTraces.Values.FirstOrDefault(wt => wt.TraceNumber == weightedVempTraceNumber) as WeightedUiVempTrace;

                // A trace number with no weighted trace still takes a position slot, so the
                // remaining traces keep their places.
                if (uiVempTrace == null)
                {
                    tracePosition++;
                    continue;
                }

                //---- start with fresh level-set ---
                if (!prevFrequency.HasValue || !prevStimulusLevel.HasValue)
                {
                    prevFrequency = uiVempTrace.StimulusFrequency;
                    prevStimulusLevel = uiVempTrace.StimulusLevel;
                }
                //--- if level or frequency changed next y-position-group ( diagramm/y-offset) ----
                else if (!(prevFrequency == uiVempTrace.StimulusFrequency && prevStimulusLevel == uiVempTrace.StimulusLevel))
                {
                    prevFrequency = uiVempTrace.StimulusFrequency;
                    prevStimulusLevel = uiVempTrace.StimulusLevel;
                    tracePosition++;
                }

                //--- find starting plot-position    ---
                //--- TestInformation.PlotStart, General-PlotStart, check for valid value, converted to int  (-40msec as default)---
                var plotStart = GetVempTracePlotStart(testInformation.PlotStart);

                //--- find end plot position  ---
                var plotEnd = testInformation.PlotEnd ?? axisXMax;

                axisXMin = plotStart;
                axisXMax = plotEnd;

                uiVempTrace.YPositionAutomaticCalculation = GetYPositionAutomaticCalculation(traceHeight, tracePosition, axisYMax);

                var yPosition = GetYPosition(useSavedYPosition, uiVempTrace.YPositionSaved, uiVempTrace.YPositionTemporary, 
                    uiVempTrace.YPositionAutomaticCalculation == null ? 0 : uiVempTrace.YPositionAutomaticCalculation.Value);

                // custom-labels for weighted traces 
                var stimulusLevel = uiVempTrace.StimulusLevel;
                // The level label is set before the empty-data check, so a weighted trace without
                // data still gets its axis label.
                if (stimulusLevel > 0)
                {
                    uiVempTrace.CustomLabel = GetYAxisLabelsForVempTrace(
                        stimulusLevel, yPosition, uiVempTrace);
                }

                if (uiVempTrace?.WeightedData == null || uiVempTrace.WeightedData.Length == 0)
                {
                    continue;
                }

                var weightedVempTraceSeries = GetWeightedVempTraceSeries(
                    $"vempWeightedTraceSeries{uiVempTrace.StimulusLevel}_{uiVempTrace.StimulusFrequency}_{earChannel}",
                    uiVempTrace.WeightedData,
                    uiVempTrace.AverageWeightSum,
                    plotStart,
                    plotEnd,
                    yPosition,
                    uiVempTrace.ZoomFactor,
                    uiVempTrace.MyogenicScaler,
                    uiVempTrace.StimulusFrequency,
                    out var createdTextAnnotation);

                weightedVempTraceSeries.Enabled = uiVempTrace?.IsVisible ?? false;

                uiVempTrace.VempTraceSeries = weightedVempTraceSeries;

                uiVempTrace.LabelAnnotation = createdTextAnnotation;
            }
        }

        private static Dictionary<MarkerTuple, string> PopulateMarkerDictionary()
        {
            var dictionary = new Dictionary<MarkerTuple, string>();

            var inActiveMarkerText = new Dictionary<PeakMarkerState, string>
            {
                {PeakMarkerState.Active, "green"},
                {PeakMarkerState.ActiveAutoSetByInstrument, "black"},
                {PeakMarkerState.Inactive, "gray"}
            };
            var peaks = new[] { string.Empty, "_P1", "_N1" };
            
            // Create markers for all peaks and states
            foreach (var markerState in inActiveMarkerText)
            {
                var peakState = markerState.Key;
                var stateString = markerState.Value;

                for (var number = 0; number < peaks.Length; number++)
                {
                    // Peak -1 maps to the generic "marker_<state>" text, peak 0 to "_P1" and peak
                    // 1 to "_N1". Only Vemp mode is filled. MarkerTuple inherits Tuple's value
                    // equality, so newly built keys still match.
                    var markerTuple = new MarkerTuple(number - 1, peakState, PeakMarkerMode.Vemp);
                    var markerText = $"marker_{stateString}{peaks[number]}";

                    dictionary[markerTuple] = markerText;
                }
            }

            return dictionary;
        }


        private static int GetMinimumXPosition(int axisXMin, int vempTraceStart)
        {
            return Math.Max(axisXMin, vempTraceStart);
        }

        private static int GetMaximumXPosition(int? xMax, int vempTraceEnd)
        {
            if (xMax.HasValue)
            {
                return Math.Min(xMax.Value, vempTraceEnd);
            }
            return vempTraceEnd;
        }

        private double GetYPositionAutomaticCalculation(int vempTraceHeight, 
            int tracePosition, 
            int yMax)
        {
            // Traces are stacked downward from the top. Example: yMax 600, height 100 gives 500
            // for position 0 and 400 for position 1.
            return (Convert.ToSingle(yMax - (vempTraceHeight * (tracePosition+1))));
        }

        private static CustomLabel GetYAxisLabelsForVempTrace(int stimulusLevel, double offsetY, object tag = null)
        {
            Contract.Requires<ArgumentOutOfRangeException>(offsetY >= 0);

            // The label covers 40 units on each side of the trace offset. The offset must not be
            // negative.
            const double yRange = 40;

            var customLabel = new CustomLabel(
                offsetY - yRange,
                offsetY + yRange,
                StimulusLevelString(stimulusLevel),
                0,
                LabelMarkStyle.LineSideMark,
                GridTickTypes.All)
            {
                Tag = tag
            };

            return customLabel;
        }
        #endregion
    }
}
