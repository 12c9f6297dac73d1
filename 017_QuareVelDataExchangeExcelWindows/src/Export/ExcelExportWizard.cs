/*
 * Presents a four-page DevExpress wizard for exporting data to a file: choose a data source,
 * choose a target file path, run the export, then show a completion summary. The constructor wires
 * the view model's selectors, default path and export command into the controls. Start must run
 * before the wizard is used, because it creates the progress helper and the local event log that
 * the export error path writes to. Page navigation drives the work: SelectedPageChanging prepares
 * each page, and entering the exporting page runs the command. A successful run returns through
 * the view model's ExportCompleted event, while an exception caught here routes to the same
 * completion page with the local log.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraWizard;
using QuareVel.Automaton.Command;
using QuareVel.DataExchange.Excel.WindowsForms.Properties;
using QuareVel.FileSystem;
using QuareVel.Properties;
using QuareVel.Tap;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.DevExpress;
using QuareVel.ViewModel;
using QuareVel.Events;
using Resources = QuareVel.DataExchange.Excel.WindowsForms.Properties.Resources;

namespace QuareVel.DataExchange.Excel.WindowsForms.Export
{
    [ToolboxItem(false)]
	public class ExcelExportWizard : UserInterfaceModule, IConsumeProgressInformation
	{
		/// <summary>
		/// Read once in the constructor from the view model; Start and OnWizardPageChanged treat
		/// null as no export being possible.
		/// </summary>
		private readonly System.Windows.Input.ICommand _exportDataCommand;
	    private readonly FileDataExchangeViewModel _communicationViewModel;
		private readonly IDialogService _dialogService;
		private bool _pageChangedHandled;
		private UserInterface.WindowsForms.UserInterfaceManagement.Presentation.DevExpress.DevExpressProgressHelper _progressHelper;
		private EventLog _eventLog;
		/// <summary>
		/// True by default; OnFolderSelectionButtonClick clears it only while it writes a path
		/// chosen in the save dialog, so OnFolderSelectionChanged skips its existence and overwrite
		/// checks for that path.
		/// </summary>
		private bool _checkFileExistence;
	    /// <summary>
	    /// Parameterless form used by the designer and by hosts that do not inject dependencies; it
	    /// uses an Excel view model and a default dialog service.
	    /// </summary>
	    public ExcelExportWizard()
	        : this(new ExcelDataExchangeViewModel(), new DialogService())
	    {
	        
	    }

		public ExcelExportWizard(FileDataExchangeViewModel communicationViewModel, IDialogService dialogService)
		{

            Contract.Requires<ArgumentNullException>(communicationViewModel != null, "communicationViewModel != null");
            Contract.Requires<ArgumentNullException>(dialogService != null, "dialogService != null");

		    _checkFileExistence = true;
		    _dialogService = dialogService;
			InitializeComponent();

			_communicationViewModel = communicationViewModel;
			_communicationViewModel.PropertyChanged += OnViewModelPropertyChanged;
			_communicationViewModel.ExportCompleted += OnExportCompleted;
			_exportDataCommand = _communicationViewModel.ExportDataCommand;

			// Both handlers are attached to SelectedPageChanging, so for a single page change
			// OnWizardPageChanging runs first and OnWizardPageChanged second, both seeing the
			// target page in e.Page.
			exportWizzardControl.SelectedPageChanging += OnWizardPageChanging;
			exportWizzardControl.SelectedPageChanging += OnWizardPageChanged;
			VisibleChanged += OnVisibilityChanged;
			// Cancel is hidden; leaving the wizard goes through Finish, which closes the parent
			// form.
			exportWizzardControl.UseCancelButton = false;

			exportWizzardControl.FinishClick += OnWizardFinishClick;
			exportWizzardControl.CancelClick += OnWizardCancelClick;

			DevExpressGridViewHelper.InitializeGridView(dataExchangeSummaryGridView);
			DevExpressGridViewHelper.SetReadOnly(dataExchangeSummaryGridView);
            dataExchangeSummaryGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;

            var imageList = new DevExpress.Utils.ImageCollection();
            imageList.AddImage(AppResources.Error_red_16x16_exp);
            imageList.AddImage(AppResources.Warning_yellow_7231_16x16_exp);
            imageList.AddImage(AppResources.Information_blue_6227_16x16_exp);

            // Built-in items are cleared so that only the three severities mapped below get icons
            // in the summary grid's Severity column.
            repositoryItemImageComboBox1.Items.Clear();
            // ImageIndex follows the AddImage order above: 0 is error, 1 is warning, and 2 (the
            // information icon) is for Information.
            repositoryItemImageComboBox1.Items.Add(new ImageComboBoxItem() { ImageIndex = 0, Value = EventSeverity.Error });
            repositoryItemImageComboBox1.Items.Add(new ImageComboBoxItem() { ImageIndex = 1, Value = EventSeverity.Warning });
            repositoryItemImageComboBox1.Items.Add(new ImageComboBoxItem() { ImageIndex = 2, Value = EventSeverity.Information });
            repositoryItemImageComboBox1.SmallImages = imageList;
            repositoryItemImageComboBox1.LargeImages = imageList;

		    // Each radio item carries the selector object as its Value; OnWizardPageChanged reads
		    // it back through SelectedIndex to build the command parameter.
		    exportSelection.Properties.Items.Clear();
            foreach (var communicationSource in _communicationViewModel.DataExchangeSourceSelectors)
            {
                exportSelection.Properties.Items.Add(new RadioGroupItem(communicationSource, communicationSource.Name));
            }

            // With at least one source, the last one is preselected; with none, nothing is
            // selected.
            if (exportSelection.Properties.Items.Count > 0)
            {
                exportSelection.SelectedIndex = exportSelection.Properties.Items.Count - 1;
            }

            // Seeds the path box with DefaultPath joined to DefaultFilename; the change handler is
            // attached after this assignment, so this first value is not validated here.
            folderSelection.Text = Path.Combine(_communicationViewModel.DefaultPath, _communicationViewModel.DefaultFilename);
            folderSelection.EditValueChanged += OnFolderSelectionChanged;
            folderSelection.ButtonClick += OnFolderSelectionButtonClick;
		}

		/// <summary>
		/// Keeps any CommandParameterSet passed in, so its entries are copied into the export
		/// parameter later; any other argument type leaves it null. Returns false only when no
		/// export command is available.
		/// </summary>
		public override bool Start(object obj = null)
		{
		    _startModuleParameters = obj as CommandParameterSet;

			if ((_communicationViewModel != null) && (_exportDataCommand != null))
			{
				SubscribeProgressInformation(_communicationViewModel);
				return true;
			}

			return false;
		}

	    private CommandParameterSet _startModuleParameters;

	    /// <summary>
	    /// Passes the view model's event log into the local log through EventLogHelper.Add before
	    /// progress listening stops.
	    /// </summary>
	    public override bool Suspend(bool force = false)
		{
            if (_communicationViewModel.EventLog != null)
                EventLogHelper.Add(_eventLog, _communicationViewModel.EventLog);

			UnsubscribeProgressInformation(_communicationViewModel);
			return base.Suspend(force);
		}

		/// <summary>
		/// Creates a new progress helper bound to the progress bar and label, and a fresh local
		/// event log, on every subscription.
		/// </summary>
		public void SubscribeProgressInformation(IProvideProgressInformation provider)
		{
			if (provider == null)
				return;

			_progressHelper = new QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.DevExpress.DevExpressProgressHelper(provider, this, exportProgressBar, null, progressInformation);
			_progressHelper.Listen();

			_eventLog = EventLogHelper.Create();
		}

		/// <summary>
		/// Stops the helper without discarding it or the local event log.
		/// </summary>
		public void UnsubscribeProgressInformation(IProvideProgressInformation provider)
		{
			if (provider == null)
				return;

			if (_progressHelper != null)
				_progressHelper.StopListen();
		}

		private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Success path of the export: the view model's own event log decides the completion text
		/// and fills the summary grid.
		/// </summary>
		private void OnExportCompleted(object sender, EventArgs e)
		{
            RouteToCompletionPage(_communicationViewModel.EventLog);
		}

        private delegate void VoidDelegate();

        /// <summary>
        /// Picks texts by counts: any error gives the failed title with the error count, whatever
        /// the warnings. With 0 errors and 3 warnings the completed title is shown with the
        /// warnings text formatted with 3; with 0 of both the plain success text is used. The grid
        /// is shown only when the log has any entry.
        /// </summary>
        private void RouteToCompletionPage(EventLog eventLog)
        {
            string title;
            string detail;

            // Initialize layouts
            LayoutVisibility completionDataExchangeInformationsVisibility =
                EventLogHelper.Any(eventLog) ? LayoutVisibility.Always : LayoutVisibility.Never;
            
            var errors = EventLogHelper.NumberOf(eventLog, EventSeverity.Error);
            if (errors == 0)
            {
                title = Resources.ExcelExportAssistant_ExportCompletedText;

                var warnings = EventLogHelper.NumberOf(eventLog, EventSeverity.Warning);
                if (warnings == 0)
                {
                    detail = Resources.ExcelExportAssistant_ExportSuccessfulDetailText;
                }
                else
                {
                    detail = string.Format(Resources.ExcelExportAssistant_ExportCompleteWithWarningsDetailText, warnings);
                }
            }
            else
            {
                title = Resources.ExcelExportAssistant_ExportFailedText;
                detail = string.Format(Resources.ExcelExportAssistant_ExportFailedDetailText, errors);
            }

            // The closure captures the values computed above, so only control updates happen on
            // the UI thread.
            VoidDelegate voidDelegate = (() =>
            {
                pageExportCompletion.Text = title;
                completionDetailText.Text = detail;
                layoutDataExchangeSummaryGrid.Visibility = completionDataExchangeInformationsVisibility;
                dataExchangeSummaryGrid.DataSource = eventLog.EventInformations;
                exportWizzardControl.SelectedPage = pageExportCompletion;
            });

            // Once a window handle exists the update is posted to the UI thread, which also covers
            // calls from other threads; without a handle it runs directly on the calling thread.
            if (InvokeRequired || IsHandleCreated) BeginInvoke(voidDelegate);
            else voidDelegate();
        }

   
		/// <summary>
		/// Forward moves prepare the target page; every backward move is cancelled, so the user can
		/// only go forward.
		/// </summary>
		private void OnWizardPageChanging(object sender, WizardPageChangingEventArgs e)
		{
            if (_pageChangedHandled)
                return;

			if (e.Direction == Direction.Backward)
			{
				e.Cancel = true;
			}
			else
			{
                // On entering the file page, the typed text is replaced by its directory plus
                // DefaultFilename; the directory falls back to DefaultPath when it does not exist
                // or the text cannot be parsed as a path.
                if (e.Page == pageFolderSelection)
				{
                    if (!string.IsNullOrEmpty(folderSelection.Text))
					{
					    string path;

						try
						{
                            path = System.IO.Path.GetDirectoryName(folderSelection.Text);

                            if (!FileSystem.FileSystemHelper.DoesFolderExist(path))
						        path = _communicationViewModel.DefaultPath;
						}
						catch (System.Exception)
						{
						    path = _communicationViewModel.DefaultPath;
						}

					    // Any file name the user typed earlier is dropped here in favour of the
					    // default name.
					    var filename = _communicationViewModel.DefaultFilename;

                        if (!string.IsNullOrEmpty(path))
							folderSelection.Text = System.IO.Path.Combine(path, filename);
					}
				}

                else if (e.Page == pageExporting)
				{
                    // Resets the progress display and locks Back and Next so the export page can
                    // only be left by the completion routing.
                    progressInformation.Text = Resources.ExcelExportAssistant_CollectingDataProgressText;
					exportProgressBar.EditValue = 0;
					pageExporting.AllowBack = false;
					pageExporting.AllowNext = false;
				}

                else if (e.Page == pageExportCompletion)
				{
					pageExportCompletion.AllowBack = false;
				}
			}
		}

		/// <summary>
		/// On forward entry to the exporting page the export runs synchronously inside the
		/// page-change event, with a wait cursor shown for its duration.
		/// </summary>
		private void OnWizardPageChanged(object sender, WizardPageChangingEventArgs e)
		{
			if (e.Page == pageExporting)
			{
				if (e.Direction == Direction.Forward)
				{
					if (_exportDataCommand == null)
						return;

					pageExporting.AllowCancel = false;

				    // Copies the Start parameters and adds the chosen path under "FileName" and
				    // the selected source under "SourceSelector".
				    var parameter = new CommandParameterSet(_startModuleParameters);
                    parameter.Add("FileName", folderSelection.Text);
                    parameter.Add("SourceSelector", exportSelection.Properties.Items[exportSelection.SelectedIndex].Value as DataExchangeSourceSelector);
				    
                    // When CanExecute refuses, nothing runs and the page stays locked with Back
                    // and Next disabled.
                    if (_exportDataCommand.CanExecute(parameter))
				    {
				        try
				        {
				            Cursor.Current = Cursors.WaitCursor;
				            _exportDataCommand.Execute(parameter);
				        }
				        catch (System.Exception ex)
				        {
				            // A thrown exception is recorded in the local log created by
				            // SubscribeProgressInformation and sent to the completion page with
				            // that log, not the view model's.
				            EventLogHelper.Add(_eventLog, EventSeverity.Error, string.Format(AppResources.Export_FailureWhileExportingData, ex.Message), ex);
                            RouteToCompletionPage(_eventLog);
                        }
				        finally
				        {
				            Cursor.Current = Cursors.Default;
				        }
				    }
				}
			}

		    if (e.Page == pageFolderSelection)
		    {
                // This runs after the text reset in OnWizardPageChanging. It keeps the AllowNext
                // value that OnFolderSelectionChanged computed for that text, and disables Next
                // for empty text.
                pageFolderSelection.AllowNext = pageFolderSelection.AllowNext && !string.IsNullOrEmpty(folderSelection.Text);
		    }
		}

		/// <summary>
		/// Closes the hosting form only when the wizard's direct parent is a Form.
		/// </summary>
		private void OnWizardFinishClick(object sender, CancelEventArgs e)
		{
			var form = Parent as Form;
			if (form != null)
				form.Close();
		}

		private void OnWizardCancelClick(object sender, CancelEventArgs e)
		{
		}

		/// <summary>
		/// Runs on both show and hide, so each showing starts again on the source page and the
		/// shared command manager is reset.
		/// </summary>
		private void OnVisibilityChanged(object sender, EventArgs e)
		{
			if (exportWizzardControl != null)
				exportWizzardControl.SelectedPage = pageSelectExportType;

			CommandManager.Instance.Reset();
		}

	    /// <summary>
	    /// Only the ellipsis button opens the save dialog; other button kinds are ignored.
	    /// </summary>
	    private void OnFolderSelectionButtonClick(object sender, ButtonPressedEventArgs e)
	    {
	        if (e == null)
	            return;

	        if (e.Button.Kind != ButtonPredefines.Ellipsis)
	            return;

	        string outFolderName;

	        try
	        {
	            bool folderExists = false;

	            try
	            {
	                Cursor.Current = Cursors.WaitCursor;

	                // The current text's directory is checked so the dialog can open there; an
	                // empty text or a missing folder gives an empty initial directory, and a
	                // failed check shows an error message first.
	                if (!string.IsNullOrEmpty(folderSelection.Text))
	                {
	                    folderExists = QuareVel.FileSystem.FileSystemHelper.DoesFolderExist(System.IO.Path.GetDirectoryName(folderSelection.Text));
	                }
	            }
	            catch
	            {
	                _dialogService.ShowMessage(string.Format(Resources.ExcelExportAssistant_FolderCheckFailureMessage,  folderSelection.Text),
	                                           Resources.ExcelExportAssistant_FolderCheckFailureTitle, DialogButton.Ok, DialogImage.Error);
	            }
	            finally
	            {
	                Cursor.Current = Cursors.Default;
	            }

	            var initialDirectory = folderExists ? System.IO.Path.GetDirectoryName(folderSelection.Text) : string.Empty;

	            if (_dialogService.ShowFileSaveDialog(
	                Resources.ExcelExportAssistant_SaveExcelFileDialogTitle, Resources.ExcelExportAssistant_SaveExcelFileDialogFilter,
	                System.IO.Path.GetFileName(folderSelection.Text),
	                out outFolderName, initialDirectory, _communicationViewModel.DefaultExtension, true) == DialogResponse.Ok)
	            {
	                try
	                {
	                    // The flag is restored in finally, so an exception from the assignment
	                    // cannot leave the existence checks disabled.
	                    _checkFileExistence = false;
	                    folderSelection.Text = outFolderName;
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
	    /// Recomputes whether Next is allowed for the file page; every path that does not reach an
	    /// explicit true, including any exception, leaves Next disabled.
	    /// </summary>
	    private void OnFolderSelectionChanged(object sender, EventArgs e)
		{
			pageFolderSelection.AllowNext = false;

			try
			{
				if (!string.IsNullOrEmpty(folderSelection.Text))
				{
					string outFolderName = System.IO.Path.GetDirectoryName(folderSelection.Text);
					var validator = new FolderNameValidator();

					// Requires the directory part to pass FolderNameValidator and exist, and the
					// text to have a non-empty file name part.
					if (validator.Validate(outFolderName))
				        if (outFolderName != null && FileSystemHelper.DoesFolderExist(outFolderName))
						{
							string outFileName = folderSelection.Text;

							if (!string.IsNullOrEmpty(System.IO.Path.GetFileName(folderSelection.Text)))
							{
								// Dont need to do it, if we are called from the file selection dialog
								if (_checkFileExistence)
								{
									// A path that is itself an existing folder is not accepted as
									// a target file.
									if (!FileSystemHelper.DoesFolderExist(outFileName))
									{
										// Only the name being checked gets the extension; with
										// DefaultExtension ".xlsx", the text C:\out\report is
										// checked as C:\out\report.xlsx while the editor keeps
										// C:\out\report.
										if (string.IsNullOrEmpty(System.IO.Path.GetExtension(outFileName)))
											outFileName += _communicationViewModel.DefaultExtension;

										// An existing file enables Next only if the user confirms
										// overwrite with OK; cancelling leaves Next disabled.
										if (FileSystemHelper.DoesFileExist(outFileName))
										{
											var fileExistMessage = string.Format(Resources.ExcelExportAssistant_FileOverwriteQuestion, outFileName, Environment.NewLine);
											if (_dialogService.ShowMessage(fileExistMessage, Resources.ExcelExportAssistant_FileOverwriteQuestionTitle,
												DialogButton.OkCancel, DialogImage.Warning) == DialogResponse.Ok)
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

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Pages are added to the wizard in navigation order source, file, exporting, completion,
		/// which differs from the order in which they are added as child controls.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExcelExportWizard));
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
			this.columnMessage = new DevExpress.XtraGrid.Columns.GridColumn();
			this.completionDetailText = new DevExpress.XtraEditors.LabelControl();
			this.layoutPageExportCompletion = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutDataExchangeSummaryGrid = new DevExpress.XtraLayout.LayoutControlItem();
			this.pageFolderSelection = new DevExpress.XtraWizard.WizardPage();
			this.layoutFolderSelectionPageControl = new DevExpress.XtraLayout.LayoutControl();
			this.folderSelection = new DevExpress.XtraEditors.ButtonEdit();
			this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutFolderSelection = new DevExpress.XtraLayout.LayoutControlItem();
			this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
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
			((System.ComponentModel.ISupportInitialize)(this.layoutPageExportCompletion)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutDataExchangeSummaryGrid)).BeginInit();
			this.pageFolderSelection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutFolderSelectionPageControl)).BeginInit();
			this.layoutFolderSelectionPageControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.folderSelection.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutFolderSelection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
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
			// columnMessage
			// 
			resources.ApplyResources(this.columnMessage, "columnMessage");
			this.columnMessage.FieldName = "Text";
			this.columnMessage.Name = "columnMessage";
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
			this.layoutFolderSelection.TextSize = new System.Drawing.Size(61, 13);
			// 
			// repositoryItemComboBox1
			// 
			resources.ApplyResources(this.repositoryItemComboBox1, "repositoryItemComboBox1");
			this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox1.Buttons"))))});
			this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
			// 
			// repositoryItemImageComboBox1
			// 
			resources.ApplyResources(this.repositoryItemImageComboBox1, "repositoryItemImageComboBox1");
			this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox1.Buttons"))))});
			this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
			// 
			// ExcelExportWizard
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.exportWizzardControl);
			this.Name = "ExcelExportWizard";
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
			((System.ComponentModel.ISupportInitialize)(this.layoutPageExportCompletion)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutDataExchangeSummaryGrid)).EndInit();
			this.pageFolderSelection.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutFolderSelectionPageControl)).EndInit();
			this.layoutFolderSelectionPageControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.folderSelection.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutFolderSelection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
			this.ResumeLayout(false);
		}

		private DevExpress.XtraWizard.WizardControl exportWizzardControl;
		private DevExpress.XtraWizard.WelcomeWizardPage pageSelectExportType;
		private DevExpress.XtraWizard.WizardPage pageExporting;
		private DevExpress.XtraWizard.CompletionWizardPage pageExportCompletion;
		private DevExpress.XtraLayout.LayoutControl layoutSelectExportPage;
        /// <summary>
        /// Items are filled in the constructor from the view model's source selectors, each with
        /// the selector as its value.
        /// </summary>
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
		/// <summary>
		/// Holds a full file path, directory and file name, not only a folder.
		/// </summary>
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
	}
}
