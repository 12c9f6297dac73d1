/*
 * Prepares a Windows Forms DataVisualization chart for ABR traces. InitializeChart empties the
 * chart and installs a single area named by _abrChartAreaName. ConfigureAxis sets that area's axis
 * ranges, grids, fonts, X tick labels and a Y title chosen from the test mode. AddChartSeries
 * looks the same area up by name and refills the series, annotations and Y custom labels from
 * prebuilt UiAbrTrace objects. InitializeChart must run before AddChartSeries: without the named
 * area the lookup returns null and nothing is added.
 */
namespace QuareVel.Abr.Viewer.WindowsForms.Services
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms.DataVisualization.Charting;

    using QuareVel.Abr.Model;
    using QuareVel.AbrQuick;
    using QuareVel.AbrQuick.Viewer.WindowsForms.Viewer;
    using QuareVel.Logging;
    using QuareVel.ResourceManager;

    /// <summary>
    /// The Abr chart configuration service.
    /// </summary>
    public class AbrChartConfigurationService
    {
        /// <summary>
        /// Used only to record exceptions caught in AddChartSeries.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        /// <summary>
        /// The default area name for the Abr chart.
        /// </summary>
        private readonly string _abrChartAreaName = "ChartArea1";

        /// <summary>
        /// The list of wave number tuples to plot.
        /// </summary>
        private readonly List<Tuple<int, int>> _waveNumbers = new List<Tuple<int, int>>
        {
            new Tuple<int, int>(0, 1),
            new Tuple<int, int>(1, 3),
            new Tuple<int, int>(2, 5)
        };

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="chart">
        /// The chart control.
        /// </param>
        /// <returns>
        /// The <see cref="ChartArea"/>.
        /// </returns>
        public ChartArea InitializeChart(Chart chart)
        {
            // Annotations, series and areas are all cleared first, so repeated calls do not pile
            // up and the chart ends with exactly one area.
            chart.Annotations.Clear();
            chart.Series.Clear();
            chart.ChartAreas.Clear();

            // A fresh area is built on every call, so axis settings from an earlier ConfigureAxis
            // are not carried over.
            var chartArea = CreateStandardChartArea(_abrChartAreaName);
            chart.ChartAreas.Add(chartArea);

            return chartArea;
        }

        /// <summary>
        /// Configures the <paramref name="chartArea"/>.
        /// </summary>
        /// <param name="chartArea">
        /// The chart area.
        /// </param>
        /// <param name="abrTestInformation">
        /// The ABR test information object.
        /// </param>
        /// <param name="axisXMin">
        /// The minimum value for the x-axis.
        /// </param>
        /// <param name="axisXMax">
        /// The maximum value for the x-axis.
        /// </param>
        /// <param name="axisYMin">
        /// The minimum value for the y-axis.
        /// </param>
        /// <param name="axisYMax">
        /// The maximum value for the y-axis.
        /// </param>
        public void ConfigureAxis(
            ChartArea chartArea,
            AbrQuickTestInformation abrTestInformation,
            int axisXMin,
            int axisXMax,
            int axisYMin,
            int axisYMax)
        {
            // With a missing area or test information, the method returns without touching any
            // axis.
            if (chartArea == null || abrTestInformation == null)
            {
                return;
            }

            var isQuickAbr = abrTestInformation.IsQuickAbr;
            var isEAbr = abrTestInformation.IsEAbr;
            var isEcochG = abrTestInformation.IsECochG;
            var isRate = abrTestInformation.IsRateModeEnabled;
            // Because && binds tighter than ||, this reads as quick ABR AND (offset equals 10 OR
            // offset is unset); for example, a quick ABR with offset 5 gives false and falls
            // through to the nHL title.
            var isEHL = isQuickAbr && (abrTestInformation.EhlOffset.HasValue && abrTestInformation.EhlOffset == 10
                            || !abrTestInformation.EhlOffset.HasValue);

            var axisX = chartArea.AxisX;
            axisX.Minimum = axisXMin;
            axisX.Maximum = axisXMax;

            axisX.MajorGrid.Enabled = true;
            axisX.MajorGrid.LineColor = Color.LightGray;

            // add a non-empty tick label to avoid that spaces at the top and the bottom of the chart are left out
            axisX.CustomLabels.Add(new CustomLabel(0, 2, string.Empty, 0, LabelMarkStyle.None));
            axisX.Title = Properties.PriroVel.AbrQuickViewer_AxisXTitle;

            // Each label's text is the tick value, placed at value times 16 on the axis, which
            // matches the 16-per-unit scale used for Jewett latencies in
            // AbrDetailDataProviderService; for example, "4" is centred at 64.
            var axisXLabelTickValues = new List<int>
            {
                0,
                2,
                4,
                6,
                8,
                10,
                12,
                14,
                16
            };

            foreach (var labelTickValue in axisXLabelTickValues)
            {
                axisX.CustomLabels.Add(CreateLabelForXAxis(labelTickValue * 16, Convert.ToString(labelTickValue)));
            }

            axisX.LabelStyle.Angle = 0;
            axisX.LabelStyle.Font = new Font(new FontFamily("Microsoft Sans Serif"), 9);

            var axisY = chartArea.AxisY;
            axisY.Minimum = axisYMin;
            axisY.Maximum = axisYMax;

            // The title is chosen in priority order: eABR or ECochG gives no title, then rate mode
            // gives Hz, then eHL, and otherwise nHL.
            axisY.Title = isEAbr || isEcochG ? string.Empty : isRate ? Properties.PriroVel.AbrViewerRateHz : isEHL ? Properties.PriroVel.AbrQuickViewer_DbEhl : Properties.PriroVel.AbrQuickViewer_DbNhl;
            axisY.TextOrientation = TextOrientation.Rotated270;
            axisY.IsReversed = false;
            axisY.MajorGrid.Enabled = false;
            axisY.MajorTickMark.Enabled = true;
            axisY.MajorGrid.LineColor = Color.LightGray;
            // This placeholder is removed again by AddChartSeries, which clears every Y custom
            // label before adding the trace labels.
            axisY.CustomLabels.Add(new CustomLabel(0, 2, string.Empty, 0, LabelMarkStyle.None, GridTickTypes.Gridline));
            axisY.LabelStyle.Font = new Font(new FontFamily("Microsoft Sans Serif"), 9);
        }

        /// <summary>
        /// Adds the <paramref name="abrTraces"/>.
        /// </summary>
        /// <param name="chart">
        /// The chart.
        /// </param>
        /// <param name="abrViewerSettings">
        /// The Abr viewer settings.
        /// </param>
        /// <param name="abrTraces">
        /// The Abr traces.
        /// </param>
        /// <param name="weightedTraces">
        /// The weighted traces.
        /// </param>
        public void AddChartSeries(Chart chart, AbrViewerSettings abrViewerSettings, Dictionary<int, UiAbrTrace> abrTraces, Dictionary<int, UiAbrTrace> weightedTraces)
        {
            // This returns when the chart is null or has no area with the expected name, which is
            // the case when InitializeChart has not run.
            var chartArea = chart?.ChartAreas?.FindByName(_abrChartAreaName);
            if (chartArea == null)
            {
                return;
            }

            try
            {
                chart?.Series?.Clear();

                // Walking backwards removes every Y custom label, including the placeholder from
                // ConfigureAxis, without shifting indexes that are still to be visited.
                for (var index = chartArea.AxisY.CustomLabels.Count - 1; index >= 0; index--)
                {
                    chartArea.AxisY.CustomLabels.RemoveAt(index);
                }

                Dictionary<int, UiAbrTrace> abrTracesToShow = null;
                // The two weighted sort options show the weighted traces; every other option shows
                // the plain traces.
                if (abrViewerSettings.AbrTraceSortOption == (int)AbrTraceSortOption.WeightedAverage
                    || abrViewerSettings.AbrTraceSortOption == (int)AbrTraceSortOption.CustomizedWeightedAverageTraces)
                {
                    abrTracesToShow = weightedTraces;
                }
                else
                {
                    abrTracesToShow = abrTraces;
                }

                // The series were already cleared above, so a null selection leaves the chart
                // empty; the finally block still refreshes it.
                if (abrTracesToShow == null)
                {
                    return;
                }

                // For each trace, the norm areas are added before the trace's own series, so they
                // come earlier in the series collection.
                foreach (UiAbrTrace trace in abrTracesToShow.Values)
                {
                    // add the norm area series of the trace
                    foreach (var kvp in _waveNumbers)
                    {
                        var normAreaWaveNumberKey = kvp.Item1;
                        var normAreaWaveNumberValue = kvp.Item2;

                        Series normAreaSeries;
                        if (trace.NormAreaSeries?.TryGetValue(normAreaWaveNumberKey, out normAreaSeries) ?? false)
                        {
                            chart.Series?.Add(normAreaSeries);
                            // The series stays in the collection even when disabled; it is enabled
                            // only when the trace is visible and its wave is selected in the
                            // settings.
                            normAreaSeries.Enabled = trace.IsVisible && abrViewerSettings.IsNormAreaWaveSelected(normAreaWaveNumberValue);
                        }
                    }

                    // add the trace series
                    if (trace.AbrTraceSeries != null)
                    {
                        chart.Series?.Add(trace.AbrTraceSeries);
                    }

                    // add label annotation
                    if (trace.LabelAnnotation != null)
                    {
                        chart.Annotations.Add(trace.LabelAnnotation);
                    }

                    // add custom label
                    if (trace.CustomLabel != null)
                    {
                        // Adding and then removing the label for hidden traces means that only
                        // visible traces keep a label on the Y axis.
                        chartArea.AxisY.CustomLabels.Add(trace.CustomLabel);

                        if (!trace.IsVisible)
                        {
                            chartArea.AxisY.CustomLabels.Remove(trace.CustomLabel);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so series added before the failure stay
                // on the chart.
                Logger.Error(ex, "Failure while adding ABR chart series.");
            }
            finally
            {
                // This runs after the early return for a null selection and after any exception,
                // so the chart is always redrawn once the area was found.
                chart.Refresh();
            }
        }

        /// <summary>
        /// Builds an auto-positioned area in which zoom on both axes and cursor selection are
        /// turned off, with light gray cursor lines.
        /// </summary>
        private static ChartArea CreateStandardChartArea(string name)
        {
            return new ChartArea
            {
                Name = name,
                Position = { Auto = true },
                AxisY = { ScaleView = { Zoomable = false } },
                AxisX = { ScaleView = { Zoomable = false } },
                CursorX = { IsUserSelectionEnabled = false, LineColor = Color.LightGray },
                CursorY = { IsUserSelectionEnabled = false, LineColor = Color.LightGray }
            };
        }

        /// <summary>
        /// The label spans 12 on each side of the value; for example, 64 covers 52 to 76. A null
        /// text gives an empty label.
        /// </summary>
        private static CustomLabel CreateLabelForXAxis(double value, string labelText = null)
        {
            string labelTextToUse = labelText ?? string.Empty;
            return new CustomLabel(value - 12, value + 12, labelTextToUse, 0, LabelMarkStyle.LineSideMark, GridTickTypes.All);
        }
    }
}
