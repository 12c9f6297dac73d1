namespace QuareVel.Automaton.Command
{
    /// <summary>
    ///     Specifies what to do when modifications have been performed on a entity.
    /// </summary>
    public enum HandleModificationType
    {
        /// <summary>
        ///     Store immediately.
        /// </summary>
        Store,

        /// <summary>
        ///     Abort command execution.
        /// </summary>
        Abort,

        /// <summary>Do nothing just discard modifications.</summary>
        Discard
    }
}
