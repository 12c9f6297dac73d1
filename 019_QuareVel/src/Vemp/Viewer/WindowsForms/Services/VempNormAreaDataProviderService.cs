/*
 * Builds a hatched, pale turquoise Range series that is hidden from the legend and spans the given
 * Y values at two x points; it returns null when no x values are given.
 */
namespace QuareVel.Vemp.Viewer.WindowsForms.Services {

using Model;
using Properties;
using System.Drawing;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;

public class VempNormAreaDataProviderService {

#region Public Methods

public static Series GetNormAreaSeries(double[] xValues, double[] yValues, string name) {
    if (xValues==null || !xValues.Any()) {
        return null;
    }

    var series = new Series {
        Name = name,
        ChartType = SeriesChartType.Range,
        Color = Color.PaleTurquoise,
        BackHatchStyle = ChartHatchStyle.Percent50,
        BorderWidth = 0,
        IsVisibleInLegend = false,
        Points = {
            new DataPoint(xValues[0] * 4, yValues),
            new DataPoint(xValues[1] * 4, yValues)
        }
    };

    return series;
}

#endregion

}
} 
