namespace QuareVel.Type1077.Service
{
    using QuareVel.DeviceCommunication.Channel;
    using QuareVel.Logging;
    using QuareVel.UserInterface;

    using System;
    using System.Diagnostics.Contracts;
    using System.Threading;
    using System.Threading.Tasks;
    using QuareVel.DataExchange;
    using QuareVel.Type1077.DataExchange;
    using QuareVel.Communication;
    using QuareVel.Type1077.InstrumentCommand;
    using QuareVel.Type1077.Properties;
    using QuareVel.Events;
    using QuareVel.Exception;
    using QuareVel.InstrumentManagement;

    /// <summary>
    /// Download service for instrument data from a 1077 instrument.
    /// </summary>
    internal class DataDownloadService : IProvideProgressInformation
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        /// <summary>
        /// Stores the local cancellation token.
        /// </summary>
        private CancellationToken _cancellationToken;

        /// <summary>
        /// Stores the downloaded data.
        /// </summary>
        private byte[] _downloadedRawData;

        /// <summary>
        /// Stores if the instrument has reported a flash runtime error.
        /// </summary>
        private bool _hasFlashError;

        /// <summary>
        /// Stores the event log instance to log.
        /// </summary>
        private EventLog _eventLog;

        /// <summary>
        /// Stores the instrument instance.
        /// </summary>
        private Type1077Instrument _instrument;

        #region Instrument

        /// <summary>
        /// Gets the instrument.
        /// </summary>
        /// <value>
        /// The instrument.
        /// </value>
        public Type1077Instrument Instrument
        {
            get { return _instrument; }
        }

        #endregion Instrument

        /// <summary>
        /// Gets the downloaded flash raw data.
        /// </summary>
        /// <value>
        /// The downloaded flash raw data.
        /// </value>
        public byte[] InstrumentRawData
        {
            get { return _downloadedRawData; }
        }

        #region Progressing Event

        /// <summary>
        /// Occurs when progress information updated.
        /// </summary>
        public event EventHandler<ProgressingEventArgs> Progressing;

        #endregion Progressing Event

        /// <summary>
        /// Downloads the instrument data.
        /// </summary>
        /// <param name="instrument">The instrument to download from.</param>
        /// <param name="eventLog">The event log to log events to.</param>
        /// <param name="cancellationToken">The cancellatio token.</param>
        public async Task<byte[]> DownloadDataAsync(Type1077Instrument instrument, EventLog eventLog, CancellationToken cancellationToken)
        {
            // Both arguments are checked before any state is stored, so a failed precondition
            // leaves the fields from the previous call untouched.
            Contract.Requires<ArgumentNullException>(instrument != null, "instrument != null");
            Contract.Requires<ArgumentNullException>(eventLog != null, "eventLog != null");

            // The instance keeps per-call state in fields, so two overlapping downloads on one
            // service would overwrite each other's instrument, log, token and result.
            _instrument = instrument;
            _eventLog = eventLog;
            _cancellationToken = cancellationToken;

            // verify instrument is licensed for data communication
            if (!instrument.HasCommunicationLicence())
            {
                EventLogHelper.Add(_eventLog, EventSeverity.Warning, string.Format(Resources.InstrumentManager_NoCommunicationLicence, instrument.Name, instrument.SerialNumber));
                // The licence check runs before the port scope is opened and before the previous
                // result is cleared, so an unlicensed instrument is never contacted.
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>();
            }

            // reset 
            _downloadedRawData = null;

            // The token passed to StartNew only prevents the work from starting; once running,
            // cancellation is seen only through the command helpers and the checks below.
            await System.Threading.Tasks.Task.Factory.StartNew(
                () =>
                    {
                        DateTime startTime = DateTime.Now;
                        string currentPortDescription = string.Empty;
                        BinaryInstrumentCommand currentCommand = null;

                        try
                        {
                            // Disposing the scope ends exclusive use of the port on every path,
                            // including the rethrows in the catch blocks.
                            using (instrument.CommunicationPort.CreateCommunicationScope(_cancellationToken))
                            {
                                // create communication scope
                                currentPortDescription = instrument.CommunicationPort.PortDescription;

                                // for communication speed optimization set new communication speed on hardware level
                                currentCommand = InstrumentCommands.SetBaudRate;
                                // The link is switched to 1000000 baud before the large flash
                                // transfer; the later call returns it to 115200, which is only
                                // reached when no exception is thrown.
                                Type1077CommandExecutionHelper.ChangeCommunicationSpeed(instrument, CommunicationSpeedType.Bps1000000, _eventLog);

                                // stop the instrument to work in the work panel
                                currentCommand = InstrumentCommands.OpenMessagePanel;
                                // The message panel is opened before the flash read so the device
                                // shows the synchronising text while its memory is read.
                                Type1077CommandExecutionHelper.ExecuteCommand(
                                    instrument,
                                    currentCommand,
                                    _cancellationToken,
                                    _eventLog,
                                    DataConverter.GetByteArray(Resources.Type1077InstrumentManager_SynchronizingConfigurationMessage),
                                    null,
                                    Progressing,
                                    false);

                                // execute instrument to host transfer for user data retrieval
                                currentCommand = InstrumentCommands.GetInstrumentFlash;
                                // The received flash bytes reach this service only through
                                // OnDownloadedFlashDataAvailable, which sets the downloaded data
                                // and the flash error flag.
                                Type1077CommandExecutionHelper.ExecuteCommand(
                                    instrument,
                                    currentCommand,
                                    _cancellationToken,
                                    _eventLog,
                                    null,
                                    OnDownloadedFlashDataAvailable,
                                    Progressing,
                                    false);

                                // set instrument back to original. assume everything else has been a success as you wouldn't
                                // be here if it wasn't. Just inform about difficulties
                                Type1077CommandExecutionHelper.ChangeCommunicationSpeed(instrument, CommunicationSpeedType.Bps115200, _eventLog);

                                // A cancelled run logs no completion entry and returns without
                                // raising the flash error, so the caller gets whatever data,
                                // possibly null, was stored before cancellation.
                                if (!cancellationToken.IsCancellationRequested)
                                {
                                    EventLogHelper.Add(
                                        _eventLog,
                                        EventSeverity.Information,
                                        string.Format(Resources.InstrumentDataDownload_CompletedDataDownload, DateTime.Now.Subtract(startTime).TotalSeconds));
                                }

                                if (cancellationToken.IsCancellationRequested)
                                {
                                    return;
                                }

                                // A flash runtime error is raised only after the speed has been
                                // restored and the completion entry logged, so both happen even
                                // when the download is rejected.
                                if (_hasFlashError)
                                {
                                    throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(Resources.InstrumentDataDownload_CancelledWithFlashError);
                                }
                            }
                        }
                        catch (InstrumentCommunicationException inner)
                        {
                            Logger.Error(inner, "Failure while downloading instrument data.");
                            // currentCommand holds the last step started, so the entry names the
                            // command that was running when the failure occurred; it can still be
                            // null if the scope itself failed.
                            EventLogHelper.Add(
                                _eventLog, 
                                EventSeverity.Error, 
                                string.Format("{1} - {0} : {2}", currentCommand, currentPortDescription, inner.Message));
                            EventLogHelper.Add(
                                _eventLog, 
                                EventSeverity.Warning, 
                                string.Format(Resources.Type1077Manager_DataDownloadFailure, instrument.CommunicationPort.PortDescription));

                            // Rethrowing keeps the original exception, which reaches the caller
                            // through the awaited task.
                            throw;
                        }
                        catch (System.Exception inner)
                        {
                            Logger.Error(inner, "Failure while downloading instrument data.");
                            EventLogHelper.Add(
                                _eventLog, 
                                EventSeverity.Error, 
                                string.Format("{0} [{1}]: {2}", currentCommand, currentPortDescription, inner.Message));
                            EventLogHelper.Add(
                                _eventLog, 
                                EventSeverity.Warning, 
                                string.Format(Resources.Type1077Manager_DataDownloadFailure, instrument.CommunicationPort.PortDescription));

                            throw;
                        }
                    }, 
                _cancellationToken);

            // This is null if the callback never ran, was given an empty package, or saw
            // cancellation.
            return _downloadedRawData;
        }

        /// <summary>
        /// Called when the instrument raw flash data is available.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnDownloadedFlashDataAvailable(object sender, ChannelDataReceivedEventArgs e)
        {
            var command = sender as Type1077CommandManager;
            // Packages without elements and any data arriving after cancellation are ignored, so
            // the earlier result stays in place.
            if (command == null || e == null ||
                e.DataPackage == null || e.DataPackage.Elements == null || _cancellationToken.IsCancellationRequested)
            {
                // no input or operation cancelled
                return;
            }

            try
            {
                Logger.Debug("Received data package for command {0} which is in state {1}.", command.Command, command.State);
                // The elements are copied into a new array, so later reuse of the package does not
                // change the stored result.
                _downloadedRawData = e.DataPackage.Elements.ToArray();

                // Check for flash manager error flag
                Type1077Instrument instrument = command.Instrument;
                // The flag is worked out again for each package, so only the status at the last
                // received package counts; a missing instrument counts as no error.
                _hasFlashError = (instrument != null) && instrument.EInstrumentStatus.HasFlag(InstrumentStatus.FlashRuntimeError);
                if (_hasFlashError)
                {
                    EventLogHelper.Add(_eventLog, EventSeverity.Warning, string.Format(Resources.InstrumentDataDownload_FlashRuntimeError, instrument.Name, instrument.SerialNumber));
                }                    
            }
            catch (System.Exception inner)
            {
                Logger.Error(inner, "Failure while processing flash data");
                // Failures here are logged but not rethrown, so the download command goes on and
                // the stored data may be from before the failure.
                EventLogHelper.Add(_eventLog, EventSeverity.Warning, Resources.InstrumentDataDownload_DownloadFailure, inner);
            }
        }
    }
}
