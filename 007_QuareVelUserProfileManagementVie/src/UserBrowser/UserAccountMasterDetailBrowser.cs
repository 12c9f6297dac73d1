/*
 * Shows user accounts in a grid beside a table of editors for the focused account, and keeps both
 * in step with a view model in both directions. Start subscribes to the view model's notices and
 * runs the load commands for the choice lists before the accounts, and only then focuses the first
 * account. Suspend unsubscribes once the view model lets go. Notices from the view model rebind
 * the grid and editors while the _updating flag is set, and grid focus changes reach the view
 * model only while that flag is clear, so neither side echoes the other. Saving checks a typed
 * password against the configured rule before the view model saves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QuareVel.Automaton;
using QuareVel.DataPersistence;
using QuareVel.Exception;
using QuareVel.Permission;
using QuareVel.PersistenceLayer;
using QuareVel.Tap;
using QuareVel.UserInterface;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using QuareVel.UserProfileManagement.Viewer.WindowsForms.Configuration;
using QuareVel.UserProfileManagement.Viewer.WindowsForms.ProfileBrowser;
using QuareVel.UserProfileManagement.Viewer.WindowsForms.Properties;
using ICommand = System.Windows.Input.ICommand;

namespace QuareVel.UserProfileManagement.Viewer.WindowsForms.UserBrowser
{
    /// <summary>
    /// The user account browser, the main module of the user profile management: the accounts on
    /// the left, the focused account's login, names, profile, state, language and password on the
    /// right, driven by the <see cref="UserViewModel"/>. The ribbon adds, deletes, unlocks, saves
    /// and reverts accounts and switches to the profile browser; a new password must follow the
    /// password rule of the user profile management configuration.
    /// </summary>
    [ToolboxItem(false)]
    public class UserAccountMasterDetailBrowser : UserInterfaceModule
    {
        #region Fields

        /// <summary>
        /// Holds the data and every command the ribbon buttons run; the view only mirrors its
        /// notices.
        /// </summary>
        private readonly UserViewModel _viewModel;
        /// <summary>
        /// Ties each detail editor to a property of the focused User; ShowFocusedUser swaps the
        /// bound account through ApplyDataSource.
        /// </summary>
        private readonly DataBindingHelper<User> _bindingHelper = new DataBindingHelper<User>();
        /// <summary>
        /// Serves as the password editor's validator; its rule is read from configuration on each
        /// Start, so a changed rule applies from the next start.
        /// </summary>
        private readonly PasswordRuleValidator _passwordRuleValidator = new PasswordRuleValidator();
        /// <summary>
        /// Kept as a field because its buttons are rebuilt on every instrument synchronization
        /// notice.
        /// </summary>
        private RibbonPageGroup _instrumentGroup;
        private GridControl _userGrid;
        private GridView _userView;
        private DevExpressTextEdit _loginName;
        private DevExpressTextEdit _forename;
        private DevExpressTextEdit _surname;
        private DevExpressComboBoxEdit _profile;
        private DevExpressComboBoxEdit _state;
        private DevExpressComboBoxEdit _language;
        private DevExpressTextEdit _password;
        private DevExpressTextEdit _passwordVerification;
        /// <summary>
        /// True while the view itself moves the grid focus or rebinds the editors; OnUserFocused
        /// ignores focus changes made meanwhile, so the view model is not asked to refocus by its
        /// own notice.
        /// </summary>
        private bool _updating;

        #endregion

        #region Construction

        /// <summary>
        /// Builds its own view model with new navigation, dialog and unit-of-work services and the
        /// shared command manager.
        /// </summary>
        public UserAccountMasterDetailBrowser()
            : this(new UserViewModel(new NavigationService(), new DialogService(), new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), QuareVel.Automaton.Command.CommandManager.Instance))
        {
        }

        public UserAccountMasterDetailBrowser(UserViewModel viewModel)
        {
            Contract.Requires<ArgumentNullException>(viewModel != null);

            _viewModel = viewModel;
            Fingerprint = Signatures.ModuleMiraUserBrowser;
            HelpMarker = "user-accounts.html";
            // The view model gets its profile-browser command from the view; the command can run
            // when the current user holds either the view permission or the add-and-edit
            // permission for profiles.
            _viewModel.SwitchToProfileBrowser = new RelayCommand(SwitchToProfileBrowser, o => PermissionManager.Instance.HasPermission(UserProfileManagementPermissions.ViewProfiles)
                                                                                       || PermissionManager.Instance.HasPermission(UserProfileManagementPermissions.AddAndEditProfiles));

            InitializeComponent();
            // Must run after the switch command is set above, because the configuration button is
            // handed the command's value at the moment the ribbon is built.
            CreateRibbonBar();
        }

        #endregion

        #region Start & Suspend

        /// <summary>
        /// Loads the accounts with what they are chosen from, and focuses the first.
        /// </summary>
        public override bool Start(object obj = null)
        {
            // Removing before adding leaves a single subscription when Start runs again without a
            // Suspend, so each notice is handled once.
            _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            _passwordRuleValidator.PasswordRule = ConfigurationManager.ConfiguredPasswordRule;

            // Profiles, sites, languages and states load before the accounts, so the combo boxes
            // already have their lists when the first account is bound.
            _viewModel.LoadUserProfilesCommand.Execute(null);
            _viewModel.LoadSitesCommand.Execute(null);
            _viewModel.LoadLanguagesCommand.Execute(null);
            _viewModel.LoadUserActiveStates.Execute(null);
            _viewModel.LoadUsersCommand.Execute(null);
            // The first account is focused only if there is one and the view model allows the
            // change.
            if (_viewModel.Users != null && _viewModel.Users.Any() && _viewModel.ChangeFocusedUserCommand.CanExecute(null))
            {
                _viewModel.ChangeFocusedUserCommand.Execute(_viewModel.Users.First());
            }

            // The instrument plugins are left unloaded when the command can't run; Start still
            // returns true.
            if (_viewModel.LoadInstrumentPluginsCommand.CanExecute(null))
            {
                _viewModel.LoadInstrumentPluginsCommand.Execute(null);
            }

            return true;
        }

        /// <summary>
        /// The view model asks what to do with changes not saved.
        /// </summary>
        public override bool Suspend(bool force = false)
        {
            var suspendCommand = _viewModel.SuspendCommand;
            // With force the guard is skipped and Execute gets true; without it, the guard, handed
            // false, decides whether the module may leave.
            bool canSuspend = force || suspendCommand.CanExecute(force);
            if (canSuspend)
            {
                suspendCommand.Execute(force);
                // Unsubscribed only after a successful suspend, so a refused suspend leaves the
                // view still following the view model.
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }

            return canSuspend;
        }

        #endregion

        #region View model to view

        /// <summary>
        /// Maps each view-model notice to the controls it touches; other property names are
        /// ignored.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case UserViewModel.UsersNotification:
                    // The accounts read again (as by Revert All or a delete): the grid keeps its focused account, or
                    // focuses the first when that one is gone, and the view model follows the grid (OnUserFocused);
                    // the editors show the focused one as it is now.
                    _userGrid.DataSource = _viewModel.Users;
                    ShowFocusedUser();
                    break;
                case UserViewModel.UserProfilesNotification:
                    // Each combo box gets wrapper items pairing a display text with the value the
                    // bound User property takes: the profile object, the Enabled flag, or the
                    // language Name.
                    _profile.DataSource = _viewModel.UserProfiles.Select(p => new ComboBoxEditItemWrapper(p.Name, p)).ToList();
                    break;
                case UserViewModel.ActiveStatesNotification:
                    _state.DataSource = _viewModel.ActiveStates.Select(s => new ComboBoxEditItemWrapper(s.Name, s.Enabled)).ToList();
                    break;
                case UserViewModel.LanguageNotification:
                    _language.DataSource = _viewModel.Languages.Select(l => new ComboBoxEditItemWrapper(l.DisplayName, l.Name)).ToList();
                    break;
                case UserViewModel.FocusedUserNotification:
                case UserViewModel.ItemContentHasChangedNotification:
                    ShowFocusedUser();
                    break;
                case UserViewModel.YouHaveToRemoveCurrentNotification:
                    // The account added was dropped before it was stored.
                    foreach (var user in _viewModel.Users.Where(u => u.Id == Guid.Empty).ToList())
                    {
                        _viewModel.Users.Remove(user);
                    }

                    break;
                case UserViewModel.UserViewModeNotification:
                    foreach (var editor in new QuareVel.UserInterface.Controls.IControl[] { _loginName, _forename, _surname, _profile, _state, _language, _password, _passwordVerification })
                    {
                        // All eight editors become read-only in viewing mode and writable in every
                        // other mode.
                        editor.IsReadOnly = _viewModel.ViewMode == ViewModeType.Viewing;
                    }

                    break;
                case UserViewModel.InstrumentConfigurationSynchronizationNotification:
                    // Clearing first keeps exactly one button however often this notice arrives.
                    _instrumentGroup.ItemLinks.Clear();
                    // Its guard settles the edits (asks, or drops an account being added): asked on a click only.
                    _instrumentGroup.CreateRibbonBarElement(_viewModel.NavigateToInstrumentConfigurationSynchronizationCommand, true);
                    break;
            }
        }

        /// <summary>
        /// Binds the editors to the focused account and focuses it in the list.
        /// </summary>
        private void ShowFocusedUser()
        {
            // Runs under Update, so moving the grid focus here doesn't come back through
            // OnUserFocused as a user change.
            Update(() =>
            {
                var user = _viewModel.FocusedUser;
                // Example: the focused account at index 2 of five accounts gives handle 2 and the
                // grid focuses that row; an account not in Users gives -1, and the grid focus
                // stays where it is.
                int rowHandle = _viewModel.Users == null ? -1 : _viewModel.Users.IndexOf(user);
                if (rowHandle >= 0 && rowHandle < _userView.RowCount)
                {
                    _userView.FocusedRowHandle = rowHandle;
                }

                // Redraws the rows so edits made to the focused account also appear in the list.
                _userView.RefreshData();
                // A null focus unbinds the editors; otherwise a new BindingSource wraps the
                // account.
                _bindingHelper.ApplyDataSource(user == null ? null : new BindingSource { DataSource = user });
            });
        }

        /// <summary>
        /// Saves and restores the previous flag value rather than clearing it, so a nested Update
        /// can't end the outer one's guard early; the finally block restores it even when the
        /// action throws.
        /// </summary>
        private void Update(Action update)
        {
            bool updating = _updating;
            _updating = true;
            try
            {
                update();
            }
            finally
            {
                _updating = updating;
            }
        }

        #endregion

        #region View to view model

        private void OnUserFocused(object sender, EventArgs e)
        {
            // The as cast yields null for anything that isn't a User, and the change is then
            // ignored.
            var user = _userView.GetRow(_userView.FocusedRowHandle) as User;
            if (!_updating && user != null && !Equals(user, _viewModel.FocusedUser) && _viewModel.ChangeFocusedUserCommand.CanExecute(user))
            {
                _viewModel.ChangeFocusedUserCommand.Execute(user);
                // When the view model refuses the change or keeps its old account, the grid and
                // editors are set back to the account it still holds.
                if (!Equals(user, _viewModel.FocusedUser))
                {
                    ShowFocusedUser();
                }
            }
        }

        /// <summary>
        /// Saves the account once its new password (if any) follows the password rule.
        /// </summary>
        private void Save(object parameter)
        {
            // Convert.ToString turns a null editor value into an empty string, so when no password
            // is typed the rule check is skipped.
            var password = Convert.ToString(_password.Value);
            if (!string.IsNullOrEmpty(password) && !_password.Validate())
            {
                // A broken rule shows the validator's message and returns before the view model
                // saves anything.
                new DialogService().ShowMessage(_password.ValidationMessage, Resources.UserAccountMasterDetailBrowser_RibbonMaintenanceGroup, DialogButton.Ok, DialogImage.Warning);
                return;
            }

            _viewModel.SaveCommand.Execute(parameter);
            _userView.RefreshData();
        }

        /// <summary>
        /// Shows the profile browser, started with the trigger of this switch.
        /// </summary>
        private void SwitchToProfileBrowser(object parameter)
        {
            // The profile browser module comes from the module manager and is started with the
            // SwitchToProfileBrowser trigger as its argument.
            ApplicationComponentModuleManager.Instance.Get(typeof(ProfileBrowserComponentModule))
                .Start(new TriggerEventArgs(UserProfileManagementTriggers.SwitchToProfileBrowser));
        }

        #endregion

        #region Layout

        private void CreateRibbonBar()
        {
            var maintenanceGroup = ToolbarHelper.CreateGroup(Resources.UserAccountMasterDetailBrowser_RibbonMaintenanceGroup);
            maintenanceGroup.ItemLinks.Add(ToolbarHelper.CreateButton(Resources.UserAccountMasterDetailBrowser_AddUser, string.Empty, string.Empty, Resources.UserAdd, UiCommand.Create(_viewModel.AddUserCommand)));
            maintenanceGroup.ItemLinks.Add(ToolbarHelper.CreateButton(Resources.UserAccountMasterDetailBrowser_DeleteUser, string.Empty, string.Empty, Resources.UserDelete, UiCommand.Create(_viewModel.DeleteUserCommand)));
            maintenanceGroup.ItemLinks.Add(ToolbarHelper.CreateButton(Resources.UserAccountMasterDetailBrowser_UnlockAccountButton, Resources.UserAccountMasterDetailBrowser_UnlockAccountButtonDescription,
                                                                      Resources.UserAccountMasterDetailBrowser_UnlockAccountButtonToolTip, Resources.UserUnlock, UiCommand.Create(_viewModel.UnlockUserCommand)));
            ToolbarElements.Add(maintenanceGroup);

            // Save goes through this view's Save method for the password check, while its enabled
            // state still follows the view model's SaveCommand guard; the two revert buttons use
            // the view model's commands directly.
            ToolbarElements.Add(ToolbarHelper.CreateModificationGroup(Resources.UserAccountMasterDetailBrowser_RibbonModificationGroup,
                UiCommand.Create(new RelayCommand(Save, _viewModel.SaveCommand.CanExecute), null, null, "Save"),
                UiCommand.Create(_viewModel.RevertAllChangesCommand, null, null, "RevertAll"),
                UiCommand.Create(_viewModel.RevertLastChangeCommand, null, null, "RevertLast")));

            var configurationGroup = ToolbarHelper.CreateGroup(Resources.UserAccountMasterDetailBrowser_RibbonConfigurationGroup);
            configurationGroup.ItemLinks.Add(ToolbarHelper.CreateButton(Resources.UserAccountMasterDetailBrowser_ConfigureProfilesButtonName, Resources.UserAccountMasterDetailBrowser_ConfigureProfileButtonDescription,
                                                                        string.Empty, Resources.Profiles, UiCommand.Create(_viewModel.SwitchToProfileBrowser)));
            ToolbarElements.Add(configurationGroup);

            // Empty at first; its button is added when the view model sends the instrument
            // synchronization notice.
            _instrumentGroup = ToolbarHelper.CreateGroup(Resources.UserAccountMasterDetailBrowser_CreateRibbonBarCommands_Instrument);
            ToolbarElements.Add(_instrumentGroup);

            var helpGroup = ToolbarHelper.CreateGroup(Resources.UserAccountMasterDetailBrowser_RibbonHelpGroup);
            // HelpMarker is passed through a delegate, so the help command reads the marker when
            // clicked.
            helpGroup.ItemLinks.Add(ToolbarHelper.CreateButton(UserInterface.WindowsForms.Properties.Resources.RibbonHelper_HelpButtonName, string.Empty, string.Empty,
                                                               UserInterface.WindowsForms.Properties.Resources.Help, UiCommand.Create(_viewModel.CallHelpCommand, () => HelpMarker)));
            ToolbarElements.Add(helpGroup);
        }

        /// <summary>
        /// Builds the account grid and its columns, the eight detail editors bound to User
        /// properties, and a two-column table of labels and editors in 28-pixel rows, plus one last
        /// row that takes the leftover height. A split container places the grid on the left and
        /// the table on the right, and grid focus changes are routed to OnUserFocused.
        /// </summary>
        private void InitializeComponent()
        {
            _userView = new GridView();
            _userGrid = new GridControl { Dock = DockStyle.Fill, MainView = _userView };
            AddColumn("LoginName", Resources.UserAccountMasterDetailBrowser_LoginName);
            AddColumn("Forename", Resources.UserAccountMasterDetailBrowser_Forename);
            AddColumn("Surname", Resources.UserAccountMasterDetailBrowser_Surname);
            AddColumn("UserProfile.Name", Resources.UserAccountMasterDetailBrowser_Profile);
            AddColumn("IsActive", Resources.UserAccountMasterDetailBrowser_UserAccountStateActive);
            AddColumn("LockTimestamp", Resources.UserAccountMasterDetailBrowser_Locked);
            _userView.FocusedRowChanged += (s, e) => OnUserFocused(s, e);

            _loginName = new DevExpressTextEdit { Dock = DockStyle.Fill, IsMandatory = true, ShowModified = true };
            _forename = new DevExpressTextEdit { Dock = DockStyle.Fill, ShowModified = true };
            _surname = new DevExpressTextEdit { Dock = DockStyle.Fill, ShowModified = true };
            _profile = new DevExpressComboBoxEdit { Dock = DockStyle.Fill };
            _state = new DevExpressComboBoxEdit { Dock = DockStyle.Fill };
            _language = new DevExpressComboBoxEdit { Dock = DockStyle.Fill };
            _password = new DevExpressTextEdit { Dock = DockStyle.Fill, UseSystemPasswordChar = true, Validator = _passwordRuleValidator };
            _passwordVerification = new DevExpressTextEdit { Dock = DockStyle.Fill, UseSystemPasswordChar = true };
            _passwordRuleValidator.ErrorText = Resources.UserAccountMasterDetailBrowser_PasswordRuleBroken;

            _bindingHelper.AddValue(_loginName, u => u.LoginName);
            _bindingHelper.AddValue(_forename, u => u.Forename);
            _bindingHelper.AddValue(_surname, u => u.Surname);
            _bindingHelper.AddValue(_profile, u => u.UserProfile);
            _bindingHelper.AddValue(_state, u => u.IsActive);
            _bindingHelper.AddValue(_language, u => u.Language);
            _bindingHelper.AddValue(_password, u => u.EnteredPassword);
            _bindingHelper.AddValue(_passwordVerification, u => u.PasswordVerification);

            var detail = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(6) };
            detail.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            detail.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            var rows = new List<KeyValuePair<string, Control>>
            {
                new KeyValuePair<string, Control>(Resources.UserAccountMasterDetailBrowser_LoginName, _loginName),
                new KeyValuePair<string, Control>(Resources.UserAccountMasterDetailBrowser_Forename, _forename),
                new KeyValuePair<string, Control>(Resources.UserAccountMasterDetailBrowser_Surname, _surname),
                new KeyValuePair<string, Control>(Resources.UserAccountMasterDetailBrowser_Profile, _profile),
                new KeyValuePair<string, Control>(Resources.UserAccountMasterDetailBrowser_State, _state),
                new KeyValuePair<string, Control>(Resources.UserAccountMasterDetailBrowser_Language, _language),
                new KeyValuePair<string, Control>(Resources.UserAccountMasterDetailBrowser_Password, _password),
                new KeyValuePair<string, Control>(Resources.UserAccountMasterDetailBrowser_PasswordVerification, _passwordVerification)
            };
            detail.RowCount = rows.Count + 1;
            foreach (var row in rows)
            {
                detail.RowStyles.Add(new RowStyle(SizeType.Absolute, 28));
                detail.Controls.Add(new Label { Text = row.Key, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft }, 0, detail.RowStyles.Count - 1);
                detail.Controls.Add(row.Value, 1, detail.RowStyles.Count - 1);
            }

            detail.RowStyles.Add(new RowStyle(SizeType.Percent, 100));

            var split = new SplitContainer { Dock = DockStyle.Fill, Size = new System.Drawing.Size(900, 600), SplitterDistance = 480 };
            split.Panel1.Controls.Add(_userGrid);
            split.Panel2.Controls.Add(detail);
            Controls.Add(split);
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Adds a visible 110-pixel column bound by field name; a dotted name such as
        /// UserProfile.Name reads a nested property.
        /// </summary>
        private void AddColumn(string fieldName, string caption)
        {
            var column = _userView.Columns.Add();
            column.FieldName = fieldName;
            column.Caption = caption;
            column.Width = 110;
            column.Visible = true;
        }

        #endregion
    }
}
