namespace QuareVel.DatabaseManagement.Attributes
{
    /// <summary>
    /// Mark an property to be automtically filled with the current timestamp during an insert or update operatrion
    /// </summary>
    public enum TimestampSetOption
    {
        /// <summary>
        /// Set on insert only
        /// </summary>
        OnInsert,

        /// <summary>
        /// Set on update only
        /// </summary>
        OnUpdate,

        /// <summary>
        /// Set on insert or update
        /// </summary>
        OnInsertAndUpdate
    }
}
