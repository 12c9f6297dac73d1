/*
 * Holds a description plus old and new text for one change.
 */
namespace QuareVel.HistoryTracker
{
    public class HistoryChangeItem
    {
        public string Description { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
    }
}
