namespace QuareVel.Automaton.Command
{
    using System;
    using System.Diagnostics.Contracts;

    using Infrastructure;
    using UserInterface.ModelViewController;

    /// <summary>
    ///     Command that handles to update a data source.
    /// </summary>
    /// <typeparam name="T"> Type parameter that defines the concrete type of data that is stored with the data source. </typeparam>
    public class UpdateEntityDataSourceCommand<T> : CommandBase where T : class, new()
    {
        /// <summary>
        ///     The data source consumer.
        /// </summary>
        private readonly IConsumeDataSource<T> dataSourceConsumer;

        /// <summary>
        ///     The data source provider
        /// </summary>
        private readonly IProvideDataSource<T> dataSourceProvider;

        /// <summary>
        ///     Initializes a new instance of the <see cref="UpdateEntityDataSourceCommand{T}" /> class.
        /// </summary>
        /// <param name="dataSourceConsumer">
        ///     The data source consumer.
        /// </param>
        /// <param name="dataSourceProvider">
        ///     The data source provider.
        /// </param>
        public UpdateEntityDataSourceCommand(IConsumeDataSource<T> dataSourceConsumer, IProvideDataSource<T> dataSourceProvider)
        {
            Contract.Requires<ArgumentNullException>(dataSourceConsumer != null);
            Contract.Requires<ArgumentNullException>(dataSourceProvider != null);

            Name = $"UpdateEntityDataSourceCommand<{typeof(T)}>";
            this.dataSourceConsumer = dataSourceConsumer;
            this.dataSourceProvider = dataSourceProvider;
        }

        /// <summary>
        ///     Executes this command.
        /// </summary>
        public override void Execute()
        {
            // TriggerEventArgs must be set; only an EntityIdTriggerContext leads to a lookup.
            var requestContext = TriggerEventArgs.TriggerContext as EntityIdTriggerContext;
            if (requestContext != null)
            {
                // A context without an id leaves the consumer's data source unchanged.
                if (requestContext.EntityId != null)
                {
                    T entity;
                    dataSourceProvider.Get(requestContext.EntityId.Value, out entity);

                    // Whatever Get wrote to entity is handed on without a check, including null.
                    dataSourceConsumer.SetDataSource(entity);
                }
            }
        }
    }
}
