/*
 * Runs a three-page wizard (welcome, import, completion) that imports a set of service files
 * through a view model and then shows the resulting event log. The view-model constructor builds
 * the welcome text from the file lists. It also subscribes to the view model's progress and
 * command-completion events. Moving forward from the welcome page starts the asynchronous import
 * command. Progress events update the import page, and completion of that command switches the
 * wizard to the completion page, where the event log is bound to a filterable grid that can be
 * exported to an XLS file. Events raised off the UI thread are marshalled back with BeginInvoke.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraWizard;
using QuareVel.Events;
using QuareVel.Contracts.Command;
using QuareVel.Culture;
using QuareVel.DataExchange;
using QuareVel.Properties;
using QuareVel.SystemConfiguration;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.DevExpress;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;

namespace QuareVel.ServiceFileIntegrator
{
    /// <summary>
    /// The view of the application to integrate MCE service into out patient database.
    /// </summary>
    public class ServiceFileIntegrationView : Form
    {
        #region Fields

        /// <summary>
        /// Assigned only by the view-model constructor, so it stays null when the form is built
        /// with the parameterless constructor alone.
        /// </summary>
        private readonly ServiceFileIntegrationViewModel _serviceFileIntegrationViewModel;
        /// <summary>
        /// The info button, save-log button and details check box are created in code rather than
        /// in InitializeComponent. They are positioned by OnCustomizeWizardButtons.
        /// </summary>
        private readonly WizardButton _saveLogButton;
        private readonly WizardButton _infoButton;
        private readonly CheckEdit _checkEditShowSummaryDetails;
        /// <summary>
        /// Grid filter applied while the details check box is unchecked: it hides every event-log
        /// row whose Severity value is 3 or more.
        /// </summary>
        private const string HideSummaryDetailsFilter = "[Severity] < 3";
        private readonly IDialogService _dialogService;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraWizard.WizardControl wizardControl;
        private DevExpress.XtraWizard.WelcomeWizardPage pageWelcome;
        private DevExpress.XtraWizard.WizardPage pageImport;
        private DevExpress.XtraWizard.CompletionWizardPage pageCompletion;
        private DevExpress.XtraLayout.LayoutControl layoutControlImportPage;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private System.Windows.Forms.Label labelProgressDetails;
        private DevExpress.XtraEditors.ProgressBarControl progressBar;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlProgressPanel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControl layoutControlPageWelcome;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupPageWelcome;
        private DevExpress.XtraEditors.LabelControl labelControlWelcomeText;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControl layoutControlPageCompletion;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupPageCompletion;
        private DevExpress.XtraGrid.GridControl gridControlSummary;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewSummary;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSeverity;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnText;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemSeverity;

        #endregion
        #region Construction and Initialization
        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceFileIntegrationView"/> class.
        /// </summary>
        public ServiceFileIntegrationView()
        {
            InitializeComponent();

            // InitializeComponent must run first, because every line below uses designer-created
            // controls.
            Contract.Assume(wizardControl != null);

            _dialogService = new StandaloneDialogService();

            // This handler drives the workflow: it starts the import and later binds the summary
            // grid as the wizard moves between pages.
            wizardControl.SelectedPageChanged += OnSelectedPageChanged;

            // apply symbol image set
            DevExpressGridViewHelper.InitializeGridView(gridViewSummary);
            DevExpressGridViewHelper.SetReadOnly(gridViewSummary);

            // With the filter panel hidden, the details filter set by OnToggleSummaryDetails is
            // not shown to the user as an editable filter.
            gridViewSummary.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;

            // The order in which images are added fixes their indexes 0, 1 and 2, which the
            // severity items below refer to.
            var imageCollection = new ImageCollection();
            imageCollection.AddImage(AppResources.Error_red_16x16_exp);
            imageCollection.AddImage(AppResources.Warning_yellow_7231_16x16_exp);
            imageCollection.AddImage(AppResources.Information_blue_6227_16x16_exp);

            // initialize repository item severity
            repositoryItemSeverity.Items.Clear();
            // Each item maps an EventSeverity value, cast to int to match the grid's Severity
            // field, to an image index. For example, an Error row shows image 0.
            repositoryItemSeverity.Items.Add(new ImageComboBoxItem { ImageIndex = 0, Value = ((int)EventSeverity.Error) });
            repositoryItemSeverity.Items.Add(new ImageComboBoxItem { ImageIndex = 1, Value = ((int)EventSeverity.Warning) });
            repositoryItemSeverity.Items.Add(new ImageComboBoxItem { ImageIndex = 2, Value = ((int)EventSeverity.Information) });
            repositoryItemSeverity.SmallImages = imageCollection;
            repositoryItemSeverity.LargeImages = imageCollection;

            // disable CANCEL button always
            wizardControl.UseCancelButton = false;

            // adding, displaying and positioning the custom buttons
            wizardControl.FinishClick += OnWizardFinishClick;
            wizardControl.CancelClick += OnWizardCancelClick;
            wizardControl.CustomizeCommandButtons += OnCustomizeWizardButtons;

            // The info button is visible on every page. The save-log button starts hidden and is
            // shown only on the completion page by OnCustomizeWizardButtons.
            _infoButton = new WizardButton(wizardControl) { Visible = true };
            _infoButton.SetText(AppResources.Common_Button_Info);
            _infoButton.Click += OnInfoClicked;
            wizardControl.Controls.Add(_infoButton);

            _saveLogButton = new WizardButton(wizardControl) { Visible = false };
            _saveLogButton.SetText(AppResources.Common_Button_SaveLog);
            _saveLogButton.Click += OnSaveEventLogClicked;
            wizardControl.Controls.Add(_saveLogButton);

            _checkEditShowSummaryDetails = new CheckEdit { Visible = true, Checked = false, Text = AppResources.Common_Button_Details };
            _checkEditShowSummaryDetails.CheckedChanged += OnToggleSummaryDetails;
            wizardControl.Controls.Add(_checkEditShowSummaryDetails);

            // Applies the initial filter, so the grid starts with detail rows hidden because the
            // check box starts unchecked.
            OnToggleSummaryDetails(this, EventArgs.Empty);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceFileIntegrationView"/> class.
        /// </summary>
        /// <param name="serviceFileIntegrationViewModel">The view model instance.</param>
        /// <remarks>
        /// Supports MVVM pattern.
        /// </remarks>
        public ServiceFileIntegrationView(ServiceFileIntegrationViewModel serviceFileIntegrationViewModel)
            : this()
        {
            // The view model is required; a null argument throws ArgumentNullException.
            Contract.Requires<ArgumentNullException>(serviceFileIntegrationViewModel != null, "serviceFileIntegrationViewModel != null");

            _serviceFileIntegrationViewModel = serviceFileIntegrationViewModel;

            // With a null or empty ServiceFiles list, Application.Exit is requested and the
            // constructor returns before subscribing to any view-model event or filling the
            // welcome text.
            if ((null == _serviceFileIntegrationViewModel.ServiceFiles) || !_serviceFileIntegrationViewModel.ServiceFiles.Any())
            {
                // The application can be closed immediately if there is nothing to do.
                Application.Exit();
                return;
            }

            Contract.Assume(_serviceFileIntegrationViewModel.ServiceFiles != null);

            // These subscriptions connect the background import to the UI: progress reports go to
            // the import page, and completion of the import command moves the wizard on.
            _serviceFileIntegrationViewModel.Progressing += OnReportServiceFileImportProgress;
            _serviceFileIntegrationViewModel.CommandCompletionChanged += OnCommandCompletionChanged;

                CultureHelper.ApplyDefaultCulture();

                var stringBuilder = new StringBuilder();

                stringBuilder.Append(AppResources.ServiceFileIntegration_WelcomeText1);
                stringBuilder.AppendFormat(AppResources.ServiceFileIntegration_WelcomeText2, _serviceFileIntegrationViewModel.ServiceFiles.Count);
                // A null InvalidServiceFiles list counts as zero. The invalid-files sentence
                // (WelcomeText3) is added only when the count is above zero.
                var invalidFilesCount = (null == _serviceFileIntegrationViewModel.InvalidServiceFiles ? 0 : _serviceFileIntegrationViewModel.InvalidServiceFiles.Count);

                if (invalidFilesCount > 0)
                {
                    stringBuilder.AppendFormat(AppResources.ServiceFileIntegration_WelcomeText3, invalidFilesCount);
                }
                stringBuilder.AppendFormat(AppResources.ServiceFileIntegration_WelcomeText4, Environment.NewLine);
                // Each service file name is appended through the list template, together with a
                // line break, one entry per file.
                foreach (string fileName in _serviceFileIntegrationViewModel.ServiceFiles)
                {
                    stringBuilder.AppendFormat(AppResources.ServiceFileIntegration_WelcomeText_ServiceFileList, Environment.NewLine, fileName);
                }
                stringBuilder.AppendFormat(AppResources.ServiceFileIntegration_WelcomeText5, Environment.NewLine);

                // The label allows HTML strings, so any markup in the resource templates is
                // rendered rather than shown as text.
                labelControlWelcomeText.Text = stringBuilder.ToString();
        }

        #endregion
        #region Event Handling

        /// <summary>
        /// Called when [wizard finish click].
        /// </summary>
        private void OnWizardFinishClick(object sender, CancelEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Called when [wizard cancel click].
        /// </summary>
        private void OnWizardCancelClick(object sender, CancelEventArgs e)
        {
            if (wizardControl.SelectedPage == pageImport)
            {
                if (_serviceFileIntegrationViewModel == null)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Reacts only to forward moves. Backward moves and other transitions do nothing here.
        /// </summary>
        private void OnSelectedPageChanged(object sender, WizardPageChangedEventArgs e)
        {
            if (null == e)
            {
                return;
            }

            if ((e.Direction == Direction.Forward) && (e.PrevPage == pageWelcome))
            {
                // Back and Next are turned off so the user cannot leave the import page while the
                // import runs. The wizard leaves it only when OnCommandCompletionChanged selects
                // the completion page.
                pageImport.AllowBack = false;
                pageImport.AllowNext = false;

                // The command runs asynchronously, so control returns at once. Results arrive
                // later through the Progressing and CommandCompletionChanged events.
                _serviceFileIntegrationViewModel.StartAsyncImportFilesCommand.Execute(null);
                return;
            }

            // This branch runs when the wizard moves from the import page to the completion page,
            // which is the switch OnCommandCompletionChanged makes.
            if ((e.Direction == Direction.Forward) && (e.PrevPage == pageImport))
            {
                // The completion page cannot go back or cancel, so the import cannot be started a
                // second time from this form.
                pageCompletion.AllowBack = false;
                pageCompletion.AllowCancel = false;

                Contract.Assume(_serviceFileIntegrationViewModel.EventLog != null);
                gridControlSummary.DataSource = _serviceFileIntegrationViewModel.EventLog.EventInformations;
            }
        }

        /// <summary>
        /// Matches UpdateProgressInformation, so a progress update can be passed to BeginInvoke.
        /// </summary>
        private delegate void UpdateProgressCallBack(ProgressingEventArgs eventArgs);

        /// <summary>
        /// Called when [report service file import progress].
        /// </summary>
        private void OnReportServiceFileImportProgress(object sender, ProgressingEventArgs e)
        {
            // Progress can be reported from a worker thread. BeginInvoke queues the update on the
            // UI thread without blocking the worker, while a UI-thread caller updates directly.
            if (this.InvokeRequired)
            {
                // to be sure UI-thread commands only are executed here
                var progressCallBack = new UpdateProgressCallBack(UpdateProgressInformation);
                this.BeginInvoke(progressCallBack, e);
            }
            else
            {
                UpdateProgressInformation(e);
            }
        }

        /// <summary>
        /// Called when [toggle summary details].
        /// </summary>
        private void OnToggleSummaryDetails(object sender, EventArgs e)
        {
            // Checked clears the filter and shows all rows. Unchecked reapplies
            // HideSummaryDetailsFilter, hiding rows with Severity 3 or above.
            gridViewSummary.ActiveFilterString = (_checkEditShowSummaryDetails.CheckState == CheckState.Checked ? string.Empty : HideSummaryDetailsFilter);
        }

        /// <summary>
        /// Called when [information clicked].
        /// </summary>
        private void OnInfoClicked(object sender, EventArgs e)
        {
            try
            {
                // Finds the first assembly referenced by the entry assembly whose name contains
                // "DevExpress.XtraEditors". When none is found, the version line is left out
                // below.
                var devExpressVersion = Assembly.GetEntryAssembly().GetReferencedAssemblies().FirstOrDefault(a => (a.Name.Contains("DevExpress.XtraEditors")));

                var informationStringBuilder = new StringBuilder();
                informationStringBuilder.AppendFormat(AppResources.ServiceFileIntegration_Information_Version, Application.ProductVersion, Environment.NewLine);
                // Reads the provider name and connection string from the DatabaseProviderFactory
                // singleton. Any exception on the way ends in the error message of the catch
                // block.
                informationStringBuilder.AppendFormat(AppResources.ServiceFileIntegration_Information_DatabaseProvider, QuareVel.DatabaseManagement.DatabaseProviderFactory.Instance.DatabaseProvider.Name, Environment.NewLine);
                informationStringBuilder.AppendFormat(AppResources.ServiceFileIntegration_Information_DatabaseConnectionString, QuareVel.DatabaseManagement.DatabaseProviderFactory.Instance.ConnectionString, Environment.NewLine);
                if (null != devExpressVersion)
                {
                    informationStringBuilder.AppendFormat(AppResources.ServiceFileIntegration_Information_DevExpressVersion, devExpressVersion.Version, Environment.NewLine);
                }

                _dialogService.ShowMessage(informationStringBuilder.ToString(), AppResources.ServiceFileIntegration_Information_WindowTitle, DialogButton.Ok, DialogImage.Information);
            }
            catch (System.Exception ex)
            {
                // Any failure while collecting the information is reported as an error dialog
                // showing the exception message instead of propagating.
                _dialogService.ShowMessage(string.Format("Error: {0}", ex.Message), AppResources.ServiceFileIntegration_Information_WindowTitle, DialogButton.Ok, DialogImage.Error);
            }
        }

        /// <summary>
        /// Called when [save event log clicked].
        /// </summary>
        private void OnSaveEventLogClicked(object sender, EventArgs e)
        {
            try
            {
                // The log is written into the TemporaryInstrumentDataDirectory from system
                // configuration. The directory is created when it does not exist yet.
                var logDirectory = SystemConfigurationManager.Instance.TemporaryInstrumentDataDirectory;
                // The name follows the pattern EventLog-yyyyMMdd-HHmmss-fff, using the current
                // local time with milliseconds, and the XLS extension is appended later.
                var filePath = Path.Combine(logDirectory, string.Format("EventLog-{0:yyyy}{0:MM}{0:dd}-{0:HH}{0:mm}{0:ss}-{0:fff}", DateTime.Now));

                if (!Directory.Exists(logDirectory))
                {
                    Directory.CreateDirectory(logDirectory);
                }

                var permissions = new FileIOPermission(FileIOPermissionAccess.AllAccess, filePath);
                // Demand throws when the caller lacks full file access to the path. The outer
                // catch then shows the save-failure message.
                permissions.Demand();

                var fileWithExtension = string.Format("{0}.{1}", filePath, "XLS");
                // Exports the summary grid, including its current details filter, to the XLS file.
                gridControlSummary.ExportToXls(fileWithExtension);

                try
                {
                    // Tries to open the exported file by starting Excel.exe with "/r" and the
                    // quoted path. A Win32Exception from the launch is caught below.
                    Process.Start(new ProcessStartInfo("Excel.exe", string.Format("/r \"{0}\"", fileWithExtension)));
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    // Excel not available or not executable.
                    var message = string.Format(AppResources.ServiceFileIntegration_LogFileSavedTo, fileWithExtension);
                    // When Excel cannot be started, the user is told where the file was saved
                    // instead.
                    _dialogService.ShowMessage(message, AppResources.Common_MessgeBoxTitle_Information, DialogButton.Ok, DialogImage.Information);
                }
            }
            catch (System.Exception)
            {
                // Any other failure, such as directory creation, permission demand or export,
                // produces one generic save-failure message.
                _dialogService.ShowMessage(AppResources.EventLog_SaveFailure, AppResources.Common_WindowTitle_Attention, DialogButton.Ok, DialogImage.Error);
            }
        }

        /// <summary>
        /// Called when [customize wizard buttons].
        /// </summary>
        private void OnCustomizeWizardButtons(object sender, CustomizeCommandButtonsEventArgs e)
        {
            // Button positions are set only when event args are supplied. Visibility is updated
            // further down in either case.
            if (null != e)
            {
                // positioning the custom buttons
                _infoButton.Location = new System.Drawing.Point(10, e.NextButton.Location.Y);
                // The check box sits 10 pixels right of the info button and on the Next button's
                // row. Its height is matched to the Finish button.
                _checkEditShowSummaryDetails.Location = new System.Drawing.Point(_infoButton.Location.X + _infoButton.Size.Width + 10, e.NextButton.Location.Y);
                _checkEditShowSummaryDetails.Size = new System.Drawing.Size(_checkEditShowSummaryDetails.Size.Width, e.FinishButton.Size.Height);

                var isCompletionPageSelected = (wizardControl.SelectedPage == pageCompletion);

                if (isCompletionPageSelected)
                {
                    // On the completion page, Finish takes the Cancel button's spot and Cancel is
                    // hidden.
                    e.FinishButton.Location = new System.Drawing.Point(e.CancelButton.Location.X, e.CancelButton.Location.Y);
                }

                e.CancelButton.Visible = !isCompletionPageSelected;

                // The save-log button is placed left of Finish, offset by the check box width plus
                // 5 pixels. For example, Finish at X=400 with a 100-pixel check box puts it at
                // X=295.
                _saveLogButton.Location = new System.Drawing.Point(e.FinishButton.Location.X - _checkEditShowSummaryDetails.Size.Width - 5, e.FinishButton.Location.Y);
                _saveLogButton.Size = new System.Drawing.Size(_saveLogButton.Size.Width, e.FinishButton.Size.Height);
            }

            // The check box and the save-log button appear only on the completion page, where the
            // summary grid is shown.
            _checkEditShowSummaryDetails.Visible = (wizardControl.SelectedPage == pageCompletion);
           _saveLogButton.Visible = (wizardControl.SelectedPage == pageCompletion);
        }

        /// <summary>
        /// Called when [command completion changed].
        /// </summary>
        private void OnCommandCompletionChanged(object sender, NotifyCommandCompletionEventArgs e)
        {
            // Reacts only when the sender is this view's view model and the completed command is
            // StartAsyncImportFilesCommand. Other commands and senders are ignored.
            if (ReferenceEquals(sender, _serviceFileIntegrationViewModel) && (e != null) && ReferenceEquals(e.Command, _serviceFileIntegrationViewModel.StartAsyncImportFilesCommand))
            {
                Action selectCompletionPage = () => { wizardControl.SelectedPage = pageCompletion; };
                // Completion may be signalled off the UI thread, so the page switch is queued with
                // BeginInvoke. Setting SelectedPage then raises OnSelectedPageChanged, which binds
                // the event log.
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(selectCompletionPage);
                    return;
                }
                selectCompletionPage();
            }
        }
        #endregion
        #region Implementation

        /// <summary>
        /// Updates the dialog's progress bar.
        /// </summary>
        /// <param name="progressEventArgs">An instance of the <see cref="ProgressingEventArgs"/> class.</param>
        private void UpdateProgressInformation(ProgressingEventArgs progressEventArgs)
        {
            if (progressBar != null)
            {
                // Maximum is set from TotalSubSteps before Position is set from CurrentStep. The
                // equality checks skip assignments that would not change anything. For example,
                // TotalSubSteps 10 and CurrentStep 4 show the bar at 4 of 10.
                if (!progressBar.Properties.Maximum.Equals(progressEventArgs.TotalSubSteps))
                {
                    progressBar.Properties.Maximum = progressEventArgs.TotalSubSteps;
                }
                if (!progressBar.Position.Equals(progressEventArgs.CurrentStep))
                {
                    progressBar.Position = progressEventArgs.CurrentStep;
                }
            }
            if (progressPanel != null)
            {
                // The panel shows the overall step description and the label below shows the
                // current step description.
                progressPanel.Description = progressEventArgs.OverallStepDescription;
            }
            if (labelProgressDetails != null)
            {
                labelProgressDetails.Text = progressEventArgs.CurrentStepDescription;
            }
        }
        #endregion
        #region Designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container only during explicit disposal, then lets
            // the base Form release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout: three wizard pages in the order welcome, import, completion;
        /// the import page's progress panel, bar and detail label; and the completion page's grid
        /// with Severity and Text columns. Texts and sizes come from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServiceFileIntegrationView));
            this.wizardControl = new DevExpress.XtraWizard.WizardControl();
            this.pageWelcome = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.layoutControlPageWelcome = new DevExpress.XtraLayout.LayoutControl();
            this.labelControlWelcomeText = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlGroupPageWelcome = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.pageImport = new DevExpress.XtraWizard.WizardPage();
            this.layoutControlImportPage = new DevExpress.XtraLayout.LayoutControl();
            this.labelProgressDetails = new System.Windows.Forms.Label();
            this.progressBar = new DevExpress.XtraEditors.ProgressBarControl();
            this.progressPanel = new DevExpress.XtraWaitForm.ProgressPanel();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlProgressPanel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.pageCompletion = new DevExpress.XtraWizard.CompletionWizardPage();
            this.layoutControlPageCompletion = new DevExpress.XtraLayout.LayoutControl();
            this.gridControlSummary = new DevExpress.XtraGrid.GridControl();
            this.gridViewSummary = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnSeverity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSeverity = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumnText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.layoutControlGroupPageCompletion = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).BeginInit();
            this.wizardControl.SuspendLayout();
            this.pageWelcome.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlPageWelcome)).BeginInit();
            this.layoutControlPageWelcome.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupPageWelcome)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.pageImport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlImportPage)).BeginInit();
            this.layoutControlImportPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlProgressPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            this.pageCompletion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlPageCompletion)).BeginInit();
            this.layoutControlPageCompletion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSeverity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupPageCompletion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            this.SuspendLayout();
            // 
            // wizardControl
            // 
            this.wizardControl.Controls.Add(this.pageWelcome);
            this.wizardControl.Controls.Add(this.pageImport);
            this.wizardControl.Controls.Add(this.pageCompletion);
            resources.ApplyResources(this.wizardControl, "wizardControl");
            this.wizardControl.Name = "wizardControl";
            this.wizardControl.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.pageWelcome,
            this.pageImport,
            this.pageCompletion});
            this.wizardControl.WizardStyle = DevExpress.XtraWizard.WizardStyle.WizardAero;
            // 
            // pageWelcome
            // 
            this.pageWelcome.Controls.Add(this.layoutControlPageWelcome);
            resources.ApplyResources(this.pageWelcome, "pageWelcome");
            this.pageWelcome.Name = "pageWelcome";
            // 
            // layoutControlPageWelcome
            // 
            this.layoutControlPageWelcome.Controls.Add(this.labelControlWelcomeText);
            resources.ApplyResources(this.layoutControlPageWelcome, "layoutControlPageWelcome");
            this.layoutControlPageWelcome.Name = "layoutControlPageWelcome";
            this.layoutControlPageWelcome.Root = this.layoutControlGroupPageWelcome;
            // 
            // labelControlWelcomeText
            // 
            this.labelControlWelcomeText.AllowHtmlString = true;
            resources.ApplyResources(this.labelControlWelcomeText, "labelControlWelcomeText");
            this.labelControlWelcomeText.Name = "labelControlWelcomeText";
            this.labelControlWelcomeText.StyleController = this.layoutControlPageWelcome;
            // 
            // layoutControlGroupPageWelcome
            // 
            resources.ApplyResources(this.layoutControlGroupPageWelcome, "layoutControlGroupPageWelcome");
            this.layoutControlGroupPageWelcome.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroupPageWelcome.GroupBordersVisible = false;
            this.layoutControlGroupPageWelcome.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroupPageWelcome.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupPageWelcome.Name = "layoutControlGroupPageWelcome";
            this.layoutControlGroupPageWelcome.Size = new System.Drawing.Size(518, 223);
            this.layoutControlGroupPageWelcome.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.labelControlWelcomeText;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(498, 203);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // pageImport
            // 
            this.pageImport.Controls.Add(this.layoutControlImportPage);
            resources.ApplyResources(this.pageImport, "pageImport");
            this.pageImport.Name = "pageImport";
            // 
            // layoutControlImportPage
            // 
            this.layoutControlImportPage.Controls.Add(this.labelProgressDetails);
            this.layoutControlImportPage.Controls.Add(this.progressBar);
            this.layoutControlImportPage.Controls.Add(this.progressPanel);
            resources.ApplyResources(this.layoutControlImportPage, "layoutControlImportPage");
            this.layoutControlImportPage.Name = "layoutControlImportPage";
            this.layoutControlImportPage.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1281, 446, 473, 493);
            this.layoutControlImportPage.Root = this.layoutControlGroup1;
            // 
            // labelProgressDetails
            // 
            resources.ApplyResources(this.labelProgressDetails, "labelProgressDetails");
            this.labelProgressDetails.Name = "labelProgressDetails";
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            this.progressBar.StyleController = this.layoutControlImportPage;
            // 
            // progressPanel
            // 
            this.progressPanel.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("progressPanel.Appearance.BackColor")));
            this.progressPanel.Appearance.Options.UseBackColor = true;
            this.progressPanel.AppearanceCaption.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
            this.progressPanel.AppearanceCaption.Options.UseFont = true;
            this.progressPanel.AppearanceDescription.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font1")));
            this.progressPanel.AppearanceDescription.Options.UseFont = true;
            resources.ApplyResources(this.progressPanel, "progressPanel");
            this.progressPanel.Name = "progressPanel";
            this.progressPanel.StyleController = this.layoutControlImportPage;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlProgressPanel,
            this.layoutControlItem2,
            this.emptySpaceItem1,
            this.emptySpaceItem4,
            this.layoutControlItem3});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(518, 223);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlProgressPanel
            // 
            this.layoutControlProgressPanel.Control = this.progressPanel;
            resources.ApplyResources(this.layoutControlProgressPanel, "layoutControlProgressPanel");
            this.layoutControlProgressPanel.Location = new System.Drawing.Point(137, 0);
            this.layoutControlProgressPanel.MinSize = new System.Drawing.Size(54, 20);
            this.layoutControlProgressPanel.Name = "layoutControlProgressPanel";
            this.layoutControlProgressPanel.Size = new System.Drawing.Size(361, 91);
            this.layoutControlProgressPanel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlProgressPanel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlProgressPanel.TextToControlDistance = 0;
            this.layoutControlProgressPanel.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.progressBar;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 123);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(54, 16);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(498, 21);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextToControlDistance = 0;
            this.layoutControlItem2.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 91);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(498, 32);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem4, "emptySpaceItem4");
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(137, 91);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.labelProgressDetails;
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 144);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(24, 24);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(498, 59);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextToControlDistance = 0;
            this.layoutControlItem3.TextVisible = false;
            // 
            // pageCompletion
            // 
            this.pageCompletion.Controls.Add(this.layoutControlPageCompletion);
            resources.ApplyResources(this.pageCompletion, "pageCompletion");
            this.pageCompletion.Name = "pageCompletion";
            // 
            // layoutControlPageCompletion
            // 
            this.layoutControlPageCompletion.Controls.Add(this.gridControlSummary);
            resources.ApplyResources(this.layoutControlPageCompletion, "layoutControlPageCompletion");
            this.layoutControlPageCompletion.Name = "layoutControlPageCompletion";
            this.layoutControlPageCompletion.Root = this.layoutControlGroupPageCompletion;
            // 
            // gridControlSummary
            // 
            resources.ApplyResources(this.gridControlSummary, "gridControlSummary");
            this.gridControlSummary.MainView = this.gridViewSummary;
            this.gridControlSummary.Name = "gridControlSummary";
            this.gridControlSummary.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSeverity});
            this.gridControlSummary.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewSummary});
            // 
            // gridViewSummary
            // 
            this.gridViewSummary.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnSeverity,
            this.gridColumnText});
            this.gridViewSummary.GridControl = this.gridControlSummary;
            this.gridViewSummary.Name = "gridViewSummary";
            // 
            // gridColumnSeverity
            // 
            resources.ApplyResources(this.gridColumnSeverity, "gridColumnSeverity");
            this.gridColumnSeverity.ColumnEdit = this.repositoryItemSeverity;
            this.gridColumnSeverity.FieldName = "Severity";
            this.gridColumnSeverity.MaxWidth = 25;
            this.gridColumnSeverity.MinWidth = 25;
            this.gridColumnSeverity.Name = "gridColumnSeverity";
            // 
            // repositoryItemSeverity
            // 
            resources.ApplyResources(this.repositoryItemSeverity, "repositoryItemSeverity");
            this.repositoryItemSeverity.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemSeverity.Buttons"))))});
            this.repositoryItemSeverity.Name = "repositoryItemSeverity";
            // 
            // gridColumnText
            // 
            resources.ApplyResources(this.gridColumnText, "gridColumnText");
            this.gridColumnText.FieldName = "Text";
            this.gridColumnText.Name = "gridColumnText";
            // 
            // layoutControlGroupPageCompletion
            // 
            resources.ApplyResources(this.layoutControlGroupPageCompletion, "layoutControlGroupPageCompletion");
            this.layoutControlGroupPageCompletion.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroupPageCompletion.GroupBordersVisible = false;
            this.layoutControlGroupPageCompletion.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4});
            this.layoutControlGroupPageCompletion.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupPageCompletion.Name = "layoutControlGroupPageCompletion";
            this.layoutControlGroupPageCompletion.Size = new System.Drawing.Size(518, 223);
            this.layoutControlGroupPageCompletion.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.gridControlSummary;
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(498, 203);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextToControlDistance = 0;
            this.layoutControlItem4.TextVisible = false;
            // 
            // ServiceFileIntegrationView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wizardControl);
            this.Name = "ServiceFileIntegrationView";
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).EndInit();
            this.wizardControl.ResumeLayout(false);
            this.pageWelcome.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlPageWelcome)).EndInit();
            this.layoutControlPageWelcome.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupPageWelcome)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.pageImport.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlImportPage)).EndInit();
            this.layoutControlImportPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlProgressPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            this.pageCompletion.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlPageCompletion)).EndInit();
            this.layoutControlPageCompletion.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSeverity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupPageCompletion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
