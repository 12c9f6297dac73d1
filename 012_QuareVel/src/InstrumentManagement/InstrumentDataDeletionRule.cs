namespace QuareVel.InstrumentManagement
{
    /// <summary>
    /// Deletion policy for downloaded instrument result data
    /// </summary>
    public enum InstrumentDataDeletionRule
    {
        /// <summary>
        /// Manual deletion only.
        /// </summary>
        Manual=0,
        /// <summary>
        /// Delete instrument data automatically after successfull download.
        /// </summary>
        AfterSuccessfullDownload=1
    }
}
