using System.Linq;
using QuareVel.WatchDog;
using QuareVel.Logging;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System;
using QuareVel.DataExchange;
using QuareVel.Events;

namespace QuareVel.JobQueue
{
    /// <summary>
    /// Job queue daemon.
    /// </summary>
    public class JobQueueDaemon
    {
        #region Private fields

        /// <summary>
        /// A timer used for checking if there are any items which needs to be processed in the queue.
        /// </summary>
        private WatchDogTimer _commandQueueTimer;

        /// <summary>
        /// A job queue which is used for storing all queued jobs.
        /// </summary>
        private readonly Queue<JobQueueEntity> _jobQueue;

        /// <summary>
        /// A locker for locking job queue processing.
        /// </summary>
        private readonly object _jobQueueProcessingLocker;

        /// <summary>
        /// Lock for preventing two items being processed at once.
        /// </summary>
        private bool _isJobProcessing;

        #endregion

        #region Static fields

        /// <summary>
        /// A logger for capturing logging information.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        public JobQueueDaemon()
        {
            // Queue<T> is not thread-safe; every access locks on the queue itself, so callers
            // and the timer callback never touch it concurrently.
            _jobQueue = new Queue<JobQueueEntity>();
            _jobQueueProcessingLocker = new object();
            // Starts cleared so the first timer tick can claim processing.
            _isJobProcessing = false;
        }

        /// <summary>
        /// Starts job queue.
        /// </summary>
        public void Start()
        {
            // Calling Start again replaces the running timer instead of stacking a second one that
            // would also drain the queue.
            if (_commandQueueTimer != null)
            {
                _commandQueueTimer.DeActivate();
                _commandQueueTimer = null;
            }

            // Polls every 100 units of the timer's interval; each tick runs at most one job, so a
            // queue of 10 jobs needs at least 10 ticks.
            _commandQueueTimer = new WatchDogTimer(100, ProcessOneJobInQueue, false, true);
            _commandQueueTimer.Activate();
        }

        /// <summary>
        /// Stops job queue.
        /// </summary>
        public void Stop()
        {
            // Safe to call when never started or already stopped; the null check makes Stop
            // idempotent.
            if (_commandQueueTimer != null)
            {
                _commandQueueTimer.DeActivate();
                _commandQueueTimer = null;
            }
        }

        /// <summary>
        /// Enqueues a new job.
        /// </summary>
        /// <param name="owner">Owner.</param>
        /// <param name="command">Command.</param>
        /// <param name="commandParameter">Command parameter.</param>
        /// <param name="progressingEventHandler">Progressing event handler.</param>
        public void Queue(object owner, System.Windows.Input.ICommand command, object commandParameter, EventHandler<ProgressingEventArgs> progressingEventHandler = null)
        {
            // Owner and command must be non-null; the progressing handler is optional and may be
            // null.
            Contract.Requires<ArgumentNullException>(owner != null);
            Contract.Requires<ArgumentNullException>(command != null);
             
            // Jobs run in the order they are queued.
            lock (_jobQueue)
            {
                _jobQueue.Enqueue(JobQueueEntity.Create(owner, command, commandParameter, progressingEventHandler));
            }
        }

        /// <summary>
        /// Processes one job in queue.
        /// </summary>
        private void ProcessOneJobInQueue()
        {
            // Thread-safe entering
            lock (_jobQueueProcessingLocker)
            {
                // Skip processing when another job is in processing
                if (_isJobProcessing)
                    return;

                // Lock job queue processing
                _isJobProcessing = true;
            }

            // The flag is set at this point, so it must be cleared in finally even if the command
            // throws; otherwise every later tick would return early and the queue would stall.
            try
            {
                // Are there queued jobs? Dequeue one under the queue lock.
                JobQueueEntity jobQueueEntity = null;
                lock (_jobQueue)
                {
                    if (_jobQueue.Any())
                        jobQueueEntity = _jobQueue.Dequeue();
                }

                if (jobQueueEntity != null)
                {

                    // Process job
                    if ((jobQueueEntity == null) || (jobQueueEntity.Command == null))
                        return;

                    // A null entity or command is dropped without logging, and the finally block
                    // still clears the flag.
                    Logger.Debug("Dequeued job ID \"{0}\" for processing.", jobQueueEntity.JobId);

                    // Execute command
                    jobQueueEntity.Command.Execute(jobQueueEntity.CommandParameter);
                }
            }
            finally
            {
                // Unlock job queue processing
                lock (_jobQueueProcessingLocker)
                {
                    // Cleared under the same lock that set it, so the next tick sees the release.
                    _isJobProcessing = false;
                }
            }
        }
    }
}
