using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Resources;
using Microsoft.Win32;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataExchange.Services;
using QuareVel.DataExchange.Contracts.Services;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Infrastructure;
using QuareVel.Logging;
using QuareVel.Plugin;
using QuareVel.PersistenceLayer;
using QuareVel.ProcessCommunication;
using QuareVel.ProcessManagement;
using QuareVel.RegistryManagement;
using QuareVel.ResourceManager.PersistenceLayer;

namespace QuareVel.DataExchange.Noah
{
    /// <summary>
    /// Component to exchange data in the Noah xml format.
    /// </summary>
    public class NoahXmlDataExchangeComponent : PluginBase, IProvideResources, IExchangeDataExchangeResultSet
    {
        /// <summary>The default logger instance used for all Noah data exchange related tasks.</summary>
        protected static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        /// <summary>The factory for the application model context.</summary>
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;

        /// <summary>The factory for the resource context.</summary>
        private readonly UnitOfWorkFactory<IResourceContext> _resourceContextFactory;

        /// <summary>Exporter instance which writes the Noah xml format.</summary>
        private NoahXmlExporter _xmlExporter;

        /// <summary>Backing field for <see cref="Context"/>.</summary>
        private UnitOfWork _context;

        /// <summary>
        /// Gets or sets the unit of work which should be used by the plugin.
        /// </summary>
        /// <value>The unit of work used to access the database.</value>
        /// <exception cref="Exception">Rethrows any exception raised while setting the context.</exception>
        public override UnitOfWork Context
        {
            get { return _context; }

            set
            {
                try
                {
                    // The field is set before anything is registered, so a failure below leaves
                    // the new unit of work in place without a new exporter.
                    _context = value;

                    // Register the PersistenceLayerTestResult context
                    _context.Register(_applicationContextFactory);
                    // The application and resource contexts are both registered on the incoming
                    // unit of work before the exporter gets it.
                    _context.Register(_resourceContextFactory);

                    // Instantiate NoahXmlExporter
                    _xmlExporter = new NoahXmlExporter(new XmlNamedPipeCommunicationService(Signatures.DefaultNoahNamedPipeName), new WindowsProcessStartingService(), new MarkEntitiesAsExportedService(), RegistryHelper.CreateMiraHKeyLocalMachineRegistryHelper(RegistryView.Registry32))
                    {
                        Context = _context
                    };
                }
                catch (System.Exception exception)
                {
                    // The failure is logged with the concrete type name and then rethrown, so
                    // plugin loading sees the original exception.
                    Logger.Error(exception, "Failure while setting context for plugin {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        /// <summary>Initializes a new instance of the <see cref="NoahXmlDataExchangeComponent" /> class.</summary>
        public NoahXmlDataExchangeComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                  new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create))
        {
        }

        /// <summary>Initializes a new instance of the <see cref="NoahXmlDataExchangeComponent" /> class.</summary>
        /// <param name="applicationContextFactory">The application context factory.</param>
        /// <param name="resourceContextFactory">The resource context factory.</param>
        /// <exception cref="ArgumentNullException">Throws if either <paramref name="applicationContextFactory"/> or <paramref name="resourceContextFactory"/> is null.</exception>
        public NoahXmlDataExchangeComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
                                                    UnitOfWorkFactory<IResourceContext> resourceContextFactory)
        {
            // Both factories are only used later in the Context setter, so they are checked here
            // to fail at construction time.
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null, "applicationContextFactory != null");
            Contract.Requires<ArgumentNullException>(resourceContextFactory != null, "resourceContextFactory != null");

            _applicationContextFactory = applicationContextFactory;
            _resourceContextFactory = resourceContextFactory;

            // Plugin Information
            Name = DataExchange.Properties.DataExchangeResources.PathTrackXmlComponent_ComponentName;
            Description = DataExchange.Properties.DataExchangeResources.PathTrackXmlComponent_ComponentDescription;
            // The fingerprint is set to the same Noah signature that the dialog view model uses
            // for its transmission history and result set.
            Fingerprint = Signatures.DataExchangeNoah;

            // Add resource
            ResourceProviders = new List<System.Resources.ResourceManager>
            {
                ResourceManager.ComponentResourceManagementBase<QuareVel.Properties.Resources>.Instance.ResourceManager
            };
        }

        /// <summary>
        /// Gets the resource providers which are loaded and used to retrieve resources from launch of the program.
        /// </summary>
        /// <value>The resource providers.</value>
        public List<System.Resources.ResourceManager> ResourceProviders { get; protected set; }

        /// <summary>
        /// Exports the provided resultset using the Noah xml exporter.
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
            Contract.Requires<ArgumentNullException>(resultSets != null, "resultSets != null");
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null, "sessionConfiguration != null");
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null, "dataExchangeTransmission != null");

            // Exporting before Context has been assigned reports Failure, because the exporter is
            // only created in the setter.
            return _xmlExporter == null ? ExchangeResult.Failure : _xmlExporter.ExchangeResultSet(resultSets, sessionConfiguration, dataExchangeTransmission, eventLog);
        }
    }
}
