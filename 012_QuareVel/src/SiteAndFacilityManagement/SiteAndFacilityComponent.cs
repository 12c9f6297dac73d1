/*
 * Plugin component that offers sites, facilities and location types to the data exchange layer and
 * hands every export and import to a single SiteDataExchangeManager. The constructor sets the
 * plugin's identity and resource list. It also builds the registration set of the three types plus
 * a record description loaded from embedded XML. Setting Context registers the application context
 * factory with the unit of work and builds a fresh manager bound to it, so Context must be set
 * before any export or import call. Import entry points check their arguments and pass them on
 * unchanged, and the result-set import runs the three entity types in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using QuareVel.DataExchange;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Infrastructure;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;
using QuareVel.Plugin;
using QuareVel.Properties;
using QuareVel.ResourceManager;

namespace QuareVel.SiteAndFacilityManagement
{
    /// <summary>
    /// The plugin component
    /// </summary>
    public class SiteAndFacilityComponent : PluginBase, IProvideResources, IProvideDataExchangeRegistration, ISupportSiteFacilityManagement, IImportNativeEntities<Site>, IImportNativeEntities<Facility>, IImportNativeEntities<LocationType>, IImportDataExchangeResultSet
    {
        #region Fields
        /// <summary>
        /// Factory for application model contexts. The constructor guarantees it is non-null, it is
        /// registered with each unit of work assigned to Context, and it is handed to every manager
        /// built there.
        /// </summary>
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        /// <summary>
        /// Null until Context is first set, and replaced by a new instance on each later set, so
        /// every call below reaches the manager bound to the most recent unit of work.
        /// </summary>
        private SiteDataExchangeManager _siteDataExchangeManager;
        #endregion

        #region Logging
        /// <summary>
        /// Gets or sets the logger.
        /// </summary>
        /// <value>
        /// The logger.
        /// </value>
        protected readonly ILogger Logger;
        #endregion

        #region Context
        /// <summary>
        /// Backing field for Context; the getter returns null until the host assigns a unit of
        /// work.
        /// </summary>
        private UnitOfWork _context;

        /// <summary>
        /// Gets or sets the context.
        /// </summary>
        /// <value>
        /// The context.
        /// </value>
        public override UnitOfWork Context
        {
            get
            {
                return _context;
            }
            set
            {
                try
                {
                    // Stored before registration, so if Register throws, _context already holds
                    // the new value while _siteDataExchangeManager still refers to the previous
                    // manager, or is null on the first set.
                    _context = value;
                    // Registers the factory with the new unit of work before the manager is
                    // created. A null value fails here with an exception that is logged and
                    // rethrown.
                    _context.Register(_applicationContextFactory);

                    // One manager per assigned context; it receives the same factory and the new
                    // unit of work through its Context property.
                    _siteDataExchangeManager = new SiteDataExchangeManager(_applicationContextFactory)
                                                    {
                                                        Context = _context
                                                    };
                }
                catch (System.Exception ex)
                {
                    // Records the component's full type name with the exception. The bare throw
                    // that follows rethrows the original exception with its stack trace, so the
                    // host still sees the failure.
                    Logger.Error(ex, "Failure while setting context for plugin {0}.", GetType().FullName);
                    throw;
                }
            }
        }
        #endregion

        #region Resource providers

        /// <summary>
        /// Gets the resource providers.
        /// </summary>
        /// <value>
        /// The resource providers.
        /// </value>
        public List<System.Resources.ResourceManager> ResourceProviders { get; private set; }
        #endregion
        #region Constructors and destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SiteAndFacilityComponent"/> class.
        /// </summary>
        public SiteAndFacilityComponent() : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SiteAndFacilityComponent"/> class.
        /// </summary>
        /// <param name="applicationContextFactory">The application context factory.</param>
        public SiteAndFacilityComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
        {
            // The factory is required because every Context assignment registers it and passes it
            // to the manager.
            if (applicationContextFactory == null) throw new ArgumentNullException("applicationContextFactory");
            // Logger uses the site and facility management category, and the Context setter writes
            // to it on failure.
            Logger = LogFactory.Instance.Create(Log.SiteFacilityManagement);
            _applicationContextFactory = applicationContextFactory;

            // Name and Description are read from the application's localized resources.
            Name = AppResources.SiteAndFacilityDataExchangeComponent_SiteAndFacilityDataExchangeComponent_PluginName;
            Description = AppResources.SiteAndFacilityDataExchangeComponent_SiteAndFacilityDataExchangeComponent_PluginDescription;

            // Fingerprint identifies this component through the shared Signatures value.
            Fingerprint = Signatures.ComponentSiteFacilityManagement;

            // Only this assembly's Properties.Resources manager is offered to the resource system.
            ResourceProviders = new List<System.Resources.ResourceManager>
            {
                Properties.Resources.ResourceManager
            };

            // Registers the three exchangeable types and adds the record description from an XML
            // document embedded in this assembly. The string must match the embedded resource's
            // manifest name, which .NET builds from the default namespace and the folder path.
            DataExchangeRegistrationSet = new DataExchangeRegistrationSet()
                .AddType(typeof(Site))
                .AddType(typeof(Facility))
                .AddType(typeof(LocationType))
                .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(System.Reflection.Assembly.GetExecutingAssembly(), "QuareVel.SiteAndFacilityManagement.DataExchange.PluginDataDescription.xml"));
        }
        #endregion

        #region IProvideDataExchange Members

        /// <summary>
        /// Registration information for data exchange
        /// </summary>
        public DataExchangeRegistrationSet DataExchangeRegistrationSet
        {
            // Assigned once in the constructor; the private setter keeps callers from replacing
            // the set.
            get;
            private set;
        }
        #endregion

        #region Export data exchange
        /// <summary>
        /// Export site
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="entityPrefix"></param>
        /// <returns></returns>
        public DataExchangeEntity ExportSite(Guid siteId, string entityPrefix)
        {
            // Passes the id and prefix unchanged to the manager, which exists only after Context
            // has been set. The facility and location exports below follow the same rule.
            return _siteDataExchangeManager.ExportSite(siteId, entityPrefix);
        }

        /// <summary>
        /// Export facility
        /// </summary>
        /// <param name="facilityId"></param>
        /// <param name="entityPrefix"></param>
        /// <returns></returns>
        public DataExchangeEntity ExportFacility(Guid facilityId, string entityPrefix)
        {
            return _siteDataExchangeManager.ExportFacility(facilityId, entityPrefix);
        }

        /// <summary>
        /// Export location
        /// </summary>
        /// <param name="locationId"></param>
        /// <param name="entityPrefix"></param>
        /// <returns></returns>
        public DataExchangeEntity ExportLocation(Guid locationId, string entityPrefix)
        {
            return _siteDataExchangeManager.ExportLocation(locationId, entityPrefix);
        }

        #endregion

        #region Site
        /// <summary>
        /// Import the entity
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="entityMergeRegistrar"></param>
        /// <param name="sessionConfiguration"></param>
        /// <param name="dataExchangeTransmission"></param>
        /// <param name="eventLog"></param>
        /// <returns></returns>
        public Site ImportEntity(Site entity, IRegisterEntityMerge<Site> entityMergeRegistrar, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            // entity, sessionConfiguration, dataExchangeTransmission and eventLog must be
            // non-null. entityMergeRegistrar is not checked and reaches the manager as given, null
            // included.
            if (entity == null)
                throw new ArgumentNullException("entity");
            if (sessionConfiguration == null)
                throw new ArgumentNullException("sessionConfiguration");
            if (dataExchangeTransmission == null)
                throw new ArgumentNullException("dataExchangeTransmission");
            if (eventLog == null)
                throw new ArgumentNullException("eventLog");

            // The Site argument type selects the manager's site overload, and whatever it returns
            // is passed back as is.
            return _siteDataExchangeManager.ImportEntity(entity, entityMergeRegistrar, sessionConfiguration, dataExchangeTransmission, eventLog);
        }

        /// <summary>
        /// Import sites
        /// </summary>
        /// <param name="importerParameter"></param>
        public void ImportEntities(DataExchangeResultSetImporterParameter<Site> importerParameter)
        {
            // Only a null parameter object is rejected here; its contents are left to the manager.
            if (importerParameter == null)
                throw new ArgumentNullException("importerParameter");

            _siteDataExchangeManager.ImportEntities(importerParameter);
        }
        #endregion

        #region Facility
        /// <summary>
        /// Import the entity
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="entityMergeRegistrar"></param>
        /// <param name="sessionConfiguration"></param>
        /// <param name="dataExchangeTransmission"></param>
        /// <param name="eventLog"></param>
        /// <returns></returns>
        public Facility ImportEntity(Facility entity, IRegisterEntityMerge<Facility> entityMergeRegistrar, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            // Same checks as the site import, applied to facilities; entityMergeRegistrar again
            // goes through unchecked.
            if (entity == null)
                throw new ArgumentNullException("entity");
            if (sessionConfiguration == null)
                throw new ArgumentNullException("sessionConfiguration");
            if (dataExchangeTransmission == null)
                throw new ArgumentNullException("dataExchangeTransmission");
            if (eventLog == null)
                throw new ArgumentNullException("eventLog");

            // Overload resolution on Facility picks the manager's facility import.
            return _siteDataExchangeManager.ImportEntity(entity, entityMergeRegistrar, sessionConfiguration, dataExchangeTransmission, eventLog);
        }

        /// <summary>
        /// Import facilities
        /// </summary>
        /// <param name="importerParameter"></param>
        public void ImportEntities(DataExchangeResultSetImporterParameter<Facility> importerParameter)
        {
            if (importerParameter == null)
                throw new ArgumentNullException("importerParameter");

            _siteDataExchangeManager.ImportEntities(importerParameter);
        }
        #endregion

        #region LocationType
        /// <summary>
        /// Import the entity
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="entityMergeRegistrar"></param>
        /// <param name="sessionConfiguration"></param>
        /// <param name="dataExchangeTransmission"></param>
        /// <param name="eventLog"></param>
        /// <returns></returns>
        public LocationType ImportEntity(LocationType entity, IRegisterEntityMerge<LocationType> entityMergeRegistrar, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            // Same argument rules as the site and facility imports, for location types.
            if (entity == null)
                throw new ArgumentNullException("entity");
            if (sessionConfiguration == null)
                throw new ArgumentNullException("sessionConfiguration");
            if (dataExchangeTransmission == null)
                throw new ArgumentNullException("dataExchangeTransmission");
            if (eventLog == null)
                throw new ArgumentNullException("eventLog");

            // Overload resolution on LocationType picks the manager's location type import.
            return _siteDataExchangeManager.ImportEntity(entity, entityMergeRegistrar, sessionConfiguration, dataExchangeTransmission, eventLog);
        }

        /// <summary>
        /// Import location types
        /// </summary>
        /// <param name="importerParameter"></param>
        public void ImportEntities(DataExchangeResultSetImporterParameter<LocationType> importerParameter)
        {
            if (importerParameter == null)
                throw new ArgumentNullException("importerParameter");

            _siteDataExchangeManager.ImportEntities(importerParameter);
        }
        #endregion

        #region IImportDataExchangeResultSet

        /// <summary>
        /// Import content for a data exchange result set
        /// </summary>
        /// <param name="dataExchangeResultSet"></param>
        /// <param name="sessionConfiguration"></param>
        /// <param name="dataExchangeTransmission"></param>
        /// <param name="eventLog"></param>
        /// <returns>
        /// The processed types
        /// </returns>
        public Type[] ImportDataExchangeResultSet(DataExchangeResultSet dataExchangeResultSet, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            // All four arguments are required even when the result set is empty and nothing gets
            // imported.
            if (dataExchangeResultSet == null)
                throw new ArgumentNullException("dataExchangeResultSet");
            if (sessionConfiguration == null)
                throw new ArgumentNullException("sessionConfiguration");
            if (dataExchangeTransmission == null)
                throw new ArgumentNullException("dataExchangeTransmission");
            if (eventLog == null)
                throw new ArgumentNullException("eventLog");

            // All defined types
            var processedTypes = new[] { typeof(Site), typeof(Facility), typeof(LocationType) };

            // An empty result set skips all imports, yet the same three types are still returned,
            // so the caller treats them as handled either way.
            if (dataExchangeResultSet.Any())
            {
                // Import
                DatabaseResultSetImportHelper.Import<Site>(dataExchangeResultSet, sessionConfiguration, dataExchangeTransmission, eventLog, ImportEntities);
                // Each Import call receives the ImportEntities method group, which resolves to the
                // overload for its type argument. Sites are imported first, then location types,
                // then facilities. Facilities carry SiteId values that link to Site.Id, so the
                // sites are stored before the facilities that refer to them.
                DatabaseResultSetImportHelper.Import<LocationType>(dataExchangeResultSet, sessionConfiguration, dataExchangeTransmission, eventLog, ImportEntities);
                // Facilities come last in the fixed order, after both sites and location types.
                DatabaseResultSetImportHelper.Import<Facility>(dataExchangeResultSet, sessionConfiguration, dataExchangeTransmission, eventLog, ImportEntities);
            }

            // The fixed array lists every type this component handles, not just the types actually
            // present in the result set.
            return processedTypes;
        }
        #endregion
    }
}
