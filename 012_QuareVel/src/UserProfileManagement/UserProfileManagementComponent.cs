/*
 * A plugin component for user profile management. Its constructor sets its name, description,
 * fingerprint, resource managers and data-exchange registration for the User and UserProfile
 * types. Setting Context registers the factory on the unit of work and creates a
 * UserProfileDataExchangeManager bound to it. Every export and import call is forwarded to that
 * manager, so Context must be set before any of them, or the null manager field throws.
 * ImportDataExchangeResultSet goes through DatabaseResultSetImportHelper.Import, which is given
 * this component's ImportEntities as a callback, and that call reaches the manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using QuareVel.DataPersistence;
using QuareVel.DataExchange;
using QuareVel.DataExchange.ResultSet;
using QuareVel.Events;
using QuareVel.Infrastructure;
using QuareVel.Logging;
using QuareVel.Plugin;
using QuareVel.Properties;
using QuareVel.PersistenceLayer;
using QuareVel.ResourceManager;

namespace QuareVel.UserProfileManagement
{
    public class UserProfileManagementComponent : PluginBase, IProvideResources, IProvideDataExchangeRegistration, ISupportUserProfileManagement, IImportNativeEntities<User>, IImportDataExchangeResultSet 
    {
        #region Constructor

        /// <summary>
        /// Each instance creates its own logger in the constructor, while the manager uses a static
        /// one for the same log category.
        /// </summary>
        protected readonly ILogger Logger;
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;

        public UserProfileManagementComponent() : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create))
        {
        }

        public UserProfileManagementComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
        {
            // The factory is checked before any other setup, so a null argument leaves no partly
            // built component.
            if (applicationContextFactory == null) throw new ArgumentNullException("applicationContextFactory");

            Logger = LogFactory.Instance.Create(Log.UserProfileManagement);
            
            _applicationContextFactory = applicationContextFactory;
       
            Name = AppResources.UserProfileManagementComponent_ComponentName;
            Description = AppResources.UserProfileManagementComponent_ComponentDescription;

            // The fingerprint and the data-exchange registration below are set once here. Their
            // properties have private setters.
            Fingerprint = Signatures.ComponentUserProfileManagement;

            // Xml resource files
            ResourceProviders = new List<System.Resources.ResourceManager>
                                    {
                                        QuareVel.ResourceManager.ComponentResourceManagementBase<Resources>.Instance.ResourceManager
                                    };
            
            // Data exchange
            DataExchangeRegistrationSet = new DataExchangeRegistrationSet()
                .AddType(typeof(User))
                .AddType(typeof(UserProfile))
                .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(),
                                                                            "QuareVel.UserProfileManagement.DataExchange.PluginDataDescription.xml"));
        }
        #endregion
        
        #region IProvideResources

        public List<System.Resources.ResourceManager> ResourceProviders { get; private set; }

        #endregion
        
        #region IProvideDataExchangeRegistration

        /// <summary>
        /// This holds the User and UserProfile types plus the record description loaded from the
        /// XML document embedded in this assembly.
        /// </summary>
        public DataExchangeRegistrationSet DataExchangeRegistrationSet { get; private set; }
        #endregion

        #region Context
        
        /// <summary>
        /// This is null until Context is assigned, and it is replaced with a new manager on every
        /// assignment.
        /// </summary>
        private UserProfileDataExchangeManager _dataExchangeManager;
        private UnitOfWork _context;
        public override UnitOfWork Context
        {
            get { return _context; }
            set
            {
                try
                {
                    _context = value;
                    // The factory is registered here first. The manager's own Context setter then
                    // registers the same factory on the same unit of work again.
                    _context.Register(_applicationContextFactory);
                    
                    // The manager receives the component's factory and current unit of work, so
                    // both query through the same context.
                    _dataExchangeManager = new UserProfileDataExchangeManager(_applicationContextFactory) { Context = _context };
                }
                catch (System.Exception exception)
                {
                    Logger.Error(exception, "Failure while setting context for plugin {0}.", GetType().FullName);
                    throw;
                }
            }
        }
        #endregion
        #region Data exchange
        
        #region Export

        public string GetRemoteLoginId(Guid userAccountId)
        {
            // Forwarded as is, including the empty-string result for an unknown user.
            return _dataExchangeManager.GetRemoteLoginId(userAccountId);
        }

        public DataExchangeEntity ExporUserAccount(Guid userAccountId, string entityPrefix)
        {
            // Forwarded as is, including the null result when no user has the given Id.
            return _dataExchangeManager.ExporUserAccount(userAccountId, entityPrefix);
        }
        #endregion

        #region Import

        public User ImportEntity(User entity, IRegisterEntityMerge<User> entityMergeRegistrar, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            // These null checks repeat the manager's own, so bad arguments fail here, before the
            // call is forwarded.
            if (entity == null) throw new ArgumentNullException("entity");
            if (sessionConfiguration == null) throw new ArgumentNullException("sessionConfiguration");
            if (dataExchangeTransmission == null) throw new ArgumentNullException("dataExchangeTransmission");
            if (eventLog == null) throw new ArgumentNullException("eventLog");

            return _dataExchangeManager.ImportEntity(entity, entityMergeRegistrar, sessionConfiguration, dataExchangeTransmission, eventLog);
        }

        public void ImportEntities(DataExchangeResultSetImporterParameter<User> importerParameter)
        {
            if (importerParameter == null) throw new ArgumentNullException("importerParameter");

            _dataExchangeManager.ImportEntities(importerParameter);
        }

        public Type[] ImportDataExchangeResultSet(DataExchangeResultSet dataExchangeResultSet, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            if (dataExchangeResultSet == null) throw new ArgumentNullException("dataExchangeResultSet");
            if (sessionConfiguration == null) throw new ArgumentNullException("sessionConfiguration");
            if (dataExchangeTransmission == null) throw new ArgumentNullException("dataExchangeTransmission");
            if (eventLog == null) throw new ArgumentNullException("eventLog");

            // User is the only type this component reports as importable from a result set.
            var supportedImportTypes = new[]
            {
                typeof(User)
            };

            // The helper is called only for a non-empty result set, but the supported types are
            // returned in either case.
            if (dataExchangeResultSet.Any())
            {
                // The ImportEntities method group is passed as the callback, which leads to the
                // manager and then to DatabaseResultSetImportHelper.ImportEntities.
                DatabaseResultSetImportHelper.Import<User>(dataExchangeResultSet, sessionConfiguration, dataExchangeTransmission, eventLog, ImportEntities);
            }

            return supportedImportTypes;
        }
        
        #endregion
        
        #endregion
    }
}
