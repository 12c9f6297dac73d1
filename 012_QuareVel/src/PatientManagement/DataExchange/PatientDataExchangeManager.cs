/*
 * Exports and imports patient and audiology test data for data-exchange plugins. On export, a
 * source selector plus optional selected ids ("Patients" and "AudiologyTestInformation" keys)
 * decide which tests and patients are read. Report files can be rendered through the global
 * document print manager, and each test becomes a DataExchangeEntity tree built by
 * CreateDataExchangeTestEntity, which the exporter then writes. On import, ImportEntity matches an
 * incoming Patient by id, then by record number with names and birth date, then by a narrowed
 * record-number search; it either registers a merge into the match or adds the patient. Every
 * repository and the transmission manager are created by the Context setter, so Context must be
 * assigned before any other method runs.
 */
namespace QuareVel.PatientManagement.DataExchange
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.Contracts;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;
    using QuareVel.DataExchange;
    using QuareVel.DataExchange.Contracts.Services;
    using QuareVel.DataExchange.EntityProvenance;
    using QuareVel.DataExchange.Map;
    using QuareVel.DataExchange.PersistenceLayer;
    using QuareVel.DataExchange.ResultSet;
    using QuareVel.DataExchange.Services;
    using QuareVel.DataExchange.Tokens;
    using DataPersistence;
    using Exception;
    using Events;
    using Extensions;
    using Infrastructure;
    using Logging;
    using QuareVel.SystemConfiguration;
    using PersistenceLayer;
    using Properties;
    using Reporting;
    using ResourceManager;
    using ResourceManager.PersistenceLayer;
    using UserInterface;



    /// <summary>
    /// Class to encapsulate import / export services of patient data
    /// </summary>
    public class PatientDataExchangeManager :
        IImportNativeEntities<Patient>,
        ITransformDataExchangeTokenSets
    {
        #region Private Fields

        /// <summary>
        /// One logger is shared by all instances and writes to the data-exchange log category.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);
        /// <summary>
        /// Culture whose CompareInfo does the case- and width-insensitive name comparisons in the
        /// second- and third-level patient matches. It is read once in the constructor, so a later
        /// change to the base language does not affect an existing instance.
        /// </summary>
        private readonly CultureInfo _stringCompareCultureInfo;
        /// <summary>
        /// The three factories are held only so the Context setter can register them with each unit
        /// of work it receives.
        /// </summary>
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private readonly UnitOfWorkFactory<IResourceContext> _resourceContextFactory;
        private readonly UnitOfWorkFactory<IDataExchangeContext> _dataExchangeContextFactory;
        /// <summary>
        /// These repositories stay null until Context is assigned. Any method that queries them
        /// before then fails with a NullReferenceException.
        /// </summary>
        private Repository<IApplicationModelContext, Patient> _patientRepository;
        private Repository<IApplicationModelContext, PatientRiskIndicator> _patientRiskIndicatorRepository;
        private Repository<IApplicationModelContext, AudiologyTestInformation> _audiologyTestInformationRepository;
        private Repository<IApplicationModelContext, ContactType> _contactTypeRepository;
        private Repository<IResourceContext, ResourceTranslation> _resourceTranslationRepository;
        /// <summary>
        /// Looks up earlier export transmissions per plugin and entity signature; used to pick
        /// tests and patients that are new or changed since their last export.
        /// </summary>
        private DataExchangeTransmissionManager _dataExchangeTransmissionManager;
        /// <summary>
        /// Includer shared by most patient queries here, so patients load with their
        /// FreeTextComments and PredefinedCommentAssociations.
        /// </summary>
        private NavigationPropertyIncluder navigationPropertyIncluder;
        private UnitOfWork _context;
      #endregion

        #region Public Properties

        public UnitOfWork Context
        {
            get
            {
                return this._context;
            }
            // Each assignment registers the factories with the new unit of work and rebuilds every
            // repository and the transmission manager on it. Nothing is kept from an earlier
            // context.
            set
            {
                try
                {
                    // The field is assigned before registration. If a later step throws, _context
                    // already holds the new value while the repositories still point at the
                    // previous context or are null.
                    this._context = value;
                    this._context.Register(this._applicationContextFactory);
                    this._context.Register(this._resourceContextFactory);
                    this._context.Register(this._dataExchangeContextFactory);
                    this._patientRepository = new Repository<IApplicationModelContext, Patient>(this._context);
                    this._patientRiskIndicatorRepository = new Repository<IApplicationModelContext, PatientRiskIndicator>(this._context);
                    this._audiologyTestInformationRepository = new Repository<IApplicationModelContext, AudiologyTestInformation>(this._context);
                    this._contactTypeRepository = new Repository<IApplicationModelContext, ContactType>(this._context);
                    this._resourceTranslationRepository = new Repository<IResourceContext, ResourceTranslation>(this._context);
                    // The transmission manager gets the data-exchange factory and the same unit of
                    // work, so export-history lookups run inside the context that the repositories
                    // use.
                    this._dataExchangeTransmissionManager = new DataExchangeTransmissionManager(this._dataExchangeContextFactory)
                    {
                        Context = this._context
                    };
                }
                catch (System.Exception exception)
                {
                    // The failure is logged with the concrete type name and then rethrown, so the
                    // caller still sees the original exception.
                    Logger.Error(exception, "Failure while setting context for plugin {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        /// <summary>
        /// Backed by the global DocumentPrintManager rather than by this instance. Setting it
        /// changes the spool directory for every other user of that manager, including CreateReport
        /// here.
        /// </summary>
        public string SpoolFolder
        {
            get
            {
                return SystemConfigurationManager.Instance.DocumentPrintManager.SpoolDirectory;
            }
            set
            {
                SystemConfigurationManager.Instance.DocumentPrintManager.SpoolDirectory = value;
            }
        }

        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Builds the factories from the standard Create methods of the three context types. The
        /// other constructor accepts any factories.
        /// </summary>
        public PatientDataExchangeManager()
            : this(
            new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
            new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create),
            new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create))
        {
        }

        /// <summary>
        /// Each factory argument is checked by Contract.Requires, which throws
        /// ArgumentNullException when it is null. No unit of work exists yet, so Context still has
        /// to be set afterwards.
        /// </summary>
        public PatientDataExchangeManager(
            UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
            UnitOfWorkFactory<IResourceContext> resourceContextFactory,
            UnitOfWorkFactory<IDataExchangeContext> dataExchangeContextFactory) 
        {
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null, "applicationContextFactory != null");
            Contract.Requires<ArgumentNullException>(resourceContextFactory != null, "resourceContextFactory != null");
            Contract.Requires<ArgumentNullException>(dataExchangeContextFactory != null, "dataExchangeContextFactory != null");

            // The include paths are navigation property names given as strings, so a renamed
            // property shows up only when a query runs.
            this.navigationPropertyIncluder = NavigationPropertyIncluder.Create()
                .Include("FreeTextComments")
                .Include("PredefinedCommentAssociations");
            this._applicationContextFactory = applicationContextFactory;
            this._resourceContextFactory = resourceContextFactory;
            this._dataExchangeContextFactory = dataExchangeContextFactory;
            this._stringCompareCultureInfo = SystemConfigurationManager.Instance.BaseLanguage;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// The selector blocks below are tested one after another, and each adds to the same list.
        /// Selectors that need patient ids or test ids do nothing when that key is missing, so the
        /// list stays empty and the method ends with the no-tests exception. When reportSelector is
        /// non-null, report files are rendered before the entities are built. Requires a non-null
        /// exporter and record map.
        /// </summary>
        public void Export(
            IExportDataExchangeEntities dataExchangeEntityExporter,
            DataExchangeSourceSelector dataExchangeSourceSelector,
            RecordMap recordMap,
            ReportSelector reportSelector,
            Dictionary<string, List<Guid>> selectedData = null)
        {
            Contract.Requires<ArgumentNullException>(dataExchangeEntityExporter != null, "dataExchangeEntityExporter != null");
            Contract.Requires<ArgumentNullException>(recordMap != null, "recordMap != null");

            // Pending changes on the shared configuration manager are reset before any report is
            // rendered through its print manager.
            SystemConfigurationManager.Instance.ResetConfigurationChanges();

            List<Guid> patientIds = null;
            List<Guid> testIds = null;
            // TryGetValue leaves the list null when its key is absent. A null list turns off every
            // branch that needs it; an empty list still runs those branches, but they find no
            // rows.
            if (selectedData != null)
            {
                selectedData.TryGetValue("Patients", out patientIds);
                selectedData.TryGetValue("AudiologyTestInformation", out testIds);
            }

            var dataExchangeEntities = new List<DataExchangeEntity>();

            if (dataExchangeSourceSelector == PatientDataExchangeSourceSelectors.AllAudiologyTestInformationSelectedPatient
                && (patientIds != null))
            {
                List<Patient> patients = this._patientRepository.Query(p => p.Id != null && patientIds.Contains(p.Id), navigationPropertyIncluder).ToList();
                // Tests are read with no navigation includes. Patient data for each test is
                // fetched again inside CreateDataExchangeTestEntity.
                List<AudiologyTestInformation> tests = this._audiologyTestInformationRepository.Query(at => at.PatientId != null && patientIds.Contains((Guid)at.PatientId), null).ToList();

                // CreateReport writes DetailPrintFile onto these same test objects, so running it
                // first means the entities below are built from tests that already carry their
                // report file.
                if (reportSelector != null)
                {
                    CreateReport(reportSelector, patients, tests);
                }

                // Each test becomes one entity with its patient, facility, user and test details
                // nested inside; see CreateDataExchangeTestEntity.
                foreach (AudiologyTestInformation test in tests)
                {
                    dataExchangeEntities.Add(CreateDataExchangeTestEntity(test));
                }
            }

            // Only tests of the selected patients that were never exported under this exporter's
            // signature, or that changed after their latest export, are added.
            if ((dataExchangeSourceSelector == PatientDataExchangeSourceSelectors.NewAudiologyTestInformationSelectedPatient)
                && (patientIds != null))
            {
                // Natural ID implemented for import operations
                AddNewDataExchangeEntityForPatientIds(
                    dataExchangeEntities,
                    dataExchangeEntityExporter.DataExchangeSignature,
                    patientIds,
                    reportSelector);
            }

            // Selected ids are matched against TestDetailId. Only the first matching test's
            // patient is looked up and passed to the report, even if later tests belong to other
            // patients.
            if ((dataExchangeSourceSelector == PatientDataExchangeSourceSelectors.SelectedAudiologyTestInformationCurrentPatient)
                && (testIds != null))
            {
                var tests = this._audiologyTestInformationRepository.Query(at => testIds.Contains(at.TestDetailId), null).ToList();
                var test = tests.FirstOrDefault();
                if (test != null)
                {
                    Guid? patientId = test.PatientId;
                    // Stays null when the test has no PatientId or no patient row matches. The
                    // one-element list given to CreateReport then holds null.
                    Patient patient = null;
                    if (patientId != null)
                    {
                        patient = this._patientRepository.Query(p => p.Id != null && p.Id == patientId, navigationPropertyIncluder).FirstOrDefault();
                    }
                    
                    if (reportSelector != null)
                    {
                        CreateReport(reportSelector, new List<Patient>{ patient }, tests);
                    }

                    foreach (AudiologyTestInformation sctest in tests)
                    {
                        dataExchangeEntities.Add(CreateDataExchangeTestEntity(sctest));
                    }
                }
            }
            
            // The exporter's DataExchangeSignature is used as the plugin id for the export
            // history. An empty Guid adds nothing, and the method then throws the no-tests
            // exception.
            if (dataExchangeSourceSelector == PatientDataExchangeSourceSelectors.NewAudiologyTestInformationOnly)
            {
                // Natural id implemented for import operation
                AddDataExchangeEntitiesForNewTests(dataExchangeEntities, dataExchangeEntityExporter.DataExchangeSignature, reportSelector);
            }

            // Every test in the database is exported, with no check against earlier exports.
            if (dataExchangeSourceSelector == PatientDataExchangeSourceSelectors.AllAudiologyTestInformation)
            {
                AddDataExchangeEntityForAllTests(dataExchangeEntities, reportSelector);
            }

            // Here the entity for each test's details is the root, and the test entity, built with
            // the "AudiologyTestInformation" prefix, is nested inside it. This is the reverse of
            // the test-rooted branches above.
            if ((dataExchangeSourceSelector == PatientDataExchangeSourceSelectors.SelectedTestDetailsCurrentPatient)
                && (testIds != null))
            {
                var tests = this._audiologyTestInformationRepository.Query(at => testIds.Contains(at.TestDetailId), null).ToList();
                if (tests.Any())
                {
                    if (reportSelector != null)
                    {
                        // Patients are picked from the PatientIds of the matched tests, so no
                        // selected patient ids are needed.
                        var testPatientIds = tests.Select(at => at.PatientId);
                        var patients = _patientRepository.Query(p => testPatientIds.Contains(p.Id), navigationPropertyIncluder);
                        CreateReport(reportSelector, patients, tests);
                    }

                    foreach (AudiologyTestInformation test in tests)
                    {
                        DataExchangeEntity testEntity = CreateDataExchangeTestEntity(test, "AudiologyTestInformation");

                        // Tests without detail information, or whose details give no entity, are
                        // left out of the export entirely. The test-rooted branches keep such
                        // tests.
                        ITestInformation testInformation = TestHelper.LoadTestDetailInformation(test, this._context);
                        if (testInformation != null)
                        {
                            DataExchangeEntity testDetailEntity = testInformation.GetDataExchangeEntity();
                            if (testDetailEntity != null)
                            {
                                // Natural id implemented for import operations
                                testDetailEntity.Add(testEntity);

                                dataExchangeEntities.Add(testDetailEntity);
                            }
                        }
                    }
                }
            }

            // Tests come from each patient's AudiologyTestInformations navigation collection, not
            // from a repository query, so they are only what that collection holds when loaded.
            if (dataExchangeSourceSelector == PatientDataExchangeSourceSelectors.AllTestDetailsSelectedPatient
                && (patientIds != null))
            {
                List<Patient> patients = this._patientRepository.Query(p => p.Id != null && patientIds.Contains(p.Id),navigationPropertyIncluder).ToList();
                List<AudiologyTestInformation> tests = patients.Where(p => p.AudiologyTestInformations != null && p.AudiologyTestInformations.Any()).SelectMany(p => p.AudiologyTestInformations).ToList();
                
                // This branch fails early when none of the selected patients has a test. Other
                // branches rely on the empty-list check at the end.
                if (!tests.Any())
                {
                    throw ExceptionFactory.Instance.CreateException<DataExchangeException>(AppResources.PatientDataExchangeManager_TheSelectedPatientsDoNotHaveAnyTests);
                }

                if (reportSelector != null)
                {
                    CreateReport(reportSelector, patients, tests);
                }

                foreach (AudiologyTestInformation test in tests)
                {
                    DataExchangeEntity testEntity = CreateDataExchangeTestEntity(test, "AudiologyTestInformation");

                    ITestInformation testInformation = TestHelper.LoadTestDetailInformation(test, this._context);
                    if (testInformation != null)
                    {
                        DataExchangeEntity testDetailEntity = testInformation.GetDataExchangeEntity();
                        if (testDetailEntity != null)
                        {
                            // Natural id implemented for import operations
                            testDetailEntity.Add(testEntity);

                            dataExchangeEntities.Add(testDetailEntity);
                        }
                    }
                }
            }

            // Like the branch above, but for every test in the database; see
            // AddDataExchangeEntitiesForAllTestDetails.
            if (dataExchangeSourceSelector == PatientDataExchangeSourceSelectors.AllTestDetails)
            {
                AddDataExchangeEntitiesForAllTestDetails(dataExchangeEntities, reportSelector);
            }

            // Reached with an empty list for an unknown selector, a missing id list, no matching
            // rows, or details that give no entity. All of these throw the same
            // DataExchangeException.
            if (!dataExchangeEntities.Any())
            {
                throw ExceptionFactory.Instance.CreateException<DataExchangeException>(AppResources.PatientDataExchangeManager_Export_The_system_hasn_t_found_any_tests_to_export_);
            }
            // Everything is ready - we start exporting data
            dataExchangeEntityExporter.Export(dataExchangeEntities, recordMap);
        }
        
        /// <summary>
        /// Renders report files and stores the value returned by Save in each test's
        /// DetailPrintFile. ClassicForm saves one file per test; the five page formats save one
        /// file per patient group. Any other category renders nothing and leaves DetailPrintFile
        /// unchanged. The patients argument is not read in this body.
        /// </summary>
        private void CreateReport(ReportSelector reportSelector,IEnumerable<Patient> patients, IEnumerable<AudiologyTestInformation> tests)
        {
            Contract.Requires<ArgumentNullException>(reportSelector != null, "reportSelector != null");

            // The print manager is global state. Each Save uses whatever PrintParameters were
            // assigned just before it, so the assign-then-save order in each loop must stay
            // together.
            var printService = SystemConfigurationManager.Instance.DocumentPrintManager;

            if (reportSelector.ReportCategory == ReportCategory.ClassicForm)
            {
                foreach (var test in tests)
                {
                    // Parameters are built from a one-test list, which gives one report per test.
                    var printParameters = PatientViewModel.GetReportPrintParameter(new List<AudiologyTestInformation> { test }, reportSelector.ReportCategory,this._context);
                    // The whole ReportSelector object is passed as the value of the report-type
                    // parameter, not just its category.
                    printParameters.Add(new PrintParameter()
                                            {
                                                Name = QuareVel.Signatures.PrintParameterReportType,
                                                Value = reportSelector
                                            });
                    // Keywords take the form "[TestName][ETestObject][FullName]". FullName is left
                    // empty when the test has no Patient or ContactOfPatient.
                    printParameters.Add(PrintParameter.Create(
                        "Keywords",
                        string.Format(
                            @"[{0}][{1}][{2}]",
                            test.TestName,
                            test.ETestObject,
                            test.Patient != null && test.Patient.ContactOfPatient != null
                                ? test.Patient.ContactOfPatient.FullName
                                : string.Empty)));


                    // Example: a test with TestName "X" and ETestObject "Y" whose patient has no
                    // contact gets Keywords "[X][Y][]".
                    printService.PrintParameters = printParameters;
                    test.DetailPrintFile = printService.Save();
                }

            }

            // Tests are grouped by PatientId. Tests without a patient form one group whose key is
            // null.
            if (reportSelector.ReportCategory == ReportCategory.A4 || reportSelector.ReportCategory == ReportCategory.A4Graph || reportSelector.ReportCategory == ReportCategory.A4Compact || reportSelector.ReportCategory == ReportCategory.A5 || reportSelector.ReportCategory == ReportCategory.DGHNO)
            {
                var testGroups = tests.GroupBy(t => t.PatientId);

                foreach (var testGroup in testGroups)
                {
                    var testList = new List<AudiologyTestInformation>(testGroup);

                    // A group with a null PatientId gets no rendered file, and its tests receive
                    // an empty DetailPrintFile.
                    string file = string.Empty;
                    if (testGroup.Key.HasValue)
                    {
                        // A4Graph builds its parameters as A4, while the report-type parameter
                        // still carries the original selector. Example: with an A4Graph selector,
                        // GetReportPrintParameter gets A4, but PrintParameterReportType holds the
                        // selector whose category is A4Graph.
                        var reportCategory = reportSelector.ReportCategory == ReportCategory.A4Graph
                                                 ? ReportCategory.A4
                                                 : reportSelector.ReportCategory;
                        var printParameters = PatientViewModel.GetReportPrintParameter(testList, reportCategory, this._context);
                        printParameters.Add(new PrintParameter()
                                                {
                                                    Name =QuareVel.Signatures.PrintParameterReportType,
 
                                                    Value = reportSelector
                                                });
                        printService.PrintParameters = printParameters;
                        file = printService.Save();
                    }

                    // Every test of one patient points to the same saved file.
                    foreach (var test in testList)
                    {
                        test.DetailPrintFile = file;
                    }
                }
            }
        }
        
        /// <summary>
        /// Builds one test-rooted entity per non-null test that has a PatientId, with no reports
        /// and no export-history check. Null or empty input returns an empty list. The input is
        /// enumerated twice, once by Any and once by the loop.
        /// </summary>
        public IEnumerable<DataExchangeEntity> Export(IEnumerable<AudiologyTestInformation> audiologyTests)
        {
            List<DataExchangeEntity> dataExchangeEntities = new List<DataExchangeEntity>();

            if (audiologyTests == null || !audiologyTests.Any()) { return dataExchangeEntities; }

            foreach (var audiologyTest in audiologyTests)
            {
                if (audiologyTest != null)
                {
                    if (audiologyTest.PatientId != null)
                    {
                        var dataExchangeEntity = CreateDataExchangeTestEntity(audiologyTest);

                        if (dataExchangeEntity != null)
                        {
                            dataExchangeEntities.Add(dataExchangeEntity);
                        }
                    }
                }
            }

            return dataExchangeEntities;
        }

        /// <summary>
        /// Export audiology test information for selected Guids (patients)
        /// </summary>
        public List<DataExchangeEntity> GetDataExchangeEntityForPatientIds(IEnumerable<Guid> patientIds)
        {
            List<DataExchangeEntity> dataExchangeEntities = new List<DataExchangeEntity>();

            var audiologyTests = this._audiologyTestInformationRepository.Query(
                at => (at.PatientId != null) && (patientIds.Contains((Guid)at.PatientId)),null);

            if (audiologyTests == null) { return dataExchangeEntities; }

            foreach (var audiologyTest in audiologyTests)
            {
                var dataExchangeEntity = CreateDataExchangeTestEntity(audiologyTest);

                if (dataExchangeEntity != null)
                {
                    dataExchangeEntities.Add(dataExchangeEntity);
                }
            }

            return dataExchangeEntities;
        }
        /// <summary>
        /// Adds entities for the selected patients' tests that count as new. A test is new if no
        /// export record matches its TestDetailId, or if its Modified is later than the latest
        /// Modified among those records. Example: records at 10:00 and 12:00 with a test modified
        /// at 11:00 skip the test; a test modified at 12:30 is added.
        /// </summary>
        private void AddNewDataExchangeEntityForPatientIds(
            List<DataExchangeEntity> dataExchangeEntities,
            Guid dataExchangePluginId,
            IEnumerable<Guid> patientIds,
            ReportSelector reportSelector)
        {
            Contract.Requires<ArgumentNullException>(dataExchangeEntities != null, "dataExchangeEntities != null");
            Contract.Requires<ArgumentNullException>(patientIds != null, "patientIds != null");

            // The includer loads each test's patient with FreeTextComments.
            var audiologyTests = this._audiologyTestInformationRepository.Query(
                 at => (at.PatientId != null) && (patientIds.Contains((Guid)at.PatientId)),
                 NavigationPropertyIncluder.Create().Include("Patient.FreeTextComments"));
            var testIds = audiologyTests.Select(at => at.TestDetailId);

            // The export history is limited to these test ids, this plugin and the Export
            // direction, and is materialized once before the loop.
            var exportedTests = _dataExchangeTransmissionManager.GetExportedEntityList(
                        dataExchangePluginId,
                        AudiologyTestInformation.EntitySignature,
                        DataExchangeType.Export,
                        testIds).ToList();

            List<AudiologyTestInformation> newTests = new List<AudiologyTestInformation>();
            foreach (AudiologyTestInformation test in audiologyTests)
            {
                var exportedTest = exportedTests.Where(e => e.ReferenceId == test.TestDetailId); 
                
                if (exportedTest == null || !exportedTest.Any())
                {
                    newTests.Add(test);
                }
                else
                {
                    // Uses the latest of possibly several export records for the same test.
                    var latestExport = exportedTest.Max(e => e.Modified);
                    if (test.Modified > latestExport) { newTests.Add(test); }
                }
            }

            // The report covers only the new tests. Patients whose tests were all exported before
            // get no report file.
            if (reportSelector != null)
            {
                var patients = _patientRepository.Query(p => patientIds.Contains(p.Id), navigationPropertyIncluder);
                CreateReport(reportSelector, patients, newTests);
            }

            foreach (AudiologyTestInformation test in newTests)
            {
                DataExchangeEntity dataExchangeEntity = CreateDataExchangeTestEntity(test);

                if (dataExchangeEntity != null)
                {
                    dataExchangeEntities.Add(dataExchangeEntity);
                }
            }
        }

        
        /// <summary>
        /// Adds every test in the database as a test-rooted entity, whatever its export history,
        /// after an optional report over all of them.
        /// </summary>
        private void AddDataExchangeEntityForAllTests(List<DataExchangeEntity> dataExchangeEntities, ReportSelector reportSelector)
        {
            Contract.Requires<ArgumentNullException>(dataExchangeEntities != null, "dataExchangeEntities != null");

            // No navigation properties are included. Patient data is queried per test later,
            // inside CreateDataExchangeTestEntity.
            var audiologyTests = this._audiologyTestInformationRepository.All(null);
            if (audiologyTests == null) { return; }

            if (reportSelector != null)
            {
                var patientIds = audiologyTests.Select(at => at.PatientId);
                var patients = _patientRepository.Query(p => patientIds.Contains(p.Id), navigationPropertyIncluder);
                CreateReport(reportSelector, patients, audiologyTests);
            }

            foreach (AudiologyTestInformation test in audiologyTests)
            {
                DataExchangeEntity dataExchangeEntity = CreateDataExchangeTestEntity(test);

                if (dataExchangeEntity != null)
                {
                    dataExchangeEntities.Add(dataExchangeEntity);
                }
            }
        }

        /// <summary>
        /// Same selection as AddDataExchangeEntityForAllTests, but each entity is rooted at the
        /// test's details with the test nested inside. Tests without details, or whose details give
        /// no entity, are dropped.
        /// </summary>
        private void AddDataExchangeEntitiesForAllTestDetails(List<DataExchangeEntity> dataExchangeEntities, ReportSelector reportSelector)
        {
            Contract.Requires<ArgumentNullException>(dataExchangeEntities != null, "dataExchangeEntities != null");

            var audiologyTests = this._audiologyTestInformationRepository.All(null);
            if (audiologyTests == null) { return; }

            if (reportSelector != null)
            {
                var patientIds = audiologyTests.Select(at => at.PatientId);
                var patients = _patientRepository.Query(p => patientIds.Contains(p.Id),navigationPropertyIncluder);
                CreateReport(reportSelector, patients, audiologyTests);
            }

            foreach (AudiologyTestInformation test in audiologyTests)
            {
                DataExchangeEntity dataExchangeTestEntity = CreateDataExchangeTestEntity(test, "AudiologyTestInformation");

                ITestInformation testInformation = TestHelper.LoadTestDetailInformation(test, this._context);
                if (testInformation != null)
                {
                    DataExchangeEntity testDetailEntity = testInformation.GetDataExchangeEntity();
                    if (testDetailEntity != null)
                    {
                        // Natural id implemented for import operations
                        testDetailEntity.Add(dataExchangeTestEntity);

                        dataExchangeEntities.Add(testDetailEntity);
                    }
                }
            }
        }

        /// <summary>
        /// Adds all tests whose TestDetailId has never been exported under this plugin id. A test
        /// that was exported once is not picked again here even after a later change, unlike the
        /// per-patient variant.
        /// </summary>
        private void AddDataExchangeEntitiesForNewTests(
            List<DataExchangeEntity> dataExchangeEntities,
            Guid dataExchangePluginId,
            ReportSelector reportSelector)
        {
            Contract.Requires<ArgumentNullException>(dataExchangeEntities != null, "dataExchangeEntities != null");
            // An empty plugin id adds nothing and returns silently. Export then throws the
            // no-tests exception.
            if (dataExchangePluginId == Guid.Empty)
            {
                return;
            }

            Logger.Debug("Collecting tests for export.");

            // No id filter is passed, so the result covers all export records for this plugin,
            // entity signature and direction.
            var exportedTestIds = this._dataExchangeTransmissionManager.GetExportedEntityIdList(
                        dataExchangePluginId,
                        AudiologyTestInformation.EntitySignature,
                        DataExchangeType.Export, null).ToList();

            var allTestIds = this._audiologyTestInformationRepository.All(null).Select(at => at.TestDetailId).ToList();

            // Except is a set difference that also removes duplicates. Example: all {A, B, C} and
            // exported {B, D} give new {A, C}; the log then reports 3 total, 2 exported and 2 new.
            var newEntityIdList = allTestIds.Except(exportedTestIds).ToList();
            Logger.Info("Found {0} total records, {1} already exported records and {2} new records to export", allTestIds.Count(), exportedTestIds.Count(), newEntityIdList.Count());
            
            if (newEntityIdList.Any())
            {
                // Only the new tests are reloaded in full, with each patient's FreeTextComments.
                var newTests = this._audiologyTestInformationRepository.Query(
                    at => newEntityIdList.Contains(at.TestDetailId),
                    NavigationPropertyIncluder.Create()
                        .Include("Patient.FreeTextComments")).ToList();

                if (reportSelector != null)
                {
                    // Patients are taken from the tests' navigation property; a test without a
                    // patient contributes null.
                    var patients = newTests.Select(at => at.Patient);
                    CreateReport(reportSelector, patients, newTests);
                }

                int testCount = newTests.Count();
                int numberRecordsProcessed = 0;
                int lastReportedPercentage = 0;
                foreach (AudiologyTestInformation test in newTests)
                {
                    if (test != null)
                    {
                        DataExchangeEntity dataExchangeEntity = CreateDataExchangeTestEntity(test);

                        if (dataExchangeEntity != null)
                        {
                            dataExchangeEntities.Add(dataExchangeEntity);
                        }
                    }

                    // The counter also counts null tests, so the percentage still reaches 100.
                    numberRecordsProcessed++;

                    if (Logger.IsInfoEnabled)
                    {
                        // The division sits inside the loop, so testCount is at least 1 there.
                        // Integer division truncates. Example: with 7 tests the values are 14, 28,
                        // 42, 57, 71, 85 and 100, and only 85 and 100 are multiples of 5 and get
                        // logged.
                        int percentComplete = (100 * numberRecordsProcessed) / testCount;
                        // lastReportedPercentage stops the same value from being logged
                        // repeatedly. Example: with 400 tests, records 20 to 23 all give 5, and
                        // only the first is logged. Because it starts at 0, a 0% value is never
                        // logged.
                        if ((percentComplete % 5 == 0) && (percentComplete != lastReportedPercentage))
                        {
                            lastReportedPercentage = percentComplete;
                            Logger.Info(
                                "{0}% of tests exported ({1} / {2})",
                                percentComplete,
                                numberRecordsProcessed,
                                testCount);
                        }
                    }
                }
            }
        }


        public void MergeRiskIndicators(Patient patient, IEnumerable<PatientRiskIndicator> patientRiskIndicatorAssociations)
        {
        }

        /// <summary>
        /// Builds an association that sets both the foreign-key ids and the navigation references
        /// to the patient and the risk indicator. Both entities are required by contract; the value
        /// may be null.
        /// </summary>
        private static PatientRiskIndicator CreatePatientRiskIndicator(
            Patient patient, RiskIndicator riskIndicator, short? riskIndicatorValue)
        {
            Contract.Requires<ArgumentNullException>(patient != null, "patient != null");
            Contract.Requires<ArgumentNullException>(riskIndicator != null, "riskIndicator != null");

            var patientRiskIndicator = 
                new PatientRiskIndicator
                {
                    PatientId = patient.Id,
                    Patient = patient,
                    RiskIndicatorId = riskIndicator.Id,
                    RiskIndicator = riskIndicator,
                    RiskIndicatorValue = riskIndicatorValue
                };

            return patientRiskIndicator;
        }

        /// <summary>
        /// Returns patients never exported to this plugin, plus previously exported patients whose
        /// AudioScOverallModficationDate is at or after the plugin's last patient-export timestamp.
        /// An empty plugin id returns an empty list.
        /// </summary>
        public IEnumerable<Patient> GetChangedPatients(Guid dataExchangePluginId, IEnumerable<Guid> referencedPatients = null)
        {
            IEnumerable<Patient> resultPatients = new List<Patient>();
            if (dataExchangePluginId == Guid.Empty)
            {
                return resultPatients;
            }

            Logger.Debug("Collecting patients for export.");

            IEnumerable<Guid> exportedIds = this._dataExchangeTransmissionManager.GetExportedEntityIdList(
                    dataExchangePluginId,
                    Patient.EntitySignature,
                    DataExchangeType.Export, null);

            // Referenced patients are removed from the exported set, so they count as new and are
            // exported again. Example: exported {A, B}, referenced {B} and all {A, B, C} give
            // exported {A} and new {B, C}; only A is then checked for changes.
            if (referencedPatients != null && exportedIds != null && exportedIds.Any())
            {
                // Select IDs of patients which have been referenced by test data, but are not already exported
                exportedIds = exportedIds.Except(referencedPatients);
            }


            var allIds = this._patientRepository.All(null).Select(at => at.Id);
            // A null export history makes every patient new.
            var newEntityIdList = exportedIds != null ? allIds.Except(exportedIds).ToList() : allIds.ToList();

            Logger.Debug("Collecting modified patients for export.");
            var startDateTime =
                _dataExchangeTransmissionManager.GetLastDataExchangeTimeStamp(
                    dataExchangePluginId, Patient.EntitySignature, DataExchangeType.Export);
            // A null history is replaced by an empty list so the Contains in the query below has a
            // collection to test.
            if (exportedIds == null) { exportedIds = new List<Guid>(); }
            // Modified patients are drawn only from the exported set and new ones only from the
            // rest, so the two lists never share an id and AddRange adds no duplicates.
            var modifiedPatientIds =
                _patientRepository.Query(p => exportedIds.Contains(p.Id), this.navigationPropertyIncluder)
                .Where(p => p.AudioScOverallModficationDate >= startDateTime)
                .Select(p => p.Id);

            var modifiedPatientCount = modifiedPatientIds.Count();
            Logger.Info("Found {0} total records, already exported records, {2} modifed records which will be exported again and {1} new records to export", allIds.Count(), newEntityIdList.Count(), modifiedPatientCount);
            if (modifiedPatientCount > 0)
            {
                newEntityIdList.AddRange(modifiedPatientIds);
            }

            // The heavier includes are set only when patients will be fetched. RaceType and
            // NurseryType are added only under the Generic tracking system.
            var includer = NavigationPropertyIncluder.Create();

            if (newEntityIdList.Any())
            {
                includer.Include("PatientRiskIndicators");
                includer.Include("PatientContactAssociations.Contact.ContactToContactAddressAssociations.ContactAddress");
                if (SystemConfigurationManager.Instance.TrackingSystem == TrackingSytem.Generic)
                {
                    includer.Include("RaceType");
                    includer.Include("NurseryType");
                }
                includer.Include("FreeTextComments");
                includer.Include("PredefinedCommentAssociations");

                resultPatients = this._patientRepository.Query(at => newEntityIdList.Contains(at.Id), includer);
            }

            return resultPatients;
        }

        /// <summary>
        /// Loads every patient with contact-to-address associations and risk indicators. Unlike
        /// GetChangedPatients, the ContactAddress entities themselves are not in the include path.
        /// Failures are logged and rethrown.
        /// </summary>
        public IEnumerable<Patient> GetAllPatients()
        {
            IEnumerable<Patient> patients;
            try
            {
                var navigationProperties = NavigationPropertyIncluder.Create()
                    .Include("PatientContactAssociations.Contact.ContactToContactAddressAssociations")
                    .Include("PatientRiskIndicators");
                patients = this._patientRepository.All(navigationProperties);
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, AppResources.PatientDataExchangeManager_GetAllPatients_Failure_while_reading_patient_data_);
                throw;
            }

            return patients;
        }

        /// <summary>
        /// A null filter returns an empty list rather than every patient. Includes match
        /// GetAllPatients.
        /// </summary>
        public IEnumerable<Patient> GetPatients(Expression<Func<Patient, bool>> filter)
        {
            IEnumerable<Patient> patients = new List<Patient>();

            if(filter == null){ return patients; }
            
            try
            {
                var patientsWithIncluder = this._patientRepository.Query(filter, NavigationPropertyIncluder.Create()
                    .Include("PatientContactAssociations.Contact.ContactToContactAddressAssociations")
                    .Include("PatientRiskIndicators"));

                patients = patientsWithIncluder;
                return patients;
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, AppResources.PatientDataExchangeManager_GetAllPatients_Failure_while_reading_patient_data_);
                throw;
            }
        }

        /// <summary>
        /// Loads the patients with the given ids, with the same includes as GetAllPatients;
        /// failures are logged and rethrown.
        /// </summary>
        public IEnumerable<Patient> GetPatients(IEnumerable<Guid> patientIds)
        {
            try
            {
                var patients = this._patientRepository.Query(p => patientIds.Contains(p.Id), NavigationPropertyIncluder.Create()
                    .Include("PatientContactAssociations.Contact.ContactToContactAddressAssociations")
                    .Include("PatientRiskIndicators"));

                return patients;
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, AppResources.PatientDataExchangeManager_GetAllPatients_Failure_while_reading_patient_data_);
                throw;
            }
        }

        /// <summary>
        /// Returns translations from the "RiskIndicatorList" resource set for the IETF tag of the
        /// given culture. A null culture falls back to the configured base language.
        /// </summary>
        public IEnumerable<ResourceTranslation> GetRiskIndicatorTranslations(CultureInfo culture = null)
        {
            try
            {
                string baseLanguage = culture == null
                                          ? SystemConfigurationManager.Instance.BaseLanguage.IetfLanguageTag
                                          : culture.IetfLanguageTag;

                var translations =
                    this._resourceTranslationRepository.Query(r =>
                        r.ResourceSetName == "RiskIndicatorList" &&
                        r.Culture == baseLanguage,null);

                return translations;
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Failure while getting translations for risk indicators.");
                throw;
            }
        }

        public ObservableCollection<ContactType> GetAllContactTypes()
        {
            // Contact types are returned without navigation includes.
            var contactTypes = this._contactTypeRepository.All(null);
            return contactTypes;
        }

        /// <summary>
        /// Import patient data and create or merge patient data.
        /// </summary>
        public Patient ImportEntity(
            Patient entity,
            IRegisterEntityMerge<Patient> entityMergeRegistrar,
            DataExchangeSessionConfiguration sessionConfiguration,
            DataExchangeTransmission dataExchangeTransmission,
            EventLog eventLog)
        {
            // entityMergeRegistrar has no contract check; it is used only when a database match is
            // found.
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null, "sessionConfiguration != null");
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null, "dataExchangeTransmission != null");
            Contract.Requires<ArgumentNullException>(eventLog != null, "eventLog != null");

            try
            {
                Patient patientEntityToMerge = null;

                // Try and find a match for the patient being imported using three match priorities.
                Patient importDatabasePatient = GetFirstLevelPatientMatch(entity.Id);

                if (importDatabasePatient == null)
                {
                    // Look for a another level 2 match on PatientRecordNumber / Surname / Forename / DateOfBirth.
                    string patientRecordNumber = string.Empty;
                    string importPatientForename = string.Empty;
                    string importPatientSurname = string.Empty;
                    DateTime? patientDateOfBirth = null;

                    // Blank values stay empty and the others are trimmed, so an empty record
                    // number makes both later matches return null.
                    if (!string.IsNullOrWhiteSpace(entity.PatientRecordNumber))
                    {
                        patientRecordNumber = entity.PatientRecordNumber.Trim();
                    }

                    if (entity.ContactOfPatient != null)
                    {
                        if (!string.IsNullOrWhiteSpace(entity.ContactOfPatient.Surname))
                        {
                            importPatientSurname = entity.ContactOfPatient.Surname.Trim();
                        }

                        if (!string.IsNullOrWhiteSpace(entity.ContactOfPatient.Forename1))
                        {
                            importPatientForename = entity.ContactOfPatient.Forename1.Trim();
                        }

                        if (entity.ContactOfPatient.DateOfBirth != null)
                        {
                            patientDateOfBirth = entity.ContactOfPatient.DateOfBirth;
                        }
                    }

                    // The second level needs a record number, surname, forename and birth date,
                    // and returns a patient only for a single exact match.
                    importDatabasePatient = GetSecondLevelPatientMatch(
                        patientRecordNumber, importPatientForename, importPatientSurname, patientDateOfBirth);

                    if (importDatabasePatient == null)
                    {
                        // Look for a level 3 match on PatientRecordNumber, narrowed by Forename / Surname / DateOfBirth.
                        importDatabasePatient = GetThirdLevelPatientMatch(
                            patientRecordNumber, importPatientForename, importPatientSurname, patientDateOfBirth);
                    }
                }

                if (importDatabasePatient != null)
                {
                    // We found a patient in the current database - migrate the entity being imported to the existing one.

                    // Register entity merge request which will be processed after the import operation - ex: when updating foreign key references.
                    entityMergeRegistrar.RegisterEntityImport(entity.Id, entity, importDatabasePatient.Id, importDatabasePatient);

                    // Fields are migrated only when the session has an EntityMigrator. The flag
                    // passed to Migrate is true when the incoming patient's Modified is later than
                    // the stored one. Without a migrator, the merge is still registered and the
                    // database patient is returned.
                    if ((sessionConfiguration.Options != null) && (sessionConfiguration.Options.EntityMigrator != null))
                    {
                        sessionConfiguration.Options.EntityMigrator.Migrate(
                            importDatabasePatient,
                            entity,
                            (entity.Modified > importDatabasePatient.Modified),
                            sessionConfiguration,
                            eventLog);
                    }

                    // Log patient import event.
                    string message = string.Format(AppResources.Importer_PatientMigrationMessage, GetPatientSummary(entity), GetPatientSummary(importDatabasePatient));
                    EventLogHelper.Add(eventLog, EventSeverity.Information, message);

                    // The existing database patient, not the incoming entity, is returned to the
                    // caller.
                    patientEntityToMerge = importDatabasePatient;
                }
                else
                {
                    #region Add patient to current database

                    // Patient was not found in current database - we add it.
                    patientEntityToMerge = entity;

                    // Birth site, facility and location type are filled from the session's
                    // provenance strategy only when they are null on the entity. Values already
                    // present are kept, and an id the strategy cannot resolve stays null.
                    if ((patientEntityToMerge != null) &&
                        (sessionConfiguration.EntityProvenanceResolverStrategy != null))
                    {
                        if (patientEntityToMerge.BirthSiteId == null)
                        {
                            Guid? birthSiteId;
                            var resolved = sessionConfiguration.EntityProvenanceResolverStrategy.TryResolve(EntityProvenanceType.SiteId, out birthSiteId);
                            if (resolved)
                            {
                                patientEntityToMerge.BirthSiteId = birthSiteId;
                            }
                        }

                        if (patientEntityToMerge.BirthFacilityId == null)
                        {
                            Guid? birthFacilityId;
                            var resolved = sessionConfiguration.EntityProvenanceResolverStrategy.TryResolve(EntityProvenanceType.FacilityId, out birthFacilityId);
                            if (resolved)
                            {
                                patientEntityToMerge.BirthFacilityId = birthFacilityId;
                            }
                        }

                        if (patientEntityToMerge.BirthLocationTypeId == null)
                        {
                            Guid? birthLocationTypeId;
                            var resolved = sessionConfiguration.EntityProvenanceResolverStrategy.TryResolve(EntityProvenanceType.LocationTypeId, out birthLocationTypeId);
                            if (resolved)
                            {
                                patientEntityToMerge.BirthLocationTypeId = birthLocationTypeId;
                            }
                        }
                    }

                    // The incoming entity keeps its own Id when it is added as a new patient.
                    this._patientRepository.Add(entity);

                    string message = string.Format(AppResources.Importer_PatientImported,PatientHelper.GetPatientInformation(entity));
                    EventLogHelper.Add(eventLog, EventSeverity.Information, message);

                    #endregion
                }

                // Under the Pessimistic store strategy the context is saved after every patient.
                // Otherwise this method saves nothing.
                if (SystemConfigurationManager.Instance.ImportStoreStrategy == ImportStoreStrategy.Pessimistic)
                {
                    this.Context.Save();
                }

                return patientEntityToMerge;
            }
            catch (System.Exception exception)
            {
                // Any failure, including a contract failure on the id, is logged, added to the
                // event log as an error and rethrown.
                Logger.Error(exception, "Failure while importing patient ({0}).", entity.Id);

                string message = string.Format(AppResources.Importer_PatientImportFailure, PatientHelper.GetPatientInformation(entity));
                EventLogHelper.Add(eventLog, EventSeverity.Error, message, exception);

                throw;
            }
        }

        /// <summary>
        /// Picks the singular display name when exactly one entity is imported and the plural
        /// otherwise, then passes this instance to the shared import helper as the importer.
        /// </summary>
        public void ImportEntities(DataExchangeResultSetImporterParameter<Patient> importerParameter)
        {
            Contract.Requires<ArgumentNullException>(importerParameter != null, "importerParameter != null");

            string displayName = AppResources.EntityImport_Patients;
            if ((importerParameter != null) &&
                (importerParameter.ImportEntities != null) &&
                (importerParameter.ImportEntities.Count() == 1))
            {
                displayName = AppResources.EntityImport_Patient;
            }

            DatabaseResultSetImportHelper.ImportEntities(importerParameter, this, displayName);
        }

        /// <summary>
        /// Pulls patients, risk indicators, free-text comments and predefined comment associations
        /// out of the token sets and adds each non-empty group to the result set. An exception is
        /// logged and written to the event log but not rethrown; groups added before it stay in the
        /// result. The same four types are returned in every case.
        /// </summary>
        public Type[] TransformTokenSets(IEnumerable<DataExchangeTokenSet> dataExchangeTokenSets,EventLog eventLog, DataExchangeResultSet resultSet)
        {
            Contract.Requires<ArgumentNullException>(dataExchangeTokenSets != null, "dataExchangeTokenSets != null");
            Contract.Requires<ArgumentNullException>(eventLog != null, "eventLog != null");
            Contract.Requires<ArgumentNullException>(resultSet != null, "resultSet != null");

            var dataExchangeTypes = new[]
                               {
                                    typeof(Patient), typeof(PatientRiskIndicator),
                                    typeof(FreeTextComment), typeof(PredefinedCommentAssociation)
                               };

            try
            {
                var patients = DataExchangeManager.Instance.FetchFromTokenSets<Patient>(dataExchangeTokenSets);
                if (patients != null && patients.Any())
                {
                    resultSet.AddResults(patients);
                }

                var patientRiskIndicators = DataExchangeManager.Instance.FetchFromTokenSets<PatientRiskIndicator>(dataExchangeTokenSets);
                if (patientRiskIndicators != null && patientRiskIndicators.Any())
                {
                    resultSet.AddResults(patientRiskIndicators);
                }

                var freeTextComments = DataExchangeManager.Instance.FetchFromTokenSets<FreeTextComment>(dataExchangeTokenSets);
                if (freeTextComments != null && freeTextComments.Any())
                {
                    resultSet.AddResults(freeTextComments);
                }

                var predefinedCommentAssociations = DataExchangeManager.Instance.FetchFromTokenSets<PredefinedCommentAssociation>(dataExchangeTokenSets);
                if (predefinedCommentAssociations != null && predefinedCommentAssociations.Any())
                {
                    resultSet.AddResults(predefinedCommentAssociations);
                }
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Failure while importing data exchange token set.");
                QuareVel.Events.EventLogHelper.Add(eventLog, EventSeverity.Error, AppResources.PatientManagement_ImportFailure,
                    exception);
            }

            return dataExchangeTypes;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Get a patient from the database using the patient's unique identifier.
        /// </summary>
        /// <param name="patientId">The patients unique identifier.</param>
        /// <returns>The patient object found in the database.</returns>
        private Patient GetFirstLevelPatientMatch(Guid patientId)
        {
            // Passing Guid.Empty throws ArgumentOutOfRangeException instead of querying.
            Contract.Requires<ArgumentOutOfRangeException>(patientId != Guid.Empty, "patientId != Guid.Empty");

            Patient existingPatient = this._patientRepository.Query(p => p.Id == patientId).FirstOrDefault();
            
            return existingPatient;
        }


        /// <summary>
        /// Look for a patient on PatientRecordNumber / Surname / Forename / DateOfBirth.
        /// </summary>
        /// <param name="patientRecordNumber">The patient record number (hospital record number).</param>
        /// <param name="forename">The first forename of the persons name.</param>
        /// <param name="surname">The surname family.</param>
        /// <param name="dateOfBirth">The patient's date of birth.</param>
        /// <returns></returns>
        private Patient GetSecondLevelPatientMatch(
            string patientRecordNumber, 
            string forename, 
            string surname, 
            DateTime? dateOfBirth)
        {
            // All four values are required; if any is missing the method returns null, and
            // ImportEntity tries the third level.
            if (string.IsNullOrEmpty(patientRecordNumber) || string.IsNullOrEmpty(forename) || string.IsNullOrEmpty(surname) || !dateOfBirth.HasValue)
            {
                return null;
            }

            // Record numbers are compared ordinally and ignore case, so "ab12" matches "AB12".
            var patientsWithPatientRecordNumberFilter =
                this._patientRepository.Query(p => string.Compare(p.PatientRecordNumber, patientRecordNumber, System.StringComparison.OrdinalIgnoreCase) == 0);

            // Candidates are narrowed by surname and forename, using the base-language culture and
            // ignoring case and width. The birth date must then equal the stored DateTime exactly,
            // time of day included.
            if (patientsWithPatientRecordNumberFilter.Any())
            {
                // PatientRecordNumber found - reduce search with forename

                var patientsWithPatientRecordNumberAndForenameFilter =
                    patientsWithPatientRecordNumberFilter.Where(p => p.ContactOfPatient != null &&
                    this._stringCompareCultureInfo.CompareInfo.Compare(p.ContactOfPatient.Surname, surname, CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth) == 0 &&
                        p.ContactOfPatient != null &&
                        this._stringCompareCultureInfo.CompareInfo.Compare(p.ContactOfPatient.Forename1, forename, CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth) == 0 &&
                        (p.ContactOfPatient != null &&
                        (p.ContactOfPatient.DateOfBirth == null && dateOfBirth == null ||
                            p.ContactOfPatient.DateOfBirth != null && p.ContactOfPatient.DateOfBirth.Equals(dateOfBirth))));

                // If there are multiple results we do not know which patient to take. Under circumstances it might be usefull to return null
                if (patientsWithPatientRecordNumberAndForenameFilter == null || patientsWithPatientRecordNumberAndForenameFilter.Count() != 1)
                {
                    // Zero or several matches both return null, because a single patient cannot be
                    // chosen.
                    return null;
                }
                
                return patientsWithPatientRecordNumberAndForenameFilter.FirstOrDefault();
            }
            
            return null;
        }


        /// <summary>
        /// Look for a patient using PatientRecordNumber, Surname, Forename and DateOfBirth
        /// </summary>
        /// <param name="patientRecordNumber">The patient record number (hospital record number).</param>
        /// <param name="forename">The first forename of the persons name.</param>
        /// <param name="surname">The surname family.</param>
        /// <param name="dateOfBirth">The patient's date of birth.</param>
        /// <returns></returns>
        private Patient GetThirdLevelPatientMatch(
            string patientRecordNumber,
            string forename,
            string surname,
            DateTime? dateOfBirth)
        {
            // Only the record number is required at this level. Each other value narrows the
            // candidates only when it is supplied.
            if (string.IsNullOrEmpty(patientRecordNumber))
            {
                return null;
            }

            IEnumerable<Patient> matchingPatients =
                this._patientRepository.Query(p =>
                                              string.Compare(p.PatientRecordNumber, patientRecordNumber,
                                                             StringComparison.OrdinalIgnoreCase) == 0);

            // If no record number matches, the set stays empty, and the count check below returns
            // null.
            if (matchingPatients.Any())
            {
                // PatientRecordNumber found - reduce search with forename
                if (!string.IsNullOrEmpty(forename))
                {
                    matchingPatients =
                        matchingPatients.Where(p =>
                                               p.ContactOfPatient != null &&
                                               this._stringCompareCultureInfo.CompareInfo.Compare(forename,
                                                                                    p.ContactOfPatient.Forename1,
                                                                                    CompareOptions.IgnoreCase |
                                                                                    CompareOptions.IgnoreWidth) == 0);
                }

                // Reduce search with surname
                if (matchingPatients.Any() && !string.IsNullOrEmpty(surname))
                {
                    matchingPatients =
                        matchingPatients.Where(p =>
                                               p.ContactOfPatient != null &&
                                               this._stringCompareCultureInfo.CompareInfo.Compare(p.ContactOfPatient.Surname, 
                                                                                    surname,
                                                                                    CompareOptions.IgnoreCase |
                                                                                    CompareOptions.IgnoreWidth) == 0);
                }

                // Reduce search by dateOfBirth
                if (matchingPatients.Any() && dateOfBirth.HasValue)
                {
                    DateTime patientDateOfBirth = dateOfBirth.Value;
                    matchingPatients =
                        matchingPatients.Where(p => 
                            (p.ContactOfPatient != null) && 
                            (p.ContactOfPatient.DateOfBirth != null) &&
                            (p.ContactOfPatient.DateOfBirth.Value.Year == patientDateOfBirth.Year) &&
                            (p.ContactOfPatient.DateOfBirth.Value.Month == patientDateOfBirth.Month) &&
                            (p.ContactOfPatient.DateOfBirth.Value.Day == patientDateOfBirth.Day));
                }
            }

            // Only a single remaining candidate is returned. Several remaining candidates, such as
            // two patients with the same record number and no names supplied, give null.
            if (matchingPatients == null || matchingPatients.Count() != 1)
            {
                return null;
            }
            return matchingPatients.FirstOrDefault();
        }

        /// <summary>
        /// Merges an incoming patient into an existing one. Contact associations are migrated
        /// first, then the patient's own fields, then Modified takes the value the EntityMigrator
        /// picks through GetBestObjectValue. Requires non-null patients and session configuration.
        /// </summary>
        private void MigratePatient(
            Patient existingPatient,
            Patient newPatient,
            DataExchangeSessionConfiguration sessionConfiguration,
            EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(existingPatient != null, "existingPatient != null");
            Contract.Requires<ArgumentNullException>(newPatient != null, "newPatient != null");
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null, "sessionConfiguration != null");

            if (existingPatient.PatientContactAssociations == null)
            {
                existingPatient.PatientContactAssociations = new ObservableCollection<PatientContactAssociation>();
            }

            if (newPatient.PatientContactAssociations != null && (newPatient.PatientContactAssociations.Any()))
            {
                foreach (var patientContactAssociation in newPatient.PatientContactAssociations)
                {
                    if (patientContactAssociation != null)
                    {
                        if (patientContactAssociation.Contact != null)
                        {
                            // A contact whose Modified is DateTime.MinValue is treated as having
                            // no timestamp and falls back to the incoming patient's Modified.
                            var dataTimeStamp = patientContactAssociation.Contact.Modified != DateTime.MinValue
                                                    ? patientContactAssociation.Contact.Modified
                                                    : newPatient.Modified;

                            MigratePatientContactAssociation(existingPatient, patientContactAssociation, dataTimeStamp, sessionConfiguration, eventLog);
                        }
                    }
                }
            }

            // Migrate patient so that the new patient information will override the existing patient information take place
            sessionConfiguration.Options.EntityMigrator.Migrate(
                existingPatient,
                newPatient,
                (newPatient.Modified > existingPatient.Modified),
                sessionConfiguration,
                eventLog);
            
            // GetBestObjectValue gets the same newer-wins flag as Migrate, and its result is cast
            // back to DateTime.
            existingPatient.Modified = (DateTime) sessionConfiguration.Options.EntityMigrator.GetBestObjectValue(existingPatient.Modified, newPatient.Modified, (newPatient.Modified > existingPatient.Modified));
        }

        /// <summary>
        /// Matches the incoming association to the existing patient's first association with the
        /// same RelationToPatient. Without one, a new Contact with a fresh Guid is attached under
        /// that relation. The incoming contact is migrated into the target, with overwrite when its
        /// timestamp is later than the existing patient's Modified, and its addresses are then
        /// merged.
        /// </summary>
        private void MigratePatientContactAssociation(
            Patient existingPatient,
            PatientContactAssociation newContactAssociation,
            DateTime newDataTimeStamp,
            DataExchangeSessionConfiguration sessionConfiguration,
            EventLog eventLog)
        {
            // An association without a contact is ignored.
            if (newContactAssociation == null || newContactAssociation.Contact == null)
            {
                return;
            }

            if (existingPatient.PatientContactAssociations == null)
            {
                existingPatient.PatientContactAssociations = new ObservableCollection<PatientContactAssociation>();
            }

            // Locate a contact association that has the same role as the new contact assocation
            var targetContact = existingPatient.PatientContactAssociations.Where(pca => pca.RelationToPatient == newContactAssociation.RelationToPatient).Select(pca => pca.Contact).FirstOrDefault();
            
            if (targetContact == null)
            {
                // Create a new contact with a new id
                targetContact = new Contact { Id = Guid.NewGuid() };

                PatientContactAssociation patientContactAssociation =
                    new PatientContactAssociation
                    {
                        Patient = existingPatient,
                        PatientId = existingPatient.Id,
                        Contact = targetContact,
                        ContactId = targetContact.Id,
                        RelationToPatient = newContactAssociation.RelationToPatient
                    };

                existingPatient.PatientContactAssociations.Add(patientContactAssociation);
            }

            Contact importedContact = newContactAssociation.Contact; 

            sessionConfiguration.Options.EntityMigrator.Migrate(
                targetContact,
                importedContact,
                (newDataTimeStamp > existingPatient.Modified),
                sessionConfiguration,
                eventLog);

            if (newContactAssociation.Contact.ContactToContactAddressAssociations != null &&
                (newContactAssociation.Contact.ContactToContactAddressAssociations.Any()))
            {
                foreach (
                    var patientAddressAssociation in newContactAssociation.Contact.ContactToContactAddressAssociations)
                {
                    if (patientAddressAssociation != null)
                    {
                        // The target's Modified is read after its own migration, so the address
                        // overwrite decision compares against the migrated contact's timestamp. It
                        // falls back to the patient's Modified when that is MinValue.
                        DateTime contactDataTimestamp = targetContact.Modified;
                        if (contactDataTimestamp == DateTime.MinValue)
                        {
                            contactDataTimestamp = existingPatient.Modified;
                        }

                        MigratePatientAddressAssociations(targetContact, patientAddressAssociation, (newDataTimeStamp > contactDataTimestamp), sessionConfiguration, eventLog);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the existing address for an incoming address association, creating one when none
        /// is found, and migrates the incoming fields into it using the overwriteExisting flag from
        /// the caller. An association without an address is ignored.
        /// </summary>
        private void MigratePatientAddressAssociations(Contact existingContact, ContactToContactAddressAssociation newAddressAssociation, bool overwriteExisting, DataExchangeSessionConfiguration sessionConfiguration, EventLog eventLog)
        {
            if (newAddressAssociation == null || newAddressAssociation.ContactAddress == null)
            {
                return;
            }

            // Find patient address that has the same GUID - if not found 
            var sourceContactAddress =
                existingContact.ContactToContactAddressAssociations.Where(caa => caa.ContactAddress.Id == newAddressAssociation.ContactAddress.Id).Select(caa => caa.ContactAddress).FirstOrDefault();

            // Without an id match, candidates are narrowed by zip, city, address lines and country
            // in that order. Each step uses a current-culture, case-insensitive compare, trims
            // only the incoming value, and runs only when that value is non-blank and candidates
            // remain. Example: two stored addresses with zip 12345 in cities "A" and "B", and an
            // incoming " 12345 " in "b", leave only the B address.
            if (sourceContactAddress == null)
            {
                // Find patient's address that has the same ccity / zip / address1 / country as the address in the data set
                var patientAddressFilter = existingContact.ContactToContactAddressAssociations.Select(caa => caa.ContactAddress);
                string zip = string.Empty;
                string city = string.Empty;
                string address1 = string.Empty;
                string address2 = string.Empty;
                string country = string.Empty;

                if (patientAddressFilter.Any() && !string.IsNullOrWhiteSpace(newAddressAssociation.ContactAddress.Zip))
                {
                    zip = newAddressAssociation.ContactAddress.Zip.Trim();
                    patientAddressFilter = patientAddressFilter.Where(ea => string.Compare(ea.Zip, zip, System.StringComparison.CurrentCultureIgnoreCase) == 0);
                }

                if (patientAddressFilter.Any() && !string.IsNullOrWhiteSpace(newAddressAssociation.ContactAddress.City))
                {
                    city = newAddressAssociation.ContactAddress.City.Trim();
                    patientAddressFilter = patientAddressFilter.Where(ea => string.Compare(ea.City, city, System.StringComparison.CurrentCultureIgnoreCase) == 0);
                }

                if (patientAddressFilter.Any() && !string.IsNullOrWhiteSpace(newAddressAssociation.ContactAddress.Address1))
                {
                    address1 = newAddressAssociation.ContactAddress.Address1.Trim();
                    patientAddressFilter = patientAddressFilter.Where(ea => string.Compare(ea.Address1, address1, System.StringComparison.CurrentCultureIgnoreCase) == 0);
                }

                if (patientAddressFilter.Any() && !string.IsNullOrWhiteSpace(newAddressAssociation.ContactAddress.Address2))
                {
                    address2 = newAddressAssociation.ContactAddress.Address2.Trim();
                    patientAddressFilter = patientAddressFilter.Where(ea => string.Compare(ea.Address2, address2, System.StringComparison.CurrentCultureIgnoreCase) == 0);
                }

                if (patientAddressFilter.Any() && !string.IsNullOrWhiteSpace(newAddressAssociation.ContactAddress.Country))
                {
                    country = newAddressAssociation.ContactAddress.Country.Trim();
                    patientAddressFilter = patientAddressFilter.Where(ea => string.Compare(ea.Country, country, System.StringComparison.CurrentCultureIgnoreCase) == 0);
                }

                // An address is used only when exactly one candidate remains. Zero or several fall
                // through to creating a new address.
                if (patientAddressFilter.Any() && patientAddressFilter.Count() == 1)
                {
                    sourceContactAddress = patientAddressFilter.FirstOrDefault();
                }
            }

            // The new address keeps the incoming address's id, so a later import of the same
            // address matches on id directly.
            if (sourceContactAddress == null)
            {
                // Just create a new address - use the same GUIDs as the ones in the data exchange set

                sourceContactAddress = new ContactAddress
                                           {
                                               Id = newAddressAssociation.ContactAddress.Id,
                                           };

                existingContact.ContactToContactAddressAssociations.Add(new ContactToContactAddressAssociation
                                                            {
                                                                Contact = existingContact,
                                                                ContactId = existingContact.Id,
                                                                ContactAddress = sourceContactAddress,
                                                                ContactAddressId = sourceContactAddress.Id,
                                                                AddressType = newAddressAssociation.AddressType
                                                            });
            }

            sessionConfiguration.Options.EntityMigrator.Migrate(
                sourceContactAddress,
                newAddressAssociation.ContactAddress,
                overwriteExisting,
                sessionConfiguration,
                eventLog);
        }

        /// <summary>
        /// Builds the exported entity for one test and nests the patient, facility, user and
        /// test-details entities inside it. Null input returns null.
        /// </summary>
        private DataExchangeEntity CreateDataExchangeTestEntity(AudiologyTestInformation audiologyTest, string entityPrefix = null)
        {
            if (audiologyTest == null) { return null; }

            // Example: entityPrefix "AudiologyTestInformation" gives nested names
            // "AudiologyTestInformation.Patient", ".Facility" and ".User". No prefix gives
            // "Patient", "Facility" and "User".
            var prefix = string.IsNullOrEmpty(entityPrefix) ? string.Empty : string.Format("{0}.", entityPrefix);

            DataExchangeEntity dataExchangeTestEntity = audiologyTest.GetDataExchangeEntity(entityPrefix);

            if (audiologyTest.PatientId != null)
            {
                // Each test causes its own patient query with the shared includer.
                var patient = _patientRepository.Query(p => p.Id == (Guid)audiologyTest.PatientId, navigationPropertyIncluder).FirstOrDefault();
                if (patient != null)
                {
                    dataExchangeTestEntity.Add(patient.GetDataExchangeEntity(string.Format("{0}Patient", prefix)));
                }
            }

            // Facility and user entities are added only when their ids are set and non-empty and
            // the matching configuration manager exists.
            if (audiologyTest.FacilityId != null && audiologyTest.FacilityId != Guid.Empty && SystemConfigurationManager.Instance.SiteFacilityManagement != null)
            {
                var entity = SystemConfigurationManager.Instance.SiteFacilityManagement.ExportFacility(audiologyTest.FacilityId.Value, string.Format("{0}Facility", prefix));
                if (entity != null)
                {
                    dataExchangeTestEntity.Add(entity);
                }
            }

            if (audiologyTest.UserAccountId != null && audiologyTest.UserAccountId != Guid.Empty &&
                SystemConfigurationManager.Instance.UserProfileManagement != null)
            {
                var entity = SystemConfigurationManager.Instance.UserProfileManagement.ExporUserAccount(audiologyTest.UserAccountId.Value, string.Format("{0}User", prefix));
                if (entity != null)
                {
                    dataExchangeTestEntity.Add(entity);
                }
            }

            // Details are always nested under the fixed name "TestDetails", whatever the prefix.
            // In the detail-rooted export paths the details are therefore loaded once here and
            // once again by the caller.
            ITestInformation testInformation = TestHelper.LoadTestDetailInformation(audiologyTest, this._context);
            if (testInformation != null)
            {
                DataExchangeEntity testDetailEntity = testInformation.GetDataExchangeEntity("TestDetails", null);
                if (testDetailEntity != null)
                {
                    dataExchangeTestEntity.Add(testDetailEntity);
                }
            }
            return dataExchangeTestEntity;
        }


        /// <summary>
        /// Create printable patient summary information that helps user to understand which patient record has been migrated.
        /// </summary>
        /// <param name="patient">The patient object.</param>
        /// <returns>The patient summary information.</returns>
        private static string GetPatientSummary(Patient patient)
        {
            if (patient == null)
            {
                return string.Empty;
            }


            StringBuilder details = new StringBuilder();

            details.AppendWithSeparatorAndPrefix(", ", "MRN ", patient.PatientRecordNumber);
            var currentContact = patient.ContactOfPatient;
            if (currentContact != null)
            {
                details.AppendWithSeparatorAndPrefix(", ", "Surname ", currentContact.Surname);
                details.AppendWithSeparatorAndPrefix(", ", "Forename ", currentContact.Forename1);
            }

            // When none of the record number or name parts produced any text, the patient id is
            // used so the summary is never just "()".
            if (details.Length == 0)
            {
                details.AppendWithSeparator("ID ", patient.Id.ToString());
            }

            details.Insert(0, '(').Append(')');

            return details.ToString();
        }

        /// <summary>
        /// Gathers raw entities for a selector into a DataExchangeResultSet, without reports and
        /// without building DataExchangeEntity trees. The same "Patients" and
        /// "AudiologyTestInformation" keys choose the selected ids, and a missing key turns off the
        /// branches that need it.
        /// </summary>
        public DataExchangeResultSet GetDataExchangeResultSet(DataExchangeSourceSelector dataExchangeSourceSelector, Dictionary<string, List<Guid>> selectedEntities, Guid dataExchangePluginId, EventLog eventLog)
        {
            var result = new DataExchangeResultSet();

            List<Guid> patientIds = null;
            List<Guid> testIds = null;
            if (selectedEntities != null)
            {
                selectedEntities.TryGetValue("Patients", out patientIds);
                selectedEntities.TryGetValue("AudiologyTestInformation", out testIds);
            }


            // This branch runs only when patientIds were selected.
            if (dataExchangeSourceSelector == PatientDataExchangeSourceSelectors.AllAudiologyTestInformationSelectedPatient
                && (patientIds != null))
            {
                List<Patient> patients = this._patientRepository.Query(p => p.Id != null && patientIds.Contains(p.Id), navigationPropertyIncluder).ToList();
                List<AudiologyTestInformation> tests = this._audiologyTestInformationRepository.Query(at => at.PatientId != null && patientIds.Contains((Guid)at.PatientId), null).ToList();
                result.AddResults(patients);
                result.AddResults(tests);
            }

            // This branch adds only the patient of the first matching test, and only when that
            // patient is found.
            if (dataExchangeSourceSelector == PatientDataExchangeSourceSelectors.SelectedAudiologyTestInformationCurrentPatient
                && (testIds != null))
            {
                var test = this._audiologyTestInformationRepository.Query(at => testIds.Contains(at.TestDetailId), null).ToList().FirstOrDefault();
                if (test != null)
                {
                    Guid? patientId = test.PatientId;
                    if (patientId != null)
                    {
                        var patient = this._patientRepository.Query(p => p.Id != null && p.Id == patientId, navigationPropertyIncluder).FirstOrDefault();
                        if (patient != null)
                        {
                            result.AddResult(patient);
                        }
                    }
                }
            }
            
            // Adds the matched tests, the detail objects loaded for them, and the patient of the
            // first matched test.
            if ((dataExchangeSourceSelector == PatientDataExchangeSourceSelectors.SelectedTestDetailsCurrentPatient)
                                 && (testIds != null))
            {
                var tests = this._audiologyTestInformationRepository.Query(at => testIds.Contains(at.TestDetailId), null).ToList();
                if (tests.Any())
                {
                    result.AddResults(tests);

                    var testInformationCollection =
                        tests.Select(at => TestHelper.LoadTestDetailInformation(at, _context));
                    if (testInformationCollection.Any())
                    {
                        result.AddResults(testInformationCollection);
                    }
                }

                AudiologyTestInformation testOne = tests.FirstOrDefault();
                if (testOne != null)
                {
                    Guid? patientId = testOne.PatientId;
                    if (patientId != null)
                    {
                        var patient = this._patientRepository.Query(p => p.Id != null && p.Id == patientId, navigationPropertyIncluder).FirstOrDefault();
                        if (patient != null)
                        {
                            result.AddResult(patient);
                        }
                    }
                }
            }

            // Adds every test and, through the navigation property, each test's non-null patient.
            if (dataExchangeSourceSelector == PatientDataExchangeSourceSelectors.AllAudiologyTestInformation)
            {
                var tests = this._audiologyTestInformationRepository.All(null);
                if (tests.Any())
                {
                    result.AddResults(tests);
                }

                var patients = tests.Select(at => at.Patient).Where(p => p != null);
                if (patients.Any())
                {
                    result.AddResults(patients);
                }
            }

            if ((dataExchangeSourceSelector == PatientDataExchangeSourceSelectors.SelectedTestDetailsCurrentPatient)
                && (testIds != null))
            {
                var tests = this._audiologyTestInformationRepository.Query(at => testIds.Contains(at.TestDetailId),null).ToList();
                if (tests.Any())
                {
                    result.AddResults(tests);

                    var testInformationCollection = tests.Select(at => TestHelper.LoadTestDetailInformation(at, _context));
                    if (testInformationCollection.Any())
                    {
                        result.AddResults(testInformationCollection);
                    }

                    var patients = tests.Select(at => at.Patient).Where(p => p != null);
                    if (patients.Any())
                    {
                        result.AddResults(patients);
                    }
                }
            }

            

            // Unlike Export, new tests here come from a service that uses this plugin id and
            // builds its queries from the application-model and data-exchange units of work of the
            // current context.
            if (dataExchangeSourceSelector == PatientDataExchangeSourceSelectors.NewAudiologyTestInformationSelectedPatient
                && (patientIds != null))
            {
                // This branch runs only when patientIds were selected.
                var patients = this._patientRepository.Query(p => p.Id != null && patientIds.Contains(p.Id), null).ToList();

                if (patients != null && patients.Any())
                {
                    var dataExchangeContext = _context.GetUnitOfWork<IDataExchangeContext>();
                    IProvideNotExportedAudiologyTestInformationService notExportedAudiologyTestInformationService =
                        new GetNotExportedAudiologyTestInformationService(this._context.GetUnitOfWork<IApplicationModelContext>(),
                                                                          dataExchangeContext);

                    // The returned ids are matched against TestDetailId.
                    var testIdList = notExportedAudiologyTestInformationService.Get(patientIds, dataExchangePluginId);


                    var tests = this._audiologyTestInformationRepository.Query(ati => testIdList.Contains(ati.TestDetailId), null)
                                    .ToList();

                    // The selected patients are added even when none of their tests are new.
                    result.AddResults(patients);
                    result.AddResults(tests);

                    if (tests.Any())
                    {
                        var testInformationCollection = tests.Select(at => TestHelper.LoadTestDetailInformation(at, _context));

                        if (testInformationCollection != null && testInformationCollection.Any())
                        {
                            result.AddResults(testInformationCollection);
                        }
                    }
                }
            }

            // Tests come from each selected patient's AudiologyTestInformations collection.
            // Patients are added even when they have no tests.
            if ((dataExchangeSourceSelector == PatientDataExchangeSourceSelectors.AllTestDetailsSelectedPatient)
                && (patientIds != null))
            {
                var patients = this._patientRepository.Query(p => p.Id != null && patientIds.Contains(p.Id), navigationPropertyIncluder).ToList();
                if (patients.Any())
                {
                    result.AddResults(patients);

                    List<AudiologyTestInformation> tests = patients.Where(p => p.AudiologyTestInformations != null && p.AudiologyTestInformations.Any()).SelectMany(p => p.AudiologyTestInformations).ToList();
                    if (tests.Any())
                    {
                        result.AddResults(tests);

                        var testInformationCollection = tests.Select(at => TestHelper.LoadTestDetailInformation(at, _context));

                        if (testInformationCollection.Any())
                        {
                            result.AddResults(testInformationCollection);
                        }
                    }
                }
            }

            // Adds every test, the details loaded for each, and each test's non-null patient.
            if (dataExchangeSourceSelector == PatientDataExchangeSourceSelectors.AllTestDetails)
            {
                var tests = this._audiologyTestInformationRepository.All(null);

                if (tests.Any())
                {
                    result.AddResults(tests);
                    var testInformationCollection = tests.Select(at => TestHelper.LoadTestDetailInformation(at, _context));
                    if (testInformationCollection.Any())
                    {
                        result.AddResults(testInformationCollection);
                    }

                    var patients = tests.Select(at => at.Patient).Where(p => p != null);
                    if (patients.Any())
                    {
                        result.AddResults(patients);
                    }
                }
            }

            return result;
        }

        #endregion
    }
}
