using QuareVel.AudiologyTest;

namespace QuareVel.Assr
{
    /// <summary>
    /// The threshold that an adaptive ASSR test found for one ear at one carrier frequency.
    /// </summary>
    public class AssrThresholdPoint
    {
        /// <summary>
        /// Gets or sets the ear.
        /// </summary>
        public DeviceEarCode EarCode { get; set; }

        /// <summary>
        /// Gets or sets the carrier frequency (Hz).
        /// </summary>
        public int Frequency { get; set; }

        /// <summary>
        /// Gets or sets the threshold level (dB).
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// Gets or sets the kind of the threshold.
        /// </summary>
        public AssrThresholdTypes ThresholdTypes { get; set; }
    }
}
