namespace QuareVel.AudiologyTest
{
    /// <summary>
    /// Kind of a threshold found in an ASSR test
    /// </summary>
    public enum AssrThresholdTypes
    {
        /// <summary>
        /// The three values are distinct bits above 0xa00. No member has 0xa03.
        /// </summary>
        Worsethan = 0xa01,
        Simple = 0xa02,
        BetterEqual = 0xa04
    }
}
