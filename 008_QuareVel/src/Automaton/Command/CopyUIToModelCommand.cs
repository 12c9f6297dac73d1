/*
 * Turns the step that writes the view's UI values into its model into a command; the view is
 * required at construction, and any failure in CopyUIToModel is logged together with the view
 * object and rethrown unchanged.
 */
using QuareVel.Logging;
using QuareVel.UserInterface.ModelViewController;
using System;
using System.Diagnostics.Contracts;

namespace QuareVel.Automaton.Command
{
    public class CopyUIToModelCommand :CommandBase
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create("ControllerFlow");

        private readonly IMvcView mvcView;

        public CopyUIToModelCommand(IMvcView mvcView)
        {
            Contract.Requires<ArgumentNullException>(mvcView != null);

            this.mvcView = mvcView;
            this.Name = "CopyUIToModelCommand";
        }

        public override void Execute()
        {
            try
            {
                this.mvcView.CopyUIToModel();
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while copying UI {0} to model data.", this.mvcView);
                throw;
            }
        }
    }
}
