using System;
using System.Diagnostics.Contracts;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.Automaton.Guard
{
    /// <summary>
    /// Passes when the view's own validation succeeds.
    /// </summary>
    public class IsViewValidGuard : GuardBase
    {
        private readonly IMvcView mvcView;

        public IsViewValidGuard(IMvcView mvcView)
        {
            Contract.Requires<ArgumentNullException>(mvcView != null);

            this.mvcView = mvcView;
            Name = "IsViewValidGuard";
        }

        /// <summary>
        /// Executes the guard's evaluation.
        /// </summary>
        /// <param name="e">TriggerEventArgs</param>
        /// <returns>bool</returns>
        public override bool Execute(TriggerEventArgs e)
        {
            return this.mvcView.ValidateView();
        }
    }
}
