namespace QuareVel.AudiologyTest
{
    /// <summary>
    /// Result of a DPOAE threshold at a single frequency
    /// </summary>
    public enum DpoaeThresholdResult : short
    {
        NotHeard = 1,
        NotExtrapolatedResult = 2,
        ExtrapolatedResult = 3,
        /// <summary>
        /// These codes are short.MinValue plus 3, 2 and 1; for example, -32768 + 3 = -32765.
        /// </summary>
        ExtrapolatedWithSkippedLevels = -32765,
        NotExtrapolatedWithSkippedLevels = -32766,
        NotHeardGrey = -32767
    }
}
