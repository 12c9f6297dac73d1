/*
 * Keeps the view and the UserProfileManager in step in both directions. Model Changed events
 * redraw the profile list, the detail fields and the permission list inside Update, which raises
 * _updating so the focus and value events these writes cause are not sent back to the controller.
 * User actions go the other way as triggers; the controller changes the model, whose next Changed
 * event redraws the view, and a refused profile change makes the view redraw itself. Permission
 * names come from database texts, else from field names found by reflection, built once and shared
 * by all instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QuareVel.Automaton;
using QuareVel.ResourceManager.Database;
using QuareVel.Tap;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.UserInterface.WindowsForms.ModelViewController;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using QuareVel.UserProfileManagement.Viewer.WindowsForms.Properties;

namespace QuareVel.UserProfileManagement.Viewer.WindowsForms.ProfileBrowser
{
    /// <summary>
    /// The view of the profile browser: the profiles on the left, the selected profile's name,
    /// description and access permissions on the right. Choosing a profile or a permission, and
    /// every change the user makes, go to the controller as triggers (ChangeSelection,
    /// ChangeSelectedAccessPermission, RefreshDataFromForm); the ribbon adds, deletes, saves,
    /// undoes and reverts, each button enabled while the controller grants its trigger.
    /// </summary>
    [ToolboxItem(false)]
    public class ProfileMasterDetailBrowser : MvcView, ICheckEntityAvailability<UserProfile>
    {
        #region Fields

        private readonly UserProfileManager _model;
        /// <summary>
        /// Called every time a ribbon command checks whether it can run.
        /// </summary>
        private readonly Func<Trigger, bool> _isAccessGranted;
        private GridControl _profileGrid;
        private GridView _profileView;
        private DevExpressTextEdit _nameEdit;
        private DevExpressTextEdit _descriptionEdit;
        private GridControl _permissionGrid;
        private GridView _permissionView;
        private DevExpressCheckedEdit _grantedEdit;

        /// <summary>
        /// Set while the view itself fills its controls, so that no trigger is raised.
        /// </summary>
        private bool _updating;

        /// <summary>
        /// Names of the access permissions by id, from the permission classes of the program.
        /// </summary>
        private static Dictionary<Guid, string> _permissionNames;

        #endregion

        #region Construction

        /// <param name="model">The profiles.</param>
        /// <param name="isAccessGranted">Whether the controller's state machine, permissions included, may take a trigger now.</param>
        public ProfileMasterDetailBrowser(UserProfileManager model, Func<Trigger, bool> isAccessGranted)
        {
            _model = model;
            _isAccessGranted = isAccessGranted;
            InitializeComponent();
            CreateToolbarElements();
            // Discarding redisplays the selected profile from the model, overwriting whatever the
            // user typed.
            DiscardChanges = ShowSelectedProfile;
            AddEditableControl(_nameEdit);
            AddEditableControl(_descriptionEdit);
            AddEditableControl(_grantedEdit);
            _model.Changed += OnModelChanged;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Whether the access permission selected is granted, as the user set it.
        /// </summary>
        public bool IsSelectedAccessPermissionGranted
        {
            // Reads the check box, not the model, so it reflects an edit not yet saved.
            get { return _grantedEdit.Checked; }
        }

        #endregion

        #region MvcView

        /// <summary>
        /// Writes the name and description to the selected profile.
        /// </summary>
        public override void CopyUIToModel()
        {
            // The base part runs first; with no profile selected, only the base part runs.
            base.CopyUIToModel();
            var profile = _model.SelectedProfile;
            if (profile != null)
            {
                // A null value becomes an empty string, which ValidateView then rejects as a name.
                profile.Name = Convert.ToString(_nameEdit.Value, CultureInfo.CurrentCulture);
                profile.Description = Convert.ToString(_descriptionEdit.Value, CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// A profile needs a name.
        /// </summary>
        public override bool ValidateView()
        {
            // No selected profile counts as valid; a name of only spaces does not.
            return base.ValidateView() && (_model.SelectedProfile == null || !string.IsNullOrWhiteSpace(_model.SelectedProfile.Name));
        }

        #endregion

        #region ICheckEntityAvailability<UserProfile>

        public bool AreEntitiesAvailable()
        {
            return _model.Profiles.Any();
        }

        public bool AreEntitiesSelected()
        {
            return _model.SelectedProfile != null;
        }

        public bool IsEntityFocused()
        {
            // Returns false when the focused handle has no profile row, for example when nothing
            // is focused.
            return _profileView.GetRow(_profileView.FocusedRowHandle) is UserProfile;
        }

        #endregion

        #region Model to view

        private void OnModelChanged(object sender, ModelChangedEventArgs e)
        {
            // The grid gets a new list only on load, add or delete; other changes keep its rows
            // and only refresh them below.
            if (e.ChangeType == ChangeType.ListLoaded || e.ChangeType == ChangeType.ItemAdded || e.ChangeType == ChangeType.ItemDeleted)
            {
                Update(() => _profileGrid.DataSource = _model.Profiles.ToList());
            }

            // A change of an access permission only updates the check box; any other change
            // redraws the whole selected profile.
            if (e.Type != typeof(AccessPermission))
            {
                ShowSelectedProfile();
            }
            else
            {
                Update(() => _grantedEdit.Value = _model.IsGranted(_model.SelectedAccessPermission));
            }
        }

        /// <summary>
        /// Shows the selected profile: focused in the list, its name, description and permissions.
        /// </summary>
        private void ShowSelectedProfile()
        {
            Update(() =>
            {
                var profile = _model.SelectedProfile;
                // The profile's index in the model list is used as the grid row handle, so this
                // relies on the grid showing the list in its own order. An index of -1, or one
                // beyond RowCount, leaves the focus unchanged.
                int rowHandle = _model.Profiles.ToList().IndexOf(profile);
                if (rowHandle >= 0 && rowHandle < _profileView.RowCount)
                {
                    _profileView.FocusedRowHandle = rowHandle;
                }

                // RefreshData lets the list show a name or description changed in the model.
                _profileView.RefreshData();
                _nameEdit.Value = profile != null ? profile.Name : null;
                _descriptionEdit.Value = profile != null ? profile.Description : null;

                // The focused permission row is read before the data source is replaced, so it can
                // be restored afterwards.
                int permissionRow = _permissionView.FocusedRowHandle;
                // No profile gives an empty list; otherwise there is one row per association,
                // sorted by display name.
                _permissionGrid.DataSource = profile == null
                    ? new List<PermissionRow>()
                    : profile.ProfileAccessPermissionAssociations
                             .Select(a => new PermissionRow(a.AccessPermission, GetPermissionName(a.AccessPermission), a.AccessPermissionFlag))
                             .OrderBy(r => r.Name)
                             .ToList();
                // Example: if the selected permission is third in the new list, row 2 gets the
                // focus. If it is absent, the old focused row 4 is kept when the new list has at
                // least 5 rows; otherwise the focus is left alone.
                var selectedRow = _model.SelectedAccessPermission == null ? -1 : ((List<PermissionRow>)_permissionGrid.DataSource).FindIndex(r => r.Permission == _model.SelectedAccessPermission);
                if (selectedRow >= 0 || (permissionRow >= 0 && permissionRow < _permissionView.RowCount))
                {
                    _permissionView.FocusedRowHandle = selectedRow >= 0 ? selectedRow : permissionRow;
                }

                _grantedEdit.Value = _model.IsGranted(_model.SelectedAccessPermission);
            });
        }

        /// <summary>
        /// The previous flag is restored, not cleared, so an Update nested inside another keeps it
        /// set until the outer one ends; an exception still resets it.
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

        /// <summary>
        /// The name of a permission: its text in the resources of the database, else the name of
        /// its field in the permission classes of the program or among the instrument permissions
        /// of <see cref="Signatures"/>, else its id.
        /// </summary>
        private static string GetPermissionName(AccessPermission accessPermission)
        {
            if (accessPermission == null)
            {
                return string.Empty;
            }

            // The database text is looked up for English whatever the user's culture; a missing
            // language id skips the lookup.
            string name = string.IsNullOrEmpty(accessPermission.NameLanguageId) ? null : new DatabaseResourceManager(null).GetString(accessPermission.NameLanguageId, new CultureInfo("en"));
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }

            if (_permissionNames == null)
            {
                // Built on first use from the public static Guid fields of every type named
                // "...Permissions" in the assembly of UserProfileManagementPermissions, plus the
                // Signatures fields starting with InstrumentPermission. Fields sharing a Guid keep
                // the first one's name. Each name gets a space before every capital that follows a
                // lower-case letter, so InstrumentPermissionDownloadData becomes "Instrument
                // Download Data".
                _permissionNames = typeof(UserProfileManagementPermissions).Assembly.GetTypes()
                    .Where(t => t.Name.EndsWith("Permissions", StringComparison.Ordinal))
                    .SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(Guid)))
                    .Concat(typeof(Signatures).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.Name.StartsWith("InstrumentPermission", StringComparison.Ordinal)))
                    .GroupBy(f => (Guid)f.GetValue(null))
                    .ToDictionary(g => g.Key, g => System.Text.RegularExpressions.Regex.Replace(g.First().Name.Replace("InstrumentPermission", "Instrument"), "(?<=[a-z])(?=[A-Z])", " "));
            }

            // An id found in neither place is shown as the Guid's text.
            return _permissionNames.TryGetValue(accessPermission.Id, out name) ? name : accessPermission.Id.ToString();
        }

        #endregion

        #region View to controller

        private void OnProfileFocused(object sender, EventArgs e)
        {
            var profile = _profileView.GetRow(_profileView.FocusedRowHandle) as UserProfile;
            // Skipped while the view fills itself, when the row is not a profile, and when the
            // profile is already selected, so no trigger repeats the current selection.
            if (_updating || profile == null || profile == _model.SelectedProfile)
            {
                return;
            }

            var oldSelection = _model.SelectedProfile;
            // The context lists the old selection (empty when there was none) and the one newly
            // focused profile.
            RequestControllerAction(this, new TriggerEventArgs(Triggers.ChangeSelection,
                new ChangeSelectionTriggerContext<UserProfile>(oldSelection == null ? new List<UserProfile>() : new List<UserProfile> { oldSelection }, new List<UserProfile> { profile })));
            if (_model.SelectedProfile != profile)
            {
                // The change was refused (unsaved changes kept): the list shows the profile still selected.
                ShowSelectedProfile();
            }
        }

        private void OnPermissionFocused(object sender, EventArgs e)
        {
            var row = _permissionView.GetRow(_permissionView.FocusedRowHandle) as PermissionRow;
            // Same guards as for profiles; a refused permission change is not redrawn here.
            if (_updating || row == null || row.Permission == _model.SelectedAccessPermission)
            {
                return;
            }

            var oldSelection = _model.SelectedAccessPermission;
            RequestControllerAction(this, new TriggerEventArgs(UserProfileManagementTriggers.ChangeSelectedAccessPermission,
                new ChangeSelectionTriggerContext<AccessPermission>(oldSelection == null ? new List<AccessPermission>() : new List<AccessPermission> { oldSelection }, new List<AccessPermission> { row.Permission })));
        }

        private void OnFormChanged(object sender, EventArgs e)
        {
            // Changes made by the view itself, or reported by the control as value setting, send
            // no RefreshDataFromForm.
            if (!_updating && !((QuareVel.UserInterface.Controls.ISupportEditing)sender).IsValueSetting)
            {
                RequestControllerAction(this, new TriggerEventArgs(Triggers.RefreshDataFromForm));
            }
        }

        private void Fire(Trigger trigger)
        {
            // Only Delete carries a context, the selected profile; every other trigger, and Delete
            // with nothing selected, goes with a null context.
            TriggerContext context = trigger == Triggers.Delete && _model.SelectedProfile != null
                ? new SelectedEntitiesTriggerContext<UserProfile>(new[] { _model.SelectedProfile })
                : null;
            RequestControllerAction(this, new TriggerEventArgs(trigger, context));
        }

        #endregion

        #region Layout

        private void CreateToolbarElements()
        {
            var navigationGroup = ToolbarHelper.CreateGroup(Resources.ProfileMasterDetailBrowser_RibbonNavigationGroup);
            var goBack = ToolbarHelper.CreateButton(UserInterface.WindowsForms.Properties.Resources.RibbonHelper_GoBackButtonName, string.Empty, string.Empty, UserInterface.WindowsForms.Properties.Resources.GoBack);
            // Go back does not pass through the controller; a new NavigationService is made per
            // click.
            goBack.ItemClick += (s, e) => new NavigationService().GoBack();
            navigationGroup.ItemLinks.Add(goBack);
            ToolbarElements.Add(navigationGroup);

            var maintenanceGroup = ToolbarHelper.CreateGroup(Resources.ProfileMasterDetailBrowser_RibbonMaintenanceGroup);
            maintenanceGroup.ItemLinks.Add(ToolbarHelper.CreateButton(Resources.ProfileMasterDetailBrowser_AddProfile, string.Empty, string.Empty, Resources.ProfileAdd, CreateCommand(Triggers.Add)));
            maintenanceGroup.ItemLinks.Add(ToolbarHelper.CreateButton(Resources.ProfileMasterDetailBrowser_DeleteProfile, string.Empty, string.Empty, Resources.ProfileDelete, CreateCommand(Triggers.Delete)));
            ToolbarElements.Add(maintenanceGroup);

            ToolbarElements.Add(ToolbarHelper.CreateModificationGroup(Resources.ProfileMasterDetailBrowser_RibbonModificationGroup,
                CreateCommand(Triggers.Save), CreateCommand(Triggers.RevertModifications), CreateCommand(Triggers.Undo)));

            ToolbarElements.Add(new RibbonHelper(this).CreateHelpGroup("profiles.html", this));
        }

        /// <summary>
        /// The command of a ribbon button: fires <paramref name="trigger"/>, enabled while the controller grants it.
        /// </summary>
        private UiCommand CreateCommand(Trigger trigger)
        {
            // CanExecute asks the controller's grant each time, so a button's enabled state
            // follows the state machine.
            return UiCommand.Create(new RelayCommand(o => Fire(trigger), o => _isAccessGranted(trigger)), null, null, trigger.ToString());
        }

        private void InitializeComponent()
        {
            _profileView = new GridView();
            _profileGrid = new GridControl { Dock = DockStyle.Fill, MainView = _profileView };
            AddColumn(_profileView, "Name", Resources.ProfileMasterDetailBrowser_ProfileName);
            AddColumn(_profileView, "Description", Resources.ProfileMasterDetailBrowser_ProfileDescription);
            _profileView.FocusedRowChanged += (s, e) => OnProfileFocused(s, e);

            _nameEdit = new DevExpressTextEdit { Dock = DockStyle.Fill, ShowModified = true, IsUndoDisabled = true };
            _descriptionEdit = new DevExpressTextEdit { Dock = DockStyle.Fill, ShowModified = true, IsUndoDisabled = true };
            _nameEdit.ValueChanged += OnFormChanged;
            _descriptionEdit.ValueChanged += OnFormChanged;

            _permissionView = new GridView();
            _permissionGrid = new GridControl { Dock = DockStyle.Fill, MainView = _permissionView };
            AddColumn(_permissionView, "Name", Resources.ProfileMasterDetailBrowser_AccessPermission);
            AddColumn(_permissionView, "Granted", Resources.ProfileMasterDetailBrowser_Granted);
            _permissionView.FocusedRowChanged += (s, e) => OnPermissionFocused(s, e);

            _grantedEdit = new DevExpressCheckedEdit { Dock = DockStyle.Fill, Text = Resources.ProfileMasterDetailBrowser_Granted, IsUndoDisabled = true };
            _grantedEdit.Properties.Caption = Resources.ProfileMasterDetailBrowser_Granted;
            _grantedEdit.ValueChanged += OnFormChanged;

            var detail = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 5, Padding = new Padding(6) };
            detail.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130));
            detail.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            detail.RowStyles.Add(new RowStyle(SizeType.Absolute, 28));
            detail.RowStyles.Add(new RowStyle(SizeType.Absolute, 28));
            detail.RowStyles.Add(new RowStyle(SizeType.Absolute, 24));
            detail.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            detail.RowStyles.Add(new RowStyle(SizeType.Absolute, 28));
            detail.Controls.Add(new Label { Text = Resources.ProfileMasterDetailBrowser_ProfileName, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft }, 0, 0);
            detail.Controls.Add(_nameEdit, 1, 0);
            detail.Controls.Add(new Label { Text = Resources.ProfileMasterDetailBrowser_ProfileDescription, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft }, 0, 1);
            detail.Controls.Add(_descriptionEdit, 1, 1);
            detail.Controls.Add(new Label { Text = Resources.ProfileMasterDetailBrowser_AccessPermissions, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.BottomLeft }, 0, 2);
            detail.SetColumnSpan(_permissionGrid, 2);
            detail.Controls.Add(_permissionGrid, 0, 3);
            detail.Controls.Add(_grantedEdit, 1, 4);

            var split = new SplitContainer { Dock = DockStyle.Fill, Size = new System.Drawing.Size(900, 600), SplitterDistance = 300 };
            split.Panel1.Controls.Add(_profileGrid);
            split.Panel2.Controls.Add(detail);
            Controls.Add(split);
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// FieldName binds the column to the property of that name on the row objects: Name and
        /// Description of UserProfile, Name and Granted of PermissionRow.
        /// </summary>
        private static void AddColumn(GridView view, string fieldName, string caption)
        {
            var column = view.Columns.Add();
            column.FieldName = fieldName;
            column.Caption = caption;
            column.Width = 180;
            column.Visible = true;
        }

        #endregion

        /// <summary>
        /// A row of the permission list.
        /// </summary>
        private sealed class PermissionRow
        {
            /// <summary>
            /// The granted flag is copied when the row is built, so the list shows a new value only
            /// after ShowSelectedProfile rebuilds it.
            /// </summary>
            public PermissionRow(AccessPermission permission, string name, bool granted)
            {
                Permission = permission;
                Name = name;
                Granted = granted;
            }

            public AccessPermission Permission { get; private set; }

            public string Name { get; private set; }

            public bool Granted { get; private set; }
        }
    }
}
