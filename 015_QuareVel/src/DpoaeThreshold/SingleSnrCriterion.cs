namespace QuareVel.DpoaeThreshold
{
    /// <summary>
    /// The signal-to-noise ratio that one frequency of a DPOAE test must reach to pass; any other
    /// stored value means 12 dB.
    /// </summary>
    public enum SingleSnrCriterion
    {
        S12Db = 0,
        S9Db = 1,
        S6Db = 2
    }
}
