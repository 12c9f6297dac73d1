using QuareVel.Vemp.Viewer.WindowsForms.Viewer;
using System;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using VempDetailsViewer = QuareVel.Vemp.Viewer.WindowsForms.Viewer.VempDetailsViewer;
using DataPoint = System.Windows.Forms.DataVisualization.Charting.DataPoint;

namespace QuareVel.Vemp.Viewer.WindowsForms.Services
{

    /// <summary>
    /// Hands out one shared set of 320x80 line-style preview bitmaps, one per style in the chart
    /// marker map, built on first use.
    /// </summary>
    public class ChartLineStyleProviderService
    {
        #region Public Methods

        /// <summary>
        /// Gets the StyleBitmapMap.
        /// </summary>
        /// <returns>The VempDetailsViewer.StyleBitmapMap object.</returns>
        public VempDetailsViewer.StyleBitmapMap Get()
        {
            // The map is created once per process by the Lazy, so every caller receives the same
            // bitmap instances.
            return StyleBitmapMapper.Value;
        }

        #endregion Public Methods

        // creates the line style map
        // but does not use a control as a container but a newly created bitmap
        // therefore, we do not have to care for the container sizes and stay with
        // the desired dimensions of the menu items
        private static VempDetailsViewer.StyleBitmapMap CreateStyleMapper()
        {
            var result = new VempDetailsViewer.StyleBitmapMap();
            var chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            var series = new System.Windows.Forms.DataVisualization.Charting.Series
            {
                ChartType = SeriesChartType.Line,
                Color = Color.Black,
                BorderWidth = 6
            };

            series.Points.AddXY(0.0, 0.0);

            // Only the middle point carries a marker, so each preview shows a line with one marker
            // in its centre.
            var mainDataPoint = new DataPoint(2.0, 0.0) { MarkerSize = 40 };
            series.Points.Add(mainDataPoint);
            series.Points.AddXY(4.0, 0.0);

            var chartArea = chart.ChartAreas.Add("test");
            chartArea.Visible = true;

            var yAxis = chartArea.AxisY;
            yAxis.Minimum = -10.0;
            yAxis.Maximum = 10.0;
            // Axes are disabled so the bitmap holds only the line and marker, with no scale or
            // labels.
            yAxis.Enabled = AxisEnabled.False;

            var xAxis = chartArea.AxisX;
            xAxis.Minimum = -0.2; // the 0.2 offset is needed for making the line visible
            xAxis.Maximum = 4.2;
            xAxis.Enabled = AxisEnabled.False;

            chart.Series.Add(series);
            var renderArea = new Rectangle(0, 0, 320, 80);

            // The same chart is redrawn once per style, with only the middle marker changed
            // between draws.
            foreach (var kv in VempChartDataProviderService.MarkerMap.Value)
            {
                var style = kv.Key;
                var marker = kv.Value;

                mainDataPoint.MarkerStyle = marker;

                var b = new Bitmap(320, 80);
                chart.Width = 320;
                chart.Height = 80;
                chart.DrawToBitmap(b, renderArea);
                // Clears the background colour so the preview blends with the menu item it is
                // drawn on.
                b.MakeTransparent();

                result[style] = b;

            }

            return result;
        }

        #region Private Fields

        private static readonly Lazy<VempDetailsViewer.StyleBitmapMap> StyleBitmapMapper = 
            new Lazy<VempDetailsViewer.StyleBitmapMap>(() => { return CreateStyleMapper(); });

        #endregion Private Fields
    }
}
