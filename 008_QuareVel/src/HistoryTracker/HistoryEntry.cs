/*
 * Holds one history record: an untyped entity, timestamp, user name, optional user id, integer id
 * and optional action type.
 */
using System;

namespace QuareVel.HistoryTracker
{
    public class HistoryEntry
    {
        public object Entity { get; set; }
        public DateTime Timestamp { get; set; }
        public string UserName { get; set; }
        public Guid? UserId { get; set; }
        public int HistoryId { get; set; }
        public HistoryActionType? HistoryAction { get; set; }
    }
}
