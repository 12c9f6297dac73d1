using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using QuareVel.Contracts.Command;
using QuareVel.DataExchange.Contracts.ViewModels;
using QuareVel.DataExchange.GDT.Assistant.WindowsForms.Properties;
using QuareVel.DataExchange.Noah;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.InstrumentManagement;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.Tap;
using QuareVel.Type1077;
using QuareVel.Type1077.PersistenceLayer;
using QuareVel.Type1077.ViewModel;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using QuareVel.Logging;
using QuareVel.SystemConfiguration;
using QuareVel.DataExchange.PersistenceLayer;
using System.Diagnostics.Contracts;

namespace QuareVel.DataExchange.GDT.Assistant.WindowsForms
{
    /// <summary>
    /// Form class for the GDT data transfer window.
    /// </summary>
    public class AssistantForm : Form, IConsumeProgressInformation
    {
        /// <summary>
        /// Gets an instance of the logger interface.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(QuareVel.Logging.Log.GdtAssistant);
        /// <summary>
        /// The viewmodel for gdt data exchange.
        /// </summary>
        private readonly IDataExchangeViewModel _dataExchangeViewModel;
        /// <summary>
        /// The viewmodel for instrument data exchange.
        /// </summary>
        private readonly InstrumentDataExchangeViewModel _instrumentDataExchangeViewModel;
        /// <summary>
        /// The dialog service.
        /// </summary>
        private readonly IDialogService _dialogService;
        /// <summary>
        /// The wizard button to refresh the list of connected instruments.
        /// </summary>
        private readonly WizardButton _refreshInstrumentsButton;
        /// <summary>
        /// The instrument which will be synchronized. 
        /// </summary>
        private IClient _selectedInstrument;
        /// <summary>
        /// The abort flag indicates if the current dataexhange operation canceled will be.
        /// </summary>
        private bool _isCancelDataExchangeRequested;
        /// <summary>
        /// The assistant operation mode.
        /// </summary>
        private readonly GdtAssistantMode _gdtAssistantMode;
        /// <summary>
        /// The recent event log.
        /// </summary>
        private EventLog _eventLog;
        /// <summary>
        /// Gets or sets the delegate for an event handling to update the instrument list.
        /// </summary>
        private delegate void OnUpdateInstrumentListCallback(NotifyCollectionChangedEventArgs e);
        /// <summary>
        /// enumeration holding the final states of the transmission assistant after data exchange.
        /// </summary>
        private enum FinalState
        {
            /// <summary>
            /// Ok comes only from a clean export. Abort comes only from a user cancel on the
            /// selection page. Every other ending is Error.
            /// </summary>
            Ok,
            Error,
            Abort
        }

        /// <summary>
        /// The mode of the assistant operation.
        /// </summary>
        private enum GdtAssistantMode
        {
            /// <summary>
            /// UploadWaitFetch is the default. Upload exits after the upload. Fetch skips both the
            /// upload and the reconnection wait.
            /// </summary>
            UploadWaitFetch,
            Upload,
            Fetch
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AssistantForm"/> class.
        /// </summary>
        /// <param name="dataExchangeViewModel">The download view model.</param>
        /// <param name="instrumentDataExchangeViewModel">The instrument synchronisation view model.</param>
        /// <param name="dialogService">The dialog service.</param>
        public AssistantForm(IDataExchangeViewModel dataExchangeViewModel,
                             InstrumentDataExchangeViewModel instrumentDataExchangeViewModel,
                             IDialogService dialogService)
        {
            Contract.Requires<ArgumentNullException>(dataExchangeViewModel != null);
            Contract.Requires<ArgumentNullException>(instrumentDataExchangeViewModel != null);
            Contract.Requires<ArgumentNullException>(dialogService != null);

            _dialogService = dialogService;

            // Kept ahead of InitializeComponent, which applies the form's localized resources
            // while building the controls.
            SystemConfigurationManager.Instance.SetLanguage(SystemConfigurationManager.Instance.BaseLanguage);
            InitializeComponent();

            // Initialize and register event handling for gdt data exchange viewmodel.
            _dataExchangeViewModel = dataExchangeViewModel;
            // Handlers are registered before the Shown event runs the load command, so the
            // command's completion cannot be missed.
            _dataExchangeViewModel.CommandProcessingChanged += OnViewModelCommandChanged;
            _dataExchangeViewModel.ExportCompleted += OnExportCompleted;

            // Initialize and register event handling for instrument communication viewmodel.
            _instrumentDataExchangeViewModel = instrumentDataExchangeViewModel;
            _instrumentDataExchangeViewModel.PropertyChanged += OnInstrumentDataExchangeViewModelPropertyChanged;
            _instrumentDataExchangeViewModel.IsAsync = false;

            _instrumentDataExchangeViewModel.InstrumentSearchCompleted        += OnInstrumentSearchCompleted;
            _instrumentDataExchangeViewModel.InstrumentSearchCanceled         += OnInstrumentSearchCanceled;
            _instrumentDataExchangeViewModel.ReconnectInstrumentRequestCompleted += OnInstrumentReconnectionCompleted;
            _instrumentDataExchangeViewModel.ReconnectInstrumentRequestCanceled  += OnInstrumentReconnecitonRequestCanceled;
            _instrumentDataExchangeViewModel.DataDownloadCompleted            += OnDataDownloadCompleted;
            _instrumentDataExchangeViewModel.DataDownloadCanceled             += OnDataDownloadCanceled;
            _instrumentDataExchangeViewModel.DataUploadCompleted              += OnDataUploadCompleted;
            _instrumentDataExchangeViewModel.DataUploadCanceled               += OnDataUploadCanceled;

            // Connect event handlings for the wizard control.
            gdtWizardControl.CancelClick += OnCancelClicked;
            gdtWizardControl.FinishClick += OnFinishClicked;

            // Initialize and register event handling for the refresh button.
            gdtWizardControl.CustomizeCommandButtons += OnCustomizeWizardCommandButtons;
            gdtWizardControl.NextClick += OnWizardNextButtonClick;
            gdtWizardControl.SelectedPageChanging += OnWizardPageChanging;

            // The button stays hidden until OnCustomizeWizardCommandButtons shows it, and it does
            // so only on the selection page.
            _refreshInstrumentsButton = new WizardButton(gdtWizardControl)
            {
                Visible = false
            };

            // The button takes the wizard's look and feel so it matches the built-in buttons.
            _refreshInstrumentsButton.LookAndFeel.ParentLookAndFeel = gdtWizardControl.LookAndFeel;
            _refreshInstrumentsButton.SetText(Resources.GDTAssistant_RefreshInstumentsButtonText);
            _refreshInstrumentsButton.Click += OnRefreshInstrumentList;

            // Initialize and register event handling for the instrument selection box.
            instrumentSelectionBox.ItemSelectionChanged += this.OnInstrumentSelected;

            // Initialize and register event handling for different gdt assistant pages.
            this.pageWelcome.AllowBack = false;

            this.pageInstrumentSelection.AllowBack = false;
           
            // The communication page has no manual forward step; only the exchange events lead on
            // to the completion page.
            this.pageInstrumentCommunication.AllowNext = false;

            this.pageCompletion.AllowBack = false;

            // Default mode is upload, wait for reconnection, then fetch. When both "upload" and
            // "fetch" are given, "upload" wins because it is tested first.
            this._gdtAssistantMode = GdtAssistantMode.UploadWaitFetch;
            if (SystemConfigurationManager.Instance.CommandLineArguments.Keys.Contains("upload"))
            {
                this._gdtAssistantMode = GdtAssistantMode.Upload;
            }
            else if (SystemConfigurationManager.Instance.CommandLineArguments.Keys.Contains("fetch"))
            {
                this._gdtAssistantMode = GdtAssistantMode.Fetch;
            }

            // The data exchange starts only once the form is shown. Its window handle then exists,
            // which the BeginInvoke calls used throughout need.
            Shown += StartProcessImportFile;
        }

        /// <summary>
        /// Event handling to start the import data process, if the form is shown.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event args.</param>
        private void StartProcessImportFile(object sender, EventArgs e)
        {
            // This creates _eventLog. The upload command receives it and OnFinishClicked merges
            // into it, so it must exist before any upload starts.
            this.SubscribeProgressInformation(_dataExchangeViewModel);
            _dataExchangeViewModel.LoadCommandLineParametersCommand.Execute(null);
        }

        /// <summary>
        /// Callback for the asynchronous command processed by the application viewmodel.
        /// </summary>
        /// <param name="sender">
        /// Event invoker.
        /// </param>
        /// <param name="e">
        /// command completion information.
        /// </param>
        private void OnViewModelCommandChanged(object sender, NotifyCommandCompletionEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Only the command-line loading command is handled. A cancelled load, for example a
            // missing import file, ends as an error just like a failure.
            if (e.Command == _dataExchangeViewModel.LoadCommandLineParametersCommand)
            {
                if (e.Status == CommandCompletionStatus.Completed)
                {
                    // Navigate to instrument selection page if all parameters, given by commandline, are load.
                    RouteToWizardPage(this.pageInstrumentSelection);
                    // The page is routed to before the search, so the selection page is visible
                    // while instruments are being found.
                    GetConnectedInstruments();
                }
                else if (e.Status == CommandCompletionStatus.Failed)
                {
                    // Stop the data exchange assistant, if an error will occur.
                    NavigateToCompletionPage(FinalState.Error, e.AdditionalInfo);
                }
                else if (e.Status == CommandCompletionStatus.Cancelled)
                {
                    // Stop the data exchange assistant, if the importfile does not exists.
                    NavigateToCompletionPage(FinalState.Error, e.AdditionalInfo);
                }
            }
        }

        /// <summary>
        /// Loads the connected instrument list.
        /// </summary>
        private void GetConnectedInstruments()
        {
            // Clear selected instrument for new instrument search.
            _selectedInstrument = null;
            // This clears the old list and disables Next and Refresh until the search completes.
            InitializeInstrumentSelectionPage();
            _instrumentDataExchangeViewModel.SearchConnectedInstrumentsCommand.Execute(null);
        }

        /// <summary>
        /// Event handling for the instrument data exchange viewmodel property changed callback.
        /// </summary>
        /// <param name="sender">The event invoker.</param>
        /// <param name="e">The property changed event args.</param>
        private void OnInstrumentDataExchangeViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            if ((string.CompareOrdinal(e.PropertyName, "ConnectedInstruments") == 0) && 
                (_instrumentDataExchangeViewModel.ConnectedInstruments != null))
            {
                // A handler is attached to each collection the property points to. Collection
                // events may arrive on a worker thread, so they are marshalled to the UI thread
                // before the list view is touched.
                _instrumentDataExchangeViewModel.ConnectedInstruments.CollectionChanged += (s, cce) =>
                {
                    if (this.InvokeRequired)
                    {
                        // A named delegate type is needed because BeginInvoke passes the event
                        // arguments through a Delegate.
                        OnUpdateInstrumentListCallback callback = RefreshInstrumentList;
                        this.BeginInvoke(callback, cce);
                    }
                    else
                    {
                        this.RefreshInstrumentList(cce);
                    }
                };
            }
        }

        /// <summary>
        /// Event handling to react for the end of the instrument search.
        /// </summary>
        /// <param name="sender">The event invoker.</param>
        /// <param name="e">The argumnents of the event.</param>
        private void OnInstrumentSearchCompleted(object sender, EventArgs e)
        {
            // If exactly one instrument is connected, start the data exchange directly.
            _selectedInstrument = null;
            // Shortcut: when exactly one instrument answers, the selection page is skipped. Fetch
            // mode downloads at once. The other modes upload the requested patients first.
            if (_instrumentDataExchangeViewModel.ConnectedInstruments != null &&
                _instrumentDataExchangeViewModel.ConnectedInstruments.Count == 1)
            {
                // With a count of one, FirstOrDefault returns that single instrument.
                _selectedInstrument = _instrumentDataExchangeViewModel.ConnectedInstruments.FirstOrDefault();
                RouteToWizardPage(this.pageInstrumentCommunication);
                if (this._gdtAssistantMode == GdtAssistantMode.Fetch)
                {
                    StartDataDownload();
                }
                else
                {
                    UploadRequestedPatientsToInstrument();
                }

                // Returning here leaves the selection controls untouched, because the wizard has
                // already moved on to the communication page.
                return;
            }

            // Next is allowed only when instruments exist and exactly one list item is selected.
            // The code runs on the UI thread because the search may complete on another thread.
            Action updateNextControlState = () =>
            {
                bool canNavigateForward = _instrumentDataExchangeViewModel.ConnectedInstruments != null &&
                                          _instrumentDataExchangeViewModel.ConnectedInstruments.Count > 0 &&
                                          this.instrumentSelectionBox.SelectedItems != null &&
                                          this.instrumentSelectionBox.SelectedItems.Count == 1;

                this.pageInstrumentSelection.AllowNext = canNavigateForward;
                this._refreshInstrumentsButton.Enabled = true;
            };

            if (this.pageInstrumentSelection.InvokeRequired)
            {
                this.pageInstrumentSelection.BeginInvoke(updateNextControlState);
            }
            else
            {
                updateNextControlState();
            }

            // This step is also reached when no instrument was found. The user then stays on the
            // selection page with Next disabled and can refresh.
            RouteToWizardPage(pageInstrumentSelection);
        }

        /// <summary>
        /// Event handling to abort the synchronisation process.
        /// </summary>
        /// <param name="sender">The event invoker.</param>
        /// <param name="e">The argumnents of the event.</param>
        private void OnInstrumentSearchCanceled(object sender, EventArgs e)
        {
            // A cancelled search is reported as an error, not as a user abort.
            NavigateToCompletionPage(FinalState.Error, Resources.GDTAssistant_GDTDataExchangeFailed);
        }


        /// <summary>
        /// Refreshes the instrument list.
        /// </summary>
        /// <param name="sender">The event invoker.</param>
        /// <param name="e">The event args.</param>
        private void OnRefreshInstrumentList(object sender, EventArgs e)
        {
            GetConnectedInstruments();
        }

        /// <summary>
        /// Event handling to enable or disable the next page for instrument communication.
        /// </summary>
        /// <param name="sender">The event invoker.</param>
        /// <param name="e">The event arguments.</param>
        private void OnInstrumentSelected(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            bool isValid = this.instrumentSelectionBox.SelectedItems != null &&
                           this.instrumentSelectionBox.SelectedItems.Count == 1;
            if (isValid)
            {
                // The tag holds the instrument stored by RefreshInstrumentList. If it is not an
                // IClient, the selection stays null and OnWizardNextButtonClick swallows the Next
                // click.
                _selectedInstrument = instrumentSelectionBox.SelectedItems[0].Tag as IClient;
            }
            else
            {
                _selectedInstrument = null;
            }

            pageInstrumentSelection.AllowNext = isValid;
        }

        /// <summary>
        /// Cancel intrument connection selection.
        /// </summary>
        private void CancelInstrumentSelection()
        {
            if (this._isCancelDataExchangeRequested)
            {
                // Abort the selection service, if no new search process started.
                if (!this._refreshInstrumentsButton.Enabled &&
                    _instrumentDataExchangeViewModel.CancelSearchConnectedInstrumentsCommand.CanExecute(null))
                {
                    _instrumentDataExchangeViewModel.CancelSearchConnectedInstrumentsCommand.Execute(null);
                }

                // Inform the user and destroy the assistant form.
                NavigateToCompletionPage(FinalState.Abort, Resources.GDTAssistant_AbortByUserMessage);
            }
        }

        /// <summary>
        /// Waits for the reconnection of the selected instrument.
        /// </summary>
        private void WaitForInstrumentReconnection()
        {
            // Get notification from user to do reconnection.
            UpdateImage(waitingForInstrumentImage, Resources.GN_OperationRunning);

            string reconnectionInstructionText = string.Format(Resources.GDTAssistant_InstructionAfterGDTFileWasUploaded, Environment.NewLine);

            DialogResponse result = _dialogService.ShowMessage(reconnectionInstructionText,
                                               Resources.GDTAssistant_WaitMessage,
                                               DialogButton.OkCancel,
                                               DialogImage.Information);

            // OK starts reconnecting by serial number. Any other response ends the wizard with an
            // error.
            if (result == DialogResponse.Ok)
            {
                // start reconnection process to selected instrument.
                _instrumentDataExchangeViewModel.ReconnectInstrumentCommand.Execute(this._selectedInstrument.SerialNumber);
                return;
            }

            // Update state image and navigate to completion page.
            UpdateImage(waitingForInstrumentImage, Resources.GN_OperationFailed);
            NavigateToCompletionPage(FinalState.Error, Resources.GDTAssistant_GDTDataExchangeFailed);
        }

       /// <summary>
       /// Event handling to start the date download, after instrument was reconnected.
       /// </summary>
       /// <param name="sender">The event invoker.</param>
       /// <param name="e">The argument of the event.</param>
        private void OnInstrumentReconnectionCompleted(object sender, EventArgs e)
        {
            // A completed reconnection without an instrument sends the user back to the
            // reconnection prompt. This repeats until an instrument is reconnected or the user
            // cancels the dialog.
            if (_instrumentDataExchangeViewModel != null &&
                _instrumentDataExchangeViewModel.ReconnectedInstrument != null)
            {
                UpdateImage(waitingForInstrumentImage, Resources.GN_OperationSuccessfully);
                // The download uses the reconnected instrument object, not the one picked before
                // the upload.
                this._selectedInstrument = _instrumentDataExchangeViewModel.ReconnectedInstrument;

                StartDataDownload();
            }
            else
            {
                // Ask the user again for the instrument reconnection.
                WaitForInstrumentReconnection();
                return;
            }
        }

        /// <summary>
        /// Event handling to abort the download process, after instrument was reconnected.
        /// </summary>
        /// <param name="sender">The event invoker.</param>
        /// <param name="e">The arguments of the event.</param>
        private void OnInstrumentReconnecitonRequestCanceled(object sender, EventArgs e)
        {
            // Update state image and navigate to completion page.
            UpdateImage(waitingForInstrumentImage, Resources.GN_OperationFailed);
            NavigateToCompletionPage(FinalState.Error, Resources.GDTAssistant_GDTDataExchangeFailed);
        }

        /// <summary>
        /// Uploads the incoming patients to the local instrument.
        /// </summary>
        private void UploadRequestedPatientsToInstrument()
        {
            // Send the requested patients to the selected instrument.
            try
            {
                UpdateImage(sendingDataImage, Resources.GN_OperationRunning);
                IEnumerable<Patient> patientData = _dataExchangeViewModel.RequestedTestPatients;

                CommandParameterSet uploadCommandParameter = new CommandParameterSet();
                uploadCommandParameter.Add("Instrument", this._selectedInstrument);
                uploadCommandParameter.Add("Patients", patientData);
                // The same event log instance is later shown by OnDataUploadCanceled and merged in
                // OnFinishClicked.
                uploadCommandParameter.Add("EventLog", this._eventLog);
                _instrumentDataExchangeViewModel.UploadInstrumentDataCommand.Execute(uploadCommandParameter);
            }
            catch (System.Exception ex)
            {
                // Update satate image and navigate to completion page.
                Logger.Error(ex);
                // This catch sees only exceptions thrown while the command is started; a later
                // failure arrives through DataUploadCanceled.
                UpdateImage(sendingDataImage, Resources.GN_OperationFailed);
                NavigateToCompletionPage(FinalState.Error, Resources.GDTAssistant_ErrorWhileSendingData);
            }
        }

        /// <summary>
        /// Event handling to abort the synchronisation process.
        /// </summary>
        /// <param name="sender">The event invoker.</param>
        /// <param name="e">The argumnents of the event.</param>
        private void OnDataUploadCanceled(object sender, EventArgs e)
        {
            // Update state image and navigate to completion page.
            UpdateImage(sendingDataImage, Resources.GN_OperationFailed);
            // Passing the event log makes the completion page list its entries instead of the
            // failure message.
            NavigateToCompletionPage(FinalState.Error, Resources.GDTAssistant_GDTDataExchangeFailed, this._eventLog);
        }

        /// <summary>
        /// Event handling to react for successfully patient data transmission.
        /// </summary>
        /// <param name="sender">The event invoker.</param>
        /// <param name="e">The argumnents of the event.</param>
        private void OnDataUploadCompleted(object sender, EventArgs e)
        {
            // Update patient data exchange state image.
            UpdateImage(sendingDataImage, Resources.GN_OperationSuccessfully);

            // The import file is deleted after every successful upload, before the mode check, so
            // Upload mode removes it as well before exiting.
            if (_dataExchangeViewModel.DeleteImportFileCommand.CanExecute(null))
            {
                _dataExchangeViewModel.DeleteImportFileCommand.Execute(null);
            }

            // In case of "upload mode" the program closes here.
            if (this._gdtAssistantMode == GdtAssistantMode.Upload)
            {
                // Application.Exit ends the program without the completion page. OnFinishClicked
                // never runs, so the view model's event log is not merged.
                Application.Exit();
                return;
            }

            // Wait for instrument reconnection.
            WaitForInstrumentReconnection();
        }

        /// <summary>
        /// Starts the data download from instrument.
        /// </summary>
        private void StartDataDownload()
        {
            // Begin the instrument communication.
            UpdateImage(receivingDataImage, Resources.GN_OperationRunning);
            _instrumentDataExchangeViewModel.DownloadInstrumentDataCommand.Execute(this._selectedInstrument);
        }

        /// <summary>
        /// Event handling to react for successfully instrument data transmission.
        /// </summary>
        /// <param name="sender">The event invoker.</param>
        /// <param name="e">The argumnents of the event.</param>
        private void OnDataDownloadCompleted(object sender, EventArgs e)
        {
            // Update state image.
            UpdateImage(receivingDataImage, Resources.GN_OperationSuccessfully);

            // Export the received instrument data.
            this.ExportReceivedInstrumentData();
        }

        /// <summary>
        /// Event handling to abort the synchronisation process.
        /// </summary>
        /// <param name="sender">The event invoker.</param>
        /// <param name="e">The argumnents of the event.</param>
        private void OnDataDownloadCanceled(object sender, EventArgs e)
        {
            // Update satate image and navigate to completion page.
            UpdateImage(receivingDataImage, Resources.GN_OperationFailed);
            NavigateToCompletionPage(FinalState.Error, Resources.GDTAssistant_GDTDataExchangeFailed);
        }

        /// <summary>
        /// Cancel intrument communication.
        /// </summary>
        private void CancelInstrumentCommunication()
        {
            if (this._isCancelDataExchangeRequested &&
                _instrumentDataExchangeViewModel.CancelDataDownloadCommand.CanExecute(null))
            {
                // Only the download can be cancelled from the communication page; the shown code
                // sends no cancel request to an upload or a reconnection.
                _instrumentDataExchangeViewModel.CancelDataDownloadCommand.Execute(null);
            }
        }

        /// <summary>
        /// Exports the received instrument data.
        /// </summary>
        private void ExportReceivedInstrumentData()
        {
            // receiving data is exported to database.
            try
            {
                UpdateImage(exportingDataImage, Resources.GN_OperationRunning);
                // The result set is handed to the data exchange view model first, because that
                // view model is passed as the export source.
                _dataExchangeViewModel.ExportResultSet = _instrumentDataExchangeViewModel.RecentDataExchangeResultSet;
                CommandParameterSet fileExportCommandParameterSet = new CommandParameterSet();
                fileExportCommandParameterSet.Add("DataExchangeSource", _dataExchangeViewModel);
                fileExportCommandParameterSet.Add("FileName", string.Empty);
                fileExportCommandParameterSet.Add("SourceSelector", PatientDataExchangeSourceSelectors.NewAudiologyTestInformationSelectedPatient);
                _dataExchangeViewModel.ExportDataCommand.Execute(fileExportCommandParameterSet);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
                // This reports exceptions thrown while the export is started; the export's own
                // outcome arrives in OnExportCompleted.
                UpdateImage(exportingDataImage, Resources.GN_OperationFailed);
                NavigateToCompletionPage(FinalState.Error, Resources.GDTAssistant_ExportingDataFailureMessage);
            }
        }

        /// <summary>
        /// Event handling for the ExportCompleted-event of the data exchange viewmodel.
        /// </summary>
        /// <param name="sender">The event invoker.</param>
        /// <param name="e">The event arguments.</param>
        private void OnExportCompleted(object sender, EventArgs e)
        {
            EventLog eventLog = _dataExchangeViewModel.EventLog;
            // A missing log is replaced by one holding a single error, so the outcome is reported
            // as Error rather than Ok.
            if (eventLog == null)
            {
                eventLog = EventLogHelper.Create();
                EventLogHelper.Add(eventLog, EventSeverity.Error, "Event log is undefined.", null);
            }

            string title;
            Bitmap image;
            FinalState state;
            // Only Error-severity entries decide the final state; entries of any other severity
            // still count as success. The title shows only the first error, e.g. "<export failure
            // message>: <first error text>".
            List<EventInformation> errorEvents = EventLogHelper.Entries(eventLog, EventSeverity.Error).ToList();
            if (!errorEvents.Any())
            {
                state = FinalState.Ok;
                image = Resources.GN_OperationSuccessfully;
                title = string.Format(Resources.GDTAssistant_DataExchangeCompleteMessage, Environment.NewLine);
            }
            else
            {
                state = FinalState.Error;
                image = Resources.GN_OperationFailed;
                title = string.Format("{0}: {1}", Resources.GDTAssistant_ExportingDataFailureMessage, errorEvents.First().Text);
            }

            // In case of fetch mode, delete the fetch file, even if the export perform an errors.
            if (this._gdtAssistantMode == GdtAssistantMode.Fetch &&
                _dataExchangeViewModel.DeleteImportFileCommand.CanExecute(null))
            {
                _dataExchangeViewModel.DeleteImportFileCommand.Execute(null);
            }

            // The step image is updated before the completion page is shown, matching the final
            // state.
            UpdateImage(exportingDataImage, image);
            NavigateToCompletionPage(state, title);
        }

        /// <summary>
        /// Event handling to prevent the navigation to a previous page.
        /// </summary>
        /// <param name="sender">The event invoker.</param>
        /// <param name="e">The event arguments.</param>
        private void OnWizardPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            // Backward navigation is refused on every page, independent of the AllowBack settings
            // made in the constructor.
            if (e != null && e.Direction == DevExpress.XtraWizard.Direction.Backward)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Event handling for the selection of next wizard page.
        /// </summary>
        /// <param name="sender">The event invoker.</param>
        /// <param name="e">The event arguments.</param>
        private void OnWizardNextButtonClick(object sender, WizardCommandButtonClickEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Next is only handled on the selection page. The exchange is started here, and the
            // wizard then moves on to the communication page.
            if (e.Page == this.pageInstrumentSelection)
            {
                if (this._selectedInstrument != null)
                {
                    // Data exchange with selected instrument.
                    if (this._gdtAssistantMode == GdtAssistantMode.Fetch)
                    {
                        StartDataDownload();
                    }
                    else
                    {
                        UploadRequestedPatientsToInstrument();
                    }
                }
                else
                {
                    // Without a selected instrument, the Next click is marked handled so the
                    // wizard does not move to the communication page.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Event handling to customize the command buttons.
        /// </summary>
        /// <param name="sender">The event invoker.</param>
        /// <param name="e">The event args.</param>
        private void OnCustomizeWizardCommandButtons(object sender, CustomizeCommandButtonsEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            if (this._refreshInstrumentsButton != null)
            {
                // The button sits 20 pixels from the left on the same height as the Next button.
                // This is reapplied whenever the wizard lays out its buttons.
                this._refreshInstrumentsButton.Location = new Point(20, e.NextButton.Location.Y);
                this._refreshInstrumentsButton.Visible = gdtWizardControl.SelectedPage == this.pageInstrumentSelection;
            }


            e.PrevButton.Visible = false;
            // Cancel is hidden only on the completion page, where Finish is the only way out.
            e.CancelButton.Visible = !(gdtWizardControl.SelectedPage == this.pageCompletion);

            if (!e.CancelButton.Visible)
            {
                // Relocate the finish button into the region of the hided cancel button.
                int x = e.CancelButton.Location.X + e.CancelButton.Size.Width - e.FinishButton.Size.Width;
                e.FinishButton.Location = new Point(x, e.FinishButton.Location.Y);
            }
        }

        /// <summary>
        /// Enables the requested wizard page.
        /// </summary>
        /// <param name="wizzardPage">The wizard control.</param>
        private void RouteToWizardPage(BaseWizardPage wizzardPage)
        {
            // Off the UI thread, the page change is queued. It then runs after the title, image
            // and label updates queued just before it in NavigateToCompletionPage.
            if (gdtWizardControl.InvokeRequired)
            {
                gdtWizardControl.BeginInvoke(new MethodInvoker(delegate
                {
                    this.gdtWizardControl.SelectedPage = wizzardPage;
                }
                                )
                );
            }
            else
            {
                this.gdtWizardControl.SelectedPage = wizzardPage;
            }
        }

        /// <summary>
        /// Updates the state image to the desired picture.
        /// </summary>
        /// <param name="imageControl">
        /// The control that contains the image.
        /// </param>
        /// <param name="image">
        /// The image.
        /// </param>
        private static void UpdateImage(PictureEdit imageControl, Bitmap image)
        {
            if (imageControl == null)
            {
                return;
            }

            // Failures while setting the image, such as a BeginInvoke on a control without a
            // handle, are logged and not rethrown.
            try
            {
                if (imageControl.InvokeRequired)
                {
                    imageControl.BeginInvoke(new MethodInvoker(() =>
                    {
                        imageControl.Image = image;
                    }));
                }
                else
                {
                    imageControl.Image = image;
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Updates the label.
        /// </summary>
        /// <param name="labelControl">The label control.</param>
        /// <param name="text">The text to show.</param>
        private static void UpdateLabel(LabelControl labelControl, string text)
        {
            if (labelControl == null)
            {
                return;
            }

            try
            {
                if (labelControl.InvokeRequired)
                {
                    labelControl.BeginInvoke(new MethodInvoker(() =>
                    {
                        labelControl.Text = text;
                    }));
                }
                else
                {
                    labelControl.Text = text;
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Updates the label.
        /// </summary>
        /// <param name="labelControl">The label control.</param>
        /// <param name="eventInformation">A collection of <see cref="EventInformation"/> objects to be appended.</param>
        private static void UpdateLabel(LabelControl labelControl, ObservableCollection<EventInformation> eventInformation)
        {
            if (labelControl == null)
            {
                return;
            }

            // The entries are joined without a separator and built on the calling thread, so the
            // label receives that snapshot. Example: texts "A" and "B" give "AB".
            string text = string.Empty;
            foreach (EventInformation i in eventInformation)
            {
                text += i.Text;
            }

            try
            {
                if (labelControl.InvokeRequired)
                {
                    labelControl.BeginInvoke(new MethodInvoker(() =>
                    {
                        labelControl.Text = text;
                    }));
                }
                else
                {
                    labelControl.Text = text;
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Updates the wizard completion page.
        /// </summary>
        /// <param name="completionWizardPage">The completion wizard control.</param>
        /// <param name="title">The title for the copletion page.</param>
        private static void UpdatePageTitle(CompletionWizardPage completionWizardPage, string title)
        {
            if (completionWizardPage == null)
            {
                return;
            }

            try
            {
                if (completionWizardPage.InvokeRequired)
                {
                    completionWizardPage.BeginInvoke(new MethodInvoker(() =>
                    {
                        completionWizardPage.Text = title;
                    }));
                }
                else
                {
                    completionWizardPage.Text = title;
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Reloads the instrument list.
        /// </summary>
        /// <param name="e">The event args.</param>
        private void RefreshInstrumentList(NotifyCollectionChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Only additions are mirrored. Removals and resets leave the list as it is; the list
            // is emptied by InitializeInstrumentSelectionPage before each search.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                IList items = e.NewItems;
                if (items == null)
                {
                    return;
                }

                // Add selectable content for each instrument.
                foreach (Type1077Instrument newInstrument in items)
                {
                    if (newInstrument == null)
                    {
                        continue;
                    }

                    bool addNewItem = true;

                    // Reject already available items.
                    foreach (ListViewItem instrumentEntry in instrumentSelectionBox.Items)
                    {
                        // The check keeps an instrument that is announced again from appearing
                        // twice. Equality is decided by the instrument's Equals, not by its serial
                        // number.
                        if (instrumentEntry != null && instrumentEntry.Tag != null &&
                            instrumentEntry.Tag.Equals(newInstrument))
                        {
                            addNewItem = false;
                        }
                    }

                    if (addNewItem)
                    {
                        // Initialize new instrument entry.
                        ListViewItem newInstrumentEntry = new ListViewItem
                        {
                            Text = string.Format("{0} \n(Serial {1})", newInstrument.Name, newInstrument.SerialNumber),
                            Tag = newInstrument,
                            ImageKey = newInstrument.Name
                        };

                        // Add new instrument content for display.
                        if (newInstrument.Image != null && instrumentSelectionBox.LargeImageList.Images != null &&
                            !instrumentSelectionBox.LargeImageList.Images.ContainsKey(newInstrument.Name))
                        {
                            instrumentSelectionBox.LargeImageList.Images.Add(newInstrument.Name, newInstrument.Image);
                        }

                        instrumentSelectionBox.Items.Add(newInstrumentEntry);
                    }
                }
            }
        }

        /// <summary>
        /// Initializes the instrument selection page.
        /// </summary>
        private void InitializeInstrumentSelectionPage()
        {
            Action upadateSelectionPage = () =>
            {
                if (instrumentSelectionBox != null)
                {
                    instrumentSelectionBox.Clear();
                    // A fresh 32x32 image list replaces the old one, so images from an earlier
                    // search are dropped together with the items.
                    instrumentSelectionBox.LargeImageList = new ImageList
                    {
                        ImageSize = new Size(32, 32)
                    };
                }

                pageInstrumentSelection.AllowNext = false;
                _refreshInstrumentsButton.Enabled = false;
            };

            if (instrumentSelectionBox.InvokeRequired)
            {
                instrumentSelectionBox.BeginInvoke(upadateSelectionPage);
            }
            else
            {
                upadateSelectionPage();
            }
        }

        /// <summary>
        /// Creates the status view associated with the wizard page to define ending status.
        /// </summary>
        /// <param name="state">The finalization state.</param>
        /// <param name="completionMessage">The message to display instead of completion page details.</param>
        /// <param name="eventLog">The eventlog to display instead of a specified completion message.</param>
        private void NavigateToCompletionPage(FinalState state, string completionMessage, EventLog eventLog = null)
        {
            string title;
            Bitmap image;
            switch (state)
            {
                case FinalState.Ok:
                    title = Resources.GDTAssistant_DataExchangeComplete;
                    image = Resources.GN_OperationSuccessfully;
                    break;
                case FinalState.Abort:
                    title = Resources.GDTAssistant_AbortDataExchange;
                    image = Resources.GN_OperationFailed;
                    break;
                // Error and any other value share the failure title and image.
                default:
                    title = Resources.GDTAssistant_GDTDataExchangeFailed;
                    image = Resources.GN_OperationFailed;
                    break;
            }

            UpdatePageTitle(this.pageCompletion, title);
            UpdateImage(this.completionImage, image);
            // When an event log is given, its entries replace completionMessage on the label.
            if (eventLog == null)
            {
                UpdateLabel(this.completionLabel, completionMessage);
            }
            else
            {
                UpdateLabel(this.completionLabel, eventLog.EventInformations);
            }

            RouteToWizardPage(pageCompletion);
        }

        /// <summary>
        /// Event handling for an attempt to cancel the wizzard.
        /// </summary>
        /// <param name="sender">The event invoker.</param>
        /// <param name="e">The arguments of the event.</param>
        private void OnCancelClicked(object sender, CancelEventArgs e)
        {
            // Nothing in this class resets the flag. Only the first click acts, and any later
            // Cancel click does nothing here. The flag also gates the work in
            // CancelInstrumentSelection and CancelInstrumentCommunication.
            if (!this._isCancelDataExchangeRequested)
            {
                _isCancelDataExchangeRequested = true;
                // The two page checks are independent. On the welcome or completion page, a Cancel
                // click only sets the flag.
                if (gdtWizardControl.SelectedPage == this.pageInstrumentSelection)
                {
                    // User wants to cancel instrument selection.
                    this.CancelInstrumentSelection();
                }

                if (gdtWizardControl.SelectedPage == this.pageInstrumentCommunication)
                {
                    // User wants to cancel instrument communication.
                    this.CancelInstrumentCommunication();
                }
            }
        }

        /// <summary>
        /// Event handling for an attempt to finish the wizzard.
        /// </summary>
        /// <param name="sender">The event invoker.</param>
        /// <param name="e">The arguments of the event.</param>
        private void OnFinishClicked(object sender, CancelEventArgs e)
        {
            // Collect eventlog information of the corresponding operation.
            if (_dataExchangeViewModel.EventLog != null)
            {
                // The view model's log is merged into the form's own log, which
                // SubscribeProgressInformation created.
                EventLogHelper.Add(_eventLog, _dataExchangeViewModel.EventLog);
            }

            this.UnsubscribeProgressInformation(_dataExchangeViewModel);
            Close();
        }


        /// <summary>
        /// Subscribes the progress information.
        /// </summary>
        /// <param name="provider">The type of type IProvideProgressInformation.</param>
        public void SubscribeProgressInformation(IProvideProgressInformation provider)
        {
            if (provider == null)
            {
                return;
            }

            // Each subscription starts a new, empty event log and replaces the previous one.
            this._eventLog = EventLogHelper.Create();
      }

        /// <summary>
        /// Unsubscribes from the progress information.
        /// </summary>
        /// <param name="provider">The type of type IProvideProgressInformation.</param>
        public void UnsubscribeProgressInformation(IProvideProgressInformation provider)
        {
        }

        /// <summary>
        /// Creates an new instance of <see cref="AssistantForm" /> to concern with gdt fetch and upload operations.
        /// </summary>
        /// <returns>
        /// An instance of type <see cref="AssistantForm" />
        /// </returns>
        /// <remarks>
        /// Initialization for all required classes.
        /// </remarks>
        public static AssistantForm CreateGdtDataExchangeAssistantForm()
        {
            // The GDT and Noah forms differ only in the data exchange view model. Both share one
            // dialog service between the form and the instrument view model.
            return new AssistantForm(new GdtDataExchangeViewModel(),
                                     new InstrumentDataExchangeViewModel(UserInterfaceManager.Instance.DialogService,
                                                                         new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                                                                         new UnitOfWorkFactory<IType1077Context>(Type1077Context.Create)),
                                     UserInterfaceManager.Instance.DialogService);
        }

        /// <summary>
        /// Creates an new instance of <see cref="AssistantForm" />to concern with noah fetch and upload operations.
        /// </summary>
        /// <returns>
        /// An instance of type <see cref="AssistantForm" />
        /// </returns>
        /// <remarks>
        /// Initialization for all required classes.
        /// </remarks>
        public static AssistantForm CreateNoahAssistantForm()
        {
            return new AssistantForm(new NoahDataExchangeViewModel(new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create)),
                                     new InstrumentDataExchangeViewModel(UserInterfaceManager.Instance.DialogService,
                                                                         new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                                                                         new UnitOfWorkFactory<IType1077Context>(Type1077Context.Create)),
                                     UserInterfaceManager.Instance.DialogService);
        }

        /// <summary>
        /// Cleans the used resources up.
        /// </summary>
        /// <param name="disposing">Indicator, if the managed resources will be released.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the components.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistantForm));
            this.gdtWizardControl = new DevExpress.XtraWizard.WizardControl();
            this.pageWelcome = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.pageInstrumentSelection = new DevExpress.XtraWizard.WizardPage();
            this.pageCompletion = new DevExpress.XtraWizard.CompletionWizardPage();
            this.completionText = new DevExpress.XtraEditors.LabelControl();
            this.completionLabel = new DevExpress.XtraEditors.LabelControl();
            this.completionImage = new DevExpress.XtraEditors.PictureEdit();
            this.pageInstrumentCommunication = new DevExpress.XtraWizard.WizardPage();
            this.layoutControlExchanging = new DevExpress.XtraLayout.LayoutControl();
            this.exportingDataImage = new DevExpress.XtraEditors.PictureEdit();
            this.receivingDataImage = new DevExpress.XtraEditors.PictureEdit();
            this.waitingForInstrumentImage = new DevExpress.XtraEditors.PictureEdit();
            this.sendingDataImage = new DevExpress.XtraEditors.PictureEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutSendingDataImage = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutWaitingForInstrumentImage = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutReceivingDataImage = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutExportingDataImage = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.instrumentSelectionBox = new System.Windows.Forms.ListView();
            ((System.ComponentModel.ISupportInitialize)(this.gdtWizardControl)).BeginInit();
            this.gdtWizardControl.SuspendLayout();
            this.pageInstrumentSelection.SuspendLayout();
            this.pageCompletion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.completionImage.Properties)).BeginInit();
            this.pageInstrumentCommunication.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlExchanging)).BeginInit();
            this.layoutControlExchanging.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exportingDataImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivingDataImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waitingForInstrumentImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sendingDataImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutSendingDataImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutWaitingForInstrumentImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutReceivingDataImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutExportingDataImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // gdtWizardControl
            // 
            this.gdtWizardControl.Controls.Add(this.pageWelcome);
            this.gdtWizardControl.Controls.Add(this.pageInstrumentSelection);
            this.gdtWizardControl.Controls.Add(this.pageCompletion);
            this.gdtWizardControl.Controls.Add(this.pageInstrumentCommunication);
            resources.ApplyResources(this.gdtWizardControl, "gdtWizardControl");
            this.gdtWizardControl.Name = "gdtWizardControl";
            this.gdtWizardControl.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.pageWelcome,
            this.pageInstrumentSelection,
            this.pageInstrumentCommunication,
            this.pageCompletion});
            this.gdtWizardControl.WizardStyle = DevExpress.XtraWizard.WizardStyle.WizardAero;
            // 
            // pageWelcome
            // 
            this.pageWelcome.Name = "pageWelcome";
            resources.ApplyResources(this.pageWelcome, "pageWelcome");
            // 
            // pageInstrumentSelection
            // 
            this.pageInstrumentSelection.Controls.Add(this.instrumentSelectionBox);
            this.pageInstrumentSelection.Name = "pageInstrumentSelection";
            resources.ApplyResources(this.pageInstrumentSelection, "pageInstrumentSelection");
            // 
            // pageCompletion
            // 
            this.pageCompletion.Controls.Add(this.completionText);
            this.pageCompletion.Controls.Add(this.completionLabel);
            this.pageCompletion.Controls.Add(this.completionImage);
            this.pageCompletion.Name = "pageCompletion";
            resources.ApplyResources(this.pageCompletion, "pageCompletion");
            // 
            // completionText
            // 
            resources.ApplyResources(this.completionText, "completionText");
            this.completionText.Name = "completionText";
            // 
            // completionLabel
            // 
            resources.ApplyResources(this.completionLabel, "completionLabel");
            this.completionLabel.Name = "completionLabel";
            // 
            // completionImage
            // 
            resources.ApplyResources(this.completionImage, "completionImage");
            this.completionImage.Name = "completionImage";
            this.completionImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // 
            // pageInstrumentCommunication
            // 
            this.pageInstrumentCommunication.Controls.Add(this.layoutControlExchanging);
            this.pageInstrumentCommunication.Name = "pageInstrumentCommunication";
            resources.ApplyResources(this.pageInstrumentCommunication, "pageInstrumentCommunication");
            // 
            // layoutControlExchanging
            // 
            this.layoutControlExchanging.Controls.Add(this.exportingDataImage);
            this.layoutControlExchanging.Controls.Add(this.receivingDataImage);
            this.layoutControlExchanging.Controls.Add(this.waitingForInstrumentImage);
            this.layoutControlExchanging.Controls.Add(this.sendingDataImage);
            resources.ApplyResources(this.layoutControlExchanging, "layoutControlExchanging");
            this.layoutControlExchanging.Name = "layoutControlExchanging";
            this.layoutControlExchanging.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControlExchanging.Root = this.layoutControlGroup1;
            // 
            // exportingDataImage
            // 
            resources.ApplyResources(this.exportingDataImage, "exportingDataImage");
            this.exportingDataImage.Name = "exportingDataImage";
            this.exportingDataImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.exportingDataImage.Properties.NullText = resources.GetString("exportingDataImage.Properties.NullText");
            this.exportingDataImage.Properties.PictureAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.exportingDataImage.StyleController = this.layoutControlExchanging;
            // 
            // receivingDataImage
            // 
            resources.ApplyResources(this.receivingDataImage, "receivingDataImage");
            this.receivingDataImage.Name = "receivingDataImage";
            this.receivingDataImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.receivingDataImage.Properties.ErrorImage = global::QuareVel.DataExchange.GDT.Assistant.WindowsForms.Properties.Resources.GN_OperationFailed;
            this.receivingDataImage.Properties.InitialImage = global::QuareVel.DataExchange.GDT.Assistant.WindowsForms.Properties.Resources.GN_OperationRunning;
            this.receivingDataImage.Properties.NullText = resources.GetString("receivingDataImage.Properties.NullText");
            this.receivingDataImage.Properties.PictureAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.receivingDataImage.StyleController = this.layoutControlExchanging;
            // 
            // waitingForInstrumentImage
            // 
            resources.ApplyResources(this.waitingForInstrumentImage, "waitingForInstrumentImage");
            this.waitingForInstrumentImage.Name = "waitingForInstrumentImage";
            this.waitingForInstrumentImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.waitingForInstrumentImage.Properties.ErrorImage = global::QuareVel.DataExchange.GDT.Assistant.WindowsForms.Properties.Resources.GN_OperationFailed;
            this.waitingForInstrumentImage.Properties.InitialImage = global::QuareVel.DataExchange.GDT.Assistant.WindowsForms.Properties.Resources.GN_OperationRunning;
            this.waitingForInstrumentImage.Properties.NullText = resources.GetString("waitingForInstrumentImage.Properties.NullText");
            this.waitingForInstrumentImage.Properties.PictureAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.waitingForInstrumentImage.StyleController = this.layoutControlExchanging;
            // 
            // sendingDataImage
            // 
            resources.ApplyResources(this.sendingDataImage, "sendingDataImage");
            this.sendingDataImage.Name = "sendingDataImage";
            this.sendingDataImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.sendingDataImage.Properties.ErrorImage = global::QuareVel.DataExchange.GDT.Assistant.WindowsForms.Properties.Resources.GN_OperationFailed;
            this.sendingDataImage.Properties.InitialImage = global::QuareVel.DataExchange.GDT.Assistant.WindowsForms.Properties.Resources.GN_OperationRunning;
            this.sendingDataImage.Properties.NullText = resources.GetString("sendingDataImage.Properties.NullText");
            this.sendingDataImage.Properties.PictureAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.sendingDataImage.StyleController = this.layoutControlExchanging;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutSendingDataImage,
            this.emptySpaceItem1,
            this.layoutWaitingForInstrumentImage,
            this.layoutReceivingDataImage,
            this.layoutExportingDataImage,
            this.emptySpaceItem2});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(430, 175);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutSendingDataImage
            // 
            resources.ApplyResources(this.layoutSendingDataImage, "layoutSendingDataImage");
            this.layoutSendingDataImage.Control = this.sendingDataImage;
            this.layoutSendingDataImage.Location = new System.Drawing.Point(0, 0);
            this.layoutSendingDataImage.Name = "layoutSendingDataImage";
            this.layoutSendingDataImage.Size = new System.Drawing.Size(190, 24);
            this.layoutSendingDataImage.TextLocation = DevExpress.Utils.Locations.Right;
            this.layoutSendingDataImage.TextSize = new System.Drawing.Size(155, 13);
            // 
            // emptySpaceItem1
            // 
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 96);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(410, 59);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutWaitingForInstrumentImage
            // 
            resources.ApplyResources(this.layoutWaitingForInstrumentImage, "layoutWaitingForInstrumentImage");
            this.layoutWaitingForInstrumentImage.Control = this.waitingForInstrumentImage;
            this.layoutWaitingForInstrumentImage.Location = new System.Drawing.Point(0, 24);
            this.layoutWaitingForInstrumentImage.Name = "layoutWaitingForInstrumentImage";
            this.layoutWaitingForInstrumentImage.Size = new System.Drawing.Size(190, 24);
            this.layoutWaitingForInstrumentImage.TextLocation = DevExpress.Utils.Locations.Right;
            this.layoutWaitingForInstrumentImage.TextSize = new System.Drawing.Size(155, 13);
            // 
            // layoutReceivingDataImage
            // 
            resources.ApplyResources(this.layoutReceivingDataImage, "layoutReceivingDataImage");
            this.layoutReceivingDataImage.Control = this.receivingDataImage;
            this.layoutReceivingDataImage.Location = new System.Drawing.Point(0, 48);
            this.layoutReceivingDataImage.Name = "layoutReceivingDataImage";
            this.layoutReceivingDataImage.Size = new System.Drawing.Size(190, 24);
            this.layoutReceivingDataImage.TextLocation = DevExpress.Utils.Locations.Right;
            this.layoutReceivingDataImage.TextSize = new System.Drawing.Size(155, 13);
            // 
            // layoutExportingDataImage
            // 
            resources.ApplyResources(this.layoutExportingDataImage, "layoutExportingDataImage");
            this.layoutExportingDataImage.Control = this.exportingDataImage;
            this.layoutExportingDataImage.Location = new System.Drawing.Point(0, 72);
            this.layoutExportingDataImage.Name = "layoutExportingDataImage";
            this.layoutExportingDataImage.Size = new System.Drawing.Size(190, 24);
            this.layoutExportingDataImage.TextLocation = DevExpress.Utils.Locations.Right;
            this.layoutExportingDataImage.TextSize = new System.Drawing.Size(155, 13);
            // 
            // emptySpaceItem2
            // 
            resources.ApplyResources(this.emptySpaceItem2, "emptySpaceItem2");
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(190, 0);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(220, 96);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // instrumentSelectionBox
            // 
            resources.ApplyResources(this.instrumentSelectionBox, "instrumentSelectionBox");
            this.instrumentSelectionBox.Name = "instrumentSelectionBox";
            this.instrumentSelectionBox.UseCompatibleStateImageBehavior = false;
            // 
            // AssistantForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gdtWizardControl);
            this.Name = "AssistantForm";
            ((System.ComponentModel.ISupportInitialize)(this.gdtWizardControl)).EndInit();
            this.gdtWizardControl.ResumeLayout(false);
            this.pageInstrumentSelection.ResumeLayout(false);
            this.pageCompletion.ResumeLayout(false);
            this.pageCompletion.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.completionImage.Properties)).EndInit();
            this.pageInstrumentCommunication.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlExchanging)).EndInit();
            this.layoutControlExchanging.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.exportingDataImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivingDataImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waitingForInstrumentImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sendingDataImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutSendingDataImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutWaitingForInstrumentImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutReceivingDataImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutExportingDataImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Gets or sets the control for the wizard window.
        /// </summary>
        private WizardControl gdtWizardControl;

        /// <summary>
        /// Gets or sets the welcome page of the wizard control.
        /// </summary>
        private WelcomeWizardPage pageWelcome;

        /// <summary>
        /// Gets or sets the instrument selection page of the wizard control.
        /// </summary>
        private WizardPage pageInstrumentSelection;

        /// <summary>
        /// Gets or sets the completion page of the wizard control.
        /// </summary>
        private CompletionWizardPage pageCompletion;

        /// <summary>
        /// Gets or sets the instrument communication page of the wizard control.
        /// </summary>
        private WizardPage pageInstrumentCommunication;

        /// <summary>
        /// Gets or sets the layout for the exchanging page.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControl layoutControlExchanging;

        /// <summary>
        /// Gets or sets the sending data pictureedit control.
        /// </summary>
        private PictureEdit sendingDataImage;

        /// <summary>
        /// Gets or sets the basic layoutgroup for the exchanging page.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;

        /// <summary>
        /// Gets or sets the sendingdata layoutitem.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutSendingDataImage;

        /// <summary>
        /// Gets or sets an empty space layout item for up alignment.
        /// </summary>
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

        /// <summary>
        /// Gets or sets the exportingdata pictureedit control.
        /// </summary>
        private PictureEdit exportingDataImage;

        /// <summary>
        /// Gets or sets the receivingdata pictureedit control.
        /// </summary>
        private PictureEdit receivingDataImage;

        /// <summary>
        /// Gets or sets the waitingforinstrument pictureedit control.
        /// </summary>
        private PictureEdit waitingForInstrumentImage;

        /// <summary>
        /// Gets or sets the waitingforinstrument layoutitem.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutWaitingForInstrumentImage;

        /// <summary>
        /// Gets or sets the receivingdata layoutitem.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutReceivingDataImage;

        /// <summary>
        /// Gets or sets the exportingdata layoutitem.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutExportingDataImage;

        /// <summary>
        /// Gets or sets an empty space layout item for up alignment.
        /// </summary>
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;

        /// <summary>
        /// The labelcontrol to display status messages on the completion page.
        /// </summary>
        private LabelControl completionLabel;

        /// <summary>
        /// The pictureedit control to display a status image on the completion page.
        /// </summary>
        private PictureEdit completionImage;

        /// <summary>
        /// The labelcontrol to display text messages on the completion page.
        /// </summary>
        private LabelControl completionText;

        /// <summary>
        /// The listview for showing all available and connected instruments.
        /// </summary>
        private System.Windows.Forms.ListView instrumentSelectionBox;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
