using System;
using System.Diagnostics.Contracts;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.Automaton.Command
{
    /// <summary>
    /// Puts a view into the view mode fixed at construction.
    /// </summary>
    public class ChangeViewModeCommand : CommandBase
    {
        private readonly IMvcView mvcView;

        /// <summary>
        /// Gets the view mode the view is put into.
        /// </summary>
        public ViewModeType ViewMode { get; private set; }

        public ChangeViewModeCommand(IMvcView mvcView, ViewModeType viewMode)
        {
            Contract.Requires<ArgumentNullException>(mvcView != null);

            this.mvcView = mvcView;
            this.ViewMode = viewMode;
            this.Name = string.Format("ChangeViewModeCommand {0}", viewMode);
        }

        public override void Execute()
        {
            this.mvcView.ViewMode = this.ViewMode;
        }
    }
}
