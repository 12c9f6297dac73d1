namespace QuareVel.Automaton.Guard
{
    /// <summary>
    /// A named condition checked against trigger arguments; Execute reports whether it holds.
    /// </summary>
    public interface IGuard
    {
        #region Interface

        /// <summary>
        /// Gets the name of this guard
        /// </summary>
        /// <value>The name.</value>
        string Name { get; }

        /// <summary>
        /// Execute this guard with the given event arguments
        /// </summary>
        /// <param name="e">The e.</param>
        /// <returns></returns>
        bool Execute(TriggerEventArgs e);

        #endregion
    }
}
