/*
 * Adds a settable float array and a nullable float to UiVempTrace.
 */
namespace QuareVel.Vemp.Viewer.WindowsForms.Viewer
{
    public class WeightedUiVempTrace : UiVempTrace
    {
        public float[] WeightedData { get; set; }
        /// <summary>
        /// Stays null until it is assigned, so callers can tell a missing value apart from zero.
        /// </summary>
        public float? AverageWeightSum { get; set;}
    }
}
