/*
 * Runs a GDT exchange with an instrument without a user interface, as a chain of event handlers
 * where each step starts when the previous one reports completion, and any failure or cancel ends
 * the application. The constructor attaches the handlers and picks a mode from the command-line
 * keys. It then waits for the first idle moment to load the command-line parameters. A successful
 * load starts the instrument search. The selected instrument then either receives the requested
 * test patients or, in fetch mode, has its data downloaded and exported to GDT. The selected
 * instrument and the mode are the state shared between the steps.
 */
using System;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows.Forms;
using QuareVel.DataPersistence;
using QuareVel.InstrumentManagement;
using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.Type1077.PersistenceLayer;
using QuareVel.Type1077.ViewModel;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using QuareVel.DataExchange;
using QuareVel.Contracts.Command;
using QuareVel.SystemConfiguration;
using QuareVel.Tap;

namespace QuareVel.DataExchange.GDT.Assistant.WindowsForms
{
    public class SilentModeAssistant
    {
        /// <summary>
        /// Carries the loaded command-line parameters, the requested test patients, the export
        /// result set and the event log from one step to the next.
        /// </summary>
        private readonly GdtDataExchangeViewModel _gdtViewModel;

        private readonly InstrumentDataExchangeViewModel _instrumentDataExchangeViewModel;

        /// <summary>
        /// Handlers only test for Fetch, so UploadWaitFetch (the default when no mode key is given)
        /// and Upload both take the upload path.
        /// </summary>
        private enum GdtAssistantMode
        {
            UploadWaitFetch = 0,
            Upload = 1,
            Fetch = 2
        }

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.GdtAssistant);

        /// <summary>
        /// Cleared at the start of every search result; still null after the search means there is
        /// nothing to talk to and the application exits.
        /// </summary>
        private IClient _selectedInstrument;

        private GdtAssistantMode _gdtAssistantMode;

        #region constructor

        /// <summary>
        /// Builds both view models from the UI manager's dialog service and unit-of-work factories
        /// for the application and Type1077 contexts.
        /// </summary>
        public SilentModeAssistant()
            : this(new GdtDataExchangeViewModel(), new InstrumentDataExchangeViewModel(UserInterfaceManager.Instance.DialogService, new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<IType1077Context>(Type1077Context.Create)))
        {
        }

        private SilentModeAssistant(GdtDataExchangeViewModel gdtViewModel, InstrumentDataExchangeViewModel instrumentDataExchangeViewModel)
        {
            // Either missing view model fails the precondition with an ArgumentNullException.
            Contract.Requires<ArgumentNullException>(gdtViewModel != null);
            Contract.Requires<ArgumentNullException>(instrumentDataExchangeViewModel != null);
            _gdtViewModel = gdtViewModel;
            // Handlers are attached before any command is executed, so no completion event can be
            // raised before a handler is listening.
            _gdtViewModel.CommandProcessingChanged += OnGdtViewModelCommandChanged;
            _gdtViewModel.ExportCompleted += OnExportCompleted;

            _instrumentDataExchangeViewModel = instrumentDataExchangeViewModel;
            _instrumentDataExchangeViewModel.IsAsync = false;
            _instrumentDataExchangeViewModel.InstrumentSearchCompleted += OnInstrumentSearchCompleted;
            // Search, download and upload cancellations all share one handler that exits the
            // application.
            _instrumentDataExchangeViewModel.InstrumentSearchCanceled += OnAnyCancelOrProblem;
            _instrumentDataExchangeViewModel.DataDownloadCompleted += OnDataDownloadCompleted;
            _instrumentDataExchangeViewModel.DataDownloadCanceled += OnAnyCancelOrProblem;
            _instrumentDataExchangeViewModel.DataUploadCompleted += OnDataUploadCompleted;
            _instrumentDataExchangeViewModel.DataUploadCanceled += OnAnyCancelOrProblem;

            _gdtAssistantMode = GdtAssistantMode.UploadWaitFetch;
            // "upload" is checked first, so if both keys are present the mode is Upload.
            if (SystemConfigurationManager.Instance.CommandLineArguments.Keys.Contains("upload"))
            {
                _gdtAssistantMode = GdtAssistantMode.Upload;
            }
            else if (SystemConfigurationManager.Instance.CommandLineArguments.Keys.Contains("fetch"))
            {
                _gdtAssistantMode = GdtAssistantMode.Fetch;
            }

            _selectedInstrument = null;
            // The first step is deferred until the message loop is running and idle.
            Application.Idle += OnApplicationIdle;
        }
        #endregion

        #region method OnApplicationIdle(object sender, EventArgs e)

        /// <summary>
        /// Invoked once the application becomes idle.
        /// Starts loading the command line parameters.
        /// </summary>
        private void OnApplicationIdle(object sender, EventArgs e)
        {
            // Idle fires repeatedly, so the handler detaches itself first and the parameter load
            // is started only once.
            Application.Idle -= OnApplicationIdle;
            _gdtViewModel.LoadCommandLineParametersCommand.Execute(null);
        }

        /// <summary>
        /// Invoked when a command of the GDT view model completed.
        /// Starts the instrument search after the command line parameters were loaded successfully,
        /// otherwise exits the application.
        /// </summary>
        private void OnGdtViewModelCommandChanged(object sender, NotifyCommandCompletionEventArgs e)
        {
            // Null arguments are ignored and the application keeps running.
            if (e == null)
                return;
            // Only the parameter load moves the flow forward; completion of any other GDT command
            // ends the application.
            if (e.Command == _gdtViewModel.LoadCommandLineParametersCommand)
            {
                // Any status other than Completed exits instead of searching.
                if (e.Status == CommandCompletionStatus.Completed)
                {
                    _instrumentDataExchangeViewModel.SearchConnectedInstrumentsCommand.Execute(null);
                }
                else
                {
                    Application.Exit();
                }
            }
            else
            {
                Application.Exit();
            }
        }

        #endregion


        #region method OnInstrumentSearchCompleted(object sender, EventArgs e)

        /// <summary>
        /// Invoked when the instrument search is completed.
        /// </summary>
        private void OnInstrumentSearchCompleted(object sender, EventArgs e)
        {
            _selectedInstrument = null;

            // A null list leaves the selection null, which leads to an exit below.
            if (_instrumentDataExchangeViewModel.ConnectedInstruments != null)
            {
                // The first instrument is the default, and a numeric "serial" argument replaces it
                // when an instrument matches; if none matches, or the argument is missing or not
                // numeric, the first instrument stays selected.
                _selectedInstrument = _instrumentDataExchangeViewModel.ConnectedInstruments.FirstOrDefault();
                string parameter;
                int serial;
                if (SystemConfigurationManager.Instance.CommandLineArguments.TryGetValue("serial", out parameter) && Int32.TryParse(parameter, out serial))
                {
                    // finde gewünschtes Gerät
                    foreach (var i in _instrumentDataExchangeViewModel.ConnectedInstruments)
                    {
                        Int32 instrumentSerial = 0;
                        // A serial number that fails to parse leaves 0 here, and numbers compare
                        // as integers, so "serial=1234" matches an instrument reporting "01234".
                        Int32.TryParse(i.SerialNumber, out instrumentSerial);
                        if (serial == instrumentSerial)
                        {
                            _selectedInstrument = i;
                            break;
                        }
                    }

                }
            }

            // Fetch downloads from the instrument; both other modes upload the patients taken from
            // the GDT import.
            if (_selectedInstrument != null)
            {
                // loading of patients is performed when command line parameters are loaded
                if (_gdtAssistantMode == GdtAssistantMode.Fetch)
                {
                    StartDataDownload();
                }
                else
                {
                    UploadGdtPatientsToInstrument();
                }
            }
            else
            {
                Application.Exit();
            }
        }
        #endregion

        #region method UploadGdtPatientsToInstrument()
        /// <summary>
        /// Uploads the loaded GDT patients to the connected instrument.
        /// </summary>
        private void UploadGdtPatientsToInstrument()
        {
            try
            {
                // The upload command reads the instrument and patients under the keys "Instrument"
                // and "Patients".
                var patients = _gdtViewModel.RequestedTestPatients;
                CommandParameterSet parameter = new CommandParameterSet();
                parameter.Add("Instrument", _selectedInstrument);
                parameter.Add("Patients", patients);
                _instrumentDataExchangeViewModel.UploadInstrumentDataCommand.Execute(parameter);
            }
            catch (System.Exception exception)
            {
                // Any exception while preparing or running the upload is logged and ends the
                // application.
                Logger.Error(exception);
                Application.Exit();
            }
        }
        #endregion

        #region method OnDataUploadCompleted(object sender, EventArgs e)

        /// <summary>
        /// In both non-fetch modes the run ends here, after removing the processed import file when
        /// the command allows it.
        /// </summary>
        private void OnDataUploadCompleted(object sender, EventArgs e)
        {
            // da die GDT-Datei verarbeitet ist, kann sie gelöscht werden
            if (_gdtViewModel.DeleteImportFileCommand.CanExecute(null))
                _gdtViewModel.DeleteImportFileCommand.Execute(null);

            Application.Exit();
        }
        #endregion


        /// <summary>
        /// Start data download
        /// </summary>
        private void StartDataDownload()
        {
            // Start the data download
            _instrumentDataExchangeViewModel.DownloadInstrumentDataCommand.Execute(_selectedInstrument);
            
        }

        /// <summary> 
        /// Used to synchronize GDT interface 
        /// </summary> 
        private void OnDataDownloadCompleted(object sender, EventArgs e)
        {
            // Export data to GDT
            ExportReceivedInstrumentDataToGdt();
        }

        /// <summary>
        /// Exports the instrument data into GDT string 
        /// </summary>
        private void ExportReceivedInstrumentDataToGdt()
        {
            // Any exception during the export is logged and ends the application.
            try
            {
                // Pass the received data as export result
                _gdtViewModel.ExportResultSet = _instrumentDataExchangeViewModel.RecentDataExchangeResultSet;

                // Start export command 
                CommandParameterSet commandParameters = new CommandParameterSet();
                // The GDT view model itself is given as the data exchange source, and the selector
                // names the new audiology test information of the selected patient.
                commandParameters.Add("DataExchangeSource", _gdtViewModel);
                commandParameters.Add("FileName", string.Empty);
                commandParameters.Add("SourceSelector", PatientDataExchangeSourceSelectors.NewAudiologyTestInformationSelectedPatient);
                if (!_gdtViewModel.NoahCall)
                {
                    _gdtViewModel.ExportDataCommand.Execute(commandParameters);
                }
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception);
                Application.Exit();
            }
        }

        #region method OnExportCompleted(object sender, EventArgs e)
        /// <summary>
        /// Method invoked when the export command completed.
        /// In fetch mode the import file is deleted; afterwards the application exits.
        /// </summary>
        /// <param name="sender">just a parameter</param>
        /// <param name="e">just a parameter</param>
        private void OnExportCompleted(object sender, EventArgs e)
        {
            // A missing event log is replaced by a new one holding an error entry, so the error
            // query below always has a log to read.
            var eventLog = _gdtViewModel.EventLog;
            
            if (eventLog == null)
            {
                eventLog = QuareVel.Events.EventLogHelper.Create();
                QuareVel.Events.EventLogHelper.Add(eventLog, QuareVel.Events.EventSeverity.Error, "Event log is undefined.", null);
            }

            // Determine error messages
            var errorMessages = QuareVel.Events.EventLogHelper.Entries(eventLog, QuareVel.Events.EventSeverity.Error).ToList();
            bool hasError = errorMessages.Any();
            

            // Remove transfered file and signal completion
            if (_gdtAssistantMode == GdtAssistantMode.Fetch)
            {
                // Only fetch mode deletes the import file here; the upload path deletes it in
                // OnDataUploadCompleted instead.
                if (_gdtViewModel.DeleteImportFileCommand.CanExecute(null))
                    _gdtViewModel.DeleteImportFileCommand.Execute(null);
            }

            Application.Exit();
        }
        #endregion

        #region method OnCancelOrProblem(object sender, EventArgs e)

        /// <summary>
        /// Serves every cancel event of the instrument view model; the application exits without
        /// deleting the import file.
        /// </summary>
        private void OnAnyCancelOrProblem(object sender, EventArgs e)
        {
            Application.Exit();
        }

        #endregion
    }
}
