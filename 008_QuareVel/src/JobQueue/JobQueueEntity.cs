using System;
using System.Diagnostics.Contracts;
using System.Windows.Input;
using QuareVel.DataExchange;

namespace QuareVel.JobQueue
{
    /// <summary>
    /// Job queue entity.
    /// </summary>
    public class JobQueueEntity
    {
        #region Construtor

        /// <summary>
        /// Constrcutor.
        /// </summary>
        /// <param name="owner">Owner.</param>
        /// <param name="command">Command to be executed.</param>
        /// <param name="commandParameter">Command parameter.</param>
        public JobQueueEntity(object owner, ICommand command, object commandParameter)
        {
            // Check parameters.
            Contract.Requires<ArgumentNullException>(owner != null);
            // A command is required because the daemon executes it without any other check.
            Contract.Requires<ArgumentNullException>(command != null);

            // A new identifier per instance, so two jobs with the same owner, command and
            // parameter stay distinguishable.
            JobId = Guid.NewGuid();
            Owner = owner;
            Command = command;
            // The parameter may be null; it is passed unchanged to ICommand.Execute.
            CommandParameter = commandParameter;
        }

        /// <summary>
        /// Factory method for instantiating a JobQueueEntity.
        /// </summary>
        /// <param name="owner">Owner.</param>
        /// <param name="command">Command to be executed.</param>
        /// <param name="commandParameter">Command parameter.</param>
        /// <param name="progressingEventHandler">Progressing event handler.</param>
        public static JobQueueEntity Create(object owner, ICommand command, object commandParameter, EventHandler<ProgressingEventArgs> progressingEventHandler = null)
        {
            // The constructor enforces the owner and command preconditions before any handler is
            // attached.
            var result = new JobQueueEntity(owner, command, commandParameter);

            //Only add delegate if there is one.
            if (progressingEventHandler != null)
                result.ProgressingEventHandler = progressingEventHandler;

            // When no handler is given, ProgressingEventHandler stays null, so readers must check
            // for null before invoking it.
            return result;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Id of the job. Can be used by the using to find a job again.
        /// </summary>
        public Guid JobId { get; private set; }

        /// <summary>
        /// Owner of the job.
        /// </summary>
        /// <remarks>Used for identifying the owner of the job when the job was executed. E.g. Consume command.</remarks>
        public object Owner { get; private set; }

        /// <summary>
        /// Command to be executed.
        /// </summary>
        public ICommand Command { get; private set; }

        /// <summary>
        /// Parameter which is passed to the command. May be null depending of the command.
        /// </summary>
        public object CommandParameter { get; private set; }

        /// <summary>
        /// A EventHandler object.
        /// </summary>
        public EventHandler<ProgressingEventArgs> ProgressingEventHandler { get; set; }

        #endregion
    }
}
