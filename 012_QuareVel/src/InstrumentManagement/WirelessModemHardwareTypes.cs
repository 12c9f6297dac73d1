namespace QuareVel.InstrumentManagement
{
    /// <summary>
    /// Hardware types of a wireless modem
    /// </summary>
    public enum WirelessModemHardwareTypes : uint
    {
        /// <summary>
        /// No member is 0, so a default value of this type has no name. Values are also not sorted.
        /// </summary>
        Tc65I = 65,
        Tc65Ix = 66,
        Egs5 = 5,
        Egs5X = 6,
        Ehs5 = 15,
        Ehs6 = 16,
        Ehs8 = 18
    }
}
