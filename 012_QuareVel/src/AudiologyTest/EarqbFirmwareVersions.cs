namespace QuareVel.AudiologyTest
{
    /// <summary>
    /// Firmware versions of the instrument at which the meaning of stored test values changed.
    /// </summary>
    public enum EarqbFirmwareVersions
    {
        /// <summary>
        /// The firmware that changed how settings are stored (the one MAGIC screening settings are
        /// read above); a leak check status set by a newer firmware means a leak.
        /// </summary>
        IntermediateFirmware = 4744
    }
}
