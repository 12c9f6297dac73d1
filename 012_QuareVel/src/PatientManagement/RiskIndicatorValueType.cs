namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Value of a risk indicator of a patient.
    ///</summary>
    public enum RiskIndicatorValueType : short
    {
        /// <summary>
        /// Unknown is 0, so an unset value means unknown, not No.
        /// </summary>
        Unknown = 0,
        No = 1,
        Yes = 2
    }
}
