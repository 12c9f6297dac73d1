/*
 * Loads GDT examination requests and exposes the patients they contain, either from a file named
 * by the "load" command-line argument or, when a "noah" argument is present, from a local named
 * pipe. LoadCommandLineParametersCommand fills _gdtImportTokens and RequestedTestPatients and
 * reports each outcome through CommandProcessingChanged instead of a return value.
 * GetDataExchangeSource later reads the same tokens to give the exporter its patient ids, mapped
 * through ExportResultSet when one is set. AdaptExporter must be called in pairs around an export,
 * because it swaps in the GDT spool folder and then restores the saved one.
 * DeleteImportFileCommand removes the file the last load used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuareVel.Tap;
using System.Windows.Input;
using QuareVel.Contracts.Command;
using QuareVel.PatientManagement;
using QuareVel.FileSystem;
using QuareVel.PatientManagement.DataExchange;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataExchange.Contracts.ViewModels;
using QuareVel.DataExchange.Tokens;
using QuareVel.Events;
using System.Threading;
using QuareVel.DataExchange.Description;
using System.IO.Pipes;
using System.IO;
using QuareVel.Logging;
using QuareVel.SystemConfiguration;
using QuareVel.DataExchange.Properties;
using QuareVel.UserInterface;
using System.Windows;
using MessageBox = System.Windows.Forms.MessageBox;


namespace QuareVel.DataExchange.GDT
{
    #region GdtDataExchangeViewModel

    public class GdtDataExchangeViewModel : FileDataExchangeViewModel, IDataExchangeViewModel, IProvideDataExchangeSource, IProvideProgressInformation
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);
        /// <summary>
        /// Holds the exporter's own spool folder between the before-export and after-export calls
        /// of AdaptExporter; it is only meaningful once the before call has run.
        /// </summary>
        private string _savedSpoolFolder;

        private ICommand _loadGdtCommandLineParametersCommand;
        private ICommand _delteGdtImportFileCommand;
        private string _gdtImportFile;
        /// <summary>
        /// Set for the whole run of a load, so the load command reports itself unavailable and
        /// cannot be started again while it runs.
        /// </summary>
        private bool _isParsingGdtDataFile;
        private bool _isGdtFileDeletionInProgress;
        /// <summary>
        /// Tokens from the most recent load. They are cleared at the start of each load and read
        /// again by GetDataExchangeSource, so a failed load leaves no patient ids behind.
        /// </summary>
        private IEnumerable<DataExchangeTokenSet> _gdtImportTokens;
        private IEnumerable<Patient> _requestedTestPatients = null;
        private bool _noahCall;
        /// <summary>
        /// Each pipe helper replaces this with a newly opened pipe, so it always refers to the last
        /// pipe opened.
        /// </summary>
        private NamedPipeClientStream pipeStream;
        /// <summary>
        /// The load path writes this through the "load" argument, and the delete command deletes
        /// whatever path it holds.
        /// </summary>
        public string GdtImportFile
        {
            get { return _gdtImportFile; }
            set { _gdtImportFile = value; }
        }

        public IEnumerable<Patient> RequestedTestPatients
        {
            get { return _requestedTestPatients; }
        }

        public DataExchangeResultSet ExportResultSet { get; set; }

        public bool NoahCall
        {
            get { return _noahCall; }
        }

        public ICommand LoadCommandLineParametersCommand
        {
            // Both commands are created lazily on first access and then reused, so every caller
            // and every event compares against the same instance.
            get { return _loadGdtCommandLineParametersCommand ?? (_loadGdtCommandLineParametersCommand = new RelayCommand(LoadGdtCommandLineParameters, IsLoadGdtCommandLineParametersAvailable)); }
        }

        public ICommand DeleteImportFileCommand
        {
            get { return _delteGdtImportFileCommand ?? (_delteGdtImportFileCommand = new RelayCommand(DeleteGdtImportFile, IsDeleteGdtImportFileAvailable)); }
        }

        public event EventHandler<NotifyCommandCompletionEventArgs> CommandProcessingChanged;

        /// <summary>
        /// These explicit interface members forward to the base class, so interface callers see the
        /// same event log, export command and ExportCompleted subscribers as the base class.
        /// </summary>
        EventLog IDataExchangeViewModel.EventLog
        {
            get
            {
                return base.EventLog;
            }
        }

        ICommand IDataExchangeViewModel.ExportDataCommand
        {
            get { return base.ExportDataCommand; }
        }

        event EventHandler<EventArgs> IDataExchangeViewModel.ExportCompleted
        {
            add
            {
                base.ExportCompleted += value;
            }

            remove
            {
                base.ExportCompleted -= value;
            }
        }

        #region Constructor ...

        public GdtDataExchangeViewModel()
        {
            SetupDataExchangeSourceSelectors(false);
        }

        #endregion

        #region FileDataExchangeViewModel ...

        /// <summary>
        /// The export goes through a new GdtDataExchangeManager whose callback points back at this
        /// view model only while the exchange runs. The filename argument is not read here.
        /// </summary>
        protected override void ExportSelectedEntities(string filename, DataExchangeSourceSelector dataExchangeSourceSelector, CancellationTokenSource cancellationTokenSource)
        {
            GdtDataExchangeManager dataExchangeManager = new GdtDataExchangeManager();

            try
            {
                dataExchangeManager.CallBack = OnExporterRequestedDataExchange;
                dataExchangeManager.StartDataExchange(dataExchangeSourceSelector, EventLog);
            }
            catch (System.Exception ex)
            {
                EventLogHelper.Add(EventLog, EventSeverity.Error, string.Format(QuareVel.Properties.AppResources.Export_FailureWhileExportingData, ex.Message), ex);
                // On failure the error goes into the event log, and the token source is cancelled
                // so the surrounding export operation can see that this export did not finish.
                cancellationTokenSource.Cancel();
            }
            finally
            {
                // Clearing the callback on every exit, including failures, leaves the manager with
                // no reference to this view model.
                dataExchangeManager.CallBack = null;
            }
        }

        protected override void AdaptExporter(PatientDataExchangeManager exchangeManager, bool beforeExport)
        {
            if (beforeExport)
            {
                // The exporter's current folder is saved before being overwritten, because the
                // after-export call restores it from this field.
                _savedSpoolFolder = exchangeManager.SpoolFolder;
                var gdtConfigurationManager = new GdtConfigurationManager();

                var gdtConfiguration = gdtConfigurationManager.Configuration;
                // With no GDT configuration the spool folder becomes an empty string rather than
                // null.
                exchangeManager.SpoolFolder = gdtConfiguration == null ? string.Empty : gdtConfiguration.SpoolFolder;
            }
            else
            {
                exchangeManager.SpoolFolder = _savedSpoolFolder;
            }
        }
        #endregion

        #region LoadGdtCommandLineParameters ...

        private bool IsLoadGdtCommandLineParametersAvailable(object obj)
        {
            return !_isParsingGdtDataFile;
        }

        /// <summary>
        /// Each return path and each caught exception raises exactly one Completed or Failed event
        /// for this command. The finally block always clears the busy flag, even on an early
        /// return.
        /// </summary>
        private void LoadGdtCommandLineParameters(object obj)
        {
            try
            {
                _isParsingGdtDataFile = true;

                // Previous results are dropped first, so listeners never see patients from an
                // earlier load after a failed one.
                _gdtImportTokens = null;
                _requestedTestPatients = null;

                // Read the command line argument. GDT import expects the path to a valid GDT data file being available on disk.

                if (SystemConfigurationManager.Instance.CommandLineArguments == null)
                {
                    RaiseCommandProcessingChangedEvent(LoadCommandLineParametersCommand, CommandCompletionStatus.Failed, DataExchangeResources.GDT_NoGdtFileParametrized);
                    return;
                }

                // Only the presence of the "noah" key matters, not its value; when it is present
                // the pipe path is taken and "load" is never looked at.
                _noahCall = SystemConfigurationManager.Instance.CommandLineArguments.ContainsKey("noah");
                if(_noahCall)
                {
                    try
                    {                       
                        var request = new GdtExaminationRequest6302();
                        
                        // This changes the encoding on the shared parser instance, so any later
                        // parse through GdtParser.Instance also uses UTF-8.
                        GdtParser.Instance.Encoding = Encoding.UTF8;
                        // Sends the request line "getGdtDataStream" over the pipe and parses the
                        // reply straight from the pipe stream.
                        _gdtImportTokens = GdtParser.Instance.Parse(getNoahDataStream("getGdtDataStream"));

                        // No data available for import . inform caller and exit processing.
                        if (_gdtImportTokens == null || !_gdtImportTokens.Any())
                        {
                            RaiseCommandProcessingChangedEvent(LoadCommandLineParametersCommand, CommandCompletionStatus.Failed, string.Format(DataExchangeResources.GDT_ParameterFileEmpty, _gdtImportFile));
                            return;
                        }

                        _requestedTestPatients = GdtDataExchangeHelper.CreateInstrumentPatients(_gdtImportTokens);

                        // Successfully read the GDT file data, pass results back to caller.
                        RaiseCommandProcessingChangedEvent(LoadCommandLineParametersCommand, CommandCompletionStatus.Completed);
                    }
                    catch (System.Exception ex)
                    {
                        // On the pipe path a failure shows a message box, is logged and raises a
                        // Failed event, so listeners get a completion notice.
                        MessageBox.Show(ex.Message);
                        Logger.Error(ex, "Failed to open or read named pipe");
                        RaiseCommandProcessingChangedEvent(LoadCommandLineParametersCommand, CommandCompletionStatus.Failed, ex.Message);
                    }
                }
                else
                {                 
                    // A missing "load" key is reported as Failed with the same message used when
                    // there are no arguments at all.
                    if (!SystemConfigurationManager.Instance.CommandLineArguments.TryGetValue("load", out _gdtImportFile))
                    {
                        RaiseCommandProcessingChangedEvent(LoadCommandLineParametersCommand, CommandCompletionStatus.Failed, DataExchangeResources.GDT_NoGdtFileParametrized);
                        return;
                    }

                    // Though a command line argument had been sent, the path describes a non-existing file. Processing can not proceed.
                    if (!FileSystemHelper.DoesFileExist(_gdtImportFile))
                    {
                        RaiseCommandProcessingChangedEvent(LoadCommandLineParametersCommand, CommandCompletionStatus.Failed, string.Format(DataExchangeResources.GDT_ParamterFileDoesNotExist, _gdtImportFile));
                        return;
                    }

                    try
                    {
                        // Load data and tokenize.
                        _gdtImportTokens = GdtDataExchangeManager.Import(_gdtImportFile);

                        // No data available for import . inform caller and exit processing.
                        if (_gdtImportTokens == null || !_gdtImportTokens.Any())
                        {
                            RaiseCommandProcessingChangedEvent(LoadCommandLineParametersCommand, CommandCompletionStatus.Failed, string.Format(DataExchangeResources.GDT_ParameterFileEmpty, _gdtImportFile));
                            return;
                        }

                        // Patients are built only from a non-empty token set. A file with no
                        // tokens ends as Failed and leaves RequestedTestPatients null.
                        _requestedTestPatients = GdtDataExchangeHelper.CreateInstrumentPatients(_gdtImportTokens);

                        // Successfully read the GDT file data, pass results back to caller.
                        RaiseCommandProcessingChangedEvent(LoadCommandLineParametersCommand, CommandCompletionStatus.Completed);
                    }
                    catch (System.Exception ex)
                    {
                        Logger.Error(ex, "Failure while parsing GDT data from file {0}.", _gdtImportFile);
                        RaiseCommandProcessingChangedEvent(LoadCommandLineParametersCommand, CommandCompletionStatus.Failed, ex.Message);
                    }
                }
            }
            finally
            {
                _isParsingGdtDataFile = false;
            }
        }

        #endregion

        #region DeleteImportFileCommand ...

        /// <summary>
        /// Deletion is offered only when no delete is running, a path is set, and the file still
        /// exists on disk; for example, the command is unavailable before any successful file load.
        /// </summary>
        private bool IsDeleteGdtImportFileAvailable(object obj)
        {
            return !_isGdtFileDeletionInProgress && !string.IsNullOrEmpty(_gdtImportFile) && FileSystemHelper.DoesFileExist(_gdtImportFile);
        }

        private void DeleteGdtImportFile(object obj)
        {
            try
            {
                _isGdtFileDeletionInProgress = true;
                FileSystemHelper.DeleteFile(_gdtImportFile, true);
                RaiseCommandProcessingChangedEvent(DeleteImportFileCommand, CommandCompletionStatus.Completed);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, string.Format("Failure while deleting GDT data file {0}.", _gdtImportFile));
                // Unlike the load command, a failed delete sends no additional info; the exception
                // details go only to the log.
                RaiseCommandProcessingChangedEvent(DeleteImportFileCommand, CommandCompletionStatus.Failed);
            }
            finally
            {
                _isGdtFileDeletionInProgress = false;
            }
        }
        #endregion

        #region IProvideDataExchangeSource ...

        /// <summary>
        /// Returns the patient ids found in the loaded tokens under the single key "Patients". When
        /// ExportResultSet is set, each id is replaced by the Patient reference it resolves to, and
        /// duplicates are removed; two imported ids resolving to the same stored patient therefore
        /// produce one entry.
        /// </summary>
        public Dictionary<string, List<Guid>> GetDataExchangeSource(DataExchangeSourceSelector dataExchangeSourceSelector)
        {
            var ids = GdtDataExchangeManager.GetPatientIds(_gdtImportTokens);

            List<Guid> realIds;
            if (ExportResultSet == null)
            {
                realIds = ids;
            }
            else
            {
                var patientMergeRegister = new DataExchangeResultSetImporterParameter<Patient>(ExportResultSet);
                realIds = ids.Select(id => patientMergeRegister.GetReference(typeof(Patient), id)).Distinct().ToList();
            }

            return new Dictionary<string, List<Guid>>
            {
                { "Patients", realIds }
            };
        }

        #endregion

        /// <summary>
        /// Does nothing without subscribers. Otherwise each handler is started on its own with
        /// BeginInvoke, so the caller does not wait and handlers run on thread-pool threads. UI
        /// listeners must marshal back to their own thread, and all handlers share one event-args
        /// instance.
        /// </summary>
        private void RaiseCommandProcessingChangedEvent(ICommand command, CommandCompletionStatus commandStatus, string additionalInfo = null)
        {
            if (CommandProcessingChanged != null)
            {
                try
                {
                    var commandStatusChangedEventArgs = new NotifyCommandCompletionEventArgs(command, commandStatus, additionalInfo);
                    foreach (EventHandler<NotifyCommandCompletionEventArgs> handler in CommandProcessingChanged.GetInvocationList())
                        handler.BeginInvoke(this, commandStatusChangedEventArgs, null, null);
                }
                catch (System.Exception ex)
                {
                    // Only failures while starting the handlers are caught here; exceptions thrown
                    // inside a handler occur on its own thread later.
                    Logger.Error(ex, "A failure occurred while information listeners about a command status. Command {0}, Status: {1}, Additional Info: {2}", command, commandStatus.ToString(), additionalInfo);
                }
            }
        }

        /// <summary>
        /// Connects to the named pipe on the local machine, writes the request as one line, and
        /// reads exactly one reply line. The reply is turned into bytes with the reader's current
        /// encoding, decoded as UTF-8, and the pipe is disposed before returning.
        /// </summary>
        private string getNoahData(string s)
        {
            // Open named Pipe Client
            
            pipeStream = new NamedPipeClientStream(
                    ".",
                    "B8BA37E884F74E1A97EF7A705E2F9FE9",
                    PipeDirection.InOut,
                    PipeOptions.Asynchronous
                );

            // Connect throws a TimeoutException if no pipe server accepts within 1000
            // milliseconds; the load command's catch block turns that into a Failed event.
            pipeStream.Connect(1000);
            var writer = new StreamWriter(pipeStream) { AutoFlush = true };

            writer.WriteLine(s);
            // WaitForPipeDrain is not supported on every platform; where it throws
            // PlatformNotSupportedException the request is sent without waiting for the server to
            // read it.
            try { pipeStream.WaitForPipeDrain(); } catch (PlatformNotSupportedException) { }

            var sr = new StreamReader(pipeStream);
            var bytes = sr.CurrentEncoding.GetBytes(sr.ReadLine());
            var answer = Encoding.UTF8.GetString(bytes, 0, bytes.Length);

            pipeStream.Dispose();

            return answer;
        }

        /// <summary>
        /// Performs the same connect-and-request handshake as getNoahData but returns the reader's
        /// underlying pipe stream instead of reading a line. The pipe is still open on return, so
        /// the caller consumes the whole reply from it.
        /// </summary>
        private System.IO.Stream getNoahDataStream(string s)
        {
            // Open named Pipe Client
            
            pipeStream = new NamedPipeClientStream(
                    ".",
                    "B8BA37E884F74E1A97EF7A705E2F9FE9",
                    PipeDirection.InOut,
                    PipeOptions.Asynchronous
                );

            pipeStream.Connect(1000);
            
            
            var writer = new StreamWriter(pipeStream) { AutoFlush = true };
            

            writer.WriteLine(s);
            try { pipeStream.WaitForPipeDrain(); } catch (PlatformNotSupportedException) { }

            var sr = new StreamReader(pipeStream);
            return sr.BaseStream;
        }
    }

    #endregion
}
