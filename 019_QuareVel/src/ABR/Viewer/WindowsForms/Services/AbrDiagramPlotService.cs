/*
 * Builds an ABR chart for one test: it registers the chart's resource images, turns the test into
 * UI traces and weighted-average traces, picks a norm area set, and lets the chart data provider
 * lay out the traces for the chosen sort option. It then sizes the axes, adds the series, an
 * optional title, the scaling-unit series and a sort-type icon. The layout step widens bottomMaxY
 * and topMaxY through ref arguments, and ConfigureAxis and CreateScalingSeries read the widened
 * values, so the layout switch must run before both. Norm areas are injected after layout and
 * before AddChartSeries, which receives both trace dictionaries.
 */
namespace QuareVel.Abr.Viewer.WindowsForms.Services
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Forms.DataVisualization.Charting;
    using QuareVel.Abr.Model;
    using QuareVel.Abr.Model.NormArea;
    using QuareVel.Abr.Service;
    using QuareVel.AbrQuick;
    using QuareVel.AudiologyTest;
    using QuareVel.PatientManagement;
    using QuareVel.AbrQuick.Viewer.WindowsForms.Viewer;

    /// <summary>
    /// Implements a service for plotting a diagrams with data served from <see cref="AbrQuickTestInformation"/>.
    /// </summary>
    public class AbrDiagramPlotService
    {
        private readonly AbrChartDataProviderService _abrChartDataProviderService;
        private readonly UiAbrTraceDataCreationService _uiAbrTraceDataCreationService;
        private readonly AbrChartConfigurationService _abrChartConfigurationService;
        private readonly Contracts.Service.IProvideAbrNormAreaService _normAreaProviderService;
        private readonly AbrNormAreaInjectionService _normAreaInjectionService;
        private readonly AbrChartImageProviderService _abrChartImageProviderService;

        /// <summary>
        /// Initializes a new instance of the <see cref="AbrDiagramPlotService"/> class.
        /// </summary>
        public AbrDiagramPlotService()
        {
            this._abrChartDataProviderService = new AbrChartDataProviderService();
            this._uiAbrTraceDataCreationService = new UiAbrTraceDataCreationService();
            this._abrChartConfigurationService = new AbrChartConfigurationService();
            // The norm area provider is the shared StandardNormAreasProviderService.Instance,
            // while the other helpers are created new for each AbrDiagramPlotService.
            this._normAreaProviderService = StandardNormAreasProviderService.Instance;
            // The injection service is given this same data provider instance, so norm area series
            // are built by the provider that also lays out the traces.
            this._normAreaInjectionService = new AbrNormAreaInjectionService(this._abrChartDataProviderService);
            this._abrChartImageProviderService = new AbrChartImageProviderService();
        }

        /// <summary>
        /// Plots the specified chart with the data provided by specified <see cref="abrQuickTestInformation"/> and <see cref="viewerSettings"/>
        /// </summary>
        /// <param name="chart">The chart.</param>
        /// <param name="testDetail">The data.</param>
        /// <param name="latestJewettMarker">The latest jewett marker.</param>
        /// <param name="viewerSettings">The viewer settings.</param>
        /// <param name="uiAbrTraces">The UI ABR traces to use when plotting the values in the specified <see cref="AbrQuickTestInformation"/>.</param>
        /// <param name="normAreaSet">The norm area set to plot, <c>null</c> if none should be plotted.</param>
        public void Plot(Chart chart, AbrQuickTestInformation testDetail, AbrQuickJewettMarker latestJewettMarker, AbrViewerSettings viewerSettings, out Dictionary<int, UiAbrTrace> uiAbrTraces, out NormAreaSet normAreaSet)
        {
            // Both out values are set to null first, so an early return for a missing test or
            // missing settings still hands the caller two defined nulls.
            uiAbrTraces = null;
            normAreaSet = null;
            if ((testDetail == null) || (viewerSettings == null))
            {
                return;
            }

            this._abrChartImageProviderService.AddResourceImages(chart);
            // Both weighted-average options use the weighted trace collection for norm area
            // injection below, and they also choose the weighted layout calls in the switch.
            var isWeightedAverageDiagramSelected = viewerSettings.AbrTraceSortOption == (int)AbrTraceSortOption.WeightedAverage
                || viewerSettings.AbrTraceSortOption == (int)AbrTraceSortOption.CustomizedWeightedAverageTraces;

            // When the settings hold no scaling factor, 300 is used for every layout call and for
            // the scaling-unit series.
            int amplitudeScalingFactor = viewerSettings.ScalingFactor ?? 300;
            uiAbrTraces = this._uiAbrTraceDataCreationService.Create(testDetail, latestJewettMarker, viewerSettings.AbrTraceLabels, viewerSettings.AbrTraceStyles);

            // Finds the longest raw trace. Entries with a null trace or null data give null, and
            // Max skips nulls, so if every entry is null the result is null and 0 is passed on.
            int? traceLength = uiAbrTraces.Select(ut => ut.Value?.AbrTraceRawData?.Length).Max();
            // Weighted-average traces are always built, even when not displayed, because
            // AddChartSeries receives them alongside the plain traces.
            var weightedAverageUiAbrTraces = this._uiAbrTraceDataCreationService.CreateWeightedAverageAbrTraceData(testDetail, uiAbrTraces?.Values, traceLength ?? 0, true);

            // This selection is used only for norm area injection; the layout switch and
            // AddChartSeries pick their own collections.
            var traces = isWeightedAverageDiagramSelected ? weightedAverageUiAbrTraces?.Values : uiAbrTraces?.Values;
            ObservableCollection<NormAreaSet> normAreaSets = null;

            if (testDetail.StimulusType != null)
            {
                // Norm area sets are looked up only when the test has a stimulus type and at least
                // one transducer, and is neither quick ABR nor ECochG. Otherwise normAreaSets
                // stays null and normAreaSet ends up null.
                if (testDetail.TransducerTypeList?.Any() == true && !testDetail.IsQuickAbr && !testDetail.IsECochG)
                {
                    normAreaSets =
                        this._normAreaProviderService.GetNormAreas(
                            testDetail.TransducerTypeList,
                            (AbrStimulusType)testDetail.StimulusType.Value);
                }
            }

            // Picks the set whose Id matches the viewer setting. If nothing matches, or no sets
            // were loaded, the out value stays null.
            normAreaSet = normAreaSets?.FirstOrDefault(na => na.Id == viewerSettings.NormAreaId);

            // Starting bounds: minY and maxY stay at 0 and 100, while the layout calls below can
            // move bottomMaxY and topMaxY through their ref arguments.
            int minY = 0, maxY = 100, bottomMaxY = -24, topMaxY = 256;

            // A sort option value that matches no case injects no trace series, so the bounds stay
            // at -24 and 256.
            switch (viewerSettings.AbrTraceSortOption)
            {
                case (int)AbrTraceSortOption.Chronologically:
                    {
                        this._abrChartDataProviderService.InjectAbrTraceSeriesOrderedChronologically(
                            testDetail,
                            uiAbrTraces,
                            amplitudeScalingFactor,
                            false,
                            maxY,
                            ref bottomMaxY,
                            ref topMaxY);
                        break;
                    }

                case (int)AbrTraceSortOption.ByStimulusLevel:
                    {
                        this._abrChartDataProviderService.InjectAbrTraceSeriesOrderedByStimulusLevel(
                            testDetail,
                            uiAbrTraces,
                            false,
                            amplitudeScalingFactor,
                            false,
                            maxY,
                            ref bottomMaxY,
                            ref topMaxY);
                        break;
                    }

                case (int)AbrTraceSortOption.Overlapped:
                    {
                        this._abrChartDataProviderService.InjectAbrTraceSeriesOverlappedAndOrderedByStimulusLevel(
                            testDetail,
                            uiAbrTraces,
                            amplitudeScalingFactor,
                            false,
                            maxY,
                            ref bottomMaxY,
                            ref topMaxY);
                        break;
                    }

                case (int)AbrTraceSortOption.WeightedAverage:
                    {
                        this._abrChartDataProviderService.InjectAbrWeightedTraceSeriesByStimulusLevel(
                            testDetail,
                            weightedAverageUiAbrTraces,
                            false,
                            amplitudeScalingFactor,
                            maxY,
                            ref bottomMaxY,
                            ref topMaxY);
                        break;
                    }

                // This is the same call as ByStimulusLevel except that the third argument is true,
                // which chooses the customized variant.
                case (int)AbrTraceSortOption.CustomizedAbrTraces:
                    {
                        this._abrChartDataProviderService.InjectAbrTraceSeriesOrderedByStimulusLevel(
                            testDetail,
                            uiAbrTraces,
                            true,
                            amplitudeScalingFactor,
                            false,
                            maxY,
                            ref bottomMaxY,
                            ref topMaxY);
                        break;
                    }

                case (int)AbrTraceSortOption.CustomizedWeightedAverageTraces:
                    {
                        this._abrChartDataProviderService.InjectAbrWeightedTraceSeriesByStimulusLevel(
                            testDetail,
                            weightedAverageUiAbrTraces,
                            true,
                            amplitudeScalingFactor,
                            maxY,
                            ref bottomMaxY,
                            ref topMaxY);
                        break;
                    }
            }

            // Adds a margin of 2 below the lowest trace. For example, an untouched -24 becomes -26
            // before it reaches ConfigureAxis.
            bottomMaxY -= 2;

            // The lambda defers the per-wave choice to the viewer settings each time the injection
            // service asks about wave 1, 3 or 5.
            this._normAreaInjectionService.InjectNormAreaSet(normAreaSet, traces, testDetail, (AbrTraceSortOption)viewerSettings.AbrTraceSortOption, abrWaveNumber => viewerSettings.IsNormAreaWaveSelected(abrWaveNumber));

            ChartArea chartArea = this._abrChartConfigurationService.InitializeChart(chart);
            this._abrChartConfigurationService.ConfigureAxis(chartArea, testDetail, bottomMaxY, topMaxY, minY, maxY);
            this._abrChartConfigurationService.AddChartSeries(chart, viewerSettings, uiAbrTraces, weightedAverageUiAbrTraces);

            // The title depends on the norm area id stored on the test itself, not on the viewer
            // setting used to choose normAreaSet above, and it needs NormAreasToShow to be
            // positive.
            if (testDetail.NormAreaId != null && testDetail.NormAreasToShow > 0)
            {
                var normAreaSet1 = StandardNormAreasProviderService.Instance.GetNormArea(testDetail.NormAreaId.Value);

                // Keeps only the text before the first " [". For example, "Adult [click]" gives
                // the title "Adult".
                var title = normAreaSet1.Name.Split(new[] { " [", "" }, StringSplitOptions.None)[0];
                chart.Titles.Add(new Title(title));
            }

            // The scaling-unit series is placed one unit below the final top bound, so it follows
            // whatever height the layout produced.
            var scalingUnitSeries = this._abrChartDataProviderService.CreateScalingSeries(topMaxY - 1d, amplitudeScalingFactor);
            if (scalingUnitSeries != null && scalingUnitSeries.Any())
            {
                foreach (var series in scalingUnitSeries)
                {
                    if (series != null)
                    {
                        chart.Series.Add(series);
                    }
                }
            }

            // Display sorting type icon, but not for quick ABR and ECochG.
            if (!testDetail.IsQuickAbr && !testDetail.IsECochG)
            {
                // The icon is anchored at X 0 and Y 0 of the chart annotation space.
                var image = new ImageAnnotation { X = 0, Y = 0 };

                switch (viewerSettings.AbrTraceSortOption)
                {
                    case (int)AbrTraceSortOption.ByStimulusLevel:
                        image.Image = "sort_by_intensity_icon_alpha_transparanet_20px_";
                        break;

                    case (int)AbrTraceSortOption.Overlapped:
                        image.Image = "sort_merge_icon_alpha_22px";
                        break;

                    case (int)AbrTraceSortOption.WeightedAverage:
                        image.Image = "sort_average_icon_alpha_22px";
                        break;

                    // Both customized options show the same user icon.
                    case (int)AbrTraceSortOption.CustomizedAbrTraces:
                        image.Image = "gender_neutral_user_filled_22";
                        break;

                    case (int)AbrTraceSortOption.CustomizedWeightedAverageTraces:
                        image.Image = "gender_neutral_user_filled_22";
                        break;

                    // Chronologically, and any other value, falls through to the time-sort icon.
                    default:
                        image.Image = "sort_by_time_icon_alpha_22px";
                        break;
                }

                chart.Annotations.Add(image);
            }
        }
    }
}
