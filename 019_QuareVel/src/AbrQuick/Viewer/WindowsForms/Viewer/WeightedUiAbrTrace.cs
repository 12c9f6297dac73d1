/*
 * Adds weighted sample values and an optional average weight sum to UiAbrTrace.
 */
namespace QuareVel.AbrQuick.Viewer.WindowsForms.Viewer
{
    public class WeightedUiAbrTrace : UiAbrTrace
    {
        public float[] WeightedData { get; set; }
        public float? AverageWeightSum { get; set; }
    }
}
