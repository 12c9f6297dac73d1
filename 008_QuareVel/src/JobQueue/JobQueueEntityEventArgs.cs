using System;
using QuareVel.Events;

namespace QuareVel.JobQueue
{
    /// <summary>
    /// Job queue entity event args.
    /// </summary>
    public class JobQueueEntityEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Command signature.
        /// </summary>
        public Guid CommandSignature { get; set; }

        /// <summary>
        /// Command parameter.
        /// </summary>
        public object CommandParameter { get; set; }

        /// <summary>
        /// EventLog.
        /// </summary>
        public EventLog EventLog { get; set; }

        #endregion
    }
}
