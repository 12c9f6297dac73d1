namespace QuareVel.DataExchange.Description
{
    /// <summary>
    /// For setting the target data exchange system
    /// </summary>
    public enum DataExchangeSystem
    {
        /// <summary>
        /// Empty is 0, the value of a target system that was never set.
        /// </summary>
        Empty,
        Type1077Instrument,
        GdtFlatFile,
        Excel,
        HiTrack,
        Oz,
        EScreenerPlus,
        NhsHamburg,
        AudioSc
    }
}
