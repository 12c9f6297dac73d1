namespace QuareVel.Automaton
{
    /// <summary>
    ///     Enumeration of possible execution states of a trigger.
    /// </summary>
    public enum TriggerExecutionState
    {
        /// <summary>
        ///     Command is waiting for next execution.<br />
        ///     TriggerExecutingState is still <see cref="Idle" /> if a trigger is not ready for
        ///     execution since its client is not ready for triggering.
        /// </summary>
        Idle,

        /// <summary>
        ///     Command execution was aborted.<br />
        ///     All commands which are still in the queue of the controller will be canceled if
        ///     the state is <see cref="Aborted" />.
        /// </summary>
        Aborted,

        /// <summary>
        ///     Command is executing.
        /// </summary>
        Running,

        /// <summary>
        ///     Command execution failed.<br />
        ///     All commands which are still in the queue of the controller will be canceled if
        ///     the state is <see cref="Failed" />.
        /// </summary>
        Failed,

        /// <summary>
        ///     Command was executed.
        /// </summary>
        Executed
    }
}
