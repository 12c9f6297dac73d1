/*
 * Vemp trace sort options: the first four take the implicit values 0 to 3, and the customized
 * options take 100 and 101.
 */
namespace QuareVel.Vemp.Model
{
    public enum VempTraceSortOption
    {
        Chronologically,

        ByStimulusLevel,

        Overlapped,

        WeightedAverage,

        CustomizedVempTraces = 100,

        CustomizedWeightedAverageTraces = 101
    }
}
