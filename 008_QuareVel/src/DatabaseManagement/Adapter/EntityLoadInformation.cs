using System;

namespace QuareVel.DatabaseManagement.Adapter
{
    /// <summary>
    /// Tells when an entity was loaded from the database and the timestamp its row had then, so
    /// that storing it can detect a change made meanwhile by someone else.
    /// </summary>
    public class EntityLoadInformation
    {
        public EntityLoadInformation(DateTime loadTime, DateTime? timestamp)
        {
            LoadTime = loadTime;
            Timestamp = timestamp;
        }

        /// <summary>
        /// Gets the time the entity was loaded.
        /// </summary>
        public DateTime LoadTime { get; private set; }

        /// <summary>
        /// Gets the value of the row's update timestamp column when it was loaded; <c>null</c>
        /// if the table has none.
        /// </summary>
        public DateTime? Timestamp { get; private set; }
    }
}
