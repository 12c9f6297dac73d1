namespace QuareVel.InstrumentManagement
{
    /// <summary>
    /// State of an operation carried out with an instrument
    /// </summary>
    public enum OperationStateType
    {
        /// <summary>
        /// Idle is 0, so a new or unset state reads as Idle.
        /// </summary>
        Idle = 0,
        Running = 1,
        Aborted = 2,
        Failed = 3,
        Completed = 4
    }
}
