namespace QuareVel.AudiologyTest
{
    /// <summary>
    /// Stimulus type used for a test
    /// </summary>
    public enum MagicStimulusType
    {
        ///Frequency modulated stimulus
        Fm = 17997,
            
        ///Sin stimulus
        Sin = 21321
    }
}
