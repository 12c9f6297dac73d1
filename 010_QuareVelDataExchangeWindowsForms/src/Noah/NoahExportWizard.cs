/*
 * Hosts an export wizard whose pages let the user choose an export source, choose an output file,
 * watch the export's progress and then see a summary of its events. The constructor wires the view
 * model, the wizard events and the file editor. Start stores the caller's command parameters and
 * subscribes to progress. That subscription also creates the event log that export failures are
 * written to, so Start has to run before an export. Moving forward to the exporting page builds a
 * parameter set and runs the view model's export command. Completion, whether raised by the view
 * model or caught as an exception, goes through RouteToCompletionPage, which fills the last page
 * from an event log.
 */
using System;
using System.Windows.Input;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using QuareVel.Events;
using QuareVel.FileSystem;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.DevExpress;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;

namespace QuareVel.DataExchange.WindowsForms.Noah {
    [ToolboxItem(false)]
    public class NoahExportWizard : UserInterfaceModule, IConsumeProgressInformation {
        /// <summary>
        /// Taken once from the view model in the constructor; Start returns false while it is null,
        /// and it runs when the wizard moves forward to the exporting page.
        /// </summary>
        private readonly ICommand _exportDataCommand;
        private readonly FileDataExchangeViewModel _viewModel;
        private readonly IDialogService _dialogService;
        private bool _pageChangedHandled;
        /// <summary>
        /// Created anew by each SubscribeProgressInformation call; it feeds the provider's progress
        /// into exportProgressBar and progressInformation.
        /// </summary>
        private DevExpressProgressHelper _progressHelper;
        /// <summary>
        /// Created in SubscribeProgressInformation; it receives exceptions thrown by the export
        /// command, and Suspend merges the view model's log into it.
        /// </summary>
        private EventLog _eventLog;
        /// <summary>
        /// Cleared only while the save dialog's chosen path is written into folderSelection, so
        /// OnFolderSelectionChanged skips the overwrite prompt for that assignment.
        /// </summary>
        private bool _checkFileExistence = true;
        /// <summary>
        /// Parameters passed to Start, or null when the argument is not a parameter set; each
        /// export copies them into a fresh set.
        /// </summary>
        private Tap.CommandParameterSet _startModuleParameters;
        /// <summary>
        /// Designer container released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Constructors

        /// <summary>
        /// Defines the default constructor.
        /// </summary>
        public NoahExportWizard() : this(new QuareVel.DataExchange.Noah.NoahDataExchangeViewModel(new QuareVel.DataPersistence.UnitOfWorkFactory<QuareVel.DataExchange.PersistenceLayer.IDataExchangeContext>(QuareVel.DataExchange.PersistenceLayer.DataExchangeContext.Create)), new DialogService()) {}

        /// <summary>
        /// Defines the additional constructor.
        /// </summary>
        public NoahExportWizard(FileDataExchangeViewModel viewModel, IDialogService dialogService) {
            // Both services are required; a null argument fails the contract with
            // ArgumentNullException.
            Contract.Requires<ArgumentNullException>(viewModel != null, "viewModel != null");
            Contract.Requires<ArgumentNullException>(dialogService != null, "dialogService != null");

            // Store the services we need.
            _dialogService = dialogService;

            // Initialize the component.
            this.InitializeComponent();

            // Initialize the view model.
            _viewModel = viewModel;

            // Setup the view model.
            _viewModel.PropertyChanged += this.OnViewModelPropertyChanged;
            // The view model reports completion here, and the wizard then shows its event log on
            // the completion page.
            _viewModel.ExportCompleted += this.OnExportCompleted;

            // Cached so Start and OnWizardPageChanged can test it for null.
            _exportDataCommand = _viewModel.ExportDataCommand;

            // Setup the wizzard.
            exportWizzardControl.SelectedPageChanging += OnWizardPageChanging;
            // Both handlers are attached to SelectedPageChanging and run in this order, so any
            // change OnWizardPageChanging makes to e.Page is seen by OnWizardPageChanged before
            // the page actually switches.
            exportWizzardControl.SelectedPageChanging += OnWizardPageChanged;

            // Raised on both show and hide; each time, the wizard goes back to its first page.
            VisibleChanged += OnVisibilityChanged;

            // The cancel button is hidden, and CancelClick has an empty handler.
            exportWizzardControl.UseCancelButton = false;
            exportWizzardControl.FinishClick += OnWizardFinishClick;
            exportWizzardControl.CancelClick += OnWizardCancelClick;

            // Setup the summary grid view.
            DevExpressGridViewHelper.InitializeGridView(dataExchangeSummaryGridView);
            DevExpressGridViewHelper.SetReadOnly(dataExchangeSummaryGridView);

            dataExchangeSummaryGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;

            // Setup image combo box.
            var imageList = new DevExpress.Utils.ImageCollection();

            // The order matters: image indices 0, 1 and 2 are tied below to Error, Warning and
            // Information, so a severity value shows its icon in the summary grid.
            imageList.AddImage(QuareVel.Properties.AppResources.Error_red_16x16_exp);
            imageList.AddImage(QuareVel.Properties.AppResources.Warning_yellow_7231_16x16_exp);
            imageList.AddImage(QuareVel.Properties.AppResources.Information_blue_6227_16x16_exp);

            // Drops the designer's items, so only the three severity mappings remain.
            repositoryItemImageComboBox1.Items.Clear();
            repositoryItemImageComboBox1.Items.Add(new ImageComboBoxItem {ImageIndex = 0, Value = (int) EventSeverity.Error });
            repositoryItemImageComboBox1.Items.Add(new ImageComboBoxItem {ImageIndex = 1, Value = (int) EventSeverity.Warning });
            repositoryItemImageComboBox1.Items.Add(new ImageComboBoxItem { ImageIndex = 2, Value = (int) EventSeverity.Information });

            repositoryItemImageComboBox1.SmallImages = imageList;
            repositoryItemImageComboBox1.LargeImages = imageList;

            // Initialize the export type selection.
            exportSelection.Properties.Items.Clear();

            // Each radio item's Value is the selector object itself; OnWizardPageChanged reads it
            // back by SelectedIndex and casts it to DataExchangeSourceSelector.
            foreach (var selector in _viewModel.DataExchangeSourceSelectors) {
                exportSelection.Properties.Items.Add(new RadioGroupItem(selector, selector.Name));
            }

            // Preselects the last selector; with three selectors, index 2 is chosen.
            if (exportSelection.Properties.Items.Count > 0) {
                exportSelection.SelectedIndex = exportSelection.Properties.Items.Count - 1;
            }

            // Initialize the folder name selection.
            folderSelection.Text = System.IO.Path.Combine(_viewModel.DefaultPath, _viewModel.DefaultFilename);

            // Attached after the default path is set, so that initial text is not validated and
            // does not change AllowNext.
            folderSelection.EditValueChanged += OnFolderSelectionChanged;
            folderSelection.ButtonClick += OnFolderSelectionButtonClick;
        }
        #endregion


        #region UserInterfaceControlBase Overwrites
        /// <summary>
        /// Returns true only when both the view model and its export command exist; progress is
        /// subscribed only in that case.
        /// </summary>
        public override bool Start(object obj = null) {
            _startModuleParameters = obj as Tap.CommandParameterSet;

            if ((_viewModel != null) && (_exportDataCommand != null)) {
                SubscribeProgressInformation(_viewModel);

                return (true);
            }

            return (false);
        }


        /// <summary>
        /// Copies the view model's events into _eventLog before progress is unsubscribed, then lets
        /// the base class decide the result.
        /// </summary>
        public override bool Suspend(bool force = false) {
            if (_viewModel.EventLog != null) {
                EventLogHelper.Add(_eventLog, _viewModel.EventLog);
            }

            UnsubscribeProgressInformation(_viewModel);

            return (base.Suspend(force));
        }
        #endregion

        #region IConsumeProgressInformation Implmentation
        /// <summary>
        /// A second call replaces both the helper and the event log, and events logged earlier are
        /// dropped.
        /// </summary>
        public void SubscribeProgressInformation(IProvideProgressInformation provider) {
            if (provider == null) {
                return;
            }

            _progressHelper = new DevExpressProgressHelper(provider, this, exportProgressBar, null, progressInformation);
            _progressHelper.Listen();

            _eventLog = EventLogHelper.Create();
        }


        /// <summary>
        /// Stops the current helper but keeps the reference; a null provider is ignored.
        /// </summary>
        public void UnsubscribeProgressInformation(IProvideProgressInformation provider) {
            if (provider == null) {
                return;
            }
            if (_progressHelper != null) {
                _progressHelper.StopListen();
            }
        }
        #endregion


        #region View Model Event Handling
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e) {}


        /// <summary>
        /// Uses the view model's own log; RouteToCompletionPage handles the thread marshalling.
        /// </summary>
        private void OnExportCompleted(object sender, EventArgs e) {
            RouteToCompletionPage(_viewModel.EventLog);
        }
        #endregion


        #region Manage Wizzard Control flow
        // Ensure thread safety when calling back to the UI.
        private delegate void VoidDelegate();


        /// <summary>
        /// Builds the title and detail first: zero errors and 2 warnings gives "Export completed"
        /// with "...but has 2 warning(s):", while any error count gives "Export failed" whatever
        /// the warnings.
        /// </summary>
        private void RouteToCompletionPage(EventLog eventLog) {
            string title, detail;

            // The summary grid is shown only when the log holds at least one entry of any
            // severity.
            var layoutVisibility = (EventLogHelper.Any(eventLog)) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            var errorNumber = EventLogHelper.NumberOf(eventLog, EventSeverity.Error);

            if (errorNumber == 0) {
                title = "Export completed";

                var warningNumber = EventLogHelper.NumberOf(eventLog, EventSeverity.Warning);

                detail = (warningNumber == 0) ? "Your export completed successfully." : string.Format("Your export completed successfully but has {0} warning(s):", warningNumber);
            } else {
                title = "Export failed";

                detail = string.Format("Your export failed with {0} error(s).", errorNumber);
            }


            // All control updates are collected in one closure so they can be marshalled together.
            VoidDelegate cb = (() => {
                                       pageExportCompletion.Text = title;
                                       completionDetailText.Text = detail;

                                       layoutDataExchangeSummaryGrid.Visibility = layoutVisibility;

                                       dataExchangeSummaryGrid.DataSource = eventLog.EventInformations;

                                       exportWizzardControl.SelectedPage = pageExportCompletion;
                                   });

            // Whenever a handle exists, the update is queued, even on the UI thread, so a call
            // from inside a page-changing handler takes effect only after that handler returns;
            // without a handle it runs at once.
            if (InvokeRequired || IsHandleCreated) {
                BeginInvoke(cb);
            } else {
                cb();
            }
        }


        /// <summary>
        /// Filters navigation before the page switch; OnWizardPageChanged then runs with the same
        /// arguments.
        /// </summary>
        private void OnWizardPageChanging(object sender, DevExpress.XtraWizard.WizardPageChangingEventArgs e) {
            if (_pageChangedHandled) {
                return;
            }
            // Going back is always refused, from every page.
            if (e.Direction == DevExpress.XtraWizard.Direction.Backward) {
                e.Cancel = true;
                return;
            }
            // A move to the folder page is redirected to the exporting page, and the method
            // returns before the progress reset below; OnWizardPageChanged then sees the exporting
            // page moving forward.
            if (e.Page == pageFolderSelection) {
                e.Page = pageExporting;
                return;
            }
            // Reaching the exporting page directly resets the progress display and locks both
            // navigation buttons while the export runs.
            if (e.Page == pageExporting) {
                progressInformation.Text     = "Collecting data...";
                exportProgressBar.EditValue  = 0;
                pageExporting.AllowBack      = false;
                pageExporting.AllowNext      = false;

                return;
            }
            // Once the completion page is reached, going back is disabled.
            if (e.Page == pageExportCompletion) {
                pageExportCompletion.AllowBack = false;

                return;
            }
        }


        /// <summary>
        /// Runs the export synchronously inside the page-changing event, on the UI thread, under a
        /// wait cursor.
        /// </summary>
        private void OnWizardPageChanged(object sender, DevExpress.XtraWizard.WizardPageChangingEventArgs e) {
            if ((e.Page == pageExporting) && (e.Direction == DevExpress.XtraWizard.Direction.Forward)) {
                if (_exportDataCommand == null) {
                    return;
                }
                // Cancel is disabled before the command runs, so it stays off for the rest of the
                // export.
                pageExporting.AllowCancel = false;

                // A new set for each run: the Start parameters plus FileName, the full text of
                // folderSelection, and SourceSelector, the object stored in the selected radio
                // item.
                var parameters = new Tap.CommandParameterSet(_startModuleParameters);
                parameters.Add("FileName", folderSelection.Text);
                parameters.Add("SourceSelector", exportSelection.Properties.Items[exportSelection.SelectedIndex].Value as DataExchangeSourceSelector);

                // When CanExecute returns false, nothing runs and no completion page is routed
                // from here.
                if (_exportDataCommand.CanExecute(parameters)) {
                    try {
                        Cursor.Current = Cursors.WaitCursor;
                        _exportDataCommand.Execute(parameters);
                    } catch (System.Exception exception) {
                        // The failure is logged as an Error, so the completion page always reports
                        // "Export failed" with at least one error, along with any entries already
                        // in _eventLog.
                        EventLogHelper.Add(_eventLog, EventSeverity.Error, string.Format(QuareVel.Properties.AppResources.Export_FailureWhileExportingData, exception.Message), exception);
                        RouteToCompletionPage(_eventLog);
                    } finally {
                        Cursor.Current = Cursors.Default;
                    }
                }

            }
            // Next is enabled on the folder page only when the path text is non-empty.
            if (e.Page == pageFolderSelection) {
                pageFolderSelection.AllowNext = !string.IsNullOrEmpty(folderSelection.Text);

                return;
            }
        }


        /// <summary>
        /// Closes the hosting window only when this control's direct parent is a Form.
        /// </summary>
        private void OnWizardFinishClick(object sender, CancelEventArgs e) {
            var form = Parent as Form;

            if (form != null) {
                form.Close();
            }
        }


        private void OnWizardCancelClick(object sender, CancelEventArgs e) {}
        #endregion


        #region Event Handling (Window Specific)
        /// <summary>
        /// Resets the wizard to its first page and resets the global command manager state.
        /// </summary>
        private void OnVisibilityChanged(object sender, EventArgs e) {
            if (exportWizzardControl != null) {
                exportWizzardControl.SelectedPage = pageSelectExportType;
            }

            // Restore the state upon opening the module.
            Automaton.Command.CommandManager.Instance.Reset();
        }


        /// <summary>
        /// Reacts only to the ellipsis button; other buttons and null arguments are ignored.
        /// </summary>
        private void OnFolderSelectionButtonClick(object sender, ButtonPressedEventArgs e) {
            if (e == null) {
                return;
            }
            if (e.Button.Kind != DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis) {
                return;
            }

            const string filter = "Column Separated Values (*.xml)|*.xml";

            string outputFile = null;

            // Get the current directory of any.
            try {
                // The outer finally restores the cursor even if the save dialog throws.
                Cursor.Current = Cursors.WaitCursor;

                var directoryExists = false;

                // A failed folder check shows a warning and leaves directoryExists false, so the
                // dialog opens with an empty initial directory.
                try {
                    if (!string.IsNullOrEmpty(folderSelection.Text)) {
                        directoryExists = FileSystemHelper.DoesFolderExist(System.IO.Path.GetDirectoryName(folderSelection.Text));
                    }
                } catch {
                    _dialogService.ShowMessage(string.Format("Failure while checking folder name {0}", folderSelection.Text), "Export Folder", DialogButton.Ok, DialogImage.Warning);
                } finally {
                    Cursor.Current = Cursors.Default;
                }

                // Uses the directory part of the current text only when that folder exists.
                string directory = (directoryExists) ? System.IO.Path.GetDirectoryName(folderSelection.Text) : string.Empty;

                 // The dialog is pre-filled with the file-name part of the current text; a new
                 // path is applied only on Ok.
                 if (DialogResponse.Ok == _dialogService.ShowFileSaveDialog("Save File As", filter, System.IO.Path.GetFileName(folderSelection.Text), out outputFile, directory, _viewModel.DefaultExtension, true, false, true, true)) {
                    try {
                        // Suppresses the overwrite prompt for this assignment; the finally
                        // restores it even if setting Text throws.
                        _checkFileExistence = false;

                        folderSelection.Text =  outputFile;
                    } finally {
                        _checkFileExistence = true;
                    }
                }
            } finally {
                Cursor.Current = Cursors.Default;
            }
        }


        /// <summary>
        /// Next starts disabled on each edit and is enabled again only on the success paths below.
        /// </summary>
        private void OnFolderSelectionChanged(object sender, EventArgs e) {
            pageFolderSelection.AllowNext = false;

            // Any exception thrown during these checks is swallowed and leaves Next disabled.
            try {
                if (!string.IsNullOrEmpty(folderSelection.Text)) {
                    var directory = System.IO.Path.GetDirectoryName(folderSelection.Text);

                    var folderNameValidator = new FileSystem.FolderNameValidator();

                    // Next stays disabled when the directory part fails the name validator or does
                    // not exist.
                    if (!folderNameValidator.Validate(directory)) {
                        return;
                    }
                    if (!FileSystemHelper.DoesFolderExist(directory)) {
                        return;
                    }
                    var folderName = folderSelection.Text;

                    // A path ending in a separator, such as "C:\out\", has no file name, so Next
                    // stays disabled.
                    if (!string.IsNullOrEmpty(System.IO.Path.GetFileName(folderSelection.Text))) {
                        if (_checkFileExistence) {
                            // A path that names an existing folder is never accepted as the output
                            // file.
                            if (!FileSystemHelper.DoesFolderExist(folderName)) {
                                // The default extension is appended only for the existence check;
                                // folderSelection.Text itself is left unchanged.
                                if (string.IsNullOrEmpty(System.IO.Path.GetExtension(folderName))) {
                                    folderName += _viewModel.DefaultExtension;
                                }
                                if (FileSystemHelper.DoesFileExist(folderName)) {
                                    var text = string.Format("{0} already exists.{1}Do you want to replace it?", folderName, Environment.NewLine);

                                    // Answering No keeps Next disabled until the path is edited
                                    // again.
                                    if (_dialogService.ShowMessage(text, "Confirm Save As", DialogButton.YesNo, DialogImage.Question) == DialogResponse.Yes) {
                                        pageFolderSelection.AllowNext = true;
                                    }
                                } else {
                                    pageFolderSelection.AllowNext = true;
                                }
                            }
                        } else {
                            // For a path that came from the save dialog, only the directory checks
                            // above apply.
                            pageFolderSelection.AllowNext = true;
                        }
                    }
                }
            } catch (System.Exception) {}
        }
        #endregion


        #region Wizzard Control initialization
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // Disposes the designer container only on explicit disposal, then lets the base class
            // release its own resources.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NoahExportWizard));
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
            this.exportWizzardControl.Appearance.PageTitle.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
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
            this.exportWizzardControl.TitleImage = global::QuareVel.DataExchange.WindowsForms.Properties.Resources.Noah4icon;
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
            this.layoutFolderSelection.TextSize = new System.Drawing.Size(38, 13);
            // 
            // NoahExportWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.exportWizzardControl);
            this.Name = "NoahExportWizard";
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

        /// <summary>
        /// Hosts four pages in this order: select type, folder selection, exporting, completion.
        /// </summary>
        private DevExpress.XtraWizard.WizardControl exportWizzardControl;
        private DevExpress.XtraWizard.WelcomeWizardPage pageSelectExportType;
        private DevExpress.XtraWizard.WizardPage pageExporting;
        private DevExpress.XtraLayout.LayoutControl layoutSelectExportPage;
        /// <summary>
        /// Its items carry the source selector objects that the export reads back.
        /// </summary>
        private RadioGroup exportSelection;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutExportSelection;
        private DevExpress.XtraWizard.CompletionWizardPage pageExportCompletion;
        private DevExpress.XtraLayout.LayoutControl layoutControllerPageExportCompletion;
        private LabelControl completionDetailText;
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
        /// <summary>
        /// Holds the full output path, which is validated on each edit and passed on as FileName.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit folderSelection;
        private DevExpress.XtraLayout.LayoutControlItem layoutFolderSelection;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.ProgressBarControl exportProgressBar;
        private LabelControl progressInformation;
        private DevExpress.XtraLayout.LayoutControlGroup layoutPageProgress;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        /// <summary>
        /// Maps each log entry's Severity value to an icon in the summary grid.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
    }
}
