#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization.Formatters.Binary;
using QuareVel.AudiologyTest;
using QuareVel.DataExchange;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataExchange.Tokens;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;
using QuareVel.Plugin;
using QuareVel.Properties;
using QuareVel.ResourceManager;
using QuareVel.SystemConfiguration;
using QuareVel.UserProfileManagement;

#endregion

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Defines a base class for a test plugin.
    /// </summary>
    /// <typeparam name="TTestEntity">The database entity that is used to save the test.</typeparam>
    /// <typeparam name="TUnitOfWork">The unit of work that holds the set of test entities.</typeparam>
    public abstract class TestPluginBase<TTestEntity, TUnitOfWork> : PluginBase, IProvideTestPlugin, IImportNativeEntities<TTestEntity>, ITransformDataExchangeTokenSets, IImportDataExchangeResultSet, IExtendDataExchangeResultSet
        where TTestEntity : class, ITestInformation, new()
        where TUnitOfWork : class, IUnitOfWork
    {
        /// <summary>
        /// The unit of work factory for this plugin's entities.
        /// </summary>
        protected readonly UnitOfWorkFactory<TUnitOfWork> EntityUnitOfWorkFactory;

        /// <summary>
        /// The application unit of work factory.
        /// </summary>
        protected readonly UnitOfWorkFactory<IApplicationModelContext> ApplicationUnitOfWorkFactory;

        /// <summary>
        /// The logger.
        /// </summary>
        protected readonly ILogger Logger;

        /// <summary>
        /// The unit of work.
        /// </summary>
        private UnitOfWork _context;

        /// <summary>
        /// The entity repository.
        /// </summary>
        protected Repository<TUnitOfWork, TTestEntity> EntityRepository;

        /// <summary>
        /// The repository for audiology test information.
        /// </summary>
        protected Repository<IApplicationModelContext, AudiologyTestInformation> AudiologyTestInformationRepository;

        /// <summary>
        /// The patient repository.
        /// </summary>
        protected Repository<IApplicationModelContext, Patient> PatientRepository;

        /// <summary>
        /// The manager for audiology tests.
        /// </summary>
        protected AudiologyTestManager AudiologyTestManager;

        /// <summary>
        /// Gets the test type.
        /// </summary>
        /// <value>
        /// The test type.
        /// </value>
        public abstract TestType TestType { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TestPluginBase{TTestEntity,TUnitOfWork}"/> class.
        /// </summary>
        /// <param name="applicationContextFactory">The application context factory.</param>
        /// <param name="entityContextFactory">The entity context factory.</param>
        /// <exception cref="System.ArgumentNullException">
        /// applicationContextFactory;An instance of type <see cref="UnitOfWorkFactory{IApplicationModelContext}" /> is expected as the application context factory parameter.
        /// or
        /// entityContextFactory;An instance of type <see cref="UnitOfWorkFactory{TUnitOfWork}" /> is expected as the entity context factory parameter.
        /// </exception>
        protected TestPluginBase(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<TUnitOfWork> entityContextFactory)
        {
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null);
            Contract.Requires<ArgumentNullException>(entityContextFactory != null);

            Logger = LogFactory.Instance.Create(Log.TestPlugin);

            EntityUnitOfWorkFactory = entityContextFactory;
            ApplicationUnitOfWorkFactory = applicationContextFactory;
        }

        /// <summary>
        /// Gets or sets the unit of work used by the plugin and creates the repositories on it.
        /// </summary>
        /// <value>
        /// The unit of work.
        /// </value>
        public override UnitOfWork Context
        {
            get { return _context; }
            // Every repository and the test manager are rebuilt on the assigned unit of work, so
            // the plugin must be given a context before any query, delete or import is made.
            set
            {
                try
                {
                    // The field is assigned before registration, so if registration fails the
                    // getter still returns the new context while the repositories still point at
                    // the old one.
                    _context = value;

                    // Both factories must be registered on the unit of work before the
                    // repositories are created on it.
                    _context.Register(ApplicationUnitOfWorkFactory);
                    _context.Register(EntityUnitOfWorkFactory);

                    AudiologyTestInformationRepository = new Repository<IApplicationModelContext, AudiologyTestInformation>(
                        _context, 
                        ctx => ctx.AudiologyTestInformation);
                    PatientRepository = new Repository<IApplicationModelContext, Patient>(
                        _context, 
                        ctx => ctx.Patients);
                    EntityRepository = new Repository<TUnitOfWork, TTestEntity>(
                        _context);
                    this.AudiologyTestManager = new AudiologyTestManager(ApplicationUnitOfWorkFactory)
                    {
                        Context = _context
                    };
                }
                catch (System.Exception ex)
                {
                    // Errors are logged with the concrete plugin type and rethrown so the host
                    // sees the failure.
                    this.Logger.Error(ex, "Failure while setting context for plugin {0}.", this.GetType().FullName); 
                    throw;
                }
            }
        }

        /// <summary>
        /// Triggered when an audiology test entity has been added.
        /// </summary>
        public event EntityExchangedEventHandler DataExchanged;

        /// <summary>
        /// Notifies observer(s) that an entity has been added during exchange.
        /// </summary>
        /// <param name="entityId">The entity's identifier.</param>
        /// <param name="entitySignature">The entity signature.</param>
        protected void NotifyDataExchanged(Guid entityId, Guid entitySignature)
        {
            // The handler is invoked directly; a handler that throws stops the import that raised
            // it.
            if (this.DataExchanged != null)
            {
                this.DataExchanged(this, new EntityExchangedEventArgs(entityId, entitySignature));
            }
        }

        #region IProvideTestPlugin Implementation

        /// <summary>
        /// Gets the test type signature (detail identifier not audiology test identifier).
        /// </summary>
        /// <value>
        /// The test type signature.
        /// </value>
        public Guid TestTypeSignature { get; protected set; }

        /// <summary>
        /// Gets the instrument signatures (optional).
        /// </summary>
        /// <value>
        /// The instrument signatures.
        /// </value>
        public IEnumerable<Guid> InstrumentSignatures { get; protected set; }

        /// <summary>
        /// Gets a test entity by the specified identifier.
        /// </summary>
        /// <param name="audiologyTestId">The identifier to the general test information.</param>
        /// <returns>
        /// A single entity or <c>null</c>.
        /// </returns>
        public ITestInformation GetTestInformation(Guid audiologyTestId)
        {
            try
            {
                ITestInformation testInfo = null;

                this.Logger.Debug("Looking up test information of type {0} with AudiologyTestID {1}.", typeof(TTestEntity), audiologyTestId);
                // Only the first match is returned when several entities share an AudiologyTestId;
                // the result is null when none match.
                testInfo = this.EntityRepository.Query(p => p.AudiologyTestId == audiologyTestId).FirstOrDefault();
                this.Logger.Debug("Found test information of type {0} with AudiologyTestID {1}.", typeof(TTestEntity), audiologyTestId);

                return testInfo;
            }
            catch (System.Exception ex)
            {
                this.Logger.Error(ex, "Failure while loading test information of type {0} with AudiologyTestID {1}.", typeof(TTestEntity), audiologyTestId);
                throw;
            }
        }

        /// <summary>
        /// Gets the tests with the specified identifiers.
        /// </summary>
        /// <param name="audiologyTestInformationIds">The identifiers to the general test information.</param>
        /// <returns>
        /// A list of test entities with the specified identifiers.
        /// </returns>
        public IEnumerable<ITestInformation> GetTestInformation(IEnumerable<Guid> audiologyTestInformationIds)
        {
            try
            {
                var testInfoList = new List<TTestEntity>();

                // A null or empty id list returns an empty list without querying the database.
                if ((audiologyTestInformationIds != null) && (audiologyTestInformationIds.Any()))
                {
                    this.Logger.Debug("Collecting test information of type {0}.", typeof(TTestEntity));
                    // The id collection is captured inside the query expression, so it is
                    // evaluated when the query runs.
                    testInfoList = EntityRepository.Query(
                        p => audiologyTestInformationIds.Contains(p.AudiologyTestId)).ToList();
                    this.Logger.Debug("Found {0} test information of type {1}.", testInfoList.Count, typeof(TTestEntity));

                    return testInfoList;
                }

                return testInfoList;
            }
            catch (System.Exception ex)
            {
                this.Logger.Error(ex, "Failure while loading test information of type {0}.", typeof(TTestEntity));
                throw;
            }
        }

        /// <summary>
        /// Deletes the test identified by the audiology test ID.
        /// </summary>
        /// <param name="audiologyTestId">The audiology test id.</param>
        public virtual void Delete(Guid audiologyTestId)
        {
            try
            {
                TTestEntity entity = default(TTestEntity);

                this.Logger.Debug("Deleting test information of type {0} with AudiologyTestID {1}.", typeof(TTestEntity), audiologyTestId);
                // Only the first entity with this AudiologyTestId is deleted; an unknown id is
                // silently ignored.
                entity = EntityRepository.Query(p => p.AudiologyTestId == audiologyTestId).FirstOrDefault();

                if (entity != null)
                {
                    // The removal is staged in the unit of work and takes effect only when the
                    // context is saved.
                    this.EntityRepository.Delete(entity);
                    this.Logger.Debug(
                        "Removed test information of type {0} with AudiologyTestID {1} and primary ID {2}.",
                        typeof(TTestEntity),
                        audiologyTestId,
                        entity.Id);
                }
            }
            catch (System.Exception ex)
            {
                this.Logger.Error(ex, "Failure while deleting test information of type {0} with AudiologyTestID {1}.", typeof(TTestEntity), audiologyTestId);
                throw;
            }
        }

        /// <summary>
        /// Changes the reference for the specified test.
        /// </summary>
        /// <param name="newReferenceId">The new reference identifier.</param>
        /// <param name="audiologyTestId">The audiology test id.</param>
        public void ChangeReference(Guid newReferenceId, Guid audiologyTestId)
        {
            // The value starts as Guid.Empty so the failure log has a value even if the exception
            // occurs before the old id is read.
            Guid? oldReferenceId = Guid.Empty;

            try
            {
                TTestEntity entity = default(TTestEntity);

                this.Logger.Debug("Changing reference for test information of type {0} with AudiologyTestID {1}.", typeof(TTestEntity), audiologyTestId);
                entity = EntityRepository.Query(p => p.AudiologyTestId == audiologyTestId).FirstOrDefault();

                if (entity != null)
                {
                    // Nothing is changed or logged when the test already points at the requested
                    // patient, or when no test matches.
                    if (entity.PatientId != newReferenceId)
                    {
                        oldReferenceId = entity.PatientId;
                        // Only the property is changed here; the change is persisted when the
                        // context is saved.
                        entity.PatientId = newReferenceId;

                        this.Logger.Debug(
                            "Changed reference for test information of type {0} with AudiologyTestID {1} and primary ID {2} from {3} to {4}.",
                            typeof(TTestEntity),
                            audiologyTestId,
                            entity.Id,
                            oldReferenceId,
                            newReferenceId);
                    }
                }
            }
            catch (System.Exception ex)
            {
                this.Logger.Error(ex, "Failure while changing reference from {2} to {3} for test information of type {0} with AudiologyTestID {1}.", typeof(TTestEntity), audiologyTestId, oldReferenceId, newReferenceId);
                throw;
            }
        }

        #endregion

        #region Blob Export

        /// <summary>
        /// Exports the specified test meta data item into a binary representation.
        /// </summary>
        /// <param name="testInformation">The test meta data to export.</param>
        /// <returns>The binary representation of the meta data.</returns>
        public byte[] Export(ITestInformation testInformation)
        {
            // An item that is not of this plugin's entity type yields an empty array rather than
            // an exception.
            TTestEntity entity = testInformation as TTestEntity;

            try
            {
                var blob = new byte[0];

                if (entity != null)
                {
                    var binaryFormatter = new BinaryFormatter();
                    var memoryStream = new MemoryStream();

                    // BinaryFormatter requires the entity type to be marked serializable, or
                    // serialization throws and the failure is logged and rethrown.
                    binaryFormatter.Serialize(memoryStream, entity);
                    blob = memoryStream.ToArray();
                }

                return blob;
            }
            catch (System.Exception ex)
            {
                this.Logger.Error(ex, "Failure while serializing entities of type {0}.", typeof(TTestEntity));
                throw;
            }
        }

        /// <summary>
        /// Exports the specified test meta data list into a binary representation.
        /// </summary>
        /// <param name="testInformationList">The list of test meta data to export.</param>
        /// <returns>
        /// The binary representation of the meta data list.
        /// </returns>
        public byte[] Export(IEnumerable<ITestInformation> testInformationList)
        {
            // Items of other entity types are filtered out silently. A null list throws here,
            // outside the try block, so that case is not logged.
            var entityList = testInformationList.OfType<TTestEntity>().ToList();

            try
            {
                var blob = new byte[0];

                // The list built above is never null; an empty result after filtering returns a
                // zero-length array.
                if ((entityList != null) && entityList.Any())
                {
                    var binaryFormatter = new BinaryFormatter();
                    var memoryStream = new MemoryStream();

                    // The whole list is serialized as one List of the entity type, so a reader
                    // must deserialize it with that same type.
                    binaryFormatter.Serialize(memoryStream, entityList);
                    blob = memoryStream.ToArray();
                }

                return blob;
            }
            catch (System.Exception ex)
            {
                this.Logger.Error(ex, "Failure while serializing entities of type {0}.", typeof(TTestEntity));
                throw;
            }
        }

        #endregion

        #region IImportNativeEntities<TTestEntity> Implementation
        
        /// <summary>
        /// Creates the test result.
        /// </summary>
        /// <param name="testInformation">The test info.</param>
        /// <returns>Null or the test result.</returns>
        protected virtual AudiologyTestInformation CreateAudiologyTestInformation(ITestInformation testInformation)
        {
            // Subclasses may override this to return null, in which case the imported entity keeps
            // its own AudiologyTestId.
            Contract.Requires<ArgumentNullException>(testInformation != null);

            AudiologyTestInformation result = this.AudiologyTestManager.Create(testInformation);
            return result;
        }
        
        /// <summary>
        /// Imports the entity into the database.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="entityMergeRegistrar">The entity merge registrar.</param>
        /// <param name="sessionConfiguration">The session configuration.</param>
        /// <param name="dataExchangeTransmission">The data exchange transmission.</param>
        /// <param name="eventLog">The event log.</param>
        /// <returns>
        /// Returns the imported and added entity; or null, if an error occurred.
        /// </returns>
        public TTestEntity ImportEntity(TTestEntity entity, IRegisterEntityMerge<TTestEntity> entityMergeRegistrar, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            // The entity merge registrar is not checked here, but it is dereferenced whenever the
            // entity carries a patient id.
            Contract.Requires<ArgumentNullException>(entity != null);
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null);
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);

            // The plugin name is the preferred display name for the test in log and event
            // messages.
            var testName = this.Name;

            // An empty plugin name falls back to a resource keyed by the entity's test type; that
            // lookup may itself yield null.
            if (string.IsNullOrEmpty(testName))
            {
                testName = GlobalResourceEnquirer.Instance.GetResourceByName(entity.TestType) as string;
            }

            try
            {
                Patient patient;

                Logger.Debug(
                    "Import test information of type {0} with primary ID {1} for patient ID {2}.",
                    typeof(TTestEntity), 
                    entity.Id,
                    entity.PatientId);

                // A null PatientId is never remapped and matches no patient in the query below, so
                // the test falls through to the anonymous patient.
                if (entity.PatientId != null)
                {
                    // Incoming patient ids are translated through the merge registrar, so a test
                    // follows a patient that was merged or re-keyed during the same exchange
                    // rather than keeping the sender's id.
                    Guid referenceId = entityMergeRegistrar.GetReference(typeof(Patient), entity.PatientId.Value);

                    if (entity.PatientId != referenceId)
                    {
                        entity.PatientId = referenceId;
                    }
                }

                // This lookup runs after the remap above, so it finds the local patient that the
                // merged id points to.
                patient = PatientRepository.Query(p => p.Id == entity.PatientId).FirstOrDefault();

                // Tests whose patient cannot be found locally are kept rather than dropped. They
                // are attached to the anonymous patient and a low-severity event records the
                // reassignment.
                if (patient == null)
                {
                    string anonymousPatient = AppResources.Patient_AnonymousPatientSurname;
                    EventLogHelper.Add(eventLog, EventSeverity.Detail, string.Format(AppResources.TestPlugin_TestAssignedToAnonymous, this.Name, anonymousPatient));

                    // The anonymous patient has a fixed id, so it is created at most once and
                    // reused by every later import in the same unit of work.
                    var patientAnonymous = PatientRepository.Query(p => p.Id == Signatures.PatientAnonymous).FirstOrDefault();

                    if (patientAnonymous == null)
                    {
                        patientAnonymous = PatientFactory.CreatePatient(
                            Signatures.PatientAnonymous,
                            null,
                            anonymousPatient);
                        // The new anonymous patient is only added to the repository here; it is
                        // persisted together with the test, either by the channel save below or by
                        // whoever saves the context.
                        PatientRepository.Add(patientAnonymous);
                    }

                    entity.PatientId = Signatures.PatientAnonymous;
                    patient = patientAnonymous;
                }

                TTestEntity saveResult = default(TTestEntity);
                // Duplicate detection is by primary Id only. If a test with the same Id already
                // exists, the incoming copy is discarded unchanged and the stored entity is
                // returned instead.
                var testEntity = EntityRepository.Query(e => e.Id == entity.Id).FirstOrDefault();

                if (testEntity == null)
                {
                    // A name sent with the test takes precedence. Otherwise the plugin name is
                    // used, or the resource looked up from the test type when the plugin has no
                    // name.
                    if (string.IsNullOrEmpty(entity.TestName))
                    {
                        entity.TestName = testName;
                    }

                    saveResult = entity;

                    // The general test record is created before the entity is added so the entity
                    // can take its TestDetailId as AudiologyTestId. When Create returns null, the
                    // entity keeps whatever AudiologyTestId it arrived with.
                    var audiologyTestInformation = CreateAudiologyTestInformation(saveResult);

                    if (audiologyTestInformation != null)
                    {
                        saveResult.AudiologyTestId = audiologyTestInformation.TestDetailId;
                        AudiologyTestInformationRepository.Add(audiologyTestInformation);
                    }

                    EntityRepository.Add(saveResult);
                    Logger.Debug(
                        "Added {0} test with AudiologyTestID {1} and primary ID {2} and patient ID {3}.", 
                        testName,
                        entity.AudiologyTestId,
                        entity.Id,
                        entity.PatientId);

                    // Observers are notified only for newly added tests, never for skipped
                    // duplicates.
                    NotifyDataExchanged(saveResult.Id, saveResult.DataExchangeEntitySignature);

                    EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format(AppResources.TestPlugin_TestAdded, testName, entity.TestTimeStamp, PatientHelper.GetPatientInformation(patient), entity.Id));
                }
                else
                {
                    saveResult = testEntity;
                    EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format(AppResources.TestPlugin_TestSkipped, this.Name, testEntity.TestTimeStamp, testEntity.Id));
                }

                // Store in channel?
                if (SystemConfigurationManager.Instance.ImportStoreStrategy == ImportStoreStrategy.Pessimistic)
                {
                    Context.Save();
                }

                return saveResult;
            }
            catch (System.Exception ex)
            {
                // Failures are logged and recorded twice in the event log, once as a short
                // medium-severity line with the exception message and once as a high-severity
                // entry with the exception, and then rethrown.
                Logger.Error(ex, "Failure while importing {2} test with ID {0} ({1}).", entity.Id, entity.DetailTestTypeSignature, testName);
                var details = string.Format(AppResources.TestPlugin_TestImportFailure, testName, entity.Id, entity.DetailTestTypeSignature);

                EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format("{0} [ID {1}]: {2}", testName, entity.Id, ex.Message));
                EventLogHelper.Add(eventLog, EventSeverity.Error, details, ex);
                throw;
            }
        }

        #endregion

        #region IImportDataExchangeResultSet Implementation

        /// <summary>
        /// Import entities into the application database using the specified <paramref name="importerParameter"/>.
        /// </summary>
        /// <param name="importerParameter">The encapsulated parameters for the importer to import entities.</param>
        public void ImportEntities(DataExchangeResultSetImporterParameter<TTestEntity> importerParameter)
        {
            Contract.Requires<ArgumentNullException>(importerParameter != null);

            var details = string.Format(AppResources.EntityImport_TestImport, this.Name);
            // The shared helper drives the import, calling back into this plugin for each entity.
            DatabaseResultSetImportHelper.ImportEntities(importerParameter, this, details);
        }

        #endregion

        #region ITransformDataExchangeTokenSets Implementation

        /// <summary>
        /// Transforms token sets to a more usable representation in the data exchange result set.
        /// </summary>
        /// <param name="dataExchangeTokenSets">The data exchange token sets.</param>
        /// <param name="eventLog">The event log.</param>
        /// <param name="resultSet">The casted result set.</param>
        /// <returns>An array of Type structures for plugin specific result collectors.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// dataExchangeTokenSets;The argument 'dataExchangeTokenSets' was null.
        /// or
        /// eventLog;The argument 'eventLog' was null.
        /// or
        /// resultSet;The argument 'resultSet' was null.
        /// </exception>
        public virtual Type[] TransformTokenSets(IEnumerable<DataExchangeTokenSet> dataExchangeTokenSets, EventLog eventLog, DataExchangeResultSet resultSet)
        {
            Contract.Requires<ArgumentNullException>(dataExchangeTokenSets != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);
            Contract.Requires<ArgumentNullException>(resultSet != null);

            // This plugin always reports its entity type as handled, even when there are no token
            // sets to transform.
            Type[] handledTypes = new[] { typeof(TTestEntity) };

            // Empty token sets skip the fetch; transformation failures go to the event log with
            // high severity and are rethrown.
            if (dataExchangeTokenSets.Any())
            {
                try
                {
                    var testList = DataExchangeManager.Instance.FetchFromTokenSets<TTestEntity>(dataExchangeTokenSets);
                    
                    // Only a non-empty fetch result is added, so the result set never gets an
                    // empty entry for this type.
                    if ((testList != null) && testList.Any())
                    {
                        resultSet.AddResults(testList);
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex, "Failure while importing serialized test entity of type {0} from blob.", typeof(TTestEntity));

                    string messageDetail = string.Format(AppResources.TestPlugin_TransformationFailure, typeof(TTestEntity));
                    EventLogHelper.Add(eventLog, EventSeverity.Error, messageDetail, ex);

                    throw;
                }
            }
            
            return handledTypes;
        }

        #endregion

        #region IExtendDataExchangeResultSet

        /// <summary>
        /// Process data exchange result set, i.e. prepares data exchange result set (called after the actual import). 
        /// </summary>
        /// <param name="dataExchangeResultSet">The casted result set to import.</param>
        /// <param name="sessionConfiguration">The data exchange session configuration.</param>
        /// <param name="dataExchangeTransmission">The data exchange transmission.</param>
        /// <param name="eventLog">The event log to use while processing.</param>
        /// <returns>
        /// An array of Type structures for import specific result insertion details. The caller uses the types to fine-tune the types to be processed on import.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// dataExchangeResultSet;The argument 'dataExchangeResultSet' was null.
        /// or
        /// sessionConfiguration;The argument 'sessionConfiguration' was null.
        /// or
        /// dataExchangeTransmission;The argument 'dataExchangeTransmission' was null.
        /// or
        /// eventLog;The argument 'eventLog' was null.
        /// </exception>
        public virtual Type[] ImportDataExchangeResultSet(DataExchangeResultSet dataExchangeResultSet, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(dataExchangeResultSet != null);
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null);
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);
            Contract.Ensures(Contract.Result<Type[]>() != null);

            // The handled type is returned even when the result set is empty and nothing is
            // imported.
            Type[] handledTypes = new[] { typeof(TTestEntity) };

            if (dataExchangeResultSet.Any())
            {
                // ImportEntities is passed as the per-batch callback, so imports go through the
                // same helper path that records the event details.
                DatabaseResultSetImportHelper.Import<TTestEntity>(dataExchangeResultSet, sessionConfiguration, dataExchangeTransmission, eventLog, this.ImportEntities);
            }

            return handledTypes;
        }

        /// <summary>
        /// Fetch and add recently modified entities to the specified <paramref name="dataExchangeResultSet"/>.
        /// </summary>
        /// <param name="entityFetcher">Provides an interface to fetch entities that can then be added to the result set.</param>
        /// <param name="eventLog">The event log.</param>
        /// <param name="dataExchangeResultSet">The data exchange result set.</param>
        /// <exception cref="System.ArgumentNullException">
        /// entityFetcher;The argument 'entityFetcher' was null.
        /// or
        /// eventLog;The argument 'eventLog' was null.
        /// or
        /// dataExchangeResultSet;The argument 'dataExchangeResultSet' was null.
        /// </exception>
        public virtual void AddToDataExchangeResultSet(IFetchEntities entityFetcher, EventLog eventLog, DataExchangeResultSet dataExchangeResultSet)
        {
            Contract.Requires<ArgumentNullException>(entityFetcher != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);
            Contract.Requires<ArgumentNullException>(dataExchangeResultSet != null);

            try
            {
                // The fetched tests are materialized once so they can be counted, enriched and
                // added from the same list.
                var testList = entityFetcher.FetchAll<TTestEntity>().ToList();

                // Don't add empty list
                if (!testList.Any())
                {
                    return;
                }

                // The summary is logged only when there is at least one test to export.
                EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format(AppResources.TestPlugin_DataSummary, testList.Count(), this.Name));

                var userList = dataExchangeResultSet.Get<User>();
                // ToDictionary throws on duplicate user ids; that exception is caught below, and
                // then no tests are added.
                var users = userList.ToDictionary(u => u.Id, u => u);

                foreach (var test in testList)
                {
                    // A test keeps its existing UserName when it has no user account id or when
                    // that user is not in the result set.
                    if (test.UserAccountId.HasValue && users.TryGetValue(test.UserAccountId.Value, out User user))
                    {
                        test.UserName = user.LoginName;
                    }
                }

                dataExchangeResultSet.AddResults<TTestEntity>(testList);
            }
            catch (System.Exception ex)
            {
                // Unlike the import paths, this failure is only logged and recorded in the event
                // log, not rethrown, so the exchange goes on without these tests.
                Logger.Error(ex, "Failure while adding tests of type {0} to result set.", typeof(TTestEntity));
                EventLogHelper.Add(eventLog, EventSeverity.Error, string.Format(AppResources.TestPlugin_ConvertFailure, typeof(TTestEntity)));
            }
        }

        #endregion
    }
}
