/*
 * Runs the test-type plug-ins end to end against a fresh database. Each test starts the main
 * program's components from its App.config, feeds instrument records through the data exchange
 * importer, and reads them back through the repositories and the plug-in's component. Most tests
 * then export the test into a temporary Excel workbook and read the worksheet's first data row.
 * StartMainProgramOnNewDatabase must run first in every test, because Import, the components taken
 * from ComponentManager and ExportToExcel all depend on the registry and database it sets up.
 * ExportToExcel and WorksheetRow share the ExcelDataExchangeManager singleton: WorksheetRow reads
 * the file name that the export set, so the export must come first.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using QuareVel.AbrQuick;
using QuareVel.AbrQuick.PersistenceLayer;
using QuareVel.AudiologyTest;
using QuareVel.DatabaseManagement;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Factories;
using QuareVel.DataExchange.PersistenceLayer;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataPersistence;
using QuareVel.DataExchange.Excel;
using QuareVel.Events;
using QuareVel.Mire;
using QuareVel.Mire.PersistenceLayer;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.DataExchange;
using QuareVel.PersistenceLayer;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.Component;
using QuareVel.Tests.Database;
using QuareVel.Type1077.DataExchange.Column;
using QuareVel.Vemp;
using QuareVel.Vemp.PersistenceLayer;
using Xunit;

namespace QuareVel.Tests.TestTypes
{
    /// <summary>
    /// The test types as plug-ins of the main program: registered from its App.config, importing
    /// instrument records into the database and exporting them again.
    /// </summary>
    public class TestPluginTests
    {
        /// <summary>
        /// A new maintained database, and the components of the main program's App.config.
        /// </summary>
        internal static void StartMainProgramOnNewDatabase()
        {
            // The database updates run before the components are loaded below, so every plug-in
            // starts on a schema that is already up to date.
            DatabaseTests.StartOnNewDatabase().ApplyDatabaseUpdates(null, null, EventLogHelper.Create());
            SystemConfigurationManager.Instance.SetLanguageSupport("en", "en");

            // The folder of the DatabaseProviderFactory assembly is passed to the start-up helper
            // as the program folder. It is also the search path for the plug-in assemblies.
            string programFolder = Path.GetDirectoryName(typeof(DatabaseProviderFactory).Assembly.Location);
            // Climbs from the test assembly's folder through its parents until one of them
            // contains 001_QuareVel, the folder whose App.config lists the components. The loop
            // ends only when such a folder is found.
            string root = Path.GetDirectoryName(new Uri(typeof(TestPluginTests).Assembly.CodeBase).LocalPath);
            while (!Directory.Exists(Path.Combine(root, "001_QuareVel")))
            {
                root = Path.GetDirectoryName(root);
            }

            // Opens that App.config as a mapped exe configuration, so its component sections are
            // read without becoming this test process's own configuration.
            var configuration = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = Path.Combine(root, "001_QuareVel", "App.config") }, ConfigurationUserLevel.None);
            // Registers the configured components for the Mira application system and adds the
            // program folder so that their assemblies resolve. The components are then reloaded,
            // and the tests take them from ComponentManager.Instance.
            SystemStartUpHelper.CreateNew(ApplicationSystem.Mira, configuration, typeof(TestPluginTests).Assembly, programFolder)
                .AddAssemblySearchPath(programFolder)
                .ReloadComponents();
        }

        /// <summary>
        /// Records received from an instrument or another system, as a data exchange result set.
        /// </summary>
        internal static DataExchangeResultSet Received<T>(params T[] records) where T : class
        {
            // Puts the records into the same container a download would hand the importer. Records
            // of other types can be added with further AddResults calls, as the ABR and VEMP tests
            // do.
            var resultSet = new DataExchangeResultSet();
            resultSet.AddResults(records);
            return resultSet;
        }

        /// <summary>
        /// A result set into the database, as the instrument's data integration does it.
        /// </summary>
        internal static void Import(DataExchangeResultSet resultSet)
        {
            // One unit of work covers the whole import and is saved only after the importer
            // reports success. A failed import therefore fails the assertion before anything is
            // saved.
            using (var context = new UnitOfWork())
            {
                // Registers the factory of the data exchange context in the unit of work, so the
                // importer can get that context through it.
                context.Register(new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create));
                // The transmission marks the exchange as an import under the Type1077 core
                // component's signature, with Guid.Empty as its last argument.
                var transmission = DataExchangeTransmissionFactory.Create(Signatures.ComponentCoreType1077, DataExchangeType.Import, Guid.Empty);
                Assert.Equal(ExchangeResult.Successfully, new DatabaseResultSetImporter { Context = context }.ExchangeResultSet(resultSet, new DataExchangeSessionConfiguration(), transmission, EventLogHelper.Create()));
                context.Save();
            }
        }

        [Fact]
        public void MainProgramLoadsEveryTestTypeWithItsDataExchangeRegistration()
        {
            StartMainProgramOnNewDatabase();

            var testPlugins = ComponentManager.Instance.Get<IProvideTestPlugin>().ToList();
            // Distinct is needed because several plug-ins may share a test type signature; the
            // App.config's plug-ins yield 21 distinct ones. The TYMP-XLS and PTA-XLS record maps
            // show that the Excel exchange registrations were loaded as well.
            Assert.Equal(21, testPlugins.Select(p => p.TestTypeSignature).Distinct().Count());
            Assert.NotNull(DataExchangeManager.Instance.GetRecordMap("TYMP-XLS", "TYMP"));
            Assert.NotNull(DataExchangeManager.Instance.GetRecordMap("PTA-XLS", "Audio"));
        }

        [Fact]
        public void ImportsADownloadedTestIntoTheDatabaseAndExportsItIntoItsWorksheet()
        {
            StartMainProgramOnNewDatabase();
            // Ear and result are stored as the integers of their enumerations. Duration 42 comes
            // back as 42000 on the audiology test, checked below.
            var mire = new MireTestInformation { Id = Guid.NewGuid(), Ear = (int)DeviceEarCode.LeftEar, TestResult = (int)T1077AudiologyTestResult.Pass, TestTimeStamp = new DateTime(2024, 3, 5, 10, 30, 0), Duration = 42, SNR = 12.5, ProtectorType = 2, Level = 80, Frequencies = new[] { 500, 1000 }, Residuals = new[] { 1.5, 2.5 } };

            Import(Received(mire));

            using (var context = new UnitOfWork())
            {
                // The plug-in component reads its detail records through the context it is given,
                // so it gets this unit of work before GetTestInformation is called.
                var component = ComponentManager.Instance.Get<MireComponent>().Single();
                component.Context = context;
                // Only tests linked to a detail record are wanted, and Single asserts that the
                // import made exactly one.
                var audiologyTest = new Repository<IApplicationModelContext, AudiologyTestInformation>(context, c => c.AudiologyTestInformation).Query(t => t.TestDetailId != Guid.Empty).Single();
                Assert.Equal(TestType.Mire, audiologyTest.ETestType);
                Assert.Equal(AudiologyTestResult.Pass, audiologyTest.ELeftEarTestResult);
                // The record's Duration of 42 arrives as 42000, a factor of 1000 applied on
                // import.
                Assert.Equal(42000, audiologyTest.Duration);
                // Without a known patient the test goes to the anonymous patient.
                Assert.Equal(Signatures.PatientAnonymous, audiologyTest.PatientId);

                // The detail record fetched by TestDetailId must be the MireTestInformation
                // itself, with its values and both arrays kept. Level is compared as 80.0 because
                // the boxed comparison needs its double type.
                var stored = Assert.IsType<MireTestInformation>(component.GetTestInformation(audiologyTest.TestDetailId));
                Assert.Equal(new object[] { mire.Id, 12.5, 2, 80.0 }, new object[] { stored.Id, stored.SNR, stored.ProtectorType, stored.Level });
                Assert.Equal(new[] { 500, 1000 }, stored.Frequencies);
                Assert.Equal(new[] { 1.5, 2.5 }, stored.Residuals);

                // The export runs inside the using block, while this context is still open; the
                // workbook is read only after the block ends.
                ExportToExcel(audiologyTest.TestDetailId);
            }

            // Worksheets are named after the test type. Array elements become separate columns
            // with a bracketed index, so Frequencies [01] holds the second frequency, 1000.
            var row = WorksheetRow("MIRE");
            // The timestamp is written as year-month-day and hours:minutes, without seconds.
            Assert.Equal("2024-03-05 10:30", row["Test date"]);
            Assert.Equal("12.5", row["SNR"]);
            Assert.Equal("1000", row["Frequencies [01]"]);
        }

        [Fact]
        public void ImportsAbrTestsWithTheirJewettMarkersRepairedOrMadeAndExportsTheMarkers()
        {
            StartMainProgramOnNewDatabase();
            // Both tests carry one trace of 100 zero samples from PlotStart 0. They differ only in
            // their day, which is how the test to export is picked below.
            var withMarker = new AbrQuickTestInformation { Id = Guid.NewGuid(), TestTypeCode = (int)RecordIdentifiers.AbrRecord, NumberOfTraces = 1, PlotStart = 0, AbrTrace1 = new sbyte[100], TestTimeStamp = new DateTime(2024, 3, 5) };
            var withoutMarker = new AbrQuickTestInformation { Id = Guid.NewGuid(), TestTypeCode = (int)RecordIdentifiers.AbrRecord, NumberOfTraces = 1, PlotStart = 0, AbrTrace1 = new sbyte[100], TestTimeStamp = new DateTime(2024, 3, 6) };
            // The marker refers to the first test through ReferenceId. The second test gets none,
            // so the import has to make one for it.
            var marker = new AbrQuickJewettMarker { Id = Guid.NewGuid(), ReferenceId = withMarker.Id, CreationDate = new DateTime(2024, 3, 5) };
            // Each Jewett wave from 1 to 4 gets one value. The first value, 50, is kept, while 52,
            // 200 and -5 come back as 54, 95 and 99.
            var values = new[] { 50, 52, 200, -5 };
            for (var jewett = 1; jewett <= 4; jewett++)
            {
                // Wave numbers start at 1, so values[jewett - 1] gives wave 1 the value 50.
                marker.SetJewettValueList(jewett, new[] { values[jewett - 1] }, true);
            }

            var resultSet = Received(withMarker, withoutMarker);
            // The marker joins the tests in the same result set, so the importer handles markers
            // and tests in one exchange.
            resultSet.AddResults(new[] { marker });
            Import(resultSet);

            using (var context = new UnitOfWork())
            {
                var component = ComponentManager.Instance.Get<AbrQuickComponent>().Single();
                component.Context = context;
                // Markers are keyed by ReferenceId, the test each one belongs to. ToDictionary
                // throws on a duplicate key, so this also checks that every test has exactly one
                // marker.
                var markers = new Repository<IAbrQuickTestInformationContext, AbrQuickJewettMarker>(context, c => c.AbrQuickJewettMarker).Query(m => m.Id != Guid.Empty).ToDictionary(m => m.ReferenceId);

                // The imported marker comes repaired; the test without one gets the default.
                Assert.Equal(new[] { 50, 54, 95, 99 }, Enumerable.Range(1, 4).Select(j => markers[withMarker.Id].GetJewettValue(j, 0)).ToArray());
                // GetJewettValue(j, 0) reads the first entry of wave j, the only entry set on the
                // imported marker.
                Assert.Equal(new[] { 32, 48, 64, 80 }, Enumerable.Range(1, 4).Select(j => markers[withoutMarker.Id].GetJewettValue(j, 0)).ToArray());

                // Tests are told apart by TestDate, which equals the record's TestTimeStamp after
                // import.
                var audiologyTest = new Repository<IApplicationModelContext, AudiologyTestInformation>(context, c => c.AudiologyTestInformation).Query(t => t.TestDate == withMarker.TestTimeStamp).Single();
                ExportToExcel(audiologyTest.TestDetailId);
            }

            var row = WorksheetRow("ABR Quick");
            // The exported columns Jewett III [00] and Jewett V [00] hold the repaired second and
            // third wave values, 54 and 95.
            Assert.Equal("54", row["Jewett III [00]"]);
            Assert.Equal("95", row["Jewett V [00]"]);
        }

        [Fact]
        public void ImportsVempTestsWithTheirPeaksKeptInTheTraceOrMadeAndExportsThePeaks()
        {
            StartMainProgramOnNewDatabase();
            // Both tests carry one 80-sample trace at stimulus level 95. They differ in
            // TestProtocol: 0 for the test with peaks and 1 for the test that gets default peaks.
            var withPeaks = new VempTestInformation { Id = Guid.NewGuid(), TestTypeCode = (int)RecordIdentifiers.VempRecord, TestProtocol = 0, NumberOfTraces = 1, PlotStart = 0, VempTrace1 = new sbyte[80], StimulusLevel = new byte[] { 95 }, TestTimeStamp = new DateTime(2024, 3, 5) };
            var withoutPeaks = new VempTestInformation { Id = Guid.NewGuid(), TestTypeCode = (int)RecordIdentifiers.VempRecord, TestProtocol = 1, NumberOfTraces = 1, PlotStart = 0, VempTrace1 = new sbyte[80], StimulusLevel = new byte[] { 95 }, TestTimeStamp = new DateTime(2024, 3, 6) };
            var peaks = new VempPeakMarker { Id = Guid.NewGuid(), ReferenceId = withPeaks.Id, CreationDate = new DateTime(2024, 3, 5) };
            // Peak 1 at 120 is kept, and peak 2 at 300 lies past the trace and is moved. Both
            // peaks are flagged valid with 1, and the moved peak's flag comes back as 0.
            peaks.SetPeakValueList(1, new[] { 120 });
            peaks.SetPeakValueList(2, new[] { 300 });
            peaks.SetPeakValidFlags(1, new[] { 1 });
            peaks.SetPeakValidFlags(2, new[] { 1 });

            var resultSet = Received(withPeaks, withoutPeaks);
            resultSet.AddResults(new[] { peaks });
            Import(resultSet);

            using (var context = new UnitOfWork())
            {
                var component = ComponentManager.Instance.Get<VempComponent>().Single();
                component.Context = context;
                var markers = new Repository<IVempTestInformationContext, VempPeakMarker>(context, c => c.VempPeakMarker).Query(m => m.Id != Guid.Empty).ToDictionary(m => m.ReferenceId);

                // The peak past the end of the trace (198) is moved onto it; the oVEMP test gets its default peaks.
                Assert.Equal(new[] { 120, 198 }, new[] { markers[withPeaks.Id].GetPeakValueList(1)[0], markers[withPeaks.Id].GetPeakValueList(2)[0] });
                Assert.Equal(new[] { 1, 0 }, new[] { markers[withPeaks.Id].GetPeakValidFlagList(1)[0], markers[withPeaks.Id].GetPeakValidFlagList(2)[0] });
                // 150 and 100 are the default peaks the import gives the protocol 1 test.
                Assert.Equal(new[] { 150, 100 }, new[] { markers[withoutPeaks.Id].GetPeakValueList(1)[0], markers[withoutPeaks.Id].GetPeakValueList(2)[0] });

                var audiologyTest = new Repository<IApplicationModelContext, AudiologyTestInformation>(context, c => c.AudiologyTestInformation).Query(t => t.TestDate == withPeaks.TestTimeStamp).Single();
                ExportToExcel(audiologyTest.TestDetailId);
            }

            var row = WorksheetRow("VEMP");
            // The exported peak columns show the values as stored after import, including the
            // moved 198.
            Assert.Equal("120", row["Peak 1 [00]"]);
            Assert.Equal("198", row["Peak 2 [00]"]);
        }

        [Fact]
        public void DeletesATestAndMovesAnotherToAnotherPatient()
        {
            StartMainProgramOnNewDatabase();
            // The two records differ only in their day, so ordering by TestDate puts the one to
            // delete first and the one to move second.
            var first = new MireTestInformation { Id = Guid.NewGuid(), TestTimeStamp = new DateTime(2024, 3, 5) };
            var second = new MireTestInformation { Id = Guid.NewGuid(), TestTimeStamp = new DateTime(2024, 3, 6) };
            Import(Received(first, second));
            // The patient is only created here. It is added in the same unit of work as the delete
            // and the move, so one Save stores all three.
            var patient = PatientFactory.CreatePatient(Guid.NewGuid(), "Anna", "Muster");

            using (var context = new UnitOfWork())
            {
                // The manager gets this unit of work as its context, so its changes are committed
                // by the same Save as the patient's insert.
                var manager = new AudiologyTestManager(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create)) { Context = context };
                new Repository<IApplicationModelContext, Patient>(context, c => c.Patients).Add(patient);
                var tests = new Repository<IApplicationModelContext, AudiologyTestInformation>(context, c => c.AudiologyTestInformation).Query(t => t.TestDetailId != Guid.Empty).OrderBy(t => t.TestDate).ToList();
                manager.DeleteTest(tests[0]);
                manager.AssignTestToNewPatient(patient.Id, tests[1]);
                context.Save();
            }

            using (var context = new UnitOfWork())
            {
                var component = ComponentManager.Instance.Get<MireComponent>().Single();
                component.Context = context;
                // Single proves that the deleted test's audiology entry is gone and only the moved
                // test remains.
                var moved = new Repository<IApplicationModelContext, AudiologyTestInformation>(context, c => c.AudiologyTestInformation).Query(t => t.TestDetailId != Guid.Empty).Single();
                Assert.Equal(patient.Id, moved.PatientId);
                Assert.Equal(second.Id, component.GetTestInformation(moved.TestDetailId).Id);
                // The move also changes PatientId on the plug-in's own detail record, not only on
                // the audiology test.
                Assert.Equal(patient.Id, component.GetTestInformation(moved.TestDetailId).PatientId);
                // The deleted test's detail record is gone from the Mire table as well.
                Assert.Empty(new Repository<IMireContext, MireTestInformation>(context, c => c.MireTestInformation).Query(t => t.Id == first.Id));
            }
        }

        /// <summary>
        /// A test into a new Excel workbook, into the worksheet of its type, as the Excel export
        /// of the main program starts it and the patient export passes it.
        /// </summary>
        private static void ExportToExcel(Guid testDetailId)
        {
            // The singleton keeps this file name, and WorksheetRow reads it back. Each export
            // writes a new file in the temp folder, so no test reads an earlier workbook.
            var manager = ExcelDataExchangeManager.Instance;
            manager.ExcelFileName = Path.Combine(Path.GetTempPath(), "quarevel-tests-" + Guid.NewGuid().ToString("N") + ".xlsx");
            // Progressing gets an empty handler; the export's progress is not examined.
            manager.Progressing += (sender, e) => { };
            // The callback fills the workbook. A patient data exchange manager on a new unit of
            // work exports only the given test detail, listed under AudiologyTestInformation,
            // using the selector for selected test details of the current patient.
            manager.CallBack = (exporter, selector, reports, map) => new PatientDataExchangeManager { Context = new UnitOfWork() }
                .Export(exporter, PatientDataExchangeSourceSelectors.SelectedTestDetailsCurrentPatient, map, null, new Dictionary<string, List<Guid>> { { "AudiologyTestInformation", new List<Guid> { testDetailId } } });
            // The tests open the workbook right after this call returns.
            manager.StartDataExchange(null);
        }

        /// <summary>
        /// The first row of a worksheet of that workbook, by column header.
        /// </summary>
        private static Dictionary<string, string> WorksheetRow(string worksheet)
        {
            // Opens the file of the last export, where row 1 holds the headers and row 2 the
            // single exported test. Columns run from 1 to the last column used, and a duplicated
            // header would make ToDictionary throw.
            var sheet = new XLWorkbook(ExcelDataExchangeManager.Instance.ExcelFileName).Worksheet(worksheet);
            return Enumerable.Range(1, sheet.LastColumnUsed().ColumnNumber()).ToDictionary(c => sheet.Cell(1, c).GetString(), c => sheet.Cell(2, c).GetString());
        }
    }
}
