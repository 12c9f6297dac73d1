/*
 * Shows the logged-in user's account as a two-column form whose editors are bound through a
 * DataBindingHelper to the User the view model supplies. Start subscribes to the view model's
 * property notifications and runs its load commands. The notification handler then fills the
 * language list and rebinds the whole form to LoggedInUser. Ribbon buttons route save, revert and
 * help to view model commands. Suspend lets the view model decide whether the module may leave,
 * and only then stops listening.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows.Forms;
using QuareVel.DataPersistence;
using QuareVel.PersistenceLayer;
using QuareVel.Tap;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using QuareVel.UserProfileManagement.PrivateUserSettings.Properties;
using FrameworkResources = QuareVel.UserInterface.WindowsForms.Properties.Resources;

namespace QuareVel.UserProfileManagement.PrivateUserSettings.Viewer
{
    /// <summary>
    /// The private settings of the user logged in: names, e-mail, language and password of the
    /// own account, saved and reverted through the <see cref="UserViewModel"/>.
    /// </summary>
    [ToolboxItem(false)]
    public class PrivateUserSettings : UserInterfaceModule
    {
        #region Fields

        private readonly UserViewModel _viewModel;
        /// <summary>
        /// Holds the control-to-property bindings registered in InitializeComponent;
        /// ApplyDataSource later points them all at one object.
        /// </summary>
        private readonly DataBindingHelper<User> _bindingHelper = new DataBindingHelper<User>();
        private DevExpressTextEdit _loginName;
        /// <summary>
        /// This is kept as a field because OnViewModelPropertyChanged refills its items when the
        /// languages arrive.
        /// </summary>
        private DevExpressComboBoxEdit _language;

        #endregion

        #region Construction

        /// <summary>
        /// Builds its own view model from new navigation, dialog and unit-of-work services and the
        /// shared command manager.
        /// </summary>
        public PrivateUserSettings()
            : this(new UserViewModel(new NavigationService(), new DialogService(), new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), Automaton.Command.CommandManager.Instance))
        {
        }

        public PrivateUserSettings(UserViewModel viewModel)
        {
            Contract.Requires<ArgumentNullException>(viewModel != null);

            _viewModel = viewModel;
            Fingerprint = Signatures.ModulePrivateUserSettings;
            HelpMarker = "my-settings.html";
            InitializeComponent();
            // This must come after _viewModel is assigned, since the ribbon reads its commands.
            CreateRibbonBar();
        }

        #endregion

        #region Start & Suspend

        /// <summary>
        /// Loads the account of the user logged in (and the accounts its name is checked against).
        /// </summary>
        public override bool Start(object obj = null)
        {
            // Removing the handler before adding it keeps exactly one subscription when Start runs
            // more than once.
            _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            // Nothing is bound here; the form is filled later, in OnViewModelPropertyChanged, on
            // LanguageNotification and LoggedInUserNotification.
            _viewModel.LoadLanguagesCommand.Execute(null);
            _viewModel.LoadUsersCommand.Execute(null);
            return true;
        }

        /// <summary>
        /// The view model asks what to do with changes not saved.
        /// </summary>
        public override bool Suspend(bool force = false)
        {
            var suspendCommand = _viewModel.SuspendPrivateUserSettingsCommand;
            // With force set, CanExecute is never asked; otherwise the command decides, and is
            // given false.
            bool canSuspend = force || suspendCommand.CanExecute(force);
            if (canSuspend)
            {
                suspendCommand.Execute(force);
                // The handler is detached only when suspension goes ahead, so a refused suspend
                // leaves the module listening.
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }

            return canSuspend;
        }

        #endregion

        #region Private Methods

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == UserViewModel.LanguageNotification)
            {
                _language.DataSource = _viewModel.Languages.Select(l => new ComboBoxEditItemWrapper(l.DisplayName, l.Name)).ToList();
            }
            else if (e.PropertyName == UserViewModel.LoggedInUserNotification)
            {
                var user = _viewModel.LoggedInUser;
                // A null user passes null to ApplyDataSource rather than an empty BindingSource.
                _bindingHelper.ApplyDataSource(user == null ? null : new BindingSource { DataSource = user });
            }
        }

        private void CreateRibbonBar()
        {
            ToolbarElements.Add(ToolbarHelper.CreateModificationGroup(FrameworkResources.RibbonHelper_RibbonModificaitonGroup,
                UiCommand.Create(_viewModel.SavePrivateUserSettingsCommand, null, null, "Save"),
                UiCommand.Create(_viewModel.RevertAllChangesPrivateUserSettingsCommand, null, null, "RevertAll"),
                UiCommand.Create(_viewModel.RevertLastChangeCommand, null, null, "RevertLast")));

            var helpGroup = ToolbarHelper.CreateGroup(FrameworkResources.RibbonHelper_HelpGroupName);
            // HelpMarker is read through a lambda, so the value current at click time is used.
            helpGroup.ItemLinks.Add(ToolbarHelper.CreateButton(FrameworkResources.RibbonHelper_HelpButtonName, string.Empty, string.Empty, FrameworkResources.Help,
                                                               UiCommand.Create(_viewModel.CallHelpCommand, () => HelpMarker)));
            ToolbarElements.Add(helpGroup);
        }

        /// <summary>
        /// Lays out seven label/editor rows in a two-column table with 150- and 320-pixel columns
        /// and 28 pixels per row. The height is 7 × 28 + 12 = 208, the 12 covering the 6-pixel
        /// padding at top and bottom. Each label goes to column 0 and its editor to column 1 of the
        /// row whose style was just added, so RowStyles.Count - 1 runs from 0 to 6.
        /// </summary>
        private void InitializeComponent()
        {
            _loginName = new DevExpressTextEdit { Dock = DockStyle.Fill, IsReadOnly = true };
            var forename = new DevExpressTextEdit { Dock = DockStyle.Fill, ShowModified = true };
            var surname = new DevExpressTextEdit { Dock = DockStyle.Fill, ShowModified = true };
            var email = new DevExpressTextEdit { Dock = DockStyle.Fill, ShowModified = true };
            _language = new DevExpressComboBoxEdit { Dock = DockStyle.Fill };
            var password = new DevExpressTextEdit { Dock = DockStyle.Fill, UseSystemPasswordChar = true };
            var passwordVerification = new DevExpressTextEdit { Dock = DockStyle.Fill, UseSystemPasswordChar = true };

            _bindingHelper.AddValue(_loginName, u => u.LoginName);
            _bindingHelper.AddValue(forename, u => u.Forename);
            _bindingHelper.AddValue(surname, u => u.Surname);
            _bindingHelper.AddValue(email, u => u.Email);
            _bindingHelper.AddValue(_language, u => u.Language);
            _bindingHelper.AddValue(password, u => u.EnteredPassword);
            _bindingHelper.AddValue(passwordVerification, u => u.PasswordVerification);

            var rows = new List<KeyValuePair<string, Control>>
            {
                new KeyValuePair<string, Control>(Resources.PrivateUserSettings_LoginName, _loginName),
                new KeyValuePair<string, Control>(Resources.PrivateUserSettings_Forename, forename),
                new KeyValuePair<string, Control>(Resources.PrivateUserSettings_Surname, surname),
                new KeyValuePair<string, Control>(Resources.PrivateUserSettings_Email, email),
                new KeyValuePair<string, Control>(Resources.PrivateUserSettings_Language, _language),
                new KeyValuePair<string, Control>(Resources.PrivateUserSettings_Password, password),
                new KeyValuePair<string, Control>(Resources.PrivateUserSettings_PasswordVerification, passwordVerification)
            };
            var layout = new TableLayoutPanel { Dock = DockStyle.Top, Height = rows.Count * 28 + 12, ColumnCount = 2, RowCount = rows.Count, Padding = new Padding(6) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 320));
            foreach (var row in rows)
            {
                layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 28));
                layout.Controls.Add(new Label { Text = row.Key, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft }, 0, layout.RowStyles.Count - 1);
                layout.Controls.Add(row.Value, 1, layout.RowStyles.Count - 1);
            }

            Controls.Add(layout);
            Dock = DockStyle.Fill;
        }

        #endregion
    }
}
