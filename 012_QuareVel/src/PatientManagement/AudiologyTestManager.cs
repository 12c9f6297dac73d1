using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.AudiologyTest;
using QuareVel.DatabaseManagement;
using QuareVel.DataPersistence;
using QuareVel.Logging;
using QuareVel.PatientManagement.DataAccessLayer;
using QuareVel.PersistenceLayer;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Creates, deletes and moves the general test records (<see cref="AudiologyTestInformation"/>)
    /// together with the detail records that the test plug-ins keep, and picks the best test of a
    /// patient per test type and ear.
    /// </summary>
    public class AudiologyTestManager
    {
        #region Fields

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private UnitOfWork _context;
        private Repository<IApplicationModelContext, AudiologyTestInformation> _audiologyTestRepository;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a manager on the application model of the configured database.
        /// </summary>
        public AudiologyTestManager()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create))
        {
        }

        /// <summary>
        /// Creates a manager on the application model that <paramref name="applicationContextFactory"/> creates.
        /// </summary>
        public AudiologyTestManager(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
        {
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null);
            _applicationContextFactory = applicationContextFactory;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The unit of work that deletions and moves are staged in; they are written when it is saved.
        /// </summary>
        public UnitOfWork Context
        {
            get { return _context; }
            set
            {
                _context = value;
                _context.Register(_applicationContextFactory);
                _audiologyTestRepository = new Repository<IApplicationModelContext, AudiologyTestInformation>(_context, ctx => ctx.AudiologyTestInformation);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Creates the general test record of a detail record and links the detail record to it.
        /// </summary>
        public AudiologyTestInformation Create(ITestInformation testInformation)
        {
            return CreateAudiologyTestInformation(testInformation);
        }

        /// <summary>
        /// Creates the general test record of a detail record (a new id, the test type, the ear
        /// and its result, date, name, duration in milliseconds, examiner and place) and sets the
        /// detail record's AudiologyTestId to it. Ears other than left, right or both leave the
        /// test object and the ear results empty; results other than pass or refer count as
        /// incomplete.
        /// </summary>
        public static AudiologyTestInformation CreateAudiologyTestInformation(ITestInformation testDetail)
        {
            Contract.Requires<ArgumentNullException>(testDetail != null);

            AudiologyTestResult? testResult = null;
            if (testDetail.TestResult.HasValue)
            {
                switch ((T1077AudiologyTestResult)testDetail.TestResult.Value)
                {
                    case T1077AudiologyTestResult.Pass:
                        testResult = AudiologyTestResult.Pass;
                        break;
                    case T1077AudiologyTestResult.Referred:
                        testResult = AudiologyTestResult.Refer;
                        break;
                    default:
                        testResult = AudiologyTestResult.Incomplete;
                        break;
                }
            }

            var audiologyTest = new AudiologyTestInformation
            {
                TestDetailId = Guid.NewGuid(),
                TestTypeSignature = testDetail.DetailTestTypeSignature,
                ETestType = testDetail.TestType,
                PatientId = testDetail.PatientId,
                TestDate = testDetail.TestTimeStamp,
                TestName = testDetail.TestName,
                Duration = (testDetail.Duration ?? 0) * 1000,
                UserAccountId = testDetail.UserAccountId,
                UserName = testDetail.UserName,
                FacilityId = testDetail.FacilityId,
                FacilityLocationId = testDetail.LocationId,
                TestPresetName = testDetail.TestPresetName,
                SequenceId = testDetail.SequenceId
            };

            switch ((DeviceEarCode?)testDetail.Ear)
            {
                case DeviceEarCode.LeftEar:
                    audiologyTest.ETestObject = TestObject.LeftEar;
                    audiologyTest.ELeftEarTestResult = testResult;
                    break;
                case DeviceEarCode.RightEar:
                    audiologyTest.ETestObject = TestObject.RightEar;
                    audiologyTest.ERightEarTestResult = testResult;
                    break;
                case DeviceEarCode.BothEars:
                    audiologyTest.ETestObject = TestObject.BothEars;
                    audiologyTest.ELeftEarTestResult = testResult;
                    audiologyTest.ERightEarTestResult = testResult;
                    break;
            }

            testDetail.AudiologyTestId = audiologyTest.TestDetailId;
            return audiologyTest;
        }

        /// <summary>
        /// Deletes the tests and their detail records.
        /// </summary>
        public void DeleteTests(IEnumerable<AudiologyTestInformation> audiologyTests)
        {
            Contract.Requires<ArgumentNullException>(audiologyTests != null);

            // A copy, since deleting a test removes it from the patient's collection.
            foreach (var audiologyTest in audiologyTests.ToList())
            {
                DeleteTest(audiologyTest);
            }
        }

        /// <summary>
        /// Deletes a test: the detail record through the plug-in of its test type, then the
        /// general record.
        /// </summary>
        public void DeleteTest(AudiologyTestInformation audiologyTest)
        {
            Contract.Requires<ArgumentNullException>(audiologyTest != null);

            var testPlugin = GetTestPlugin(audiologyTest);
            if (testPlugin != null)
            {
                testPlugin.Delete(audiologyTest.TestDetailId);
            }

            _audiologyTestRepository.Delete(audiologyTest);
            Logger.Debug("Deleted test {0} of patient {1}.", audiologyTest.TestDetailId, audiologyTest.PatientId);
        }

        /// <summary>
        /// Moves a test, its general and its detail record, to another patient.
        /// </summary>
        public void AssignTestToNewPatient(Guid patientId, AudiologyTestInformation audiologyTest)
        {
            Contract.Requires<ArgumentNullException>(audiologyTest != null);

            var testPlugin = GetTestPlugin(audiologyTest);
            if (testPlugin != null)
            {
                testPlugin.ChangeReference(patientId, audiologyTest.TestDetailId);
            }

            audiologyTest.PatientId = patientId;
            Logger.Debug("Moved test {0} to patient {1}.", audiologyTest.TestDetailId, patientId);
        }

        /// <summary>
        /// Rebuilds the overall test results of the patients of <paramref name="audiologyTests"/>:
        /// one per test type and ear, from the best test of each.
        /// </summary>
        public void UpdateOverallTestInformation(IEnumerable<AudiologyTestInformation> audiologyTests)
        {
            Contract.Requires<ArgumentNullException>(audiologyTests != null);

            using (var scope = new DBScope())
            {
                var adapter = new OverallTestInformationAdapter(scope);
                foreach (var group in audiologyTests.GroupBy(t => new { t.PatientId, t.ETestType, t.ETestObject }))
                {
                    var bestTest = GetBestTestResult(group.Key.ETestObject, group.Key.ETestType, group.ToArray());
                    var oldResults = adapter.FetchEntities(o => o.PatientId == group.Key.PatientId && o.TestType == (int)group.Key.ETestType && o.TestObject == (int)group.Key.ETestObject);
                    foreach (var oldResult in oldResults)
                    {
                        adapter.Delete(oldResult);
                    }

                    var testResult = group.Key.ETestObject == TestObject.LeftEar ? bestTest.ELeftEarTestResult : bestTest.ERightEarTestResult;
                    adapter.Store(new OverallTestInformation
                    {
                        Id = Guid.NewGuid(),
                        PatientId = bestTest.PatientId.GetValueOrDefault(),
                        ETestType = bestTest.ETestType,
                        ETestObject = bestTest.ETestObject,
                        ReferenceToTestId = bestTest.TestDetailId,
                        EOverallTestResult = testResult ?? AudiologyTestResult.Empty,
                        Created = DateTime.Now,
                        Modified = DateTime.Now
                    });
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// The best of the tests of one test type on one ear: the latest passed test, else the
        /// latest test; null for no tests. A left-ear test counts its left result, any other its
        /// right result.
        /// </summary>
        public static AudiologyTestInformation GetBestTestResult(TestObject testObject, TestType testType, AudiologyTestInformation[] audiologyTests)
        {
            if (audiologyTests == null || audiologyTests.Length == 0)
            {
                return null;
            }

            var latestFirst = audiologyTests.OrderByDescending(t => t.TestDate ?? DateTime.MinValue).ToList();
            var passed = latestFirst.FirstOrDefault(
                t => (testObject == TestObject.LeftEar ? t.ELeftEarTestResult : t.ERightEarTestResult) == AudiologyTestResult.Pass);

            return passed ?? latestFirst.First();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The plug-in of the test's type, working on this manager's unit of work.
        /// </summary>
        private IProvideTestPlugin GetTestPlugin(AudiologyTestInformation audiologyTest)
        {
            var testPlugin = TestPluginHelper.GetTestPlugin(audiologyTest.TestTypeSignature);
            if (testPlugin == null)
            {
                Logger.Warning("No test plug-in for test type {0} of test {1}.", audiologyTest.TestTypeSignature, audiologyTest.TestDetailId);
                return null;
            }

            testPlugin.Context = _context;
            return testPlugin;
        }

        #endregion
    }
}
