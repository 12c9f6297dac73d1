/*
 * Wraps a caller-supplied Func<bool> as a guard whose result is whatever the function returns when
 * Execute runs, ignoring the trigger arguments.
 */
using System;
using System.Diagnostics.Contracts;

namespace QuareVel.Automaton.Guard
{
    public class IsFuncTrueGuard : GuardBase
    {
        private readonly Func<bool> evaluationFunction;

        public IsFuncTrueGuard (Func<bool> func)
        {
            Contract.Requires<System.ArgumentNullException>(func != null, "func != null");

            evaluationFunction = func;
        }

        /// <summary>
        /// Executes the guard's evaluation.
        /// </summary>
        /// <param name="e">TriggerEventArgs</param>
        /// <returns>bool</returns>
        public override bool Execute (TriggerEventArgs e)
        {
            // The function runs on every evaluation, so its result may change between calls;
            // exceptions from it propagate unlogged.
            return evaluationFunction.Invoke ();
        }
    }
}
