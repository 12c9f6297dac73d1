using System;
using System.Diagnostics.Contracts;
using QuareVel.DataPersistence;
using QuareVel.DataExchange.ResultSet;
using QuareVel.Events;
using QuareVel.Logging;
using QuareVel.Plugin;

namespace QuareVel.DataExchange.PathTrackLevel2
{
    /// <summary>
    /// Component to exchange data with pathTrack.Level2.
    /// </summary>
    public class PathTrackLevel2DataExchangeComponent : PluginBase, IExchangeDataExchangeResultSet
    {
        /// <summary>The default logger instance used for all pathTrack.Level2 data exchange related tasks.</summary>
        protected static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        /// <summary>The factory for the application model context.</summary>
        private readonly UnitOfWorkFactory<QuareVel.PersistenceLayer.IApplicationModelContext> _applicationContextFactory;

        /// <summary>The factory for the resource context.</summary>
        private readonly UnitOfWorkFactory<ResourceManager.PersistenceLayer.IResourceContext> _resourceContextFactory;

        /// <summary>Exporter instance which trys to write using pathTrack.Level2.</summary>
        private PathTrackLevel2Exporter _pathTrackLevel2Exporter;

        /// <summary>Backing field for <see cref="Context"/>.</summary>
        private UnitOfWork _context;

        /// <summary>
        /// Gets or sets the unit of work which should be used by the plugin.
        /// </summary>
        /// <value>The unit of work used to access the database.</value>
        /// <exception cref="System.Exception">Rethrows any exception raised while setting the context.</exception>
        public override UnitOfWork Context
        {
            get { return _context; }

            set
            {
                try
                {
                    // The field is assigned before registration, so if a Register call throws, the
                    // plugin keeps the new unit of work but no exporter tied to it.
                    _context = value;

                    // Register the PersistenceLayerTestResult context
                    _context.Register(_applicationContextFactory);
                    // The resource context is registered on the same unit of work as the
                    // application context, so both share one lifetime and one save.
                    _context.Register(_resourceContextFactory);

                    // Instantiate PathTrackLevel2Exporter
                    _pathTrackLevel2Exporter = new PathTrackLevel2Exporter
                    {
                        Context = _context
                    };
                }
                catch (System.Exception exception)
                {
                    Logger.Error(exception, "Failure while setting context for plugin {0}.", GetType().FullName);
                    // The failure is logged with the concrete plugin type and then rethrown
                    // unchanged, so the caller still sees the original exception.
                    throw;
                }
            }
        }

        /// <summary>Initializes a new instance of the <see cref="PathTrackLevel2DataExchangeComponent" /> class.</summary>
        public PathTrackLevel2DataExchangeComponent()
            : this(new UnitOfWorkFactory<QuareVel.PersistenceLayer.IApplicationModelContext>(QuareVel.PersistenceLayer.ApplicationModelContext.Create),
                  new UnitOfWorkFactory<ResourceManager.PersistenceLayer.IResourceContext>(ResourceManager.PersistenceLayer.ResourceContext.Create))
        {
        }

        /// <summary>Initializes a new instance of the <see cref="PathTrackLevel2DataExchangeComponent" /> class.</summary>
        /// <param name="applicationContextFactory">The application context factory.</param>
        /// <param name="resourceContextFactory">The resource context factory.</param>
        /// <exception cref="ArgumentNullException">Throws if either <paramref name="applicationContextFactory"/> or <paramref name="resourceContextFactory"/> is null.</exception>
        public PathTrackLevel2DataExchangeComponent(UnitOfWorkFactory<QuareVel.PersistenceLayer.IApplicationModelContext> applicationContextFactory,
                                                    UnitOfWorkFactory<ResourceManager.PersistenceLayer.IResourceContext> resourceContextFactory)
        {
            // Both factories are registered on each new unit of work in the Context setter, so a
            // null one would fail only later and far from its cause.
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null, "applicationContextFactory != null");
            Contract.Requires<ArgumentNullException>(resourceContextFactory != null, "resourceContextFactory != null");

            _applicationContextFactory = applicationContextFactory;
            _resourceContextFactory = resourceContextFactory;

            Name = "pathTrack.Level2";
            Description = "Data Exchange with pathTrack.Level2";
            // The fingerprint identifies this plugin among the loaded components, so it must stay
            // distinct from every other plugin's signature.
            Fingerprint = Signatures.DataExchangePathTrackLevel2;
        }

        /// <summary>
        /// Exchanges the provided resultset using pathTrack.Level2.
        /// </summary>
        /// <param name="resultSets">The resultset which should be exported.</param>
        /// <param name="sessionConfiguration">The session settings for the export.</param>
        /// <param name="dataExchangeTransmission">The data exchange transmission <see cref="DataExchangeTransmission"/> which is the transmission history entry.</param>
        /// <param name="eventLog">The event log which should be used to track events.</param>
        /// <returns>Successfull completion.</returns>
        /// <exception cref="ArgumentNullException">Throws if <paramref name="resultSets"/> is null.</exception>
        /// <exception cref="ArgumentNullException">Throws if <paramref name="sessionConfiguration"/> is null.</exception>
        /// <exception cref="ArgumentNullException">Throws if <paramref name="dataExchangeTransmission"/> is null.</exception>
        public ExchangeResult ExchangeResultSet(DataExchangeResultSet resultSets, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            // The event log is not checked here, and it is passed on to the exporter as it is.
            Contract.Requires<ArgumentNullException>(resultSets != null, "resultSets != null");
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null, "sessionConfiguration != null");
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null, "dataExchangeTransmission != null");

            // Until Context has been set, no exporter exists and the call reports Failure instead of
            // throwing.
            return _pathTrackLevel2Exporter == null ? ExchangeResult.Failure : _pathTrackLevel2Exporter.ExchangeResultSet(resultSets, sessionConfiguration, dataExchangeTransmission, eventLog);
        }
    }
}
