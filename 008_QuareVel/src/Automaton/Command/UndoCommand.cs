namespace QuareVel.Automaton.Command
{
    using System.Diagnostics.Contracts;
    using UserInterface.ModelViewController;

    /// <summary>
    ///     Command that handles the undo of the one to many failures.
    /// </summary>
    public class UndoCommand : CommandBase
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="UndoCommand" /> class.
        /// </summary>
        public UndoCommand()
        {
            Name = "UndoCommand";
        }

        /// <summary>
        ///     Executes the command.
        /// </summary>
        public override void Execute()
        {
            // Undoes through the shared CommandManager, not through a model held by this command.
            CommandManager.Instance.Undo();
        }
    }
}
