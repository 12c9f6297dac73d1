/*
 * Runs the instrument's jobs against the simulated USB instrument and checks what reaches the
 * simulator's log file and the database. Each test gets a new instance, so a new temporary folder,
 * which the constructor hands to the simulator through process-wide environment variables before
 * registering the USB channel. A test usually calls Connected first, then changes the simulated
 * instrument with Set, then starts a job and reads instrument-1.log back through Log.
 * DownloadIntoNewDatabase is shared by the tests that need downloaded patients and tests in a
 * fresh database. The class joins an xUnit collection, so its tests run one after another instead
 * of at the same time over the shared environment variables and singletons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Ionic.Zip;
using QuareVel.Communication;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Factories;
using QuareVel.DataExchange.HearingCoach;
using QuareVel.DataExchange.Noah;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataPersistence;
using QuareVel.DpoaeDiagnostic.PersistenceLayer;
using QuareVel.Encryption;
using QuareVel.Etf;
using QuareVel.Login;
using QuareVel.Permission;
using QuareVel.UserProfileManagement;
using QuareVel.Events;
using QuareVel.InstrumentManagement;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.PTA.PersistenceLayer;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.Component;
using QuareVel.Tests.TestTypes;
using QuareVel.Type1077;
using QuareVel.Type1077.Channel;
using QuareVel.Type1077.DataExchange;
using QuareVel.Type1077.Firmware;
using QuareVel.Type1077.InstrumentCommand;
using QuareVel.Type1077.Model;
using QuareVel.Type1077.ModuleLicense;
using QuareVel.Type1077.PersistenceLayer;
using QuareVel.Type1077.SpeechFiles;
using QuareVel.Type1077.ViewModel;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.Type1077.Service;
using QuareVel.Automaton.Command;
using QuareVel.DataExchange.PersistenceLayer;
using QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.Tests.DataExchange;
using QuareVel.Tests.Viewers;
using QuareVel.Type1077.Communicator.WindowsForms.DataUpload;
using QuareVel.UserInterface;
using QuareVel.UserInterface.Services;
using QuareVel.UserInterface.WindowsForms.Docking.Services;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using Xunit;

namespace QuareVel.Tests.Type1077
{
    /// <summary>
    /// The instrument's jobs through the command layer (helper, command manager, USB channel) over
    /// the simulated instrument of stubs/FTD2XX_NET, whose state folder each test sets up anew.
    /// </summary>
    [Collection("Type1077 instruments")]
    public class InstrumentCommunicationTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance gives each test its own simulator folder, so one test's
        /// settings, print triggers and log lines never meet another's.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "quarevel-instruments-" + Guid.NewGuid().ToString("N"));

        public InstrumentCommunicationTests()
        {
            // The simulator reads its state folder and its instrument count from these environment
            // variables, so they are set before any search or channel use.
            Environment.SetEnvironmentVariable("FTD2XX_SIMULATOR_DIRECTORY", _folder);
            Environment.SetEnvironmentVariable("FTD2XX_SIMULATED_INSTRUMENTS", "1");
            // GetAvailableCommunicationPorts is passed as the delegate the provider calls to list
            // the USB ports; the search in Search finds the simulated instruments through it.
            CommunicationChannelProvider.Instance.Register<UniversalSerialBusChannel>(UniversalSerialBusChannel.GetAvailableCommunicationPorts);
        }

        public void Dispose()
        {
            // The instrument count is process-wide; tests set it to 0 or 2, and resetting it here
            // keeps such a count from reaching the next test's constructor and search.
            Environment.SetEnvironmentVariable("FTD2XX_SIMULATED_INSTRUMENTS", null);
            // Only when a test has logged a user in is the login manager called again here, so the
            // next test does not start with that user logged in.
            if (LoginManager.Instance.LoggedInUserData != null)
            {
                LoginManager.Instance.AutoLogin(Guid.Empty);
            }
        }

        /// <summary>
        /// Searches only for this one instrument type and blocks on the task's Result; how many
        /// instruments come back follows the simulator's count variable.
        /// </summary>
        private static IEnumerable<IClient> Search()
        {
            return new InstrumentSearchModel().SearchConnectedInstrumentsAsync(new[] { InstrumentTypes.AccuScreenBasicInstrument }, EventLogHelper.Create(), CancellationToken.None).Result;
        }

        private Type1077Instrument Connected()
        {
            // Single throws unless exactly one instrument is found, so this relies on the
            // constructor's count of 1.
            return (Type1077Instrument)Search().Single();
        }

        /// <summary>Sets a setting of the simulated instrument 1 (its ini file).</summary>
        private void Set(string name, string value)
        {
            // Each call appends one name=value line; tests call it after Connected, so the search
            // that Connected runs sees the instrument before the setting.
            var file = Path.Combine(_folder, "instrument-1.ini");
            File.AppendAllLines(file, new[] { name + "=" + value });
        }

        private string Log()
        {
            // Read as the instrument goes on writing it (else its next line fails on the file in use).
            using (var reader = new StreamReader(new FileStream(Path.Combine(_folder, "instrument-1.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                // Returns the whole log so far; tests search it with Contains or split it at '\n'
                // to find or count single lines.
                return reader.ReadToEnd();
            }
        }

        [Fact]
        public void SearchFindsEveryConnectedInstrumentAndNoneWhenNoneIsConnected()
        {
            // Changes the count for this test only; the search that follows reports both simulated
            // instruments.
            Environment.SetEnvironmentVariable("FTD2XX_SIMULATED_INSTRUMENTS", "2");
            // Sorted by serial number so the assertions hold whatever order the search returns.
            var found = Search().Cast<Type1077Instrument>().OrderBy(i => i.SerialNumber).ToList();
            Assert.Equal(new[] { "770001", "770002" }, found.Select(i => i.SerialNumber));
            Assert.Equal("Simulated instrument 1", found[0].Name);
            Assert.Equal((int)InstrumentTypes.AccuScreenBasicInstrument, found[0].InstrumentType);
            // The build number the simulated instrument reports; the firmware test adds one to it
            // to offer a newer image.
            Assert.Equal(7500, found[0].FirmwareBuildNumber);

            // With a count of 0 the same search returns an empty sequence rather than failing.
            Environment.SetEnvironmentVariable("FTD2XX_SIMULATED_INSTRUMENTS", "0");
            Assert.Empty(Search());
        }

        [Fact]
        public void DownloadsTheFlashRecordsOfPatientsAndTests()
        {
            // Blocks on the download's Result; the raw data holds the instrument's flash records,
            // which the reader below parses.
            var raw = new DataDownloadService().DownloadDataAsync(Connected(), EventLogHelper.Create(), CancellationToken.None).Result;

            var reader = new Type1077RawDataReader(raw);
            Assert.Equal(new[] { "Doe", "Mustermann" }, reader.FetchAll<Type1077Patient>().Select(p => p.Surname));
            // The reader groups the raw records by their two-byte identifier, so these check how
            // many records of each identifier came down.
            Assert.Equal(2, reader.GetRawDataRecords(0x80E0).Count);
            Assert.Single(reader.GetRawDataRecords(0x80C5));
            // The record identifier (two bytes on the instrument) is the ABR tests' type code.
            Assert.Equal(new int?[] { 0x80CE, 0x80CE }, reader.FetchAll<AbrQuick.AbrQuickTestInformation>().Select(t => t.TestTypeCode));
            // The simulator logs that the download opened the instrument's message panel.
            Assert.Contains("message panel opened", Log());
        }

        /// <summary>
        /// The main program's components on a new database, whose instrument manager has
        /// downloaded the measurements of the simulated instrument 1.
        /// </summary>
        private Type1077Manager DownloadIntoNewDatabase(Type1077Instrument instrument)
        {
            // A fresh database per call, so counts in the tests below cover only this download.
            TestPluginTests.StartMainProgramOnNewDatabase();

            // The patient management isn't among the main program's components yet (issue 8): it
            // imports the patients before the test types import their tests (for this download).
            var components = ComponentManager.Instance.Plugins.ToList();
            // Reset clears the list; adding the patient management component before the saved ones
            // puts it first in the list the download then uses.
            ComponentManager.Instance.Reset();
            ComponentManager.Instance.Add(new PatientManagementComponent());
            components.ForEach(ComponentManager.Instance.Add);

            // The manager's unit of work gets a factory for the application model context; the
            // tests build their repositories on this same Context afterwards.
            var manager = new Type1077Manager { Context = new UnitOfWork() };
            manager.Context.Register(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create));
            try
            {
                manager.DownloadInstrumentData(instrument);
            }
            finally
            {
                // In the finally block, so the component list goes back to the main program's even
                // when the download throws.
                ComponentManager.Instance.Reset();
                components.ForEach(ComponentManager.Instance.Add);
            }

            return manager;
        }

        [Fact]
        public void DownloadedMeasurementsAppearUnderTheirPatientsInTheDatabase()
        {
            // Connected is called first so the download runs on the single simulated instrument.
            var manager = DownloadIntoNewDatabase(Connected());

            var patients = new Repository<IApplicationModelContext, Patient>(manager.Context).All().ToList();
            var tests = new Repository<IApplicationModelContext, AudiologyTestInformation>(manager.Context).All().ToList();
            // Single throws if the record number is missing or appears twice; HOSP-1001 must own
            // 24 tests and HOSP-1002 two.
            Assert.Equal(24, tests.Count(t => t.PatientId == patients.Single(p => p.PatientRecordNumber == "HOSP-1001").Id));
            Assert.Equal(2, tests.Count(t => t.PatientId == patients.Single(p => p.PatientRecordNumber == "HOSP-1002").Id));

            // The downloaded DPOAE screening is exported to HearingCoach.
            var resultSet = new DataExchangeResultSet();
            resultSet.AddResults(patients);
            // The DPOAE diagnostic tests are read through their own context, next to the patients
            // the result set already holds.
            resultSet.AddResults(new DpoaeDiagnosticTestInformationContext().DpoaeDiagnosticTestInformation.ToList());
            // CreateDirectory makes sure the folder exists and returns it, so the export file
            // lands in this test's folder.
            var exporter = new HearingCoachExporter { FileName = Path.Combine(Directory.CreateDirectory(_folder).FullName, "export.txt") };
            var eventLog = EventLogHelper.Create();
            exporter.ExchangeResultSet(resultSet, new DataExchangeSessionConfiguration(), DataExchangeTransmissionFactory.Create(Signatures.DataExchangeHearingCoach, DataExchangeType.Export, Guid.Empty), eventLog);
            // The export writes its problems to the event log; no entries of Error severity are
            // allowed.
            Assert.Empty(EventLogHelper.Entries(eventLog, EventSeverity.Error).Select(e => e.Text));
            // The export file is semicolon separated: a line for Mustermann, Max, HOSP-1002 has to
            // hold the DP field.
            Assert.Contains(File.ReadAllLines(exporter.FileName), l => l.StartsWith("Mustermann;Max;HOSP-1002;") && l.Contains(";DP;"));

            // And the downloaded audiograms to Noah.
            var module = XmlExportTests.StartNoahModule("out=" + Path.Combine(_folder, "noah"));
            try
            {
                // Added to the same result set, so this export carries the patients, the DPOAE
                // tests and the audiograms.
                resultSet.AddResults(new PtaTestInformationContext().PtaTestInformation.ToList());
                var noah = DataExchangeTransmissionFactory.Create(Signatures.DataExchangeNoah, DataExchangeType.Export, Guid.Empty);
                // Taken before the export, so the wait below only accepts module starts that the
                // export caused.
                var started = DateTime.Now;
                Assert.Equal(ExchangeResult.Successfully, new NoahXmlExporter().ExchangeResultSet(resultSet, new DataExchangeSessionConfiguration(), noah, eventLog));
                XmlExportTests.WaitForTheModulesStartedSince(module, started);
            }
            finally
            {
                // Killed in the finally block, so the module's process doesn't outlive the test
                // when an assertion fails.
                module.Kill();
            }
        }

        [Fact]
        public void ADownloadBringsTestsOfEveryTypeTheInstrumentMeasuresIntoTheDatabase()
        {
            var manager = DownloadIntoNewDatabase(Connected());

            // Every test type of Mira's components but ETF, whose records come from Excel only.
            var types = ComponentManager.Instance.Get<IProvideTestPlugin>().Select(p => p.TestTypeSignature).Where(s => s != EtfTestInformation.TestTypeSignature).Distinct();
            var tests = new Repository<IApplicationModelContext, AudiologyTestInformation>(manager.Context).All().ToList();
            // Both sides are sorted distinct signatures, so this fails on a missing type and on an
            // extra one alike.
            Assert.Equal(types.OrderBy(s => s), tests.Select(t => t.TestTypeSignature).Distinct().OrderBy(s => s));
            // Each with the result its record carries (the instrument's result codes, as pass or refer).
            Assert.DoesNotContain(tests, t => t.LeftEarTestResult == (int)AudiologyTest.AudiologyTestResult.Incomplete || t.RightEarTestResult == (int)AudiologyTest.AudiologyTestResult.Incomplete);
        }

        /// <summary>
        /// The context of the screen's thread, as the program's: what is posted to it runs on this thread in
        /// <see cref="RunUntil"/> (Mono's WinForms context posts to the thread that made the first one, which may be an earlier test's).
        /// </summary>
        private sealed class ScreenThreadContext : SynchronizationContext
        {
            /// <summary>
            /// A concurrent queue, because Post can be called from thread-pool threads where
            /// awaited tasks finish while the test thread dequeues.
            /// </summary>
            private readonly System.Collections.Concurrent.ConcurrentQueue<Action> _posted = new System.Collections.Concurrent.ConcurrentQueue<Action>();

            /// <summary>
            /// Post only queues the callback; nothing runs until RunUntil drains the queue on the
            /// test thread. Send is not overridden, so the base class runs it at once on the
            /// caller's thread.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => _posted.Enqueue(() => d(state));

            /// <summary>
            /// Runs the program's messages and what is posted until <paramref name="done"/> holds (at most 2 min, for a loaded machine).
            /// </summary>
            public void RunUntil(Func<bool> done)
            {
                // The deadline is checked before each round; on timeout the method returns quietly
                // and the caller's following assertions report the failure.
                var end = DateTime.Now.AddMinutes(2);
                while (!done() && DateTime.Now < end)
                {
                    // Pumps the window messages, such as those the clicked buttons and the shown
                    // assistant produce.
                    Application.DoEvents();
                    // Drains until empty, including callbacks queued by callbacks that ran in this
                    // same round.
                    while (_posted.TryDequeue(out var posted))
                    {
                        posted();
                    }

                    // A 20 ms pause between rounds keeps the loop from spinning while the
                    // instrument answers.
                    Thread.Sleep(20);
                }
            }
        }

        [Fact]
        public void TheBrowsersSelectedPatientsAreUploadedFromTheUploadScreen()
        {
            // "USB only", as Mira is set for the instrument on USB: its start registers the USB channel, active
            // (an earlier test's download wizard may have left it inactive).
            SystemConfigurationManager.Instance.SupportUsbOnly = SupportUsb.Yes;
            // True activates the channel that the search on the upload screen goes through.
            CommunicationChannelProvider.Instance.Activate<UniversalSerialBusChannel>(true);
            var context = DownloadIntoNewDatabase(Connected()).Context;
            // A patient that is not in the download, saved so the browser lists it and the upload
            // can send it.
            new Repository<IApplicationModelContext, Patient>(context).Add(HearingCoachTests.Patient("HOSP-1003", "Beispiel", "Erika", new DateTime(2024, 3, 1)));
            context.Save();
            LoginManager.Instance.InitializeLoginVerifier(new UserLoginVerifier());
            PermissionManager.Instance.ConcretePermissionManager = new UserPermissionManager();
            // Logs in as Admin with an empty password; the browser and the upload ask for the
            // permissions of the user logged in.
            LoginManager.Instance.Login("Admin", string.Empty);

            var viewModel = new PatientViewModel(new NavigationService(), new DialogService(), PrintService.Instance,
                new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create),
                new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create),
                DockLayoutProviderService.Create(), CommandManager.Instance);
            var browser = new KidsTestBrowser(viewModel, new DockLayoutService());
            // The user interface of the program, as its start sets it up.
            SystemConfigurationManager.Instance.UserInterfaceManager = UserInterfaceManager.Instance;
            var window = UserInterfaceManager.Instance.MainWindow;
            // Mono maps a window only on the thread that made its handle: a new main window on this test's thread.
            window.Dispose();
            window = UserInterfaceManager.Instance.MainWindow;
            // The screen's thread runs what its awaited search continues with, as the program's does.
            var synchronizationContext = SynchronizationContext.Current;
            var screenThread = new ScreenThreadContext();
            try
            {
                // Places the browser in the main window, where the button searches below find it.
                UserInterfaceManager.Instance.ShowModule(browser, null);
                window.Show();
                // Sets the test's context before every lookup, then returns the one visible button
                // with exactly this text; Single throws if none or several match.
                Button Click(string text)
                {
                    // Mono puts its WinForms context in place with each new control: the screen's thread takes it back.
                    SynchronizationContext.SetSynchronizationContext(screenThread);
                    return ViewerTests.Descendants(window).OfType<Button>().Single(b => b.Text == text && b.Visible);
                }

                // The grid's MainView is cast to GridView to reach its row count, rows and
                // selection.
                var patientGrid = (GridView)ViewerTests.Descendants(browser).OfType<GridControl>().Single(g => g.Name == "patientGrid").MainView;
                // With HOSP-1001, HOSP-1002 and HOSP-1003 in the grid, two rows end up selected:
                // Jane Doe and Erika Beispiel, whose two "appended" log lines are counted below.
                foreach (var row in Enumerable.Range(0, patientGrid.RowCount).Where(r => ((Patient)patientGrid.GetRow(r)).PatientRecordNumber != "HOSP-1002"))
                {
                    patientGrid.SelectRow(row);
                }

                // Opens the upload assistant; its list boxes are collected right after, the first
                // filled by the instrument search and the second by the upload's status.
                Click("Upload patients").PerformClick();
                var lists = ViewerTests.Descendants(ViewerTests.Descendants(window).OfType<UploadAssistant>().Single()).OfType<ListBox>().ToList();
                Click("Search instruments").PerformClick();
                // The search's continuation is posted to the test's context, so the list only
                // fills while RunUntil drains it.
                screenThread.RunUntil(() => lists[0].Items.Count > 0);
                // Only visible buttons count, so this click finds the one that is visible once the
                // assistant is shown.
                Click("Upload patients").PerformClick();
                screenThread.RunUntil(() => lists[1].Items.Count > 0);

                Assert.Equal("Completed", lists[1].Items[0]);
                var appended = Log().Split('\n').Where(l => l.Contains("appended")).ToList();
                Assert.Equal(2, appended.Count);
                Assert.Contains(appended, l => l.Contains("patient Jane Doe"));
                Assert.Contains(appended, l => l.Contains("patient Erika Beispiel"));

                // Back has to return to the browser, which is then again among the window's
                // controls.
                Click("Back").PerformClick();
                Assert.Contains(browser, ViewerTests.Descendants(window));
            }
            finally
            {
                // Undoes what the test set up, so the next test finds no command, module, main
                // window or interface manager of this one.
                CommandManager.Instance.Reset();
                UserInterfaceManager.Instance.ShowModule(new UserInterfaceModule(), null);
                UserInterfaceManager.Instance.MainWindow.Dispose();
                SystemConfigurationManager.Instance.UserInterfaceManager = null;
                // Last, so the context swaps made by Click do not outlast the test.
                SynchronizationContext.SetSynchronizationContext(synchronizationContext);
            }
        }

        [Fact]
        public void TheConfigurationOfTheDatabaseIsSynchronizedWithTheInstrument()
        {
            var instrument = Connected();
            var manager = DownloadIntoNewDatabase(instrument);

            // The configuration asks for the permissions of the user logged in, as in the program.
            LoginManager.Instance.InitializeLoginVerifier(new UserLoginVerifier());
            PermissionManager.Instance.ConcretePermissionManager = new UserPermissionManager();
            LoginManager.Instance.Login("Admin", string.Empty);
            // True is passed for the second parameter; the simulator logs the commit of the
            // configuration it receives.
            manager.ConfigureInstrument(instrument, true);

            Assert.Contains("configuration committed", Log());
        }

        [Fact]
        public void AnImportedModuleLicenceTheInstrumentRefusesStaysRefused()
        {
            var instrument = Connected();
            TestPluginTests.StartMainProgramOnNewDatabase();
            // The licence file names this instrument by type signature and serial number and needs
            // build 7000, which the reported build of 7500 meets.
            new XElement("PathLicenseFile",
                new XElement("InstrumentSignature", instrument.InstrumentTypeSignature), new XElement("SerialNumber", instrument.SerialNumber), new XElement("UnixDate", "1700000000"),
                new XElement("RequiredFirmwareBuild", "7000"), new XElement("Licenses", new XElement("License", new XElement("Module", "SPCH"), new XElement("Key", "0123-4567")))).Save(Path.Combine(_folder, "module.palc"));
            // The importer reads the licence files from the test's folder, where the file was just
            // saved.
            var importer = new LicenseDataImporter { Context = new UnitOfWork(), LicenseFileSource = _folder };
            importer.ImportLicenseFiles();
            // Saved, so the manager below, on a new unit of work, reads the licence from the
            // database.
            importer.Context.Save();

            LoginManager.Instance.InitializeLoginVerifier(new UserLoginVerifier());
            PermissionManager.Instance.ConcretePermissionManager = new UserPermissionManager();
            LoginManager.Instance.Login("Admin", string.Empty);
            var manager = new Type1077Manager { Context = new UnitOfWork() };
            manager.ConfigureInstrument(instrument, true);

            // The simulator refuses the module licence, and the manager's event log must hold the
            // licence update failure text.
            Assert.Contains(Log().Split('\n'), l => l.Contains("licence refused"));
            Assert.Contains(manager.EventLog.EventInformations, e => e.Text == QuareVel.Type1077.Properties.Resources.InstrumentConfiguration_LicenseUpdateFailure);
        }

        [Fact]
        public void TheLicenceOfAServiceFileIsSentToTheInstrument()
        {
            var instrument = Connected();
            TestPluginTests.StartMainProgramOnNewDatabase();
            using (var zip = new ZipFile { Password = "<zip-password>" })
            {
                // The archive entry is named after the serial number and holds one module licence
                // for this instrument.
                zip.AddEntry("770001.palc", "<PathLicenseFile><SerialNumber>770001</SerialNumber><UnixDate>1765700000</UnixDate><RequiredFirmwareBuild>7000</RequiredFirmwareBuild>"
                    + "<Licenses><License><Module>GSEN</Module><Key>ABCD-1234</Key></License></Licenses></PathLicenseFile>");
                zip.Save(Path.Combine(_folder, "Service770001.Mira"));
            }

            var importer = new QuareVel.InstrumentManagement.LicenseManagement.LicenseDataImporter { Context = new UnitOfWork() };
            // Reads the password-protected archive and imports its licence file into the unit of
            // work, saved right after.
            importer.ImportZippedLicenseFilesArchive(Path.Combine(_folder, "Service770001.Mira"), EventLogHelper.Create(), CancellationToken.None);
            importer.Context.Save();

            LoginManager.Instance.InitializeLoginVerifier(new UserLoginVerifier());
            PermissionManager.Instance.ConcretePermissionManager = new UserPermissionManager();
            LoginManager.Instance.Login("Admin", string.Empty);
            var manager = new Type1077Manager { Context = new UnitOfWork() };
            manager.ConfigureInstrument(instrument, true);
            // The job ends with the instrument's reboot, after it reports its completion.
            SpinWait.SpinUntil(() => Log().Contains("Restarting"), 10000);

            // The log is read again after the wait, so the refusal line must be in it by then.
            Assert.Contains(Log().Split('\n'), l => l.Contains("licence refused"));
            Assert.Contains(manager.EventLog.EventInformations, e => e.Text == QuareVel.Type1077.Properties.Resources.InstrumentConfiguration_LicenseUpdateFailure);
        }

        [Fact]
        public void SpeechFilesOfAnArchiveAreImportedIntoTheDatabase()
        {
            TestPluginTests.StartMainProgramOnNewDatabase();
            Directory.CreateDirectory(_folder);
            using (var zip = new ZipFile { Password = "<speech-archive-password>" })
            {
                // Three bytes are enough content; only the number of speech files in the database
                // is checked.
                zip.AddEntry("SPDE0012.dat", new byte[] { 1, 2, 3 });
                zip.Save(Path.Combine(_folder, "German.speech"));
            }

            var importer = new SpeechFileDataImporter { Context = new UnitOfWork() };
            // Imports every archive found in the folder into the database through the unit of
            // work.
            importer.Import(_folder);

            Assert.Equal(1, importer.GetSpeechFilesInDatabase());
        }

        [Fact]
        public void TheSupportFileHoldsTheInstrumentAndTheEventLog()
        {
            var instrument = Connected();
            // With this DeviceReady setting the download below ends in its canceled event rather
            // than downloading.
            Set("DeviceReady", "8046");
            SystemConfigurationManager.Instance.SupportUsbOnly = SupportUsb.Yes;
            var model = new InstrumentDataExchangeViewModel(new DialogService(), new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<IType1077Context>(Type1077Context.Create));
            using (var downloadCanceled = new ManualResetEventSlim())
            {
                model.DataDownloadCanceled += (sender, e) => downloadCanceled.Set();
                model.DownloadInstrumentDataCommand.Execute(instrument);
                // Wait returns false after 10000 ms without the event, which fails the test.
                Assert.True(downloadCanceled.Wait(10000));
            }

            var file = Path.Combine(_folder, "support.dump");
            // The command takes the serial number and the target path as one tuple.
            model.ProvideSupportFileCommand.Execute(Tuple.Create(instrument.SerialNumber, file));
            using (var zip = ZipFile.Read(file))
            using (var text = new MemoryStream())
            {
                // The text entry is opened with the instrument's serial number as the password and
                // extracted into memory.
                zip["TextFile_0"].ExtractWithPassword(text, instrument.SerialNumber);
                Assert.Contains("Serial / Hardware: 770001", System.Text.Encoding.UTF8.GetString(text.ToArray()));
                Assert.NotNull(zip["EventLog_0"]);
            }
        }

        [Fact]
        public void AnImportedFirmwareImageIsSentToAnInstrumentOfAnOlderBuild()
        {
            var instrument = Connected();
            TestPluginTests.StartMainProgramOnNewDatabase();
            // The image bytes are Base64 text, and the checksum is taken over that text.
            var image = Convert.ToBase64String(new byte[] { 1, 2, 3, 4 });
            var firmware = new XElement("Firmware",
                new XElement("InstrumentType", instrument.InstrumentTypeSignature), new XElement("Date", "2024-03-01"), new XElement("CheckSum", MD5Engine.GetMD5Hash(image)),
                new XElement("Version", "7.6"), new XElement("LanguagePack", new XAttribute("ID", instrument.LanguagePackName), new XElement("Language", "en")),
                new XElement("BuildNumber", instrument.FirmwareBuildNumber + 1), new XElement("UrgentBelow", string.Empty), new XElement("Image", image));
            using (var zip = new ZipFile { Password = "<firmware-archive-password>" })
            {
                zip.AddEntry("Image.xml", firmware.ToString());
                zip.Save(Path.Combine(_folder, "Update.firmware.ZIP"));
            }

            FirmwareManager.Instance.ImportFromFolder = _folder;
            // The import is checked by its state, which must be Completed when StartImport
            // returns.
            FirmwareManager.Instance.StartImport();
            Assert.Equal(ProcessState.Completed, FirmwareManager.Instance.State);

            // The simulator logs the image it receives.
            new Type1077Manager { Context = new UnitOfWork() }.UpdateFirmware(instrument);
            Assert.Contains("firmware image of", Log());
        }

        [Fact]
        public void ABusyInstrumentIsNotDownloaded()
        {
            var instrument = Connected();
            // The same DeviceReady setting as in the support file test; here the manager's event
            // log gets the busy text.
            Set("DeviceReady", "8046");
            var manager = new Type1077Manager();
            manager.DownloadInstrumentData(instrument);

            Assert.Contains(manager.EventLog.EventInformations, e => e.Text == QuareVel.Type1077.Properties.Resources.InstrumentPatientDataUpload_Device_Busy);
            // No flash read was sent, so the download stopped before reading data.
            Assert.DoesNotContain("GETFLASH", Log());
        }

        [Fact]
        public void ALicenceCheckedInstrumentWithoutCommunicationLicenceIsNotDownloaded()
        {
            // The instrument type is set after this search, so the next search finds the
            // instrument as the other type.
            Connected();
            Set("InstrumentType", "7502");
            var instrument = (Type1077Instrument)new InstrumentSearchModel().SearchConnectedInstrumentsAsync(new[] { InstrumentTypes.Sentiero }, EventLogHelper.Create(), CancellationToken.None).Result.Single();

            // The download's failure surfaces as an AggregateException from Wait, and no flash
            // read reaches the log.
            Assert.Throws<AggregateException>(() => new DataDownloadService().DownloadDataAsync(instrument, EventLogHelper.Create(), CancellationToken.None).Wait());
            Assert.DoesNotContain("GETFLASH", Log());
        }

        [Fact]
        public void ABlockAnsweredWithNakIsSentAgainAndRepeatedNaksAbort()
        {
            var instrument = Connected();
            // One block is refused, so the log shows the DEVREADY command arriving twice: once
            // refused, once accepted.
            Set("NakBlocks", "1");
            var command = InstrumentCommands.DeviceReady;
            Type1077CommandExecutionHelper.ExecuteCommand(instrument, command, CancellationToken.None, EventLogHelper.Create());
            Assert.Equal(2, Log().Split('\n').Count(l => l.Contains("<- DEVREADY")));

            // Appended after the earlier line, now with 9 refused blocks; the command gives up
            // with OperationCanceledException.
            Set("NakBlocks", "9");
            Assert.Throws<OperationCanceledException>(() => Type1077CommandExecutionHelper.ExecuteCommand(instrument, InstrumentCommands.DeviceReady, CancellationToken.None, EventLogHelper.Create()));
        }

        [Fact]
        public void APrintRequestOfTheInstrumentBecomesAPrintJob()
        {
            var port = Connected().CommunicationPort;
            var service = new ClientCommandBrokerService();
            using (var jobAvailable = new ManualResetEventSlim())
            {
                // Written on the broker's thread and read after Wait, which orders the write
                // before the read.
                Guid? signature = null;
                service.JobQueueEntityAvailable += (sender, e) => { signature = e.CommandSignature; jobAvailable.Set(); };
                service.Add(port);
                // An empty file of this name makes the simulated instrument send a print request
                // over the port.
                File.WriteAllText(Path.Combine(_folder, "instrument-1.print"), string.Empty);

                Assert.True(jobAvailable.Wait(10000));
                // Removed before the signature check, which must name the patient report print
                // command.
                service.Remove(port);
                Assert.Equal(Signatures.PrintPatientReportCommandSignature, signature);
            }
        }

        [Fact]
        public void ThePortsListenersGetItsDataAgainWhenItOpensAgain()
        {
            var port = Connected().CommunicationPort;
            var service = new ClientCommandBrokerService();
            var listener = new RawDataListenerService(port);
            var jobs = 0;
            var data = 0;
            // Interlocked, because both events are raised on other threads while the test thread
            // polls the counts.
            service.JobQueueEntityAvailable += (sender, e) => Interlocked.Increment(ref jobs);
            listener.DataAvailableEventHandler += (sender, e) => Interlocked.Increment(ref data);
            service.Add(port);
            // The broker opens the port on its own thread; the log ends with " Connected" once
            // that is done.
            Assert.True(SpinWait.SpinUntil(() => Log().TrimEnd().EndsWith(" Connected"), 10000));

            // The broker's thread finishes opening the port and starts listening first.
            Thread.Sleep(1000);

            // Another job on the port ends and closes it, a later one opens it again.
            port.CreateCommunicationScope(CancellationToken.None).Dispose();
            // A new scope opens the port again and listens, while the broker and the listener are
            // still attached to it.
            var job = port.CreateCommunicationScope(CancellationToken.None);
            job.Open();
            job.StartListening();
            File.WriteAllText(Path.Combine(_folder, "instrument-1.print"), string.Empty);

            // Exactly one print job and some raw data must arrive after the port was closed and
            // opened again.
            Assert.True(SpinWait.SpinUntil(() => jobs == 1 && data > 0, 10000));
            service.Remove(port);
            listener.StopListening();
            job.Dispose();
        }

        [Fact]
        public void AnInstrumentThatDoesNotAnswerTimesOut()
        {
            var instrument = Connected();
            // The silent instrument never answers, so each wait below runs out.
            Set("Silent", "1");
            var command = InstrumentCommands.GetDateTime;
            // Short acknowledge and execution limits of 300 and one retransmission end the command
            // quickly with InstrumentCommunicationException.
            command.FirstAcknowledgeTimeout = 300;
            command.ExecutionTimeout = 300;
            command.MaximumNumberOfPackageRetransmissions = 1;

            Assert.Throws<InstrumentCommunicationException>(() => Type1077CommandExecutionHelper.ExecuteCommand(instrument, command, CancellationToken.None, EventLogHelper.Create()));
        }

        [Fact]
        public void ACommandWaitingForTheInstrumentFailsWhenItsPortIsClosed()
        {
            var instrument = Connected();
            Set("Silent", "1");
            var command = InstrumentCommands.GetDateTime;
            // A limit of 60000 would keep the command waiting far longer than the 10 s wait below,
            // so only the closed port can end it in time.
            command.FirstAcknowledgeTimeout = 60000;
            var execution = System.Threading.Tasks.Task.Run(() => Type1077CommandExecutionHelper.ExecuteCommand(instrument, command, CancellationToken.None, EventLogHelper.Create()));
            // The simulator logs that the command went unanswered, so the command is waiting by
            // then.
            Assert.True(SpinWait.SpinUntil(() => Log().Contains("not answered"), 10000));

            // Another job on the port ends and closes it: no answer can come any more.
            instrument.CommunicationPort.CreateCommunicationScope(CancellationToken.None).Dispose();
            // The task's failure is wrapped in an AggregateException whose inner exception is the
            // communication exception.
            Assert.IsType<InstrumentCommunicationException>(Assert.Throws<AggregateException>(() => execution.Wait(10000)).InnerException);
        }

        [Fact]
        public void ACommandToAnUnpluggedInstrumentFailsAtOnce()
        {
            var instrument = Connected();
            // Set after Connected, so the instrument object exists but the simulator no longer
            // reports it, as if unplugged.
            Environment.SetEnvironmentVariable("FTD2XX_SIMULATED_INSTRUMENTS", "0");
            var command = InstrumentCommands.GetDateTime;

            Assert.Throws<InstrumentCommunicationException>(() => Type1077CommandExecutionHelper.ExecuteCommand(instrument, command, CancellationToken.None, EventLogHelper.Create()));
            // The command's own state must also be Failed after the exception.
            Assert.Equal(QuareVel.DeviceCommunication.Command.CommandState.Failed, command.ExecutionState);
        }

        [Fact]
        public void AProbesCalibrationDateIsReadBackAsAssignedAndKeepsTheFrequencies()
        {
            Assert.False(new AlphaTransducerInformation().Headphones);
            Assert.Null(new AlphaTransducerInformation().CalibrationDateString);
            // A raw block of 128 bytes on its own still gives no calibration date string.
            var probe = new AlphaTransducerInformation { ProbeRawData = new byte[128] };
            Assert.Null(probe.CalibrationDateString);
            probe.AddditionalFrequency1 = 1500;
            // Both values are set before reading back, so the date write must leave the frequency
            // in place.
            probe.CalibrationDate = new DateTime(2024, 3, 5);

            Assert.Equal(new DateTime(2024, 3, 5), probe.CalibrationDate);
            Assert.Equal((ushort)1500, probe.AddditionalFrequency1);
        }

        [Fact]
        public void TheLastOfTwoOpenScopesReleasesTheInstrument()
        {
            var port = Connected().CommunicationPort;
            var first = port.CreateCommunicationScope(CancellationToken.None);
            var second = port.CreateCommunicationScope(CancellationToken.None);
            // Both scopes are open at once on the same port.
            first.Open();
            second.Open();
            first.Dispose();
            second.Dispose();

            // Only the log's final line is checked: after the second Dispose the instrument is
            // disconnected.
            Assert.EndsWith("Disconnected", Log().TrimEnd());
        }
    }
}
