namespace QuareVel.Automaton.Command
{
    using System;
    using UserInterface.ModelViewController;
    using InformationMessages = Properties.Resources;
    using Exception;
    using SystemConfiguration;
    using Logging;

    /// <summary>
    ///     Command that handles the deletion of a currently loaded entity or model instance.
    /// </summary>
    public class DeleteCommand : CommandBase
    {
        /// <summary>
        ///     A logger for flow informations during controller actions.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create("ControllerFlow");

        /// <summary>
        ///     The model the command operates on.
        /// </summary>
        private readonly ISingleEditingModel model;

        /// <summary>
        ///     Initializes a new instance of the <see cref="DeleteCommand" /> class.
        /// </summary>
        /// <param name="model">
        ///     The model.
        /// </param>
        public DeleteCommand(ISingleEditingModel model)
        {
            // Checked explicitly, and the exception is created through ExceptionFactory with the
            // parameter name.
            if (model == null)
            {
                throw ExceptionFactory.Instance.CreateException<ArgumentNullException>(nameof(model));
            }

            Name = "DeleteCommand";
            this.model = model;
        }

        /// <summary>
        ///     Executes the command.
        /// </summary>
        public override void Execute()
        {
            try
            {
                // The confirmation below is shown only if Delete returns without throwing.
                model.Delete();
                
                // This switch is separate from the one for save confirmations.
                if (SystemConfigurationManager.Instance.InformUserAfterSuccessfulDeleteOperation == DeletionConfirmation.Yes)
                {
                    SystemConfigurationManager.Instance.UserInterfaceManager.ShowMessageBox(
                        InformationMessages.DeleteCommand_SuccessfullyDeleted, InformationMessages.DeleteCommand_SuccessfullyDeletedWindowTitle, AnswerOptionType.OK, MessageIcon.Information);
                }
            }
            catch (System.Exception ex)
            {
                // A failure while showing the message box is also logged as a delete failure,
                // although the entity was already deleted.
                Logger.Error(ex, "Failure while deleting an entity.");
                throw;
            }
        }
    }
}
