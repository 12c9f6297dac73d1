/*
 * Runs a four-page export wizard (choose a data source, choose a target file, export, show the
 * result) on top of a file data-exchange view model. The constructor wires the view model's export
 * command, its completion event and the wizard's page events. Start and Suspend attach and detach
 * progress reporting. Moving forward onto the exporting page builds a parameter set and executes
 * the command. The result reaches the completion page through RouteToCompletionPage, either from
 * the view model's ExportCompleted event or from a caught exception. The folder page's Next button
 * is enabled only after OnFolderSelectionChanged has validated the path.
 */
using System;
using System.Diagnostics.Contracts;
using System.IO;
using DevExpress.XtraEditors.Controls;
using QuareVel.Automaton.Command;
using QuareVel.DataExchange.HearingCoach;
using QuareVel.Events;
using QuareVel.FileSystem;
using QuareVel.PatientManagement;
using QuareVel.Tap;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.DevExpress;
using QuareVel.ViewModel;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using GridView = DevExpress.XtraGrid.Views.Grid.GridView;

namespace QuareVel.DataExchange.WindowsForms.HearingCoach
{
	/// <summary>
	/// Keeps the control out of the designer toolbox.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	public class HearingCoachExportWizard : QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.UserInterfaceModule, IConsumeProgressInformation
	{
		private readonly FileDataExchangeViewModel _viewModel;
		private readonly System.Windows.Input.ICommand _exportDataCommand;
		private readonly IDialogService _dialogService;

		/// <summary>
		/// When true, OnWizardPageChanging returns at once and applies none of its navigation
		/// rules.
		/// </summary>
		private bool _pageChangedHandled;
		/// <summary>
		/// Created again on each SubscribeProgressInformation, and stopped in
		/// UnsubscribeProgressInformation.
		/// </summary>
		private DevExpressProgressHelper _progressHelper;

		/// <summary>
		/// Replaced with a new log on each subscription. It collects exceptions from executing the
		/// command, and Suspend merges the view model's log into it.
		/// </summary>
		private EventLog _eventLog;
		/// <summary>
		/// Cleared only while the save dialog writes its chosen path, so that
		/// OnFolderSelectionChanged skips the existence and overwrite checks for that write.
		/// </summary>
		private bool _checkFileExistence;
		/// <summary>
		/// Set by Start. Copied into every export's parameter set, with FileName and SourceSelector
		/// added on top.
		/// </summary>
		private CommandParameterSet _startModuleParameters;

		private System.ComponentModel.IContainer components;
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

		public HearingCoachExportWizard() : this(new HearingCoachDataExchangeViewModel(), new DialogService()) 
		{
		}

		public HearingCoachExportWizard(FileDataExchangeViewModel viewModel, IDialogService dialogService)
		{
			Contract.Requires<ArgumentNullException>(viewModel != null);
			Contract.Requires<ArgumentNullException>(dialogService != null);

			_checkFileExistence = true;
			_dialogService = dialogService;
			// Must run before any control is touched below, because the designer code creates all
			// the controls.
			InitializeComponent();
			_viewModel = viewModel;

			_viewModel.PropertyChanged += OnViewModelPropertyChanged;
			_viewModel.ExportCompleted += OnExportCompleted;
			_exportDataCommand = _viewModel.ExportDataCommand;

			exportWizzardControl.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(OnWizardPageChanging);
			// Both handlers are attached to SelectedPageChanging. Because of the order of
			// subscription, OnWizardPageChanging runs first, and the export starts before the
			// wizard actually shows the exporting page.
			exportWizzardControl.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(OnWizardPageChanged);
			VisibleChanged += OnVisibilityChanged;
			exportWizzardControl.UseCancelButton = false;
			exportWizzardControl.FinishClick += OnWizardFinishClick;
			exportWizzardControl.CancelClick += OnWizardCancelClick;

            DevExpressGridViewHelper.InitializeGridView(dataExchangeSummaryGridView);
            DevExpressGridViewHelper.SetReadOnly(dataExchangeSummaryGridView);
            this.dataExchangeSummaryGridView.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;

            DevExpress.Utils.ImageCollection imageList = new DevExpress.Utils.ImageCollection();
            imageList.AddImage(QuareVel.Properties.AppResources.Error_red_16x16_exp);
            imageList.AddImage(QuareVel.Properties.AppResources.Warning_yellow_7231_16x16_exp);
            imageList.AddImage(QuareVel.Properties.AppResources.Information_blue_6227_16x16_exp);

            this.repositoryItemImageComboBox1.Items.Clear();
            // Maps Severity cell values to images: value 2 shows the first image, 1 the second and
            // 0 the third.
            this.repositoryItemImageComboBox1.Items.Add(new ImageComboBoxItem() { ImageIndex = 0, Value = 2 });
            this.repositoryItemImageComboBox1.Items.Add(new ImageComboBoxItem() { ImageIndex = 1, Value = 1 });
            this.repositoryItemImageComboBox1.Items.Add(new ImageComboBoxItem() { ImageIndex = 2, Value = 0 });
            this.repositoryItemImageComboBox1.SmallImages = imageList;
            this.repositoryItemImageComboBox1.LargeImages = imageList;

            this.exportSelection.Properties.Items.Clear();
			foreach (DataExchangeSourceSelector sourceSelector in _viewModel.DataExchangeSourceSelectors)
			{
                // The AllTestDetails selector is left out of the radio group. The last remaining
                // selector is preselected.
                if (sourceSelector.Id != PatientDataExchangeSourceSelectors.AllTestDetails.Id)
				{
                    this.exportSelection.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(sourceSelector, sourceSelector.Name));
				}
			}
            if (this.exportSelection.Properties.Items.Count > 0)
            {
                this.exportSelection.SelectedIndex = this.exportSelection.Properties.Items.Count - 1;
            }

		    // The handler is attached only after this default text is set, so the default path is
		    // never validated and Next keeps its designer default until the user edits the path.
		    folderSelection.Text = Path.Combine(_viewModel.DefaultPath, _viewModel.DefaultFilename);
			folderSelection.EditValueChanged += OnFolderSelectionChanged;
            folderSelection.ButtonClick += OnFolderSelectionButtonClick;
		}

		/// <summary>
		/// Returns false and subscribes nothing when the view model exposes no export command.
		/// </summary>
		public override bool Start(object obj = null)
		{
		    _startModuleParameters = obj as CommandParameterSet;

			if ((_viewModel != null) && (_exportDataCommand != null))
			{
				SubscribeProgressInformation(_viewModel);
				return true;
			}

			return false;
		}

		public override bool Suspend(bool force = false)
		{
			// Copies the view model's events into the local log before progress reporting is
			// stopped.
			if (_viewModel.EventLog != null)
			{
				EventLogHelper.Add(_eventLog, _viewModel.EventLog);
			}

			UnsubscribeProgressInformation(_viewModel);
			return base.Suspend(force);
		}

		/// <summary>
		/// A null provider is ignored. Otherwise the progress bar and label are bound to the
		/// provider, and a fresh event log is started.
		/// </summary>
		public void SubscribeProgressInformation(IProvideProgressInformation provider)
		{
			if (provider == null)
			{
				return;
			}

			_progressHelper = new DevExpressProgressHelper(provider, this, exportProgressBar, null, progressInformation);
			_progressHelper.Listen();
			_eventLog = EventLogHelper.Create();
		}

		public void UnsubscribeProgressInformation(IProvideProgressInformation provider)
		{
			if (provider == null)
			{
				return;
			}

			if (_progressHelper != null)
				_progressHelper.StopListen();
		}

		private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
		}

		private void OnExportCompleted(object sender, EventArgs e)
		{
			RouteToCompletionPage(_viewModel.EventLog);
		}

		private delegate void VoidDelegate();

		/// <summary>
		/// Builds the completion texts from the error and warning counts. With 0 errors and 3
		/// warnings the detail reads "Your export completed successfully but has 3 warning(s)."
		/// With 2 errors the title is "Export failed" whatever the warnings. The grid is shown only
		/// if the log has any entry.
		/// </summary>
		private void RouteToCompletionPage(EventLog eventLog)
		{
			string title;
			string detail;
		    DevExpress.XtraLayout.Utils.LayoutVisibility grdVisibility = EventLogHelper.Any(eventLog) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            int errors = EventLogHelper.NumberOf(eventLog, EventSeverity.Error);
            if (errors == 0)
            {
                title = "Export completed";
                int warnings = EventLogHelper.NumberOf(eventLog, EventSeverity.Warning);
                detail = warnings == 0 ? "Your export completed successfully." : string.Format("Your export completed successfully but has {0} warning(s).", warnings);
            }
            else
            {
                title = "Export failed";
                detail = string.Format("Your export failed with {0} error(s).", errors);
            }

            VoidDelegate del = delegate()
                {
                    this.pageExportCompletion.Text = title;
                    completionDetailText.Text = detail;
                    this.layoutDataExchangeSummaryGrid.Visibility = grdVisibility;
                    this.dataExchangeSummaryGrid.DataSource = eventLog.EventInformations;
                    exportWizzardControl.SelectedPage = pageExportCompletion;
                };

            // Export completion may be raised off the UI thread or during a page change. The texts
            // are computed on the caller's thread, and the control updates are queued through
            // BeginInvoke so they run after any pending page change.
            if (InvokeRequired || IsHandleCreated)
            {
                BeginInvoke(del);
            }
            else
            {
                del();
            }
		}

		/// <summary>
		/// Backward moves are always cancelled. Entering the folder page rebuilds the path,
		/// entering the exporting page resets progress and locks navigation, and entering the
		/// completion page disables Back.
		/// </summary>
		private void OnWizardPageChanging(object sender, DevExpress.XtraWizard.WizardPageChangingEventArgs e)
		{
			if (_pageChangedHandled)
				return;

			if (e.Direction == DevExpress.XtraWizard.Direction.Backward)
			{
				e.Cancel = true;
				return;
			}

			if (e.Page == pageFolderSelection)
			{
				if (!string.IsNullOrEmpty(folderSelection.Text))
				{
					string folderName;

					try
					{
						// The file name part is always replaced by DefaultFilename. The directory
						// is kept only if it exists; otherwise it falls back to DefaultPath, which
						// is also used if parsing throws. If the resulting folder name is empty,
						// the text is left unchanged.
						folderName = Path.GetDirectoryName(folderSelection.Text);

						if (!FileSystemHelper.DoesFolderExist(folderName))
							folderName = _viewModel.DefaultPath;
					}
					catch (System.Exception)
					{
						folderName = _viewModel.DefaultPath;
					}

					string fileName = _viewModel.DefaultFilename;
					if (!string.IsNullOrEmpty(folderName))
					{
						folderSelection.Text = Path.Combine(folderName, fileName);
					}
				}
			}
			else if (e.Page == pageExporting)
			{
				progressInformation.Text = "Collecting data...";
				exportProgressBar.EditValue = 0;
				pageExporting.AllowBack = false;
				pageExporting.AllowNext = false;
			}
			else if (e.Page == pageExportCompletion)
			{
				pageExportCompletion.AllowBack = false;
			}
		}

		/// <summary>
		/// Only a forward move onto the exporting page starts the export. Cancel is disabled first
		/// so it cannot be pressed while the command runs.
		/// </summary>
		private void OnWizardPageChanged(object sender, DevExpress.XtraWizard.WizardPageChangingEventArgs e)
		{
			if ((e.Page == pageExporting) && (e.Direction == DevExpress.XtraWizard.Direction.Forward))
			{
                if (_exportDataCommand == null) return;

                pageExporting.AllowCancel = false;
                var commandParameters = new CommandParameterSet(_startModuleParameters); 
                commandParameters.Add("FileName", folderSelection.Text); 
                // SourceSelector is the selector object stored as the value of the checked radio
                // item, not its displayed name.
                commandParameters.Add("SourceSelector", exportSelection.Properties.Items[exportSelection.SelectedIndex].Value as DataExchangeSourceSelector);
                
                
                if (_exportDataCommand.CanExecute(commandParameters))
				{
					try
					{
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
					    _exportDataCommand.Execute(commandParameters);
					}
					catch (System.Exception exp)
					{
						// A thrown exception becomes an error entry in the local log, so the
						// completion page reports "Export failed with 1 error(s)". A normal finish
						// arrives instead through the view model's ExportCompleted event.
						EventLogHelper.Add(_eventLog, EventSeverity.Error, string.Format(QuareVel.Properties.AppResources.Export_FailureWhileExportingData, exp.Message), exp);
						RouteToCompletionPage(_eventLog);
					}
					finally
					{
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
					}
				}
			}

			if (e.Page == pageFolderSelection)
			{
				// This runs after OnWizardPageChanging may have rewritten the text, so it sees the
				// final path. It keeps the AllowNext value that OnFolderSelectionChanged computed
				// for that path, and disables Next for an empty one.
				pageFolderSelection.AllowNext = pageFolderSelection.AllowNext && !string.IsNullOrEmpty(folderSelection.Text);
			}
		}

		/// <summary>
		/// Closes the host form only when this control's direct parent is a Form. Otherwise Finish
		/// has no effect here.
		/// </summary>
		private void OnWizardFinishClick(object sender, System.ComponentModel.CancelEventArgs e)
		{
			System.Windows.Forms.Form parentForm = Parent as System.Windows.Forms.Form;
			if (parentForm != null)
			{
				parentForm.Close();
			}
		}

		private void OnWizardCancelClick(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		/// <summary>
		/// Runs on every show and every hide. It returns the wizard to the first page and resets
		/// the shared CommandManager.
		/// </summary>
		private void OnVisibilityChanged(object sender, EventArgs e)
		{
			if (exportWizzardControl != null)
			{
				exportWizzardControl.SelectedPage = pageSelectExportType;
			}
            CommandManager.Instance.Reset();
		}

        private void OnFolderSelectionButtonClick(object sender, ButtonPressedEventArgs e)
		{
			if (e == null)
			{
				return;
			}

			// Only the ellipsis button opens the save dialog.
			if (e.Button.Kind != ButtonPredefines.Ellipsis)
			{
				return;
			}

			try
			{
				bool pathExists = false;
				try
				{
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

					if (!string.IsNullOrEmpty(folderSelection.Text))
					{
						// Checks whether the current directory exists, only to seed the dialog's
						// initial folder. On failure a message is shown and the dialog opens with
						// an empty initial directory.
						pathExists = FileSystemHelper.DoesFolderExist(Path.GetDirectoryName(folderSelection.Text));
					}
				}
				catch
				{
					_dialogService.ShowMessage(string.Format("Failure while checking folder name {0}", folderSelection.Text), "Export Folder");
				}
				finally
				{
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				}

				string initialDirectoryName = pathExists ? Path.GetDirectoryName(folderSelection.Text) : string.Empty;

				string filename;

				// The dialog proposes the current file name. Writing the chosen path raises
				// EditValueChanged, which runs OnFolderSelectionChanged with checks off and
				// enables Next for any valid existing folder.
				if (_dialogService.ShowFileSaveDialog("Save File As", "Column Separated Values (*.csv)|*.csv", Path.GetFileName(folderSelection.Text), out filename, initialDirectoryName, _viewModel.DefaultExtension) == DialogResponse.Ok)
				{
					try
					{
						_checkFileExistence = false;
						folderSelection.Text = filename;
					}
					finally
					{
						_checkFileExistence = true;
					}
				}
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// Next starts disabled and is enabled only when all of these hold: the text is non-empty,
		/// its directory passes FolderNameValidator and exists, and it has a file name part. With
		/// checks on, the full path must also not be an existing folder, and the target must be
		/// missing or the user must agree to replace it. Any exception leaves Next disabled.
		/// </summary>
		private void OnFolderSelectionChanged(object sender, EventArgs e)
		{
			pageFolderSelection.AllowNext = false;

            try
            {
                if (!string.IsNullOrEmpty(folderSelection.Text))
                {
                    string folderName = Path.GetDirectoryName(folderSelection.Text);

                    FolderNameValidator validator = new FolderNameValidator();
                    if (validator.Validate(folderName) && FileSystemHelper.DoesFolderExist(folderName))
                    {
                        string filename = folderSelection.Text;
                        if (!string.IsNullOrEmpty(Path.GetFileName(folderSelection.Text)))
                        {
                            if (_checkFileExistence)
                            {
                                if (!FileSystemHelper.DoesFolderExist(filename))
                                {
                                    // The default extension is appended only for the existence
                                    // check; the text itself keeps no extension. For example,
                                    // "D:\out\report" is checked as "D:\out\report" plus
                                    // DefaultExtension.
                                    if (string.IsNullOrEmpty(Path.GetExtension(filename)))
                                        filename += _viewModel.DefaultExtension;

                                    if (FileSystemHelper.DoesFileExist(filename))
                                    {
                                        string message = string.Format("{0} already exists.{1}Do you want to replace it?", filename, Environment.NewLine);
                                        if (_dialogService.ShowMessage(message, "Confirm Save As", DialogButton.YesNo, DialogImage.Question) == DialogResponse.Yes)
                                            pageFolderSelection.AllowNext = true;
                                    }
                                    else
                                        pageFolderSelection.AllowNext = true;
                                }
                            }
                            else
                            {
                                pageFolderSelection.AllowNext = true;
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
		}

		/// <summary>
		/// Disposes the designer container before the base class releases its own resources.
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
		/// Designer-built layout. Pages.AddRange sets the page order (source selection, folder,
		/// exporting, completion), not the order of Controls.Add. The summary grid binds the
		/// "Severity" column to the image combo and the "Text" column to the message.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HearingCoachExportWizard));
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
			this.exportWizzardControl.TitleImage = global::QuareVel.DataExchange.WindowsForms.Properties.Resources.CsvIcon;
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
			// HearingCoachExportWizard
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.exportWizzardControl);
			this.Name = "HearingCoachExportWizard";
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
	}
}
