namespace QuareVel.Vemp
{
    /// <summary>
    /// Validity flag of a VEMP peak marker on one trace, as stored in the peak valid flag lists.
    /// </summary>
    public enum VempMarkerFlags
    {
        /// <summary>
        /// The marker is not set (the value 0 that new flag lists start with).
        /// </summary>
        Invalid = 0
    }
}
