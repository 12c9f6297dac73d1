/*
 * Raises JobQueueEntityAvailable with JobQueueEntityEventArgs for subscribers.
 */
using System;

namespace QuareVel.JobQueue
{
    public interface IProvideJobQueueEntity
    {
        event EventHandler<JobQueueEntityEventArgs> JobQueueEntityAvailable;
    }
}
