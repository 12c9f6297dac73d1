using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchange.Factories;
using QuareVel.DataExchange.Map;
using QuareVel.DataExchange.PersistenceLayer;
using QuareVel.DataExchange.Set;
using QuareVel.DataExchange.Stream;
using QuareVel.DataExchange.Tokens;
using QuareVel.DataPersistence;
using QuareVel.Logging;
using QuareVel.Reflection;
using QuareVel.Singleton;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.Component;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// The data exchange core: holds the record description sets and the set maps, registered by
    /// name, writes entities through record maps and turns read token sets into entities.
    /// </summary>
    /// <remarks>
    /// The registrations of the loaded components (<see cref="IProvideDataExchangeRegistration"/>)
    /// are taken over before each lookup, so a component's descriptions and maps are known as soon
    /// as the <see cref="ComponentManager"/> holds it. The XML formats are described at
    /// <see cref="RecordDescriptionSet"/> and <see cref="DataExchangeSetMap"/>.
    /// </remarks>
    public class DataExchangeManager
    {
        #region Fields

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        private readonly object _locker = new object();
        private readonly Dictionary<string, RecordDescriptionSet> _recordDescriptionSets = new Dictionary<string, RecordDescriptionSet>();
        private readonly Dictionary<string, DataExchangeSetMap> _dataExchangeSetMaps = new Dictionary<string, DataExchangeSetMap>();
        private readonly HashSet<IProvideDataExchangeRegistration> _registeredComponents = new HashSet<IProvideDataExchangeRegistration>();

        #endregion

        #region Constructor

        private DataExchangeManager()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the single instance of the <see cref="DataExchangeManager"/>.
        /// </summary>
        public static DataExchangeManager Instance
        {
            get { return Singleton<DataExchangeManager>.Instance; }
        }

        #endregion

        #region Registration

        /// <summary>
        /// Registers a record description set; a set of the same name takes its record
        /// descriptions in.
        /// </summary>
        public void AddRecordDescriptionSet(RecordDescriptionSet recordDescriptionSet)
        {
            Contract.Requires<ArgumentNullException>(recordDescriptionSet != null);

            lock (_locker)
            {
                RecordDescriptionSet registeredSet;
                if (_recordDescriptionSets.TryGetValue(recordDescriptionSet.Name, out registeredSet))
                {
                    registeredSet.Merge(recordDescriptionSet);
                }
                else
                {
                    _recordDescriptionSets.Add(recordDescriptionSet.Name, recordDescriptionSet);
                }
            }
        }

        /// <summary>
        /// Registers set maps; a set map of the same name takes their record maps in.
        /// </summary>
        public void AddDataExchangeSetMap(DataExchangeSetMap[] dataExchangeSetMaps)
        {
            Contract.Requires<ArgumentNullException>(dataExchangeSetMaps != null);

            lock (_locker)
            {
                foreach (var dataExchangeSetMap in dataExchangeSetMaps)
                {
                    DataExchangeSetMap registeredSetMap;
                    if (_dataExchangeSetMaps.TryGetValue(dataExchangeSetMap.Name, out registeredSetMap))
                    {
                        registeredSetMap.Merge(dataExchangeSetMap);
                    }
                    else
                    {
                        _dataExchangeSetMaps.Add(dataExchangeSetMap.Name, dataExchangeSetMap);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the record description set of the given name, or null.
        /// </summary>
        public RecordDescriptionSet GetRecordDescriptionSet(string name)
        {
            RegisterComponents();

            lock (_locker)
            {
                RecordDescriptionSet recordDescriptionSet;
                return name != null && _recordDescriptionSets.TryGetValue(name, out recordDescriptionSet) ? recordDescriptionSet : null;
            }
        }

        /// <summary>
        /// Gets the record description <paramref name="recordIdentifier"/> of the set
        /// <paramref name="recordDescriptionSetName"/>, or null.
        /// </summary>
        public RecordDescription GetRecordDescription(string recordDescriptionSetName, string recordIdentifier)
        {
            var recordDescriptionSet = GetRecordDescriptionSet(recordDescriptionSetName);
            return recordDescriptionSet == null ? null : recordDescriptionSet[recordIdentifier];
        }

        /// <summary>
        /// Gets the record map <paramref name="recordMapIdentifier"/> of the set map
        /// <paramref name="dataExchangeSetMapName"/>, or null.
        /// </summary>
        public RecordMap GetRecordMap(string dataExchangeSetMapName, string recordMapIdentifier)
        {
            RegisterComponents();

            lock (_locker)
            {
                DataExchangeSetMap dataExchangeSetMap;
                return dataExchangeSetMapName != null && _dataExchangeSetMaps.TryGetValue(dataExchangeSetMapName, out dataExchangeSetMap) ? dataExchangeSetMap[recordMapIdentifier] : null;
            }
        }

        /// <summary>
        /// Takes over the registration sets of the loaded components not registered yet.
        /// </summary>
        private void RegisterComponents()
        {
            List<IProvideDataExchangeRegistration> components;
            lock (_locker)
            {
                components = ComponentManager.Instance.Plugins.OfType<IProvideDataExchangeRegistration>()
                                             .Where(c => c.DataExchangeRegistrationSet != null && _registeredComponents.Add(c))
                                             .ToList();
            }

            foreach (var component in components)
            {
                DataExchangeHelper.RegisterRegistrationSet(component.DataExchangeRegistrationSet);
            }
        }

        #endregion

        #region Export

        /// <summary>
        /// Writes the entities through <paramref name="dataExchangeStreamWriter"/> (opened before and
        /// closed after) and records them as exported by <paramref name="dataExchangeSignature"/>:
        /// in the given transmission, or in a new one that is stored in the export history.
        /// </summary>
        /// <param name="dataExchangeSignature">The signature of the exporting data exchange.</param>
        /// <param name="dataExchangeEntities">The entities to write.</param>
        /// <param name="dataExchangeStreamWriter">The writer.</param>
        /// <param name="dataExchangeTransmission">The transmission that records the entities, or null to store a new one.</param>
        /// <param name="exportStepped">Called after each entity, or null.</param>
        public void Export(Guid dataExchangeSignature, IEnumerable<DataExchangeEntity> dataExchangeEntities, IDataExchangeStreamWriter dataExchangeStreamWriter,
                           DataExchangeTransmission dataExchangeTransmission, Action exportStepped)
        {
            Contract.Requires<ArgumentNullException>(dataExchangeEntities != null);
            Contract.Requires<ArgumentNullException>(dataExchangeStreamWriter != null);

            var transmission = dataExchangeTransmission
                               ?? DataExchangeTransmissionFactory.Create(dataExchangeSignature, DataExchangeType.Export, SystemConfigurationManager.Instance.GetLoggedInUserId());

            dataExchangeStreamWriter.Open();
            try
            {
                foreach (var dataExchangeEntity in dataExchangeEntities)
                {
                    dataExchangeStreamWriter.Write(dataExchangeEntity);
                    transmission.AddEntity(dataExchangeEntity);

                    if (exportStepped != null)
                    {
                        exportStepped();
                    }
                }
            }
            finally
            {
                dataExchangeStreamWriter.Close();
            }

            if (dataExchangeTransmission == null && transmission.DataExchangeEntities != null)
            {
                using (var context = new UnitOfWork())
                {
                    context.Register(new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create));
                    context.GetUnitOfWork<IDataExchangeContext>().Add(transmission);
                    context.Save();
                }

                Logger.Info("{0} entities exported by {1}.", transmission.DataExchangeEntities.Count, dataExchangeSignature);
            }
        }

        #endregion

        #region Import

        /// <summary>
        /// Creates an entity of <typeparamref name="T"/> from each token set whose record is one of
        /// <typeparamref name="T"/> (by the identifiers of its <see cref="DataExchangeRecordAttribute"/>s,
        /// or built from the type). Each token sets the property whose data exchange identifier
        /// it carries, converted to the property's type; tokens without such property are skipped.
        /// </summary>
        public List<T> FetchFromTokenSets<T>(IEnumerable<DataExchangeTokenSet> dataExchangeTokenSets) where T : class, new()
        {
            Contract.Requires<ArgumentNullException>(dataExchangeTokenSets != null);

            var recordIdentifiers = typeof(T).GetCustomAttributes(typeof(DataExchangeRecordAttribute), true)
                                             .Cast<DataExchangeRecordAttribute>()
                                             .Where(a => a.Identifier != null)
                                             .Select(a => a.Identifier)
                                             .ToList();
            var properties = InstanceAccessHelper.GetPropertyAccessInformation(typeof(T)).ToList();
            var entities = new List<T>();

            foreach (var tokenSet in dataExchangeTokenSets)
            {
                var recordDescription = tokenSet.RecordDescription;
                if (recordDescription.EntityType != typeof(T) && !recordIdentifiers.Any(i => RecordDescription.AreIdentifiersEqual(i, recordDescription.Identifier)))
                {
                    continue;
                }

                var entity = new T();
                foreach (var token in tokenSet.Tokens)
                {
                    var property = properties.FirstOrDefault(p => p.DataExchangeIdentifiers.Any(i => RecordDescription.AreIdentifiersEqual(i, token.UniqueIdentifier)));
                    if (property == null || !property.PropertyInfo.CanWrite)
                    {
                        continue;
                    }

                    var column = token.ColumnDescription as ColumnDescriptionBase;
                    object value;
                    if (DataConversionHelper.TryConvertValue(token.Data, property.PropertyInfo.PropertyType, column != null ? column.InputFormat : null, out value))
                    {
                        property.PropertyInfo.SetValue(entity, value, null);
                    }
                    else
                    {
                        Logger.Warning("Token {0} of record {1} can't be converted to {2}.{3}.", token.UniqueIdentifier, recordDescription.Identifier, typeof(T).Name, property.PropertyName);
                    }
                }

                entities.Add(entity);
            }

            return entities;
        }

        #endregion
    }
}
