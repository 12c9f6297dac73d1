/*
 * Builds per-ear trace dictionaries and draws them onto a Windows Forms chart, using one chart
 * area for a single ear or two areas for both ears. Trace creation is delegated to
 * UiVempTraceDataCreationService. The Plot methods take the dictionaries that the Create methods
 * return, so those are built first. Each plot pass clears the chart, lets
 * VempChartDataProviderService inject the series chosen by the viewer's sort option, and lets it
 * adjust the y range while doing so. The pass then configures the axes from that range, adds the
 * series, scale bars and norm areas, and finally places a sort-option image annotation.
 */
using QuareVel.Vemp.Model;
using QuareVel.Vemp.Viewer.WindowsForms.Viewer;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;

namespace QuareVel.Vemp.Viewer.WindowsForms.Services
{
    /// <summary>
    /// Holds no state beyond the four helper services created in the constructor; every public
    /// method works only on its arguments and those services.
    /// </summary>
    public class VempDiagramPlotService
    {
        private readonly VempChartDataProviderService _vempChartDataProviderService;

        private readonly UiVempTraceDataCreationService _uiVempTraceDataCreationService;

        private readonly VempChartConfigurationService _vempChartConfigurationService;
        private readonly VempChartImageProviderService _vempChartImageProviderService;

        public VempDiagramPlotService()
        {
            _vempChartDataProviderService = new VempChartDataProviderService();
            _uiVempTraceDataCreationService = new UiVempTraceDataCreationService();
            _vempChartConfigurationService = new VempChartConfigurationService();
            _vempChartImageProviderService = new VempChartImageProviderService();

        }

        /// <summary>
        /// Returns an empty dictionary, not null, when the test or the settings are missing.
        /// Otherwise the dictionary comes from CreateVempTraces with the settings' scaling factor,
        /// labels and styles.
        /// </summary>
        public Dictionary<int, UiVempTrace> CreateMonauralUiVempTraces(VempTestInformation testDetail,
            VempPeakMarker latestPeakMarker, VempViewerSettings viewerSettings)
        {
            var uiVempTraces = new Dictionary<int, UiVempTrace>();
            if (testDetail == null || viewerSettings == null)
            {
                return uiVempTraces;
            }
            uiVempTraces = _uiVempTraceDataCreationService.CreateVempTraces(testDetail, viewerSettings.ScalingFactor,
                latestPeakMarker, viewerSettings.VempTraceLabels, viewerSettings.VempTraceStyles);

            return uiVempTraces;
        }

        /// <summary>
        /// Index 0 and 1 of the result hold the traces of testDetail[0] and testDetail[1], so the
        /// list needs at least two entries. On null input the array still has length two but both
        /// entries are null; PlotDoubleGraphs returns early on the same null inputs.
        /// </summary>
        public Dictionary<int, UiVempTrace>[] CreateBinauralUiVempTraces(List<VempTestInformation> testDetail,
            VempPeakMarker latestPeakMarker, VempViewerSettings viewerSettings)
        {
            var uiVempTraces = new Dictionary<int, UiVempTrace>[2];
            if (testDetail == null || viewerSettings == null)
            {
                return uiVempTraces;
            }
            for (var i = 0; i <= 1; i++)
            {
                uiVempTraces[i] = _uiVempTraceDataCreationService.CreateVempTraces(testDetail[i],
                    viewerSettings.ScalingFactor, latestPeakMarker, viewerSettings.VempTraceLabels,
                    viewerSettings.VempTraceStyles);
            }
            return uiVempTraces;
        }

        /// <summary>
        /// Redraws the chart for one ear. uiVempTraces must not be null, and highlightTraceId, when
        /// given, must be one of its keys.
        /// </summary>
        public void PlotSingleGraph(Chart chart, VempTestInformation testDetail, VempPeakMarker latestPeakMarker, VempViewerSettings viewerSettings, Dictionary<int,UiVempTrace> uiVempTraces, int? highlightTraceId = null)
        {
            if (testDetail == null || viewerSettings == null)
            {
                return;
            }
            _vempChartImageProviderService.AddResourceImages(chart);

            var sortOption = (VempTraceSortOption)viewerSettings.VempTraceSortOption;
            var scalingFactor = viewerSettings.ScalingFactor;
            // Series are cleared before InitializeChart so that series from a previous plot do not
            // remain on the chart.
            chart?.Series?.Clear();
            var chartArea1 = _vempChartConfigurationService.InitializeChart(chart);

            // Longest raw-data array among the traces. Max over int? skips nulls and yields null
            // for an empty dictionary or when no trace has raw data; that null becomes 0 below.
            // For example, lengths 500, null and 800 give 800.
            var overallMaxRawDataCount = uiVempTraces.Select(ut => ut.Value?.VempTraceRawData?.Length).Max();

            // The weighted average is built on every call, although only the two weighted-average
            // sort options inject it; AddChartSeries also receives it.
            var weightedTrace = _uiVempTraceDataCreationService.CreateWeightedAverageVempTraces(testDetail,
                uiVempTraces?.Values, overallMaxRawDataCount ?? 0);

            // Start values of the axis range. The injectors get yMin and yMax by ref and may
            // change them, while xMax is passed by value. The final values set the axes and the
            // scale-bar position.
            var xMin = 0;
            var xMax = 1000;
            var yMin = -40;
            var yMax = 200;

            // Every sort option except the two weighted-average ones plots the single traces. The
            // weighted-average options plot the weighted average instead. An option that is not listed
            // here adds no series.
            switch (sortOption)
            {
                case VempTraceSortOption.Chronologically:
                    _vempChartDataProviderService.InjectVempTraceSeriesOrderedChronologically(testDetail,
                        uiVempTraces, false, xMax, ref yMin, ref yMax);
                    break;
                case VempTraceSortOption.ByStimulusLevel:
                    _vempChartDataProviderService.InjectVempTraceSeriesOrderedByStimulusLevel(testDetail,
                        uiVempTraces, false, false, xMax, ref yMin, ref yMax);
                    break;
                case VempTraceSortOption.Overlapped:
                    _vempChartDataProviderService.InjectVempTraceSeriesOverlappedAndOrderedByStimulusLevel(
                        testDetail,
                        uiVempTraces, false, xMax, ref yMin, ref yMax);
                    break;
                case VempTraceSortOption.WeightedAverage:
                    _vempChartDataProviderService.InjectVempWeightedTraceSeriesByStimulusLevel(testDetail,
                        weightedTrace, false, xMax, ref yMin, ref yMax);
                    break;
                // The customized options make the same calls as their plain counterparts, but with
                // the first flag set to true.
                case VempTraceSortOption.CustomizedVempTraces:
                    _vempChartDataProviderService.InjectVempTraceSeriesOrderedByStimulusLevel(testDetail,
                        uiVempTraces, true, false, xMax, ref yMin, ref yMax);
                    break;
                case VempTraceSortOption.CustomizedWeightedAverageTraces:
                    _vempChartDataProviderService.InjectVempWeightedTraceSeriesByStimulusLevel(testDetail,
                        weightedTrace, true, xMax, ref yMin, ref yMax);
                    break;

            }

            // Widens the line of the highlighted trace to 3 before AddChartSeries receives the
            // traces.
            if (highlightTraceId != null)
            {
                uiVempTraces.Where(d => d.Key == highlightTraceId).First().Value.VempTraceSeries.BorderWidth = 3;
            }
            // Axes are configured after the switch so that they use the y range the injector
            // settled on.
            _vempChartConfigurationService.ConfigureAxis(chartArea1, yMin, yMax, xMin, xMax);
            _vempChartConfigurationService.AddChartSeries(chart, 0, viewerSettings, uiVempTraces,
                weightedTrace);

            // The scale bar is anchored one unit below the final top of the y axis; with yMax
            // still at 200 it sits at 199. Null entries in the result are skipped.
            var scaleBarSeries = _vempChartDataProviderService.CreateScaleBarSeries(yMax - 1d,
                viewerSettings.IsEmgScalingActivated, scalingFactor);
            if (scaleBarSeries != null && scaleBarSeries.Any())
            {
                foreach (var series in scaleBarSeries)
                {
                    if (series != null)
                        chart.Series.Add(series);
                }
            }

            // Norm areas are added to area 0 from the viewer settings.
            _vempChartConfigurationService.AddNormAreas(chart, 0, viewerSettings);
            //add Caption corresponding to sortoption
            var annotationSort = new ImageAnnotation()
            {
                X = 0,
                Y = 0
            };
            // This switch compares the raw int setting, so the default branch covers
            // Chronologically and any value with no listed case. The two customized options share
            // one image.
            switch (viewerSettings.VempTraceSortOption)
            {
                case (int)VempTraceSortOption.ByStimulusLevel:
                    annotationSort.Image = "sort_by_intensity_icon_alpha_transparanet_20px_";
                    break;
                case (int)VempTraceSortOption.Overlapped:
                    annotationSort.Image = "sort_merge_icon_alpha_22px";
                    break;
                case (int)VempTraceSortOption.WeightedAverage:
                    annotationSort.Image = "sort_average_icon_alpha_22px";
                    break;
                case (int)VempTraceSortOption.CustomizedVempTraces:
                case (int)VempTraceSortOption.CustomizedWeightedAverageTraces:
                    annotationSort.Image = "gender_neutral_user_filled_22";
                    break;
                default:
                    annotationSort.Image = "sort_by_time_icon_alpha_22px";
                    break;

            }
            chart.Annotations.Add(annotationSort);

        }

        /// <summary>
        /// Draws two ears into chart areas 0 and 1 of one chart. testDetail and uiVempTraces need
        /// entries at both indices, matched by index.
        /// </summary>
        public void PlotDoubleGraphs(Chart chart, List<VempTestInformation> testDetail, VempPeakMarker latestPeakMarker, VempViewerSettings viewerSettings, Dictionary<int, UiVempTrace>[] uiVempTraces)
        {
            if (testDetail == null || viewerSettings == null)
            {
                return;
            }
            _vempChartImageProviderService.AddResourceImages(chart);

            var sortOption = (VempTraceSortOption)viewerSettings.VempTraceSortOption;
            var scalingFactor = viewerSettings.ScalingFactor;

            chart?.Series?.Clear();
            // Unlike the single plot, InitializeChart gets a two-element flag array here. The loop
            // below reads chart.ChartAreas[0] and [1] directly instead of using the return value.
            var chartArea1 = _vempChartConfigurationService.InitializeChart(chart, new[] {true, true});

            for (var i = 0; i <= 1; i++)
            {
                // Each ear gets its own longest raw-data length and its own weighted average, so
                // the two areas are averaged independently.
                var overallMaxRawDataCount = uiVempTraces[i].Select(ut => ut.Value?.VempTraceRawData?.Length).Max();

                var weightedTrace = _uiVempTraceDataCreationService.CreateWeightedAverageVempTraces(testDetail[i],
                    uiVempTraces?[i].Values, overallMaxRawDataCount ?? 0);

                // Ranges are reset on each pass, so a y range widened for the first ear does not
                // carry over to the second.
                int xMin = 0, xMax = 1000, yMin = -40, yMax = 200;

                switch (sortOption)
                {
                    case VempTraceSortOption.Chronologically:
                        _vempChartDataProviderService.InjectVempTraceSeriesOrderedChronologically(testDetail[i],
                            uiVempTraces[i], false, xMax, ref yMin, ref yMax);
                        break;
                    case VempTraceSortOption.ByStimulusLevel:
                        _vempChartDataProviderService.InjectVempTraceSeriesOrderedByStimulusLevel(testDetail[i],
                            uiVempTraces[i], false, false, xMax, ref yMin, ref yMax);
                        break;
                    case VempTraceSortOption.Overlapped:
                        _vempChartDataProviderService.InjectVempTraceSeriesOverlappedAndOrderedByStimulusLevel(
                            testDetail[i], uiVempTraces[i], false, xMax, ref yMin, ref yMax);
                        break;
                    case VempTraceSortOption.WeightedAverage:
                        _vempChartDataProviderService.InjectVempWeightedTraceSeriesByStimulusLevel(testDetail[i],
                            weightedTrace, false, xMax, ref yMin, ref yMax);
                        break;
                    case VempTraceSortOption.CustomizedVempTraces:
                        _vempChartDataProviderService.InjectVempTraceSeriesOrderedByStimulusLevel(testDetail[i],
                            uiVempTraces[i], true, false, xMax, ref yMin, ref yMax);
                        break;
                    case VempTraceSortOption.CustomizedWeightedAverageTraces:
                        _vempChartDataProviderService.InjectVempWeightedTraceSeriesByStimulusLevel(testDetail[i],
                            weightedTrace, true, xMax, ref yMin, ref yMax);
                        break;

                }
                // Each pass configures chart area i, and the series go to area i through
                // AddChartSeries.
                _vempChartConfigurationService.ConfigureAxis(chart.ChartAreas[i], yMin, yMax, xMin, xMax);
                _vempChartConfigurationService.AddChartSeries(chart, i, viewerSettings, uiVempTraces[i],
                    weightedTrace);

                // Scale bars are added once per area, each placed from that pass's own yMax.
                var scaleBarSeries = _vempChartDataProviderService.CreateScaleBarSeries(yMax - 1d,
                    viewerSettings.IsEmgScalingActivated, scalingFactor);
                if (scaleBarSeries != null && scaleBarSeries.Any())
                {
                    foreach (var series in scaleBarSeries)
                    {
                        if (series != null)
                            chart.Series.Add(series);
                    }
                }

                _vempChartConfigurationService.AddNormAreas(chart, i, viewerSettings);
                //add Caption corresponding to sortoption
                var annotationSort = new ImageAnnotation()
                {
                    X = 0,
                    Y = 0
                };
                switch (viewerSettings.VempTraceSortOption)
                {
                    case (int)VempTraceSortOption.ByStimulusLevel:
                        annotationSort.Image = "sort_by_intensity_icon_alpha_transparanet_20px_";
                        break;
                    case (int)VempTraceSortOption.Overlapped:
                        annotationSort.Image = "sort_merge_icon_alpha_22px";
                        break;
                    case (int)VempTraceSortOption.WeightedAverage:
                        annotationSort.Image = "sort_average_icon_alpha_22px";
                        break;
                    case (int)VempTraceSortOption.CustomizedVempTraces:
                    case (int)VempTraceSortOption.CustomizedWeightedAverageTraces:
                        annotationSort.Image = "gender_neutral_user_filled_22";
                        break;
                    default:
                        annotationSort.Image = "sort_by_time_icon_alpha_22px";
                        break;

                }
                // One annotation is added per pass, so the chart ends with two, both at position
                // (0, 0).
                chart.Annotations.Add(annotationSort);
            }
        }
    }
}
