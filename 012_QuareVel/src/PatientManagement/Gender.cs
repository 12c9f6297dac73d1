namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Gender of a patient
    ///</summary>
    public enum Gender:short
    {
        /// <summary>
        /// Gender is not defined.
        /// </summary>
        Empty=0x0,
        /// <summary>
        /// Male
        /// </summary>
        Male=0x2,
        /// <summary>
        /// Female
        /// </summary>
        Female=0x4,
        /// <summary>
        /// Indeterminate gender.
        /// </summary>
        Indeterminate = 0x8
    }
}
