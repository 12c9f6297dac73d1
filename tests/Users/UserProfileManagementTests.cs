/*
 * Runs account, profile, password-rule, private-setting, administrator-reset and
 * system-configuration scenarios with xUnit. Each test works on a database that the constructor
 * creates fresh, and the constructor also installs the login verifier and permission manager and
 * logs in as Admin. Tests drive either the view models directly or real screens shown in
 * UserInterfaceManager's main window, finding buttons and editors by text or name. Dialogs stands
 * in for IDialogService, so questions get a fixed answer and the messages shown can be checked.
 * Tests that change the shared main window, command manager or component list restore them in
 * finally blocks, and Dispose logs out afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using QuareVel.Automaton;
using QuareVel.DataExchange;
using QuareVel.DataExchange.GDT.WindowsForms;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Login;
using QuareVel.Permission;
using QuareVel.PersistenceLayer;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.Component;
using QuareVel.SystemConfiguration.PersistenceLayer;
using QuareVel.SystemConfiguration.Services;
using QuareVel.SystemConfiguration.Viewer.WindowsForms.ComponentBrowser;
using QuareVel.Tap;
using QuareVel.Tests.Database;
using QuareVel.Type1077.Communicator.WindowsForms;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using QuareVel.UserProfileManagement;
using QuareVel.UserProfileManagement.Viewer.WindowsForms.ProfileBrowser;
using QuareVel.UserProfileManagement.Viewer.WindowsForms.UserBrowser;
using Xunit;
using CommandManager = QuareVel.Automaton.Command.CommandManager;
using UserConfigurationManager = QuareVel.UserProfileManagement.Viewer.WindowsForms.Configuration.ConfigurationManager;

namespace QuareVel.Tests.Users
{
    /// <summary>
    /// User accounts, profiles, private settings, the administrator's reset and the system
    /// configuration, each on a new database with the login of the main program's authorization.
    /// </summary>
    public class UserProfileManagementTests : IDisposable
    {
        /// <summary>
        /// Logs the administrator out, so that the commands the test leaves behind ask no database for permissions.
        /// </summary>
        public void Dispose()
        {
            // Acts only when someone is still logged in, and a test may end with Ann or User
            // logged in, not just Admin.
            if (LoginManager.Instance.LoggedInUserData != null)
            {
                LoginManager.Instance.AutoLogin(Guid.Empty);
            }
        }

        /// <summary>
        /// Answers every question with <see cref="Answer"/> and keeps the messages shown.
        /// </summary>
        private sealed class Dialogs : IDialogService
        {
            /// <summary>
            /// Public and mutable so a test can switch the reply; it is Yes by default, so
            /// questions are accepted.
            /// </summary>
            public DialogResponse Answer = DialogResponse.Yes;
            public readonly List<string> Messages = new List<string>();
            /// <summary>
            /// The exception's text is appended to the message, so a search of Messages also sees
            /// the exception; the reply is always Ok.
            /// </summary>
            public DialogResponse ShowException(string message, System.Exception exception, DialogImage image) { Messages.Add(message + exception); return DialogResponse.Ok; }
            /// <summary>
            /// Only the message is kept, not the window title; the reply is whatever Answer holds
            /// at the time.
            /// </summary>
            public DialogResponse ShowMessage(string message, string windowTitle, DialogButton button, DialogImage image) { Messages.Add(message); return Answer; }
            /// <summary>
            /// No folder is ever chosen, and every save dialog is cancelled with no file name.
            /// </summary>
            public string SelectFolderDialog(string caption, bool modal) { return null; }
            public DialogResponse ShowFileSaveDialog(string caption, string filter, string fileName, out string selectedFileName, string initialDirectory, string defaultExtension, bool overwritePrompt, bool checkFileExists, bool checkPathExists, bool addExtension) { selectedFileName = null; return DialogResponse.Cancel; }
            public void OpenProgressingDialog() { }
            public void ShowProgressingDialog(ProgressingEventArgs progressingEventArgs) { }
            public void CloseProgressingDialog() { }
            public void GetHelp(string helpContext) { }
        }

        /// <summary>
        /// xUnit builds a new instance of the class for each test, so Messages starts empty in
        /// every test.
        /// </summary>
        private readonly Dialogs dialogs = new Dialogs();

        /// <summary>
        /// Runs before every test. The verifier and permission manager are installed before the
        /// Admin login, which uses an empty password on a new database.
        /// </summary>
        public UserProfileManagementTests()
        {
            DatabaseTests.StartOnNewDatabase().ApplyDatabaseUpdates(null, null, EventLogHelper.Create());
            LoginManager.Instance.InitializeLoginVerifier(new UserLoginVerifier());
            PermissionManager.Instance.ConcretePermissionManager = new UserPermissionManager();
            // Clears commands that an earlier test left in the shared command manager.
            CommandManager.Instance.Reset();
            Assert.Equal(LoginResultKind.Successful, LoginManager.Instance.Login("Admin", string.Empty).Kind);
        }

        private UserViewModel LoadUsers()
        {
            // Each call builds a fresh view model that reads the database as it stands now, so a
            // second call shows what the first one saved.
            var viewModel = new UserViewModel(new NavigationService(), dialogs, new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), CommandManager.Instance);
            viewModel.LoadUserProfilesCommand.Execute(null);
            viewModel.LoadUsersCommand.Execute(null);
            return viewModel;
        }

        [Fact]
        public void AddsUnlocksAndDeletesAnAccountWhosePasswordIsHashed()
        {
            var viewModel = LoadUsers();
            viewModel.AddUserCommand.Execute(null);
            User ann = viewModel.FocusedUser;
            ann.LoginName = "Ann";
            ann.IsActive = true;
            // Single assumes a new database holds exactly one profile besides the administrative
            // one, and it throws otherwise.
            ann.UserProfile = viewModel.UserProfiles.Single(p => p.Id != Signatures.AdministrativeProfileId);
            ann.EnteredPassword = "Secret12";
            // The verification differs from the password, so the save is refused and no account
            // named Ann exists yet; the login below therefore reports an unknown user.
            ann.PasswordVerification = "Secret21";
            viewModel.SaveCommand.Execute(null);
            Assert.Equal(LoginResultKind.UnknownUser, LoginManager.Instance.Login("Ann", "Secret12").Kind);

            ann.PasswordVerification = "Secret12";
            viewModel.SaveCommand.Execute(null);
            // The stored password is the hash of the plain text with the account's own salt, not
            // the text itself.
            Assert.Equal(LoginManager.Instance.EncryptPassword("Secret12", ann.PasswordSalt), ann.Password);
            // Tries up to five wrong passwords and stops as soon as the answer is no longer
            // WrongPassword. By then the account must be locked, so even the right password fails.
            for (int i = 0; i < 5 && LoginManager.Instance.Login("Ann", "wrong").Kind == LoginResultKind.WrongPassword; i++)
            {
            }
            Assert.Equal(LoginResultKind.UserLocked, LoginManager.Instance.Login("Ann", "Secret12").Kind);

            // Admin again, so that the reloaded view model runs with Admin's rights and the unlock
            // command can execute.
            LoginManager.Instance.Login("Admin", string.Empty);
            viewModel = LoadUsers();
            // Makes Ann the focused account, which the unlock and the later delete act on.
            viewModel.ChangeFocusedUserCommand.Execute(viewModel.Users.Single(u => u.LoginName == "Ann"));
            Assert.True(viewModel.UnlockUserCommand.CanExecute(null));
            viewModel.UnlockUserCommand.Execute(null);
            // This login leaves Ann logged in, so the checks below run with her profile's
            // permissions.
            Assert.Equal(LoginResultKind.Successful, LoginManager.Instance.Login("Ann", "Secret12").Kind);

            // Ann's profile may not add or delete accounts or profiles.
            Assert.False(viewModel.AddUserCommand.CanExecute(null));
            Assert.False(viewModel.DeleteUserCommand.CanExecute(null));
            Assert.False(PermissionManager.Instance.HasPermission(UserProfileManagementPermissions.AddAndEditProfiles));

            LoginManager.Instance.Login("Admin", string.Empty);
            // The view model still has Ann focused and now runs with Admin's rights, so Delete
            // removes her account.
            viewModel.DeleteUserCommand.Execute(null);
            // A fresh load confirms that the deletion reached the database.
            Assert.DoesNotContain(LoadUsers().Users, u => u.LoginName == "Ann");
        }

        [Fact]
        public void AddsAnAccountOnTheScreenWithTheInstrumentButton()
        {
            // "Add account" clicked as a user does, on the screen with its instrument button, whose
            // guard would drop the new, untouched account: the new account stays focused.
            var components = ComponentManager.Instance.Plugins.ToList();
            // Adds the plugin behind the screen's instrument button; the list taken just before
            // lets finally restore the components.
            ComponentManager.Instance.Add(new Type1077CommunicatorPlugin());
            var viewModel = new UserViewModel(new NavigationService(), dialogs, new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), CommandManager.Instance);
            // Mono maps a window only on the thread that made its handle: a new main window on this test's thread.
            UserInterfaceManager.Instance.MainWindow.Dispose();
            UserInterfaceManager.Instance.ShowModule(new UserAccountMasterDetailBrowser(viewModel), null);
            UserInterfaceManager.Instance.MainWindow.Show();
            try
            {
                // Finds a button by its text anywhere under the main window; Single throws when no
                // button or more than one matches.
                Button Button(string text) => Viewers.ViewerTests.Descendants(UserInterfaceManager.Instance.MainWindow).OfType<Button>().Single(b => b.Text == text);
                // Checks that the instrument button exists and is enabled, so its guard takes part
                // in the click below.
                Assert.True(Button("Synchronize instrument").Enabled);
                Button("Add account").PerformClick();
                // An empty Id means the focused account is the new, unsaved one rather than a
                // stored account.
                Assert.Equal(Guid.Empty, viewModel.FocusedUser.Id);
            }
            finally
            {
                // Restores the shared state: the commands are cleared, an empty module replaces
                // the browser, the window is disposed, and the saved component list is added back
                // after a reset.
                CommandManager.Instance.Reset();
                UserInterfaceManager.Instance.ShowModule(new UserInterfaceModule(), null);
                UserInterfaceManager.Instance.MainWindow.Dispose();
                ComponentManager.Instance.Reset();
                components.ForEach(ComponentManager.Instance.Add);
            }
        }

        [Fact]
        public void RevertAllShowsTheAccountAsItIsStored()
        {
            var browser = new UserAccountMasterDetailBrowser(new UserViewModel(new NavigationService(), dialogs, new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), CommandManager.Instance));
            // Mono maps a window only on the thread that made its handle: a new main window on this test's thread.
            UserInterfaceManager.Instance.MainWindow.Dispose();
            UserInterfaceManager.Instance.ShowModule(browser, null);
            UserInterfaceManager.Instance.MainWindow.Show();
            try
            {
                // The account "User" picked in the list, its first name (the second text editor) typed.
                ((DevExpress.XtraGrid.Views.Grid.GridView)Viewers.ViewerTests.Descendants(browser).OfType<DevExpress.XtraGrid.GridControl>().Single().MainView).FocusedRowHandle = 1;
                var forename = Viewers.ViewerTests.Descendants(browser).OfType<DevExpressTextEdit>().ElementAt(1);
                // The editor gets focus first, as when a user types into it.
                forename.Focus();
                forename.Text = "Zed";
                // Revert All is searched for under the whole main window, not only under the
                // browser.
                Viewers.ViewerTests.Descendants(UserInterfaceManager.Instance.MainWindow).OfType<Button>().Single(b => b.Text == "Revert All").PerformClick();

                // The stored account "User" has no first name on a new database, so reverting
                // empties the editor.
                Assert.Equal(string.Empty, forename.Text);
            }
            finally
            {
                CommandManager.Instance.Reset();
                UserInterfaceManager.Instance.ShowModule(new UserInterfaceModule(), null);
                UserInterfaceManager.Instance.MainWindow.Dispose();
            }
        }

        [Fact]
        public void RefusesAPasswordThatBreaksTheConfiguredRule()
        {
            // Refresh loads the stored configuration before one value is changed, and Store writes
            // it back.
            UserConfigurationManager.Instance.Refresh();
            UserConfigurationManager.Instance.PasswordRule = PasswordRuleType.Complex;
            UserConfigurationManager.Instance.Store();

            // The rule is read back through ConfiguredPasswordRule, so the validator uses the
            // value that was stored.
            var validator = new PasswordRuleValidator { PasswordRule = UserConfigurationManager.ConfiguredPasswordRule };
            // Under the complex rule a lowercase word fails, while mixed case with digits passes.
            Assert.False(validator.Validate("secret"));
            Assert.True(validator.Validate("seCRet1234"));
        }

        [Fact]
        public void AddsAProfileWithAPermissionGrantedAndDeletesIt()
        {
            var profiles = UserProfileManager.Instance;
            profiles.Refresh();
            // PrepareAddItem makes a new, unsaved profile the SelectedProfile, whose associations
            // list the permissions that can be granted.
            profiles.PrepareAddItem();
            profiles.SelectedProfile.Name = "Night shift";
            AccessPermission viewUsers = profiles.SelectedProfile.ProfileAccessPermissionAssociations.Select(a => a.AccessPermission).Single(p => p.Id == UserProfileManagementPermissions.ViewUsers);
            // Grants View Users to the new profile.
            profiles.ChangePermissionRight(viewUsers, true);
            profiles.Store();

            // Refresh reloads from the database, so the profile is found by name and its grant is
            // checked as stored.
            profiles.Refresh();
            profiles.ChangeSingleSelection(profiles.Profiles.Single(p => p.Name == "Night shift"));
            Assert.True(profiles.IsGranted(viewUsers));
            // Delete acts on the profile that ChangeSingleSelection picked.
            profiles.Delete();
            profiles.Refresh();
            Assert.DoesNotContain(profiles.Profiles, p => p.Name == "Night shift");
        }

        [Fact]
        public void RefusesToDeleteAProfileOnTheScreenWithoutDeleteProfiles()
        {
            // The account "User" gets a profile that may view and edit accounts and view profiles only.
            var profiles = UserProfileManager.Instance;
            profiles.Refresh();
            profiles.PrepareAddItem();
            profiles.SelectedProfile.Name = "Reception";
            // ToList fixes the three matching associations before the loop changes their rights.
            foreach (var association in profiles.SelectedProfile.ProfileAccessPermissionAssociations.Where(a => new[] { UserProfileManagementPermissions.ViewUsers, UserProfileManagementPermissions.AddAndEditUsers, UserProfileManagementPermissions.ViewProfiles }.Contains(a.AccessPermission.Id)).ToList())
            {
                profiles.ChangePermissionRight(association.AccessPermission, true);
            }

            profiles.Store();
            var viewModel = LoadUsers();
            // The account "User" comes with a new database; it gets the Reception profile and is
            // saved.
            viewModel.ChangeFocusedUserCommand.Execute(viewModel.Users.Single(u => u.LoginName == "User"));
            viewModel.FocusedUser.UserProfile = viewModel.UserProfiles.Single(p => p.Name == "Reception");
            viewModel.SaveCommand.Execute(null);
            // Logging in as User, with the empty password of a new database, makes the screen
            // below run with Reception's rights.
            Assert.Equal(LoginResultKind.Successful, LoginManager.Instance.Login("User", string.Empty).Kind);

            // Mono maps a window only on the thread that made its handle: a new main window on this test's thread.
            UserInterfaceManager.Instance.MainWindow.Dispose();
            // LoadUsers runs after that login, so the view model is built for User.
            UserInterfaceManager.Instance.ShowModule(new UserAccountMasterDetailBrowser(LoadUsers()), null);
            UserInterfaceManager.Instance.MainWindow.Show();
            try
            {
                Button Button(string text) => Viewers.ViewerTests.Descendants(UserInterfaceManager.Instance.MainWindow).OfType<Button>().Single(b => b.Text == text);
                // Opens the profile list from the accounts screen.
                Button("Profiles").PerformClick();
                Assert.False(Button("Delete profile").Enabled);
                Assert.False(Button("Add profile").Enabled);
                // Firing Delete straight at the controller, past the disabled button, is aborted
                // as well, so the rule holds beyond the buttons. SelectedProfile is still
                // Reception, the profile stored above.
                Assert.Equal(TriggerExecutionState.Aborted, ((ProfileBrowserComponentModule)ApplicationComponentModuleManager.Instance.Get(typeof(ProfileBrowserComponentModule))).Controller
                    .Fire(new TriggerEventArgs(Triggers.Delete, new SelectedEntitiesTriggerContext<UserProfile>(new[] { profiles.SelectedProfile }))));
                // Refresh confirms that Reception is still in the database.
                profiles.Refresh();
                Assert.Contains(profiles.Profiles, p => p.Name == "Reception");
            }
            finally
            {
                CommandManager.Instance.Reset();
                UserInterfaceManager.Instance.ShowModule(new UserInterfaceModule(), null);
                UserInterfaceManager.Instance.MainWindow.Dispose();
            }
        }

        [Fact]
        public void NamesEveryAccessPermissionOfAProfile()
        {
            // The browser sits on a shown form, so its grids exist before they are searched.
            using (var browser = new ProfileMasterDetailBrowser(UserProfileManager.Instance, t => false))
            using (var form = new Form { Controls = { browser } })
            {
                form.Show();
                UserProfileManager.Instance.Refresh();
                // The permission grid is the one whose view has a Granted column.
                var permissions = Viewers.ViewerTests.Descendants(browser).OfType<GridControl>().Single(g => ((DevExpress.XtraGrid.Views.Grid.GridView)g.MainView).Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Any(c => c.FieldName == "Granted"));
                // The first cell's formatted value is the text a user sees for each permission.
                var names = permissions.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].FormattedValue).ToList();
                Assert.Contains("View Configuration", names);
                // No permission is shown as a bare Guid; each one has a readable name.
                Assert.DoesNotContain(names, n => Guid.TryParse(n, out _));
            }
        }

        [Fact]
        public void RestoresTheDefaultReportLogoOnTheScreen()
        {
            // Builds a fresh view model on each call; unlike the factory in the last test, it does
            // not load the configuration.
            Func<GlobalSystemConfigurationViewModel> load = () => new GlobalSystemConfigurationViewModel(new NavigationService(), dialogs, new PrintFileNamePatternProviderService(), new UnitOfWorkFactory<ISystemConfigurationContext>(SystemConfigurationContext.Create),
                                                                                                           new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), CommandManager.Instance);
            var viewModel = load();
            viewModel.LoadSystemConfigurationCommand.Execute(null);
            // A 4 by 3 bitmap is stored as the report logo, so there is a non-default picture to
            // restore.
            viewModel.SetReportPictureCommand.Execute(new Bitmap(4, 3));
            viewModel.SaveCommand.Execute(null);

            viewModel = load();
            using (var viewer = new SystemConfigurationViewer(viewModel))
            using (var form = new Form { Controls = { viewer } })
            {
                form.Show();
                viewer.Start();
                ((Button)Viewers.ViewerTests.Descendants(viewer).Single(c => c.Name == "restoreDefaultPicture")).PerformClick();
                // Restoring the default clears the picture in the view model, so no picture stands
                // for the default logo.
                Assert.Null(viewModel.SystemConfiguration.ReportPicture);
            }
        }

        [Fact]
        public void SavesThePrivateSettingsOfTheUserLoggedIn()
        {
            var viewModel = LoadUsers();
            // Only the logged-in user's own record is changed, and it is saved through the
            // private-settings command rather than Save.
            viewModel.LoggedInUser.Forename = "Ada";
            viewModel.SavePrivateUserSettingsCommand.Execute(null);

            // A fresh view model reads the forename back from the database.
            Assert.Equal("Ada", LoadUsers().LoggedInUser.Forename);
        }

        [Fact]
        public void ResetsTheAdministratorAccount()
        {
            var viewModel = LoadUsers();
            User admin = viewModel.Users.Single(u => u.Id == Signatures.AdministratorUserId);
            // The administrator is renamed and locked, so the reset must undo both for the login
            // below to succeed.
            admin.LoginName = "Boss";
            admin.LockTimestamp = DateTime.Now;
            // This save passes the account as the command parameter, unlike the other saves.
            viewModel.SaveCommand.Execute(admin);

            // The reset runs through its own view model, with Again1 as the new password.
            new AccessRecoveryViewModel(dialogs, new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create)).ResetAdministratorAccountCommand.Execute("Again1");

            Assert.Equal(LoginResultKind.Successful, LoginManager.Instance.Login("Admin", "Again1").Kind);
            // Only messages containing "failure" fail the test.
            Assert.Empty(dialogs.Messages.Where(m => m.Contains("failure")));
        }

        [Fact]
        public void SavesAndReadsBackTheSystemConfigurationWithItsReportLogo()
        {
            // This factory also loads the configuration, so each call returns a view model holding
            // the stored values.
            Func<GlobalSystemConfigurationViewModel> load = () =>
            {
                var model = new GlobalSystemConfigurationViewModel(new NavigationService(), dialogs, new PrintFileNamePatternProviderService(), new UnitOfWorkFactory<ISystemConfigurationContext>(SystemConfigurationContext.Create),
                                                                   new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), CommandManager.Instance);
                model.LoadSystemConfigurationCommand.Execute(null);
                return model;
            };
            var viewModel = load();
            viewModel.SystemConfiguration.ReportAddress = "Ear Street 1";
            viewModel.SetReportPictureCommand.Execute(new Bitmap(4, 3));
            viewModel.SaveCommand.Execute(null);

            viewModel = load();
            Assert.Equal("Ear Street 1", viewModel.SystemConfiguration.ReportAddress);
            // The picture survives the round trip with its 4 by 3 size.
            Assert.Equal(new Size(4, 3), viewModel.SystemConfiguration.ReportPicture.Size);

            // Passing null clears the logo; after saving, a fresh load has none.
            viewModel.SetReportPictureCommand.Execute(null);
            viewModel.SaveCommand.Execute(null);
            Assert.Null(load().SystemConfiguration.ReportPicture);

            // "USB only" chosen on the screen (with its instrument button) as a user does: no
            // question comes up, and Save stores it.
            var components = ComponentManager.Instance.Plugins.ToList();
            // Adds the plugin behind the instrument button, after the component list is saved for
            // finally.
            ComponentManager.Instance.Add(new Type1077CommunicatorPlugin());
            var viewer = new SystemConfigurationViewer(load());
            // Mono maps a window only on the thread that made its handle: a new main window on this test's thread.
            UserInterfaceManager.Instance.MainWindow.Dispose();
            UserInterfaceManager.Instance.ShowModule(viewer, null);
            UserInterfaceManager.Instance.MainWindow.Show();
            try
            {
                var usbOnly = (DevExpressComboBoxEdit)Viewers.ViewerTests.Descendants(viewer).First(c => c.Name == "supportUsbOnly");
                usbOnly.Focus();
                // Index 0 of the USB-only editor is the choice stored as SupportUsb.Yes, as the
                // final check shows.
                usbOnly.SelectedIndex = 0;
                // Saving through the screen's own button must bring up no question, which the
                // empty Messages at the end checks.
                Viewers.ViewerTests.Descendants(UserInterfaceManager.Instance.MainWindow).OfType<Button>().Single(b => b.Text == "Save").PerformClick();

                // Left for the GDT editor, with a change pending there: a global requery asks the
                // screen left nothing (its instrument button's guard would ask about the change).
                var gdt = (NavigationCommand)new GdtDataExchangePlugin().ShowConfigurationCommand;
                // ShowConfigurationCommand is cast to NavigationCommand so that a navigation
                // service can be set before it runs.
                gdt.NavigationService = new NavigationService();
                gdt.Execute(null);
                var senderId = Viewers.ViewerTests.Descendants(UserInterfaceManager.Instance.MainWindow).First(c => c.Name == "senderId");
                senderId.Focus();
                // Typing leaves a pending change in the GDT editor.
                senderId.Text = "QUAREVEL";
                // The requery reaches all commands, and no dialog may come from the configuration
                // screen that was left.
                GlobalCommandManager.Requery(this);
            }
            finally
            {
                // Same restoration as in the account-screen test: commands, module, window, then
                // the component list.
                CommandManager.Instance.Reset();
                UserInterfaceManager.Instance.ShowModule(new UserInterfaceModule(), null);
                UserInterfaceManager.Instance.MainWindow.Dispose();
                ComponentManager.Instance.Reset();
                components.ForEach(ComponentManager.Instance.Add);
            }

            // Covers the save, the move to the GDT editor and the requery: no dialog showed any
            // message.
            Assert.Empty(dialogs.Messages);
            // A fresh load reads the stored USB-only setting as Yes.
            Assert.Equal(SupportUsb.Yes, load().SystemConfiguration.SupportUsbOnly);
        }
    }
}
