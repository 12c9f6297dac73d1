using System.Collections.Generic;

namespace QuareVel.Automaton
{
    /// <summary>
    /// Carries the entities selected in a view with a trigger.
    /// </summary>
    public class SelectedEntitiesTriggerContext<TEntity> : TriggerContext
    {
        #region propertys

        /// <summary>
        /// Gets the selected entities.
        /// </summary>
        public IEnumerable<TEntity> Selection { get; protected set; }

        #endregion

        #region construction and finalization

        public SelectedEntitiesTriggerContext(IEnumerable<TEntity> selection)
        {
            this.Selection = selection;
        }

        #endregion
    }
}
