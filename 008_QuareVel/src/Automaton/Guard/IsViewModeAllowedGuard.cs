/*
 * Decides whether a view mode may be entered by looking for a currently allowed
 * ChangeViewModeCommand transition that would switch to the preventing view mode. A transition
 * matches when its command is a CommandComposition containing a ChangeViewModeCommand for that
 * mode. Matching transitions have their guards evaluated with the same trigger arguments, and if
 * any of those guard sets is fulfilled this guard fails. Without a matching transition the guard
 * passes.
 */
using System;
using System.Linq;
using System.Diagnostics.Contracts;

using QuareVel.Automaton.Command;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.Automaton.Guard
{
    /// <summary>
    /// Evaluates the conditions if a ViewMode is allowed.
    /// </summary>
    public class IsViewModeAllowedGuard : GuardBase
    {
        private readonly StateMachine checkingStateMachine;
        /// <summary>
        /// The view mode whose reachable transition blocks this guard; it comes from the
        /// preventedByViewMode argument.
        /// </summary>
        private readonly ViewModeType preventingViewMode;

        public IsViewModeAllowedGuard (StateMachine stateMachine, ViewModeType viewMode, ViewModeType preventedByViewMode)
        {
            Contract.Requires<System.ArgumentNullException> (stateMachine != null, "stateMachine != null");

            this.checkingStateMachine = stateMachine;
            this.preventingViewMode = preventedByViewMode;
        }

        /// <summary>
        /// Executes the guard's evaluation.
        /// </summary>
        /// <param name="e">TriggerEventArgs</param>
        /// <returns>bool</returns>
        public override bool Execute (TriggerEventArgs e)
        {
            bool result = true;
            if (checkingStateMachine != null)
            {
                // ToDictionary keys the transitions by command, so two allowed transitions sharing
                // one command instance make it throw ArgumentException.
                System.Collections.Generic.Dictionary<ICommand, Transition.TransitionBase> allowedTransitions = checkingStateMachine.GetAllowedTransitions<ChangeViewModeCommand> ().ToDictionary (t => t.Command, t => t);

                foreach (System.Collections.Generic.KeyValuePair<ICommand, Transition.TransitionBase> transitionKeyValue in allowedTransitions)
                {
                    // Only composite commands are inspected; a plain ChangeViewModeCommand key is
                    // skipped.
                    if (transitionKeyValue.Key is CommandComposition)
                    {
                        System.Collections.Generic.List<ChangeViewModeCommand> changeViewModeCommands =
                            ((transitionKeyValue.Key as CommandComposition).Commands.Where (c => c is ChangeViewModeCommand)).Cast<ChangeViewModeCommand> ().Where (c => c.ViewMode == preventingViewMode).ToList ();
                        if (changeViewModeCommands.Count > 0 && transitionKeyValue.Value != null)
                        {
                            bool isGuardFulfilled = transitionKeyValue.Value.Guards.Execute (e);
                            // Example: if the first matching transition's guards are false, result
                            // becomes true and the loop goes on. A later match whose guards are
                            // true sets result to false and stops the loop.
                            result = !isGuardFulfilled;
                            if (isGuardFulfilled)
                                break;
                        }
                    }
                }
            }
            return result;
        }
    }
}
