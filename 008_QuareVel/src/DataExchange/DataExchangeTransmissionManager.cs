/*
 * Reads the stored record of past data exchanges: transmissions, each with the entities it
 * carried, looked up by plugin, entity signature and direction. Setting Context registers the
 * exchange context factory with the given unit of work and binds two repositories to it. Every
 * query method uses those repositories, so Context must be assigned before any of them is called.
 * The queries return the reference ids of exchanged entities, the entities themselves, or the
 * newest Modified time of matching transmissions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.DataExchange.PersistenceLayer;
using QuareVel.DataPersistence;
using QuareVel.Logging;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// This class handles and creates items in the local data exchange context.
    /// </summary>
    public class DataExchangeTransmissionManager
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataIntegrationService);

        #region Fields

        /// <summary>
        /// Registered with each unit of work assigned to Context.
        /// </summary>
        private readonly UnitOfWorkFactory<IDataExchangeContext> _dataTransmissionContextFactory;
        private Repository<IDataExchangeContext, DataExchangeTransmission> _dataExchangeTransmissionRepository;
        private Repository<IDataExchangeContext, DataExchangeEntity> _dataExchangeEntityRepository;
        
        #endregion Fields

        #region Properties

        private UnitOfWork _context;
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
                    // _context takes the new value before Register runs. If Register throws,
                    // Context already returns the new unit of work while the repositories still
                    // refer to the earlier one.
                    _context = value;
                    _context.Register(_dataTransmissionContextFactory);
                    _dataExchangeTransmissionRepository = new Repository<IDataExchangeContext, DataExchangeTransmission>(_context);
                    _dataExchangeEntityRepository = new Repository<IDataExchangeContext, DataExchangeEntity>(_context);
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex, "Failure while setting context for plugin {0}.", GetType().Name);
                    // The failure is logged with this class's name and then rethrown unchanged.
                    throw;
                }
            }
        }

        #endregion Properties

        #region Constructor
        
        /// <summary>
        /// Uses a factory that creates contexts through DataExchangeContext.Create.
        /// </summary>
        public DataExchangeTransmissionManager()
            : this(new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create))
        {
        }

        /// <summary>
        /// Turns off static contract verification for this constructor only.
        /// </summary>
        [ContractVerification(false)]
        public DataExchangeTransmissionManager(UnitOfWorkFactory<IDataExchangeContext> dataExchangeTransmissionContextFactory)
        {
            Contract.Requires<ArgumentNullException>(dataExchangeTransmissionContextFactory != null);

            _dataTransmissionContextFactory = dataExchangeTransmissionContextFactory;
        }

        #endregion Constructor

        public IEnumerable<Guid> GetExportedEntityIdList(Guid dataExchangePluginId, Guid entitySignature, DataExchangeType dataExchangeType, IEnumerable<Guid> referenceIds = null)
        {
            IEnumerable<Guid> referenceIdSet = new List<Guid>();

            // An empty plugin or signature Guid gives an empty list instead of a query.
            if (dataExchangePluginId == Guid.Empty || entitySignature == Guid.Empty)
            {
                return referenceIdSet;
            }

            // The direction is stored as a short, so the enum is cast for comparison.
            var storedDataExchangeType = (short)dataExchangeType;
            ObservableCollection<DataExchangeEntity> exchangedEntities = null;

            // A non-empty id list narrows the query to those reference ids; a null or empty list
            // queries every entity with the signature.
            if (referenceIds != null && referenceIds.Any())
            {
                exchangedEntities = _dataExchangeEntityRepository.Query(
                    e => referenceIds.Contains(e.ReferenceId) && e.EntitySignature == entitySignature,
                    NavigationPropertyIncluder.Create().Include("DataExchangeTransmission"));
            }
            else
            {
                exchangedEntities = _dataExchangeEntityRepository.Query(
                    dee => dee.EntitySignature == entitySignature,
                    NavigationPropertyIncluder.Create().Include("DataExchangeTransmission"));
            }

            // Plugin and direction are filtered after the query, through the included
            // transmission, and Distinct collapses repeats. For example, entities with reference
            // ids a, a and b from matching transmissions yield a and b. The result is a deferred
            // sequence over the loaded collection.
            if (exchangedEntities != null && exchangedEntities.Any())
            {
                // jede reference id darf nur einmal in der Liste der exportierten Entitaeten vorkommen, also muss die Liste zunaechst auf doppelte ReferenceIds geprueft werden.
                referenceIdSet =
                    exchangedEntities.Where(
                        dee =>
                        dee.DataExchangeTransmission.DataExchangePluginId == dataExchangePluginId &&
                        dee.DataExchangeTransmission.DataExchangeType == storedDataExchangeType).Select(e => e.ReferenceId).Distinct();
            }
            
            return referenceIdSet;
        }

        public IEnumerable<DataExchangeEntity> GetExportedEntityList(Guid dataExchangePluginId, Guid entitySignature, DataExchangeType dataExchangeType)
        {
            Contract.Requires<ArgumentOutOfRangeException>(dataExchangePluginId != Guid.Empty);
            Contract.Requires<ArgumentOutOfRangeException>(entitySignature != Guid.Empty);

            // Returns null, not an empty sequence, if an empty Guid gets past the preconditions.
            if (dataExchangePluginId == Guid.Empty || entitySignature == Guid.Empty)
            {
                return null;
            }

            // Filters transmissions by plugin and direction in the query, then flattens their
            // entities, keeping only those with the signature.
            return _dataExchangeTransmissionRepository.Query(
                    t => t.DataExchangePluginId == dataExchangePluginId && t.DataExchangeType == (short)dataExchangeType)
                    .SelectMany(t => t.DataExchangeEntities.Where(e => e.EntitySignature == entitySignature));
        }

        public IEnumerable<DataExchangeEntity> GetExportedEntityList(Guid dataExchangePluginId, Guid entitySignature, DataExchangeType dataExchangeType, IEnumerable<Guid> audiologyTestIds)
        {
            Contract.Requires<ArgumentOutOfRangeException>(dataExchangePluginId != Guid.Empty);
            Contract.Requires<ArgumentOutOfRangeException>(entitySignature != Guid.Empty);
            // Unlike GetExportedEntityIdList, an empty id list is not widened to all entities; it
            // yields nothing.
            Contract.Requires<ArgumentNullException>(audiologyTestIds != null);

            if (dataExchangePluginId == Guid.Empty || entitySignature == Guid.Empty)
            {
                return null;
            }

            // Reference ids and signature are filtered in the query; plugin and direction are
            // checked afterwards through each entity's DataExchangeTransmission.
            return _dataExchangeEntityRepository.Query(
                    dee => audiologyTestIds.Contains(dee.ReferenceId) && dee.EntitySignature == entitySignature)
                    .Where(dee => dee.DataExchangeTransmission.DataExchangeType == (short)dataExchangeType && dee.DataExchangeTransmission.DataExchangePluginId == dataExchangePluginId);
        }

        /// <summary>
        /// Gets the timestamp of the last data (entity) exchange which was stored within the transmission table.
        /// </summary>
        /// <param name="dataExchangePluginId">The unique identifier of the plugin to check</param>
        /// <param name="entitySignature">The unique identifier of the entity signature to check</param>
        /// <param name="dataExchangeType">The type of data exchange</param>
        /// <returns>Timestamp of the last data change. If no transmission was stored the minimum date is returned.</returns>
        public DateTime GetLastDataExchangeTimeStamp(Guid dataExchangePluginId, Guid entitySignature, DataExchangeType dataExchangeType)
        {
            Contract.Requires<ArgumentException>(dataExchangePluginId != Guid.Empty);
            Contract.Requires<ArgumentException>(entitySignature != Guid.Empty);

            // Returned when no transmission matches or none of them has a Modified value.
            var minimumLastUpdateTimeStamp = new DateTime(1899, 12, 31);

            var transmissionList = _dataExchangeTransmissionRepository
                .Query(t => t.DataExchangePluginId == dataExchangePluginId 
                    && t.DataExchangeType == (short)dataExchangeType
                    && t.DataExchangeEntities.Any(e => e.EntitySignature == entitySignature));


            if (transmissionList != null)
            {
                // Modified is nullable. Max over nullable values ignores nulls and returns null
                // for an empty sequence, so the default above survives both cases.
                var timestamp = transmissionList.Max(t => t.Modified);
                if (timestamp.HasValue)
                {
                    minimumLastUpdateTimeStamp = timestamp.Value;
                }
            }

            return minimumLastUpdateTimeStamp;
        }
    }
}
