namespace QuareVel.Mire.Viewer.WindowsForms
{
    /// <summary>
    /// One row of the result grid of a MIRE test: the values measured at a frequency.
    /// </summary>
    public class MireResultRow
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MireResultRow"/> class.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="micValueInner">The value of the inner microphone.</param>
        /// <param name="micValueOuter">The value of the outer microphone.</param>
        /// <param name="residual">The residual; null: not shown.</param>
        /// <param name="snr">The signal-to-noise ratio; null: not shown.</param>
        public MireResultRow(int frequency, double micValueInner, double micValueOuter, double? residual, double? snr)
        {
            Frequency = frequency;
            MicValueInner = micValueInner;
            MicValueOuter = micValueOuter;
            Residual = residual;
            SNR = snr;
        }

        #endregion Constructors and Destructors

        #region Properties

        public int Frequency { get; }

        public double MicValueInner { get; }

        public double MicValueOuter { get; }

        public double? Residual { get; }

        public double? SNR { get; }

        #endregion Properties
    }
}
