namespace QuareVel.Automaton.Command
{
    using Logging;
    using UserInterface.ModelViewController;
    using System;
    using System.IO;
    using Exception;
    using System.Diagnostics.Contracts;

    /// <summary>
    ///     Command that handles the revert of modifications that were performed on
    ///     a model.
    /// </summary>
    /// <seealso cref="CommandBase" />
    public class RevertModificationCommand : CommandBase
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
        ///     Initializes a new instance of the <see cref="RevertModificationCommand" /> class.
        /// </summary>
        /// <param name="model">
        ///     The model.
        /// </param>
        public RevertModificationCommand(ISingleEditingModel model)
        {
            Contract.Requires<ArgumentNullException>(model != null);

            singleEditingModel = model;
            Name = "RevertModificationCommand";
        }


        /// <summary>
        ///     Executes the command.
        ///     <para>A failure while reverting modifications will be logged.</para>
        /// </summary>
        public override void Execute()
        {
            try
            {
                // Reverts all pending modifications of the model, not just one entity.
                singleEditingModel.RevertModifications();
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while reverting modifications.");
                // Rethrown with throw; so the original stack trace is kept.
                throw;
            }
        }
    }

    /// <summary>
    ///     Command that handles the revert of modifications that were performed on
    ///     a model.
    /// </summary>
    /// <seealso cref="CommandBase" />
    public class RevertModificationCommand<T> : CommandBase where T : class, new()
    {
        /// <summary>
        /// Stores a logger for saving output to the log database
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        ///     The model the command operates on.
        /// </summary>
        private readonly IEntityMaintenanceModel<T> singleEditingModel;

        /// <summary>
        ///     Initializes a new instance of the <see cref="RevertModificationCommand" /> class.
        /// </summary>
        /// <param name="model">
        ///     The model.
        /// </param>
        public RevertModificationCommand(IEntityMaintenanceModel<T> model)
        {
            Contract.Requires<ArgumentNullException>(model != null);

            // Each instance creates its own logger, while the non-generic variant shares one
            // static logger; both use the same category.
            logger = LogFactory.Instance.Create("ControllerFlow");
            singleEditingModel = model;
            Name = "RevertModificationCommand";
        }

        /// <summary>
        ///     Executes the command.
        /// </summary>
        public override void Execute()
        {
            try
            {
                // Without trigger arguments, or with a context that is not an
                // EntityTriggerContext<T> for this T, nothing is reverted and no error is raised.
                if (TriggerEventArgs != null && TriggerEventArgs.TriggerContext != null)
                {
                    var requestContext = TriggerEventArgs.TriggerContext as EntityTriggerContext<T>;
                    if (requestContext != null)
                    {
                        // Only the entity carried by the trigger context is reverted.
                        singleEditingModel.RevertEntityChanges(requestContext.Entity);
                    }
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex, "Failure while reverting modifications.");
                throw;
            }
        }
    }
}
