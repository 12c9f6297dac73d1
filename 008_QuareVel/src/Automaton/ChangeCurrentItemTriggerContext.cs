/*
 * Carries the previously and the newly current entity for a current-item trigger; neither value is
 * checked, so either may be null, and the debugger view shows both.
 */
using System.Diagnostics;

namespace QuareVel.Automaton
{
    [DebuggerDisplay("OldSelection: {OldSelection}, NewSelection: {NewSelection}")]
    public class ChangeCurrentItemTriggerContext<TEntity> : TriggerContext
        where TEntity : class, new()
    {
        #region implementation

        public TEntity NewSelection { get; protected set; }
        public TEntity OldSelection { get; protected set; }

        #endregion

        #region construction and finalization
        public ChangeCurrentItemTriggerContext(TEntity oldSelection, TEntity newSelection)
        {
            this.OldSelection = oldSelection;
            this.NewSelection = newSelection;
        }
        #endregion
    }
}
