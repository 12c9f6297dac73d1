/*
 * Loads history and compares one or two history entries into bindable lists of change items.
 */
using System.ComponentModel;

namespace QuareVel.HistoryTracker
{
    public interface IHistoryComparable
    {
        void LoadHistory();

        BindingList<HistoryChangeItem> CompareHistoryRecord(HistoryEntry oldItem, HistoryEntry newItem);

        BindingList<HistoryChangeItem> CompareHistoryRecord(HistoryEntry historyItem);
    }
}
