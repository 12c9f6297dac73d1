using System;
using System.Diagnostics.Contracts;

using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.Automaton.Guard
{
    /// <summary>
    /// Guard for when exactly one item of the given type is focused.
    /// </summary>
    /// <typeparam name="TEntity">System.Type</typeparam>
    public class IsOneItemFocusedGuard<TEntity> : GuardBase where TEntity : class, new()
    {
        private readonly IMultiSelectionModel<TEntity> model;

        /// <summary>
        /// Creates a new guard instance for a model.
        /// </summary>
        /// <param name="model">QuareVel.UserInterface.ModelViewController.IMultiSelectionModel&lt;TEntity&gt;</param>
        public IsOneItemFocusedGuard(IMultiSelectionModel<TEntity> model)
        {
            // The model is required; it is the only source of the answer.
            Contract.Requires<System.ArgumentNullException>(model != null, "model != null");

            this.model = model;
            Name = "IsOneItemFocusedGuard";
        }

        /// <summary>
        /// Executes the guard's evaluation.
        /// </summary>
        /// <param name="e">TriggerEventArgs</param>
        /// <returns>bool</returns>
        public override bool Execute (TriggerEventArgs e)
        {
            // Asks the model at evaluation time and ignores the trigger arguments. There is no
            // try/catch, so exceptions propagate unlogged.
            return model.IsOneItemFocused<TEntity> ();
        }
    }
}
