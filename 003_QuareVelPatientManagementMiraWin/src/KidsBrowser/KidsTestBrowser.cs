/*
 * Shows a patient list and the tests of the focused patient in two DevExpress grids. A docked
 * panel hosts the viewer control of the focused test, and ribbon groups drive a PatientViewModel.
 * Grid focus changes wait on two 250 ms timers before they reach the view model as commands,
 * selection changes go straight to commands, and every ribbon entry wraps a view-model command or
 * click handler. Results come back through the view model's PropertyChanged events, which
 * OnViewModelPropertyChanged turns into rebinding, refocusing, viewer swaps and ribbon entries
 * built on demand. Reentrancy flags stop the two directions from feeding each other, and Start
 * must run after construction to subscribe, apply the dock layout and load data.
 */
using QuareVel.Automaton.Command;
using QuareVel.DataExchange.PersistenceLayer;
using QuareVel.DataPersistence;
using QuareVel.PatientManagement.Mira.WindowsForms.Properties;
using QuareVel.PersistenceLayer;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.Tap;
using QuareVel.UserInterface;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.UserInterface.Services;
using QuareVel.UserInterface.WindowsForms;
using QuareVel.UserInterface.WindowsForms.Docking.Services;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.DevExpress;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuareVel.AudiologyTest;
using QuareVel.Exception;
using QuareVel.UserInterface.Formatter;
using AppResources = QuareVel.Properties.AppResources;
using PathTestResources = QuareVel.Properties.PathTestResources;
using UiResources = QuareVel.UserInterface.WindowsForms.Properties.Resources;

namespace QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser
{
    /// <summary>
    /// Kept out of the designer toolbox. The module owns three areas created in
    /// InitializeComponent: the patient grid, the tests dock panel and the test viewer dock panel.
    /// All data comes from the PatientViewModel given to the constructor, and until Start runs the
    /// grids only show the empty list.
    /// </summary>
    [ToolboxItem(false)]
    public sealed class KidsTestBrowser : UserInterfaceModule
    {
        #region Constructor/Destructor

        /// <summary>
        /// Builds the module with a fresh PatientViewModel wired to new navigation, dialog,
        /// unit-of-work and dock layout providers plus the shared print service and command manager
        /// instances. It then hands that view model and a new DockLayoutService to the other
        /// constructor.
        /// </summary>
        public KidsTestBrowser()
            : this(
                new PatientViewModel(
                    new NavigationService(),
                    new QuareVel.UserInterface.WindowsForms.UserInterfaceControls.DialogService(),
                    PrintService.Instance,
                    new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                    new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create),
                    new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create),
                    DockLayoutProviderService.Create(),
                    CommandManager.Instance),
                new DockLayoutService())
        {
            // Only instances built through this constructor refresh the test viewer panel's header
            // button image on resize. The chained constructor has already run InitializeComponent,
            // so the panel exists when the handler is attached.
            this._dockPanelTestViewer.SizeChanged += UpdateDockPanelTestViewerHeaderImages;
        }

        /// <summary>
        /// Order matters here. The report types are set on the view model first.
        /// InitializeComponent must create the controls before the panel IDs are set and before
        /// Initialize configures grids, bindings and ribbon. The debounce timers are created last.
        /// Neither argument is checked: a null view model makes Initialize throw as soon as
        /// CreateRibbonBarCommands reads its commands.
        /// </summary>
        public KidsTestBrowser(PatientViewModel patientViewModel, DockLayoutService dockLayoutService)
        {
            this._viewModel = patientViewModel;
            this._dockLayoutService = dockLayoutService;
            this._knownExportIds = new HashSet<Guid>();

            // Registers on the view model the report class to use for each kind of report, before
            // any ribbon command is wired to it.
            this._viewModel.BasicOverallPatientTestReportType = typeof(Reports.PatientTestOverviewReport);
            this._viewModel.DetailPatientTestReportType = typeof(Reports.SingleTestReportMira);
            this._viewModel.SideBySidePatientTestReportType = typeof(Reports.MultipleDetailTestReportMira);
            this._viewModel.ImmittanceReportType = typeof(Reports.ImmittanceReport);
            this._viewModel.AudiogramReportType = typeof(Reports.AudiogramReport);
            this._viewModel.AbrInterAuralReportType = typeof(Reports.AbrInterAuralReport);

            this.Fingerprint = Signatures.ModuleMiraPatientBrowser;

            InitializeComponent();

            // Set after InitializeComponent, so these values replace the IDs assigned there. They
            // are the IDs the panels carry whenever the dock manager's layout is read for saving
            // or set from the view model's layout data.
            this._dockPanelPatientTests.ID = new Guid("FD1C7DB2-C84C-4803-9B39-1180EEA23A46");
            this._dockPanelTestViewer.ID = new Guid("876E26DB-4BE2-4106-81AD-6807FFE371C7");

            // Initialize reads the grid columns, image editors and panels that InitializeComponent
            // created, so it must come after it.
            Initialize();
            this.AllowCustomizationMenu(false);

            // Each timer delays its grid's focus change. A focus change restarts the 250 ms
            // countdown, and only the tick forwards the focused row to the view model, so fast
            // keyboard scrolling sends one command for the row the user stops on.
            this._patientGridTimer = new System.Windows.Forms.Timer { Interval = 250 };
            this._patientGridTimer.Tick += OnPatientGridTimerTick;
            this._testGridTimer = new System.Windows.Forms.Timer { Interval = 250 };
            this._testGridTimer.Tick += OnTestGridTimerTick;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Shared empty list bound to the patient grid before any patients load, and whenever a
        /// ListLoaded event carries no list, so the binding source is never given a null data
        /// source.
        /// </summary>
        readonly List<Patient> _emptyPatientDataSource = new List<Patient>();
        private readonly PatientViewModel _viewModel;
        private BindingSource _patientBindingSource;
        private BindingSource _patientTestBindingSource;

        /// <summary>
        /// Model change events that arrive before the window handle exists. OnModelChanged creates
        /// the list on first use and queues into it; OnHandleCreated replays the entries and then
        /// drops the list.
        /// </summary>
        private List<ModelChangedEventArgs> _eventArgsStack;
        /// <summary>
        /// Lock object for the first-use creation of the event list in OnModelChanged.
        /// </summary>
        private readonly object _eventStackLocker = new object();
        /// <summary>
        /// Set while ChangePatient pushes the grid's focused patient into the view model. A
        /// FocusedPatient notification raised during that call then returns at once instead of
        /// moving the grid back.
        /// </summary>
        private bool _isHandlingFocusedPatientChange;
        /// <summary>
        /// Guards OnSelectedPatientChanged against reentry while the selected patients are being
        /// sent to the view model.
        /// </summary>
        private bool _isHandlingSelectedPatientsChange;
        /// <summary>
        /// Set both while ChangeFocusedTest sends the grid's test to the view model and while a
        /// FocusedTest notification moves the grid. ChangeFocusedTest returns early while it is
        /// set.
        /// </summary>
        private bool _isHandlingFocusedTestChange;
        /// <summary>
        /// Guards OnSelectedTestChanged against reentry while the selected tests are being sent to
        /// the view model.
        /// </summary>
        private bool _isHandlingSelectedTestChange;
        /// <summary>
        /// Provider whose control, context pages and status bar elements are currently installed.
        /// ShowTestViewer removes that provider's items before it installs the next one.
        /// </summary>
        private IProvideUserInterfaceModule _currentTestViewerProvider;
        /// <summary>
        /// Text recorded by PrepareFilterPatientData on each edit and applied as the grid's find
        /// filter by ExecuteFilterPatientData; null means no filter.
        /// </summary>
        private string _patientSearchText;
        /// <summary>
        /// Set while the find filter is being applied or cleared, so ExecuteFilterPatientData
        /// ignores change events raised during that work.
        /// </summary>
        private bool _isPatientSearchCurrentlyBeingChanging;
        private readonly System.Windows.Forms.Timer _patientGridTimer;
        private readonly System.Windows.Forms.Timer _testGridTimer;
        /// <summary>
        /// Dock style the test viewer panel had before its header button floated and maximized it.
        /// The next click from the maximized state docks the panel back to this style.
        /// </summary>
        private DockingStyle _lastTestViewerDockPanelDockPosition;
        /// <summary>
        /// Reads the dock manager's current layout as bytes for saving and applies the view model's
        /// layout data in ApplyDockLayout.
        /// </summary>
        private readonly DockLayoutService _dockLayoutService;

        #region Fields for the GridView Menu Entries

        /// <summary>
        /// Button to select the Date of Birth to be used for the overall statistics in the KidsTestBrowser module
        /// </summary>
        private BarEditItem _dobSelector;
        /// <summary>
        /// Editor for select the Date of Birth to be used for the overall statistics in the KidsTestBrowser module
        /// </summary>
        private RepositoryItemComboBox _repositoryItemDobButtonEdit;
        /// <summary>
        /// An Editor for searching a string in all patient columns
        /// </summary>
        private BarEditItem _findPatientEditor;
        /// <summary>
        /// Repository for the editor for searching a string in all patient columns
        /// </summary>
        private RepositoryItemButtonEdit _repositoryItemButtonEdit;
        /// <summary>
        /// Button with a dropdown to access custom export functions
        /// </summary>
        private GalleryDropDown _exportDataDropDown;
        /// <summary>
        /// Container for custom export functions
        /// </summary>
        private GalleryItemGroup _exportDataGroup;
        /// <summary>
        /// Button with a dropdown to access custom import functions
        /// </summary>
        private GalleryDropDown importDataDropDown;
        /// <summary>
        /// Button with a dropdown to access test managing functions
        /// </summary>
        private GalleryDropDown _testSelectionGalleryDropDown;
        /// <summary>
        /// Button with a dropdown to access reports
        /// </summary>
        private GalleryDropDown _reportSelectionGalleryDropDown;
        /// <summary>
        /// A button to select to print a basic test report
        /// </summary>
        private GalleryItem _printAllBestBasicReport;
        /// <summary>
        /// A button to select to print a detail test report
        /// </summary>
        private GalleryItem _printSelectedTestReport;
        /// <summary>
        /// A button to select to print a gdt report
        /// </summary>
        private GalleryItem _printGdt;
        /// <summary>
        /// Access to connected instruments
        /// </summary>
        private RibbonPageGroup _instrumentGroup;
        /// <summary>
        /// Acess to custom import/export of patient and test data
        /// </summary>
        private RibbonPageGroup _dataExchangeGroup;
        /// <summary>
        /// Access to connected remote controls
        /// </summary>
        private RibbonPageGroup _remoteControlGroup;

        #endregion

        /// <summary>
        /// Stores the id's of all the known exports to avoid doubletts, because the plugin host is requesting the exports more then once
        /// </summary>
        private readonly HashSet<Guid> _knownExportIds;

        /// <summary>
        /// Button to save the selected Date of Birth filter
        /// </summary>
        private EditorButton _savePatientDobSelectionButton;

        #region Disposing

        private IContainer components;

        /// <summary>
        /// Disposes the designer container, which owns the dock manager created with it. The base
        /// class then disposes the control tree.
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


        #region Patient grid

        private GridControl patientGrid;
        private RepositoryItemImageComboBox overallTestResultImage;
        private RepositoryItemImageComboBox riskIndicatorImage;
        private RepositoryItemImageComboBox commentImage;
        private GridView patientGridView;
        private GridColumn columnPatientMedicalRecordNumber;
        private GridColumn columnPatientFullName;
        private GridColumn columnPatientDateOfBirth;

        #endregion

        #region Test grid
        private DockManager _dockManager;
        private DockPanel _dockPanelPatientTests;
        private ControlContainer dockPanel1_Container;
        private GridControl testGrid;
        private GridView testGridView;
        private GridColumn columnTestType;
        private GridColumn columnRightEarResult;
        private RepositoryItemImageComboBox testResultImage;
        private GridColumn columnLeftEarResult;
        private GridColumn columnTestTime;
        private GridColumn columnExaminer;
        private DockPanel _dockPanelTestViewer;
        private ControlContainer controlContainer1;
        private PanelControl testDetailPanel;

        #endregion

        #endregion

        #region Public

        /// <summary>
        /// The action that will be performed after this control is loaded
        /// </summary>
        /// <returns>bool</returns>
        public override bool Start(object obj = null)
        {
            // Start cannot work without a view model. The handler is attached first so that
            // property changes raised while the load commands run reach this view. Patients are
            // always loaded, while instrument, data-exchange and remote-control plugins load only
            // when their commands allow it. The subscription is removed again only by the
            // YouMaySuspendPVM notification.
            if (this._viewModel == null)
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>("No view model has been setup.");
            }
            this._viewModel.PropertyChanged += OnViewModelPropertyChanged;

            // Applies any layout the view model already holds; a later DockLayoutData notification
            // applies it again.
            ApplyDockLayout();

            this._viewModel.LoadPatientsCommand.Execute(null);
            var loadInstrumentPluginsCommand = this._viewModel.LoadInstrumentPluginsCommand;
            if (loadInstrumentPluginsCommand.CanExecute(null))
            {
                loadInstrumentPluginsCommand.Execute(null);
            }
            var loadDataExchangePluginsCommand = this._viewModel.LoadDataExchangePluginsCommand;
            if (loadDataExchangePluginsCommand.CanExecute(null))
            {
                loadDataExchangePluginsCommand.Execute(null);
            }
            var loadRemoteControlCommand = this._viewModel.LoadRemoteControlCommand;
            if (loadRemoteControlCommand.CanExecute(null))
            {
                loadRemoteControlCommand.Execute(null);
            }

            return true;
        }

        /// <summary>
        /// The action that will be performed before this control is looses the focus
        /// </summary>
        /// <returns>bool</returns>
        public override bool Suspend(bool force = false)
        {
            // Returning false tells the caller the module refuses to be suspended, which happens
            // when the suspend command cannot execute for the given force flag. With no view
            // model, the method always returns true.
            if (this._viewModel != null)
            {
                var suspendCommand = this._viewModel.SuspendCommand;
                if (!suspendCommand.CanExecute(force))
                {
                    return false;
                }

                suspendCommand.Execute(force);
            }

            return true;
        }

        /// <summary>
        /// Empties the ribbon search editor and closes any ribbon editor that is still open, so no
        /// editor keeps pending input.
        /// </summary>
        public void CleanUpView()
        {
            if (this._findPatientEditor != null)
            {
                this._findPatientEditor.EditValue = null;
            }
            if (UserInterfaceManager.Instance.Ribbon.Manager.ActiveEditItemLink != null)
            {
                UserInterfaceManager.Instance.Ribbon.Manager.ActiveEditItemLink.CloseEditor();
            }
        }
        #endregion

        #region Private

        /// <summary>
        /// Dispatches each view-model notification by property name through a chain of independent
        /// checks, not else-if. The group visibility updates at the end therefore run for every
        /// notification that does not return early. Two cases leave the method before those
        /// updates: a FocusedPatient notification raised during ChangePatient, and a
        /// DataExchangeExportCommands notification that carries no commands.
        /// </summary>
        private void OnViewModelPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            string pName = e.PropertyName;

            // A new BindingSource is made for each list. Selections in both grids are cleared
            // before rebinding, and focus goes to Int32.MinValue, the grid's invalid row handle,
            // then to the patient the view model keeps focused over the reload (as after a test
            // was pasted) when the list holds it, so its tests are shown.
            if (string.CompareOrdinal(pName, "Patients") == 0)
            {
                this._patientBindingSource = new BindingSource { DataSource = this._viewModel.Patients };
                this.patientGridView.ClearSelection();
                this.testGridView.ClearSelection();
                this.patientGrid.DataSource = this._patientBindingSource;
                this.patientGridView.FocusedRowHandle = Int32.MinValue;
                this.patientGridView.SelectAndFocusEntity(this._viewModel.FocusedPatient);
            }

            // Moves the grid to the view model's patient only when the change did not come from
            // this grid; a null focused patient leaves the grid as it is.
            if (string.CompareOrdinal(pName, "FocusedPatient") == 0)
            {
                if (this._isHandlingFocusedPatientChange)
                {
                    return;
                }
                if (this._viewModel.FocusedPatient != null)
                {
                    this.patientGridView.SelectAndFocusEntity(this._viewModel.FocusedPatient);
                }
            }

            // The test list is rebound on every change. Focus is put on the invalid handle
            // Int32.MinValue, so the row focused in the previous list is not carried over into the
            // new one.
            if (string.CompareOrdinal(pName, "PatientTests") == 0)
            {
                this._patientTestBindingSource = new BindingSource { DataSource = this._viewModel.PatientTests };
                this.testGridView.ClearSelection();
                this.testGrid.DataSource = this._patientTestBindingSource;
                this.testGridView.FocusedRowHandle = Int32.MinValue;
                testGridView.SelectRow(testGridView.FocusedRowHandle);
            }

            // Refocuses the test grid only when it shows a different test than the view model.
            // This ends the round trip: after the timer sends the grid's test to the view model,
            // the resulting notification finds both equal and does nothing. A null focused test
            // clears the grid's focus with the invalid handle.
            if (string.CompareOrdinal(pName, "FocusedTest") == 0)
            {
                var focusedTest = this._viewModel.FocusedTest;
                var presentedFocusedTest = this.testGridView.GetFocusedEntity<AudiologyTestInformation>();
                if (!Equals(focusedTest, presentedFocusedTest))
                {
                    try
                    {
                        _isHandlingFocusedTestChange = true;
                        if (this._viewModel.FocusedTest != null)
                        {
                            testGridView.SelectAndFocusEntity(this._viewModel.FocusedTest);
                        }
                        else
                        {
                            testGridView.FocusedRowHandle = Int32.MinValue;
                        }
                    }
                    finally
                    {
                        _isHandlingFocusedTestChange = false;
                    }
                }
            }

            // Swapping the viewer changes controls, so when the notification arrives on another
            // thread the swap is queued onto the UI thread with BeginInvoke. The lambda reads
            // ViewerOfFocusedTest when it runs, not when it is queued.
            if (string.CompareOrdinal(pName, "ViewerOfFocusedTest") == 0)
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(() => { ShowTestViewer(this._viewModel.ViewerOfFocusedTest); }));
                }
                else
                {
                    ShowTestViewer(this._viewModel.ViewerOfFocusedTest);
                }
            }

            // After this notification, no further view-model changes reach the view until Start
            // subscribes again.
            if (string.CompareOrdinal(pName, "YouMaySuspendPVM") == 0)
            {
                this._viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }

            // Applies the new layout data, on the UI thread if the notification came from
            // elsewhere.
            if (e.PropertyName == "DockLayoutData")
            {
                this.InvokeIfRequired(ApplyDockLayout);
            }

            // Each instrument command the view model announces becomes a ribbon element in the
            // instrument group, which CreateRibbonBarCommands created hidden.
            if (string.CompareOrdinal(pName, "NavigateToInstrumentDataDownloadCommand") == 0)
            {
                this._instrumentGroup.CreateRibbonBarElement(this._viewModel.NavigateToInstrumentDataDownloadCommand);
            }
            if (string.CompareOrdinal(pName, "NavigateToInstrumentDataUploadCommand") == 0)
            {
                this._instrumentGroup.CreateRibbonBarElement(this._viewModel.NavigateToInstrumentDataUploadCommand);
            }
            if (string.CompareOrdinal(pName, "NavigateToInstrumentConfigurationSynchronizationCommand") == 0)
            {
                this._instrumentGroup.CreateRibbonBarElement(this._viewModel.NavigateToInstrumentConfigurationSynchronizationCommand);
            }
            // The instrument group stays hidden until at least one command has been added to it.
            this._instrumentGroup.Visible = this._instrumentGroup.ItemLinks != null && this._instrumentGroup.ItemLinks.Count > 0;

            // Export commands are keyed by Guid. The drop-down, its single gallery group and the
            // large Export button in the data-exchange group are built on the first notification
            // that carries commands, and later notifications reuse them.
            if (string.CompareOrdinal(pName, "DataExchangeExportCommands") == 0)
            {
                int exportCount = this._viewModel.DateExchangeExportCommands.Count;
                if (exportCount == 0)
                {
                    return;
                }
                if (this._exportDataDropDown == null)
                {
                    this._exportDataDropDown = ToolbarHelper.CreateGalleryDropDown();
                    this._exportDataDropDown.Gallery.ColumnCount = 1;
                    this._exportDataGroup = ToolbarHelper.CreateGalleryGroup(Resources.PatientTestBrowser_RibbonDataExchange_Export);
                    this._exportDataDropDown.Gallery.Groups.Add(this._exportDataGroup);
                    this._exportDataDropDown.Ribbon = UserInterfaceManager.Instance.Ribbon;

                    BarButtonItem exportDataButton = ToolbarHelper.CreateLargeDropDownButton(Resources.PatientTestBrowser_RibbonDataExchange_Export_Button, string.Empty, string.Empty, PatientManagement.Mira.WindowsForms.Properties.Resources.Export, this._exportDataDropDown);
                    this._dataExchangeGroup.ItemLinks.Add(exportDataButton);
                }
                // RowCount follows the number of commands in the latest notification, so all
                // entries fit in the drop-down's single column.
                this._exportDataDropDown.Gallery.RowCount = exportCount;
                // Only IDs not seen before add gallery items. Example: a first notification with
                // IDs A and B adds two items; a second with A, B and C adds only C and sets
                // RowCount to 3.
                foreach (KeyValuePair<Guid, NavigationCommand> dataExchangeExportCommand in this._viewModel.DateExchangeExportCommands)
                {
                    Guid id = dataExchangeExportCommand.Key;
                    if (!this._knownExportIds.Contains(id))
                    {
                        this._knownExportIds.Add(id);
                        this._exportDataGroup.Items.Add(ToolbarHelper.CreateGalleryItem(dataExchangeExportCommand.Value));
                    }
                }
            }
            // The data-exchange group becomes visible once the Export button has been added.
            this._dataExchangeGroup.Visible = this._dataExchangeGroup.ItemLinks != null && this._dataExchangeGroup.ItemLinks.Count > 0;

            if (string.CompareOrdinal(pName, "NavigateToRemoteControlCommand") == 0)
            {
                this._remoteControlGroup.CreateRibbonBarElement(this._viewModel.NavigateToRemoteControlCommand);
            }
            // The remote control group is not hidden explicitly when it is created, so this line
            // is what keeps it hidden while it has no links.
            this._remoteControlGroup.Visible = this._remoteControlGroup.ItemLinks != null && this._remoteControlGroup.ItemLinks.Count > 0;


        }

        /// <summary>
        /// Swaps the hosted test viewer. The previous provider's context pages and status bar
        /// elements are removed from this module's collections, and the detail panel is emptied.
        /// The new provider's control, if it is a UserControl, then fills the panel, and its
        /// non-null pages and status bar elements are added. A null provider leaves an empty panel
        /// and no current provider. Layout is suspended for the whole swap and resumed in finally
        /// even if a step throws.
        /// </summary>
        private void ShowTestViewer(IProvideUserInterfaceModule testViewerProvider)
        {
            // The Viewer provides it's own Control, a ToolbarTabs and StatusbarElements.
            // We will add all of them to the container.

            SuspendLayout();
            try
            {
                //Removing old ContextPages
                if (this._currentTestViewerProvider != null && this.ContextPageCategories != null && this.ContextPageCategories.Any() &&
                    this._currentTestViewerProvider.ContextPageCategories != null && this._currentTestViewerProvider.ContextPageCategories.Any())
                {
                    // Removal runs only when both this module and the previous provider have
                    // non-empty collections. FirstOrDefault with == on object compares references,
                    // so only the very objects added by the earlier call are removed.
                    foreach (object oldContextPage in this._currentTestViewerProvider.ContextPageCategories)
                    {
                        if (oldContextPage != null)
                        {
                            object contextPageInContainer = this.ContextPageCategories.FirstOrDefault(c => c == oldContextPage);
                            if (contextPageInContainer != null)
                            {
                                this.ContextPageCategories.Remove(oldContextPage);
                            }
                        }
                    }
                }
                //Removing old StatusbarElements
                if (this._currentTestViewerProvider != null && this.StatusBarElements != null && this.StatusBarElements.Any() &&
                    this._currentTestViewerProvider.StatusBarElements != null && this._currentTestViewerProvider.StatusBarElements.Any())
                {
                    // Same reference-based removal as for the context pages, applied to status bar
                    // elements.
                    foreach (object oldStatusBarElement in this._currentTestViewerProvider.StatusBarElements)
                    {
                        if (oldStatusBarElement != null)
                        {
                            object statusBarElementInContainer = this.StatusBarElements.FirstOrDefault(s => s == oldStatusBarElement);
                            if (statusBarElementInContainer != null)
                            {
                                this.StatusBarElements.Remove(statusBarElementInContainer);
                            }
                        }
                    }
                }

                // Recorded before the new items are added, so the next call removes exactly what
                // this call installs.
                this._currentTestViewerProvider = testViewerProvider;
                //Add new test viewer control
                this.testDetailPanel.Controls.Clear();
                // A provider that is not a UserControl still contributes its pages and status bar
                // elements but shows no control.
                var testViewerUserControl = testViewerProvider as UserControl;
                if (testViewerUserControl != null)
                {
                    this.testDetailPanel.Controls.Add(testViewerUserControl);
                    testViewerUserControl.Dock = DockStyle.Fill;
                    testViewerUserControl.AllowCustomizationMenu(false);
                }

                //Add new ContextPages
                if (testViewerProvider != null)
                {
                    if (this.ContextPageCategories != null && testViewerProvider.ContextPageCategories != null && testViewerProvider.ContextPageCategories.Any())
                    {
                        foreach (object newContextPage in testViewerProvider.ContextPageCategories)
                        {
                            if (newContextPage != null)
                            {
                                this.ContextPageCategories.Add(newContextPage);
                            }
                        }
                    }
                    //Add new StatusbarElements
                    if (this.StatusBarElements != null && testViewerProvider.StatusBarElements != null && testViewerProvider.StatusBarElements.Any())
                    {
                        foreach (object newStatusBarElement in testViewerProvider.StatusBarElements)
                        {
                            if (newStatusBarElement != null)
                            {
                                this.StatusBarElements.Add(newStatusBarElement);
                            }
                        }
                    }
                }
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Event handler called when the user leaves a ro in the patient grid
        /// </summary>
        private void OnFocusedPatientChanged(object sender, FocusedRowObjectChangedEventArgs e)
        {
            // Disabling and then enabling restarts the timer's countdown. Example: focus moves at
            // 0, 100 and 200 ms; each move restarts the timer, which ticks once at 450 ms, so only
            // the last row reaches the view model.
            if (this._patientGridTimer.Enabled)
            {
                this._patientGridTimer.Enabled = false;
            }
            this._patientGridTimer.Enabled = true;
        }

        /// <summary>
        /// Event handler called when the user leaves a ro in the patient grid
        /// </summary>
        private void OnSelectedPatientChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selections reach the view model without delay. The flag stops a selection change
            // raised while the command runs from sending again, and a null event argument sends
            // nothing.
            if (this._isHandlingSelectedPatientsChange)
            {
                return;
            }
            try
            {
                this._isHandlingSelectedPatientsChange = true;
                if (e != null)
                {
                    var selectedPatients = this.patientGridView.GetSelectedEntities<Patient>();
                    this._viewModel.ChangeSelectedPatientsCommand.Execute(selectedPatients);
                }
            }
            finally
            {
                this._isHandlingSelectedPatientsChange = false;
            }
        }

        /// <summary>
        /// Event handler called when the timer for the patient grid ticks
        /// </summary>
        private void OnPatientGridTimerTick(object sender, EventArgs e)
        {
            // The timer fires once: it stops itself before forwarding, so another patient change
            // needs a new focus event.
            this._patientGridTimer.Enabled = false;
            ChangePatient();
        }

        /// <summary>
        /// Event which is raised after a new patient has been selected
        /// </summary>
        private void ChangePatient()
        {
            // Sends the focused patient to the view model, or null when no row is focused. While
            // the flag is set, OnViewModelPropertyChanged ignores a FocusedPatient notification
            // instead of moving the grid back.
            if (this._isHandlingFocusedPatientChange)
            {
                return;
            }
            try
            {
                this._isHandlingFocusedPatientChange = true;
                Patient focusedPatient = this.patientGridView.GetFocusedEntity<Patient>();
                this._viewModel.ChangeFocusedPatientCommand.Execute(focusedPatient);
            }
            finally
            {
                this._isHandlingFocusedPatientChange = false;
            }
        }

        private void OnFocusedTestChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Restarts the 250 ms countdown on every test focus change, as in
            // OnFocusedPatientChanged.
            if (this._testGridTimer.Enabled)
            {
                this._testGridTimer.Enabled = false;
            }
            this._testGridTimer.Enabled = true;
        }

        private void OnTestGridTimerTick(object sender, EventArgs e)
        {
            // Stops itself before forwarding, so each pause in focus movement sends the test once.
            this._testGridTimer.Enabled = false;
            ChangeFocusedTest();
        }

        /// <summary>
        /// Event which is raised after a new test has been selected
        /// </summary>
        private void ChangeFocusedTest()
        {
            // Returns at once while a FocusedTest notification is moving the grid. Otherwise the
            // grid's focused test, which may be null, becomes the view model's focused test.
            if (this._isHandlingFocusedTestChange)
            {
                return;
            }
            try
            {
                this._isHandlingFocusedTestChange = true;

                AudiologyTestInformation focusedTest = this.testGridView.GetFocusedEntity<AudiologyTestInformation>();
                this._viewModel.ChangeFocusedTestCommand.Execute(focusedTest);
            }
            finally
            {
                this._isHandlingFocusedTestChange = false;
            }
        }

        /// <summary>
        /// Event handler called when the selection in the test grid changes
        /// </summary>
        private void OnSelectedTestChanged(object sender, SelectionChangedEventArgs e)
        {
            // Check box selections in the test grid go straight to the view model; the flag blocks
            // reentry, and a null event argument sends nothing.
            if (this._isHandlingSelectedTestChange)
            {
                return;
            }
            try
            {
                this._isHandlingSelectedTestChange = true;
                if (e != null)
                {
                    var selectedTests = this.testGridView.GetSelectedEntities<AudiologyTestInformation>();
                    this._viewModel.ChangeSelectedTestCommand.Execute(selectedTests);
                    
                }
            }
            finally
            {
                this._isHandlingSelectedTestChange = false;
            }
        }

        private void OnHandleCreated(object sender, EventArgs e)
        {
            // Replays, in arrival order, the model changes queued while no handle existed.
            // IsHandleCreated is now true, so OnModelChanged handles each one instead of queueing
            // it again. The list is then dropped, and the next OnModelChanged call creates a new
            // one.
            if (this._eventArgsStack != null && this._eventArgsStack.Any())
            {
                foreach (ModelChangedEventArgs eventArgs in this._eventArgsStack)
                {
                    OnModelChanged(this, eventArgs);
                }

                this._eventArgsStack = null;
            }
        }

        private void OnPatientTestBrowserVisibleChanged(object sender, EventArgs e)
        {
            // Any gallery drop-down that still has no ribbon is attached to the shared ribbon
            // whenever visibility changes.
            if (this._exportDataDropDown != null && this._exportDataDropDown.Ribbon == null)
            {
                this._exportDataDropDown.Ribbon = UserInterfaceManager.Instance.Ribbon;
            }
            if (this.importDataDropDown != null && this.importDataDropDown.Ribbon == null)
            {
                this.importDataDropDown.Ribbon = UserInterfaceManager.Instance.Ribbon;
            }
            // Hiding the module empties the search editor.
            if (!Visible)
            {
                if (this._findPatientEditor != null)
                {
                    this._findPatientEditor.EditValue = null;
                }
            }
        }

        private void OnModelChanged(object sender, ModelChangedEventArgs eventArgs)
        {
            // The list is created under a double-checked lock, so concurrent first callers create
            // only one list. Without a handle, the event is only queued for OnHandleCreated.
            if (this._eventArgsStack == null)
            {
                lock (this._eventStackLocker)
                {
                    if (this._eventArgsStack == null)
                    {
                        this._eventArgsStack = new List<ModelChangedEventArgs>();
                    }
                }
            }

            if (!IsHandleCreated)
            {
                this._eventArgsStack.Add(eventArgs);
                return;
            }

            if (eventArgs != null)
            {
                // A changed date-of-birth filter setting updates the ribbon selector on the
                // ribbon's own thread.
                if (eventArgs.ChangedObject is CreationTimeStampFilterType)
                {
                    var newSetting = (CreationTimeStampFilterType)eventArgs.ChangedObject;
                    if (UserInterfaceManager.Instance.Ribbon.InvokeRequired)
                    {
                        var dobSelectorCallBack = new UpdateRibbonBarDobSelectorCallBack(this.UpdateRibbonBarDobSelector);
                        UserInterfaceManager.Instance.Ribbon.BeginInvoke(dobSelectorCallBack, newSetting);
                    }
                    else
                    {
                        UpdateRibbonBarDobSelector(newSetting);
                    }
                }
                // A newly loaded patient list replaces the binding source's data. A ChangedObject
                // that is not an IEnumerable<Patient> becomes null after the cast, and
                // UpdatePatientDataBindings then uses the empty list.
                if (eventArgs.ChangeType == ChangeType.ListLoaded && eventArgs.Type == typeof(Patient))
                {
                    UpdatePatientDataBindings(eventArgs.ChangedObject as IEnumerable<Patient>);
                }
            }
        }

        private void OnSaveAbrViewerLayoutClicked(object sender, ItemClickEventArgs e)
        {
            // Saves only when the layout service could read the current layout and the save
            // command accepts the bytes. With no view model, the null-conditional yields null,
            // GetValueOrDefault gives false, and nothing happens.
            byte[] docklayout;
            if (this._dockLayoutService.TryGetCurrentLayout(this._dockManager, out docklayout))
            {
                if ((this._viewModel?.SaveDockLayoutCommand.CanExecute(docklayout)).GetValueOrDefault())
                {
                    this._viewModel?.SaveDockLayoutCommand.Execute(docklayout);
                }
            }
        }
        private void OnRestoreDefaultLayoutClicked(object sender, ItemClickEventArgs e)
        {
            // The dock manager itself is passed to the restore command, and the same
            // null-conditional guard makes a missing view model a no-op.
            if ((this._viewModel?.RestoreDefaultDockLayoutCommand.CanExecute(this._dockManager)).GetValueOrDefault())
            {
                this._viewModel?.RestoreDefaultDockLayoutCommand.Execute(this._dockManager);
            }
        }

        /// <summary>
        /// Delegate used to post UpdateRibbonBarDobSelector to the ribbon's thread through
        /// BeginInvoke.
        /// </summary>
        private delegate void UpdateRibbonBarDobSelectorCallBack(object value);

        private void UpdateRibbonBarDobSelector(object value)
        {
            // Only a value equal to one of the combo items is shown; any other value leaves the
            // selector unchanged. The loop does not stop at a match, so the value is simply
            // assigned once per equal item.
            if (this._repositoryItemDobButtonEdit != null)
            {
                foreach (object item in this._repositoryItemDobButtonEdit.Items)
                {
                    if (item.Equals(value))
                    {
                        this._dobSelector.EditValue = value;
                    }
                }
            }
        }

        private void OnDobFilterButtonClicked(object sender, ButtonPressedEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            // Only the save glyph button created in CreateRibbonBarCommands saves; the drop-down
            // button is ignored here. After saving, CanExecute is asked again, so the button is
            // disabled when the command no longer allows a save.
            if (e.Button.Kind == ButtonPredefines.Glyph && this._viewModel.SavePatientDoBFilterCommand.CanExecute(null))
            {
                this._viewModel.SavePatientDoBFilterCommand.Execute(null);
                this.EnableSaveDobFilterButton(this._viewModel.SavePatientDoBFilterCommand.CanExecute(null));
            }
        }
        private void OnDoBFilterChanged(object sender, EventArgs e)
        {
            // Items are ComboBoxEditItemWrapper objects, so the view model receives the wrapped
            // enum value. The save button's state is refreshed even when no item is selected.
            ComboBoxEdit comboBoxEdit = sender as ComboBoxEdit;
            if (comboBoxEdit != null && comboBoxEdit.SelectedItem != null)
            {
                ComboBoxEditItemWrapper newSetting = comboBoxEdit.SelectedItem as ComboBoxEditItemWrapper;
                if (newSetting != null)
                {
                    this._viewModel.ChangeDateOfBirthFilterCommand.Execute(newSetting.Value);
                }
            }
            this.EnableSaveDobFilterButton(this._viewModel.SavePatientDoBFilterCommand.CanExecute(null));
        }

        private void EnableSaveDobFilterButton(bool enabled)
        {
            // Refresh sits in finally, so the ribbon is refreshed even if setting the button state
            // throws.
            try
            {
                this._savePatientDobSelectionButton.Enabled = enabled;
            }
            finally
            {
                UserInterfaceManager.Instance.Refresh();
            }
        }

        private void PrepareFilterPatientData(object sender, ChangingEventArgs e)
        {
            // Runs on each change and only records the text; empty text is stored as null, which
            // removes the filter when it is applied. Applying waits for the buffered
            // EditValueChanged event.
            if (e != null && !string.IsNullOrEmpty(e.NewValue as string))
            {
                this._patientSearchText = e.NewValue as string;
            }
            else
            {
                this._patientSearchText = null;
            }
        }

        private void ExecuteFilterPatientData(object sender, EventArgs e)
        {
            // The editor raises this event 800 ms after the last change, because of the buffered
            // firing mode set in CreateRibbonBarCommands. Example: typing three letters within
            // half a second sets FindFilterText once, to the three-letter text. The call is
            // skipped while the close button is clearing the search.
            if (this._isPatientSearchCurrentlyBeingChanging)
            {
                return;
            }

            try
            {
                this._isPatientSearchCurrentlyBeingChanging = true;
                this.patientGridView.FindFilterText = this._patientSearchText;
            }
            finally
            {
                this._isPatientSearchCurrentlyBeingChanging = false;
            }

        }

        private void OnPatientSearchTextButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The close button clears the editor, the grid filter and the stored text together.
            // The flag is set meanwhile, so ExecuteFilterPatientData ignores any change event
            // raised during the clearing.
            if (e != null && e.Button.Kind == ButtonPredefines.Close)
            {
                try
                {
                    this._isPatientSearchCurrentlyBeingChanging = true;
                    if (UserInterfaceManager.Instance.Ribbon.Manager.ActiveEditItemLink != null)
                    {
                        UserInterfaceManager.Instance.Ribbon.Manager.ActiveEditItemLink.CloseEditor();
                    }
                    this._findPatientEditor.EditValue = null;
                    this.patientGridView.FindFilterText = null;
                    this._patientSearchText = null;
                }
                finally
                {
                    this._isPatientSearchCurrentlyBeingChanging = false;
                }
            }
        }

        private void CloseFilterPatientData(object sender, EventArgs e)
        {
            // When the search editor loses focus, the ribbon editor is closed. The editor falls
            // back to its null text only if no search text is stored; an active filter keeps its
            // text.
            if (UserInterfaceManager.Instance.Ribbon.Manager.ActiveEditItemLink != null)
            {
                UserInterfaceManager.Instance.Ribbon.Manager.ActiveEditItemLink.CloseEditor();
            }
            if (string.IsNullOrEmpty(this._patientSearchText))
            {
                this._findPatientEditor.EditValue = null;
            }
        }

        private void CreateRibbonBarCommands()
        {
            // Builds the ribbon groups in display order: patient management, search, then the
            // instrument, data-exchange and remote-control groups that start empty, then dock
            // layout and help. Every button wraps a view-model command through UiCommand except
            // the two dock layout buttons, which use ItemClick handlers. The view model must
            // already be set, since its command properties are read here.
            var primaryPatientGroup = ToolbarHelper.CreateGroup(Resources.PatientTestBrowser_RibbonPatientManagementGroup);
            this.ToolbarElements.Add(primaryPatientGroup);

            primaryPatientGroup.ItemLinks.Add(ToolbarHelper.CreateButton(Resources.PatientTestBrowser_RibbonAddPatient, string.Empty, string.Empty, Resources.PatientAdd,
                                                                         UiCommand.Create(this._viewModel.NavigateToAddPatientModuleCommand)));

            primaryPatientGroup.ItemLinks.Add(ToolbarHelper.CreateButton(Resources.PatientTestBrowser_RibbonPatientDetails, string.Empty, string.Empty, Resources.PatientEdit,
                                        UiCommand.Create(this._viewModel.NavigateToEditPatientModuleCommand)));

            primaryPatientGroup.ItemLinks.Add(ToolbarHelper.CreateButton(Resources.PatientTestBrowser_RibbonDeletePatient, string.Empty, string.Empty, Resources.PatientDelete,
                                                UiCommand.Create(this._viewModel.DeletePatientsCommand)));

            // Delete, cut and paste of tests share one drop-down gallery, three rows in a single
            // column.
            var deleteTestItem = ToolbarHelper.CreateGalleryItem(AppResources.KidsTestBrowser_RibbonDeleteTests, AppResources.KidsTestBrowser_RibbonDeleteTest_Description, string.Empty,
                                                                 Resources.TestDelete, UiCommand.Create(this._viewModel.DeleteTestCommand));
            var cutTestItem = ToolbarHelper.CreateGalleryItem(Resources.KidsTestBrowser_CreateRibbonBarCommands_Cut, Resources.KidsTestBrowser_CreateRibbonBarCommands_Cut_selected_tests, string.Empty,
                                                                 Resources.TestCut, UiCommand.Create(this._viewModel.CutTestCommand));
            var pasteTestItem = ToolbarHelper.CreateGalleryItem(Resources.KidsTestBrowser_CreateRibbonBarCommands_Insert, Resources.KidsTestBrowser_CreateRibbonBarCommands_Insert_previously_cut_tests, string.Empty,
                                                                 Resources.TestInsert, UiCommand.Create(this._viewModel.PasteTestCommand));
            var patientTestManagement = ToolbarHelper.CreateGalleryGroup(AppResources.KidsTestBrowser_GalleryGroup_PatientTestManagement);
            patientTestManagement.Items.AddRange((new[] { deleteTestItem, cutTestItem, pasteTestItem }));
            this._testSelectionGalleryDropDown = ToolbarHelper.CreateGalleryDropDown();
            this._testSelectionGalleryDropDown.Gallery.RowCount = 3;
            this._testSelectionGalleryDropDown.Gallery.ColumnCount = 1;
            this._testSelectionGalleryDropDown.Gallery.Groups.AddRange(new[] { patientTestManagement });
            this._testSelectionGalleryDropDown.Ribbon = UserInterfaceManager.Instance.Ribbon;

            var createMenu = ToolbarHelper.CreateDropDownButton(AppResources.KidsTestBrowser_RibbonBarButtonName_Test, string.Empty, string.Empty, Resources.Tests,
                                                                this._testSelectionGalleryDropDown);
            primaryPatientGroup.ItemLinks.Add(createMenu);

            // Seven report entries share one gallery group under the print reports drop-down; each
            // entry runs its own print command on the view model.
            var printBasicReport = ToolbarHelper.CreateGalleryItem(Resources.KidsTestBrowser_BasicReport_MenuName, Resources.KidsTestBrowser_BasicReport_MenuDescription, string.Empty,
                                                                                    Resources.BasicReport, UiCommand.Create(this._viewModel.PrintBasicPatientTestOverviewReportCommand));

            var printSelectedReports = ToolbarHelper.CreateGalleryItem(Resources.KidsTestBrowser_DetailReportReportSelectedTests_MenuName, Resources.KidsTestBrowser_DetailReportReportSelectedTests_MenuDescription, string.Empty,
                                                                       Resources.DetailReport, UiCommand.Create(this._viewModel.PrintDetailReportSelectedTestsCommand));

            var printSideBySideReports = ToolbarHelper.CreateGalleryItem(Resources.KidsTestBrowser_SideBySideReportReport_MenuName, Resources.KidsTestBrowser_SideBySideReportReport_MenuDescription, string.Empty,
                                                                    Resources.BasicReport, UiCommand.Create(this._viewModel.PrintSideBySideReportSelectedTestsCommand));
            //Immittance
            var printImmittanceReport = ToolbarHelper.CreateGalleryItem(Resources.KidsTestBrowser_ImmittanceReport_MenuName, Resources.KidsTestBrowser_ImmittanceReport_MenuDescription, String.Empty,
                                                                 Resources.DetailReport, UiCommand.Create(this._viewModel.PrintImmittanceReportCommand));

            var printAudiogramReport = ToolbarHelper.CreateGalleryItem(Resources.KidsTestBrowser_AudiogramHistoryReport_MenuName, Resources.KidsTestBrowser_AudiogramHistoryReport_MenuDescription, String.Empty,
                                                                 Resources.DetailReport, UiCommand.Create(this._viewModel.PrintAudiogramReportCommand));
            var printCombinedAudiogramReport = ToolbarHelper.CreateGalleryItem(Resources.KidsTestBrowser_CombinedAudiogramHistoryReport_MenuName, Resources.KidsTestBrowser_CombinedAudiogramHistoryReport_MenuDescription, String.Empty,
                                                                 Resources.DetailReport, UiCommand.Create(this._viewModel.PrintCombinedAudiogramReportCommand));
            var printAbrInterAuralReportItem = ToolbarHelper.CreateGalleryItem(Resources.KidsTestBrowser_InterAuralReport_MenuName, Resources.KidsTestBrowser_InterAuralReport_MenuDescription, String.Empty,
                                                                        Resources.DetailReport, UiCommand.Create(_viewModel.PrintAbrInterAuralReportCommand));

            var reportCommands = ToolbarHelper.CreateGalleryGroup(Resources.KidsTestBrowser_BasicReportGroupTitle);
            reportCommands.Items.AddRange(new[] { printBasicReport, printSelectedReports, printSideBySideReports, printImmittanceReport, printAudiogramReport, printCombinedAudiogramReport, printAbrInterAuralReportItem });

            this._reportSelectionGalleryDropDown = ToolbarHelper.CreateGalleryDropDown();
            this._reportSelectionGalleryDropDown.Gallery.RowCount = 8;
            this._reportSelectionGalleryDropDown.Gallery.ColumnCount = 1;
            this._reportSelectionGalleryDropDown.Gallery.Groups.AddRange(new[] { reportCommands });
            this._reportSelectionGalleryDropDown.Ribbon = UserInterfaceManager.Instance.Ribbon;

            var prepareMenu = ToolbarHelper.CreateDropDownButton(Resources.KidsTestBrowser_RibbonBarButton_Name, string.Empty, string.Empty,
                                                                 Resources.PrintReports, this._reportSelectionGalleryDropDown);

            primaryPatientGroup.ItemLinks.Add(prepareMenu);

            //----
            var groupPatientBrowserSearch = ToolbarHelper.CreateGroup(Resources.PatientTestBrowser_SearchGroupDescription);
            this.ToolbarElements.Add(groupPatientBrowserSearch);
            //----

            this._dobSelector = new BarEditItem();
            // The date-of-birth selector is a list-only combo box with a drop-down button and a
            // save glyph button. The save button is kept in a field so its enabled state can
            // follow SavePatientDoBFilterCommand.
            this._repositoryItemDobButtonEdit = new RepositoryItemComboBox();
            this._repositoryItemDobButtonEdit.Buttons.Clear();
            this._savePatientDobSelectionButton = new EditorButton(ButtonPredefines.Glyph, string.Empty, -1, true, true, false, HorzAlignment.Near, AppResources.Save_16x16);
            this._repositoryItemDobButtonEdit.Buttons.AddRange(new[] { new EditorButton(ButtonPredefines.DropDown), this._savePatientDobSelectionButton });
            this._repositoryItemDobButtonEdit.ButtonClick += this.OnDobFilterButtonClicked;
            this._repositoryItemDobButtonEdit.SelectedValueChanged += this.OnDoBFilterChanged;
            this._repositoryItemDobButtonEdit.TextEditStyle = TextEditStyles.HideTextEditor;
            _dobSelector.Edit = _repositoryItemDobButtonEdit;
            _dobSelector.Caption = string.Empty;
            _dobSelector.Width = 150;
            _dobSelector.Border = BorderStyles.NoBorder;

            try
            {
                this._repositoryItemDobButtonEdit.Items.BeginUpdate();
                this._repositoryItemDobButtonEdit.Items.Clear();
                // One wrapped item is created per CreationTimeStampFilterType value. The item
                // whose value equals the view model's UserSpecificDataSelection becomes the shown
                // value by its Name; if none matches, the selector stays empty. BeginUpdate and
                // EndUpdate in try/finally batch the changes even if a step throws.
                var values = Enum.GetValues(typeof(CreationTimeStampFilterType)).Cast<Enum>().Select(v => new ComboBoxEditItemWrapper(v)).ToArray();
                var objectItems = values.Cast<object>().ToArray();
                this._repositoryItemDobButtonEdit.Items.AddRange(objectItems);
                var defaultItem = values.FirstOrDefault(i => i.Value != null && i.Value.Equals(this._viewModel.UserSpecificDataSelection));
                if (defaultItem != null)
                {
                    this._dobSelector.EditValue = defaultItem.Name;
                }
                this.EnableSaveDobFilterButton(this._viewModel.SavePatientDoBFilterCommand.CanExecute(null));
            }
            finally
            {
                this._repositoryItemDobButtonEdit.Items.EndUpdate();
            }
            groupPatientBrowserSearch.ItemLinks.Add(this._dobSelector);

            //SEARCH
            _findPatientEditor = new BarEditItem();
            // The search box has only a close button. Buffered firing with an 800 ms delay raises
            // EditValueChanged once typing pauses, while EditValueChanging records every change
            // and Leave closes the editor.
            _repositoryItemButtonEdit = new RepositoryItemButtonEdit();
            _repositoryItemButtonEdit.Buttons.Clear();
            _repositoryItemButtonEdit.Buttons.Add(new EditorButton(ButtonPredefines.Close));
            _repositoryItemButtonEdit.ButtonClick += this.OnPatientSearchTextButtonClick;
            _repositoryItemButtonEdit.NullText = Resources.SearchFieldNullText;
            _repositoryItemButtonEdit.EditValueChangedFiringMode = EditValueChangedFiringMode.Buffered;
            _repositoryItemButtonEdit.EditValueChangedDelay = 800;
            _repositoryItemButtonEdit.EditValueChanging += this.PrepareFilterPatientData;
            _repositoryItemButtonEdit.EditValueChanged += this.ExecuteFilterPatientData;
            _repositoryItemButtonEdit.Leave += this.CloseFilterPatientData;
            _repositoryItemButtonEdit.EndInit();
            _findPatientEditor.Edit = _repositoryItemButtonEdit;
            _findPatientEditor.Caption = string.Empty;
            _findPatientEditor.Width = 150;
            groupPatientBrowserSearch.ItemLinks.Add(_findPatientEditor);
            #region Empty ribbonGroups, created only to be able to add later ribbonbarcommands

            // These groups start empty. The instrument and data-exchange groups are hidden until
            // OnViewModelPropertyChanged adds commands and shows them.
            this._instrumentGroup = ToolbarHelper.CreateGroup(Resources.KidsTestBrowser_CreateRibbonBarCommands_Instrument);
            this._instrumentGroup.Visible = false;
            this.ToolbarElements.Add(this._instrumentGroup);
            this._dataExchangeGroup = ToolbarHelper.CreateGroup(Resources.PatientTestBrowser_RibbonDataExchange);
            this._dataExchangeGroup.Visible = false;
            this.ToolbarElements.Add(this._dataExchangeGroup);
            this._remoteControlGroup = ToolbarHelper.CreateGroup(UiResources.RibbonHelper_RemoteControlGroupName);
            this.ToolbarElements.Add(this._remoteControlGroup);

            #endregion
            // The dock layout buttons save the current arrangement through the view model or
            // restore its default; both are small buttons with text.
            var gDockLayout = ToolbarHelper.CreateGroup(PathTestResources.DockLayout_RibbonPanel_Name);
            var bSaveDockLayoutButton = ToolbarHelper.CreateButton(Resources.DockLayout_PatientBrowser_Button_Save_Caption,
                                                                   Resources.DockLayout_PatientBrowser_Button_Save_Description,
                                                                   Resources.DockLayout_PatientBrowser_Button_Save_Tooltip,
                                                                   UiResources.Save);
            bSaveDockLayoutButton.RibbonStyle = RibbonItemStyles.SmallWithText;
            bSaveDockLayoutButton.ItemClick += this.OnSaveAbrViewerLayoutClicked;

            var bRestoreDockLayoutButton = ToolbarHelper.CreateButton(Resources.DockLayout_PatientBrowser_Button_Restore_Caption,
                                                                      Resources.DockLayout_PatientBrowser_Button_Restore_Description,
                                                                      Resources.DockLayout_PatientBrowser_Button_Restore_Tooltip,
                                                                      UiResources.Undo);
            bRestoreDockLayoutButton.RibbonStyle = RibbonItemStyles.SmallWithText;
            bRestoreDockLayoutButton.ItemClick += this.OnRestoreDefaultLayoutClicked;

            gDockLayout.ItemLinks.AddRange(new BarItem[] { bSaveDockLayoutButton, bRestoreDockLayoutButton });
            this.ToolbarElements.Add(gDockLayout);

            var gHelp = ToolbarHelper.CreateGroup(UiResources.RibbonHelper_HelpGroupName);
            this.ToolbarElements.Add(gHelp);
            // Help opens the topic passed to CallHelpCommand, the same topic that Initialize
            // stores as HelpMarker.
            gHelp.ItemLinks.Add(ToolbarHelper.CreateButton(UiResources.RibbonHelper_HelpButtonName, string.Empty, string.Empty, UiResources.Help,
                                                           UiCommand.Create(this._viewModel.CallHelpCommand, () => "patient-and-test-browser.html")));

        }

        private void InitializePatientGrid()
        {
            // The patient grid is read-only with multi-select. KeepFocusedRowOnUpdate keeps the
            // focused patient when row data change. The built-in find panel is off because
            // searching goes through the ribbon editor and FindFilterText. Focus changes pass
            // through the debounce timer, while selection changes go straight to the view model.
            this.patientGridView.InitializeGridView();
            this.patientGridView.OptionsSelection.MultiSelect = true;
            this.patientGridView.OptionsBehavior.Editable = false;
            this.patientGridView.OptionsBehavior.ReadOnly = true;
            this.patientGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.patientGridView.OptionsSelection.EnableAppearanceFocusedRow = true;
            this.patientGridView.OptionsBehavior.KeepFocusedRowOnUpdate = true;
            this.patientGridView.OptionsFind.AllowFindPanel = false;
            this.patientGridView.FocusedRowObjectChanged += OnFocusedPatientChanged;
            this.patientGridView.SelectionChanged += OnSelectedPatientChanged;
        }

        private void InitializeTestGrid()
        {
            // Fixed sort order: newest test first, then test type ascending, then right and left
            // ear results descending, all compared by value. Sorting from the headers is turned
            // off on all five columns, so this order holds. Rows are selected through a 50-pixel
            // check box column.
            this.testGridView.InitializeGridView();
            this.testGridView.OptionsSelection.MultiSelect = true;
            this.testGridView.OptionsBehavior.Editable = false;
            this.testGridView.OptionsBehavior.ReadOnly = true;
            this.testGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.testGridView.OptionsSelection.EnableAppearanceFocusedRow = true;
            this.testGridView.FocusedRowChanged += OnFocusedTestChanged;
            this.testGridView.SelectionChanged += OnSelectedTestChanged;

            this.columnTestTime.SortIndex = 0;
            this.columnTestTime.SortOrder = ColumnSortOrder.Descending;
            this.columnTestTime.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.columnTestType.SortIndex = 1;
            this.columnTestType.SortOrder = ColumnSortOrder.Ascending;
            this.columnTestType.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.columnRightEarResult.SortIndex = 2;
            this.columnRightEarResult.SortOrder = ColumnSortOrder.Descending;
            this.columnRightEarResult.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.columnLeftEarResult.SortIndex = 3;
            this.columnLeftEarResult.SortOrder = ColumnSortOrder.Descending;
            this.columnLeftEarResult.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.columnTestType.OptionsColumn.AllowSort = DefaultBoolean.False;
            this.columnRightEarResult.OptionsColumn.AllowSort = DefaultBoolean.False;
            this.columnLeftEarResult.OptionsColumn.AllowSort = DefaultBoolean.False;
            this.columnTestTime.OptionsColumn.AllowSort = DefaultBoolean.False;
            this.columnExaminer.OptionsColumn.AllowSort = DefaultBoolean.False;
            this.testGridView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.testGridView.OptionsSelection.CheckBoxSelectorColumnWidth = 50;
        }

        private void InitializeDataBindings()
        {
            // The patient grid starts on the empty list. The test grid's DataSource is bound to
            // the AudiologyTests property of the binding source's current patient, with formatting
            // enabled.
            this._patientBindingSource = new BindingSource { DataSource = this._emptyPatientDataSource };
            this.patientGrid.DataSource = this._patientBindingSource;

            this.testGrid.DataBindings.Add("DataSource", this._patientBindingSource, "AudiologyTests", true);
        }

        private void UpdatePatientDataBindings(IEnumerable<Patient> patientDataSource)
        {
            if (this._patientBindingSource != null)
            {
                // A null list falls back to the empty list, and the focused handle is set to -1
                // after the reload. Nothing happens if the binding source was never created.
                this._patientBindingSource.DataSource = patientDataSource ?? this._emptyPatientDataSource;
                this.patientGridView.FocusedRowHandle = -1;
            }
        }

        private void Initialize()
        {
            // The three images are added in a fixed order, so image indexes 0, 1 and 2 in the
            // table below refer to them in that order.
            var resultImageCollection = new ImageCollection();
            resultImageCollection.AddImage(AppResources.PATH_TestPass);
            resultImageCollection.AddImage(AppResources.PATH_TestRefer);
            resultImageCollection.AddImage(AppResources.PATH_TestUnknownResult);

            // Each row pairs an image index with an AudiologyTestResult value, cast through short,
            // and both result editors get one item per row. Example: row {2, 128} shows the third
            // image for result value 128. Several values share one image.
            var testResults = new[,] { { 0, 32 }, { 1, 64 }, { 2, 128 }, 
                                       { 0, 2 }, { 1, 4 }, { 2, 8 }, 
                                       { 0, 1000 }, { 2, 1001 }, { 2, 1002 }, { 1, 1003 }
                                     };

            this.overallTestResultImage.Items.Clear();
            this.testResultImage.Items.Clear();
            this.overallTestResultImage.SmallImages = resultImageCollection;
            this.testResultImage.SmallImages = resultImageCollection;
            for (int i = 0; i < testResults.GetLength(0); i++)
            {
                this.overallTestResultImage.Items.Add(new ImageComboBoxItem { ImageIndex = testResults[i, 0], Value = (AudiologyTestResult)((short)testResults[i, 1]) });
                this.testResultImage.Items.Add(new ImageComboBoxItem { ImageIndex = testResults[i, 0], Value = (AudiologyTestResult)((short)testResults[i, 1]) });
            }

            // The test type column is formatted by EnumFormatter instead of showing the raw value.
            this.columnTestType.DisplayFormat.FormatType = FormatType.Custom;
            this.columnTestType.DisplayFormat.Format = new EnumFormatter();

            // The grids are configured and their handlers attached before the data bindings are
            // set. The ribbon is built last, after the view model's commands are available.
            this.InitializePatientGrid();
            this.InitializeTestGrid();

            this.InitializeDataBindings();

            this.CreateRibbonBarCommands();
            this.Dock = DockStyle.Fill;
            this.HelpMarker = "patient-and-test-browser.html";
        }

        private void OnTestViewerDockPanelCustomButtonClick(object sender, ButtonEventArgs e)
        {
            // The header button toggles a maximized floating viewer. Example: docked Right, a
            // click stores Right, floats the panel and maximizes its float form. The next click
            // finds it floating and maximized, docks it back Right and stores Float. A floating
            // panel that is not maximized is just maximized.
            if (this._dockPanelTestViewer.Dock == DockingStyle.Float)
            {
                if (this._dockPanelTestViewer.FloatForm.WindowState == FormWindowState.Maximized)
                {
                    this._dockPanelTestViewer.Dock = this._lastTestViewerDockPanelDockPosition;
                    this._lastTestViewerDockPanelDockPosition = DockingStyle.Float;
                }
                else
                {
                    this._dockPanelTestViewer.FloatForm.WindowState = FormWindowState.Maximized;
                }
            }
            else
            {
                this._lastTestViewerDockPanelDockPosition = this._dockPanelTestViewer.Dock;
                this._dockPanelTestViewer.Dock = DockingStyle.Float;
                if (this._dockPanelTestViewer.FloatForm != null)
                {
                    this._dockPanelTestViewer.FloatForm.WindowState = FormWindowState.Maximized;
                }
            }
        }

        private void UpdateDockPanelTestViewerHeaderImages(Object sender, EventArgs e)
        {
            // Updates the image of the first custom header button only, and returns when there is
            // none. A floating, maximized panel gets the fly-in image; any other state gets the
            // fly-out image.
            if (!this._dockPanelTestViewer.CustomHeaderButtons.Any())
            {
                return;
            }

            var customButton = this._dockPanelTestViewer.CustomHeaderButtons[0];
            if (customButton == null)
            {
                return;
            }

            if (this._dockPanelTestViewer.Dock == DockingStyle.Float)
            {
                if (this._dockPanelTestViewer.FloatForm.WindowState == FormWindowState.Maximized)
                {
                    customButton.Properties.Image = Resources.DockFlyIn14;
                }
                else
                {
                    customButton.Properties.Image = Resources.DockFlyOut14;
                }
            }
            else
            {
                customButton.Properties.Image = Resources.DockFlyOut14;
            }
        }

        private void ApplyDockLayout()
        {
            // Without layout data the designer's default arrangement stays; the result of
            // TrySetLayout is not checked.
            if (this._viewModel?.DockLayoutData == null || !this._viewModel.DockLayoutData.Any())
            {
                return;
            }

            this._dockLayoutService.TrySetLayout(this._dockManager, this._viewModel.DockLayoutData);

            // Captions and close buttons are set after the layout is applied. The tests panel
            // shows its resource caption, the viewer panel has none, and neither panel can be
            // closed.
            this._dockPanelPatientTests.Text = Resources.PatientBrowser_TestOverview_Caption;
            this._dockPanelTestViewer.Text = string.Empty;

            this._dockPanelPatientTests.Options.ShowCloseButton = false;
            this._dockPanelTestViewer.Options.ShowCloseButton = false;
        }
        #endregion

        /// <summary>
        /// Designer-style construction of the grids, dock manager and panels. Each control is
        /// wrapped in BeginInit or SuspendLayout before its properties are set and released at the
        /// end in the same order. Column FieldName values bind to patient and test properties, with
        /// dotted paths such as ContactOfPatient.FullName reading nested objects. Both ear-result
        /// columns share the testResultImage editor that Initialize fills. RestoreDockPanelsText is
        /// false, so a restored layout does not restore panel captions, which ApplyDockLayout sets
        /// instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(KidsTestBrowser));
            SerializableAppearanceObject serializableAppearanceObject1 = new SerializableAppearanceObject();
            this.patientGrid = new GridControl();
            this.patientGridView = new GridView();
            this.columnPatientMedicalRecordNumber = new GridColumn();
            this.columnPatientFullName = new GridColumn();
            this.columnPatientDateOfBirth = new GridColumn();
            this.overallTestResultImage = new RepositoryItemImageComboBox();
            this.riskIndicatorImage = new RepositoryItemImageComboBox();
            this.commentImage = new RepositoryItemImageComboBox();
            this._dockManager = new DockManager(this.components);
            this._dockPanelTestViewer = new DockPanel();
            this.controlContainer1 = new ControlContainer();
            this.testDetailPanel = new PanelControl();
            this._dockPanelPatientTests = new DockPanel();
            this.dockPanel1_Container = new ControlContainer();
            this.testGrid = new GridControl();
            this.testGridView = new GridView();
            this.columnTestType = new GridColumn();
            this.columnRightEarResult = new GridColumn();
            this.testResultImage = new RepositoryItemImageComboBox();
            this.columnLeftEarResult = new GridColumn();
            this.columnTestTime = new GridColumn();
            this.columnExaminer = new GridColumn();
            ((ISupportInitialize)(this.patientGrid)).BeginInit();
            ((ISupportInitialize)(this.patientGridView)).BeginInit();
            ((ISupportInitialize)(this.overallTestResultImage)).BeginInit();
            ((ISupportInitialize)(this.riskIndicatorImage)).BeginInit();
            ((ISupportInitialize)(this.commentImage)).BeginInit();
            ((ISupportInitialize)(this._dockManager)).BeginInit();
            this._dockPanelTestViewer.SuspendLayout();
            this.controlContainer1.SuspendLayout();
            ((ISupportInitialize)(this.testDetailPanel)).BeginInit();
            this._dockPanelPatientTests.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((ISupportInitialize)(this.testGrid)).BeginInit();
            ((ISupportInitialize)(this.testGridView)).BeginInit();
            ((ISupportInitialize)(this.testResultImage)).BeginInit();
            base.SuspendLayout();

            resources.ApplyResources(this.patientGrid, "patientGrid");
            this.patientGrid.MainView = this.patientGridView;
            this.patientGrid.Name = "patientGrid";
            this.patientGrid.RepositoryItems.AddRange(new RepositoryItem[] { this.overallTestResultImage, this.riskIndicatorImage, this.commentImage });
            this.patientGrid.ViewCollection.AddRange(new BaseView[] { this.patientGridView });
            this.patientGridView.Columns.AddRange(new GridColumn[] { this.columnPatientMedicalRecordNumber, this.columnPatientFullName, this.columnPatientDateOfBirth });
            this.patientGridView.GridControl = this.patientGrid;
            this.patientGridView.Name = "patientGridView";
            this.patientGridView.OptionsBehavior.Editable = false;
            this.patientGridView.OptionsDetail.AllowZoomDetail = false;
            this.patientGridView.OptionsDetail.EnableMasterViewMode = false;
            this.patientGridView.OptionsDetail.ShowDetailTabs = false;
            this.patientGridView.OptionsDetail.SmartDetailExpand = false;
            this.patientGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.patientGridView.OptionsSelection.MultiSelect = true;
            this.patientGridView.OptionsView.ShowGroupPanel = false;

            resources.ApplyResources(this.columnPatientMedicalRecordNumber, "columnPatientMedicalRecordNumber");
            this.columnPatientMedicalRecordNumber.FieldName = "PatientRecordNumberOrHospitalId";
            this.columnPatientMedicalRecordNumber.Name = "columnPatientMedicalRecordNumber";

            resources.ApplyResources(this.columnPatientFullName, "columnPatientFullName");
            this.columnPatientFullName.FieldName = "ContactOfPatient.FullName";
            this.columnPatientFullName.Name = "columnPatientFullName";

            resources.ApplyResources(this.columnPatientDateOfBirth, "columnPatientDateOfBirth");
            this.columnPatientDateOfBirth.FieldName = "ContactOfPatient.DateOfBirth";
            this.columnPatientDateOfBirth.Name = "columnPatientDateOfBirth";


            this.overallTestResultImage.Buttons.AddRange(new[] { new EditorButton((ButtonPredefines)resources.GetObject("overallTestResultImage.Buttons")) });

            resources.ApplyResources(this.overallTestResultImage, "overallTestResultImage");
            this.overallTestResultImage.Name = "overallTestResultImage";
            this.overallTestResultImage.ReadOnly = true;
            this.overallTestResultImage.ShowDropDown = ShowDropDown.Never;

            resources.ApplyResources(this.riskIndicatorImage, "riskIndicatorImage");
            this.riskIndicatorImage.Buttons.AddRange(new[] { new EditorButton((ButtonPredefines)resources.GetObject("riskIndicatorImage.Buttons")) });
            this.riskIndicatorImage.Name = "riskIndicatorImage";
            this.riskIndicatorImage.ReadOnly = true;
            this.riskIndicatorImage.ShowDropDown = ShowDropDown.Never;
            riskIndicatorImage.EditValueChanged += ColumnEdit_EditValueChanged;

            resources.ApplyResources(this.commentImage, "commentImage");
            this.commentImage.Buttons.AddRange(new[] { new EditorButton((ButtonPredefines)resources.GetObject("commentImage.Buttons")) });
            this.commentImage.Name = "commentImage";
            this.commentImage.ReadOnly = true;
            this.commentImage.ShowDropDown = ShowDropDown.Never;

            this._dockManager.DockingOptions.HideImmediatelyOnAutoHide = true;
            this._dockManager.Form = this;
            this._dockManager.RootPanels.AddRange(new DockPanel[] { this._dockPanelTestViewer, this._dockPanelPatientTests });
            this._dockManager.SerializationOptions.RestoreDockPanelsText = false;
            this._dockManager.TopZIndexControls.AddRange(new[] { "DevExpress.XtraBars.BarDockControl", "DevExpress.XtraBars.StandaloneBarDockControl", "System.Windows.Forms.StatusBar", "System.Windows.Forms.MenuStrip", "System.Windows.Forms.StatusStrip", "DevExpress.XtraBars.Ribbon.RibbonStatusBar", "DevExpress.XtraBars.Ribbon.RibbonControl" });

            this._dockPanelTestViewer.Controls.Add(this.controlContainer1);
            this._dockPanelTestViewer.CustomHeaderButtons.AddRange(new[] { new CustomHeaderButton((string)resources.GetObject("_dockPanelTestViewer.CustomHeaderButtons"), Resources.DockFlyOut14, (int)resources.GetObject("_dockPanelTestViewer.CustomHeaderButtons1"), (HorizontalImageLocation)resources.GetObject("_dockPanelTestViewer.CustomHeaderButtons2"), (ButtonStyle)resources.GetObject("_dockPanelTestViewer.CustomHeaderButtons3"), (string)resources.GetObject("_dockPanelTestViewer.CustomHeaderButtons4"), (bool)resources.GetObject("_dockPanelTestViewer.CustomHeaderButtons5"), (int)resources.GetObject("_dockPanelTestViewer.CustomHeaderButtons6"), (bool)resources.GetObject("_dockPanelTestViewer.CustomHeaderButtons7"), (SuperToolTip)resources.GetObject("_dockPanelTestViewer.CustomHeaderButtons8"), (bool)resources.GetObject("_dockPanelTestViewer.CustomHeaderButtons9"), (bool)resources.GetObject("_dockPanelTestViewer.CustomHeaderButtons10"), (bool)resources.GetObject("_dockPanelTestViewer.CustomHeaderButtons11"), serializableAppearanceObject1, resources.GetObject("_dockPanelTestViewer.CustomHeaderButtons12"), resources.GetObject("_dockPanelTestViewer.CustomHeaderButtons13"), (int)resources.GetObject("_dockPanelTestViewer.CustomHeaderButtons14"))});
            this._dockPanelTestViewer.Dock = DockingStyle.Right;
            this._dockPanelTestViewer.ID = new Guid("1907aebc-dfb5-419f-9eae-3c11bafdf498");
            resources.ApplyResources(this._dockPanelTestViewer, "_dockPanelTestViewer");
            this._dockPanelTestViewer.Name = "_dockPanelTestViewer";
            this._dockPanelTestViewer.OriginalSize = new Size(538, 700);
            this._dockPanelTestViewer.CustomButtonClick += this.OnTestViewerDockPanelCustomButtonClick;
            this.controlContainer1.Controls.Add(this.testDetailPanel);
            resources.ApplyResources(this.controlContainer1, "controlContainer1");
            this.controlContainer1.Name = "controlContainer1";
            resources.ApplyResources(this.testDetailPanel, "testDetailPanel");
            this.testDetailPanel.Name = "testDetailPanel";
            this._dockPanelPatientTests.Controls.Add(this.dockPanel1_Container);
            this._dockPanelPatientTests.Dock = DockingStyle.Bottom;
            this._dockPanelPatientTests.ID = new Guid("6fecfb40-ac4a-45c3-9ebf-5f697790d19b");
            resources.ApplyResources(this._dockPanelPatientTests, "_dockPanelPatientTests");
            this._dockPanelPatientTests.Name = "_dockPanelPatientTests";
            this._dockPanelPatientTests.OriginalSize = new Size(200, 234);

            this.dockPanel1_Container.Controls.Add(this.testGrid);
            resources.ApplyResources(this.dockPanel1_Container, "dockPanel1_Container");
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            resources.ApplyResources(this.testGrid, "testGrid");
            this.testGrid.MainView = this.testGridView;
            this.testGrid.Name = "testGrid";
            this.testGrid.RepositoryItems.AddRange(new RepositoryItem[] { this.testResultImage });
            this.testGrid.ViewCollection.AddRange(new BaseView[] { this.testGridView });
            this.testGridView.Columns.AddRange(new GridColumn[] { this.columnTestType, this.columnRightEarResult, this.columnLeftEarResult, this.columnTestTime, this.columnExaminer });
            this.testGridView.GridControl = this.testGrid;
            this.testGridView.Name = "testGridView";
            this.testGridView.OptionsBehavior.Editable = false;
            this.testGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.testGridView.OptionsView.BestFitMaxRowCount = 5;
            this.testGridView.OptionsView.ShowGroupPanel = false;
            this.columnTestType.AppearanceCell.Options.UseTextOptions = true;
            this.columnTestType.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;

            resources.ApplyResources(this.columnTestType, "columnTestType");
            this.columnTestType.FieldName = "TestDetailName";
            this.columnTestType.Name = "columnTestType";
            this.columnRightEarResult.AppearanceCell.Options.UseTextOptions = true;
            this.columnRightEarResult.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            this.columnRightEarResult.AppearanceHeader.Options.UseTextOptions = true;
            this.columnRightEarResult.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(this.columnRightEarResult, "columnRightEarResult");
            this.columnRightEarResult.ColumnEdit = this.testResultImage;
            this.columnRightEarResult.FieldName = "ERightEarTestResult";
            this.columnRightEarResult.Name = "columnRightEarResult";
            this.testResultImage.Appearance.Options.UseTextOptions = true;
            this.testResultImage.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            this.testResultImage.AppearanceDisabled.Options.UseTextOptions = true;
            this.testResultImage.AppearanceDisabled.TextOptions.HAlignment = HorzAlignment.Center;
            this.testResultImage.AppearanceDropDown.Options.UseTextOptions = true;
            this.testResultImage.AppearanceDropDown.TextOptions.HAlignment = HorzAlignment.Center;
            this.testResultImage.AppearanceFocused.Options.UseTextOptions = true;
            this.testResultImage.AppearanceFocused.TextOptions.HAlignment = HorzAlignment.Center;
            this.testResultImage.AppearanceReadOnly.Options.UseTextOptions = true;
            this.testResultImage.AppearanceReadOnly.TextOptions.HAlignment = HorzAlignment.Center;

            resources.ApplyResources(this.testResultImage, "testResultImage");
            this.testResultImage.Name = "testResultImage";
            this.testResultImage.ReadOnly = true;
            this.columnLeftEarResult.AppearanceCell.Options.UseTextOptions = true;
            this.columnLeftEarResult.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            this.columnLeftEarResult.AppearanceHeader.Options.UseTextOptions = true;
            this.columnLeftEarResult.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(this.columnLeftEarResult, "columnLeftEarResult");
            this.columnLeftEarResult.ColumnEdit = this.testResultImage;
            this.columnLeftEarResult.FieldName = "ELeftEarTestResult";
            this.columnLeftEarResult.Name = "columnLeftEarResult";
            this.columnTestTime.AppearanceCell.Options.UseTextOptions = true;
            this.columnTestTime.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

            resources.ApplyResources(this.columnTestTime, "columnTestTime");
            this.columnTestTime.DisplayFormat.FormatType = FormatType.DateTime;
            this.columnTestTime.FieldName = "TestDate";
            this.columnTestTime.Name = "columnTestTime";

            resources.ApplyResources(this.columnExaminer, "columnExaminer");
            this.columnExaminer.FieldName = "Examiner";
            this.columnExaminer.Name = "columnExaminer";

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.patientGrid);
            this.Controls.Add(this._dockPanelPatientTests);
            this.Controls.Add(this._dockPanelTestViewer);
            this.Name = "KidsTestBrowser";
            ((ISupportInitialize)(this.patientGrid)).EndInit();
            ((ISupportInitialize)(this.patientGridView)).EndInit();
            ((ISupportInitialize)(this.overallTestResultImage)).EndInit();
            ((ISupportInitialize)(this.riskIndicatorImage)).EndInit();
            ((ISupportInitialize)(this.commentImage)).EndInit();
            ((ISupportInitialize)(this._dockManager)).EndInit();
            this._dockPanelTestViewer.ResumeLayout(false);
            this.controlContainer1.ResumeLayout(false);
            ((ISupportInitialize)(this.testDetailPanel)).EndInit();
            this._dockPanelPatientTests.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((ISupportInitialize)(this.testGrid)).EndInit();
            ((ISupportInitialize)(this.testGridView)).EndInit();
            ((ISupportInitialize)(this.testResultImage)).EndInit();
            base.ResumeLayout(false);

        }

        private void ColumnEdit_EditValueChanged(object sender, EventArgs e)
        {

        }
    }
}
