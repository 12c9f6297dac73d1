/*
 * Runs the view's discard-changes handler as a command. The handler is a member of the view that
 * may be null, and Execute calls it only when both the view and the handler are set, so a view
 * without a handler makes the command do nothing. Failures are logged and rethrown.
 */
using System;
using System.Diagnostics.Contracts;
using QuareVel.Logging;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.Automaton.Command
{
    public class DiscardChangesCommand : CommandBase
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create("ControllerFlow");

        private readonly IMvcView mvcView;

        public DiscardChangesCommand(IMvcView discardMvcView)
        {
            Contract.Requires<ArgumentNullException>(discardMvcView != null);

            this.mvcView = discardMvcView;
        }


        public override void Execute()
        {
            try
            {
                if (mvcView != null && mvcView.DiscardChanges != null)
                {
                    mvcView.DiscardChanges();
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while discarding changes in view {0}.", mvcView);
                throw;
            }
            
        }
    }
}
