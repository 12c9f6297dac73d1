/*
 * Carries the old and new selections for a selection-change trigger; both collections are kept by
 * reference, not copied, and either may be null.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;

namespace QuareVel.Automaton
{
    [DebuggerDisplay("OldSelection: {OldSelection}, NewSelection: {NewSelection}")]
    public class ChangeSelectionTriggerContext<TEntity> : TriggerContext
        where TEntity : class, new()
    {
        #region propertys

        public ICollection<TEntity> NewSelection { get; protected set; }
        public ICollection<TEntity> OldSelection { get; protected set; }
        public bool AreMultipleItemsSelected
        {
            get
            {
                // False for a null, empty or one-element selection; e.g. a NewSelection with Count
                // 2 gives true, while Count 1 or 0 gives false.
                return NewSelection != null && NewSelection.Count > 1;
            }
        }
        #endregion
        #region construction and finalization
        public ChangeSelectionTriggerContext(ICollection<TEntity> oldSelection, ICollection<TEntity> newSelection)
        {
            this.OldSelection = oldSelection;
            this.NewSelection = newSelection;
        }
        #endregion
    }
}
