namespace QuareVel.MedicalRecordNumber
{
    /// <summary>
    /// The various types and formats of medical record number encountered throughout the world
    /// </summary>
    public enum MedicalRecordTypes
    {
        /// <summary>
        /// None is 0, meaning no record number format is chosen.
        /// </summary>
        None,
        MedicalResearchCouncilUnitedKingdom,
        CprDk,
        Germany,
        Turkey
    }
}
