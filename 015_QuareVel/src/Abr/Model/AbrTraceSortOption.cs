/*
 * Trace ordering options; the two customized options start at 100, so the last one is 101.
 */
namespace QuareVel.Abr.Model
{
    public enum AbrTraceSortOption
    {
        Chronologically,
        ByStimulusLevel,
        Overlapped,
        WeightedAverage,
        CustomizedAbrTraces = 100,
        CustomizedWeightedAverageTraces
    }
}
