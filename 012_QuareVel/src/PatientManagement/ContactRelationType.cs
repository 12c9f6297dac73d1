namespace QuareVel.PatientManagement
{
    /// <summary>
    /// The relation of a contact associated with the patient.
    ///</summary>
    public enum ContactRelationType : short
    {
        /// <summary>
        /// Not specified.
        /// </summary>
        Unknown = 0x0,
        /// <summary>
        /// Associated with itself.
        /// </summary>
        Patient = 1,
        /// <summary>
        /// Preferred contact person.
        /// </summary>
        PreferredContact = 2,
        /// <summary>
        /// Birth mother.
        /// </summary>
        BirthMother = 3,
        /// <summary>
        /// Father.
        /// </summary>
        Father = 4,
        /// <summary>
        /// Parental responsibility.
        /// </summary>
        LegalGuardian = 5,
            
        /// <summary>
        /// Pediatrician.
        /// </summary>
        Pediatrician=7,
        /// <summary>
        /// Audiologist.
        /// </summary>
        Audiologist = 8
    }

}
