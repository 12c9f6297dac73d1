namespace QuareVel.Match
{
    /// <summary>
    /// Noise mode of a MATCH test; any mode other than Clear presents the speech in noise.
    /// </summary>
    public enum SpeechMode
    {
        /// <summary>
        /// Speech without noise.
        /// </summary>
        Clear = 0
    }
}
