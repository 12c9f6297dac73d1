using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;

namespace QuareVel.HistoryTracker
{
    public class HistoryItemComparer<T> where T : class
    {
        /// <summary>
        /// Compares an item with a history entry.
        /// Returns an empty list of change items.
        /// </summary>
        public BindingList<HistoryChangeItem> Compare(T item, HistoryEntry historyItem)
        {
            // Both arguments must be non-null; with the Code Contracts rewriter a violation throws
            // ArgumentNullException.
            Contract.Requires<ArgumentNullException>(item != null);
            Contract.Requires<ArgumentNullException>(historyItem != null);


            return new BindingList<HistoryChangeItem>();
        }
    }
}
