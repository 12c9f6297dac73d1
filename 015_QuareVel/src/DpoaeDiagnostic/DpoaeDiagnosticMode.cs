namespace QuareVel.DpoaeDiagnostic
{
    /// <summary>
    /// The measurement modes of a DPOAE test, as stored in
    /// <see cref="DpoaeThreshold.DpoaeThresholdTestInformation.DpDiagnosticMode"/>; compared with
    /// the stored value directly.
    /// </summary>
    public static class DpoaeDiagnosticMode
    {
        /// <summary>
        /// Several levels at several frequencies: DP-gram and I/O functions.
        /// </summary>
        public const int Diagnostic = 1;

        /// <summary>
        /// One level at one frequency.
        /// </summary>
        public const int OneLevelOneFrequency = 2;

        /// <summary>
        /// A sweep over the frequency range (fine structure); no result grid.
        /// </summary>
        public const int FrequencySweep = 3;

        /// <summary>
        /// Screening: pass/refer per frequency, drawn as a bar chart.
        /// </summary>
        public const int Screening = 4;
    }
}
