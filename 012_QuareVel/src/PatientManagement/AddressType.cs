namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Primary and additional addresses.
    /// </summary>
    public enum AddressType : short
    {
        /// <summary>
        /// Primary address for a patient or contact person.
        /// </summary>
        Primary=1,
        /// <summary>
        /// Additional addresses for patients or contact persons.
        /// </summary>
        Additional=2
    }
}
