namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Whether the patient stayed in a neonatal intensive care unit.
    ///</summary>
    public enum NicuStatus : short
    {
        /// <summary>
        /// No is 0, so an unset value reads as No rather than unknown.
        /// </summary>
        No = 0,
        Yes = 1
    }
}
