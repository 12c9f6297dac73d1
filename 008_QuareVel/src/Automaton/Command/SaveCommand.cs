namespace QuareVel.Automaton.Command
{
    using System;
    using System.Diagnostics.Contracts;
    using Logging;
    using UserInterface.ModelViewController;
    using InformationMessages = Properties.Resources;
    using SystemConfiguration;
    using Exception;

    /// <summary>
    ///     Command that handles the saving of new data.
    /// </summary>
    /// <seealso cref="CommandBase" />
    public class SaveCommand : CommandBase
    {
        /// <summary>
        ///     A logger for logging flow informations during handling of system controller actions.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create("ControllerFlow");


        /// <summary>
        ///     The model the command operates on.
        /// </summary>
        private readonly ISingleEditingModel singleEditingModel;

        /// <summary>
        ///     Initializes a new instance of the <see cref="SaveCommand" /> class.
        /// </summary>
        /// <param name="model">
        ///     The model.
        /// </param>
        public SaveCommand(ISingleEditingModel model)
        {
            Contract.Requires<ArgumentNullException>(model != null);

            Name = "SaveCommand";
            singleEditingModel = model;
        }

        /// <summary>
        ///     Executes the command.
        ///     <para>A failure while saving model data will be logged.</para>
        /// </summary>
        public override void Execute()
        {
            try
            {
                // Store must return without throwing before any confirmation is shown.
                singleEditingModel.Store();
                
                // The system-wide switch is read on every execution, so changing it affects the
                // next save.
                if (SystemConfigurationManager.Instance.InformUserAfterSuccessfulStorageOperation == StorageConfirmation.Yes)
                {
                    SystemConfigurationManager.Instance.UserInterfaceManager.ShowMessageBox(
                        InformationMessages.SaveCommand_SuccessfullySaved, InformationMessages.SaveCommand_SuccessfullySavedWindowTitle, AnswerOptionType.OK, MessageIcon.Information);
                }
            }
            catch (System.Exception ex)
            {
                // A failure while showing the message box also lands here, so it is logged as a
                // save failure although the data was stored.
                Logger.Error(ex, "Failure while saving model data.");
                throw;
            }
        }
    }

        /// <summary>
    ///     Command that handles the saving of new data.
    /// </summary>
    /// <seealso cref="CommandBase" />
    public class SaveCommand<T> : CommandBase where T : class, new()
    {
        /// <summary>
        /// Stores a logger for saving output to the log database
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        ///     The model the command operates on.
        /// </summary>
        private readonly IEntityMaintenanceModel<T> entityMaintenanceModel;

        /// <summary>
        ///     Initializes a new instance of the <see cref="SaveCommand" /> class.
        /// </summary>
        /// <param name="model">
        ///     The model.
        /// </param>
        public SaveCommand(IEntityMaintenanceModel<T> model)
        {
            Contract.Requires<ArgumentNullException>(model != null);

            logger = LogFactory.Instance.Create("ControllerFlow");
            Name = "SaveCommand";
            entityMaintenanceModel = model;
        }

        /// <summary>
        ///     Executes the command.
        ///     <para>A failure while saving model data will be logged.</para>
        /// </summary>
        public override void Execute()
        {
            try
            {
                // Save on the entity maintenance model takes the place of Store here.
                entityMaintenanceModel.Save();
                
                // Uses the same switch and texts as the non-generic SaveCommand.
                if (SystemConfigurationManager.Instance.InformUserAfterSuccessfulStorageOperation == StorageConfirmation.Yes)
                {
                    SystemConfigurationManager.Instance.UserInterfaceManager.ShowMessageBox(
                        InformationMessages.SaveCommand_SuccessfullySaved, InformationMessages.SaveCommand_SuccessfullySavedWindowTitle, AnswerOptionType.OK, MessageIcon.Information);
                }
            }
            catch (System.Exception ex)
            {
                // The log entry includes the entity type T to tell the generic variants apart.
                logger.Error(ex, "Failure while saving entity of type {0}.", typeof(T));
                throw;
            }
        }
    }
}
