#region Using directives

using System.Windows.Forms.DataVisualization.Charting;

#endregion

namespace QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.Microsoft
{
    /// <summary>
    /// Settings of Microsoft charts.
    /// </summary>
    public static class MsChartHelper
    {
        /// <summary>
        /// Hides every legend of <paramref name="chart"/>.
        /// </summary>
        /// <param name="chart">The chart.</param>
        public static void DisableAllLegends(Chart chart)
        {
            if (chart == null)
            {
                return;
            }

            foreach (var legend in chart.Legends)
            {
                legend.Enabled = false;
            }
        }
    }
}
