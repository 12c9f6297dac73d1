/*
 * A view model that runs an instrument set-up sequence against a Type1077 instrument and lets the
 * user cancel it, through two relay commands. The upload checks that the device is ready and then
 * uploads the client configuration. It then goes on to firmware, speech licenses, speech files and
 * storage synchronization, and finally reboots the instrument. The upload and cancel methods share
 * a cancellation source and token, plus the _isConfiguringInstrument and _doReboot flags. Each
 * service's Progressing event is forwarded to this object's subscribers, and the outcome of a run
 * goes to DataExchangeCommandCompletionChanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using QuareVel.DataExchange;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;
using QuareVel.Tap;
using QuareVel.Contracts.Command;
using QuareVel.SystemConfiguration;
using QuareVel.InstrumentManagement;
using QuareVel.InstrumentManagement.FirmwareManagement;
using QuareVel.InstrumentManagement.LicenseManagement;
using QuareVel.InstrumentManagement.SpeechFileManagement;
using QuareVel.Type1077.InstrumentCommand;
using QuareVel.Type1077.PersistenceLayer;
using QuareVel.Type1077.Service;
using QuareVel.Type1077.DataPackage;
using QuareVel.Type1077.Properties;
using QuareVel.UserInterface;
using QuareVel.ViewModel;

namespace QuareVel.Type1077.ViewModel
{
    public class InstrumentConfigurationViewModel : ViewModelBase, IProvideProgressInformation
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        /// <summary>
        /// Unit of work held by the Context property; its setter registers both context factories
        /// on each new value.
        /// </summary>
        private UnitOfWork _context;
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private readonly UnitOfWorkFactory<IType1077Context> _type1077ContextFactory;
        #region private commands
        private ICommand _uploadInstrumentConfigurationCommand;
        private ICommand _cancelUploadInstrumentConfigurationCommand;
        #endregion private commands

        /// <summary>
        /// Each service used during an upload gets the handlers subscribed here at the moment it is
        /// wired up, so handlers added after that point miss that service's progress.
        /// </summary>
        public event EventHandler<ProgressingEventArgs> Progressing;

        /// <summary>
        /// Created anew by each upload and cleared by the cancel command; its non-null,
        /// not-yet-cancelled state is what enables the cancel command.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Copy of the source's token, used by every service call and by the catch block. Because
        /// it is a copy, it still reports cancellation after the cancel command has set the source
        /// field to null. It is reset to CancellationToken.None when a run ends.
        /// </summary>
        private CancellationToken _cancellationToken;
        /// <summary>
        /// True while an upload is running, which disables the upload command so a second run
        /// cannot overlap.
        /// </summary>
        private bool _isConfiguringInstrument;
        /// <summary>
        /// Decides whether the finally block of an upload reboots the instrument; only the early
        /// exits for a busy or not-logged-in device clear it.
        /// </summary>
        private bool _doReboot = false;

        /// <summary>
        /// Receives the upload command and its final status (Completed, Cancelled or Failed) once
        /// per upload run that passes the instrument and serial number checks.
        /// </summary>
        public EventHandler<NotifyCommandCompletionEventArgs> DataExchangeCommandCompletionChanged;

        /// <summary>
        /// Gets or sets the Context.
        /// </summary>
        /// <value>
        /// The Context.
        /// </value>
        public UnitOfWork Context
        {
            get 
            {
                return _context;
            }
            set
            {
                // If the value is null, the Register call throws. The exception is logged with
                // this type's name and rethrown, after the field has already been overwritten.
                try
                {
                    _context = value;
                    _context.Register(_applicationContextFactory);
                    _context.Register(_type1077ContextFactory);
                }
                catch (System.Exception exc)
                {
                    Logger.Error(exc, "Failure while setting context for plugin {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        public ICommand UploadInstrumentConfigurationCommand
        {
            get
            {
                // Created on first access and reused afterwards, so the status events always carry
                // this same command instance.
                return _uploadInstrumentConfigurationCommand ??
                       (_uploadInstrumentConfigurationCommand = new RelayCommand(UploadInstrumentConfigurationAsync, IsUploadInstrumentConfigurationCommandAvailable));
            }
        }

        public ICommand CancelUploadInstrumentConfigurationCommand
        {
            get
            {
                return _cancelUploadInstrumentConfigurationCommand ??
                       (_cancelUploadInstrumentConfigurationCommand = new RelayCommand(CancelUploadInstrumentConfiguration, IsCancelUploadInstrumentConfigurationCommandAvailable));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentConfigurationViewModel"/> class.
        /// </summary>
        public InstrumentConfigurationViewModel()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                   new UnitOfWorkFactory<IType1077Context>(Type1077Context.Create))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentConfigurationViewModel"/> class.
        /// </summary>
        /// <param name="applicationContextFactory">The context factory.</param>
        /// <exception cref="ArgumentNullException"><paramref name="applicationContextFactory"/> is null.</exception>
        public InstrumentConfigurationViewModel(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<IType1077Context> type1077ContextFactory)
        {
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null, "applicationContextFactory != null");
            Contract.Requires<ArgumentNullException>(type1077ContextFactory != null, "type1077ContextFactory != null");

            _applicationContextFactory = applicationContextFactory;
            _type1077ContextFactory = type1077ContextFactory;
        }

        #region UploadInstrumentConfigurationCommand

        private bool IsUploadInstrumentConfigurationCommandAvailable(object obj)
        {
            // Enabled only when no upload is running, the parameter is an Instrument with a
            // communication port, and the current token is not cancelled. Between runs the token
            // is CancellationToken.None, so that last test passes.
            var instrument = obj as Instrument;
            if (_isConfiguringInstrument) return false;
            if ((instrument != null) && (instrument.CommunicationPort != null))
            {
                Contract.Assume(_cancellationToken != null);
                if (_cancellationToken.IsCancellationRequested)
                    return false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Declared async void, so the command caller does not await it and every outcome is
        /// reported through the completion event. Anything that is not a Type1077Instrument, or has
        /// an empty serial number, is ignored without raising that event.
        /// </summary>
        private async void UploadInstrumentConfigurationAsync(object obj)
        {
            Contract.Requires<ArgumentNullException>(obj != null, "obj != null");

            var type1077 = obj as Type1077Instrument;
            if ((type1077 != null) &&
                (!string.IsNullOrEmpty(type1077.SerialNumber)))
            {
                // A fresh source for each run, so a cancellation from an earlier run does not
                // affect this one.
                _cancellationTokenSource = new CancellationTokenSource();
                _cancellationToken = _cancellationTokenSource.Token;
                Context = new UnitOfWork();
                // Replaces EventLog with a new one, which every step below and the final reboot
                // write into.
                EventLog = EventLogHelper.Create();
                // Set before the try block, so that failures and cancellations also lead to a
                // reboot in the finally block.
                _doReboot = true;

                try
                {
                    _isConfiguringInstrument = true;

                    // The services below get this local unit of work, not the one just assigned to
                    // Context.
                    var context = new UnitOfWork();

                    // The devices > 7470 are able to check we are logged in
                    BinaryInstrumentCommand deviceReadyCommand = null;
                    // For example, build 7471 runs the device-ready check and build 7470 skips it.
                    if (type1077.FirmwareBuildNumber > 7470)
                    {
                        deviceReadyCommand = InstrumentCommands.DeviceReady;
                        Type1077CommandExecutionHelper.ExecuteCommand(type1077, deviceReadyCommand, _cancellationToken, EventLog);
                        // A reply needs at least six payload bytes to carry a status. The last two
                        // bytes are read as a UInt16 in the machine's byte order; with eight bytes
                        // the status is read at offset 6.
                        if (deviceReadyCommand.ReceivedPayloadData.Count > 5)
                        {
                            var error = BitConverter.ToUInt16(deviceReadyCommand.ReceivedPayloadData.ToArray(), deviceReadyCommand.ReceivedPayloadData.Count - 2);
                            deviceReadyCommand.ReceivedPayloadData.Clear();
                            // Only a busy device or a missing login stops the run. Any other
                            // non-NONE status falls through and the sequence continues.
                            if (error != (ushort)CommandResultStatus.NONE)
                            {
                                switch ((CommandResultStatus)error)
                                {
                                    case CommandResultStatus.DEVICE_BUSY:
                                        EventLogHelper.Add(EventLog, EventSeverity.Information, Resources.InstrumentPatientDataUpload_Device_Busy);
                                        RaiseDataDownloadStatusChanged(_uploadInstrumentConfigurationCommand, CommandCompletionStatus.Cancelled);
                                        _doReboot = false;
                                        // Returning from inside the try still runs the finally
                                        // block, which clears _isConfiguringInstrument and resets
                                        // the token. Because _doReboot is false, no reboot is
                                        // sent.
                                        return;
                                    case CommandResultStatus.NOT_LOGGED_IN:
                                        EventLogHelper.Add(EventLog, EventSeverity.Information, Resources.InstrumentPatientDataUpload_Not_Logged_In);
                                        RaiseDataDownloadStatusChanged(_uploadInstrumentConfigurationCommand, CommandCompletionStatus.Cancelled);
                                        _doReboot = false;
                                        return;
                                }
                            }
                        }
                    }

                    if (type1077.IsTrackingMember())
                    {
                        // On PathTrack members the configuration upload is skipped
                        EventLogHelper.Add(EventLog, EventSeverity.Information, Resources.InstrumentConfiguration_SkippedUploadBecausePathTrack);
                    }
                    else
                    {
                        byte[] data = null;
                        var acquisitionService = new ConfigurationAcquisitionService();
                        try
                        {
                            acquisitionService.Progressing += Progressing;
                            acquisitionService.Context = context;
                            // For Senti and Vero class devices, only the device configuration is
                            // sent, plus users when user management is set to Yes.
                            // All other sections are turned off.
                            if (type1077.IsSentiOrVeroClassInstrument())
                            {
                                acquisitionService.DoProvideUsers = SystemConfigurationManager.Instance.DoUserManagementOnInstrument == UserManagementOnInstrument.Yes;
                                acquisitionService.DoProvideInstrumentConfiguration = true;
                                acquisitionService.DoProvideTrackingRoles = false;
                                acquisitionService.DoProvidePatientFields = false;
                                acquisitionService.DoProvideFacilities = false;
                                acquisitionService.DoProvideLocationTypes = false;
                                acquisitionService.DoProvidePredefinedComments = false;
                                acquisitionService.DoProvideRiskIndicators = false;
                                acquisitionService.DoProvideTestPresets = false;
                            }
                            // The configuration bytes built here, shaped by the Do* flags above,
                            // are what the upload service sends next.
                            data = acquisitionService.GetClientConfiguration(type1077, null, new DataExchangeSessionConfiguration());
                        }
                        finally
                        {
                            // Unsubscribing in finally detaches the forwarded handlers even when
                            // the service throws.
                            acquisitionService.Progressing -= Progressing;
                        }

                        var uploadService = new ConfigurationDataUploadService();
                        try
                        {
                            uploadService.Progressing += Progressing;
                            await uploadService.UploadConfigurationAsync(type1077, data, _cancellationToken, EventLog);
                        }
                        finally
                        {
                            uploadService.Progressing -= Progressing;
                        }
                    }

                    FirmwareImage instrumentFirmware;
                    // A null result means there is no newer firmware for this instrument, and the
                    // firmware upload is skipped.
                    instrumentFirmware = await new FirmwareAcquisitionService { Context = context }.GetNewInstrumentFirmwareAsync(type1077, _cancellationToken, EventLog);
                    if (instrumentFirmware != null)
                    {
                        var firmwareUploadService = new FirmwareUploadService();
                        try
                        {
                            firmwareUploadService.Progressing += Progressing;
                            await firmwareUploadService.UploadFirmwareAsync(type1077, instrumentFirmware, _cancellationToken, EventLog);
                        }
                        finally
                        {
                            firmwareUploadService.Progressing -= Progressing;
                        }
                    }

                    var licenseAcquisitionService = new SpeechLicenseAcquisitionService();
                    IEnumerable<InstrumentLicense> speechLicensesToBeUpdated = null;
                    try
                    {
                        licenseAcquisitionService.Progressing += Progressing;
                        licenseAcquisitionService.Context = context;
                        // Licenses the instrument should receive; null skips the upload below.
                        speechLicensesToBeUpdated = licenseAcquisitionService.GetLatestSpeechLicenses(type1077, _cancellationToken, EventLog);
                    }
                    finally
                    {
                        licenseAcquisitionService.Progressing -= Progressing;
                    }

                    InstrumentLicenseInformation instrumentLicense = null;
                    var licenseDownloadService = new SpeechLicenseDownloadService();
                    try
                    {
                        licenseDownloadService.Progressing += Progressing;
                        // The instrument's current license is always read, even when nothing is to
                        // be uploaded, because the speech-file step needs it.
                        instrumentLicense = await licenseDownloadService.DownloadSpeechLicenseAsync(type1077, _cancellationToken, EventLog);
                    }
                    finally
                    {
                        licenseDownloadService.Progressing -= Progressing;
                    }

                    bool speechLicenseUploaded = false;
                    if (speechLicensesToBeUpdated != null)
                    {
                        var licenseUploadService = new SpeechLicenseUploadService();
                        try
                        {
                            licenseUploadService.Progressing += Progressing;
                            speechLicenseUploaded = await licenseUploadService.UploadSpeechLicenseAsync(type1077, instrumentLicense, speechLicensesToBeUpdated, _cancellationToken, EventLog);
                        }
                        finally
                        {
                            licenseUploadService.Progressing -= Progressing;
                        }
                    }

                    // After a successful license upload, the license is read again so that the
                    // speech-file lookup works from the instrument's new license state.
                    if (speechLicenseUploaded)
                    {
                        licenseDownloadService = new SpeechLicenseDownloadService();
                        try
                        {
                            licenseDownloadService.Progressing += Progressing;
                            instrumentLicense = await licenseDownloadService.DownloadSpeechLicenseAsync(type1077, _cancellationToken, EventLog);
                        }
                        finally
                        {
                            licenseDownloadService.Progressing -= Progressing;
                        }
                    }

                    IEnumerable<SpeechImage> speechFiles = null;
                    // Without a license read from the instrument, no speech files are looked up,
                    // and so the storage query and preparation are skipped too.
                    if (instrumentLicense != null)
                    {
                        var speechFileAcquisitionService = new SpeechFileAcquisitionService();
                        try
                        {
                            speechFileAcquisitionService.Progressing += Progressing;
                            speechFileAcquisitionService.Context = context;
                            speechFiles = await speechFileAcquisitionService.GetSpeechFilesAsync(type1077, instrumentLicense, _cancellationToken, EventLog);
                        }
                        finally
                        {
                            speechFileAcquisitionService.Progressing -= Progressing;
                        }
                    }

                    InstrumentStorage instrumentStorage = null;
                    // Storage information is only requested when there is at least one speech file
                    // to transfer.
                    if ((speechFiles != null) && speechFiles.Any())
                    {
                        var storageService = new InstrumentStorageService();
                        try
                        {
                            storageService.Progressing += Progressing;
                            instrumentStorage = await storageService.GetExternalStorageInformationAsync(type1077, _cancellationToken, EventLog);
                        }
                        finally
                        {
                            storageService.Progressing -= Progressing;
                        }
                    }

                    if ((instrumentStorage != null) && (speechFiles != null) && speechFiles.Any())
                    {
                        var preparationService = new StoragePreperationService();
                        try
                        {
                            preparationService.Progressing += Progressing;
                            await preparationService.PrepareTransferSpeechFilesAsync(type1077, instrumentStorage, speechFiles, _cancellationToken, EventLog);
                        }
                        finally
                        {
                            preparationService.Progressing -= Progressing;
                        }
                    }

                    // Synchronization runs whenever storage information is present, which here
                    // implies that speech files were found.
                    if (instrumentStorage != null)
                    {
                        var synchronizationService = new StorageSynchronizationService();
                        try
                        {
                            synchronizationService.Progressing += Progressing;
                            await synchronizationService.SyncFilesAsync(type1077, instrumentStorage, _cancellationToken, EventLog);
                        }
                        finally
                        {
                            synchronizationService.Progressing -= Progressing;
                        }
                    }

                    // Completed is raised before the finally block, so handlers may run before the
                    // reboot command has been sent.
                    RaiseDataDownloadStatusChanged(_uploadInstrumentConfigurationCommand, CommandCompletionStatus.Completed);
                }
                catch (System.Exception)
                {
                    // Cancellation surfaces as an exception from the awaited services. The token
                    // state decides whether the run is reported as cancelled (Cancelled)
                    // or as failed (Failed).
                    if (_cancellationToken.IsCancellationRequested)
                    {
                        // Both outcomes are written to the event log at Error severity; only the
                        // status passed to subscribers differs.
                        EventLogHelper.Add(EventLog, EventSeverity.Error, Resources.InstrumentConfiguration_CancelledInstrumentConfiguration);
                        RaiseDataDownloadStatusChanged(_uploadInstrumentConfigurationCommand, CommandCompletionStatus.Cancelled);
                    }
                    else
                    {
                        EventLogHelper.Add(EventLog, EventSeverity.Error, Resources.InstrumentConfiguration_InstrumentConfigurationFailed);
                        RaiseDataDownloadStatusChanged(_uploadInstrumentConfigurationCommand, CommandCompletionStatus.Failed);
                    }
                }
                finally
                {
                    // Clearing these here re-enables the upload command for the next run, whatever
                    // the outcome.
                    _isConfiguringInstrument = false;
                    _cancellationToken = CancellationToken.None;
                    if (_doReboot)
                    {
                        // The reboot uses CancellationToken.None so that it is still sent after
                        // the run was cancelled.
                        Type1077CommandExecutionHelper.ExecuteCommand(type1077, InstrumentCommands.RebootInstrument, CancellationToken.None, EventLog);
                    }
                }
            }
        }

        #endregion UploadInstrumentConfigurationCommand

        #region CancelUploadInstrumentConfigurationCommand

        private bool IsCancelUploadInstrumentConfigurationCommandAvailable(object obj)
        {
            // True only between the start of an upload and its cancellation; the cancel command
            // itself sets the source to null.
            return ((_cancellationTokenSource != null) && !_cancellationTokenSource.IsCancellationRequested);
        }

        private void CancelUploadInstrumentConfiguration(object obj)
        {
            try
            {
                if (_cancellationTokenSource != null)
                {
                    Contract.Assume(_cancellationToken != null);
                    // Cancels the token held in _cancellationToken, which the running services
                    // observe. The awaited service that stops then throws into the upload's catch
                    // block.
                    _cancellationTokenSource.Cancel();
                }
            }
            finally
            {
                // Cleared even if Cancel throws, which disables the cancel command until the next
                // upload creates a new source.
                _cancellationTokenSource = null;
            }
        }

        #endregion CancelUploadInstrumentConfigurationCommand

        #region private methods

        /// <summary>
        /// The handlers are invoked asynchronously through delegate BeginInvoke, so they run on a
        /// thread-pool thread rather than the UI thread.
        /// </summary>
        private void RaiseDataDownloadStatusChanged(ICommand command, CommandCompletionStatus commandCompletionStatus)
        {
            if (DataExchangeCommandCompletionChanged != null)
            {
                // Each handler is started on its own, because BeginInvoke on a delegate with more
                // than one target throws ArgumentException. Each call also gets a separate
                // event-args instance.
                foreach (EventHandler<NotifyCommandCompletionEventArgs> handler in DataExchangeCommandCompletionChanged.GetInvocationList())
                {
                    // No callback is passed and EndInvoke is never called, so the raiser does not
                    // wait for any handler to finish.
                    handler.BeginInvoke(this, new NotifyCommandCompletionEventArgs(command, commandCompletionStatus), null, null);
                }
            }
        }

        #endregion private methods
    }
}
