/*
 * Uploads a block of raw data to a Type1077 instrument by running a fixed series of binary
 * commands through Type1077CommandExecutionHelper. UploadDataAsync first stores the instrument,
 * data, event log and token in fields, which the properties then expose. It then opens the
 * instrument's message panel, starts configuration, sets the clock and raises the link speed. Next
 * it appends the data to flash, deletes duplicates, commits, closes the panel and lowers the
 * speed. An exception at any step ends the series and is logged rather than rethrown, so callers
 * learn of failure only through the event log.
 */
using System;
using System.Diagnostics.Contracts;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataExchange;
using QuareVel.DeviceCommunication.Channel;
using QuareVel.Events;
using QuareVel.Logging;
using QuareVel.Type1077.DataExchange;
using QuareVel.Type1077.DataExchange.Column;
using QuareVel.Type1077.InstrumentCommand;
using QuareVel.Type1077.Properties;
using QuareVel.UserInterface;

namespace QuareVel.Type1077.Service
{
    internal class PatientDataUploadService : IProvideProgressInformation
    {
        /// <summary>
        /// Stays at the default, which is never cancelled, until an upload stores the caller's
        /// token here.
        /// </summary>
        private CancellationToken _cancellationToken = default(CancellationToken);
        /// <summary>
        /// Holds the data from the latest upload call and stays null before the first call.
        /// </summary>
        private byte[] _uploadedInstrumentData;
        private EventLog _eventLog;
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        private Type1077Instrument _instrument;

        public Type1077Instrument Instrument
        {
            get { return _instrument; }
        }

        public byte[] InstrumentRawData
        {
            get { return _uploadedInstrumentData; }
        }

        public event EventHandler<ProgressingEventArgs> Progressing;

        /// <summary>
        /// Cancellation is checked explicitly once, before any command is sent. Opening the panel,
        /// writing to flash and deleting duplicates are given CancellationToken.None, so the token
        /// cannot stop those steps.
        /// </summary>
        public async Task UploadDataAsync(Type1077Instrument instrument, byte[] rawData, EventLog eventLog, CancellationToken cancellationToken)
        {
            Contract.Requires<ArgumentNullException>(instrument != null, "instrument != null");
            Contract.Requires<ArgumentNullException>(rawData != null, "rawData != null");
            Contract.Requires<ArgumentNullException>(eventLog != null, "eventLog != null");

            _instrument = instrument;
            _uploadedInstrumentData = rawData;
            _eventLog = eventLog;
            _cancellationToken = cancellationToken;

            // These start with values so the error entry in the catch block can be built even if
            // reading the port description throws. In that case the command part of the entry is
            // null.
            string lastPortDescription = string.Empty;
            BinaryInstrumentCommand lastCommand = null;

            try
            {
                lastPortDescription = instrument.CommunicationPort.PortDescription;
                // Returning here sends nothing and leaves the communication speed unchanged.
                if (_cancellationToken.IsCancellationRequested) return;

                // Tell the instrument that now data will follow: open the message panel of the instrument.
                lastCommand = InstrumentCommands.OpenMessagePanel;
                Type1077CommandExecutionHelper.ExecuteCommand(instrument, lastCommand, CancellationToken.None,
                    _eventLog,
                    Type1077.DataExchange.DataConverter.GetByteArray(
                        Type1077.Properties.Resources.Type1077InstrumentManager_SynchronizingConfigurationMessage),
                    null, Progressing);

                // Start the configuration process.
                lastCommand = InstrumentCommands.BeginConfiguration;
                Type1077CommandExecutionHelper.ExecuteCommand(instrument, lastCommand, _cancellationToken, _eventLog);

                // Send the current system time to the instrument.
                lastCommand = InstrumentCommands.SetDateTime;
                // Wraps the current local time, converted to bytes, in a token whose raw data is
                // sent as the payload of the SetDateTime command.
                InstrumentToken token = new InstrumentToken("32777", Type1077.DataExchange.DataConverter.GetByteArray(DateTime.Now));
                Type1077CommandExecutionHelper.ExecuteCommand(instrument, lastCommand, _cancellationToken, _eventLog,
                    token.RawData, null, Progressing);

                // To speed up data transmission we have to switch to a higher communication speed.
                Type1077CommandExecutionHelper.ChangeCommunicationSpeed(instrument,
                    CommunicationSpeedType.Bps3000000, _eventLog);

                // Send the instrument data to the device.
                lastCommand = InstrumentCommands.AppendToInstrumentFlash;

				// Allows 12 seconds for each started block of 65535 bytes. For example, 100,000
				// bytes gives 100000 / 65535 ≈ 1.53, which rounds up to 2 blocks and 24 seconds.
				// Empty data gives 0.
				lastCommand.LastAcknowledgeTimeout = (int)(Math.Ceiling(rawData.Length / 65535f) * 12);

				// Continuing the example, 24 seconds becomes 24000 ms.
				lastCommand.LastAcknowledgeTimeout *= 1000; // convert from seconds to milliseconds
                Type1077CommandExecutionHelper.ExecuteCommand(instrument, lastCommand, CancellationToken.None, _eventLog,
                    rawData, null, Progressing);

                // No we remove data which would be duplicates after the instrument has left configuration mode.
                lastCommand = InstrumentCommands.DeleteDuplicates;
                Type1077CommandExecutionHelper.ExecuteCommand(instrument, lastCommand, CancellationToken.None, _eventLog,
                    null, null, Progressing);

                // Leave the configuration mode and commit the uploaded data.
                lastCommand = InstrumentCommands.CommitConfiguration;
                // The commit step is given a longer execution timeout than the other commands get
                // by default.
                lastCommand.ExecutionTimeout = 10000; // 10s
                Type1077CommandExecutionHelper.ExecuteCommand(instrument, lastCommand, _cancellationToken, _eventLog);

                // Close the message panel of the instrument.
                lastCommand = InstrumentCommands.CloseMessagePanel;
                Type1077CommandExecutionHelper.ExecuteCommand(instrument, lastCommand, _cancellationToken, _eventLog);

                // Switch to a slower communication speed.
                Type1077CommandExecutionHelper.ChangeCommunicationSpeed(instrument,
                    CommunicationSpeedType.Bps115200, _eventLog);

                // Data transmission over
                EventLogHelper.Add(_eventLog, EventSeverity.Information,
                    string.Format(Type1077.Properties.Resources.InstrumentDataUploadViewModel_UploadData_Data_has_been_transmitted_));
            }
            catch (System.Exception ex)
            {
                // The exception is not rethrown, so the returned task completes normally even
                // after a failure.
                Logger.Error(ex, "An error occurred while sending data to the instrument.");
                EventLogHelper.Add(_eventLog, EventSeverity.Error,
                    string.Format(@"{1} - {0} : {2}", lastCommand, lastPortDescription, ex.Message));
                EventLogHelper.Add(_eventLog, EventSeverity.Warning,
                    Type1077.Properties.Resources.InstrumentPatientDataUpload_UploadFailure, ex);
            }
        }

    }
}
