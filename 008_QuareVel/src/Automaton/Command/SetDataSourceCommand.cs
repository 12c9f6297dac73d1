namespace QuareVel.Automaton.Command
{
    using System;
    using System.Diagnostics.Contracts;
    using Infrastructure;

    /// <summary>
    ///     Command that handles the setting of a new data source.
    /// </summary>
    /// <typeparam name="T"> Type parameter that defines the concrete type of data that is stored with the data source. </typeparam>
    public class SetDataSourceCommand<T> : CommandBase where T : class
    {
        /// <summary>
        ///     The data source supporter.
        /// </summary>
        private readonly IConsumeDataSource<T> dataSourceSupporter;

        /// <summary>
        ///     Initializes a new instance of the <see cref="SetDataSourceCommand{T}" /> class.
        /// </summary>
        /// <param name="supporter">
        ///     The data source supporter.
        /// </param>
        public SetDataSourceCommand(IConsumeDataSource<T> supporter)
        {
            Contract.Requires<ArgumentNullException>(supporter != null);

            // typeof(T) formats as the full type name, e.g. SetDataSourceCommand<System.String>
            // for string.
            Name = $"SetDataSourceCommand<{typeof(T)}>";
            dataSourceSupporter = supporter;
        }

        /// <summary>
        ///     Executes this command.
        /// </summary>
        public override void Execute()
        {
            // There is no try/catch, so failures propagate without logging; a context that is not
            // an EntityTriggerContext<T> is ignored.
            var requestContext = TriggerEventArgs.TriggerContext as EntityTriggerContext<T>;
            if (requestContext != null)
            {
                // The entity is passed on as it is.
                dataSourceSupporter.SetDataSource(requestContext.Entity);
            }
        }
    }
}
