namespace QuareVel.Magic.Screen
{
    /// <summary>
    /// Represents a single tested screen point (frequency over a given level intensity with a result).
    /// </summary>
    public class MagicScreenPoint
    {
        /// <summary>
        /// Gets the tested frequency.
        /// </summary>
        /// <value>
        /// The frequency.
        /// </value>
        public int Frequency { get; private set; }

        /// <summary>
        /// Gets the test level (in dB) of the audio signal.
        /// </summary>
        /// <value>
        /// The test level.
        /// </value>
        public int Level { get; private set; }

        /// <summary>
        /// Gets the result.
        /// </summary>
        /// <value>
        /// The result.
        /// </value>
        public MagicSingleTestResult Result { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MagicScreenPoint"/> class.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="level">Level of test in dB.</param>
        /// <param name="result">The result.</param>
        public MagicScreenPoint(int frequency, int level, MagicSingleTestResult result)
        {
            // The values are set only here, so a point never changes after construction.
            Frequency = frequency;
            Level = level;
            Result = result;
        }
    }
}
