/*
 * Renders one preview bitmap per trace style and caches the resulting map for the whole process.
 * CreateStyleMapper draws a short black horizontal line with a large marker at its middle in an
 * off-screen chart. It changes only that marker's style for each entry of
 * AbrChartDataProviderService.MarkerMap, and Get returns the map built on first use.
 */
namespace QuareVel.Abr.Viewer.WindowsForms.Services
{
    using QuareVel.Abr.Viewer.WindowsForms.Viewer.AbrDetailsViewer;
    using System;
    using System.Drawing;
    using System.Windows.Forms.DataVisualization.Charting;

    /// <summary>
    /// Creates the StyleMapper.
    /// </summary>
    public class ChartLineStyleProviderService
    {
        /// <summary>
        /// Lazy builds the map once, on the first call to Get, and by default lets only one thread
        /// run the build.
        /// </summary>
        private static readonly Lazy<StyleBitmapMap> StyleBitmapMapper = new Lazy<StyleBitmapMap>(
            () => CreateStyleMapper());

        public StyleBitmapMap Get()
        {
            return StyleBitmapMapper.Value;
        }

        private static StyleBitmapMap CreateStyleMapper()
        {
            StyleBitmapMap styleMap = new StyleBitmapMap();

            // create a chart to render the style
            Chart chart = new Chart();

            // create series
            Series chartLineStyleSeries = new Series
            {
                ChartType = SeriesChartType.Line,
                Color = Color.Black,
                BorderWidth = 6
            };

            // add points
            chartLineStyleSeries.Points.AddXY(0, 0);
            // The middle point carries the marker; the line's end points at x 0 and x 4 have none
            // set here.
            DataPoint dpCenter = new DataPoint(2, 0)
            {
                MarkerSize = 40
            };

            chartLineStyleSeries.Points.Add(dpCenter);
            chartLineStyleSeries.Points.AddXY(4, 0);

            ChartArea chartArea = chart.ChartAreas.Add("test");
            chartArea.Visible = true;
            Axis axy = chartArea.AxisY;
            axy.Minimum = -10;
            axy.Maximum = 10;
            axy.Enabled = AxisEnabled.False;
            Axis axx = chartArea.AxisX;
            // The x range extends 0.2 past both end points, and y runs from -10 to 10, so the line
            // at y 0 sits in the middle of the image.
            axx.Minimum = -0.2;
            axx.Maximum = 4.2;
            axx.Enabled = AxisEnabled.False;

            // add series to chart
            chart.Series.Add(chartLineStyleSeries);

            Rectangle renderRectangle = new Rectangle(0, 0, 320, 80);

            foreach (var pair in AbrChartDataProviderService.MarkerMap.Value)
            {
                int traceStyle = pair.Key;
                MarkerStyle markerStyle = pair.Value;

                // The same chart and point are reused for every style, so each bitmap differs only
                // in this marker.
                dpCenter.MarkerStyle = markerStyle;
                Bitmap bitmap = new Bitmap(320, 80);
                chart.Width = 320;
                chart.Height = 80;
                chart.DrawToBitmap(bitmap, renderRectangle);
                bitmap.MakeTransparent();
                styleMap[traceStyle] = bitmap;
            }

            return styleMap;
        }
    }
}
