namespace QuareVel.Automaton.Command
{
    /// <summary>
    /// A command whose effect Undo reverses, as ICommandManager.Undo and Reset require.
    /// </summary>
    public interface IUndoableCommand : ICommand
    {
        #region Interface

        /// <summary>
        /// Undo the command
        /// </summary>
        void Undo();

        #endregion
    }
}
