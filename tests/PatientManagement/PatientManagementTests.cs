/*
 * Drives the patient browser's view model, the WinForms patient editor and the browser controls
 * through their commands and button clicks, on a fresh database with the administrator logged in.
 * The constructor rebuilds the process-wide managers the screens rely on and loads the patient
 * list. Dispose clears that state again, so each test starts without another test's leftovers.
 * AddPatient and AddTest provide the common setup. Message boxes are answered by the timer in
 * Answering, and ShowBrowser puts a browser into the main window whenever a test needs the
 * ribbon's controls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QuareVel.Automaton;
using QuareVel.Automaton.Command;
using QuareVel.DataExchange.PersistenceLayer;
using QuareVel.DataPersistence;
using QuareVel.DatabaseManagement;
using QuareVel.Events;
using QuareVel.Login;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.Command;
using QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser;
using QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports;
using QuareVel.PatientManagement.Mira.WindowsForms.PatientEditor;
using QuareVel.Permission;
using QuareVel.PersistenceLayer;
using QuareVel.Plugin;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.Component;
using QuareVel.SystemConfiguration.PersistenceLayer;
using QuareVel.Tests.Database;
using QuareVel.Tests.Viewers;
using QuareVel.UserInterface;
using QuareVel.UserInterface.Services;
using QuareVel.UserInterface.WindowsForms.Docking.Services;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using QuareVel.UserProfileManagement;
using Xunit;

namespace QuareVel.Tests.PatientManagement
{
    /// <summary>
    /// The jobs of patient management (parts 012 and 003): the patient browser's view model and the
    /// patient editor on a new database, the administrator logged in as the start does it.
    /// </summary>
    public class PatientManagementTests : IDisposable
    {
        /// <summary>
        /// The view model that every helper and test works on. Its Context also serves AddTest and
        /// the comment tests as their unit of work.
        /// </summary>
        private readonly PatientViewModel viewModel;

        public PatientManagementTests()
        {
            // Every step below replaces process-wide state. The component manager keeps only the
            // user profile component, and the login verifier and permission manager are set before
            // AutoLogin logs the administrator in.
            DatabaseTests.StartOnNewDatabase().ApplyDatabaseUpdates(null, null, EventLogHelper.Create());
            ComponentManager.Instance.Reset();
            ComponentManager.Instance.Add(new UserProfileManagementComponent());
            LoginManager.Instance.InitializeLoginVerifier(new UserLoginVerifier());
            PermissionManager.Instance.ConcretePermissionManager = new UserPermissionManager();
            LoginManager.Instance.AutoLogin(Signatures.AdministratorUserId);
            TypeManager.Instance.RegisterType(UserInterfaceModules.MiraPatientEditorAssemblyName, UserInterfaceModules.MiraPatientEditor);
            // The command manager is reset after login, so no commands from an earlier test remain
            // when the view model is created.
            CommandManager.Instance.Reset();

            this.viewModel = CreateViewModel();
            // Loading once here lets tests read Patients straight away; tests that add or change
            // data load again afterwards.
            this.viewModel.LoadPatientsCommand.Execute(null);
        }

        /// <summary>
        /// Leaves the editor with no change pending and logs the administrator out, so that the next
        /// test's screens find none of this one and the commands left behind ask no database for permissions.
        /// </summary>
        public void Dispose()
        {
            CommandManager.Instance.Reset();
            UserInterfaceManager.Instance.ShowModule(new UserInterfaceModule(), null);
            UserInterfaceManager.Instance.MainWindow.Dispose();
            LoginManager.Instance.AutoLogin(Guid.Empty);
        }

        private static PatientViewModel CreateViewModel()
        {
            // Every call builds a new view model on new unit-of-work factories. A model made after
            // logging in again therefore reads the user's saved settings from the database, not
            // from this instance.
            return new PatientViewModel(new NavigationService(), new DialogService(), PrintService.Instance,
                new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create),
                new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create),
                DockLayoutProviderService.Create(), CommandManager.Instance);
        }

        /// <summary>
        /// Clicks <paramref name="button"/> (or <paramref name="other"/>) of the message boxes shown while <paramref name="action"/> runs;
        /// the texts of the boxes answered go into <paramref name="messages"/>.
        /// </summary>
        private static void Answering(string button, Action action, string other = null, ICollection<string> messages = null)
        {
            // The WinForms timer ticks only while messages are pumped, which the modal box opened
            // by action does. Every 100 ms it clicks each matching button on all open forms.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // ToList takes the matches first, because clicking closes forms and changes
                    // Application.OpenForms while it would still be enumerated.
                    foreach (var answer in Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.OfType<Button>()).Where(b => b.Text == button || b.Text == other).ToList())
                    {
                        // The box text is read from the private field msgbox_text by reflection.
                        // Null is added for a form without that field, and nothing is recorded
                        // when messages is null.
                        messages?.Add(answer.FindForm().GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(answer.FindForm()) as string);
                        answer.PerformClick();
                    }
                };
                // Started before action, the timer is already running when action blocks in a
                // modal box. Disposing it at the end of the using block stops further clicks.
                timer.Start();
                action();
            }
        }

        private static PatientEditor ShownEditor(Control control)
        {
            // Depth-first search: returns the control itself if it is a PatientEditor, otherwise
            // the first editor found among its children in their order, or null.
            return control as PatientEditor ?? control.Controls.Cast<Control>().Select(ShownEditor).FirstOrDefault(e => e != null);
        }

        /// <summary>
        /// Editors is keyed by the field name plus the suffix FieldConfiguration; for example,
        /// PatientSurname becomes PatientSurnameFieldConfiguration.
        /// </summary>
        private static void Type(PatientEditor editor, string field, string text)
        {
            ((Control)editor.Editors[field + "FieldConfiguration"]).Text = text;
        }

        /// <summary>
        /// Shows the patient browser of <paramref name="model"/> in a main window made on this test's thread (Mono maps a
        /// window only on the thread of its handle), so that its ribbon's buttons can be clicked.
        /// </summary>
        private static void ShowBrowser(PatientViewModel model)
        {
            UserInterfaceManager.Instance.MainWindow.Dispose();
            UserInterfaceManager.Instance.ShowModule(new KidsTestBrowser(model, new DockLayoutService()), null);
            UserInterfaceManager.Instance.MainWindow.Show();
        }

        /// <summary>
        /// The date filter on the ribbon of the patient browser shown.
        /// </summary>
        private static ComboBoxEdit DateFilter()
        {
            // Finds the single combo box that has a CreationTimeStampFilterType among its item
            // values. It is looked up anew on each call because ShowBrowser replaces the window
            // and its controls.
            return ViewerTests.Descendants(UserInterfaceManager.Instance.MainWindow).OfType<ComboBoxEdit>().Single(c => c.Items.OfType<ComboBoxEditItemWrapper>().Any(i => i.Value is CreationTimeStampFilterType));
        }

        /// <summary>
        /// Adds a patient through the editor, as the browser's add button does, and goes back.
        /// </summary>
        private Patient AddPatient(string recordNumber, string forename, string surname)
        {
            this.viewModel.NavigateToAddPatientModuleCommand.Execute(null);
            var editor = ShownEditor(UserInterfaceManager.Instance.MainWindow);
            Type(editor, "PatientRecordNumber", recordNumber);
            Type(editor, "PatientForename", forename);
            Type(editor, "PatientSurname", surname);
            editor.SaveCommand.Execute(null);
            // Going back and reloading makes Patients show the saved row. Single requires the
            // record number to be unique among the loaded patients.
            this.viewModel.GoBackCommand.Execute(null);
            this.viewModel.LoadPatientsCommand.Execute(null);
            return this.viewModel.Patients.Single(p => p.PatientRecordNumber == recordNumber);
        }

        private AudiologyTestInformation AddTest(Patient patient, string name)
        {
            // A tympanometry test on the left ear with a pass result, dated now. It is added
            // through a repository on the view model's context and saved at once.
            var test = new AudiologyTestInformation { TestDetailId = Guid.NewGuid(), TestTypeSignature = Signatures.TestTymp, PatientId = patient.Id, TestName = name, TestDate = DateTime.Now, ETestType = AudiologyTest.TestType.Tymp, ETestObject = AudiologyTest.TestObject.LeftEar, ELeftEarTestResult = AudiologyTest.AudiologyTestResult.Pass };
            new Repository<IApplicationModelContext, AudiologyTestInformation>(this.viewModel.Context, c => c.AudiologyTestInformation).Add(test);
            this.viewModel.Context.Save();
            return test;
        }

        [Fact]
        public void BrowsesFindsAndFiltersPatientsAndKeepsTheFilterPerUser()
        {
            var anna = this.AddPatient("R1", "Anna", "Muster");
            this.AddPatient("R2", "Ben", "Beispiel");
            this.AddTest(anna, "Tymp");
            // Reloading after AddTest lets the focused patient's tests include the new one.
            this.viewModel.LoadPatientsCommand.Execute(null);
            this.viewModel.ChangeFocusedPatientCommand.Execute(this.viewModel.Patients.Single(p => p.Id == anna.Id));
            Assert.Equal("Tymp", this.viewModel.PatientTests.Single().TestName);
            // The browser is hosted in its own form and started so the grid binds. The grid is
            // expected to show both record numbers in its formatted cells.
            using (var browser = new KidsTestBrowser(this.viewModel, new DockLayoutService()))
            using (var form = new Form { Controls = { browser } })
            {
                form.Show();
                browser.Start();
                var grid = ViewerTests.Descendants(browser).OfType<GridControl>().Single(g => g.Name == "patientGrid");
                Assert.Equal(new[] { "R1", "R2" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["columnPatientMedicalRecordNumber"].FormattedValue as string).OrderBy(n => n));
            }

            this.viewModel.ChangeFilterPatientCommand.Execute("Muster");
            Assert.Equal("R1", this.viewModel.Patients.Single().PatientRecordNumber);
            // A filter that matches nobody empties the list and also clears the focused patient.
            this.viewModel.ChangeFilterPatientCommand.Execute("Nobody");
            Assert.Empty(this.viewModel.Patients);
            Assert.Null(this.viewModel.FocusedPatient);

            // With the text filter cleared, the date filter Completed lists nobody. NotScreened
            // lists only R2, the patient without a test.
            this.viewModel.ChangeFilterPatientCommand.Execute(string.Empty);
            this.viewModel.ChangeDateOfBirthFilterCommand.Execute(CreationTimeStampFilterType.Completed);
            Assert.Empty(this.viewModel.Patients);
            this.viewModel.ChangeDateOfBirthFilterCommand.Execute(CreationTimeStampFilterType.NotScreened);
            Assert.Equal("R2", this.viewModel.Patients.Single().PatientRecordNumber);

            // Saving stores the filter for the logged-in user. After logging in again, a new view
            // model is expected to start with NotScreened.
            Assert.True(this.viewModel.SavePatientDoBFilterCommand.CanExecute(null));
            this.viewModel.SavePatientDoBFilterCommand.Execute(null);
            LoginManager.Instance.AutoLogin(Signatures.AdministratorUserId);
            Assert.Equal(CreationTimeStampFilterType.NotScreened, CreateViewModel().UserSpecificDataSelection);
        }

        [Fact]
        public void FiltersThroughTheRibbonsDateFilterAndShowsTheSavedFilterAfterARestart()
        {
            this.AddPatient("R1", "Anna", "Muster");
            ShowBrowser(this.viewModel);
            // Picking an item of the ribbon's combo box changes the view model's filter: Completed
            // empties the list and ThisWeek shows the patient just added.
            DateFilter().SelectedIndex = DateFilter().FindStringExact("Completed");
            Assert.Empty(this.viewModel.Patients);
            DateFilter().SelectedIndex = DateFilter().FindStringExact("ThisWeek");
            Assert.Equal("R1", this.viewModel.Patients.Single().PatientRecordNumber);
            // No button covers the drop-down arrow at the right edge: a click there opens the list.
            Assert.Null(DateFilter().GetChildAtPoint(new System.Drawing.Point(DateFilter().Width - 10, 10)));
            // The combo box's only child button is clicked. The view model made next must show
            // ThisWeek, so this click has to keep the chosen filter.
            DateFilter().Controls.OfType<Button>().Single().PerformClick();

            ShowBrowser(CreateViewModel());
            Assert.Equal("ThisWeek", DateFilter().Text);
        }

        [Fact]
        public void ReloadsThePatientsOnceForAPickInTheDateFilterAfterTripsIntoTheEditor()
        {
            this.AddPatient("R1", "Anna", "Muster");
            ShowBrowser(this.viewModel);
            // Three trips into the editor and back, focusing the single patient before each trip.
            for (var trip = 0; trip < 3; trip++)
            {
                this.viewModel.ChangeFocusedPatientCommand.Execute(this.viewModel.Patients.Single());
                this.viewModel.NavigateToEditPatientModuleCommand.Execute(null);
                this.viewModel.GoBackCommand.Execute(null);
            }

            var reloads = 0;
            // The counter is attached only after the trips. One filter pick must raise exactly one
            // change of Patients, even though the browser was re-entered three times.
            this.viewModel.PropertyChanged += (s, e) => reloads += e.PropertyName == "Patients" ? 1 : 0;
            DateFilter().SelectedIndex = DateFilter().FindStringExact("Last4Weeks");
            Assert.Equal(1, reloads);
            Assert.Equal("R1", this.viewModel.Patients.Single().PatientRecordNumber);
        }

        [Fact]
        public void StoresADateOfBirthTypedKeyByKey()
        {
            this.viewModel.NavigateToAddPatientModuleCommand.Execute(null);
            var editor = ShownEditor(UserInterfaceManager.Instance.MainWindow);
            Type(editor, "PatientRecordNumber", "R1");
            var date = (TextBox)editor.Editors["PatientDateOfBirthFieldConfiguration"];
            // The date goes in one character at a time by replacing the selection, in the current
            // culture's short date format. Every partial text, down to the first digit alone,
            // therefore passes through the field.
            foreach (var key in new DateTime(2019, 3, 15).ToShortDateString())
            {
                date.SelectedText = key.ToString();
            }

            // Saving and leaving may show message boxes; each one is answered with OK or No, and
            // only the stored birth date is checked afterwards.
            Answering("OK", () => { editor.SaveCommand.Execute(null); this.viewModel.GoBackCommand.Execute(null); }, "No");
            this.viewModel.LoadPatientsCommand.Execute(null);
            Assert.Equal(new DateTime(2019, 3, 15), this.viewModel.Patients.Single().ContactOfPatient.DateOfBirth);
        }

        [Fact]
        public void LeavesNoTraceOfChangesDiscardedOnLeavingTheEditor()
        {
            this.viewModel.ChangeFocusedPatientCommand.Execute(this.AddPatient("R1", "Anna", "Muster"));
            this.viewModel.NavigateToEditPatientModuleCommand.Execute(null);
            Type(ShownEditor(UserInterfaceManager.Instance.MainWindow), "PatientSurname", "Neumann");
            // Leaving with an unsaved change asks a question, and answering No discards the
            // change. Reopening the same patient must then show the stored surname, with Save and
            // both Revert buttons disabled.
            Answering("No", () =>
            {
                this.viewModel.GoBackCommand.Execute(null);
                this.viewModel.ChangeFocusedPatientCommand.Execute(this.viewModel.Patients.Single());
                this.viewModel.NavigateToEditPatientModuleCommand.Execute(null);
            });
            Assert.Equal("Muster", ((Control)ShownEditor(UserInterfaceManager.Instance.MainWindow).Editors["PatientSurnameFieldConfiguration"]).Text);
            Assert.Equal(0, ViewerTests.Descendants(UserInterfaceManager.Instance.MainWindow).OfType<Button>().Count(b => (b.Text == "Save" || b.Text == "Revert All" || b.Text == "Revert Last") && b.Enabled));
        }

        [Fact]
        public void DeletesAPatientFoundByTheSearchAskingOnce()
        {
            this.AddPatient("R1", "Anna", "Muster");
            this.AddPatient("R2", "Ben", "Beispiel");
            // Informing after deletion is switched on, so a second box follows the delete. It is
            // switched off again in finally.
            SystemConfigurationManager.Instance.InformUserAfterSuccessfulDeleteOperation = DeletionConfirmation.Yes;
            var messages = new List<string>();
            try
            {
                ShowBrowser(this.viewModel);
                var grid = ViewerTests.Descendants(UserInterfaceManager.Instance.MainWindow).OfType<GridControl>().Single(g => g.Name == "patientGrid");
                ((GridView)grid.MainView).FindFilterText = "Beispiel";
                var delete = ViewerTests.Descendants(UserInterfaceManager.Instance.MainWindow).OfType<Button>().Single(b => b.Text == "Delete patients");
                // Yes answers the question and OK answers the information box, and the texts of
                // all answered boxes are collected.
                Answering("Yes", delete.PerformClick, "OK", messages);
            }
            finally
            {
                SystemConfigurationManager.Instance.InformUserAfterSuccessfulDeleteOperation = DeletionConfirmation.No;
            }

            Assert.Equal("R1", this.viewModel.Patients.Single().PatientRecordNumber);
            // Among the distinct texts exactly one ends with a question mark, which shows the
            // deletion asked only once.
            Assert.Single(messages.Distinct(), m => m.EndsWith("?"));
        }

        [Fact]
        public void AddsEditsRevertsSavesAndDeletesAPatientWithItsContacts()
        {
            this.viewModel.NavigateToAddPatientModuleCommand.Execute(null);
            var editor = ShownEditor(UserInterfaceManager.Instance.MainWindow);
            Type(editor, "PatientRecordNumber", "R1");
            // The ribbon's Save and Revert All follow the typed change.
            Assert.Equal(2, ViewerTests.Descendants(UserInterfaceManager.Instance.MainWindow).OfType<Button>().Count(b => (b.Text == "Save" || b.Text == "Revert All") && b.Enabled));
            Type(editor, "PatientSurname", "Muster");
            Type(editor, "PatientDateOfBirth", new DateTime(2020, 2, 1).ToShortDateString());
            // Mother and caregiver fields are typed in the same editor. After saving, the mother's
            // city is expected in her primary contact address and the caregiver as a separate
            // contact.
            Type(editor, "MotherSurname", "Mutter");
            Type(editor, "MotherCity", "Berlin");
            Type(editor, "CaregiverSurname", "Vormund");
            editor.SaveCommand.Execute(null);
            this.viewModel.GoBackCommand.Execute(null);

            this.viewModel.LoadPatientsCommand.Execute(null);
            var patient = this.viewModel.Patients.Single();
            Assert.Equal(new DateTime(2020, 2, 1), patient.ContactOfPatient.DateOfBirth);
            Assert.Equal("Berlin", patient.ContactOfMother.PrimaryContactAddress.City);
            Assert.Equal("Vormund", patient.ContactOfCaregiver.Surname);

            this.viewModel.ChangeFocusedPatientCommand.Execute(patient);
            this.viewModel.NavigateToEditPatientModuleCommand.Execute(null);
            editor = ShownEditor(UserInterfaceManager.Instance.MainWindow);
            Type(editor, "PatientSurname", "Muster-Neu");
            // RevertLastChange undoes only the last typed change, both in the entity and in the
            // editor's control.
            this.viewModel.RevertLastChangeCommand.Execute(null);
            Assert.Equal("Muster", patient.ContactOfPatient.Surname);
            Assert.Equal("Muster", ((Control)editor.Editors["PatientSurnameFieldConfiguration"]).Text);
            Type(editor, "PatientSurname", "Neumann");
            // RevertAll on the editor undoes every pending change, so the loaded patient keeps the
            // stored surname.
            editor.RevertAllCommand.Execute(null);
            Assert.Equal("Muster", this.viewModel.Patients.Single().ContactOfPatient.Surname);

            this.viewModel.ChangeFocusedPatientCommand.Execute(this.viewModel.Patients.Single());
            this.viewModel.NavigateToEditPatientModuleCommand.Execute(null);
            Type(ShownEditor(UserInterfaceManager.Instance.MainWindow), "PatientSurname", "Neumann");
            ShownEditor(UserInterfaceManager.Instance.MainWindow).SaveCommand.Execute(null);
            this.viewModel.GoBackCommand.Execute(null);
            this.viewModel.LoadPatientsCommand.Execute(null);
            Assert.Equal("Neumann", this.viewModel.Patients.Single().ContactOfPatient.Surname);

            // All loaded patients are selected, and deleting them with Yes leaves the list empty.
            this.viewModel.ChangeSelectedPatientsCommand.Execute(new ObservableCollection<Patient>(this.viewModel.Patients));
            Answering("Yes", () => this.viewModel.DeletePatientsCommand.Execute(null));
            Assert.Empty(this.viewModel.Patients);
        }

        [Fact]
        public void RefusesToSaveWhileAMandatoryFieldIsEmpty()
        {
            using (var context = new UnitOfWork())
            {
                // The unit of work needs the system configuration factory registered before a
                // repository on that context can be used. The entry marks the surname field as
                // MandatoryGroup1.
                context.Register(new UnitOfWorkFactory<ISystemConfigurationContext>(SystemConfigurationContext.Create));
                new Repository<ISystemConfigurationContext, SystemConfigurationEntry>(context, c => c.SystemConfigurationEntries)
                    .Add(new SystemConfigurationEntry { Id = Guid.NewGuid(), ComponentId = Signatures.ComponentPatientTestManagement, Key = "PatientSurnameFieldConfiguration", Value = "MandatoryGroup1" });
                context.Save();
            }

            this.viewModel.NavigateToAddPatientModuleCommand.Execute(null);
            var editor = ShownEditor(UserInterfaceManager.Instance.MainWindow);
            Assert.True(editor.Editors["PatientSurnameFieldConfiguration"].IsMandatory);
            Type(editor, "PatientForename", "Anna");
            // Saving with the mandatory surname empty shows a box, answered with OK, and leaves
            // the command manager with unsaved changes.
            Answering("OK", () => editor.SaveCommand.Execute(null));
            Assert.True(CommandManager.Instance.IsUnsaved);

            Type(editor, "PatientSurname", "Muster");
            // With the surname filled in, the same save goes through and nothing is left unsaved.
            editor.SaveCommand.Execute(null);
            Assert.False(CommandManager.Instance.IsUnsaved);
        }

        [Fact]
        public void AddsAFreeTextAndAPredefinedCommentAndDeletesOne()
        {
            var predefined = new PredefinedComment { Id = Guid.NewGuid(), BaseText = "Parents informed", IsActive = true };
            new Repository<IApplicationModelContext, PredefinedComment>(this.viewModel.Context, c => c.PredefinedComments).Add(predefined);
            this.viewModel.Context.Save();
            var patient = this.AddPatient("R1", "Anna", "Muster");

            this.viewModel.ChangeFocusedPatientCommand.Execute(patient);
            this.viewModel.NavigateToEditPatientModuleCommand.Execute(null);
            var editor = ShownEditor(UserInterfaceManager.Instance.MainWindow);
            // AddCommentToPatient takes either a string, which becomes a free-text comment, or a
            // nullable Guid, which names a predefined comment.
            this.viewModel.AddCommentToPatientCommand.Execute("Follow-up in 3 months");
            this.viewModel.AddCommentToPatientCommand.Execute((Guid?)predefined.Id);
            editor.SaveCommand.Execute(null);
            this.viewModel.GoBackCommand.Execute(null);
            this.viewModel.LoadPatientsCommand.Execute(null);
            patient = this.viewModel.Patients.Single();
            Assert.Equal(new[] { "Follow-up in 3 months", "Parents informed" }, patient.Comments.Select(c => c.Text).OrderBy(t => t));

            this.viewModel.ChangeFocusedPatientCommand.Execute(patient);
            this.viewModel.NavigateToEditPatientModuleCommand.Execute(null);
            // Only the free-text comment is deleted; it is found through the type of its Source.
            this.viewModel.DeleteCommentFromPatientCommand.Execute(patient.Comments.Single(c => c.Source is FreeTextComment));
            ShownEditor(UserInterfaceManager.Instance.MainWindow).SaveCommand.Execute(null);
            this.viewModel.GoBackCommand.Execute(null);
            this.viewModel.LoadPatientsCommand.Execute(null);
            Assert.Equal("Parents informed", this.viewModel.Patients.Single().Comments.Single().Text);

            // An imported association whose stock comment is missing here keeps its text as a free text comment.
            new PredefinedCommentAssociationManager { Context = this.viewModel.Context }.Merge(new[] { new PredefinedCommentAssociation { AssociationId = Guid.NewGuid(), PredefinedCommentId = Guid.NewGuid(), PredefinedComment = new PredefinedComment { BaseText = "Hearing aid fitted" }, ReferenceId = patient.Id, Created = DateTime.Now } });
            this.viewModel.Context.Save();
            this.viewModel.LoadPatientsCommand.Execute(null);
            Assert.Equal(new[] { "Hearing aid fitted", "Parents informed" }, this.viewModel.Patients.Single().Comments.Select(c => c.Text).OrderBy(t => t));
        }

        [Fact]
        public void DeletesATestAndMovesATestToAnotherPatient()
        {
            var anna = this.AddPatient("R1", "Anna", "Muster");
            var ben = this.AddPatient("R2", "Ben", "Beispiel");
            this.AddTest(anna, "Tymp 1");
            this.AddTest(anna, "Tymp 2");
            this.viewModel.LoadPatientsCommand.Execute(null);
            anna = this.viewModel.Patients.Single(p => p.Id == anna.Id);

            this.viewModel.ChangeFocusedPatientCommand.Execute(anna);
            this.viewModel.ChangeSelectedTestCommand.Execute(new ObservableCollection<AudiologyTestInformation>(anna.AudiologyTestInformations.Where(t => t.TestName == "Tymp 1")));
            // Only the selected test is deleted once the question is answered Yes, and the focused
            // patient's other test remains.
            Answering("Yes", () => this.viewModel.DeleteTestCommand.Execute(null));
            Assert.Equal("Tymp 2", this.viewModel.PatientTests.Single().TestName);

            this.viewModel.ChangeSelectedTestCommand.Execute(new ObservableCollection<AudiologyTestInformation>(this.viewModel.PatientTests));
            // Cutting shows a box answered with OK. Focus then moves to the target patient, where
            // PasteTest must be able to run and its question is answered Yes.
            Answering("OK", () => this.viewModel.CutTestCommand.Execute(null));
            this.viewModel.ChangeFocusedPatientCommand.Execute(this.viewModel.Patients.Single(p => p.Id == ben.Id));
            Assert.True(this.viewModel.PasteTestCommand.CanExecute(null));
            Answering("Yes", () => this.viewModel.PasteTestCommand.Execute(null));

            // After the paste the test has moved: the source patient has none and the target
            // patient has it.
            Assert.Empty(this.viewModel.Patients.Single(p => p.Id == anna.Id).AudiologyTestInformations);
            Assert.Equal("Tymp 2", this.viewModel.Patients.Single(p => p.Id == ben.Id).AudiologyTestInformations.Single().TestName);
        }

        [Fact]
        public void TheBrowserShowsATestPastedAtThePatientShown()
        {
            var anna = this.AddPatient("R1", "Anna", "Muster");
            var ben = this.AddPatient("R2", "Ben", "Beispiel");
            this.AddTest(anna, "Tymp");
            using (var browser = new KidsTestBrowser(this.viewModel, new DockLayoutService()))
            using (var form = new Form { Controls = { browser } })
            {
                form.Show();
                browser.Start();
                var patientGridView = (GridView)ViewerTests.Descendants(browser).OfType<GridControl>().Single(g => g.Name == "patientGrid").MainView;
                var testGridView = (GridView)ViewerTests.Descendants(browser).OfType<GridControl>().Single(g => g.Name == "testGrid").MainView;
                // The grid's row clicked (or the focus it lost) reaches the view model once the browser's timer ticks.
                Action<Patient> click = patient =>
                {
                    if (patient != null)
                    {
                        // Focuses the row whose object equals the patient; Single requires the
                        // patient to appear exactly once in the grid.
                        patientGridView.FocusedRowHandle = Enumerable.Range(0, patientGridView.RowCount).Single(r => Equals(patientGridView.GetRow(r), patient));
                    }

                    // DoEvents is called repeatedly for 500 ms, which is the window this test
                    // allows for the tick.
                    for (var until = DateTime.Now.AddMilliseconds(500); DateTime.Now < until;)
                    {
                        Application.DoEvents();
                    }
                };

                click(anna);
                testGridView.SelectRow(0);
                Answering("OK", () => this.viewModel.CutTestCommand.Execute(null));
                click(ben);
                Answering("Yes", () => this.viewModel.PasteTestCommand.Execute(null));
                // click(null) only pumps messages, so the last focus change reaches the view model
                // without focusing another row.
                click(null);

                // Row 0 of the test grid must show the pasted test at the patient still shown. The
                // ?. operator turns a missing row into null, so the assert fails on the value
                // rather than on an exception.
                Assert.Equal("Tymp", ((AudiologyTestInformation)testGridView.GetRow(0))?.TestName);
            }
        }

        [Fact]
        public void DeletesCutsAndPastesTestsThroughThePatientCommands()
        {
            var anna = this.AddPatient("R1", "Anna", "Muster");
            var ben = this.AddPatient("R2", "Ben", "Beispiel");
            var first = this.AddTest(anna, "Tymp 1");
            var second = this.AddTest(anna, "Tymp 2");
            this.viewModel.LoadPatientsCommand.Execute(null);
            this.viewModel.ChangeFocusedPatientCommand.Execute(this.viewModel.Patients.Single(p => p.Id == anna.Id));
            var manager = new PatientManager(this.viewModel, PrintService.Instance);
            // Builds the trigger arguments that the commands read. A TriggerContext passed in is
            // used as it is; any other value is taken as a TestDetailId and wrapped as the list of
            // the focused patient's tests with that Id.
            Func<object, TriggerEventArgs> trigger = entity => new TriggerEventArgs(null, entity as TriggerContext ?? new EntityTriggerContext<IEnumerable<AudiologyTestInformation>>(this.viewModel.PatientTests.Where(t => t.TestDetailId == (Guid)entity).ToList()));

            Answering("Yes", () => new QuareVel.PatientManagement.Command.DeleteEntityCommand<AudiologyTestInformation>(manager) { TriggerEventArgs = trigger(first.TestDetailId) }.Execute());
            Assert.Equal("Tymp 2", this.viewModel.PatientTests.Single().TestName);
            new CutEntityCommand<AudiologyTestInformation>(manager) { TriggerEventArgs = trigger(second.TestDetailId) }.Execute();
            // Paste is triggered with the target patient's context, and both Yes and OK are
            // clicked.
            Answering("Yes", () => new PasteTestCommand(manager) { TriggerEventArgs = trigger(new EntityTriggerContext<Patient>(this.viewModel.Patients.Single(p => p.Id == ben.Id))) }.Execute(), "OK");
            // Searching for Beispiel is expected to leave only the target patient in Patients,
            // which the final assertion relies on.
            new SearchPatientCommand(manager) { TriggerEventArgs = trigger(new SearchTriggerContext("Beispiel")) }.Execute();

            Assert.Equal("Tymp 2", this.viewModel.Patients.Single().AudiologyTestInformations.Single().TestName);
        }

        [Fact]
        public void PreviewsTheOverviewReportOfThePatientsTests()
        {
            var patient = this.AddPatient("R1", "Anna", "Muster");
            this.AddTest(patient, "Tymp");
            this.viewModel.LoadPatientsCommand.Execute(null);
            this.viewModel.ChangeFocusedPatientCommand.Execute(this.viewModel.Patients.Single());
            // The report type is set before printing, and the page count from the preview must be
            // positive.
            this.viewModel.BasicOverallPatientTestReportType = typeof(PatientTestOverviewReport);

            int pages = Viewers.ViewerTests.PreviewPages(() => this.viewModel.PrintBasicPatientTestOverviewReportCommand.Execute(null));

            Assert.True(pages > 0);
        }

        /// <summary>
        /// The tympanometry plug-in with a detail viewer: a module showing an empty test detail view.
        /// </summary>
        private class TympWithDetailViewer : QuareVel.Tymp.TympComponent, IFullTestPlugin
        {
            public Type DetailViewerComponentModuleType => typeof(DetailViewerModule);
            public ITestDetailMvcView CreateView(object entity) => null;
            public Type DetailReportType => null;
            public Type SideBySideDetailReportType => null;
            public Type ConfigurationModuleType => null;
        }

        private class DetailViewerModule : IApplicationComponentModule
        {
            public Guid Id => Guid.Empty;
            public string Name => "Detail";
            public string ShortcutName => Name;
            public string Description => Name;
            /// <summary>
            /// ContentControl is created once per module instance; the test compares it by
            /// reference.
            /// </summary>
            public QuareVel.UserInterface.ModelViewController.IMvcView ContentControl { get; } = new QuareVel.UserInterface.WindowsForms.ModelViewController.TestDetailMvcView();
            public object Image => null;
            public void Start(TriggerEventArgs triggerEventArgs) { }
            public bool Suspend() => true;
            public bool AreModificationsHandled() => true;
            public bool IsAccessGranted(Trigger trigger) => true;
        }

        [Fact]
        public void TheDetailViewerShowsTheViewerOfTheSelectedTestOnAnySystem()
        {
            // The registered plugins and the application system are saved first and restored in
            // finally, because both are process-wide.
            var components = ComponentManager.Instance.Plugins.ToList();
            var system = SystemConfigurationManager.Instance.ApplicationSystem;
            ComponentManager.Instance.Add(new TympWithDetailViewer());
            // The system is switched for this test only, so the viewer has to find the detail
            // viewer under a setting other than the one the constructor left.
            SystemConfigurationManager.Instance.ApplicationSystem = ApplicationSystem.BioLink;
            try
            {
                using (var viewer = new KidsTestDetailViewer())
                {
                    viewer.UpdateDetailViewer(new AudiologyTestInformation { TestDetailId = Guid.NewGuid(), TestTypeSignature = Signatures.TestTymp });

                    // The viewer is expected to hold exactly one child: the very ContentControl of
                    // the module that ApplicationComponentModuleManager returns for
                    // DetailViewerModule.
                    Assert.Same(ApplicationComponentModuleManager.Instance.Get(typeof(DetailViewerModule)).ContentControl, viewer.Controls.Cast<Control>().SingleOrDefault());
                }
            }
            finally
            {
                SystemConfigurationManager.Instance.ApplicationSystem = system;
                ComponentManager.Instance.Reset();
                components.ForEach(ComponentManager.Instance.Add);
            }
        }
    }
}
