/*
 * Wraps the view's clean-up step as a command: Execute asks the given view to clean itself up and,
 * if that throws, logs the failure with the view's runtime type and rethrows it.
 */
using QuareVel.Logging;
using QuareVel.UserInterface.ModelViewController;
using System;
using System.Diagnostics.Contracts;

namespace QuareVel.Automaton.Command
{
    public class CleanUpViewCommand : CommandBase
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create("ControllerFlow");

        private readonly IMvcView mvcView;

        public CleanUpViewCommand(IMvcView mvcView)
        {
            Contract.Requires<ArgumentNullException>(mvcView != null);

            this.Name = "CleanUpViewCommand";
            this.mvcView = mvcView;
        }

        public override void Execute()
        {
            try
            {
                if (this.mvcView != null)
                {
                    this.mvcView.CleanUpView();
                }
            }
            catch (System.Exception ex)
            {
                if (this.mvcView != null)
                {
                    Logger.Error(ex, "Failure while cleaning up view of type {0}", this.mvcView.GetType());
                }

                // A bare throw keeps the original stack trace, so the caller still sees the real
                // failure after it has been logged.
                throw;
            }
        }
    }
}
