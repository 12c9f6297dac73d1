namespace QuareVel.AudiologyTest
{
    /// <summary>
    /// Ear or loudspeaker code as used by the instrument
    /// </summary>
    public enum DeviceEarCode
    {
        /// <summary>
        /// The both-sides codes are the OR of the single-side codes: 0x7 | 0x70 = 0x77 and 0x5 |
        /// 0x50 = 0x55.
        /// </summary>
        LeftEar = 0x7,
        RightEar = 0x70,
        BothEars = 0x77,
        LeftLoudspeaker = 0x5,
        RightLoudspeaker = 0x50,
        BothLoudspeakers = 0x55,
        BothEarsObsolete = 0x7077
    }
}
