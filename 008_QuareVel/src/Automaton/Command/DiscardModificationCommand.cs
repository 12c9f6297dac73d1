/*
 * Throws away pending edits on a single editing model, choosing the path by the view mode: a view
 * in Adding mode cancels the new item and switches back to Editing, and any other mode reverts the
 * model's modifications. The command manager is reset first, whatever the mode.
 */
using QuareVel.Logging;
using QuareVel.UserInterface.ModelViewController;
using System;
using System.Diagnostics.Contracts;

namespace QuareVel.Automaton.Command
{
    public class DiscardModificationCommand : CommandBase
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create("ControllerFlow");

        private readonly ISingleEditingModel model;
        private readonly IMvcView mvcView;

        public DiscardModificationCommand(ISingleEditingModel model, IMvcView mvcView)
        {
            Contract.Requires<ArgumentNullException>(model != null);
            Contract.Requires<ArgumentNullException>(mvcView != null);

            this.model = model;
            this.mvcView = mvcView;
            this.Name = "DiscardModificationCommand";
        }

        public override void Execute()
        {
            try
            {
                // Performing this command
                // we must ensure that all open modifications for any model 
                // are reverted

                CommandManager.Instance.Reset();

                if (this.mvcView.ViewMode == ViewModeType.Adding)
                {
                    this.model.CancelNewItem();
                    // Switching the mode after CancelNewItem leaves the view in Editing, so a
                    // second run of this command takes the revert path instead of cancelling
                    // again.
                    this.mvcView.ViewMode = ViewModeType.Editing;
                }
                else
                {
                    this.model.RevertModifications();
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while discarding modification in view {0} / model {1}.", this.mvcView, this.model);
                throw;
            }
        }

    }
}
