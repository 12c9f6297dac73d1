namespace QuareVel.Vemp.Viewer.WindowsForms.Services
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms.DataVisualization.Charting;

    using QuareVel.Logging;
    using QuareVel.Properties;

    using QuareVel.Vemp.Model;

    using QuareVel.Vemp.Viewer.WindowsForms.Viewer;

    /// <summary>
    /// Provides configurations for VempChart.
    /// </summary>
    public class VempChartConfigurationService
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        /// <summary>
        /// The name of the VEMP chart area.
        /// </summary>
        private readonly string _vempChartAreaName = "ChartArea";

        /// <summary>
        /// The peak numbers for the graphs.
        /// </summary>
        private readonly List<System.Tuple<int, int>> _peakNumbers = new List<System.Tuple<int, int>> { 
                                                                                                              new System.Tuple<int, int>(0, 1), 
                                                                                                              new System.Tuple<int, int>(1, 3), 
                                                                                                              new System.Tuple<int, int>(2, 5)
                                                                                                            };

        /// <summary>
        /// Initializes the chart.
        /// </summary>
        /// <param name="chart">
        /// The chart.
        /// </param>
        /// <param name="areShown">
        /// Set of booleans which define whether the right and the left chart should be visible.
        /// </param>
        /// <returns>
        /// The left <see cref="ChartArea"/>.
        /// </returns>
        public ChartArea InitializeChart(Chart chart, bool[] areShown)
        {
            // Annotations, series and areas are all cleared first, so no trace, label or band from
            // an earlier layout stays on the rebuilt chart.
            chart.Annotations.Clear();
            chart.Series.Clear();
            chart.ChartAreas.Clear();
            // Only shown areas count, so with one of the two hidden the shown one is laid out at
            // full width; both ids are still added so that area names stay fixed as "ChartArea0"
            // and "ChartArea1".
            int chartsShown = areShown.Count(d => d);
            chart.ChartAreas.Add(CreateStandardChartArea("ChartArea0", chartsShown, 0, areShown[0]));
            chart.ChartAreas.Add(CreateStandardChartArea("ChartArea1", chartsShown, 1, areShown[1]));
            return chart.ChartAreas[0];
        }

        /// <summary>
        /// Initializes the chart.
        /// </summary>
        /// <param name="chart">
        /// The chart.
        /// </param>
        /// <returns>
        /// The <see cref="ChartArea"/> for the graph.
        /// </returns>
        public ChartArea InitializeChart(Chart chart)
        {
            chart.Annotations.Clear();
            chart.Series.Clear();
            chart.ChartAreas.Clear();
            chart.ChartAreas.Add(CreateStandardChartArea("ChartArea0", 1, 0));
            return chart.ChartAreas[0];
        }

        /// <summary>
        /// Configurates the axis of the VEMP graph.
        /// </summary>
        /// <param name="chartArea">
        /// The chart area.
        /// </param>
        /// <param name="axisXMin">
        /// The minimum of the x axis.
        /// </param>
        /// <param name="axisXMax">
        /// The maximum of the x axis.
        /// </param>
        /// <param name="axisYMin">
        /// The minimum of the y axis.
        /// </param>
        /// <param name="axisYMax">
        /// The maximum of the y axis.
        /// </param>
        public void ConfigureAxis(ChartArea chartArea, int axisXMin, int axisXMax, int axisYMin, int axisYMax)
        {
            // A null area is ignored, so the first InitializeChart overload's return value can be
            // passed in directly.
            if (chartArea == null)
            {
                return;
            }

            // x Axis
            var xAxis = chartArea.AxisX;
            xAxis.Minimum = axisXMin;
            xAxis.Maximum = axisXMax;
            xAxis.MajorGrid.Enabled = true;
            xAxis.MajorGrid.LineColor = Color.LightGray;
            // An empty label from 0 to 2 is added before the numbered labels; LabelMarkStyle.None
            // keeps it from drawing a mark.
            xAxis.CustomLabels.Add(new CustomLabel(0, 2, string.Empty, 0, LabelMarkStyle.None));
            xAxis.Title = PriroVel.VempViewer_AxisXTitle;

            var xValues = new List<int> { -10, 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };
            foreach (var xValue in xValues)
            {
                // Custom labels sit at four times the shown number, so the label "10" sits at x =
                // 40 and "-10" at x = -40, which fits a min and max given in those same units.
                xAxis.CustomLabels.Add(CreateLabelForXAxis(xValue * 4d, System.Convert.ToString(xValue)));
            }

            xAxis.LabelStyle.Angle = 0;
            xAxis.LabelStyle.Font = new Font(new FontFamily("Microsoft Sans Serif"), 9);

            // y Axis
            var yAxis = chartArea.AxisY;
            yAxis.Minimum = axisYMin;
            yAxis.Maximum = axisYMax;
            yAxis.Title = PriroVel.VempViewer_DbNhl;
            yAxis.TextOrientation = TextOrientation.Rotated270;
            yAxis.IsReversed = false;
            yAxis.MajorGrid.Enabled = true;
            yAxis.MajorTickMark.Enabled = true;
            yAxis.MajorGrid.LineColor = Color.LightGray;
            yAxis.CustomLabels.Add(new CustomLabel(0, 2, string.Empty, 0, LabelMarkStyle.None, GridTickTypes.Gridline));
            yAxis.LabelStyle.Font = new Font(new FontFamily("Microsoft Sans Serif"), 9);
        }

        /// <summary>
        /// Adds series to the VEMP chart.
        /// </summary>
        /// <param name="chart">
        /// The chart.
        /// </param>
        /// <param name="areaId">
        /// The id of the chart area.
        /// </param>
        /// <param name="vempViewerSettings">
        /// The vemp viewer settings.
        /// </param>
        /// <param name="vempTraces">
        /// The vemp traces.
        /// </param>
        /// <param name="weightedTraces">
        /// The weighted traces.
        /// </param>
        /// <param name="viewModel">
        /// The view model.
        /// </param>
        public void AddChartSeries(
            Chart chart,
            int areaId, 
            VempViewerSettings vempViewerSettings, 
            Dictionary<int, UiVempTrace> vempTraces, 
            Dictionary<int, UiVempTrace> weightedTraces,
            VempViewModel viewModel = null)
        {
            // The area is looked up by name, so areaId has to be 0 or 1 to match an area created
            // by InitializeChart; any other id finds nothing and nothing is added.
            var chartArea = chart?.ChartAreas?.FindByName(this._vempChartAreaName + areaId);
            if (chartArea == null)
            {
                return;
            }

            try
            {
                // Remove all custom labels on the Y-Axes
                for (int index = chartArea.AxisY.CustomLabels.Count - 1; index >= 0; index--)
                {
                    chartArea.AxisY.CustomLabels.RemoveAt(index);
                }

                Dictionary<int, UiVempTrace> traces = null;
                // Sort options 3 and 101 show the weighted traces; every other option shows the
                // recorded ones.
                if (vempViewerSettings.VempTraceSortOption == (int)VempTraceSortOption.WeightedAverage
                    || vempViewerSettings.VempTraceSortOption == (int)VempTraceSortOption.CustomizedWeightedAverageTraces)
                {
                    traces = weightedTraces;
                }
                else
                {
                    traces = vempTraces;
                }

                if (viewModel != null)
                {
                    var scalingDataSeries = viewModel.ScalingDataSeries;
                    // ScalingDataSeries is indexed by areaId, so it needs an entry for each area
                    // id that is passed in.
                    if (scalingDataSeries != null && scalingDataSeries[areaId].Any())
                    {
                        foreach (var d in scalingDataSeries[areaId])
                        {
                            // Each series is moved into this area before it is added, so the chart
                            // draws it in the matching plot.
                            d.ChartArea = chartArea.Name;
                            chart?.Series?.Add(d);
                        }
                    }
                }
                
                if (traces != null)
                {
                    foreach (var trace in traces.Values)
                    {
                        if (trace.VempTraceSeries != null)
                        {
                            trace.VempTraceSeries.ChartArea = chartArea.Name;
                            chart.Series?.Add(trace.VempTraceSeries);
                            if (trace.LabelAnnotation != null)
                            {
                                chart.Annotations.Add(trace.LabelAnnotation);
                                // The annotation is added even when its trace is hidden, and its
                                // visibility follows the trace.
                                trace.LabelAnnotation.Visible = trace.IsVisible;
                            }
                        }

                        if (trace.CustomLabel != null)
                        {
                            // The label is added and then removed again for a hidden trace, so in
                            // the end only visible traces keep a y-axis label.
                            chartArea.AxisY.CustomLabels.Add(trace.CustomLabel);
                            if (!trace.IsVisible)
                            {
                                chartArea.AxisY.CustomLabels.Remove(trace.CustomLabel);
                            }
                        }
                    }
                }
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Failure while adding VEMP chart series.");
            }
            finally
            {
                // The chart is refreshed even after a logged failure, so whatever was added before
                // the exception still gets drawn.
                chart.Refresh();
            }
        }

        /// <summary>
        /// Adds the norm areas to the VEMP chart.
        /// </summary>
        /// <param name="chart">
        /// The chart.
        /// </param>
        /// <param name="areaId">
        /// The area id.
        /// </param>
        /// <param name="vempViewerSettings">
        /// The VEMP viewer settings.
        /// </param>
        public void AddNormAreas(Chart chart, int areaId, VempViewerSettings vempViewerSettings)
        {
            // The bands span the current y-axis limits, so ConfigureAxis has to run first or the
            // bands will not cover the set range; here areaId indexes the collection by position,
            // not by name.
            var yRange = new[] { chart.ChartAreas[areaId].AxisY.Minimum, chart.ChartAreas[areaId].AxisY.Maximum };

            if (vempViewerSettings.IsNormAreaP1)
            {
                // The area id is appended to the series name so that the bands for area 0 and area
                // 1 get distinct names on the same chart.
                Series normP1Series = VempNormAreaDataProviderService.GetNormAreaSeries(vempViewerSettings.NormAreaP1Range, yRange, PriroVel.VempViewerP1Norm + areaId);
                if (normP1Series != null)
                {
                    // The band series is placed in the named area that matches the id, the same
                    // area AddChartSeries uses.
                    normP1Series.ChartArea = this._vempChartAreaName + areaId;
                    chart.Series.Add(normP1Series);
                }
            }

            if (vempViewerSettings.IsNormAreaN1)
            {
                Series normN1Series = VempNormAreaDataProviderService.GetNormAreaSeries(
                    vempViewerSettings.NormAreaN1Range, 
                    yRange, 
                    PriroVel.VempViewerN1Norm + areaId);
                if (normN1Series != null)
                {
                    normN1Series.ChartArea = this._vempChartAreaName + areaId;
                    chart.Series.Add(normN1Series);
                }
            }
        }

        /// <summary>
        /// Creates an <see cref="ChartArea"/> for a normal present VEMP graph.
        /// </summary>
        /// <param name="name">
        /// The name of the chart area.
        /// </param>
        /// <param name="numOfAreas">
        /// The number of chart areas.
        /// </param>
        /// <param name="chartId">
        /// The id of the chart.
        /// </param>
        /// <param name="isShown">
        /// Value indicating whether the area should be displayed.
        /// </param>
        /// <returns>
        /// The created <see cref="ChartArea" />.
        /// </returns>
        public static ChartArea CreateStandardChartArea(string name, int numOfAreas, int chartId, bool isShown = true)
        {
            // Zoom and user selection are turned off on both axes, so the chosen axis ranges and
            // custom labels stay as set.
            var chartArea = new ChartArea()
            {
                Name = name,
                Position = { Auto = false },
                AxisY = { ScaleView = { Zoomable = false } },
                AxisX = { ScaleView = { Zoomable = false } },
                CursorX = { IsUserSelectionEnabled = false, LineColor = Color.LightGray },
                CursorY = { IsUserSelectionEnabled = false, LineColor = Color.LightGray }
            };

            if (isShown)
            {
                // With two shown areas, area 0 starts at 0% and area 1 at 50%, each 50% wide; a
                // single shown area takes the full 100% width whatever its id.
                chartArea.Position.X = numOfAreas == 1 ? 0 : chartId * 50;
                chartArea.Position.Width = numOfAreas == 1 ? 100 : 50;
            }
            else
            {
                // A hidden area gets zero width, with area 0 at the left edge and area 1 at the
                // right edge, so it takes no space from the shown area.
                chartArea.Position.X = chartId * 100;
                chartArea.Position.Width = 0;
            }
            
            // Every area fills the band from 5% to 95% of the chart height, whether it is shown or
            // hidden.
            chartArea.Position.Y = 5;
            chartArea.Position.Height = 90;

            return chartArea;
        }

        /// <summary>
        /// Creates a <see cref="CustomLabel"/> for the x axis.
        /// </summary>
        /// <param name="value">
        /// The value of the label.
        /// </param>
        /// <param name="labelText">
        /// The label text.
        /// </param>
        /// <returns>
        /// The created <see cref="CustomLabel"/>.
        /// </returns>
        private static CustomLabel CreateLabelForXAxis(double value, string labelText = null)
        {
            var text = labelText ?? string.Empty;
            // Each label spans 12 units on either side of its value, so a label at 40 covers 28 to
            // 52; labels set 40 apart therefore never overlap.
            return new CustomLabel(value - 12, value + 12, text, 0, LabelMarkStyle.LineSideMark, GridTickTypes.All);
        }
    }
}
