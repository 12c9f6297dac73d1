namespace QuareVel.Automaton.Command
{
    using System;
    using System.Diagnostics.Contracts;
    using UserInterface.ModelViewController;

    /// <summary>
    ///     Command that handles the adding of a new item.
    /// </summary>
    public class AddNewItemCommand : CommandBase
    {
        /// <summary>
        ///     The model.
        /// </summary>
        private readonly ISingleEditingModel model;

        /// <summary>
        ///     The execution completed successfully
        /// </summary>
        private bool executionCompletedSuccessfully;

        /// <summary>
        ///     Initializes a new instance of the <see cref="AddNewItemCommand" /> class.
        /// </summary>
        /// <param name="model">
        ///     The model.
        /// </param>
        public AddNewItemCommand(ISingleEditingModel model)
        {
            Contract.Requires<ArgumentNullException>(model != null);

            Name = "AddNewItemCommand";
            this.model = model;
        }

        /// <summary>
        ///     Executes the command.
        /// </summary>
        public override void Execute()
        {
            // Cleared first so that a throwing PrepareAddItem leaves the flag false and a later
            // Undo does nothing.
            executionCompletedSuccessfully = false;
            model.PrepareAddItem();
            executionCompletedSuccessfully = true;
        }

        /// <summary>
        ///     Cancels last execution.
        /// </summary>
        public void Undo()
        {
            // Undo before any successful Execute does nothing; the flag is not reset here, so each
            // further call after a success cancels again.
            if (executionCompletedSuccessfully)
            {
                model.CancelNewItem();
            }
        }
    }
}
