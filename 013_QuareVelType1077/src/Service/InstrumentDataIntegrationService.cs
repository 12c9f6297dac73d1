namespace QuareVel.Type1077.Service
{
    using System;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using QuareVel.DataExchange;
    using QuareVel.DataExchange.Factories;
    using QuareVel.DataExchange.PersistenceLayer;
    using QuareVel.DataExchange.ResultSet;
    using QuareVel.DataPersistence;
    using QuareVel.Events;
    using QuareVel.Exception;
    using QuareVel.Logging;
    using QuareVel.SystemConfiguration;
    using QuareVel.Type1077.Properties;
    using QuareVel.UserInterface;

    /// <summary>
    /// Stores the entities downloaded from an instrument in the database: every installed component
    /// imports the entities it knows, and the import is recorded as a data exchange transmission.
    /// </summary>
    internal class InstrumentDataIntegrationService : IProvideProgressInformation
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataIntegrationService);

        #region Progressing Event

        /// <summary>
        /// Occurs when progress information updated.
        /// </summary>
        public event EventHandler<ProgressingEventArgs> Progressing;

        #endregion Progressing Event

        /// <summary>
        /// Imports the result set into the database.
        /// </summary>
        /// <param name="dataExchangeResultSet">The entities downloaded from the instrument.</param>
        /// <param name="eventLog">The event log.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <exception cref="InvalidOperationException">A component failed to import its entities.</exception>
        public async Task IntegrateDataExchangeResultSet(DataExchangeResultSet dataExchangeResultSet, EventLog eventLog, CancellationToken cancellationToken)
        {
            Contract.Requires<ArgumentNullException>(dataExchangeResultSet != null, "dataExchangeResultSet != null");
            Contract.Requires<ArgumentNullException>(eventLog != null, "eventLog != null");

            await Task.Factory.StartNew(
                () =>
                {
                    if (this.Progressing != null)
                    {
                        this.Progressing(this, new ProgressingEventArgs(1) { OverallStepDescription = Resources.InstrumentDataDownload_ImportingData, CurrentStepDescription = Resources.InstrumentDataDownload_ImportingTests, CurrentStep = 1 });
                    }

                    using (var context = new UnitOfWork())
                    {
                        context.Register(new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create));
                        var transmission = DataExchangeTransmissionFactory.Create(Signatures.ComponentCoreType1077, DataExchangeType.Import, SystemConfigurationManager.Instance.GetLoggedInUserId());
                        var result = new DatabaseResultSetImporter { Context = context }.ExchangeResultSet(dataExchangeResultSet, new DataExchangeSessionConfiguration(), transmission, eventLog);

                        // A transmission is stored only when an entity was recorded as exchanged.
                        if (transmission.DataExchangeEntities != null && transmission.DataExchangeEntities.Any())
                        {
                            context.GetUnitOfWork<IDataExchangeContext>().Add(transmission);
                        }

                        context.Save();
                        if (result == ExchangeResult.Failure)
                        {
                            Logger.Error("The instrument data haven't been imported completely.");
                            EventLogHelper.Add(eventLog, EventSeverity.Error, Resources.InstrumentDataDownload_FlashDataImportFailure);
                            throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(Resources.InstrumentDataDownload_FlashDataImportFailure);
                        }

                        EventLogHelper.Add(eventLog, EventSeverity.Information, Resources.InstrumentDataDownload_FlashDataImportCompleted);
                    }
                },
                cancellationToken);
        }
    }
}
