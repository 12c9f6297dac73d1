using System;
using System.Linq;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataExchange.Factories;
using QuareVel.DataExchange.GDT;
using QuareVel.PatientManagement.DataExchange;
using QuareVel.SystemConfiguration;
using QuareVel.DataPersistence;
using QuareVel.DataExchange.PersistenceLayer;
using QuareVel.Properties;
using System.Threading;
using QuareVel.Events;
using System.Diagnostics.Contracts;

namespace QuareVel.DataExchange.Noah
{
    /// <summary>
    /// A view model which provides the data exchange for the Noah data exchange dialog
    /// </summary>
    public class NoahDataExchangeViewModel : GdtDataExchangeViewModel
    {
        /// <summary>Extension of the files generated for any Noah export.</summary>
        private const string NoahFileExtension = ".xml";
        /// <summary>
        /// Every export opens its own unit of work and registers this factory on it.
        /// </summary>
        private readonly UnitOfWorkFactory<IDataExchangeContext> _dataExchangeContextFactory;

        public override string DefaultPath
        {
            // Exports go to the current user's desktop by default.
            get { return Environment.GetFolderPath(Environment.SpecialFolder.Desktop); }
        }

        /// <summary>
        /// Gets the default filename used for exports.
        /// </summary>
        /// <value>The default filename.</value>
        public override string DefaultFilename
        {
            // For example, 2024-03-05 14:07:09.123 gives "20240305-140709-123-Mira.xml". The
            // milliseconds keep exports made within the same second apart.
            get { return string.Format("{0:yyyy}{0:MM}{0:dd}-{0:HH}{0:mm}{0:ss}-{0:fff}-Mira.xml", DateTime.Now); }
        }

        /// <summary>
        /// Gets the default extension used for exports.
        /// </summary>
        /// <value>The default extension, including the punctuation.</value>
        public override string DefaultExtension
        {
            get { return NoahFileExtension; }
        }

        /// <summary>Initializes a new instance of the <see cref="NoahDataExchangeViewModel" /> class.</summary>
        /// <param name="dataExchangeContextFactory">The data exchange context factory.</param>
        /// <exception cref="System.ArgumentNullException">Throws if <paramref name="dataExchangeContextFactory"/> is null.</exception>
        public NoahDataExchangeViewModel(UnitOfWorkFactory<IDataExchangeContext> dataExchangeContextFactory)
        {
            Contract.Requires<ArgumentNullException>(dataExchangeContextFactory != null, "dataExchangeContextFactory != null");
            _dataExchangeContextFactory = dataExchangeContextFactory;

            // The source selectors are set up once, when the view model is built. The meaning of
            // the flag lies in the base class.
            SetupDataExchangeSourceSelectors(true);
        }

        /// <summary>
        /// Exports the selected entities of the view.
        /// </summary>
        /// <param name="filename">The filename which will be used for the export.</param>
        /// <param name="dataExchangeSourceSelector">The data exchange source selector used for the export.</param>
        /// <param name="cancellationTokenSource">The cancellation token source which can be used to stop the export.</param>
        protected override void ExportSelectedEntities(string filename, DataExchangeSourceSelector dataExchangeSourceSelector, CancellationTokenSource cancellationTokenSource)
        {
            // A fresh event log is created for each export, so messages from an earlier run are
            // not carried over.
            EventLog = EventLogHelper.Create();
            try
            {
                var dataExchangeTransmission = DataExchangeTransmissionFactory.Create(
                                                                                       Signatures.DataExchangeNoah,
                                                                                       DataExchangeType.Export,
                                                                                       SystemConfigurationManager.Instance.GetLoggedInUserId()
                                                                             );

                var sessionConfiguration = new DataExchangeSessionConfiguration();
                // The result set, the export and the transmission record all share one unit of
                // work, which is saved once at the end.
                using (var context = new UnitOfWork())
                {
                    context.Register(_dataExchangeContextFactory);
                    var dbContext = context.GetUnitOfWork<IDataExchangeContext>();

                    // Create DataExchangeResultSet
                    var resultSet = new PatientDataExchangeManager
                                    {
                                        Context = context
                                    }.GetDataExchangeResultSet(
                                                               dataExchangeSourceSelector,
                                                               ExportParameterSet,
                                                               Signatures.DataExchangeNoah,
                                                               EventLog
                                                              );

                    // Exchange resultset
                    var exporter = new NoahXmlExporter
                                   {
                                       Context = context,
                                       FileName = filename
                                   };
                    exporter.ExchangeResultSet(resultSet, sessionConfiguration, dataExchangeTransmission, EventLog);

                    // A transmission is stored only if at least one entity was recorded as
                    // exchanged, so empty exports leave no history entry.
                    if (dataExchangeTransmission.DataExchangeEntities != null && dataExchangeTransmission.DataExchangeEntities.Any())
                        dbContext.Add(dataExchangeTransmission);

                    // Save runs even when nothing was added, because the exporter may have changed
                    // entities tracked by the same context.
                    context.Save();
                }
            }
            catch (System.Exception ex)
            {
                EventLogHelper.Add(EventLog, EventSeverity.Error, string.Format(AppResources.Export_FailureWhileExportingData, ex.Message), ex);
                // On failure the error is logged and the operation is cancelled through the token
                // source instead of throwing, so the caller learns of the failure through
                // cancellation.
                cancellationTokenSource.Cancel();
            }
        }
    }
}
