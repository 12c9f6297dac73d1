namespace QuareVel.Automaton.Command
{
    using System.ComponentModel;

    /// <summary>
    /// Implements the basic features every PPM command shares.
    /// </summary>
    public abstract class CommandBase : ICommand
    {
        /// <summary>
        /// Gets the description of this command.
        /// </summary>
        [Localizable(false)]
        public string Description { get; set; }

        /// <summary>
        /// Gets the value that defines whether this command is an asynchronous call.
        /// </summary>
        public bool IsAsynchronousCommand { get; protected set; }

        /// <summary>
        /// Gets the name of this command.
        /// </summary>
        [Localizable(false)]
        public string Name { get; protected set; }

        /// <summary>
        ///     Gets the owner of this command.
        /// </summary>
        public object Owner { get; protected set; }

        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        /// <summary>
        ///     Gets or sets the <see cref="TriggerEventArgs" /> belonging to this command.
        /// </summary>
        public virtual TriggerEventArgs TriggerEventArgs { get; set; }

        /// <summary>
        ///     Executes this command.
        /// </summary>
        public virtual void Execute(object obj)
        {
            // By default the argument is discarded and the parameterless overload runs; subclasses
            // needing the argument must override this overload.
            Execute();
        }

        /// <summary>
        ///     Executes this command.
        /// </summary>
        public abstract void Execute();
    }
}
