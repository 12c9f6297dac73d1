namespace QuareVel.Automaton.Command
{
    using UserInterface.ModelViewController;

    /// <summary>
    ///     Command that handles the setting of the saved state.
    /// </summary>
    public class SetSavedCommand : CommandBase
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="SetSavedCommand" /> class.
        /// </summary>
        public SetSavedCommand()
        {
            Name = "SetSavedCommand";
        }

        /// <summary>
        ///     Executes the command.
        /// </summary>
        public override void Execute()
        {
            // Marks the saved state on the shared CommandManager, independent of any trigger
            // context or model.
            CommandManager.Instance.SetSaved();
        }
    }
}
