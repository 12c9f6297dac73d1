/*
 * Holds the five unit-of-work factories this integration service needs. Once a UnitOfWork is
 * assigned through Context, it registers them with that unit of work and builds a configuration
 * acquisition service and two repositories on it. The parameterless constructor wires the default
 * factories, and the other constructor accepts substitutes. Context must be set before anything
 * uses the repositories or the sub-service, because those fields stay null until then.
 */
using System;
using System.Diagnostics.Contracts;
using QuareVel.DataPersistence;
using QuareVel.DataExchange.PersistenceLayer;
using QuareVel.DataExchange;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;
using QuareVel.Type1077.PersistenceLayer;
using QuareVel.Type1077.Service;
using QuareVel.InstrumentManagement;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.SystemConfiguration.PersistenceLayer;


namespace QuareVel.Type1077
{
    public class Type1077DataIntegrationService 
    {
        /// <summary>
        /// Static, so one logger is shared by every instance; it is used only to record failures in
        /// the Context setter.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataIntegrationService);
        
        /// <summary>
        /// Each factory gets the matching context type's Create method, so this path always uses
        /// the default data-exchange, Type 1077, application model, resource and system
        /// configuration contexts.
        /// </summary>
        public Type1077DataIntegrationService()
            : this(
                    new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create),
                    new UnitOfWorkFactory<IType1077Context>(Type1077Context.Create),
                    new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                    new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create),
                    new UnitOfWorkFactory<ISystemConfigurationContext>(SystemConfigurationContext.Create)
                  )
        {
        }

        public Type1077DataIntegrationService(UnitOfWorkFactory<IDataExchangeContext> dataExchangeContextFactory,
                                              UnitOfWorkFactory<IType1077Context> type1077ContextFactory,
                                              UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
                                              UnitOfWorkFactory<IResourceContext> resourceContextFactory,
                                              UnitOfWorkFactory<ISystemConfigurationContext> systemConfigurationContextFactory
            )
        {
            // All five factories must be non-null, because the Context setter registers each of
            // them and passes three on to the configuration acquisition service.
            Contract.Requires<ArgumentNullException>(dataExchangeContextFactory != null, "dataExchangeContextFactory != null");
            Contract.Requires<ArgumentNullException>(type1077ContextFactory != null, "type1077ContextFactory != null");
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null, "applicationContextFactory != null");
            Contract.Requires<ArgumentNullException>(resourceContextFactory != null, "resourceContextFactory != null");
            Contract.Requires<ArgumentNullException>(systemConfigurationContextFactory != null, "systemConfigurationContextFactory != null");

            _dataExchangeContextFactory = dataExchangeContextFactory;
            _type1077ContextFactory = type1077ContextFactory;
            _applicationContextFactory = applicationContextFactory;
            _resourceContextFactory = resourceContextFactory;
            _systemConfigurationContextFactory = systemConfigurationContextFactory;
        }
        
        private readonly UnitOfWorkFactory<IDataExchangeContext> _dataExchangeContextFactory;
        private readonly UnitOfWorkFactory<IType1077Context> _type1077ContextFactory;
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private readonly UnitOfWorkFactory<IResourceContext> _resourceContextFactory;
        private readonly UnitOfWorkFactory<ISystemConfigurationContext> _systemConfigurationContextFactory;

        /// <summary>
        /// These three stay null until Context is set and are rebuilt on every successful set, so
        /// they follow the latest unit of work.
        /// </summary>
        private Repository<IApplicationModelContext, Instrument> _instrumentRepository;
        private Repository<IDataExchangeContext, DataExchangeTransmission> _dataExchangeTransmissionRepository;
        private ConfigurationAcquisitionService _configurationAcquisitionService;

        private UnitOfWork _context;
        /// <summary>
        /// The getter returns whatever was last assigned, and null before the first set.
        /// </summary>
        public UnitOfWork Context
        {
            get
            {
                return _context;
            }
            set
            {
                try
                {
                    // The new value is stored before registration. If a later step throws,
                    // _context already points at the new value while the dependent fields may
                    // still belong to the previous one. A null value fails at the first Register
                    // call and goes through the catch block.
                    _context = value;
                    _context.Register(_dataExchangeContextFactory);
                    _context.Register(_type1077ContextFactory);
                    _context.Register(_applicationContextFactory);
                    _context.Register(_resourceContextFactory);
                    _context.Register(_systemConfigurationContextFactory);

                    // Built after all factories are registered and given the same unit of work, so
                    // it shares this service's contexts. It receives only the application model,
                    // resource and system configuration factories.
                    _configurationAcquisitionService = new ConfigurationAcquisitionService(_applicationContextFactory, _resourceContextFactory, _systemConfigurationContextFactory)
                    {
                        Context = _context
                    };
                    _dataExchangeTransmissionRepository = new Repository<IDataExchangeContext, DataExchangeTransmission>(_context);
                    _instrumentRepository = new Repository<IApplicationModelContext, Instrument>(_context);

                }
                catch (System.Exception e)
                {
                    // Logs with the runtime type's full name, then rethrows with throw; so the
                    // caller sees the original exception and stack trace.
                    Logger.Error(e, "Failure while setting context for plugin {0}.", GetType().FullName);
                    throw;
                }
            }
        }
    }
}
