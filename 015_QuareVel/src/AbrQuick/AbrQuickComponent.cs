/*
 * Adds the ABR quick test to the test plugin framework: the base class handles
 * AbrQuickTestInformation records, and this class adds a second repository for
 * AbrQuickJewettMarker rows, each tied to a test through its ReferenceId. Context must be set
 * before Delete or ImportEntity is called, because the setter is what creates the marker
 * repository on the shared unit of work. On export, stored markers are appended after the base
 * entities. On import, token sets become markers, markers are repaired against their tests, a
 * default marker is built for each test that lacks one, and every marker is then merged through
 * ImportEntity under the session's overwrite options.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Resources;
using QuareVel.AudiologyTest;
using QuareVel.DataExchange;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataExchange.Tokens;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.PatientManagement;
using QuareVel.Properties;
using QuareVel.SystemConfiguration;
using QuareVel.AbrQuick.PersistenceLayer;
using QuareVel.InstrumentManagement;
using QuareVel.Infrastructure;

namespace QuareVel.AbrQuick
{
    /// <summary>
    /// Implements a plugin that allows to perform Auditory Brainstem Response tests with ABR-screening tools.
    /// </summary>
    public class AbrQuickComponent : TestPluginBase<AbrQuickTestInformation, IAbrQuickTestInformationContext>, IProvideDataExchangeRegistration, IProvideResources, IImportNativeEntities<AbrQuickJewettMarker>
    {
        /// <summary>
        /// Marker repository bound to the current unit of work; it stays null until Context is
        /// first set and is replaced on each successful assignment.
        /// </summary>
        private Repository<IAbrQuickTestInformationContext, AbrQuickJewettMarker> _abrQuickJewettRepository;

        /// <summary>
        /// Reading returns the base value unchanged; only the setter is extended, so the marker
        /// repository follows the context.
        /// </summary>
        public override UnitOfWork Context
        {
            get { return base.Context; }
            set
            {
                try
                {
                    // The base context is assigned first because the repository is built from
                    // base.Context, not from value; if the base setter throws, the repository
                    // keeps its previous instance.
                    base.Context = value;
                    _abrQuickJewettRepository = new Repository<IAbrQuickTestInformationContext, AbrQuickJewettMarker>(base.Context);
                }
                catch (System.Exception ex)
                {
                    // The failure is logged with the concrete plugin type and rethrown, so the
                    // caller still receives the original exception.
                    Logger.Error(ex, "Failure while setting context for plugin {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AbrQuickComponent"/> class.
        /// </summary>
        public AbrQuickComponent()
            : this(new UnitOfWorkFactory<QuareVel.PersistenceLayer.IApplicationModelContext>(QuareVel.PersistenceLayer.ApplicationModelContext.Create), new UnitOfWorkFactory<IAbrQuickTestInformationContext>(AbrQuickTestInformationContext.Create))
        {
        }

        /// <summary>
        /// Accepts both factories so callers can supply their own; the parameterless constructor
        /// passes factories built on the default Create methods of the two context types. The body
        /// fills in the identity, resource and data-exchange metadata read from the plugin.
        /// </summary>
        public AbrQuickComponent(UnitOfWorkFactory<QuareVel.PersistenceLayer.IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<IAbrQuickTestInformationContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            Name = PathTestResources.AbrQuickComponentName;
            Description = PathTestResources.AbrQuickComponentDescription;

            Fingerprint = Signatures.TestComponentAbrQuick;
            // Instrument signatures come from the shared PathSignatures set rather than from a set
            // kept in this class.
            InstrumentSignatures = InstrumentManagement.InstrumentSignatures.PathSignatures;
            TestTypeSignature = AbrQuickTestInformation.TestTypeSignature;

            // Exposes a single resource manager, the shared instance for
            // QuareVel.Properties.Resources.
            ResourceProviders = new List<System.Resources.ResourceManager>
                                    {
                                        ResourceManager.ComponentResourceManagementBase<QuareVel.Properties.Resources>.Instance.ResourceManager,
                                    };

            // Registers both entity types, then one mapping document and two record descriptions
            // loaded as embedded resources of this assembly; the resource names must match the
            // embedded file names exactly or loading fails at construction time.
            DataExchangeRegistrationSet = new DataExchangeRegistrationSet()
                .AddType(typeof(AbrQuickTestInformation))
                .AddType(typeof(AbrQuickJewettMarker))

                .AddMap(XmlHelper.GetResourceEmbeddedDocument(System.Reflection.Assembly.GetExecutingAssembly(), "QuareVel.AbrQuick.DataExchange.ExcelDataMapping.xml"))
                .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(System.Reflection.Assembly.GetExecutingAssembly(), "QuareVel.AbrQuick.DataExchange.ExcelDataDescription.xml"))
                .AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(System.Reflection.Assembly.GetExecutingAssembly(), "QuareVel.AbrQuick.DataExchange.PluginDataDescription.xml"));
        }

        /// <summary>
        /// Gets the type of the test that the plugin supports.
        /// </summary>
        /// <value>
        /// The type of the test.
        /// </value>
        public override TestType TestType
        {
            get { return TestType.AbrQuick; }
        }

        /// <summary>
        /// Removes the specified test.
        /// </summary>
        /// <param name="audiologyTestId">The id of the test.</param>
        public override void Delete(Guid audiologyTestId)
        {
            // Removes the markers that point at the test before the test entity itself. If no test
            // matches, nothing is removed and no error is raised. Save is not called here, so the
            // deletions are only pending in the context until it is saved elsewhere.
            try
            {
                AbrQuickTestInformation abrTestInformation = null;
                Logger.Debug("Deleting test information of type {0} with AudiologyTestID {1}.", typeof(AbrQuickTestInformation), audiologyTestId);
                // The test is found by AudiologyTestId, but its markers are then found by the
                // test's primary Id; FirstOrDefault means only the first matching record is
                // removed.
                abrTestInformation = EntityRepository.Query(p => p.AudiologyTestId == audiologyTestId).FirstOrDefault();
                if (abrTestInformation != null)
                {
                    Logger.Debug("Deleting jewett markers for ABR test with AudiologyTestID {0}.", audiologyTestId);
                    // For example, a test with primary Id A and two markers whose ReferenceId is A
                    // returns both markers, which are then deleted one by one.
                    ObservableCollection<AbrQuickJewettMarker> jewettMarkers = _abrQuickJewettRepository.Query(p => p.ReferenceId == abrTestInformation.Id);
                    if (jewettMarkers != null && jewettMarkers.Any())
                    {
                        foreach (var marker in jewettMarkers)
                        {
                            _abrQuickJewettRepository.Delete(marker);
                            Logger.Debug("Removed jewett marker {0} with AudiologyTestID {1} and primary ID {2}.", marker.Id, audiologyTestId, abrTestInformation.Id);
                        }
                    }
                    EntityRepository.Delete(abrTestInformation);
                    Logger.Debug("Removed test information of type {0} with AudiologyTestID {1} and primary ID {2}.", typeof(AbrQuickTestInformation), audiologyTestId, abrTestInformation.Id);

                }
            }
            catch (System.Exception ex)
            {
                // Logged and rethrown; deletes already issued on the repositories before the
                // failure are not reversed here.
                Logger.Error(ex, "Failure while deleting test information of type {0} with AudiologyTestID {1}.", typeof(AbrQuickTestInformation), audiologyTestId);
                throw;
            }
        }

        /// <summary>
        /// Built once in the constructor; it carries the types, mapping and record descriptions
        /// used for this plugin during data exchange.
        /// </summary>
        public DataExchangeRegistrationSet DataExchangeRegistrationSet { get; protected set; }

        /// <summary>
        /// Gets the resource managers for the current project.
        /// </summary>
        /// <value>
        /// The resource managers.
        /// </value>
        public List<System.Resources.ResourceManager> ResourceProviders { get; private set; }

        /// <summary>
        /// Transforms the provided data exchange token sets into entities of the supported types.
        /// </summary>
        /// <param name="dataExchangeTokenSets">The data exchange token sets.</param>
        /// <param name="eventLog">The event log.</param>
        /// <param name="resultSet">The data exchange result set that the fetched entities are added to.</param>
        /// <returns>
        /// 	The types of the entities handled by this plugin.
        /// </returns>
        public override Type[] TransformTokenSets(IEnumerable<DataExchangeTokenSet> dataExchangeTokenSets, EventLog eventLog, DataExchangeResultSet resultSet)
        {
            // Returns both entity types whatever the input. With an empty sequence nothing is
            // transformed, not even by the base class; otherwise the base call handles the test
            // records first and markers are then fetched from the same token sets.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(dataExchangeTokenSets != null);
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(eventLog != null);
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(resultSet != null);

            // This array lists test information before markers, while ImportDataExchangeResultSet
            // lists them in the opposite order.
            var importedEntityTypes = new[] { typeof(AbrQuickTestInformation), typeof(AbrQuickJewettMarker) };
            if (dataExchangeTokenSets.Any())
            {
                base.TransformTokenSets(dataExchangeTokenSets, eventLog, resultSet);

                // Import jewett markers
                var jewetts = default(List<AbrQuickJewettMarker>);
                try
                {
                    // A null or empty fetch adds nothing; if fetching throws, results the base
                    // call already added stay in the result set and the exception is rethrown
                    // after logging.
                    jewetts = DataExchangeManager.Instance.FetchFromTokenSets<AbrQuickJewettMarker>(dataExchangeTokenSets);
                    if (jewetts != null && jewetts.Any())
                    {
                        resultSet.AddResults(jewetts);
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex, "Failure while importing entities of type {0}.", typeof(AbrQuickJewettMarker));
                    throw;
                }
            }

            return importedEntityTypes;
        }


        /// <summary>
        /// Imports the entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="entityMergeRegistrar">The entity merge registrar.</param>
        /// <param name="sessionConfiguration">The session configuration.</param>
        /// <param name="dataExchangeTransmission">The data exchange transmission.</param>
        /// <param name="eventLog">The event log.</param>
        public AbrQuickJewettMarker ImportEntity(AbrQuickJewettMarker entity, IRegisterEntityMerge<AbrQuickJewettMarker> entityMergeRegistrar, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            // Merges one incoming marker by its Id. An unknown Id creates a new tracked marker; a
            // known Id updates the stored marker only when the overwrite options allow. The return
            // value is the tracked entity, never the incoming object, so callers must use it
            // rather than entity.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(entity != null);
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(sessionConfiguration != null);
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null);
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(eventLog != null);

            var markerToImport = default(AbrQuickJewettMarker);
            try
            {
                // The lookup is by marker Id, and the result is a stored marker, not test
                // information.
                var existingTestInformation = _abrQuickJewettRepository.Query(o => o.Id == entity.Id).FirstOrDefault();
                if (existingTestInformation == null)
                {
                    // New test, add it
                    markerToImport = new AbrQuickJewettMarker { Id = entity.Id, ReferenceId = entity.ReferenceId };
                    // Id and ReferenceId are set in the initializer because TakeValuesFromEntity
                    // copies neither of them.
                    TakeValuesFromEntity(markerToImport, entity);
                    _abrQuickJewettRepository.Add(markerToImport);
                    EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format(PathTestResources.Importer_ImportedAbrJewett, entity.Id, entity.ReferenceId));
                }
                else
                {
                    // Test does exist, verify overwrite options
                    markerToImport = existingTestInformation;
                    bool overwriteData = false;
                    // AlwaysOverwrite overwrites unconditionally. UserMoreRecent overwrites when the stored
                    // marker has no creation date, or when the incoming one has a date later than
                    // the stored one; an incoming marker without a date never overwrites a dated
                    // one. With neither flag, the existing marker is returned unchanged.
                    if (sessionConfiguration.Options.DefaultOverwriteOptions.HasFlag(DataExchangeOverwriteOptions.AlwaysOverwrite))
                    {
                        overwriteData = true;
                    }
                    else if (sessionConfiguration.Options.DefaultOverwriteOptions.HasFlag(DataExchangeOverwriteOptions.UserMoreRecent) && (!existingTestInformation.CreationDate.HasValue || (entity.CreationDate.HasValue && entity.CreationDate > existingTestInformation.CreationDate)))
                    {
                        overwriteData = true;
                    }

                    // When overwriting, the stored marker keeps its Id and ReferenceId; every
                    // other copied field, CreationDate included, takes the incoming value, even a
                    // null date.
                    if (overwriteData)
                    {
                        TakeValuesFromEntity(markerToImport, entity);
                        // This update message is built from a literal string, unlike the add
                        // message, which comes from a resource.
                        EventLogHelper.Add(eventLog, EventSeverity.Information, String.Format("Update ABR jewett {0} belonging to test with id {1} from instrument.", entity.Id, entity.ReferenceId));
                    }
                }

                // With the Pessimistic strategy each marker is saved as soon as it is
                // imported; otherwise saving is left to the caller.
                if (SystemConfigurationManager.Instance.ImportStoreStrategy == ImportStoreStrategy.Pessimistic)
                {
                    // Under the Pessimistic strategy Save runs even when an existing marker was
                    // left unchanged, so every call here triggers a save.
                    Context.Save();
                }
                return markerToImport;
            }
            catch (System.Exception ex)
            {
                // The failure is written to both the logger and the event log as a warning with
                // the exception attached, then rethrown to the caller.
                Logger.Error(ex, "Failure while importing ABR jewett marker {0} for test with ID {1}.", entity.Id, entity.ReferenceId);
                string message = String.Format(PathTestResources.Importer_AbrJewettImportFailure, entity.Id, entity.ReferenceId);
                EventLogHelper.Add(eventLog, EventSeverity.Warning, message, ex);
                throw;
            }
        }

        /// <summary>
        /// Copies every value field from entity onto markerToImport except Id and ReferenceId, so
        /// an existing marker keeps its identity and its link to its test. A field added to the
        /// marker type but not listed here is not carried over on import.
        /// </summary>
        static private void TakeValuesFromEntity(AbrQuickJewettMarker markerToImport, AbrQuickJewettMarker entity)
        {
            markerToImport.UserAccountId = entity.UserAccountId;
            markerToImport.CreationDate = entity.CreationDate;
            markerToImport.FirmwareVersion = entity.FirmwareVersion;
            markerToImport.Jewett1Values = entity.Jewett1Values;
            markerToImport.Jewett2Values = entity.Jewett2Values;
            markerToImport.Jewett3Values = entity.Jewett3Values;
            markerToImport.JewettSn10Values = entity.JewettSn10Values;
            markerToImport.Jewett1ValidFlags = entity.Jewett1ValidFlags;
            markerToImport.Jewett2ValidFlags = entity.Jewett2ValidFlags;
            markerToImport.Jewett3ValidFlags = entity.Jewett3ValidFlags;
            markerToImport.JewettSn10ValidFlags = entity.JewettSn10ValidFlags;

            markerToImport.AbrTraceLabel1 = entity.AbrTraceLabel1;
            markerToImport.AbrTraceLabel2 = entity.AbrTraceLabel2;
            markerToImport.AbrTraceLabel3 = entity.AbrTraceLabel3;
            markerToImport.AbrTraceLabel4 = entity.AbrTraceLabel4;
            markerToImport.AbrTraceLabel5 = entity.AbrTraceLabel5;
            markerToImport.AbrTraceLabel6 = entity.AbrTraceLabel6;
            markerToImport.AbrTraceLabel7 = entity.AbrTraceLabel7;
            markerToImport.AbrTraceLabel8 = entity.AbrTraceLabel8;
            markerToImport.AbrTraceLabel9 = entity.AbrTraceLabel9;
            markerToImport.AbrTraceLabel10 = entity.AbrTraceLabel10;
            markerToImport.AbrTraceLabel11 = entity.AbrTraceLabel11;
            markerToImport.AbrTraceLabel12 = entity.AbrTraceLabel12;
            markerToImport.AbrTraceLabel13 = entity.AbrTraceLabel13;
            markerToImport.AbrTraceLabel14 = entity.AbrTraceLabel14;
            markerToImport.AbrTraceLabel15 = entity.AbrTraceLabel15;
            markerToImport.AbrTraceLabel16 = entity.AbrTraceLabel16;

            markerToImport.EcochgMarkerValues = entity.EcochgMarkerValues;

            markerToImport.EcochgValidFlags = entity.EcochgValidFlags;

            markerToImport.AbrTraceVisibilityFlags = entity.AbrTraceVisibilityFlags;
        }

        /// <summary>
        /// Imports entities of the given type from a data exchange result set.
        /// </summary>
        /// <param name="importerParameter">An importer parameter.</param>
        public void ImportEntities(DataExchangeResultSetImporterParameter<AbrQuickJewettMarker> importerParameter)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(importerParameter != null);
            // Passes this plugin to the shared helper as the importer, together with the label
            // used for these entities.
            DatabaseResultSetImportHelper.ImportEntities(importerParameter, this, "ABR jewett marker");
        }

        /// <summary>
        /// Imports the specified data exchange result set.
        /// </summary>
        /// <param name="dataExchangeResultSet">The data exchange result set.</param>
        /// <param name="sessionConfiguration">The session configuration.</param>
        /// <param name="dataExchangeTransmission">The data exchange transmission.</param>
        /// <param name="eventLog">The event log.</param>
        /// <returns>
        /// 	The types of the entities handled by this plugin.
        /// </returns>
        public override Type[] ImportDataExchangeResultSet(DataExchangeResultSet dataExchangeResultSet, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            // Returns both entity types in every case. An empty result set skips all work,
            // including the base import. Otherwise test records are imported by the base class
            // first, then markers are repaired, defaults are added for uncovered tests, and all
            // markers are imported.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(dataExchangeResultSet != null);
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(sessionConfiguration != null);
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null);
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(eventLog != null);
            System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.Result<Type[]>() != null);

            // Markers are listed before test information here, the reverse of TransformTokenSets.
            var importedEntityTypes = new[] { typeof(AbrQuickJewettMarker), typeof(AbrQuickTestInformation) };
            if (dataExchangeResultSet.Any())
            {
                base.ImportDataExchangeResultSet(dataExchangeResultSet, sessionConfiguration, dataExchangeTransmission, eventLog);

                // Import ABR jewett markers
                var abrTestRecords = dataExchangeResultSet.Get<AbrQuickTestInformation>().Where(at => at.TestTypeCode != (int)Type1077.DataExchange.Column.RecordIdentifiers.QuickAbrRecord).ToDictionary(at => at.Id);
                // Materialised once because the markers are walked twice: first for repair, then
                // to collect the test Ids they reference.
                var jewettMarkers = dataExchangeResultSet.Get<AbrQuickJewettMarker>().ToList();

                // Ensure performed ABR tests have a jewett marker
                int fixCount = 0;
                foreach (var jewettmarker in jewettMarkers)
                {
                    AbrQuickTestInformation associatedAbr;
                    // A marker with no kept test is only logged and skipped; it stays in the
                    // result set and is still imported below.
                    if (!abrTestRecords.TryGetValue(jewettmarker.ReferenceId, out associatedAbr) || associatedAbr == null)
                    {
                        Logger.Warning("ABR jewett marker {0} is missing its test {1}.", jewettmarker.Id, jewettmarker.ReferenceId);
                        continue;
                    }
                    // FixJewetts returns whether it changed the marker, and only those changes are
                    // counted for the summary log.
                    if (AbrQuickTestHelper.FixJewetts(associatedAbr, jewettmarker)) { fixCount++; }
                }
                if (fixCount > 0) {
                  Logger.Info("Touched {0} of {1} ABR jewetts.", fixCount, jewettMarkers.Count);
                }

                // Add default jewett markers if missing
                var abrIds = new HashSet<Guid>(abrTestRecords.Keys);
                var jewettAbrIds = new HashSet<Guid>(jewettMarkers.Select(aj => aj.ReferenceId));
                var missingJewetts = abrIds.Except(jewettAbrIds).ToList();
                var missingAjEntities = new List<AbrQuickJewettMarker>();
                foreach (var aid in missingJewetts)
                {
                    AbrQuickTestInformation abr;
                    if (abrTestRecords.TryGetValue(aid, out abr) && abr != null)
                    {
                        var aj = AbrQuickTestHelper.CreateDefaultJewettMarker(abr);
                        missingAjEntities.Add(aj);
                    }
                }

                if (missingAjEntities.Any())
                {
                    // Defaults go into the same result set, so the import below handles them
                    // together with the received markers.
                    dataExchangeResultSet.AddResults(missingAjEntities);
                }

                // Imports every marker now in the result set, both received and default, with
                // ImportEntities as the callback for this type.
                DatabaseResultSetImportHelper.Import<AbrQuickJewettMarker>(dataExchangeResultSet, sessionConfiguration, dataExchangeTransmission, eventLog, ImportEntities);
            }

            return importedEntityTypes;
        }

        /// <summary>
        /// Adds all entities of the given type to the provided data exchange result set.
        /// </summary>
        /// <param name="entityFetcher">The database context.</param>
        /// <param name="eventLog">The event log.</param>
        /// <param name="dataExchangeResultSet">The data exchange result set.</param>
        public override void AddToDataExchangeResultSet(IFetchEntities entityFetcher, EventLog eventLog, DataExchangeResultSet dataExchangeResultSet)
        {
            // On export, the base class adds the test records, then every marker returned by
            // entityFetcher is appended. With a null or empty fetch nothing is added and no event
            // is written.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(entityFetcher != null);
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(eventLog != null);
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(dataExchangeResultSet != null);

            base.AddToDataExchangeResultSet(entityFetcher, eventLog, dataExchangeResultSet);

            // Export AR jewett markers
            IEnumerable<AbrQuickJewettMarker> jewettMarkers = entityFetcher.FetchAll<AbrQuickJewettMarker>();
            if (jewettMarkers == null || !jewettMarkers.Any())
            {

            }
            else
            {
                // The event message reports how many markers are about to be added to the result
                // set.
                EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format("Data contains {0} ABR jewett marker.", jewettMarkers.Count()));
                dataExchangeResultSet.AddResults(jewettMarkers);
            }
        }
    }
}
