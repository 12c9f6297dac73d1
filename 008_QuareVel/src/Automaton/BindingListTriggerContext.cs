/*
 * Wraps a delegate that yields a BindingList<TEntity> so a trigger can reach an entity list; the
 * list is fetched through the delegate on every read of EntityList and never cached.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;

namespace QuareVel.Automaton
{
    public class BindingListTriggerContext<TEntity> : TriggerContext
    {
        #region delegates
        private readonly Func<BindingList<TEntity>> entitySelector;

        #endregion

        #region propertys

        public BindingList<TEntity> EntityList
        {
            get
            {
                // Each access calls the selector again, so two reads may return different lists.
                return this.entitySelector();
            }
        }

        #endregion
        #region construction and finalization
        public BindingListTriggerContext(Func<BindingList<TEntity>> entitySelector)
        {
            Contract.Requires<ArgumentNullException>(entitySelector != null);

            this.entitySelector = entitySelector;
        }
        #endregion
    }
}
