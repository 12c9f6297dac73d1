/*
 * Provides an upload command that sends a list of patients to an instrument, and a cancel command
 * that stops that upload. The upload reads the instrument, the patients and an optional event log
 * from a CommandParameterSet. For tracking-member instruments it drops patients that are managed
 * by the tracking system, and on firmware builds above 7470 it checks whether the device is ready.
 * It then turns the patients into a byte array with DataTransformationService, sends it through
 * PatientDataUploadService, and on those firmware builds sends two closing commands. The two
 * commands share the _isUploadingData flag and the cancellation token source. Progress from both
 * services is passed on through Progressing, and each outcome is reported on
 * DataExchangeCommandCompletionChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using QuareVel.DataPersistence;
using QuareVel.Type1077.Model;
using QuareVel.Type1077.DataPackage;
using System.Diagnostics.Contracts;
using QuareVel.UserInterface;
using System.Collections.ObjectModel;
using QuareVel.ViewModel;
using QuareVel.DataExchange;
using QuareVel.Logging;
using QuareVel.Exception;
using QuareVel.Tap;
using QuareVel.PatientManagement;
using QuareVel.Contracts.Command;
using PatientType = QuareVel.PatientManagement.PatientType;
using QuareVel.PersistenceLayer;
using System.Threading;
using QuareVel.Type1077.Properties;
using QuareVel.Type1077.Service;
using QuareVel.Type1077.InstrumentCommand;
using QuareVel.Events;
using QuareVel.InstrumentManagement;

namespace QuareVel.Type1077.ViewModel {
    /// <summary>
    /// The class meets IProvideProgressInformation through the Progressing event, which the upload
    /// attaches to each service it creates.
    /// </summary>
    public class InstrumentDataUploadViewModel : ViewModelBase, IProvideProgressInformation {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);
        private UnitOfWork _context;

        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private ICommand _uploadInstrumentDataCommand;
        private ICommand _cancelUploadInstrumentDataCommand;

        private CancellationTokenSource _cancellationTokenSource;
        private CancellationToken _cancellationToken;

        private bool _isUploadingData;

        public UnitOfWork Context {
            get {
                return _context;
            }

            // The field is assigned before Register runs, so if registration throws, the new unit
            // of work is still stored; the error is logged and then rethrown. A null value fails
            // inside Register and goes through the same path.
            set {
                try {
                    _context = value;
                    _context.Register(_applicationContextFactory);
                } catch (System.Exception ex) {
                    Logger.Error(ex, "Failure while setting context for plugin {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds the factory from ApplicationModelContext.Create for callers that do not supply
        /// one.
        /// </summary>
        public InstrumentDataUploadViewModel()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create)) {}

        public InstrumentDataUploadViewModel(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory) {
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null, "applicationContextFactory != null");

            _applicationContextFactory = applicationContextFactory;
        }

        public ICommand UploadInstrumentDataCommand {
            get {
                // The command is created once and cached, and this cached instance is the command
                // object passed in every completion notification the upload raises.
                return _uploadInstrumentDataCommand ?? (_uploadInstrumentDataCommand = new RelayCommand(UploadInstrumentData,
                                                                                                         IsUploadInstrumentDataCommandAvailable));
            }
        }

        /// <summary>
        /// The command is available only when no upload is running and both parameters are present,
        /// the instrument has a communication port, and the patient collection holds at least one
        /// entry.
        /// </summary>
        private bool IsUploadInstrumentDataCommandAvailable(object obj) {
            var commandParameters = obj as CommandParameterSet;

            if (commandParameters == null) {
                return false;
            }
            if (_isUploadingData) {
                return false;
            }

            Instrument instrument;
            ObservableCollection<Patient> patients;
            if (commandParameters.Get("Instrument", out instrument) && commandParameters.Get("Patients", out patients)) {
                if (instrument == null || instrument.CommunicationPort == null || patients == null) {
                    return false;
                }

                if (patients.Any()) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The method is async void, so every failure after setup is caught below and reported as
        /// an event instead of being thrown to the caller. If a required parameter is missing, it
        /// returns before the flag is set and raises no notification.
        /// </summary>
        private async void UploadInstrumentData(object obj) {
            Contract.Requires<ArgumentNullException>(obj != null, "obj != null");

            Type1077Instrument instrument = null;
            IEnumerable<Patient> patients;
            EventLog eventLog = null;

            var commandParameters = obj as CommandParameterSet;
            if (commandParameters == null || !commandParameters.Get("Instrument", out instrument) ||
                !commandParameters.Get("Patients", out patients) || instrument == null || patients == null) {
                return;
            }
            // The event log parameter is optional; when it gives null, a new log is created below.
            commandParameters.Get("EventLog", out eventLog);

            // Each upload gets a new token source, and the token is kept in a field so the catch
            // block can tell whether a cancel was requested.
            _cancellationTokenSource = new CancellationTokenSource();
            _cancellationToken = _cancellationTokenSource.Token;

            // The flag is set before the try so that the finally block always clears it, and while
            // it is set the upload command reports itself as unavailable.
            _isUploadingData = true;

            try {
                Context = new UnitOfWork();

                if (eventLog == null) {
                    EventLog = EventLogHelper.Create();
                } else {
                    EventLog = eventLog;
                }

                // Filtering runs only when at least one patient is managed by the tracking system.
                // For example, with [tracked A, local B, null], A is logged as skipped, B is kept
                // and the null entry is dropped. When no patient is tracked, the list passes
                // through unchanged, nulls included.
                if (instrument.IsTrackingMember()) {
                    if (patients.Any(p => p.EPatientType == PatientType.ManagedByTrackingSystem)) {
                        List<Patient> patientsToUpload = new List<Patient>();
                        foreach(var patient in patients) {
                            if (patient != null) {
                                if (patient.EPatientType == PatientType.ManagedByTrackingSystem) {
                                    var name = patient.ContactOfPatient == null ? string.Empty : patient.ContactOfPatient.FullName;
                                    EventLogHelper.Add(EventLog, EventSeverity.Information,
                                        String.Format(Type1077.Properties.Resources.InstrumentPatientDataUpload_SkippedPatientUploadBecausePathTrack, name, patient.PatientRecordNumber));
                                }
                                else {
                                    patientsToUpload.Add(patient);
                                }
                            }
                            
                        }
                        patients = patientsToUpload;
                    }
                }

                BinaryInstrumentCommand command = null;
                if (instrument.FirmwareBuildNumber > 7470) {
                    command = InstrumentCommands.DeviceReady;
                    Type1077CommandExecutionHelper.ExecuteCommand(instrument, command, _cancellationToken, EventLog);
                    // Only replies longer than five bytes are checked; the status is the last two
                    // bytes, read in the platform byte order by BitConverter, so an 8-byte reply
                    // uses indexes 6 and 7.
                    if (command.ReceivedPayloadData.Count > 5) {
                        var deviceReadyStatus = BitConverter.ToUInt16(command.ReceivedPayloadData.ToArray(), command.ReceivedPayloadData.Count - 2);
                        command.ReceivedPayloadData.Clear();
                        // A status of zero, or any value other than the two handled here, lets the
                        // upload go on; the two handled values end it as Cancelled without raising
                        // an exception.
                        if (deviceReadyStatus != 0) {
                            switch ((CommandResultStatus)deviceReadyStatus) {
                                case CommandResultStatus.DEVICE_BUSY:
                                    EventLogHelper.Add(EventLog, EventSeverity.Information, Resources.InstrumentPatientDataUpload_Device_Busy);
                                    RaiseDataUploadStatusChanged(_uploadInstrumentDataCommand, CommandCompletionStatus.Cancelled);
                                    _isUploadingData = false;
                                    return;

                                case CommandResultStatus.NOT_LOGGED_IN:
                                    EventLogHelper.Add(EventLog, EventSeverity.Information, Resources.InstrumentPatientDataUpload_Not_Logged_In);
                                    RaiseDataUploadStatusChanged(_uploadInstrumentDataCommand, CommandCompletionStatus.Cancelled);
                                    _isUploadingData = false;
                                    return;
                            }
                        }
                    }
                }

                byte[] data = null;
                var transformationService = new DataTransformationService();
                try {
                    // The handler value is captured at the moment of subscription, and the finally
                    // block detaches it again even if the transform fails or is cancelled.
                    transformationService.Progressing += Progressing;
                    data = await transformationService.TransformAsync(patients, EventLog, _cancellationToken);
                } finally {
                    transformationService.Progressing -= Progressing;
                }
                // A missing or empty result becomes an exception, so the catch below reports it as
                // Failed, or as Cancelled if a cancel was requested in the meantime.
                if (data == null || data.Length == 0) {
                    EventLogHelper.Add(EventLog, EventSeverity.Error, "No data for upload available.");
                    throw ExceptionFactory.Instance.CreateException<InvalidOperationException>();
                }

                var service = new PatientDataUploadService();
                try {
                    service.Progressing += Progressing;
                    await service.UploadDataAsync(instrument, data, EventLog, _cancellationToken);
                } finally {
                    service.Progressing -= Progressing;
                }

                // These follow-up commands are sent only after the upload call has returned
                // without throwing; AppSet gets a two-byte zero value as its argument.
                if (instrument.FirmwareBuildNumber > 7470) {
                    command = InstrumentCommands.LastPatient;
                    Type1077CommandExecutionHelper.ExecuteCommand(instrument, command, _cancellationToken, EventLog);

                    command = InstrumentCommands.AppSet;
                    Type1077CommandExecutionHelper.ExecuteCommand(instrument, command, _cancellationToken, EventLog, BitConverter.GetBytes((UInt16)0));
                }

                RaiseDataUploadStatusChanged(_uploadInstrumentDataCommand, CommandCompletionStatus.Completed);
            } catch (System.Exception) {
                if (_cancellationToken.IsCancellationRequested) {
                    EventLogHelper.Add(EventLog, EventSeverity.Error, Resources.InstrumentPatientDataUpload_Cancelled);
                    RaiseDataUploadStatusChanged(_uploadInstrumentDataCommand, CommandCompletionStatus.Cancelled);
                } else {
                    EventLogHelper.Add(EventLog, EventSeverity.Error, Resources.InstrumentPatientDataUpload_UploadFailure);
                    RaiseDataUploadStatusChanged(_uploadInstrumentDataCommand, CommandCompletionStatus.Failed);
                }
            } finally {
                _isUploadingData = false;
            }
        }

        public ICommand CancelUploadInstrumentDataCommand {
            get {
                return _cancelUploadInstrumentDataCommand ?? (_cancelUploadInstrumentDataCommand = new RelayCommand(CancelUploadInstrumentData,
                                                                                                                 IsCancelUploadInstrumentDataCommandAvailable));
            }
        }

        /// <summary>
        /// Cancel is available only while an upload runs and its source exists and has not yet been
        /// cancelled.
        /// </summary>
        private bool IsCancelUploadInstrumentDataCommandAvailable(object obj) {
            if (_isUploadingData && _cancellationTokenSource != null && _cancellationTokenSource.IsCancellationRequested == false) {
                return true;
            }
            return false;
        }

        private void CancelUploadInstrumentData(object obj) {
            try {
                // Cancelling the source also marks the token kept in the field, which is why the
                // upload's catch block reports Cancelled.
                if (_cancellationTokenSource != null && _cancellationToken != null) {
                    _cancellationTokenSource.Cancel();
                }
            } finally {
                // Clearing the source in finally leaves cancel unavailable for the rest of this
                // upload; the next upload creates a new source.
                _cancellationTokenSource = null;
            }
        }

        public event EventHandler<ProgressingEventArgs> Progressing;


        public EventHandler<NotifyCommandCompletionEventArgs> DataExchangeCommandCompletionChanged;
        /// <summary>
        /// Each handler is started through BeginInvoke with no callback, so it runs off the calling
        /// thread and this method returns without waiting for any of them.
        /// </summary>
        private void RaiseDataUploadStatusChanged(ICommand command, CommandCompletionStatus commandCompletionStatus) {
            if (DataExchangeCommandCompletionChanged != null) {
                foreach (EventHandler<NotifyCommandCompletionEventArgs> handler in DataExchangeCommandCompletionChanged.GetInvocationList()) {
                    handler.BeginInvoke(this, 
                        new NotifyCommandCompletionEventArgs(command, commandCompletionStatus), 
                        null, null);
                }
            }
        }
    }
}
