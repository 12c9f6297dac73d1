/*
 * Tests GDT data exchange end to end on a fresh database: configuring it through the view model
 * and through the editor window, running the export wizard, reading request files into patients
 * from a file and through a helper module, rejecting malformed or incomplete requests, and writing
 * a result file whose export is recorded. Most tests call StartOnNewDatabase and then Configure,
 * which sets sender QUAREVEL, receiver PRAXIS01 and one folder for requests and results. GdtFile
 * builds request bytes in code page 437, the encoding Configure selects. StartOnNewDatabase and
 * Configure are internal and reachable from other test classes, and the singleton managers they
 * touch keep their state between tests.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using QuareVel.Automaton.Command;
using QuareVel.DataExchange;
using QuareVel.DataExchange.GDT;
using QuareVel.DataExchange.GDT.PersistenceLayer;
using QuareVel.DataExchange.GDT.WindowsForms;
using QuareVel.DataExchange.GDT.WindowsForms.Configuration;
using QuareVel.DataExchange.GDT.WindowsForms.Export;
using QuareVel.DataExchange.Tokens;
using QuareVel.DataPersistence;
using QuareVel.Encryption;
using QuareVel.Events;
using QuareVel.PatientManagement;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.Component;
using QuareVel.SystemConfiguration.PersistenceLayer;
using QuareVel.Tap;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using Xunit;

namespace QuareVel.Tests.DataExchange
{
    /// <summary>
    /// GDT (part 009): configuring, reading request files, writing result files.
    /// </summary>
    public class GdtTests
    {
        /// <summary>
        /// The user interface texts are set to English, which the tests rely on when they look for
        /// the buttons "Save", "Next &gt;" and "Finish" and the page title "Export failed".
        /// </summary>
        static GdtTests()
        {
            SystemConfigurationManager.Instance.SetLanguageSupport("en", "en");
        }

        /// <summary>
        /// A new database in a new folder (as an installation makes it), maintained, with the GDT
        /// component loaded; returns the folder.
        /// </summary>
        internal static string StartOnNewDatabase()
        {
            // The new database is brought up to date; the update events go into a fresh event log
            // that is not read afterwards.
            Database.DatabaseTests.StartOnNewDatabase().ApplyDatabaseUpdates(null, null, EventLogHelper.Create());
            // A successful save asks for no confirmation, so saving in the editor does not wait
            // for a user.
            SystemConfigurationManager.Instance.InformUserAfterSuccessfulStorageOperation = StorageConfirmation.No;
            // ComponentManager keeps its plugins between tests, so the GDT component is added only
            // when no earlier call has added one.
            if (!ComponentManager.Instance.Plugins.OfType<GdtDataExchangeComponent>().Any())
            {
                ComponentManager.Instance.Add(new GdtDataExchangeComponent());
            }

            // The folder of the new database is the program's data directory.
            return SystemConfigurationManager.Instance.ApplicationDataDirectory;
        }

        /// <summary>
        /// Configures GDT as the configuration editor does: loads, edits and saves the settings.
        /// </summary>
        internal static void Configure(string folder)
        {
            // Uses the same view model and services as the editor, with a unit of work over a new
            // system configuration context.
            var viewModel = new GdtConfigurationViewModel(new NavigationService(), new DialogService(),
                new UnitOfWorkFactory<ISystemConfigurationContext>(SystemConfigurationContext.Create), CommandManager.Instance);
            // The stored configuration is loaded first, so the edits below apply to it and
            // SaveCommand writes them back.
            viewModel.LoadGdtConfigurationCommand.Execute(null);
            viewModel.GdtConfiguration.SenderId = "QUAREVEL";
            viewModel.GdtConfiguration.ReceiverId = "PRAXIS01";
            viewModel.GdtConfiguration.Folder = folder;
            viewModel.GdtConfiguration.SpoolFolder = folder;
            // Code page 437 matches the encoding GdtFile uses for requests. With these ids the
            // result file is named PRAXIS01QUAREVEL.GDT, receiver first.
            viewModel.GdtConfiguration.EEncoding = GdtEncoding.Cp437;
            viewModel.GdtConfiguration.GdtMapping = "2";
            viewModel.SaveCommand.Execute(null);
        }

        [Fact]
        public void ConfiguresGdtInTheEditorOfThePlugin()
        {
            string folder = StartOnNewDatabase();
            // The plugin's configuration command is a NavigationCommand and needs a navigation
            // service before it runs.
            var command = (NavigationCommand)new GdtDataExchangePlugin().ShowConfigurationCommand;
            command.NavigationService = new NavigationService();
            // Mono maps a window only on the thread that made its handle: a new main window on this test's thread.
            UserInterfaceManager.Instance.MainWindow.Dispose();
            command.Execute(null);
            // The editor is searched among all controls of the main window; Single fails if the
            // command opened none or several.
            var editor = Viewers.ViewerTests.Descendants(UserInterfaceManager.Instance.MainWindow).OfType<GdtConfigurationEditor>().Single();
            try
            {
                // Finds a control of the editor by its Name; First throws if none matches.
                Control Field(string name) => Viewers.ViewerTests.Descendants(editor).First(c => c.Name == name);
                UserInterfaceManager.Instance.MainWindow.Show();
                Field("senderId").Focus();
                Field("senderId").Text = "QUAREVEL";
                Field("receiverId").Text = "PRAXIS01";
                Field("folderName").Text = folder;
                Field("spoolFolderName").Text = folder;
                ((DevExpressLookupEdit)Field("characterSet")).Value = GdtEncoding.Iso88591;
                // The Save button is looked up by its English text anywhere in the main window and
                // clicked.
                Viewers.ViewerTests.Descendants(UserInterfaceManager.Instance.MainWindow).OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            }
            finally
            {
                // Resets the command manager, shows an empty module and disposes the window
                // whether or not the edit succeeded, so later tests start without this editor.
                CommandManager.Instance.Reset();
                UserInterfaceManager.Instance.ShowModule(new UserInterfaceModule(), null);
                UserInterfaceManager.Instance.MainWindow.Dispose();
            }

            // A new GdtConfigurationManager reads the stored configuration back, which proves the
            // save.
            var configuration = new GdtConfigurationManager().Configuration;
            Assert.Equal(new[] { "QUAREVEL", "PRAXIS01", folder, folder }, new[] { configuration.SenderId, configuration.ReceiverId, configuration.Folder, configuration.SpoolFolder });
            Assert.Equal(GdtEncoding.Iso88591, configuration.EEncoding);

            // A setting edited through the model is saved too.
            var model = new GdtConfigurationManager();
            model.Configuration.ReceiverId = "PRAXIS02";
            // Save writes the model's configuration; a third manager reads the new receiver id
            // back.
            model.Save();
            Assert.Equal("PRAXIS02", new GdtConfigurationManager().Configuration.ReceiverId);
        }

        /// <summary>
        /// A data exchange source without a current patient's tests.
        /// </summary>
        private class NoTests : IProvideDataExchangeSource
        {
            /// <summary>
            /// Returns an empty dictionary, so the export has no tests to offer.
            /// </summary>
            public Dictionary<string, List<Guid>> GetDataExchangeSource(DataExchangeSourceSelector dataExchangeSourceSelector) => new Dictionary<string, List<Guid>>();
        }

        [Fact]
        public void TheExportWizardOfThePluginEndsWithFinish()
        {
            Configure(StartOnNewDatabase());
            // The export selectors come from Mira's patient management.
            ComponentManager.Instance.Add(new QuareVel.PatientManagement.Mira.WindowsForms.PatientManagementComponent());
            // The source is handed to the export as the parameter DataExchangeSource.
            var parameters = new CommandParameterSet();
            parameters.Add("DataExchangeSource", new NoTests());
            // A new NavigationCommand wraps the plugin's export command with these parameters and
            // its own navigation service.
            var command = new NavigationCommand((NavigationCommand)new GdtDataExchangePlugin().ExportCommand, parameters) { NavigationService = new NavigationService() };
            string title = null;
            var watch = System.Diagnostics.Stopwatch.StartNew();
            // This Forms timer ticks on the test thread, and only while command.Execute keeps a
            // message loop running.
            using (var timer = new Timer { Interval = 200 })
            {
                // Next on the first page, Finish on the completion page; a wizard still open after a minute is closed.
                timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Visible && Viewers.ViewerTests.Descendants(f).OfType<GdtExportWizard>().Any()).ToList().ForEach(f =>
                {
                    // Records the title of the wizard page shown at each tick, so once the wizard
                    // closes it holds the last page reached.
                    title = Viewers.ViewerTests.Descendants(f).OfType<DevExpress.XtraWizard.WizardControl>().Single().SelectedPage.Text;
                    if (watch.Elapsed.TotalSeconds > 60) f.Close();
                    else Viewers.ViewerTests.Descendants(f).OfType<Button>().FirstOrDefault(b => b.Visible && b.Enabled && (b.Text == "Next >" || b.Text == "Finish"))?.PerformClick();
                });
                timer.Start();
                command.Execute(null);
            }

            // With no tests to export, the wizard ends on its failure page.
            Assert.Equal("Export failed", title);
            // A run over 60 seconds means the timer closed the wizard, not Finish.
            Assert.True(watch.Elapsed.TotalSeconds < 60, "Finish left the wizard open");
        }

        /// <summary>
        /// GDT lines "LLLFFFFdata": LLL counts the whole line with CR LF.
        /// </summary>
        private static byte[] GdtFile(params string[] fields)
        {
            // Each field becomes one line whose three-digit length is the field's length plus 5,
            // for the length digits and CR LF: "80006302" has 8 characters, so its line is
            // "01380006302" plus CR LF, 13 bytes.
            return Encoding.GetEncoding(437).GetBytes(string.Concat(fields.Select(f => string.Format("{0:000}{1}\r\n", f.Length + 5, f))));
        }

        [Fact]
        public void ReadsARequestFileIntoTheRequestedPatients()
        {
            string folder = StartOnNewDatabase();
            Configure(folder);
            string requestFile = Path.Combine(folder, "QUAREVELPRAXIS01.GDT");
            // Field 3000 carries the patient number, 3101 and 3102 the names, 3103 the birth date
            // as ddMMyyyy and 3110 the gender; the trailing field 9999 must not break the read.
            File.WriteAllBytes(requestFile, GdtFile("80006302", "921802.10", "3000P-4711", "3101Müller", "3102Anna", "310324121980", "31102", "9999ignored"));

            List<DataExchangeTokenSet> tokenSets;
            // The practice system still holds the request file open.
            using (File.Open(requestFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // ToList reads all records while the file is still held open.
                tokenSets = GdtDataExchangeManager.Import(requestFile).ToList();
            }

            var patient = GdtDataExchangeHelper.CreateInstrumentPatients(tokenSets).Single();
            // Without an id of its own, the patient's id is the Guid built from the 16-byte MD5
            // hash of the patient number, so the same number always gives the same id.
            Assert.Equal(new Guid(MD5Engine.GetMd5HashBinary("P-4711")), patient.Id);
            Assert.Equal("P-4711", patient.PatientRecordNumber);
            Assert.Equal(new[] { "Müller", "Anna" }, new[] { patient.ContactOfPatient.Surname, patient.ContactOfPatient.Forename1 });
            Assert.Equal(new DateTime(1980, 12, 24), patient.ContactOfPatient.DateOfBirth);
            // The gender code 2 of field 3110 is expected as gender 4.
            Assert.Equal((short)4, patient.ContactOfPatient.Gender);
            // GetPatientIds yields the same id straight from the token sets.
            Assert.Equal(new[] { patient.Id }, GdtDataExchangeManager.GetPatientIds(tokenSets));

            // A request that names the patient by its own id (field 0666).
            var id = Guid.NewGuid();
            // Field 0666 carries a Guid in text form, and this id wins over the one derived from
            // the patient number.
            File.WriteAllBytes(requestFile, GdtFile("80006302", "921802.10", "0666" + id, "3000P-4711", "3101Müller", "3102Anna", "310324121980"));
            Assert.Equal(id, GdtDataExchangeHelper.CreateInstrumentPatients(GdtDataExchangeManager.Import(requestFile).ToList()).Single().Id);
        }

        [Fact]
        public void ReadsTheRequestOverTheNoahPipe()
        {
            string folder = StartOnNewDatabase();
            string requestFile = Path.Combine(folder, "NoahPatient.gdt");
            File.WriteAllBytes(requestFile, GdtFile("80006302", "921802.10", "3000P-0815", "3101Weiss", "3102Ben", "310302011975", "31101"));
            // Starts a helper module with the request file as "gdt=" argument; the finally block
            // kills it.
            var module = XmlExportTests.StartNoahModule("gdt=" + requestFile);
            try
            {
                // With only the switch noah in the arguments, the view model is expected to take
                // the request from the running module.
                SystemConfigurationManager.Instance.CommandLineArguments = new Dictionary<string, string> { { "noah", string.Empty } };
                var viewModel = new GdtDataExchangeViewModel();

                viewModel.LoadCommandLineParametersCommand.Execute(null);

                var patient = viewModel.RequestedTestPatients.Single();
                Assert.Equal("P-0815", patient.PatientRecordNumber);
                Assert.Equal(new[] { "Weiss", "Ben" }, new[] { patient.ContactOfPatient.Surname, patient.ContactOfPatient.Forename1 });
            }
            finally
            {
                module.Kill();
                // Clearing the arguments keeps the switch from reaching later tests.
                SystemConfigurationManager.Instance.CommandLineArguments = null;
            }
        }

        [Fact]
        public void RejectsARequestWhoseMandatoryLineHasABadLength()
        {
            var file = new MemoryStream();
            // Writes the first 61 bytes of a valid request, then a line whose declared length 099
            // does not match its 16 bytes.
            file.Write(GdtFile("80006302", "921802.10", "3000P-4711", "3102Anna", "310324121980"), 0, 61);
            file.Write(Encoding.ASCII.GetBytes("0993101Mueller\r\n"), 0, 16);
            file.Position = 0;

            var error = Assert.Throws<InvalidDataException>(() => GdtParser.Instance.Parse(file));
            // The error names the field 3101 of the bad line.
            Assert.Contains("3101", error.Message);
        }

        [Fact]
        public void WritesTheResultFileOfATestAndRecordsTheExport()
        {
            string folder = StartOnNewDatabase();
            Configure(folder);
            var test = new AudiologyTestInformation { TestDetailId = Guid.NewGuid(), TestName = "PTA", TestDate = new DateTime(2024, 3, 5, 14, 7, 9) };
            var patient = new Patient
                              {
                                  Id = Guid.NewGuid(),
                                  PatientRecordNumber = "P-4711",
                                  PatientContactAssociations = new ObservableCollection<PatientContactAssociation>
                                      {
                                          new PatientContactAssociation { ERelationToPatient = ContactRelationType.Patient, Contact = new Contact { Surname = "Müller", Forename1 = "Anna", DateOfBirth = new DateTime(1980, 12, 24) } }
                                      }
                              };
            // The test's exchange entity gets the patient's entity added under the name "Patient",
            // which supplies the patient fields of the result.
            var entity = test.GetDataExchangeEntity();
            entity.Add(patient.GetDataExchangeEntity("Patient"));

            // The callback stands in for the user's selection and exports just this entity with
            // the mapping the manager passes in.
            var manager = new GdtDataExchangeManager { CallBack = (exporter, selector, report, map) => exporter.Export(new[] { entity }, map) };
            manager.StartDataExchange(null, EventLogHelper.Create());

            // The result file is named receiver id, then sender id.
            byte[] written = File.ReadAllBytes(Path.Combine(folder, "PRAXIS01QUAREVEL.GDT"));
            string text = Encoding.GetEncoding(437).GetString(written);
            // The file opens with record type 6310 in field 8000, then field 8100 with the whole
            // file length in five digits, then field 9218 as in the requests; a 100-byte file
            // would give the line "014810000100".
            Assert.StartsWith("01380006310\r\n014810000" + written.Length.ToString("000") + "\r\n014921802.10\r\n", text);
            // The parser must use code page 437 to read the non-ASCII letters back.
            GdtParser.Instance.Encoding = Encoding.GetEncoding(437);
            var record = GdtParser.Instance.Parse(new MemoryStream(written)).Single();
            Assert.Equal("6310", record.RecordDescription.Identifier);
            // The tokens must come in exactly this order.
            Assert.Equal(new[] { "8000", "8100", "9218", "3000", "3101", "3102", "3103", "6200", "6201", "8402", "8410" }, record.Tokens.Select(t => t.UniqueIdentifier));
            // Tokens 5 to 9 are surname, forename, birth date as ddMMyyyy, test date as ddMMyyyy
            // and test time as HHmmss.
            Assert.Equal(new object[] { "Müller", "Anna", "24121980", "05032024", "140709" }, record.Tokens.Skip(4).Take(5).Select(t => t.Data));

            // A new unit of work reads the transmission history from the database.
            var history = new DataExchangeTransmissionManager { Context = new UnitOfWork() };
            // The export is recorded under the GDT signature with this test's id.
            Assert.Equal(new[] { test.TestDetailId }, history.GetExportedEntityIdList(Signatures.DataExchangeGdt, AudiologyTestInformation.EntitySignature, DataExchangeType.Export));
        }

        [Fact]
        public void RefusesAMissingRequestFileARequestWithoutPatientNumberAndAnUnconfiguredFolder()
        {
            string folder = StartOnNewDatabase();
            Configure(folder);
            // A missing request file raises DataExchangeException.
            Assert.Throws<DataExchangeException>(() => GdtDataExchangeManager.Import(Path.Combine(folder, "missing.gdt")));
            string requestFile = Path.Combine(folder, "QUAREVELPRAXIS01.GDT");
            File.WriteAllBytes(requestFile, GdtFile("80006302", "921802.10", "3101Müller", "3102Anna", "310324121980"));
            // A request without field 3000 is refused, and the message names that field; ToList
            // reads all records.
            Assert.Contains("3000", Assert.Throws<DataExchangeException>(() => GdtDataExchangeManager.Import(requestFile).ToList()).Message);

            // An empty folder setting leaves GDT without a folder.
            Configure(string.Empty);
            // The callback fails the test if it is ever reached.
            var manager = new GdtDataExchangeManager { CallBack = (exporter, selector, report, map) => Assert.True(false, "no export without a GDT folder") };
            // StartDataExchange refuses with InvalidOperationException, so no export is attempted.
            Assert.Throws<InvalidOperationException>(() => manager.StartDataExchange(null, EventLogHelper.Create()));
        }
    }
}
