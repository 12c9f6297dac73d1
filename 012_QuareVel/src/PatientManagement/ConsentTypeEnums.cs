namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Consent to a screening.
    ///</summary>
    public enum ScreeningConsentType : short
    {
        Unknown = 0,
        /// <summary>
        /// Unlike RiskIndicatorValueType, here Yes is 1 and No is 2.
        /// </summary>
        Yes = 1,
        No = 2
    }

    /// <summary>
    /// Consent to the tracking of a patient.
    ///</summary>
    public enum TrackingConsentType : short
    {
        Unknown = 0,
        /// <summary>
        /// The codes count down: FullTracking 0x5401 is lowest and NoTracking 0x5403 is highest.
        /// </summary>
        NoTracking = 0x5403,
        SimpleTracking = 0x5402,
        FullTracking = 0x5401
    }
}
