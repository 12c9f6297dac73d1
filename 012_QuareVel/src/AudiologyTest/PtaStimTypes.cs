namespace QuareVel.AudiologyTest
{
    /// <summary>
    /// Type of test stimulus used to obtain pure tone audiometry method tones
    /// </summary>
    public enum PtaStimTypes
    {
        /// <summary>
        /// Continuous tone
        /// </summary>
        Sin = 3,
        
        ///<summary>
        /// Frequency modulated tone
        /// </summary>
        Fm,
        
        /// <summary>
        /// Pulsed tone
        /// </summary>
        PulsedSin = 7,
        
        ///<summary>
        /// Narrow band noise
        /// </summary>
        /// <value>The NBN.</value>
        Nbn = 6
    }
}
