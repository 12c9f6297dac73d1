/*
 * Connects patient data handling to the data exchange framework. It declares which entity types,
 * record descriptions, resources and source selectors the plugin offers, and passes every export,
 * activation, transformation and import call to one of seven per-entity manager objects. Those
 * managers do not exist until the Context property is set. The setter registers the three
 * unit-of-work factories with the given unit of work and builds each manager on that same context,
 * so any delegating method called before then fails on a null manager. Bulk import of a result set
 * runs the typed importers in a fixed sequence and skips patient risk indicator links when the
 * configured application system is Aitpros.
 */
namespace QuareVel.PatientManagement
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using QuareVel.DataExchange;
    using QuareVel.DataExchange.ResultSet;
    using QuareVel.DataExchange.Tokens;
    using QuareVel.DataExchange.Map;
    using QuareVel.DataExchange.PersistenceLayer;
    using DataPersistence;
    using Events;
    using Infrastructure;
    using Logging;
    using PatientManagement.DataExchange;
    using PersistenceLayer;
    using Plugin;
    using ResourceManager;
    using ResourceManager.PersistenceLayer;
    using SystemConfiguration;
    using Reporting;

    /// <summary>
    /// Represents implementation of Patient Management
    /// </summary>
    public class PatientManagementComponent : PluginBase,
        IProvideResources,
        IProvideDataExchangeRegistration,
        IProvideDataExchangeSourceSelection,
        IImportDataExchangeResultSet,
        ISupportDataExchangeEntityExporter,
        IActivateEntities<RiskIndicator>,
        ITransformDataExchangeTokenSets,
        IImportNativeEntities<Patient>,
        IImportNativeEntities<PatientRiskIndicator>,
        IImportNativeEntities<RiskIndicator>,
        IImportNativeEntities<PredefinedComment>,
        IImportNativeEntities<PredefinedCommentAssociation>,
        IImportNativeEntities<FreeTextComment>
    {
        #region Fields

        /// <summary>
        /// Static, so every instance shares one logger; here it only records failures raised while
        /// the context is being set.
        /// </summary>
        protected static readonly ILogger Logger = LogFactory.Instance.Create(Log.PatientManagement);

        /// <summary>
        /// Factory for the application model unit of work; all seven managers receive it, and it is
        /// registered with each context that is assigned.
        /// </summary>
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;

        /// <summary>
        /// Factory for the resource unit of work; only the patient and risk indicator managers
        /// receive it.
        /// </summary>
        private readonly UnitOfWorkFactory<IResourceContext> _resourceContextFactory;

        /// <summary>
        /// Factory for the data exchange unit of work; only the patient manager receives it.
        /// </summary>
        private readonly UnitOfWorkFactory<IDataExchangeContext> _dataExchangeContextFactory;

        /// <summary>
        /// Handles patient export, import and token set transformation. Like the other manager
        /// fields it stays null until Context is set, and every later set replaces it with a new
        /// instance.
        /// </summary>
        private PatientDataExchangeManager _patientDataExchangeManager;

        /// <summary>
        /// Target for PredefinedCommentAssociation imports.
        /// </summary>
        private PredefinedCommentAssociationDataExchangeManager _predefinedCommentAssociationDataExchangeManager;

        /// <summary>
        /// Target for FreeTextComment imports.
        /// </summary>
        private FreeTextCommentDataExchangeManager _freeTextCommentDataExchangeManager;

        /// <summary>
        /// Handles risk indicator activation, import and token set transformation.
        /// </summary>
        private RiskIndicatorDataExchangeManager _riskIndicatorDataExchangeManager;

        /// <summary>
        /// Target for PatientRiskIndicator imports, which the bulk result set import skips on
        /// Aitpros systems.
        /// </summary>
        private PatientRiskIndicatorDataExchangeManager _patientRiskIndicatorDataExchangeManager;

        /// <summary>
        /// Handles predefined comment import and token set transformation.
        /// </summary>
        private PredefinedCommentDataExchangeManager _predefinedCommentDataExchangeManager;

        private PatientStatusInformationDataExchangeManager _patientStatusInformationDataExchangeManager;

        /// <summary>
        /// Unit of work shared with every manager; the setter stores it before doing anything else.
        /// </summary>
        private UnitOfWork _context;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the unit of work context
        /// </summary>
        public override UnitOfWork Context
        {
            get
            {
                // Returns null until the setter has run at least once.
                return this._context;
            }

            set
            {
                // Any failure below is logged with the concrete plugin type name and then
                // rethrown, so the caller still receives the original exception.
                try
                {
                    // This is stored first, so if a later step throws, the getter already returns
                    // the new value. The manager fields then still hold managers built on the
                    // previous context, or null if this is the first assignment.
                    this._context = value;

                    // All three factories are registered before any manager is built, so every
                    // manager is handed a context on which all three are already registered. A
                    // null value makes this call throw, and the failure is then logged and
                    // rethrown.
                    this._context.Register(this._applicationContextFactory);
                    this._context.Register(this._resourceContextFactory);
                    this._context.Register(this._dataExchangeContextFactory);

                    // The patient manager is the only one given all three factories. Each manager
                    // receives the same context object through its object initializer, so all
                    // seven work against one shared unit of work.
                    this._patientDataExchangeManager = new PatientDataExchangeManager(this._applicationContextFactory, this._resourceContextFactory, this._dataExchangeContextFactory)
                    {
                        Context = this._context
                    };
                    // The free text comment manager needs only the application factory.
                    this._freeTextCommentDataExchangeManager = new FreeTextCommentDataExchangeManager(this._applicationContextFactory)
                    {
                        Context = this._context
                    };
                    // Risk indicators need both the application factory and the resource factory.
                    this._riskIndicatorDataExchangeManager = new RiskIndicatorDataExchangeManager(
                        this._applicationContextFactory, 
                        this._resourceContextFactory
                        )
                        {
                            Context = this._context
                        };
                    // The remaining managers take only the application factory and the shared
                    // context.
                    this._patientRiskIndicatorDataExchangeManager = new PatientRiskIndicatorDataExchangeManager(this._applicationContextFactory) { Context = this._context };
                    this._predefinedCommentDataExchangeManager = new PredefinedCommentDataExchangeManager(this._applicationContextFactory) { Context = this._context };
                    this._predefinedCommentAssociationDataExchangeManager = new PredefinedCommentAssociationDataExchangeManager(this._applicationContextFactory) { Context = this._context };
                    this._patientStatusInformationDataExchangeManager = new PatientStatusInformationDataExchangeManager(this._applicationContextFactory) { Context = this._context };
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Failure while setting context for plugin {0}.", this.GetType().FullName);
                    // A bare throw keeps the original exception and its stack trace.
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets the list of ResourceManagers that providing access to resources of this plugin
        /// </summary>
        public List<System.Resources.ResourceManager> ResourceProviders { get; protected set; }

        /// <summary>
        /// Gets the registration set that corresponds to the DataExchangeRegistration
        /// </summary>
        public DataExchangeRegistrationSet DataExchangeRegistrationSet { get; protected set; }

        /// <summary>
        /// Gets the set of DataExchangeSourceSelectors
        /// </summary>
        public IEnumerable<DataExchangeSourceSelector> DataExchangeSourceSelectors { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PatientManagementComponent"/> class
        /// </summary>
        public PatientManagementComponent()
            : this(
                new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create),
                new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create)
            )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PatientManagementComponent"/> class.
        /// </summary>
        /// <param name="applicationContextFactory">The application context factory.</param>
        /// <param name="resourceContextFactory">The resource context factory.</param>
        /// <param name="dataExchangeContextFactory">The data exchange context factory.</param>
        public PatientManagementComponent(
            UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
            UnitOfWorkFactory<IResourceContext> resourceContextFactory,
            UnitOfWorkFactory<IDataExchangeContext> dataExchangeContextFactory
            )
        {
            // Each factory is checked before it is stored. With the Code Contracts rewriter, a
            // null argument raises ArgumentNullException.
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null);
            Contract.Requires<ArgumentNullException>(resourceContextFactory != null);
            Contract.Requires<ArgumentNullException>(dataExchangeContextFactory != null);

            // Assign backing fields
            this._applicationContextFactory = applicationContextFactory;
            this._resourceContextFactory = resourceContextFactory;
            this._dataExchangeContextFactory = dataExchangeContextFactory;

            // Signature
            this.Fingerprint = Signatures.ComponentPatientTestManagement;

            // ResourceManager
            this.ResourceProviders = new List<System.Resources.ResourceManager>
                                         {
                                             ComponentResourceManagementBase<Properties.Resources>.Instance.ResourceManager,
                                             ComponentResourceManagementBase<Properties.AppResources>.Instance.ResourceManager
                                         };

            // Registers five entity types, plus a record description read from an XML document
            // embedded in this assembly. The resource name string must exactly match the embedded
            // resource's manifest name for the document to be found.
            this.DataExchangeRegistrationSet = new DataExchangeRegistrationSet()
                                                   .AddType(typeof(Patient))
                                                   .AddType(typeof(RiskIndicator))
                                                   .AddType(typeof(FreeTextComment))
                                                   .AddType(typeof(PredefinedCommentAssociation))
                                                   .AddType(typeof(PatientRiskIndicator))
                                                   .AddRecordDescription(
                                                        XmlHelper.GetResourceEmbeddedDocument(
                                                            Assembly.GetExecutingAssembly(),
                                                            "QuareVel.PatientManagement.DataExchange.PluginDataDescription.xml"));

            // Publishes eight source selectors in the order listed, all taken from
            // PatientDataExchangeSourceSelectors.
            this.DataExchangeSourceSelectors = new List<DataExchangeSourceSelector>
                                                  {
                                                      PatientDataExchangeSourceSelectors.AllAudiologyTestInformation,
                                                      PatientDataExchangeSourceSelectors.NewAudiologyTestInformationOnly,
                                                      PatientDataExchangeSourceSelectors.NewAudiologyTestInformationSelectedPatient,
                                                      PatientDataExchangeSourceSelectors.AllAudiologyTestInformationSelectedPatient,
                                                      PatientDataExchangeSourceSelectors.SelectedAudiologyTestInformationCurrentPatient,
                                                      PatientDataExchangeSourceSelectors.AllTestDetails,
                                                      PatientDataExchangeSourceSelectors.SelectedTestDetailsCurrentPatient,
                                                      PatientDataExchangeSourceSelectors.AllTestDetailsSelectedPatient
                                                  };
        }

        #endregion

        #region Import

        /// <summary>
        /// Export is handled entirely by the patient manager, so Context must have been set before
        /// this is called.
        /// </summary>
        public void PrepareAndExportDataExchangeEntities(
            IExportDataExchangeEntities dataExchangeEntityExporter,
            DataExchangeSourceSelector dataExchangeSourceSelector,
            RecordMap recordMap,
            ReportSelector reportSelector,
            Dictionary<string, List<Guid>> selectedData = null
        )
        {
            // The selector, record map, report selector and optional selection dictionary are
            // passed on unchanged. The dictionary maps string keys to Guid lists and is null when
            // the caller omits it.
            this._patientDataExchangeManager.Export(dataExchangeEntityExporter, dataExchangeSourceSelector, recordMap, reportSelector, selectedData);
        }

        /// <summary>
        /// Forwards to the risk indicator manager. The event log is passed by ref, so the manager
        /// can replace the caller's EventLog instance.
        /// </summary>
        public void ActivateEntity(RiskIndicator entity, ref EventLog eventLog, bool activate = true)
        {
            this._riskIndicatorDataExchangeManager.ActivateEntity(entity, ref eventLog, activate);
        }

        /// <summary>
        /// Bulk form of ActivateEntity; deActivateOther is passed through as given and defaults to
        /// false.
        /// </summary>
        public void ActivateEntities(IEnumerable<RiskIndicator> entities, ref EventLog eventLog, bool deActivateOther = false)
        {
            this._riskIndicatorDataExchangeManager.ActivateEntities(entities, ref eventLog, deActivateOther);
        }

        /// <summary>
        /// Import provided object instance
        /// </summary>
        /// <param name="entity">Instance to be imported</param>
        /// <param name="entityMergeRegistrar">Action to register IMergeable instance of the parent context</param>
        /// <param name="sessionConfiguration">DataExchange session configuration</param>
        /// <param name="dataExchangeTransmission">DataExchange transmission instance to be used</param>
        /// <param name="eventLog">Eventlog</param>
        /// <returns>Imported object instance</returns>
        public Patient ImportEntity(Patient entity, IRegisterEntityMerge<Patient> entityMergeRegistrar, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            // These are the component's own preconditions. entityMergeRegistrar is not checked and
            // can reach the manager as null.
            Contract.Requires<ArgumentNullException>(entity != null);
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null);
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);

            // The patient manager performs the actual import and merge, and its result is returned
            // as is.
            var patient = this._patientDataExchangeManager.ImportEntity(entity, entityMergeRegistrar, sessionConfiguration, dataExchangeTransmission, eventLog);
            return patient;
        }

        /// <summary>
        /// Imports the provided <see cref="DataExchangeResultSetImporterParameter{TEntity}"/> instance
        /// </summary>
        /// <param name="importerParameter">Parameter to import</param>
        public void ImportEntities(DataExchangeResultSetImporterParameter<Patient> importerParameter)
        {
            // Called directly, or as a method group by the bulk result set import below, which
            // selects this overload through the type argument Patient.
            Contract.Requires<ArgumentNullException>(importerParameter != null);

            this._patientDataExchangeManager.ImportEntities(importerParameter);
        }

        /// <summary>
        /// Same shape as the Patient overload, forwarding to the risk indicator manager after the
        /// same four null checks.
        /// </summary>
        public RiskIndicator ImportEntity(RiskIndicator entity, IRegisterEntityMerge<RiskIndicator> entityMergeRegistrar, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(entity != null);
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null);
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);

            return this._riskIndicatorDataExchangeManager.ImportEntity(entity, entityMergeRegistrar, sessionConfiguration, dataExchangeTransmission, eventLog);
        }

        /// <summary>
        /// Imports the provided <see cref="DataExchangeResultSetImporterParameter{TEntity}"/> instance
        /// </summary>
        /// <param name="importerParameter">Parameter to import</param>
        public void ImportEntities(DataExchangeResultSetImporterParameter<RiskIndicator> importerParameter)
        {
            Contract.Requires<ArgumentNullException>(importerParameter != null);

            this._riskIndicatorDataExchangeManager.ImportEntities(importerParameter);
        }

        /// <summary>
        /// Forwards to the predefined comment manager after the same four null checks;
        /// entityMergeRegistrar again goes unchecked.
        /// </summary>
        public PredefinedComment ImportEntity(PredefinedComment entity, IRegisterEntityMerge<PredefinedComment> entityMergeRegistrar, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(entity != null);
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null);
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);

            return this._predefinedCommentDataExchangeManager.ImportEntity(entity, entityMergeRegistrar, sessionConfiguration, dataExchangeTransmission, eventLog);
        }

        /// <summary>
        /// Imports the provided <see cref="DataExchangeResultSetImporterParameter{TEntity}"/> instance
        /// </summary>
        /// <param name="importerParameter">Parameter to import</param>
        public void ImportEntities(DataExchangeResultSetImporterParameter<PredefinedComment> importerParameter)
        {
            Contract.Requires<ArgumentNullException>(importerParameter != null);

            this._predefinedCommentDataExchangeManager.ImportEntities(importerParameter);
        }

        /// <summary>
        /// Forwards to the comment association manager after the same null checks.
        /// </summary>
        public PredefinedCommentAssociation ImportEntity(PredefinedCommentAssociation entity, IRegisterEntityMerge<PredefinedCommentAssociation> entityMergeRegistrar, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(entity != null);
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null);
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);

            return this._predefinedCommentAssociationDataExchangeManager.ImportEntity(entity, entityMergeRegistrar, sessionConfiguration, dataExchangeTransmission, eventLog);
        }

        /// <summary>
        /// Imports the provided <see cref="DataExchangeResultSetImporterParameter{TEntity}"/> instance
        /// </summary>
        /// <param name="importerParameter">Parameter to import</param>
        public void ImportEntities(DataExchangeResultSetImporterParameter<PredefinedCommentAssociation> importerParameter)
        {
            Contract.Requires<ArgumentNullException>(importerParameter != null);

            this._predefinedCommentAssociationDataExchangeManager.ImportEntities(importerParameter);
        }

        /// <summary>
        /// Forwards to the free text comment manager after the same null checks.
        /// </summary>
        public FreeTextComment ImportEntity(FreeTextComment entity, IRegisterEntityMerge<FreeTextComment> entityMergeRegistrar, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(entity != null);
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null);
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);

            return this._freeTextCommentDataExchangeManager.ImportEntity(entity, entityMergeRegistrar, sessionConfiguration, dataExchangeTransmission, eventLog);
        }

        /// <summary>
        /// Imports the provided <see cref="DataExchangeResultSetImporterParameter{TEntity}"/> instance
        /// </summary>
        /// <param name="importerParameter">Parameter to import</param>
        public void ImportEntities(DataExchangeResultSetImporterParameter<FreeTextComment> importerParameter)
        {
            Contract.Requires<ArgumentNullException>(importerParameter != null);

            this._freeTextCommentDataExchangeManager.ImportEntities(importerParameter);
        }

        /// <summary>
        /// Import provided object instance
        /// </summary>
        /// <param name="entity">Instance to be imported</param>
        /// <param name="entityMergeRegistrar">Action to register IMergeable instance of the parent context</param>
        /// <param name="sessionConfiguration">DataExchange session configuration</param>
        /// <param name="dataExchangeTransmission">DataExchange transmission instance to be used</param>
        /// <param name="eventLog">Eventlog</param>
        /// <returns>Imported object instance</returns>
        public PatientRiskIndicator ImportEntity(PatientRiskIndicator entity, IRegisterEntityMerge<PatientRiskIndicator> entityMergeRegistrar, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(entity != null);
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null);
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);

            // The patient risk indicator manager does the import, and its result is returned
            // unchanged.
            var patientRiskIndicator = this._patientRiskIndicatorDataExchangeManager.ImportEntity(entity, entityMergeRegistrar, sessionConfiguration, dataExchangeTransmission, eventLog);
            return patientRiskIndicator;
        }

        /// <summary>
        /// Imports the provided <see cref="DataExchangeResultSetImporterParameter{TEntity}"/> instance
        /// </summary>
        /// <param name="importerParameter">Parameter to import</param>
        public void ImportEntities(DataExchangeResultSetImporterParameter<PatientRiskIndicator> importerParameter)
        {
            Contract.Requires<ArgumentNullException>(importerParameter != null);

            this._patientRiskIndicatorDataExchangeManager.ImportEntities(importerParameter);
        }

        #endregion

        #region Transformation

        /// <summary>
        /// Transforms the provided <see cref="DataExchangeTokenSet"/> instances to the corresponding native Types
        /// </summary>
        /// <param name="dataExchangeTokenSets">DataExchangeTokenSet instances to be transformed</param>
        /// <param name="eventLog">EventLog instance</param>
        /// <param name="resultSet">DataExchangeResultSet instance</param>
        /// <returns>Native Type that was transformed</returns>
        public Type[] TransformTokenSets(
            IEnumerable<DataExchangeTokenSet> dataExchangeTokenSets,
            EventLog eventLog,
            DataExchangeResultSet resultSet
        )
        {
            Contract.Requires<ArgumentNullException>(dataExchangeTokenSets != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);
            Contract.Requires<ArgumentNullException>(resultSet != null);

            // Collects the types reported by each manager in call order. The list is not
            // deduplicated here, so a type reported by two managers appears twice.
            var transformedTypes = new List<Type>();

            // Each of the three managers gets the same full token set sequence, event log and
            // result set. A lazily evaluated sequence is therefore enumerated again by every
            // manager that iterates it.
            transformedTypes.AddRange(
                this._patientDataExchangeManager.TransformTokenSets(
                    dataExchangeTokenSets,
                    eventLog,
                    resultSet));

            transformedTypes.AddRange(
                this._riskIndicatorDataExchangeManager.TransformTokenSets(
                    dataExchangeTokenSets,
                    eventLog,
                    resultSet));

            // Only the patient, risk indicator and predefined comment managers take part in
            // transformation; the other four managers are not consulted.
            transformedTypes.AddRange(
                this._predefinedCommentDataExchangeManager.TransformTokenSets(
                    dataExchangeTokenSets,
                    eventLog,
                    resultSet));

            // Example: if the managers report [Patient], [] and [PredefinedComment], the returned
            // array is {Patient, PredefinedComment}.
            return transformedTypes.ToArray();
        }

        #endregion

        #region IImportDataExchangeResultSet Members

        /// <summary>
        /// Import a set of tokensets
        /// </summary>
        /// <param name="dataExchangeResultSet">DataExchangResultSet containing the set to import</param>
        /// <param name="sessionConfiguration">DataexchangeSesction configuration to use</param>
        /// <param name="dataExchangeTransmission">Representing the active transmission</param>
        /// <param name="eventLog">EventLog to uses</param>
        /// <returns>Types that were imported as Array</returns>
        public Type[] ImportDataExchangeResultSet(
            DataExchangeResultSet dataExchangeResultSet,
            DataExchangeSessionConfiguration sessionConfiguration,
            DataExchangeTransmission dataExchangeTransmission,
            EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(dataExchangeResultSet != null);
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null);
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);
            // The result is never null, because the fixed array below is returned on every path.
            Contract.Ensures(Contract.Result<Type[]>() != null);

            // Lists all six types no matter what happens next, including when the result set is
            // empty and when PatientRiskIndicator import is skipped.
            var importedTypes = new[] { typeof(Patient), typeof(RiskIndicator), typeof(PatientRiskIndicator), typeof(PredefinedComment), typeof(PredefinedCommentAssociation), typeof(FreeTextComment) };

            // An empty result set skips every importer but still returns the six types.
            if (dataExchangeResultSet.Any())
            {
                // Each call imports one entity kind from the result set through the matching
                // ImportEntities overload, chosen by the type argument. The sequence is predefined
                // comments, risk indicators, patients, patient risk indicators, comment
                // associations, then free text comments. Moving a kind changes which other kinds
                // have already been imported when it runs.
                DatabaseResultSetImportHelper.Import<PredefinedComment>(dataExchangeResultSet, sessionConfiguration, dataExchangeTransmission, eventLog, this.ImportEntities);
                DatabaseResultSetImportHelper.Import<RiskIndicator>(dataExchangeResultSet, sessionConfiguration, dataExchangeTransmission, eventLog, this.ImportEntities);
                DatabaseResultSetImportHelper.Import<Patient>(dataExchangeResultSet, sessionConfiguration, dataExchangeTransmission, eventLog, this.ImportEntities);
                // On an Aitpros application system, patient risk indicator links are not imported
                // at all; on every other system they are imported right after patients.
                if (SystemConfigurationManager.Instance.ApplicationSystem != ApplicationSystem.Aitpros)
                    DatabaseResultSetImportHelper.Import<PatientRiskIndicator>(dataExchangeResultSet, sessionConfiguration, dataExchangeTransmission, eventLog, this.ImportEntities);
                DatabaseResultSetImportHelper.Import<PredefinedCommentAssociation>(dataExchangeResultSet, sessionConfiguration, dataExchangeTransmission, eventLog, this.ImportEntities);
                DatabaseResultSetImportHelper.Import<FreeTextComment>(dataExchangeResultSet, sessionConfiguration, dataExchangeTransmission, eventLog, this.ImportEntities);
            }

            return importedTypes;
        }
        #endregion
    }
}
