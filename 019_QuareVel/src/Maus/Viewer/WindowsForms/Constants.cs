/*
 * Shared values for the viewer: integer boundaries named for three subtests and an end, a count of
 * six results, and a five-colour scale from red to green.
 */
namespace QuareVel.Maus.Viewer.WindowsForms
{
    class Constants
    {
        public const int SubtestAStart = 0;
        public const int SubtestBStart = 19;
        public const int SubtestCStart = 43;
        public const int MausEnd = 65;
        public const int MausTotalResults = 6;
        /// <summary>
        /// Index 0 is red and index 4 is green; the report's legend labels label_age0 to label_age4
        /// read this array by index, so reordering it reorders the legend.
        /// </summary>
        public static System.Drawing.Color[] ResultColors = new System.Drawing.Color[] { System.Drawing.Color.Red, System.Drawing.Color.Orange, System.Drawing.Color.Yellow, System.Drawing.Color.LightGreen, System.Drawing.Color.Green };
    }
}
