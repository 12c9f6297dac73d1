namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Consent status for a patient defined by the legal guardian.
    ///</summary>
    public enum ConsentStatus:short
    {
        /// <summary>
        /// Consent status is not yet determined
        /// </summary>
        None=0x0,
        /// <summary>
        /// A screening consent is given
        /// </summary>
        Screening=0x2,
        /// <summary>
        /// A full consent is given
        /// </summary>
        Full=0x4
    }
}
