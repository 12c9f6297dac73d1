/*
 * Drives a four-page export wizard: the user picks an export source, confirms a target file path,
 * the export runs with a progress bar, and a completion page summarises the result from an event
 * log. The view model supplies the source selectors, default path, filename, extension and the
 * export command. The wizard builds the command's parameters from the chosen selector, the path
 * and the parameters handed to Start. Start must run before the exporting page is reached, because
 * it attaches the progress helper and creates the event log that export failures go into.
 * Completion is reached from the view model's ExportCompleted event or from a caught exception,
 * both through RouteToCompletionPage.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using ICommand = System.Windows.Input.ICommand;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraWizard;
using QuareVel.Automaton.Command;
using QuareVel.DataExchange.AudBase;
using QuareVel.Events;
using QuareVel.FileSystem;
using QuareVel.PatientManagement;
using QuareVel.Properties;
using QuareVel.Tap;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.DevExpress;

namespace QuareVel.DataExchange.WindowsForms.AudBase
{
    [ToolboxItem(false)]
    public class AudBaseExportWizard : UserInterfaceModule, IConsumeProgressInformation
    {
        #region Delegates
        /// <summary>
        /// Parameterless callback type so RouteToCompletionPage can hand its UI updates to
        /// BeginInvoke or run them in place.
        /// </summary>
        private delegate void VoidDelegate();
        #endregion

        #region States

        /// <summary>
        /// Taken once from the view model in the constructor; Start returns false when it is null,
        /// and OnWizardPageChanged skips the export in that case.
        /// </summary>
        private readonly ICommand _exportDataCommand;
        private readonly FileDataExchangeViewModel _viewModel;
        private readonly IDialogService _dialogService;

        /// <summary>
        /// When true, OnWizardPageChanging returns at once and applies none of its navigation
        /// rules.
        /// </summary>
        private bool _pageChangedHandled;
        private DevExpressProgressHelper _progressHelper;

        /// <summary>
        /// Created in SubscribeProgressInformation; receives export exceptions caught in
        /// OnWizardPageChanged and, on Suspend, the view model's own event log.
        /// </summary>
        private EventLog _eventLog;
        /// <summary>
        /// Cleared only while the save dialog's result is written into the path box, so
        /// OnFolderSelectionChanged enables Next without the replace-file prompt; otherwise true.
        /// </summary>
        private bool _checkFileExistence;

        /// <summary>
        /// Parameters given to Start, copied into every export parameter set; null when Start
        /// received anything other than a CommandParameterSet.
        /// </summary>
        private CommandParameterSet _startModuleParameters;

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraWizard.WizardControl exportWizzardControl;
        private DevExpress.XtraWizard.WelcomeWizardPage pageSelectExportType;
        private DevExpress.XtraWizard.WizardPage pageExporting;
        private DevExpress.XtraWizard.CompletionWizardPage pageExportCompletion;
        private DevExpress.XtraLayout.LayoutControl layoutSelectExportPage;
        private DevExpress.XtraEditors.RadioGroup exportSelection;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutExportSelection;
        private DevExpress.XtraLayout.LayoutControl layoutControllerPageExportCompletion;
        private DevExpress.XtraEditors.LabelControl completionDetailText;
        private DevExpress.XtraLayout.LayoutControlGroup layoutPageExportCompletion;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraGrid.GridControl dataExchangeSummaryGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView dataExchangeSummaryGridView;
        private DevExpress.XtraGrid.Columns.GridColumn columnSeverity;
        private DevExpress.XtraGrid.Columns.GridColumn columnMessage;
        private DevExpress.XtraLayout.LayoutControlItem layoutDataExchangeSummaryGrid;
        private DevExpress.XtraWizard.WizardPage pageFolderSelection;
        private DevExpress.XtraLayout.LayoutControl layoutFolderSelectionPageControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraEditors.ButtonEdit folderSelection;
        private DevExpress.XtraLayout.LayoutControlItem layoutFolderSelection;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.ProgressBarControl exportProgressBar;
        private DevExpress.XtraEditors.LabelControl progressInformation;
        private DevExpress.XtraLayout.LayoutControlGroup layoutPageProgress;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;

        #endregion

        /// <summary>
        /// Uses the AudBase view model and the standard dialog service.
        /// </summary>
        public AudBaseExportWizard() : this(new AudBaseDataExchangeViewModel(), new DialogService())
        {
        }

        /// <summary>
        /// Both arguments are required and throw ArgumentNullException when null;
        /// InitializeComponent must run before any control below is touched.
        /// </summary>
        public AudBaseExportWizard(FileDataExchangeViewModel viewModel, IDialogService dialogService)
        {
            if (viewModel == null)
                throw new ArgumentNullException(nameof(viewModel));

            if (dialogService == null)
                throw new ArgumentNullException(nameof(dialogService));

            _checkFileExistence = true;
            _dialogService = dialogService;

            InitializeComponent();
            _viewModel = viewModel;
            // The wizard stays subscribed to the view model's events for its whole lifetime;
            // nothing in this class unsubscribes them.
            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            _viewModel.ExportCompleted += OnExportCompleted;
            _exportDataCommand = _viewModel.ExportDataCommand;

            exportWizzardControl.SelectedPageChanging += OnWizardPageChanging;
            // SelectedPageChanged is adapted into a WizardPageChangingEventArgs so
            // OnWizardPageChanged can read the previous page, new page and direction in the same
            // shape as the changing handler.
            exportWizzardControl.SelectedPageChanged += (s, a) => OnWizardPageChanged(s, new WizardPageChangingEventArgs(a.PrevPage, a.Page, a.Direction));
            VisibleChanged += OnVisibilityChanged;

            // Hides the wizard's cancel button.
            exportWizzardControl.UseCancelButton = false;
            exportWizzardControl.FinishClick += OnWizardFinishClick;
            exportWizzardControl.CancelClick += OnWizardCancelClick;

            DevExpressGridViewHelper.InitializeGridView(dataExchangeSummaryGridView);
            DevExpressGridViewHelper.SetReadOnly(dataExchangeSummaryGridView);
            dataExchangeSummaryGridView.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;

            // Severity icon source
            ImageCollection images = new ImageCollection();
            images.AddImage(AppResources.Error_red_16x16_exp);
            images.AddImage(AppResources.Warning_yellow_7231_16x16_exp);
            images.AddImage(AppResources.Information_blue_6227_16x16_exp);

            repositoryItemImageComboBox1.Items.Clear();
            // Maps the grid's Severity values 2, 1 and 0 to the error, warning and information
            // images at indexes 0, 1 and 2 of the collection built above.
            repositoryItemImageComboBox1.Items.Add(new ImageComboBoxItem { ImageIndex = 0, Value = 2 });
            repositoryItemImageComboBox1.Items.Add(new ImageComboBoxItem { ImageIndex = 1, Value = 1 });
            repositoryItemImageComboBox1.Items.Add(new ImageComboBoxItem { ImageIndex = 2, Value = 0 });

            repositoryItemImageComboBox1.SmallImages = images;
            repositoryItemImageComboBox1.LargeImages = images;

            exportSelection.Properties.Items.Clear();
            // One radio item per source selector except AllTestDetails; each item's value is the
            // selector object itself, which OnWizardPageChanged later passes to the export
            // command.
            foreach (DataExchangeSourceSelector selector in _viewModel.DataExchangeSourceSelectors)
            {
                if (selector.Id == PatientDataExchangeSourceSelectors.AllTestDetails.Id)
                    continue;
                exportSelection.Properties.Items.Add(new RadioGroupItem(selector, selector.Name));
            }
            // Preselects the last listed selector; with no selectors nothing is selected.
            if (exportSelection.Properties.Items.Count > 0)
                exportSelection.SelectedIndex = exportSelection.Properties.Items.Count - 1;

            // Starts with the default path joined to the default filename, before the change
            // handler is attached, so this first value is not validated and AllowNext is not
            // recomputed here.
            folderSelection.Text = Path.Combine(_viewModel.DefaultPath, _viewModel.DefaultFilename);
            folderSelection.EditValueChanged += OnFolderSelectionChanged;
            folderSelection.ButtonClick += OnFolderSelectionButtonClick;
        }

        #region IUserInterfaceModule
        /// <summary>
        /// Returns true and starts listening for progress only when the view model and its export
        /// command exist; each successful call builds a new progress helper and a new event log.
        /// </summary>
        public override bool Start(object obj = null)
        {
            _startModuleParameters = obj as CommandParameterSet;

            if (_viewModel != null && _exportDataCommand != null)
            {
                SubscribeProgressInformation(_viewModel);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the view model's events into the wizard's log before detaching progress updates,
        /// then lets the base class decide the result.
        /// </summary>
        public override bool Suspend(bool force = false)
        {
            if (_viewModel.EventLog != null)
            {
                EventLogHelper.Add(_eventLog, _viewModel.EventLog);
            }
            UnsubscribeProgressInformation(_viewModel);
            return base.Suspend(force);
        }
        #endregion

        #region IConsumeProgressInformation
        /// <summary>
        /// Wires the progress bar and label to the provider's updates and starts a fresh event log;
        /// a null provider leaves both untouched.
        /// </summary>
        public void SubscribeProgressInformation(IProvideProgressInformation provider)
        {
            if (provider == null) return;
            _progressHelper = new DevExpressProgressHelper(provider, this, exportProgressBar, null, progressInformation);
            _progressHelper.Listen();
            _eventLog = EventLogHelper.Create();
        }

        /// <summary>
        /// Stops the current helper's updates; the helper and the event log are kept.
        /// </summary>
        public void UnsubscribeProgressInformation(IProvideProgressInformation provider)
        {
            if (provider == null) return;
            if (_progressHelper != null)
                _progressHelper.StopListen();
        }
        #endregion

        #region Event Handling
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Shows the completion page with the log the view model filled during the export.
        /// </summary>
        private void OnExportCompleted(object sender, EventArgs e)
        {
            RouteToCompletionPage(_viewModel.EventLog);
        }

        /// <summary>
        /// Chooses title and detail from the log's counts: errors decide failure, warnings only
        /// change the success text. Example: 0 errors and 2 warnings give "Export completed" with
        /// the warning count in the detail; 3 errors give "Export failed" regardless of warnings.
        /// The summary grid is shown only when the log has any entry.
        /// </summary>
        private void RouteToCompletionPage(EventLog eventLog)
        {
            // Set completion page's title and content

            string title;
            string detail;
            LayoutVisibility visibility = EventLogHelper.Any(eventLog) ? LayoutVisibility.Always : LayoutVisibility.Never;

            int numberOfErrors = EventLogHelper.NumberOf(eventLog, EventSeverity.Error);
            if (numberOfErrors == 0)
            {
                title = "Export completed";
                int nrOfWarnings = EventLogHelper.NumberOf(eventLog, EventSeverity.Warning);
                if (nrOfWarnings == 0)
                    detail = "Your export completed successfully.";
                else
                    detail = $"Your export completed successfully but has {nrOfWarnings} warning(s)., warnings";
            }
            else
            {
                title = "Export failed";
                detail = $"Your export failed with {numberOfErrors} error(s).";
            }

            // All control updates are gathered in one delegate because this method is reached from
            // the view model's event, which may be raised off the UI thread.
            VoidDelegate deleg = () =>
            {
                pageExportCompletion.Text = title;
                completionDetailText.Text = detail;
                layoutDataExchangeSummaryGrid.Visibility = visibility;
                dataExchangeSummaryGrid.DataSource = eventLog.EventInformations;
                exportWizzardControl.SelectedPage = pageExportCompletion;
            };

            if (this.InvokeRequired)
            {
                // BeginInvoke queues the updates and returns without waiting for them to run.
                this.BeginInvoke(deleg);
            }
            else
            {
                deleg();
            }
        }
        #endregion

        #region WizardControl handling

        /// <summary>
        /// Enforces navigation rules before a page is shown; cancelling the event keeps the current
        /// page.
        /// </summary>
        private void OnWizardPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            if (_pageChangedHandled)
                return;

            // Don't allow back on any page
            if (e.Direction == Direction.Backward)
            {
                e.Cancel = true;
                return;
            }

            // On entering the folder page, a non-empty path keeps its folder only if that folder
            // exists, and the file name is always reset to the default. Example: a path in a
            // missing folder becomes DefaultPath joined with DefaultFilename; a path that cannot
            // be parsed falls back the same way.
            if (e.Page == pageFolderSelection)
            {
                if (!String.IsNullOrEmpty(folderSelection.Text))
                {
                    string str;
                    try
                    {
                        str = Path.GetDirectoryName(folderSelection.Text);

                        if (!FileSystemHelper.DoesFolderExist(str))
                            str = _viewModel.DefaultPath;
                    }
                    catch (System.Exception)
                    {
                        str = _viewModel.DefaultPath;
                    }

                    string filename = _viewModel.DefaultFilename;
                    if (!string.IsNullOrEmpty(str))
                        folderSelection.Text = Path.Combine(str, filename);
                }
            }
            else if (e.Page == pageExporting)
            {
                // Resets the progress display and locks navigation on the exporting page before it
                // appears, so the user cannot move on while the export runs.
                progressInformation.Text = "Collecting data...";
                exportProgressBar.EditValue = 0;
                pageExporting.AllowBack = false;
                pageExporting.AllowNext = false;
            }
            else if (e.Page == pageExportCompletion)
            {
                // Don't allow back on this page
                pageExportCompletion.AllowBack = false;
            }
        }

        private void OnWizardPageChanged(object sender, WizardPageChangingEventArgs e)
        {
            // The export starts only on forward arrival at the exporting page, after the page is
            // visible so progress updates can be seen.
            if (e.Page == pageExporting && e.Direction == Direction.Forward)
            {
                if (_exportDataCommand == null)
                    return;

                pageExporting.AllowCancel = false; // No way to cancel export process right now
                // Copies the start parameters and adds the target path under FileName and the
                // selected radio item's selector under SourceSelector.
                CommandParameterSet csv = new CommandParameterSet(_startModuleParameters);
                csv.Add("FileName", folderSelection.Text);
                csv.Add(
                    "SourceSelector",
                    exportSelection.Properties.Items[exportSelection.SelectedIndex].Value
                        as DataExchangeSourceSelector);

                // When the command refuses these parameters nothing runs and the wizard stays on
                // the exporting page with Back and Next disabled.
                if (_exportDataCommand.CanExecute(csv))
                {
                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        _exportDataCommand.Execute(csv);
                    }
                    catch (System.Exception ex)
                    {
                        // A thrown export is written to the wizard's own log as an error, so the
                        // completion page reports it as a failure.
                        EventLogHelper.Add(_eventLog, EventSeverity.Error, String.Format(AppResources.Export_FailureWhileExportingData, ex.Message), ex);
                        RouteToCompletionPage(_eventLog);
                    }
                    finally
                    {
                        Cursor.Current = Cursors.Default;
                    }
                }
                
            }

            // Next on the folder page requires a non-empty path and keeps the AllowNext value that
            // OnFolderSelectionChanged computed for it.
            if (e.Page == pageFolderSelection)
                pageFolderSelection.AllowNext = pageFolderSelection.AllowNext && !String.IsNullOrEmpty(folderSelection.Text);
        }

        /// <summary>
        /// Closes the hosting form only when this control's direct parent is a Form.
        /// </summary>
        private void OnWizardFinishClick(object sender, CancelEventArgs e)
        {
            Form form = this.Parent as Form;
            form?.Close();
        }

        private void OnWizardCancelClick(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Every show or hide returns the wizard to its first page and resets the shared command
        /// manager.
        /// </summary>
        private void OnVisibilityChanged(object sender, EventArgs e)
        {
            if (exportWizzardControl != null)
            {
                exportWizzardControl.SelectedPage = pageSelectExportType;
            }

            Automaton.Command.CommandManager.Instance.Reset();
        }

        /// <summary>
        /// Only the ellipsis button opens the save dialog; other buttons and a null argument are
        /// ignored.
        /// </summary>
        private void OnFolderSelectionButtonClick(object sender, ButtonPressedEventArgs e)
        {
            string fileName = null;
            if (e == null) return;
            if (e.Button.Kind != ButtonPredefines.Ellipsis) return;

            try
            {
                bool folderExists = false;
                // A failure while checking the folder shows an error message and then still opens
                // the dialog, with no initial directory.
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    if (!string.IsNullOrEmpty(folderSelection.Text))
                        folderExists = FileSystemHelper.DoesFolderExist(Path.GetDirectoryName(folderSelection.Text));
                }
                catch
                {
                    _dialogService.ShowMessage(
                        $"Failure while checking folder name {folderSelection.Text}",
                        "Export Folder",
                        DialogButton.Ok,
                        DialogImage.Error);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }

                // The dialog opens in the current folder only when that folder exists; otherwise
                // the initial directory is empty.
                string initialDirectory = folderExists ? Path.GetDirectoryName(folderSelection.Text) : string.Empty;

                if (DialogResponse.Ok ==
                    _dialogService.ShowFileSaveDialog(
                        "Save File As",
                        "Column Separated Values (*.xml)|*.xml",
                        System.IO.Path.GetFileName(folderSelection.Text),
                        out fileName,
                        initialDirectory,
                        _viewModel.DefaultExtension,
                        true))
                {
                    // The flag is restored in finally, so the replace-file check applies again to
                    // later edits even if setting the text throws.
                    try
                    {
                        _checkFileExistence = false;
                        folderSelection.Text = fileName;
                    }
                    finally
                    {
                        _checkFileExistence = true;
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Recomputes whether Next is allowed on the folder page; it starts false and turns true
        /// only when the path is non-empty, its folder passes FolderNameValidator and exists, and a
        /// file name is present. With existence checks on, the path must also not name an existing
        /// folder, and an existing target file needs the user's Yes. Any exception leaves Next
        /// disabled.
        /// </summary>
        private void OnFolderSelectionChanged(object sender, EventArgs e)
        {
            pageFolderSelection.AllowNext = false;
            try
            {
                if (!string.IsNullOrEmpty(folderSelection.Text))
                {
                    string folder = Path.GetDirectoryName(folderSelection.Text);
                    if (new FolderNameValidator().Validate(folder) && FileSystemHelper.DoesFolderExist(folder))
                    {
                        string fileName = folderSelection.Text;
                        if (!string.IsNullOrEmpty(Path.GetFileName(folderSelection.Text)))
                        {
                            if (this._checkFileExistence)
                            {
                                if (!FileSystemHelper.DoesFolderExist(fileName))
                                {
                                    // The default extension is appended only to the local copy
                                    // used for the existence check. Example: a path ending in
                                    // "report" with no extension is checked as "report" plus
                                    // DefaultExtension, while the text box keeps "report".
                                    if (string.IsNullOrEmpty(Path.GetExtension(fileName)))
                                        fileName += _viewModel.DefaultExtension;

                                    if (FileSystemHelper.DoesFileExist(fileName))
                                    {
                                        string message =
                                            $"{fileName} already exists.{System.Environment.NewLine}Do you want to replace it?";
                                        if (_dialogService.ShowMessage(
                                            message,
                                            "Confirm Save As",
                                            DialogButton.YesNo,
                                            DialogImage.Question) == DialogResponse.Yes)
                                            pageFolderSelection.AllowNext = true;
                                    }
                                    else
                                        pageFolderSelection.AllowNext = true;
                                }
                            }
                            else
                                pageFolderSelection.AllowNext = true;
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer's component container when present, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the wizard's controls and layouts; the Pages order (select type, folder,
        /// exporting, completion) sets forward navigation order, and the grid's columns bind to the
        /// log entries' Severity and Text fields.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AudBaseExportWizard));
            this.exportWizzardControl = new DevExpress.XtraWizard.WizardControl();
            this.pageSelectExportType = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.layoutSelectExportPage = new DevExpress.XtraLayout.LayoutControl();
            this.exportSelection = new DevExpress.XtraEditors.RadioGroup();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutExportSelection = new DevExpress.XtraLayout.LayoutControlItem();
            this.pageExporting = new DevExpress.XtraWizard.WizardPage();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.exportProgressBar = new DevExpress.XtraEditors.ProgressBarControl();
            this.progressInformation = new DevExpress.XtraEditors.LabelControl();
            this.layoutPageProgress = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.pageExportCompletion = new DevExpress.XtraWizard.CompletionWizardPage();
            this.layoutControllerPageExportCompletion = new DevExpress.XtraLayout.LayoutControl();
            this.dataExchangeSummaryGrid = new DevExpress.XtraGrid.GridControl();
            this.dataExchangeSummaryGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.columnSeverity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.columnMessage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.completionDetailText = new DevExpress.XtraEditors.LabelControl();
            this.layoutPageExportCompletion = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDataExchangeSummaryGrid = new DevExpress.XtraLayout.LayoutControlItem();
            this.pageFolderSelection = new DevExpress.XtraWizard.WizardPage();
            this.layoutFolderSelectionPageControl = new DevExpress.XtraLayout.LayoutControl();
            this.folderSelection = new DevExpress.XtraEditors.ButtonEdit();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutFolderSelection = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.exportWizzardControl)).BeginInit();
            this.exportWizzardControl.SuspendLayout();
            this.pageSelectExportType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutSelectExportPage)).BeginInit();
            this.layoutSelectExportPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exportSelection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutExportSelection)).BeginInit();
            this.pageExporting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exportProgressBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutPageProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            this.pageExportCompletion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControllerPageExportCompletion)).BeginInit();
            this.layoutControllerPageExportCompletion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataExchangeSummaryGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataExchangeSummaryGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutPageExportCompletion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDataExchangeSummaryGrid)).BeginInit();
            this.pageFolderSelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFolderSelectionPageControl)).BeginInit();
            this.layoutFolderSelectionPageControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.folderSelection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFolderSelection)).BeginInit();
            this.SuspendLayout();
            // 
            // exportWizzardControl
            // 
            this.exportWizzardControl.Appearance.PageTitle.Options.UseTextOptions = true;
            this.exportWizzardControl.Appearance.PageTitle.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.exportWizzardControl.Controls.Add(this.pageSelectExportType);
            this.exportWizzardControl.Controls.Add(this.pageExporting);
            this.exportWizzardControl.Controls.Add(this.pageExportCompletion);
            this.exportWizzardControl.Controls.Add(this.pageFolderSelection);
            resources.ApplyResources(this.exportWizzardControl, "exportWizzardControl");
            this.exportWizzardControl.Name = "exportWizzardControl";
            this.exportWizzardControl.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.pageSelectExportType,
            this.pageFolderSelection,
            this.pageExporting,
            this.pageExportCompletion});
            this.exportWizzardControl.TitleImage = global::QuareVel.DataExchange.WindowsForms.Properties.Resources.AudBase32;
            this.exportWizzardControl.WizardStyle = DevExpress.XtraWizard.WizardStyle.WizardAero;
            // 
            // pageSelectExportType
            // 
            this.pageSelectExportType.Controls.Add(this.layoutSelectExportPage);
            this.pageSelectExportType.Name = "pageSelectExportType";
            resources.ApplyResources(this.pageSelectExportType, "pageSelectExportType");
            // 
            // layoutSelectExportPage
            // 
            this.layoutSelectExportPage.Controls.Add(this.exportSelection);
            resources.ApplyResources(this.layoutSelectExportPage, "layoutSelectExportPage");
            this.layoutSelectExportPage.Name = "layoutSelectExportPage";
            this.layoutSelectExportPage.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutSelectExportPage.Root = this.layoutControlGroup1;
            // 
            // exportSelection
            // 
            resources.ApplyResources(this.exportSelection, "exportSelection");
            this.exportSelection.Name = "exportSelection";
            this.exportSelection.StyleController = this.layoutSelectExportPage;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutExportSelection});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(419, 206);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutExportSelection
            // 
            this.layoutExportSelection.Control = this.exportSelection;
            resources.ApplyResources(this.layoutExportSelection, "layoutExportSelection");
            this.layoutExportSelection.Location = new System.Drawing.Point(0, 0);
            this.layoutExportSelection.Name = "layoutExportSelection";
            this.layoutExportSelection.Size = new System.Drawing.Size(399, 186);
            this.layoutExportSelection.TextSize = new System.Drawing.Size(0, 0);
            this.layoutExportSelection.TextToControlDistance = 0;
            this.layoutExportSelection.TextVisible = false;
            // 
            // pageExporting
            // 
            this.pageExporting.Controls.Add(this.layoutControl1);
            this.pageExporting.Name = "pageExporting";
            resources.ApplyResources(this.pageExporting, "pageExporting");
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.exportProgressBar);
            this.layoutControl1.Controls.Add(this.progressInformation);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControl1.Root = this.layoutPageProgress;
            // 
            // exportProgressBar
            // 
            resources.ApplyResources(this.exportProgressBar, "exportProgressBar");
            this.exportProgressBar.Name = "exportProgressBar";
            this.exportProgressBar.StyleController = this.layoutControl1;
            // 
            // progressInformation
            // 
            resources.ApplyResources(this.progressInformation, "progressInformation");
            this.progressInformation.Name = "progressInformation";
            this.progressInformation.StyleController = this.layoutControl1;
            // 
            // layoutPageProgress
            // 
            resources.ApplyResources(this.layoutPageProgress, "layoutPageProgress");
            this.layoutPageProgress.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutPageProgress.GroupBordersVisible = false;
            this.layoutPageProgress.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.emptySpaceItem1,
            this.emptySpaceItem2});
            this.layoutPageProgress.Location = new System.Drawing.Point(0, 0);
            this.layoutPageProgress.Name = "layoutPageProgress";
            this.layoutPageProgress.Size = new System.Drawing.Size(419, 206);
            this.layoutPageProgress.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.exportProgressBar;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 60);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(399, 22);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextToControlDistance = 0;
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.progressInformation;
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 82);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(399, 17);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextToControlDistance = 0;
            this.layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(399, 60);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem2, "emptySpaceItem2");
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 99);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(399, 87);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // pageExportCompletion
            // 
            this.pageExportCompletion.Controls.Add(this.layoutControllerPageExportCompletion);
            this.pageExportCompletion.Name = "pageExportCompletion";
            resources.ApplyResources(this.pageExportCompletion, "pageExportCompletion");
            // 
            // layoutControllerPageExportCompletion
            // 
            this.layoutControllerPageExportCompletion.Controls.Add(this.dataExchangeSummaryGrid);
            this.layoutControllerPageExportCompletion.Controls.Add(this.completionDetailText);
            resources.ApplyResources(this.layoutControllerPageExportCompletion, "layoutControllerPageExportCompletion");
            this.layoutControllerPageExportCompletion.Name = "layoutControllerPageExportCompletion";
            this.layoutControllerPageExportCompletion.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControllerPageExportCompletion.Root = this.layoutPageExportCompletion;
            // 
            // dataExchangeSummaryGrid
            // 
            resources.ApplyResources(this.dataExchangeSummaryGrid, "dataExchangeSummaryGrid");
            this.dataExchangeSummaryGrid.MainView = this.dataExchangeSummaryGridView;
            this.dataExchangeSummaryGrid.Name = "dataExchangeSummaryGrid";
            this.dataExchangeSummaryGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBox1,
            this.repositoryItemImageComboBox1});
            this.dataExchangeSummaryGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.dataExchangeSummaryGridView});
            // 
            // dataExchangeSummaryGridView
            // 
            this.dataExchangeSummaryGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.columnSeverity,
            this.columnMessage});
            this.dataExchangeSummaryGridView.GridControl = this.dataExchangeSummaryGrid;
            this.dataExchangeSummaryGridView.Name = "dataExchangeSummaryGridView";
            this.dataExchangeSummaryGridView.OptionsBehavior.Editable = false;
            this.dataExchangeSummaryGridView.OptionsBehavior.ReadOnly = true;
            this.dataExchangeSummaryGridView.OptionsCustomization.AllowColumnMoving = false;
            this.dataExchangeSummaryGridView.OptionsCustomization.AllowColumnResizing = false;
            this.dataExchangeSummaryGridView.OptionsCustomization.AllowFilter = false;
            this.dataExchangeSummaryGridView.OptionsCustomization.AllowGroup = false;
            this.dataExchangeSummaryGridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.dataExchangeSummaryGridView.OptionsCustomization.AllowSort = false;
            this.dataExchangeSummaryGridView.OptionsMenu.EnableColumnMenu = false;
            this.dataExchangeSummaryGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.dataExchangeSummaryGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.dataExchangeSummaryGridView.OptionsView.RowAutoHeight = true;
            this.dataExchangeSummaryGridView.OptionsView.ShowDetailButtons = false;
            this.dataExchangeSummaryGridView.OptionsView.ShowGroupPanel = false;
            this.dataExchangeSummaryGridView.OptionsView.ShowIndicator = false;
            // 
            // columnSeverity
            // 
            resources.ApplyResources(this.columnSeverity, "columnSeverity");
            this.columnSeverity.ColumnEdit = this.repositoryItemImageComboBox1;
            this.columnSeverity.FieldName = "Severity";
            this.columnSeverity.MaxWidth = 20;
            this.columnSeverity.Name = "columnSeverity";
            // 
            // repositoryItemImageComboBox1
            // 
            resources.ApplyResources(this.repositoryItemImageComboBox1, "repositoryItemImageComboBox1");
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox1.Buttons"))))});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            // 
            // columnMessage
            // 
            resources.ApplyResources(this.columnMessage, "columnMessage");
            this.columnMessage.FieldName = "Text";
            this.columnMessage.Name = "columnMessage";
            // 
            // repositoryItemComboBox1
            // 
            resources.ApplyResources(this.repositoryItemComboBox1, "repositoryItemComboBox1");
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox1.Buttons"))))});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            // 
            // completionDetailText
            // 
            resources.ApplyResources(this.completionDetailText, "completionDetailText");
            this.completionDetailText.Name = "completionDetailText";
            this.completionDetailText.StyleController = this.layoutControllerPageExportCompletion;
            // 
            // layoutPageExportCompletion
            // 
            resources.ApplyResources(this.layoutPageExportCompletion, "layoutPageExportCompletion");
            this.layoutPageExportCompletion.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutPageExportCompletion.GroupBordersVisible = false;
            this.layoutPageExportCompletion.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutDataExchangeSummaryGrid});
            this.layoutPageExportCompletion.Location = new System.Drawing.Point(0, 0);
            this.layoutPageExportCompletion.Name = "layoutPageExportCompletion";
            this.layoutPageExportCompletion.Size = new System.Drawing.Size(419, 206);
            this.layoutPageExportCompletion.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.completionDetailText;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(399, 17);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutDataExchangeSummaryGrid
            // 
            this.layoutDataExchangeSummaryGrid.Control = this.dataExchangeSummaryGrid;
            resources.ApplyResources(this.layoutDataExchangeSummaryGrid, "layoutDataExchangeSummaryGrid");
            this.layoutDataExchangeSummaryGrid.Location = new System.Drawing.Point(0, 17);
            this.layoutDataExchangeSummaryGrid.Name = "layoutDataExchangeSummaryGrid";
            this.layoutDataExchangeSummaryGrid.Size = new System.Drawing.Size(399, 169);
            this.layoutDataExchangeSummaryGrid.TextSize = new System.Drawing.Size(0, 0);
            this.layoutDataExchangeSummaryGrid.TextToControlDistance = 0;
            this.layoutDataExchangeSummaryGrid.TextVisible = false;
            // 
            // pageFolderSelection
            // 
            this.pageFolderSelection.Controls.Add(this.layoutFolderSelectionPageControl);
            this.pageFolderSelection.Name = "pageFolderSelection";
            resources.ApplyResources(this.pageFolderSelection, "pageFolderSelection");
            // 
            // layoutFolderSelectionPageControl
            // 
            this.layoutFolderSelectionPageControl.Controls.Add(this.folderSelection);
            resources.ApplyResources(this.layoutFolderSelectionPageControl, "layoutFolderSelectionPageControl");
            this.layoutFolderSelectionPageControl.Name = "layoutFolderSelectionPageControl";
            this.layoutFolderSelectionPageControl.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutFolderSelectionPageControl.Root = this.layoutControlGroup2;
            // 
            // folderSelection
            // 
            resources.ApplyResources(this.folderSelection, "folderSelection");
            this.folderSelection.Name = "folderSelection";
            this.folderSelection.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.folderSelection.StyleController = this.layoutFolderSelectionPageControl;
            // 
            // layoutControlGroup2
            // 
            resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutFolderSelection});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(419, 206);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutFolderSelection
            // 
            this.layoutFolderSelection.Control = this.folderSelection;
            resources.ApplyResources(this.layoutFolderSelection, "layoutFolderSelection");
            this.layoutFolderSelection.Location = new System.Drawing.Point(0, 0);
            this.layoutFolderSelection.Name = "layoutFolderSelection";
            this.layoutFolderSelection.Size = new System.Drawing.Size(399, 186);
            this.layoutFolderSelection.TextSize = new System.Drawing.Size(89, 13);
            // 
            // AudBaseExportWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.exportWizzardControl);
            this.Name = "AudBaseExportWizard";
            ((System.ComponentModel.ISupportInitialize)(this.exportWizzardControl)).EndInit();
            this.exportWizzardControl.ResumeLayout(false);
            this.pageSelectExportType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutSelectExportPage)).EndInit();
            this.layoutSelectExportPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.exportSelection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutExportSelection)).EndInit();
            this.pageExporting.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.exportProgressBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutPageProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            this.pageExportCompletion.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControllerPageExportCompletion)).EndInit();
            this.layoutControllerPageExportCompletion.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataExchangeSummaryGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataExchangeSummaryGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutPageExportCompletion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDataExchangeSummaryGrid)).EndInit();
            this.pageFolderSelection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutFolderSelectionPageControl)).EndInit();
            this.layoutFolderSelectionPageControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.folderSelection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFolderSelection)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
