/*
 * Moves sites, facilities and location types between the application database and the data
 * exchange format. The Export methods look up one record by id and convert it to a
 * DataExchangeEntity, the Get methods return whole tables, and the three ImportEntity overloads
 * create or update records from incoming entities. All repository access goes through the unit of
 * work assigned to Context, and the repository fields stay null until that assignment, so Context
 * must be set before any other member is used. Import changes are saved per entity only when the
 * system's import store strategy is pessimistic. Order matters across imports: a facility is
 * skipped unless its site already exists, and its location type links resolve only to location
 * types already stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.DataExchange;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Infrastructure;
using QuareVel.PersistenceLayer;
using QuareVel.SystemConfiguration;
using DomainModel = QuareVel.SiteAndFacilityManagement;
using JetBrains.Annotations;
using QuareVel.Logging;

namespace QuareVel.SiteAndFacilityManagement
{
    /// <summary>
    ///   Class SiteDataExchangeManager.
    /// </summary>
    [UsedImplicitly]
    public class SiteDataExchangeManager : ISupportSiteFacilityManagement, IImportNativeEntities<DomainModel.LocationType>, IImportNativeEntities<Facility>, IImportNativeEntities<Site>
    {
        /// <summary>
        /// Shared by all instances; import and context failures are written here with their
        /// exception before being rethrown.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.SiteFacilityManagement);

        /// <summary>
        /// This is not a data context itself: it is registered with each unit of work assigned to
        /// Context, so that the repositories built there can resolve an IApplicationModelContext.
        /// </summary>
        [NotNull]
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        /// <summary>
        /// These three repositories are rebuilt on every Context assignment, so they always work
        /// against the most recently assigned unit of work.
        /// </summary>
        private Repository<IApplicationModelContext, Site> _siteRepository;
        private Repository<IApplicationModelContext, Facility> _facilityRepository;
        private Repository<IApplicationModelContext, DomainModel.LocationType> _locationTypeRepository;

        /// <summary>
        /// The single unit of work shared by all three repositories; calling Save on it writes
        /// every pending change from all of them at once.
        /// </summary>
        private UnitOfWork _context;
        /// <summary>
        /// Built once in the constructor and reused by every facility query, so a facility arrives
        /// with its LocationTypes and Site navigation properties loaded. Facility import relies on
        /// LocationTypes being loaded to compare and edit the links.
        /// </summary>
        private readonly NavigationPropertyIncluder _facilityIncludes;

        /// <summary>
        /// Gets or sets the context.
        /// </summary>
        /// <value>
        /// The context.
        /// </value>
        public UnitOfWork Context
        {
            get { return _context; }
            set
            {
                // The factory must be registered before the repositories are created, because they
                // obtain their context through the unit of work. Assigning null makes the Register
                // call throw. On any exception, _context has already been replaced while the
                // repositories still point at the previous unit of work; the error is logged with
                // the concrete type name and rethrown.
                try
                {
                    _context = value;
                    _context.Register(_applicationContextFactory);
                    _siteRepository = new Repository<IApplicationModelContext, Site>(_context);
                    _facilityRepository = new Repository<IApplicationModelContext, Facility>(_context);
                    _locationTypeRepository = new Repository<IApplicationModelContext, DomainModel.LocationType>(_context);
                }
                catch (System.Exception e)
                {
                    Logger.Error(e, "Failure while setting context for plugin {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="SiteDataExchangeManager" /> class.
        /// </summary>
        public SiteDataExchangeManager()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create))
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="SiteDataExchangeManager" /> class.
        /// </summary>
        /// <param name="applicationContextFactory">The application context.</param>
        /// <exception cref="ArgumentNullException">applicationContextFactory</exception>
        public SiteDataExchangeManager([NotNull] UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
        {
            // ReSharper disable once UseNullPropagation
            if (applicationContextFactory == null)
                throw new ArgumentNullException("applicationContextFactory");
            // Include names are plain strings and must match the Facility navigation property
            // names exactly.
            _facilityIncludes = NavigationPropertyIncluder.Create()
                                                .Include("LocationTypes")
                                                .Include("Site");
            _applicationContextFactory = applicationContextFactory;
        }

        /// <summary>
        /// Returns null rather than throwing when no site has the id; all three exports pass null
        /// as the second argument of GetDataExchangeEntity.
        /// </summary>
        public DataExchangeEntity ExportSite(Guid siteId, string entityPrefix)
        {
            var cSite = _siteRepository.Query(s => s.Id == siteId).FirstOrDefault();
            return cSite != null ? cSite.GetDataExchangeEntity(entityPrefix, null) : null;
        }
        public DataExchangeEntity ExportFacility(Guid facilityId, string entityPrefix)
        {
            // The includes load the facility's location types and site before it is converted.
            var cFacility = _facilityRepository.Query(f => f.Id == facilityId, _facilityIncludes).FirstOrDefault();
            return cFacility != null ? cFacility.GetDataExchangeEntity(entityPrefix, null) : null;
        }
        public DataExchangeEntity ExportLocation(Guid locationId, string entityPrefix)
        {
            // The id is matched against location types.
            var cLocationType = _locationTypeRepository.Query(lt => lt.Id == locationId).FirstOrDefault();
            return cLocationType != null ? cLocationType.GetDataExchangeEntity(entityPrefix, null) : null;
        }

        /// <summary>
        /// Gets all location types.
        /// </summary>
        /// <returns>A list of all location types in the database.</returns>
        public System.Collections.ObjectModel.ObservableCollection<LocationType> GetLocationTypes()
        {
            // Like the exports, these three Get methods require Context to have been set.
            return _locationTypeRepository.All();
        }

        /// <summary>
        /// Gets all facility locations.
        /// </summary>
        /// <returns>A list of all facilitie locations in the database.</returns>
        public System.Collections.ObjectModel.ObservableCollection<Facility> GetAllFacilities()
        {
            return _facilityRepository.All();
        }

        /// <summary>
        ///   Gets all sites.
        /// </summary>
        /// <returns>ObservableCollection&lt;Site&gt;.</returns>
        public System.Collections.ObjectModel.ObservableCollection<Site> GetAllSites()
        {
            return _siteRepository.All();
        }

        #region IImportNativeEntities<LocationType> Members

        /// <summary>
        /// Creates the location type under the incoming id when none exists. Otherwise it
        /// overwrites Name, Description, Code and OrderNumber only when the session's default
        /// overwrite options include AlwaysOverwrite, and leaves the stored record untouched if
        /// they don't. The method returns the tracked domain object, whether new or existing. Every
        /// argument except entityMergeRegistrar must be non-null.
        /// </summary>
        public LocationType ImportEntity(LocationType entity, IRegisterEntityMerge<LocationType> entityMergeRegistrar, DataExchangeSessionConfiguration sessionConfiguration
        , DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            // ReSharper disable once UseNullPropagation
            if (entity == null)
                throw new ArgumentNullException("entity");
            // ReSharper disable once UseNullPropagation
            if (sessionConfiguration == null)
                throw new ArgumentNullException("sessionConfiguration");
            // ReSharper disable once UseNullPropagation
            if (dataExchangeTransmission == null)
                throw new ArgumentNullException("dataExchangeTransmission");
            // ReSharper disable once UseNullPropagation
            if(eventLog == null)
                throw new ArgumentNullException("eventLog");

            try
            {
                DomainModel.LocationType cEntityToImport = null;

                var cForeignId = entity.Id;
                var existingLocationType = _locationTypeRepository.Query(l => l.Id == cForeignId)
                                                               .FirstOrDefault();
                if (existingLocationType == null)
                {
                    // Create a new LocationType
                    cEntityToImport = new DomainModel.LocationType()
                    {
                        Id = entity.Id,
                        Description = entity.Description,
                        Name = entity.Name,
                        Code = entity.Code,
                        OrderNumber = entity.OrderNumber
                    };
                    // The new record is only added to the repository here; it reaches the database
                    // at the next Save on Context.
                    _locationTypeRepository.Add(cEntityToImport);
                }
                else
                {
                    cEntityToImport = existingLocationType;
                    // HasFlag tests a single bit, so AlwaysOverwrite combined with other flags
                    // still enables the overwrite.
                    if (sessionConfiguration.Options.DefaultOverwriteOptions.HasFlag(DataExchangeOverwriteOptions.AlwaysOverwrite))
                    {
                        cEntityToImport.Description = entity.Description;
                        cEntityToImport.Name = entity.Name;
                        cEntityToImport.Code = entity.Code;
                        cEntityToImport.OrderNumber = entity.OrderNumber;
                    }
                }

                // unset the mark for deleting, since its already in there and marked as deleted
                if (sessionConfiguration.Options.DefaultOverwriteOptions.HasFlag(DataExchangeOverwriteOptions.AlwaysOverwrite))
                {
                    // Clearing Inactive reactivates a soft-deleted record. It runs for new and
                    // existing records alike, and only under AlwaysOverwrite, so without that flag
                    // an inactive location type stays inactive even though it is returned.
                    cEntityToImport.Inactive = null;
                }

                // Under the pessimistic strategy each imported entity is saved immediately, and a
                // failing Save lands in the catch below. Under any other strategy this method
                // saves nothing and the change stays pending in Context.
                if (SystemConfigurationManager.Instance.ImportStoreStrategy == ImportStoreStrategy.Pessimistic)
                {
                    Context.Save();
                }

                // The success event names the incoming entity, not the stored one.
                var message = string.Format(Properties.AppResources.Import_ImportedLocation, entity.Name);
                EventLogHelper.Add(eventLog, EventSeverity.Information, message);
                return cEntityToImport;
            }
            catch (System.Exception e)
            {
                // Failures are recorded twice, once in the technical log and once as an error
                // event in the caller's event log, and then rethrown.
                Logger.Error(e, "Failure while importing location type {0} ({1}).", entity.Id, entity.Name);
                var eventMessage = string.Format(Properties.AppResources.Import_LocationTypeImportFailure,
                                                 entity.Name, entity.Id);
                EventLogHelper.Add(eventLog, EventSeverity.Error, eventMessage, e);
                throw;
            }
        }

        public void ImportEntities(DataExchangeResultSetImporterParameter<LocationType> importerParameter)
        {
            // ReSharper disable once UseNullPropagation
            if (importerParameter == null)
                throw new ArgumentNullException("importerParameter");

            // The singular progress text is chosen only when exactly one entity is supplied. For
            // example, one entity gives the singular text, while zero or three give the plural.
            // Count() enumerates ImportEntities once here, before the helper receives it.
            var progressMessage = Properties.AppResources.EntityImport_LocationTypes;
            if (importerParameter != null && importerParameter.ImportEntities != null &&
                importerParameter.ImportEntities.Count() == 1)
                progressMessage = Properties.AppResources.EntityImport_LocationType;

            // Passes this manager as the importer for the result set, together with the chosen
            // progress text.
            DatabaseResultSetImportHelper.ImportEntities(importerParameter, this, progressMessage);
        }

        #endregion


        #region IImportNativeEntities<Facility> Members

        /// <summary>
        /// A facility can be skipped: it needs a SiteId naming an existing site. Otherwise an error
        /// event is logged and the method returns without adding anything. Incoming location type
        /// links are first resolved against stored location types. Then, under AlwaysOverwrite, the
        /// facility's links are made to match that resolved set exactly.
        /// </summary>
        public Facility ImportEntity(Facility entity, IRegisterEntityMerge<Facility> entityMergeRegistrar, DataExchangeSessionConfiguration sessionConfiguration
       , DataExchangeTransmission dataExchangeTransmission, Events.EventLog eventLog)
        {
            // ReSharper disable once UseNullPropagation
            if (entity == null)
                throw new ArgumentNullException("entity");

            // ReSharper disable once UseNullPropagation
            if (sessionConfiguration == null)
                throw new ArgumentNullException("sessionConfiguration");
            // ReSharper disable once UseNullPropagation
            if (dataExchangeTransmission == null)
                throw new ArgumentNullException("dataExchangeTransmission");
            // ReSharper disable once UseNullPropagation
            if (eventLog == null)
                throw new ArgumentNullException("eventLog");

            try
            {
                DomainModel.Facility cEntityToImport = null;
                // Holds the stored location types that match the incoming links; only these stored
                // instances are attached to the facility.
                var cLocationTypesToAssign = new List<DomainModel.LocationType>();

                // check that the site exists
                if (entity.SiteId.HasValue)
                {
                    var site = _siteRepository.Query(s => s.Id == entity.SiteId).FirstOrDefault();
                    if (site == null)
                    {
                        EventLogHelper.Add(eventLog, EventSeverity.Error, string.Format(Properties.AppResources.Import_SkippedFacilityImportSinceSiteDoesntExists, entity.Name, entity.SiteId));
                        // Returns the incoming entity itself, not a stored one, so the caller gets
                        // an object that was never added to any repository.
                        return entity;
                    }
                }
                else
                {
                    // A null SiteId is reported separately from a SiteId that names no existing
                    // site.
                    EventLogHelper.Add(eventLog, EventSeverity.Error, string.Format(Properties.AppResources.Import_SkippedFacilityImportSinceSiteIdEmpty, entity.Name));
                    return entity;
                }

                // Null entries are ignored, and a link to an unknown location type only raises a
                // warning, so the facility still imports with its remaining links.
                if (entity.LocationTypes != null && entity.LocationTypes.Any())
                {
                    foreach (var currentLocationTypeAssociation in entity.LocationTypes)
                    {
                        if (currentLocationTypeAssociation != null)
                        {
                            var existingLocationType = _locationTypeRepository.Query(lt => lt.Id == currentLocationTypeAssociation.Id).FirstOrDefault();
                            if (existingLocationType == null)
                            {
                                var skippingLocationTypeMessage = string.Format(Properties.AppResources.Import_FacilityLocationSkippedSinceMissing,
                                                                                currentLocationTypeAssociation.Id, entity.Name);
                                EventLogHelper.Add(eventLog, EventSeverity.Warning, skippingLocationTypeMessage);
                                continue;
                            }
                            cLocationTypesToAssign.Add(existingLocationType);
                        }
                    }
                }

                var cForeignId = entity.Id;
                // The query uses the includes so that cEntityToImport.LocationTypes is loaded for
                // the link comparison below.
                var existingFacility = _facilityRepository.Query(f => f.Id == cForeignId, _facilityIncludes)
                                                .FirstOrDefault();
                if (existingFacility == null)
                {
                    // Create a new Facility
                    cEntityToImport = new DomainModel.Facility()
                    {
                        Id = entity.Id,
                        Name = entity.Name,
                        Description = entity.Description,
                        OrderNumber = entity.OrderNumber,
                        SiteId = entity.SiteId
                    };
                    _facilityRepository.Add(cEntityToImport);
                }
                else
                {
                    cEntityToImport = existingFacility;
                    
                    if (sessionConfiguration.Options.DefaultOverwriteOptions.HasFlag(DataExchangeOverwriteOptions.AlwaysOverwrite))
                    {
                        cEntityToImport.Name = entity.Name;
                        cEntityToImport.Description = entity.Description;
                        cEntityToImport.OrderNumber = entity.OrderNumber;
                        // SiteId is overwritten too, so AlwaysOverwrite can move an existing
                        // facility to another site; that site was checked to exist above.
                        cEntityToImport.SiteId = entity.SiteId;
                    }
                }

                // Links are synchronised in two passes, both only under AlwaysOverwrite. This
                // first pass adds resolved types that are not yet linked. For example, with
                // resolved {A, B} and current links {B, C}, newLocationTypeIds is {A}, so A is
                // added and logged.
                if (sessionConfiguration.Options.DefaultOverwriteOptions.HasFlag(DataExchangeOverwriteOptions.AlwaysOverwrite) && cLocationTypesToAssign != null && cLocationTypesToAssign.Any())
                {
                    // retrieve facility locations that needs to be assigned
                    var newLocationTypeIds = cLocationTypesToAssign.Select(fl => fl.Id)
                                                                            .Except(cEntityToImport.LocationTypes.Select(lt => lt.Id))
                                                                            .ToList();

                    // if any needs to be assigned, assign them
                    if (newLocationTypeIds != null && newLocationTypeIds.Any())
                    {
                        foreach (var newLocationTypeId in newLocationTypeIds)
                        {
                            // add association
                            var locationType = cLocationTypesToAssign.FirstOrDefault(lt => lt.Id == newLocationTypeId);
                            // The fallback is used only for the log text; each id here was taken
                            // from cLocationTypesToAssign, so the lookup finds its entry.
                            var locationTypeName = Properties.AppResources.Import_UnknownLocationTypeName;
                            if (locationType != null)
                                locationTypeName = locationType.Name;

                            cEntityToImport.LocationTypes.Add(locationType);

                            // log that does the job
                            var facilityLocationAssignedMessage = string.Format(Properties.AppResources.Import_LocationTypeAssingedToFacility, locationTypeName, cEntityToImport.Name);
                            EventLogHelper.Add(eventLog, EventSeverity.Information, facilityLocationAssignedMessage);
                        }
                    }
                }

                // This second pass removes links that are not in the resolved set. Continuing the
                // example, the current links are now {A, B, C}, so only C is removed. The pass
                // runs even when nothing resolved: an incoming facility whose location types are
                // all missing loses every existing link.
                if (sessionConfiguration.Options.DefaultOverwriteOptions.HasFlag(DataExchangeOverwriteOptions.AlwaysOverwrite) && cEntityToImport.LocationTypes != null && cEntityToImport.LocationTypes.Any())
                {
                    // retrieve facility locations that needs to be removed
                    var currentLocationTypeIds = cEntityToImport.LocationTypes.Select(lt => lt.Id)
                                                                            .Except(cLocationTypesToAssign.Select(la => la.Id))
                                                                            .ToList();

                    // if any currently exist and not supposed to anymore, remove them
                    if (currentLocationTypeIds != null && currentLocationTypeIds.Any())
                    {
                        // The ids were materialised with ToList, so removing from LocationTypes
                        // inside this loop does not change the sequence being enumerated.
                        foreach (var locationTypeId in currentLocationTypeIds)
                        {
                            // remove association
                            var locationTypeToRemove = cEntityToImport.LocationTypes.FirstOrDefault(lt => lt.Id == locationTypeId);

                            // The location type is looked up again only to get a display name for
                            // the log message.
                            var locationType = _locationTypeRepository.Query(lt => lt.Id == locationTypeToRemove.Id).FirstOrDefault();
                            var locationTypeName = Properties.AppResources.Import_UnknownLocationType;
                            if (locationType != null)
                                locationTypeName = locationType.Name;

                            if (locationTypeToRemove != null)
                            {
                                cEntityToImport.LocationTypes.Remove(locationTypeToRemove);
                                
                                // log that does the job
                                var facilityLAssignmentRemovedMessage = string.Format(Properties.AppResources.Import_LocationTypeRemovedFromFacility, locationTypeName, cEntityToImport.Name);
                                EventLogHelper.Add(eventLog, EventSeverity.Information, facilityLAssignmentRemovedMessage);
                            }
                        }
                    }
                }

                // Same rule as the other imports: save per entity only under the pessimistic
                // strategy.
                if (SystemConfigurationManager.Instance.ImportStoreStrategy == ImportStoreStrategy.Pessimistic)
                {
                    Context.Save();
                }

                // Facility import writes no success event; its event log entries are the skip,
                // link, warning and failure messages.
                return cEntityToImport;
            }
            catch (System.Exception e)
            {
                // Errors from the link synchronisation and from Save are logged, added to the
                // event log and rethrown here, like the other imports.
                Logger.Error(e, "Failure while importing facility {0} ({1}).", entity.Id, entity.Name);
                var eventMessage = string.Format(Properties.AppResources.Import_FacilityImportFailure,
                                                 entity.Name, entity.Id);
                EventLogHelper.Add(eventLog, EventSeverity.Error, eventMessage, e);
                throw;
            }
        }

        public void ImportEntities(DataExchangeResultSetImporterParameter<Facility> importerParameter)
        {
            // ReSharper disable once UseNullPropagation
            if (importerParameter == null)
                throw new ArgumentNullException("importerParameter");

            // Chooses the singular or plural progress text in the same way as the location type
            // import.
            var progressMessage = Properties.AppResources.EntityImport_Facilities;
            if (importerParameter != null && importerParameter.ImportEntities != null &&
                importerParameter.ImportEntities.Count() == 1)
                progressMessage = Properties.AppResources.EntityImport_Facility;

            DatabaseResultSetImportHelper.ImportEntities(importerParameter, this, progressMessage);
        }

        #endregion


        #region IImportNativeEntities<Site> Members

        /// <summary>
        /// Follows the same pattern as the location type import: it creates the site under the
        /// incoming id or, under AlwaysOverwrite, overwrites the existing site's Name, Description
        /// and Code. No dependencies are checked, so sites must be imported before any facilities
        /// that reference them.
        /// </summary>
        public Site ImportEntity(Site entity, IRegisterEntityMerge<Site> entityMergeRegistrar, DataExchangeSessionConfiguration sessionConfiguration
       , DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            // ReSharper disable once UseNullPropagation
            if (entity == null)
                throw new ArgumentNullException("entity");
            // ReSharper disable once UseNullPropagation
            if (sessionConfiguration == null)
                throw new ArgumentNullException("sessionConfiguration");
            // ReSharper disable once UseNullPropagation
            if (dataExchangeTransmission == null)
                throw new ArgumentNullException("dataExchangeTransmission");
            // ReSharper disable once UseNullPropagation
            if (eventLog == null)
                throw new ArgumentNullException("eventLog");

            try
            {
                DomainModel.Site cEntityToImport = null;

                var cForeignId = entity.Id;
                var existingSite = _siteRepository.Query(s => s.Id == cForeignId)
                                                .FirstOrDefault();
                if (existingSite == null)
                {
                    // Create a new Site
                    cEntityToImport = new DomainModel.Site()
                    {
                        Id = entity.Id,
                        Name = entity.Name,
                        Description = entity.Description,
                        Code = entity.Code,
                    };
                    _siteRepository.Add(cEntityToImport);
                }
                else
                {
                    cEntityToImport = existingSite;
                    if (sessionConfiguration.Options.DefaultOverwriteOptions.HasFlag(DataExchangeOverwriteOptions.AlwaysOverwrite))
                    {
                        cEntityToImport.Name = entity.Name;
                        cEntityToImport.Description = entity.Description;
                        cEntityToImport.Code = entity.Code;
                    }
                }

                // unset the mark for deleting, since its already in there and marked as deleted
                if (sessionConfiguration.Options.DefaultOverwriteOptions.HasFlag(DataExchangeOverwriteOptions.AlwaysOverwrite))
                {
                    // Reactivates a soft-deleted site only under AlwaysOverwrite; without that
                    // flag the site keeps its Inactive value.
                    cEntityToImport.Inactive = null;
                }

                // Saves immediately only under the pessimistic strategy; otherwise the change
                // stays pending in Context.
                if (SystemConfigurationManager.Instance.ImportStoreStrategy == ImportStoreStrategy.Pessimistic)
                {
                    Context.Save();
                }

                var importMessage = string.Format(Properties.AppResources.Import_SiteImported, entity.Name);
                EventLogHelper.Add(eventLog, EventSeverity.Information, importMessage);

                return cEntityToImport;
            }
            catch (System.Exception e)
            {
                // The error is logged, added to the event log and rethrown, so the caller sees the
                // original exception.
                Logger.Error(e, "Failure while importing site {0} ({1}).", entity.Id, entity.Name);
                var eventMessage = string.Format(Properties.AppResources.Import_SiteImportFailure,
                                                 entity.Name, entity.Id);
                EventLogHelper.Add(eventLog, EventSeverity.Error, eventMessage, e);
                throw;
            }
        }

        public void ImportEntities(DataExchangeResultSetImporterParameter<Site> importerParameter)
        {
            // ReSharper disable once UseNullPropagation
            if (importerParameter == null)
                throw new ArgumentNullException("importerParameter");

            // Chooses the singular progress text only when exactly one site is supplied.
            var progressMessage = Properties.AppResources.EntityImport_Sites;
            if (importerParameter != null && importerParameter.ImportEntities != null &&
                importerParameter.ImportEntities.Count() == 1)
                progressMessage = Properties.AppResources.EntityImport_Site;

            DatabaseResultSetImportHelper.ImportEntities(importerParameter, this, progressMessage);
        }

        #endregion
    }
}
