namespace QuareVel.Match
{
    /// <summary>
    /// How a Match test sets its presentation level; stored in <see cref="MatchTestInformation.TestMode"/>.
    /// A fixed mode test has the value 0 (see <see cref="MatchTestInformation.IsFixedModeTest"/>).
    /// </summary>
    public enum MatchTestMode
    {
        Fixed = 0,
        Adaptive = 1
    }
}
