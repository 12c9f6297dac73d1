/*
 * Guard whose result comes straight from the single-selection model's IsOneItemSelected check for
 * the entity type. The trigger arguments are ignored, so the outcome depends only on the model's
 * state at the time of evaluation.
 */
using QuareVel.UserInterface.ModelViewController;
using System;
using System.Diagnostics.Contracts;

namespace QuareVel.Automaton.Guard
{
    public class IsOneItemSelectedGuard<TEntity> : GuardBase where TEntity : class, new()
    {
        private readonly ISingleSelectionModel<TEntity> model;

        public IsOneItemSelectedGuard(ISingleSelectionModel<TEntity> model)
        {
            Contract.Requires<ArgumentNullException>(model != null);

            this.model = model;
            this.Name = "IsOneItemSelectedGuard";
        }

        public override bool Execute(TriggerEventArgs e)
        {
            return this.model.IsOneItemSelected<TEntity>();
        }
    }
}
