/*
 * A plugin that passes data-exchange result sets on to a HearingCoachExporter, which does the
 * exporting. The constructor keeps four unit-of-work factories and sets the plugin's name,
 * description, fingerprint and resource provider. Setting Context registers all four factories
 * with the given unit of work and builds a new exporter bound to it. ExchangeResultSet checks its
 * arguments and forwards them to that exporter, so Context must be set before an exchange does any
 * work.
 */
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Resources;
using QuareVel.DataExchange.PersistenceLayer;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Infrastructure;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;
using QuareVel.Plugin;
using QuareVel.ResourceManager;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.SystemConfiguration.PersistenceLayer;

namespace QuareVel.DataExchange.HearingCoach
{
    public class HearingCoachDataExchangeComponent : PluginBase, IProvideResources, IExchangeDataExchangeResultSet
    {
        /// <summary>
        /// One logger is shared by all instances and writes under the data-exchange log category.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);
        private readonly UnitOfWorkFactory<IDataExchangeContext> _dataExchangeContextFactory;
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private readonly UnitOfWorkFactory<IResourceContext> _resourceContextFactory;
        private readonly UnitOfWorkFactory<ISystemConfigurationContext> _systemConfigurationContextFactory;

        /// <summary>
        /// Stays null until Context is first set, and is replaced by a new exporter on each later
        /// set.
        /// </summary>
        private HearingCoachExporter _hearingCoachExporter;
        private UnitOfWork _context;


        public override UnitOfWork Context
        {
            get { return _context; }
            set
            {
                try
                { 
                    // The field is assigned before the registrations, so if a Register call
                    // throws, _context already holds the new value while the exporter is still the
                    // previous one or null.
                    _context = value;
                    _context.Register(_dataExchangeContextFactory);
                    _context.Register(_applicationContextFactory);
                    _context.Register(_resourceContextFactory);
                    _context.Register(_systemConfigurationContextFactory);

                    // The exporter gets the same data-exchange factory that was just registered,
                    // plus the same unit of work, so both work against one shared context.
                    _hearingCoachExporter = new HearingCoachExporter(_dataExchangeContextFactory) {Context = _context};
                }
                catch (System.Exception exception)
                {
                    // The log message names the plugin's runtime type, and the rethrow still
                    // passes the failure to the caller.
                    Logger.Error(exception, "Failure while setting context for plugin {0}.", GetType().FullName);
                    throw;
                }
            }

        }

        /// <summary>
        /// The parameterless constructor builds each factory from its context type's Create method
        /// and chains to the injecting constructor below.
        /// </summary>
        public HearingCoachDataExchangeComponent()
            : this(new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create),
                new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create),
                new UnitOfWorkFactory<ISystemConfigurationContext>(SystemConfigurationContext.Create)) { }

        public HearingCoachDataExchangeComponent(UnitOfWorkFactory<IDataExchangeContext> dataExchangeContextFactory, UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<IResourceContext> resourceContextFactory, UnitOfWorkFactory<ISystemConfigurationContext> systemConfigurationContextFactory)
        {
            // Each factory must be non-null, because the Context setter registers all four.
            Contract.Requires<System.ArgumentNullException>(dataExchangeContextFactory != null);
            Contract.Requires<System.ArgumentNullException>(applicationContextFactory != null);
            Contract.Requires<System.ArgumentNullException>(resourceContextFactory != null);
            Contract.Requires<System.ArgumentNullException>(systemConfigurationContextFactory != null);

            _dataExchangeContextFactory = dataExchangeContextFactory;
            _applicationContextFactory = applicationContextFactory;
            _resourceContextFactory = resourceContextFactory;
            _systemConfigurationContextFactory = systemConfigurationContextFactory;

            Name = "Hearing.Coach";
            Description = "Exchanges data in CSV format";
            Fingerprint = Signatures.DataExchangeHearingCoach;
            // Exposes exactly one resource manager, the shared instance for
            // QuareVel.Properties.Resources.
            ResourceProviders = new List<System.Resources.ResourceManager> { ComponentResourceManagementBase<QuareVel.Properties.Resources>.Instance.ResourceManager };
        }

        /// <summary>
        /// The protected setter lets a subclass replace the provider list after construction.
        /// </summary>
        public List<System.Resources.ResourceManager> ResourceProviders { get; protected set; }
        public ExchangeResult ExchangeResultSet(DataExchangeResultSet resultSets, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            Contract.Requires<System.ArgumentNullException>(resultSets != null);
            Contract.Requires<System.ArgumentNullException>(sessionConfiguration != null);
            // eventLog is not checked, and it is passed on to the exporter as given, possibly
            // null.
            Contract.Requires<System.ArgumentNullException>(dataExchangeTransmission != null);

            // Until Context has been set there is no exporter, so an exchange does nothing and
            // still reports ExchangeResult.Successfully rather than failing.
            return (_hearingCoachExporter != null)
                ? _hearingCoachExporter.ExchangeResultSet(resultSets, sessionConfiguration, dataExchangeTransmission, eventLog)
                : ExchangeResult.Successfully;
        }
    }
}
