namespace QuareVel.Automaton.Command
{
    /// <summary>
    /// Interface for all commands
    /// </summary>
    public interface ICommand
    {
        #region Interface

        /// <summary>
        /// Gets the owner of this command
        /// </summary>
        /// <value>The owner.</value>
        object Owner { get; }

        /// <summary>
        /// Trigger event arguments
        /// </summary>
        TriggerEventArgs TriggerEventArgs { get; set; }

        /// <summary>
        /// Gets the name of this command
        /// </summary>
        /// <value>The name.</value>
        string Name { get; }

        /// <summary>
        /// Execute the command
        /// </summary>
        void Execute();

        /// <summary>
        /// Excecute the command with parameter
        /// </summary>
        /// <param name="obj"></param>
        void Execute(object obj);

        #endregion
    }
}
