/*
 * Plugs the VEMP test type into the host as a MEF-exported test plugin. The base class persists
 * the test records, and a second repository bound to the same unit of work stores the peak markers
 * that point at each test through ReferenceId. Deletion, export and import all handle the test
 * records first and the markers second. On import, incoming markers are adjusted against their
 * tests, and each test record without a marker receives a default one. ImportEntity holds the
 * per-marker rule of adding, overwriting or keeping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Reflection;
using System.Resources;
using QuareVel.AudiologyTest;
using QuareVel.DataExchange;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataExchange.Tokens;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.InstrumentManagement;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.Plugin;
using QuareVel.SystemConfiguration;
using QuareVel.Vemp.PersistenceLayer;
using QuareVel.Properties;

namespace QuareVel.Vemp
{
    /// <summary>
    /// MEF export under this contract name lets the host find the VEMP plugin as an IProvideTestPlugin.
    /// </summary>
    [Export("QuareVel.Vemp:TestComponent", typeof(IProvideTestPlugin))]
    public class VempComponent : TestPluginBase<VempTestInformation, Vemp.PersistenceLayer.IVempTestInformationContext>, IProvideDataExchangeRegistration, QuareVel.Infrastructure.IProvideResources, IImportNativeEntities<VempPeakMarker>
    {
        #region Properties

        /// <summary>
        /// The setter rebuilds the peak repository each time the unit of work changes, so markers
        /// and test records always share one context.
        /// </summary>
        public override UnitOfWork Context
        {
            get { return base.Context; }
            set
            {
                try
                {
                    // Must run before the repository is built, because the repository reads
                    // this.Context. If either step throws, the previous repository stays in place,
                    // and the error is logged and rethrown.
                    base.Context = value;
                    _vempPeakRepository = new Repository<Vemp.PersistenceLayer.IVempTestInformationContext, VempPeakMarker>(this.Context);
                }
                catch (System.Exception e)
                {
                    Logger.Error(e, "Failure while setting context for plugin {0}.", this.GetType().FullName);
                    throw;
                }
            }
        }

        #endregion
        #region Fields

        /// <summary>
        /// Assigned only in the Context setter, so it is null until a context has been set. Delete
        /// and ImportEntity both need it.
        /// </summary>
        private Repository<Vemp.PersistenceLayer.IVempTestInformationContext, VempPeakMarker> _vempPeakRepository;

        #endregion
        #region Constructors and Destructors


        /// <summary>
        /// Parameterless constructor, as MEF requires when no importing constructor is marked. It
        /// builds both unit-of-work factories from the static Create methods of the two persistence
        /// contexts.
        /// </summary>
        public VempComponent() : this(new UnitOfWorkFactory<IApplicationModelContext>(QuareVel.PersistenceLayer.ApplicationModelContext.Create), new UnitOfWorkFactory<IVempTestInformationContext>(Vemp.PersistenceLayer.VempTestInformationContext.Create))
        {
        }

        /// <summary>
        /// Takes both factories directly, so other factories can be supplied.
        /// </summary>
        public VempComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<IVempTestInformationContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            this.Name = PathTestResources.VempComponentName;
            this.Description = PathTestResources.VempComponentDescription;
            this.Fingerprint = Signatures.TestComponentVemp;
            this.InstrumentSignatures = QuareVel.InstrumentManagement.InstrumentSignatures.PathSignatures;
            this.TestTypeSignature = VempTestInformation.TestTypeSignature;
            this.ResourceProviders = new List<System.Resources.ResourceManager> { QuareVel.ResourceManager.ComponentResourceManagementBase<QuareVel.Properties.Resources>.Instance.ResourceManager };

            // Registers both entity types with the data exchange, together with one mapping
            // document and two record-description documents read from resources embedded in this
            // assembly.
            this.DataExchangeRegistrationSet = new DataExchangeRegistrationSet()
                .AddType(typeof(VempTestInformation))
                .AddType(typeof(VempPeakMarker))
                .AddMap(QuareVel.DataExchange.XmlHelper.GetResourceEmbeddedDocument(
                    Assembly.GetExecutingAssembly(),
                    "QuareVel.Vemp.DataExchange.ExcelDataMapping.xml"))
                .AddRecordDescription(QuareVel.DataExchange.XmlHelper.GetResourceEmbeddedDocument(
                    Assembly.GetExecutingAssembly(),
                    "QuareVel.Vemp.DataExchange.ExcelDataDescription.xml"))
                .AddRecordDescription(QuareVel.DataExchange.XmlHelper.GetResourceEmbeddedDocument(
                    Assembly.GetExecutingAssembly(),
                    "QuareVel.Vemp.DataExchange.PluginDataDescription.xml"));

        }
        #endregion
        #region Properties

        public override TestType TestType
        {
            get { return TestType.Vemp; }
        }

        #endregion
        #region Methods

        /// <summary>
        /// An unknown audiologyTestId does nothing. This method calls no Save itself, and any
        /// failure is logged and rethrown.
        /// </summary>
        public override void Delete(Guid audiologyTestId)
        {
            try
            {
                VempTestInformation vempTestInformation = null;
                Logger.Debug("Deleting test information of type {0} with AudiologyTestID {1}.", typeof(VempTestInformation), audiologyTestId);
                // The test record is found by AudiologyTestId, but its markers are then found
                // through the record's own Id.
                vempTestInformation = EntityRepository.Query((p => p.AudiologyTestId == audiologyTestId)).FirstOrDefault();

                if (vempTestInformation != null)
                {
                    Logger.Debug("Deleting peak markers for VEMP test with AudiologyTestID {0}.", audiologyTestId);
                    // Markers are removed before the test record they reference through
                    // ReferenceId.
                    var peakMarkers = this._vempPeakRepository.Query(p => p.ReferenceId == vempTestInformation.Id);
                    if (peakMarkers != null && peakMarkers.Any())
                    {
                        foreach (var peakMarker in peakMarkers)
                        {
                            this._vempPeakRepository.Delete(peakMarker);
                            Logger.Debug("Removed peak marker {0} with AudiologyTestID {1} and primary ID {2}.", peakMarker.Id, audiologyTestId, vempTestInformation.Id);
                        }
                    }

                    EntityRepository.Delete(vempTestInformation);
                    Logger.Debug("Removed test information of type {0} with AudiologyTestID {1} and primary ID {2}.", typeof(VempTestInformation), audiologyTestId, vempTestInformation.Id);
                }
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while deleting test information of type {0} with AudiologyTestID {1}.", typeof(VempTestInformation), audiologyTestId);
                throw;
            }
        }
        #endregion
        #region Implementation of IProvideDataExchangeRegistration

        /// <summary>
        /// Set by the constructor; the protected setter lets subclasses replace the registration
        /// set.
        /// </summary>
        public DataExchangeRegistrationSet DataExchangeRegistrationSet
        {
            get; protected set;
        }

        #endregion
        #region Implementation of IProvideResources

        /// <summary>
        /// Holds the single resource manager that the constructor registers.
        /// </summary>
        public List<System.Resources.ResourceManager> ResourceProviders
        {
            get; private set;
        }

        #endregion
        #region Overrides of TestPluginBase<VempTestInformation,IVempTestInformationContext>

        public override Type[] TransformTokenSets(IEnumerable<DataExchangeTokenSet> dataExchangeTokenSets, EventLog eventLog, DataExchangeResultSet resultSet)
        {
            Contract.Requires<ArgumentNullException>(dataExchangeTokenSets != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);
            Contract.Requires<ArgumentNullException>(resultSet != null);

            // Both types are returned even when no token set was given and nothing was
            // transformed.
            Type[] types = { typeof(VempTestInformation), typeof(VempPeakMarker) };

            if (dataExchangeTokenSets.Any())
            {
                // The base class transforms the test records before the markers are read from the
                // same token sets.
                base.TransformTokenSets(dataExchangeTokenSets, eventLog, resultSet);

                //
                // find peaks
                //
                try
                {
                    // A null or empty fetch adds nothing. An exception is logged with the marker
                    // type and rethrown.
                    var peakMarkers = DataExchangeManager.Instance.FetchFromTokenSets<VempPeakMarker>(dataExchangeTokenSets);
                    if (peakMarkers != null && peakMarkers.Any())
                    {
                        resultSet.AddResults(peakMarkers);
                    }
                }
                catch (System.Exception e)
                {
                    Logger.Error(e, "Failure while importing entities of type {0}.", typeof(VempPeakMarker));
                    throw;
                }
            }

            return types;
        }


        /// <summary>
        /// Adds a new marker or updates an existing one with the same Id. An existing marker is
        /// overwritten only under AlwaysOverwrite, or under UserMoreRecent when its own creation
        /// date is null or older than the incoming one.
        /// </summary>
        public VempPeakMarker ImportEntity(VempPeakMarker entity, IRegisterEntityMerge<VempPeakMarker> entityMergeRegistrar, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(entity != null);
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null);
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);

            try
            {
                // check existence of entity
                var existingEntity = _vempPeakRepository.Query(vp => vp.Id == entity.Id).FirstOrDefault();

                VempPeakMarker localEntity;
                // Only a new marker takes the incoming Id and ReferenceId. An update never changes
                // them, so it cannot move a marker to another test.
                if (existingEntity == null)
                {
                    localEntity = new VempPeakMarker
                    {
                        Id = entity.Id,
                        ReferenceId = entity.ReferenceId
                    };

                    TakeValuesFromEntity(localEntity, entity);

                    _vempPeakRepository.Add(localEntity);
                    EventLogHelper.Add(eventLog, EventSeverity.Detail, string.Format(PathTestResources.Importer_ImportedVempPeak, entity.Id, entity.ReferenceId));
                }
                else
                {
                    localEntity = existingEntity;

                    // If neither overwrite option is set, the existing marker is kept. Under
                    // UserMoreRecent, an undated incoming marker never replaces a dated one, and
                    // equal dates also keep the existing marker.
                    var doUpdate = false;

                    // AlwaysOverwrite is tested first, so it wins when both flags are set.
                    if (sessionConfiguration.Options.DefaultOverwriteOptions.HasFlag(DataExchangeOverwriteOptions.AlwaysOverwrite))
                    {
                        doUpdate = true;
                    }
                    else if (sessionConfiguration.Options.DefaultOverwriteOptions.HasFlag(DataExchangeOverwriteOptions.UserMoreRecent) &&
                        ((existingEntity.CreationDate == null) ||
                         (entity.CreationDate != null && existingEntity.CreationDate != null &&
                          entity.CreationDate > existingEntity.CreationDate)))
                    {
                        doUpdate = true;
                    }

                    if (doUpdate)
                    {
                        TakeValuesFromEntity(localEntity, entity);

                        EventLogHelper.Add(eventLog, EventSeverity.Detail, string.Format(PathTestResources.Importer_UpdatedVempPeak, entity.Id, entity.ReferenceId));
                    }
                    else
                        EventLogHelper.Add(eventLog, EventSeverity.Detail, string.Format(PathTestResources.Importer_KeptExistingVempPeak, entity.Id, existingEntity.CreationDate, entity.CreationDate));
                }

                // Saves at once only under the Pessimistic strategy; otherwise the marker waits
                // for a later save of the context.
                if (SystemConfigurationManager.Instance.ImportStoreStrategy == ImportStoreStrategy.Pessimistic)
                {
                    Context.Save();
                }

                // Returns the local instance, new or existing, and never the incoming entity.
                return localEntity;
            }
            catch (System.Exception e)
            {
                // Failures go both to the logger and, as an error entry, to the caller's event log
                // before being rethrown.
                Logger.Error(e, "Failure while importing VEMP peak marker {0} for test with ID {1}.", entity.Id, entity.ReferenceId);
                var message = string.Format(PathTestResources.Importer_VempPeakImportFailure, entity.Id, entity.ReferenceId);
                EventLogHelper.Add(eventLog, EventSeverity.Error, message, e);
                throw;
            }
        }

        /// <summary>
        /// Copies every payload field except Id and ReferenceId, which identify the marker and its
        /// test. A field added to VempPeakMarker must be added here too, or imports will not carry
        /// it.
        /// </summary>
        private static void TakeValuesFromEntity(VempPeakMarker markerToImport, VempPeakMarker entity)
        {
            markerToImport.UserAccountId = entity.UserAccountId;
            markerToImport.CreationDate = entity.CreationDate;
            markerToImport.FirmwareVersion = entity.FirmwareVersion;
            markerToImport.Peak1Values = entity.Peak1Values;
            markerToImport.Peak2Values = entity.Peak2Values;
            markerToImport.Peak1ValidFlags = entity.Peak1ValidFlags;
            markerToImport.Peak2ValidFlags = entity.Peak2ValidFlags;
            markerToImport.VempTraceLabel1 = entity.VempTraceLabel1;
            markerToImport.VempTraceLabel2 = entity.VempTraceLabel2;
            markerToImport.VempTraceLabel3 = entity.VempTraceLabel3;
            markerToImport.VempTraceLabel4 = entity.VempTraceLabel4;
            markerToImport.VempTraceLabel5 = entity.VempTraceLabel5;
            markerToImport.VempTraceLabel6 = entity.VempTraceLabel6;
            markerToImport.VempTraceLabel7 = entity.VempTraceLabel7;
            markerToImport.VempTraceLabel8 = entity.VempTraceLabel8;
            markerToImport.VempTraceLabel9 = entity.VempTraceLabel9;
            markerToImport.VempTraceLabel10 = entity.VempTraceLabel10;
            markerToImport.VempTraceLabel11 = entity.VempTraceLabel11;
            markerToImport.VempTraceLabel12 = entity.VempTraceLabel12;
            markerToImport.VempTraceLabel13 = entity.VempTraceLabel13;
            markerToImport.VempTraceLabel14 = entity.VempTraceLabel14;
            markerToImport.VempTraceLabel15 = entity.VempTraceLabel15;
            markerToImport.VempTraceLabel16 = entity.VempTraceLabel16;
            markerToImport.VempTraceVisibilityFlags = entity.VempTraceVisibilityFlags;
        }


        /// <summary>
        /// Passes this component, which implements IImportNativeEntities for markers, to the shared
        /// helper together with a descriptive label.
        /// </summary>
        public void ImportEntities(DataExchangeResultSetImporterParameter<VempPeakMarker> importerParameter)
        {
            Contract.Requires<ArgumentNullException>(importerParameter != null);

            DatabaseResultSetImportHelper.ImportEntities(importerParameter, this, "VEMP peak marker");
        }

        public override Type[] ImportDataExchangeResultSet(DataExchangeResultSet dataExchangeResultSet, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(dataExchangeResultSet != null);
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null);
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);

            // Both types are returned even when the result set is empty and nothing is imported.
            Type[] types = { typeof(VempPeakMarker), typeof(VempTestInformation) };

            if (dataExchangeResultSet.Any())
            {
                // The base class imports the test records before any marker is adjusted or added.
                base.ImportDataExchangeResultSet(dataExchangeResultSet, sessionConfiguration, dataExchangeTransmission, eventLog);

                //
                // fix test types from Excel importer
                //
                var testInformations = dataExchangeResultSet.Get<VempTestInformation>().ToDictionary(at => at.Id);
                // The list is taken before default markers are added, so FixPeaks runs only on
                // received markers. The dictionary above throws if two test records share an Id.
                var vempPeaks = dataExchangeResultSet.Get<VempPeakMarker>().ToList();

                var fixCount = 0;
                foreach (var vempPeak in vempPeaks)
                {
                    VempTestInformation vempTest;
                    // A marker whose test is absent from this result set is only logged. It stays
                    // in the result set and still reaches the import below.
                    if (!testInformations.TryGetValue(vempPeak.ReferenceId, out vempTest) || vempTest == null)
                    {
                        Logger.Warning("VEMP peak marker {0} is missing its test {1}.", vempPeak.Id, vempPeak.ReferenceId);
                    }
                    else if (VempTestHelper.FixPeaks(vempTest, vempPeak))
                    {
                        // FixPeaks reports whether it changed the marker; the count feeds only the
                        // log line.
                        fixCount++;
                    }
                }
                if (fixCount > 0)
                {
                    Logger.Info("Touched {0} of {1} VEMP peaks.", fixCount, vempPeaks.Count);
                }

                //
                // add missing peak
                //

                var vemptestIdsHashSet = new HashSet<Guid>(testInformations.Keys);
                var vempPeakTestIdsHashSet = new HashSet<Guid>(vempPeaks.Select(vp => vp.ReferenceId));
                // Keeps each test Id that no marker references. For example, tests A and B with
                // markers only for B yield [A].
                var vemptestIdsWithoutMarker = vemptestIdsHashSet.Except(vempPeakTestIdsHashSet).ToList();

                var newMarkers = new List<VempPeakMarker>();
                foreach (var missingPeakTestId in vemptestIdsWithoutMarker)
                {
                    VempTestInformation vempTestInformation;
                    // These Ids come from the dictionary's own keys, so the lookup cannot miss;
                    // only a null record is skipped.
                    if (!testInformations.TryGetValue(missingPeakTestId, out vempTestInformation) || vempTestInformation == null)
                    {
                        continue;
                    }
                    // Built from the test record so that each non-null test in the result set ends
                    // up with a marker to import.
                    var newMarker = VempTestHelper.CreateDefaultPeakMarker(vempTestInformation);
                    newMarkers.Add(newMarker);
                }

                if (newMarkers.Any())
                {
                    // Once in the result set, the default markers pass through the marker import
                    // below like received ones.
                    dataExchangeResultSet.AddResults(newMarkers);
                }


                // import
                DatabaseResultSetImportHelper.Import<VempPeakMarker>(dataExchangeResultSet, sessionConfiguration, dataExchangeTransmission, eventLog, ImportEntities);
            }

            return types;
        }


        /// <summary>
        /// The base class adds the test records first, then every marker the fetcher returns is
        /// added.
        /// </summary>
        public override void AddToDataExchangeResultSet(IFetchEntities entityFetcher, EventLog eventLog, DataExchangeResultSet dataExchangeResultSet)
        {
            Contract.Requires<ArgumentNullException>(entityFetcher != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);
            Contract.Requires<ArgumentNullException>(dataExchangeResultSet != null);

            base.AddToDataExchangeResultSet(entityFetcher, eventLog, dataExchangeResultSet);

            var vempPeakMarker = entityFetcher.FetchAll<VempPeakMarker>();
            // With no markers the method returns early and writes no event log entry.
            if (vempPeakMarker == null || !vempPeakMarker.Any())
            {
                return;
            }

            // Written only when at least one marker exists, for example "Data contains 3 VEMP peak
            // marker."
            EventLogHelper.Add(eventLog, EventSeverity.Detail, string.Format("Data contains {0} VEMP peak marker.", vempPeakMarker.Count()));
            dataExchangeResultSet.AddResults(vempPeakMarker);
        }

        #endregion
    }
}
