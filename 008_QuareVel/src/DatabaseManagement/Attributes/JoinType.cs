namespace QuareVel.DatabaseManagement.Attributes
{
    /// <summary>
    /// Describe how the join is handled.
    /// </summary>
    public enum JoinType
    {
        /// <summary>
        /// ReferenceToOtherEntity is 0 and therefore the default join type.
        /// </summary>
        ReferenceToOtherEntity,
        BackReferenceFromOtherEntity,
        IntermediateTable
    }
}
