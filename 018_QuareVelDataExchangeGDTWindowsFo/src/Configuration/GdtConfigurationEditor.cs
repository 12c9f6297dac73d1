 /*
  * Shows a Windows Forms editor panel for the GDT exchange settings: sender and receiver id,
  * character set, mapping variant, report, data folder and spool folder. Construction builds the
  * layout, adds ribbon groups that wrap view model commands, and fills the three lookup lists.
  * Start subscribes to the view model's PropertyChanged and runs its load command; a change named
  * "GdtConfiguration" then rebinds each editor to one property of the loaded configuration.
  * Suspend runs the view model's suspend command only when it can execute, and only then
  * unsubscribes. The two folder buttons open a folder browser that starts at the current text only
  * if that folder exists.
  */
 using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using QuareVel.UserInterface.Fields;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.PersistenceLayer;
using QuareVel.DataPersistence;
using QuareVel.DataExchange.GDT.PersistenceLayer;
using QuareVel.Automaton.Command;
using QuareVel.Infrastructure;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using QuareVel.Exception;
using DevExpress.XtraBars.Ribbon;
using QuareVel.FileSystem;
using QuareVel.UserInterface.WindowsForms.Properties;
using UiCommand = QuareVel.Tap.UiCommand;
using QuareVel.UserInterface.ModelViewController;
using System.Windows.Input;

namespace QuareVel.DataExchange.GDT.WindowsForms.Configuration
{
    /// <summary>
    /// Keeps the control out of the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public class GdtConfigurationEditor : UserInterfaceModule
    {
        #region fields...
        /// <summary>
        /// Set once in the constructor and never replaced; the ribbon commands, Start, Suspend and
        /// the property-changed handler all read it.
        /// </summary>
        private readonly GdtConfigurationViewModel _viewModel;
        /// <summary>
        /// Replaced with a new instance each time the view model reports a change to
        /// "GdtConfiguration", so it always wraps the configuration object current at that moment.
        /// </summary>
        private BindingSource _gdtConfigurationBindingSource;
        /// <summary>
        /// Maps each editor to one configuration property; recreated together with the binding
        /// source rather than reused.
        /// </summary>
        private DataBindingHelper<GdtConfiguration> _gdtBindingHelper;
        /// <summary>
        /// Disposed in Dispose only when it is not null.
        /// </summary>
        private IContainer components;
        private LayoutControl layoutGdtConfigurationEdtior;
        private LayoutControlGroup layoutGdtCofnigurationEdtiorlGroup;
        private DevExpressLookupEdit characterSet;
        private DevExpressTextEdit receiverId;
        private DevExpressTextEdit senderId;
        private EmptySpaceItem emptySpaceItem1;
        private LayoutControlGroup layoutCommonConfigurationGroup;
        private LayoutControlItem layoutSenderId;
        private LayoutControlItem layoutReceiverId;
        private EmptySpaceItem emptySpaceItem2;
        private LayoutControlItem layoutCharacterSet;
        private DevExpressButtonEdit folderName;
        private LayoutControlItem layoutFolderName;
        private DevExpressLookupEdit reportId;
        private LayoutControlItem layoutReportId;
        private DevExpressButtonEdit spoolFolderName;
        private LayoutControlItem layoutSpoolFolderName;
        private DevExpressLookupEdit gdtMapping;
        private LayoutControlItem layoutGdtMapping;
        private LayoutControlItem layoutControlItem1;
        #endregion

        #region construction and destruction...
        #region ctor()
        /// <summary>
        /// Builds its own view model from new navigation and dialog services, a unit-of-work
        /// factory that creates system configuration contexts, and the shared command manager
        /// instance.
        /// </summary>
        public GdtConfigurationEditor()
            : this(new GdtConfigurationViewModel(new NavigationService(), new DialogService(), new UnitOfWorkFactory<ISystemConfigurationContext>(SystemConfigurationContext.Create), Automaton.Command.CommandManager.Instance))
        {
        }

        public GdtConfigurationEditor(GdtConfigurationViewModel gdtConfigurationViewModel)
        {
            // A null view model is rejected here, before any field is set.
            Contract.Requires<ArgumentNullException>(gdtConfigurationViewModel != null);
            _viewModel = gdtConfigurationViewModel;
            // Identifies this module through a fixed signature.
            Fingerprint = Signatures.ModuleMiraGdtConfigurationViewer;

            // The editors must exist before Initialize runs, because InitializeControls fills
            // their data sources and validators. The ribbon commands need _viewModel, so it is
            // assigned first.
            InitializeComponent();
            Initialize();
            this.AllowCustomizationMenu(false);
        }
        #endregion
        #endregion
        #region protected methods...
        #region OnModelChanged()
        /// <summary>
        /// Ignores events that arrive before the window handle exists, list changes, and single
        /// objects of any type other than GdtConfiguration. A matching event passes its changed
        /// object on; if the cast fails, null is passed.
        /// </summary>
        private void OnModelChanged(object sender, ModelChangedEventArgs e)
        {
            if (!this.IsHandleCreated)
                return;

            if (!e.IsList)
            {
                // Update the gdtConfiguration.
                if (e.Type == typeof(GdtConfiguration))
                {
                    UpdateDataBindings(e.ChangedObject as GdtConfiguration);
                }
            }
        }

        private void OnDiscardChanges()
        {
        }
        #endregion

        void OnSelectDataFolderClick(object sender, ButtonPressedEventArgs e)
        {
            // The button event arguments can be null; in that case the handler does nothing.
            if (e == null)
                return;

            // Only the ellipsis button opens the browser; any other button kind is ignored.
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                try
                {
                    // Stays false when the text is empty or the existence check throws, so in both
                    // cases the dialog opens without a preselected path.
                    bool exists = false;
                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        // An empty text skips the file system check completely.
                        if (string.IsNullOrEmpty(folderName.Text) == false)
                            exists = folderName.Text.DoesFolderExist();
                    }

                    // ReSharper disable EmptyGeneralCatchClause
                    catch 
                    // ReSharper restore EmptyGeneralCatchClause
                    {
                        // Shows the failed text inside the localized message, titled for the data
                        // folder, and then continues on to the dialog.
                        SystemConfigurationManager.Instance.UserInterfaceManager.ShowMessageBox(string.Format(Properties.Resources.GdtConfigurationEditor_FolderNameCheckFailureMessage, folderName.Text), Properties.Resources.GdtConfigurationEditor_FolderNameCheckFailure_DataFolder, AnswerOptionType.OK, MessageIcon.Error);
                    }

                    finally
                    {
                        // Resets the cursor before the modal dialog opens, so the wait cursor is
                        // not shown while the user browses.
                        Cursor.Current = Cursors.Default;
                    }

                    // For example, if the folder in the text exists, the dialog opens there. If
                    // the folder does not exist or the text is empty, an empty path is used and
                    // the dialog starts at its root.
                    var selectedPath = exists ? folderName.Text : string.Empty;
                    using (var folderBrowserDialog = new FolderBrowserDialog())
                    {
                        folderBrowserDialog.Description = Properties.Resources.GdtConfigurationEditor_OnSelectDataFolderClick_ChooseFolderName;
                        // The user can only pick an existing folder below the My Computer root;
                        // the dialog cannot create a folder.
                        folderBrowserDialog.ShowNewFolderButton = false;
                        folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
                        folderBrowserDialog.SelectedPath = selectedPath;
                        // Only OK writes the choice back. Cancel leaves the editor text unchanged.
                        if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                        {
                            folderName.Text = folderBrowserDialog.SelectedPath;
                        }
                    }
                }
                finally
                {
                    // Resets the cursor again even if the dialog itself throws.
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Same flow as the data folder handler, but it works on the spool folder editor and uses a
        /// spool-specific title in the error message.
        /// </summary>
        void OnSelectSpoolFolderClick(object sender, ButtonPressedEventArgs e)
        {
            if (e == null)
                return;

            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                try
                {
                    bool exists = false;
                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        if (string.IsNullOrEmpty(spoolFolderName.Text) == false)
                            exists = spoolFolderName.Text.DoesFolderExist();
                    }

                        // ReSharper disable EmptyGeneralCatchClause
                    catch
                    // ReSharper restore EmptyGeneralCatchClause
                    {
                        // The title names the spool folder, so the user can tell which of the two
                        // checks failed.
                        SystemConfigurationManager.Instance.UserInterfaceManager.ShowMessageBox(string.Format(Properties.Resources.GdtConfigurationEditor_FolderNameCheckFailureMessage, spoolFolderName.Text), Properties.Resources.GdtConfigurationEditor_FolderNameCheckFailure_SpoolFolder, AnswerOptionType.OK, MessageIcon.Error);
                    }

                    finally
                    {
                        Cursor.Current = Cursors.Default;
                    }

                    var selectedPath = exists ? spoolFolderName.Text : string.Empty;
                    using (var folderBrowserDialog = new FolderBrowserDialog())
                    {
                        folderBrowserDialog.Description = Properties.Resources.GdtConfigurationEditor_OnSelectSpoolFolderClick_ChooseFolderName;
                        folderBrowserDialog.ShowNewFolderButton = false;
                        folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
                        folderBrowserDialog.SelectedPath = selectedPath;
                        if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                        {
                            spoolFolderName.Text = folderBrowserDialog.SelectedPath;
                        }
                    }
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }


        #region OnGetSelectedEntity()
        private GdtConfiguration OnGetSelectedEntity()
        {
            return null;
        }
        #endregion

        #region CreateRibbonBarCommands
        /// <summary>
        /// Builds three ribbon groups in order: navigation with go-back, modification with save,
        /// revert-all and revert-last, and help with a single button. Every button wraps a view
        /// model command, so enabling and execution are left to the view model.
        /// </summary>
        private void CreateRibbonBarCommands()
        {
            var navigationGroup = ToolbarHelper.CreateNavigationGroup(Resources.RibbonHelper_NavigationGroupName, UiCommand.Create(_viewModel.GobackCommand));
            ToolbarElements.Add(navigationGroup);

            // Create the gdtConfiguration group
            var modificationGroup = ToolbarHelper.CreateModificationGroup(Resources.RibbonHelper_RibbonModificaitonGroup,
                                         UiCommand.Create(_viewModel.SaveCommand, null, null, "Save"),
                                         UiCommand.Create(_viewModel.RevertAllChangesCommand, null, null, "RevertAll"),
                                         UiCommand.Create(_viewModel.RevertLastChangeCommand, null, null, "RevertLast"));
            ToolbarElements.Add(modificationGroup);


            var helpGroup = ToolbarHelper.CreateGroup(Resources.RibbonHelper_HelpGroupName);
            // The help group is added to the toolbar first, and its button link is added
            // afterwards.
            ToolbarElements.Add(helpGroup);
            helpGroup.ItemLinks.Add(ToolbarHelper.CreateButton(Resources.RibbonHelper_HelpButtonName,
                                                                 string.Empty, string.Empty,
                                                                 Resources.Help,
                                                                 UiCommand.Create(_viewModel.CallHelpCommand)));
        }
        #endregion
        #region InitializeControls
        /// <summary>
        /// Fills the three lookup editors with name/value items and replaces their designer columns
        /// with a single "Name" column. It also attaches the folder validators to both folder
        /// editors.
        /// </summary>
        private void InitializeControls()
        {
            // Lists every GdtEncoding value, wraps each one, and removes wrappers that compare as
            // equal. The list is sorted by display name, so the order does not depend on the
            // enum's declaration order.
            characterSet.Properties.DataSource = Enum.GetValues(typeof(GdtEncoding))
                                                     .Cast<Enum>()
                                                     .Select(value => new ComboBoxEditItemWrapper(value))
                                                     .Distinct()
                                                     .OrderBy(item => item.Name)
                                                     .ToList();
            // Shows the Name of each item and stores its Value in the bound property.
            characterSet.Properties.DisplayMember = "Name";
            characterSet.Properties.ValueMember = "Value";
            var characterSetColumnCollection = characterSet.Properties.Columns;
            // If the editor exposes no column collection, the designer columns are left as they
            // are.
            if (characterSetColumnCollection != null)
            {
                var currentCaption = @"Name";

                // Keeps the caption of the first designer column, which comes from the resources,
                // before clearing the columns. "Name" is used only when no column exists.
                if (characterSetColumnCollection.Count > 0)
                {
                    var characterSetCaption = characterSetColumnCollection[0];
                    if (characterSetCaption != null)
                        currentCaption = characterSetCaption.Caption;

                    characterSetColumnCollection.Clear();
                }

                characterSetColumnCollection.Add(new LookUpColumnInfo("Name", currentCaption, 0));
            }

            // A fixed list of four mapping variants. Each value is a string from "1" to "4", so
            // the bound GdtMapping receives the string, not a number.
            gdtMapping.Properties.DataSource = new List<object>
                                               {
                                                   new ComboBoxEditItemWrapper(Properties.Resources.GdtConfiguration_Standard, "1"),
                                                   new ComboBoxEditItemWrapper(Properties.Resources.GdtConfiguration_Alternative, "2"),
                                                   new ComboBoxEditItemWrapper(Properties.Resources.GdtConfiguration_Extended, "3"),
                                                   new ComboBoxEditItemWrapper(Properties.Resources.GdtConfiguration_Avantgarde, "4"),
                                               };
            gdtMapping.Properties.DisplayMember = "Name";
            gdtMapping.Properties.ValueMember = "Value";
            var gdtMappingColumnCollection = gdtMapping.Properties.Columns;
            if (gdtMappingColumnCollection != null)
            {
                var currentCaption = @"Name";

                if (gdtMappingColumnCollection.Count > 0)
                {
                    var gdtMappingColumn = gdtMappingColumnCollection[0];
                    if (gdtMappingColumn != null)
                        currentCaption = gdtMappingColumn.Caption;

                    gdtMappingColumnCollection.Clear();
                }

                gdtMappingColumnCollection.Add(new LookUpColumnInfo("Name", currentCaption, 0));
            }

            // Offers four patient report selectors. Each numeric Id is converted to a string, so
            // the stored value matches the string form used by the other lists.
            reportId.Properties.DataSource = new List<object>
                                               {
                                                   new ComboBoxEditItemWrapper(PatientManagement.Mira.WindowsForms.PatientReportSelectors.SingleTestDetailReport.ReportName, Convert.ToString(PatientManagement.Mira.WindowsForms.PatientReportSelectors.SingleTestDetailReport.Id)),
                                                   new ComboBoxEditItemWrapper(PatientManagement.Mira.WindowsForms.PatientReportSelectors.TestOverviewBasicReport.ReportName, Convert.ToString(PatientManagement.Mira.WindowsForms.PatientReportSelectors.TestOverviewBasicReport.Id)),
                                                   new ComboBoxEditItemWrapper(PatientManagement.Mira.WindowsForms.PatientReportSelectors.SideBySideDetailReport.ReportName, Convert.ToString(PatientManagement.Mira.WindowsForms.PatientReportSelectors.SideBySideDetailReport.Id)),
                                                   new ComboBoxEditItemWrapper(PatientManagement.Mira.WindowsForms.PatientReportSelectors.AudiogramReportSideBySide.ReportName, Convert.ToString(PatientManagement.Mira.WindowsForms.PatientReportSelectors.AudiogramReportSideBySide.Id))
                                               };
            reportId.Properties.DisplayMember = "Name";
            reportId.Properties.ValueMember = "Value";
            var reportIdColumnCollection = reportId.Properties.Columns;
            if (reportIdColumnCollection != null)
            {
                var currentCaption = "Name";

                if (reportIdColumnCollection.Count > 0)
                {
                    var reportIdColumn = reportIdColumnCollection[0];
                    if (reportIdColumn != null)
                        currentCaption = reportIdColumn.Caption;

                    reportIdColumnCollection.Clear();
                }

                reportIdColumnCollection.Add(new LookUpColumnInfo("Name", currentCaption, 0));
            }

            // Each folder editor gets its own validator and its own localized error text.
            folderName.Validator = new FolderNameValidator { ErrorText = Properties.Resources.GdtConfigurationEditor_InitializeControls_GdtFolderNameInvalid };
            spoolFolderName.Validator = new FolderNameValidator { ErrorText = Properties.Resources.GdtConfigurationEditor_InitializeControls_GdtSpoolFolderNameInvalid };
        }
        #endregion
        #region OnNotInList
        void OnNotInList(object sender, GetNotInListValueEventArgs e)
        {
        }
        #endregion

        #region UpdateDataBindings()
        void UpdateDataBindings(GdtConfiguration dataSource)
        {
        }
        #endregion
        #endregion
        #region public methods...
        #region Start()
        /// <summary>
        /// Throws if no view model is present, and otherwise returns true once loading has been
        /// started.
        /// </summary>
        public override bool Start(object obj = null)
        {
            if (_viewModel == null)
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>("No view model has been setup.");

            // Subscribes before running the load command, so that a "GdtConfiguration" change
            // raised during loading reaches the handler and binds the editors.
            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            _viewModel.LoadGdtConfigurationCommand.Execute(null);
            return true;
        }
        #endregion

        /// <summary>
        /// A missing view model counts as suspended. Otherwise the force flag goes to both
        /// CanExecute and Execute. The return value tells the caller whether suspension happened.
        /// </summary>
        public override bool Suspend(bool force = false)
        {
            if (_viewModel == null)
                return true;
            var command = _viewModel.SuspendCommand;
            var canExecute = command.CanExecute(force);
            if(canExecute)
            {
                command.Execute(force);
                 // Unsubscribes only after a successful suspend, so a refused suspend keeps the
                 // editor listening for changes.
                 _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }
            return canExecute;
        }
        #endregion
        #region private methods...
        #region Initialize()
        /// <summary>
        /// Runs after InitializeComponent: ribbon first, then fill docking, then the lookup lists
        /// and validators.
        /// </summary>
        private void Initialize()
        {
            CreateRibbonBarCommands();
            Dock = DockStyle.Fill;
            InitializeControls();
        }
        #endregion

        void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A null argument is ignored.
            if (e == null)
            {
                return;
            }

            // An ordinal, case-sensitive match, so only the exact name "GdtConfiguration" triggers
            // a rebind; other property names are ignored.
            if (string.CompareOrdinal(e.PropertyName, "GdtConfiguration") == 0)
            {
                // Wraps the view model's current configuration each time this runs; earlier
                // bindings are not reused.
                _gdtConfigurationBindingSource = new BindingSource { DataSource = _viewModel.GdtConfiguration };
                _gdtBindingHelper = new DataBindingHelper<GdtConfiguration>();
                _gdtBindingHelper.AddValue(senderId, item => item.SenderId);
                _gdtBindingHelper.AddValue(receiverId, item => item.ReceiverId);
                // The character set lookup writes to EEncoding. Its stored values are the enum
                // values set up in InitializeControls.
                _gdtBindingHelper.AddValue(characterSet, item => item.EEncoding);
                _gdtBindingHelper.AddValue(gdtMapping, item => item.GdtMapping);
                _gdtBindingHelper.AddValue(reportId, item => item.ReportId);
                _gdtBindingHelper.AddValue(folderName, item => item.Folder);
                _gdtBindingHelper.AddValue(spoolFolderName, item => item.SpoolFolder);
                // Applied only after all seven editors have been registered, so every editor binds
                // to the same new source.
                _gdtBindingHelper.ApplyDataSource(_gdtConfigurationBindingSource);
            }
        }

        #region Dispose()
        /// <summary>
        /// Disposes the component container only during explicit disposal, then lets the base class
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region InitializeComponent()
        /// <summary>
        /// Creates the editors and layout items, with localized texts, colors and button kinds
        /// taken from resources. BeginInit is called on every item before any property is set and
        /// EndInit on every item afterwards, so the layout is applied once. Rows are 24 px high and
        /// stacked by Y position: sender 0, receiver 24, character set 48, mapping 72, report 96,
        /// data folder 120, spool folder 144, with empty space from 168. This is also where both
        /// folder button handlers are connected.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(GdtConfigurationEditor));
            layoutGdtConfigurationEdtior = new LayoutControl();
            gdtMapping = new DevExpressLookupEdit();
            spoolFolderName = new DevExpressButtonEdit();
            reportId = new DevExpressLookupEdit();
            folderName = new DevExpressButtonEdit();
            characterSet = new DevExpressLookupEdit();
            receiverId = new DevExpressTextEdit();
            senderId = new DevExpressTextEdit();
            layoutGdtCofnigurationEdtiorlGroup = new LayoutControlGroup();
            layoutCommonConfigurationGroup = new LayoutControlGroup();
            layoutSenderId = new LayoutControlItem();
            layoutReceiverId = new LayoutControlItem();
            emptySpaceItem2 = new EmptySpaceItem();
            layoutCharacterSet = new LayoutControlItem();
            layoutFolderName = new LayoutControlItem();
            layoutReportId = new LayoutControlItem();
            emptySpaceItem1 = new EmptySpaceItem();
            layoutSpoolFolderName = new LayoutControlItem();
            layoutGdtMapping = new LayoutControlItem();
            layoutControlItem1 = new LayoutControlItem();
            ((ISupportInitialize)layoutGdtConfigurationEdtior).BeginInit();
            layoutGdtConfigurationEdtior.SuspendLayout();
            ((ISupportInitialize)gdtMapping.Properties).BeginInit();
            ((ISupportInitialize)spoolFolderName.Properties).BeginInit();
            ((ISupportInitialize)reportId.Properties).BeginInit();
            ((ISupportInitialize)folderName.Properties).BeginInit();
            ((ISupportInitialize)characterSet.Properties).BeginInit();
            ((ISupportInitialize)receiverId.Properties).BeginInit();
            ((ISupportInitialize)senderId.Properties).BeginInit();
            ((ISupportInitialize)layoutGdtCofnigurationEdtiorlGroup).BeginInit();
            ((ISupportInitialize)layoutCommonConfigurationGroup).BeginInit();
            ((ISupportInitialize)layoutSenderId).BeginInit();
            ((ISupportInitialize)layoutReceiverId).BeginInit();
            ((ISupportInitialize)emptySpaceItem2).BeginInit();
            ((ISupportInitialize)layoutCharacterSet).BeginInit();
            ((ISupportInitialize)layoutFolderName).BeginInit();
            ((ISupportInitialize)layoutReportId).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            ((ISupportInitialize)layoutSpoolFolderName).BeginInit();
            ((ISupportInitialize)layoutGdtMapping).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            SuspendLayout();
            // 
            // layoutGdtConfigurationEdtior
            // 
            layoutGdtConfigurationEdtior.Controls.Add(gdtMapping);
            layoutGdtConfigurationEdtior.Controls.Add(spoolFolderName);
            layoutGdtConfigurationEdtior.Controls.Add(reportId);
            layoutGdtConfigurationEdtior.Controls.Add(folderName);
            layoutGdtConfigurationEdtior.Controls.Add(characterSet);
            layoutGdtConfigurationEdtior.Controls.Add(receiverId);
            layoutGdtConfigurationEdtior.Controls.Add(senderId);
            resources.ApplyResources(layoutGdtConfigurationEdtior, "layoutGdtConfigurationEdtior");
            layoutGdtConfigurationEdtior.Name = "layoutGdtConfigurationEdtior";
            layoutGdtConfigurationEdtior.OptionsView.UseDefaultDragAndDropRendering = false;
            layoutGdtConfigurationEdtior.Root = layoutGdtCofnigurationEdtiorlGroup;
            // 
            // gdtMapping
            // 
            gdtMapping.DataSource = null;
            gdtMapping.EnterMoveNextControl = true;
            gdtMapping.FormatString = null;
            gdtMapping.IsActive = true;
            gdtMapping.IsMandatory = true;
            gdtMapping.IsReadOnly = false;
            gdtMapping.IsUndoing = false;
            resources.ApplyResources(gdtMapping, "gdtMapping");
            gdtMapping.Name = "gdtMapping";
            gdtMapping.Properties.Appearance.BackColor = (System.Drawing.Color)resources.GetObject("gdtMapping.Properties.Appearance.BackColor");
            gdtMapping.Properties.Appearance.BorderColor = (System.Drawing.Color)resources.GetObject("gdtMapping.Properties.Appearance.BorderColor");
            gdtMapping.Properties.Appearance.Options.UseBackColor = true;
            gdtMapping.Properties.Appearance.Options.UseBorderColor = true;
            gdtMapping.Properties.BorderStyle = BorderStyles.Simple;
            gdtMapping.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines)resources.GetObject("gdtMapping.Properties.Buttons")) });
            gdtMapping.Properties.Columns.AddRange(new LookUpColumnInfo[] { new LookUpColumnInfo(resources.GetString("gdtMapping.Properties.Columns"), resources.GetString("gdtMapping.Properties.Columns1")) });
            gdtMapping.Properties.NullText = resources.GetString("gdtMapping.Properties.NullText");
            gdtMapping.ShowEmptyElement = false;
            gdtMapping.StyleController = layoutGdtConfigurationEdtior;
            gdtMapping.Validator = null;
            gdtMapping.Value = null;
            // 
            // spoolFolderName
            // 
            resources.ApplyResources(spoolFolderName, "spoolFolderName");
            spoolFolderName.EnterMoveNextControl = true;
            spoolFolderName.FormatString = null;
            spoolFolderName.IsActive = true;
            spoolFolderName.IsMandatory = true;
            spoolFolderName.IsNavigationOnly = false;
            spoolFolderName.IsReadOnly = false;
            spoolFolderName.IsUndoDisabled = false;
            spoolFolderName.IsUndoing = false;
            spoolFolderName.Name = "spoolFolderName";
            spoolFolderName.Properties.Appearance.BackColor = (System.Drawing.Color)resources.GetObject("spoolFolderName.Properties.Appearance.BackColor");
            spoolFolderName.Properties.Appearance.BorderColor = (System.Drawing.Color)resources.GetObject("spoolFolderName.Properties.Appearance.BorderColor");
            spoolFolderName.Properties.Appearance.Options.UseBackColor = true;
            spoolFolderName.Properties.Appearance.Options.UseBorderColor = true;
            spoolFolderName.Properties.BorderStyle = BorderStyles.Simple;
            spoolFolderName.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            spoolFolderName.ShowModified = true;
            spoolFolderName.StyleController = layoutGdtConfigurationEdtior;
            spoolFolderName.UniqueModelMemberIdentifier = null;
            spoolFolderName.Validator = null;
            spoolFolderName.Value = "";
            spoolFolderName.ButtonClick += OnSelectSpoolFolderClick;
            // 
            // reportId
            // 
            reportId.DataSource = null;
            reportId.EnterMoveNextControl = true;
            reportId.FormatString = null;
            reportId.IsActive = true;
            reportId.IsMandatory = true;
            reportId.IsReadOnly = false;
            reportId.IsUndoing = false;
            resources.ApplyResources(reportId, "reportId");
            reportId.Name = "reportId";
            reportId.Properties.Appearance.BackColor = (System.Drawing.Color)resources.GetObject("reportId.Properties.Appearance.BackColor");
            reportId.Properties.Appearance.BorderColor = (System.Drawing.Color)resources.GetObject("reportId.Properties.Appearance.BorderColor");
            reportId.Properties.Appearance.Options.UseBackColor = true;
            reportId.Properties.Appearance.Options.UseBorderColor = true;
            reportId.Properties.BorderStyle = BorderStyles.Simple;
            reportId.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines)resources.GetObject("reportId.Properties.Buttons")) });
            reportId.Properties.Columns.AddRange(new LookUpColumnInfo[] { new LookUpColumnInfo(resources.GetString("reportId.Properties.Columns"), resources.GetString("reportId.Properties.Columns1")) });
            reportId.Properties.NullText = resources.GetString("reportId.Properties.NullText");
            reportId.ShowEmptyElement = true;
            reportId.StyleController = layoutGdtConfigurationEdtior;
            reportId.Validator = null;
            reportId.Value = null;
            // 
            // folderName
            // 
            resources.ApplyResources(folderName, "folderName");
            folderName.EnterMoveNextControl = true;
            folderName.FormatString = null;
            folderName.IsActive = true;
            folderName.IsMandatory = true;
            folderName.IsNavigationOnly = false;
            folderName.IsReadOnly = false;
            folderName.IsUndoDisabled = false;
            folderName.IsUndoing = false;
            folderName.Name = "folderName";
            folderName.Properties.Appearance.BackColor = (System.Drawing.Color)resources.GetObject("folderName.Properties.Appearance.BackColor");
            folderName.Properties.Appearance.BorderColor = (System.Drawing.Color)resources.GetObject("folderName.Properties.Appearance.BorderColor");
            folderName.Properties.Appearance.Options.UseBackColor = true;
            folderName.Properties.Appearance.Options.UseBorderColor = true;
            folderName.Properties.BorderStyle = BorderStyles.Simple;
            folderName.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            folderName.ShowModified = true;
            folderName.StyleController = layoutGdtConfigurationEdtior;
            folderName.UniqueModelMemberIdentifier = null;
            folderName.Validator = null;
            folderName.Value = "";
            folderName.ButtonClick += OnSelectDataFolderClick;
            // 
            // characterSet
            // 
            characterSet.DataSource = null;
            characterSet.EnterMoveNextControl = true;
            characterSet.FormatString = null;
            characterSet.IsActive = true;
            characterSet.IsMandatory = true;
            characterSet.IsReadOnly = false;
            characterSet.IsUndoing = false;
            resources.ApplyResources(characterSet, "characterSet");
            characterSet.Name = "characterSet";
            characterSet.Properties.Appearance.BackColor = (System.Drawing.Color)resources.GetObject("characterSet.Properties.Appearance.BackColor");
            characterSet.Properties.Appearance.BorderColor = (System.Drawing.Color)resources.GetObject("characterSet.Properties.Appearance.BorderColor");
            characterSet.Properties.Appearance.Options.UseBackColor = true;
            characterSet.Properties.Appearance.Options.UseBorderColor = true;
            characterSet.Properties.BorderStyle = BorderStyles.Simple;
            characterSet.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines)resources.GetObject("characterSet.Properties.Buttons")) });
            characterSet.Properties.Columns.AddRange(new LookUpColumnInfo[] { new LookUpColumnInfo(resources.GetString("characterSet.Properties.Columns"), resources.GetString("characterSet.Properties.Columns1")) });
            characterSet.Properties.NullText = resources.GetString("characterSet.Properties.NullText");
            characterSet.ShowEmptyElement = true;
            characterSet.StyleController = layoutGdtConfigurationEdtior;
            characterSet.Validator = null;
            characterSet.Value = null;
            // 
            // receiverId
            // 
            resources.ApplyResources(receiverId, "receiverId");
            receiverId.EnterMoveNextControl = true;
            receiverId.FormatString = null;
            receiverId.IsActive = true;
            receiverId.IsMandatory = true;
            receiverId.IsNavigationOnly = false;
            receiverId.IsReadOnly = false;
            receiverId.IsUndoDisabled = false;
            receiverId.IsUndoing = false;
            receiverId.Name = "receiverId";
            receiverId.Properties.Appearance.BackColor = (System.Drawing.Color)resources.GetObject("receiverId.Properties.Appearance.BackColor");
            receiverId.Properties.Appearance.BorderColor = (System.Drawing.Color)resources.GetObject("receiverId.Properties.Appearance.BorderColor");
            receiverId.Properties.Appearance.Options.UseBackColor = true;
            receiverId.Properties.Appearance.Options.UseBorderColor = true;
            receiverId.Properties.BorderStyle = BorderStyles.Simple;
            receiverId.ShowModified = true;
            receiverId.StyleController = layoutGdtConfigurationEdtior;
            receiverId.UniqueModelMemberIdentifier = null;
            receiverId.Validator = null;
            receiverId.Value = "";
            // 
            // senderId
            // 
            resources.ApplyResources(senderId, "senderId");
            senderId.EnterMoveNextControl = true;
            senderId.FormatString = null;
            senderId.IsActive = true;
            senderId.IsMandatory = true;
            senderId.IsNavigationOnly = false;
            senderId.IsReadOnly = false;
            senderId.IsUndoDisabled = false;
            senderId.IsUndoing = false;
            senderId.Name = "senderId";
            senderId.Properties.Appearance.BackColor = (System.Drawing.Color)resources.GetObject("senderId.Properties.Appearance.BackColor");
            senderId.Properties.Appearance.BorderColor = (System.Drawing.Color)resources.GetObject("senderId.Properties.Appearance.BorderColor");
            senderId.Properties.Appearance.Options.UseBackColor = true;
            senderId.Properties.Appearance.Options.UseBorderColor = true;
            senderId.Properties.BorderStyle = BorderStyles.Simple;
            senderId.ShowModified = true;
            senderId.StyleController = layoutGdtConfigurationEdtior;
            senderId.UniqueModelMemberIdentifier = null;
            senderId.Validator = null;
            senderId.Value = "";
            // 
            // layoutGdtCofnigurationEdtiorlGroup
            // 
            resources.ApplyResources(layoutGdtCofnigurationEdtiorlGroup, "layoutGdtCofnigurationEdtiorlGroup");
            layoutGdtCofnigurationEdtiorlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutGdtCofnigurationEdtiorlGroup.GroupBordersVisible = false;
            layoutGdtCofnigurationEdtiorlGroup.Items.AddRange(new BaseLayoutItem[] { layoutCommonConfigurationGroup });
            layoutGdtCofnigurationEdtiorlGroup.Location = new System.Drawing.Point(0, 0);
            layoutGdtCofnigurationEdtiorlGroup.Name = "layoutGdtCofnigurationEdtiorlGroup";
            layoutGdtCofnigurationEdtiorlGroup.Size = new System.Drawing.Size(780, 564);
            layoutGdtCofnigurationEdtiorlGroup.TextVisible = false;
            // 
            // layoutCommonConfigurationGroup
            // 
            resources.ApplyResources(layoutCommonConfigurationGroup, "layoutCommonConfigurationGroup");
            layoutCommonConfigurationGroup.Items.AddRange(new BaseLayoutItem[]
                                                          {
                                                              layoutSenderId,
                                                              layoutReceiverId,
                                                              emptySpaceItem2,
                                                              layoutCharacterSet,
                                                              layoutFolderName,
                                                              layoutReportId,
                                                              emptySpaceItem1,
                                                              layoutSpoolFolderName,
                                                              layoutGdtMapping
                                                          });
            layoutCommonConfigurationGroup.Location = new System.Drawing.Point(0, 0);
            layoutCommonConfigurationGroup.Name = "layoutCommonConfigurationGroup";
            layoutCommonConfigurationGroup.Size = new System.Drawing.Size(760, 544);
            // 
            // layoutSenderId
            // 
            layoutSenderId.Control = senderId;
            resources.ApplyResources(layoutSenderId, "layoutSenderId");
            layoutSenderId.Location = new System.Drawing.Point(0, 0);
            layoutSenderId.Name = "layoutSenderId";
            layoutSenderId.Size = new System.Drawing.Size(404, 24);
            layoutSenderId.TextSize = new System.Drawing.Size(79, 13);
            // 
            // layoutReceiverId
            // 
            layoutReceiverId.Control = receiverId;
            resources.ApplyResources(layoutReceiverId, "layoutReceiverId");
            layoutReceiverId.Location = new System.Drawing.Point(0, 24);
            layoutReceiverId.Name = "layoutReceiverId";
            layoutReceiverId.Size = new System.Drawing.Size(404, 24);
            layoutReceiverId.TextSize = new System.Drawing.Size(79, 13);
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceItem2, "emptySpaceItem2");
            emptySpaceItem2.Location = new System.Drawing.Point(404, 0);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(332, 96);
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutCharacterSet
            // 
            layoutCharacterSet.Control = characterSet;
            resources.ApplyResources(layoutCharacterSet, "layoutCharacterSet");
            layoutCharacterSet.Location = new System.Drawing.Point(0, 48);
            layoutCharacterSet.Name = "layoutCharacterSet";
            layoutCharacterSet.Size = new System.Drawing.Size(404, 24);
            layoutCharacterSet.TextSize = new System.Drawing.Size(79, 13);
            // 
            // layoutFolderName
            // 
            layoutFolderName.Control = folderName;
            resources.ApplyResources(layoutFolderName, "layoutFolderName");
            layoutFolderName.Location = new System.Drawing.Point(0, 120);
            layoutFolderName.Name = "layoutFolderName";
            layoutFolderName.Size = new System.Drawing.Size(736, 24);
            layoutFolderName.TextSize = new System.Drawing.Size(79, 13);
            // 
            // layoutReportId
            // 
            layoutReportId.Control = reportId;
            resources.ApplyResources(layoutReportId, "layoutReportId");
            layoutReportId.Location = new System.Drawing.Point(0, 96);
            layoutReportId.Name = "layoutReportId";
            layoutReportId.Size = new System.Drawing.Size(736, 24);
            layoutReportId.TextSize = new System.Drawing.Size(79, 13);
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceItem1, "emptySpaceItem1");
            emptySpaceItem1.Location = new System.Drawing.Point(0, 168);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(736, 333);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutSpoolFolderName
            // 
            layoutSpoolFolderName.Control = spoolFolderName;
            resources.ApplyResources(layoutSpoolFolderName, "layoutSpoolFolderName");
            layoutSpoolFolderName.Location = new System.Drawing.Point(0, 144);
            layoutSpoolFolderName.Name = "layoutSpoolFolderName";
            layoutSpoolFolderName.Size = new System.Drawing.Size(736, 24);
            layoutSpoolFolderName.TextSize = new System.Drawing.Size(79, 13);
            // 
            // layoutGdtMapping
            // 
            layoutGdtMapping.Control = gdtMapping;
            resources.ApplyResources(layoutGdtMapping, "layoutGdtMapping");
            layoutGdtMapping.Location = new System.Drawing.Point(0, 72);
            layoutGdtMapping.Name = "layoutGdtMapping";
            layoutGdtMapping.Size = new System.Drawing.Size(404, 24);
            layoutGdtMapping.TextSize = new System.Drawing.Size(79, 13);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = characterSet;
            resources.ApplyResources(layoutControlItem1, "layoutControlItem1");
            layoutControlItem1.Location = new System.Drawing.Point(0, 48);
            layoutControlItem1.Name = "layoutCharacterSet";
            layoutControlItem1.Size = new System.Drawing.Size(404, 24);
            layoutControlItem1.TextSize = new System.Drawing.Size(79, 13);
            layoutControlItem1.TextToControlDistance = 5;
            // 
            // GdtConfigurationEditor
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(layoutGdtConfigurationEdtior);
            Name = "GdtConfigurationEditor";
            ((ISupportInitialize)layoutGdtConfigurationEdtior).EndInit();
            layoutGdtConfigurationEdtior.ResumeLayout(false);
            ((ISupportInitialize)gdtMapping.Properties).EndInit();
            ((ISupportInitialize)spoolFolderName.Properties).EndInit();
            ((ISupportInitialize)reportId.Properties).EndInit();
            ((ISupportInitialize)folderName.Properties).EndInit();
            ((ISupportInitialize)characterSet.Properties).EndInit();
            ((ISupportInitialize)receiverId.Properties).EndInit();
            ((ISupportInitialize)senderId.Properties).EndInit();
            ((ISupportInitialize)layoutGdtCofnigurationEdtiorlGroup).EndInit();
            ((ISupportInitialize)layoutCommonConfigurationGroup).EndInit();
            ((ISupportInitialize)layoutSenderId).EndInit();
            ((ISupportInitialize)layoutReceiverId).EndInit();
            ((ISupportInitialize)emptySpaceItem2).EndInit();
            ((ISupportInitialize)layoutCharacterSet).EndInit();
            ((ISupportInitialize)layoutFolderName).EndInit();
            ((ISupportInitialize)layoutReportId).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ((ISupportInitialize)layoutSpoolFolderName).EndInit();
            ((ISupportInitialize)layoutGdtMapping).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
