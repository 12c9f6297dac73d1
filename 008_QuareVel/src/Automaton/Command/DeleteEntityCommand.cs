/*
 * Deletes the entities selected in the view through a maintenance model and, when the system
 * configuration asks for it, confirms success to the user in a message box. The selection arrives
 * only through a selected-entities trigger context; any other trigger context leaves the command
 * doing nothing. Failures are logged with the entity type and rethrown.
 */
using QuareVel.Logging;
using QuareVel.Properties;
using QuareVel.SystemConfiguration;
using QuareVel.UserInterface.ModelViewController;    
using System;
using System.Diagnostics.Contracts;


namespace QuareVel.Automaton.Command
{
    internal class DeleteEntityCommand<TEntity> : CommandBase where TEntity : class, new()
    {
        private readonly ILogger logger;
        private readonly IEntityMaintenanceModel<TEntity> model;

        public DeleteEntityCommand(IEntityMaintenanceModel<TEntity> model)
        {
            Contract.Requires<ArgumentNullException>(model != null);

            this.logger = LogFactory.Instance.Create("ControllerFlow");

            this.Name = "DeleteCommand";
            this.model = model;
        }

        public override void Execute()
        {
            try
            {
                SelectedEntitiesTriggerContext<TEntity> triggerContext = this.TriggerEventArgs.TriggerContext as SelectedEntitiesTriggerContext<TEntity>;
                  
                if (triggerContext != null)
                {
                      this.model.Delete(triggerContext.Selection);
                    // The unbraced if guards only the message box call, which runs after Delete
                    // has returned without throwing and only when the setting equals
                    // DeletionConfirmation.Yes.
                    if (SystemConfigurationManager.Instance.InformUserAfterSuccessfulDeleteOperation == DeletionConfirmation.Yes)

                     SystemConfigurationManager.Instance.UserInterfaceManager.ShowMessageBox(Resources.DeleteCommand_SuccessfullyDeleted,
                                        Resources.DeleteCommand_SuccessfullyDeletedWindowTitle, AnswerOptionType.OK, MessageIcon.Information);
                      

                    
                }

            }
            catch (System.Exception ex)
            {
                logger.Error(ex, "Failure while deleting entity of type {0}", typeof(TEntity));
                throw;
            }

        }
    }
}
