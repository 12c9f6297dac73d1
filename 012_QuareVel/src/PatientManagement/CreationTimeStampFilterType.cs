namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Filter on the data creation time stamp or state for a search in the database.
    /// </summary>
    public enum CreationTimeStampFilterType
    {
        /// <summary>
        /// No explicit values are set: ThisWeek is 0 and Completed is 6, so reordering the members
        /// changes their numbers.
        /// </summary>
        ThisWeek,
        Last4Weeks,
        Last3Months,
        Older,
        InProgress,
        NotScreened,
        Completed
    }
}
