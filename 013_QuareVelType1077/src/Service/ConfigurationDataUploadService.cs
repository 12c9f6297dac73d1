/*
 * Uploads a block of configuration bytes to a Type1077 instrument by running a fixed sequence of
 * instrument commands on a background task inside one communication scope. The sequence opens a
 * message panel, begins configuration, sets the clock, may reset user locks, deletes blocks of one
 * type, raises the link speed, appends the data, commits, closes the panel and lowers the speed
 * again. The upload call stores its arguments in fields, so the Instrument and InstrumentRawData
 * properties report the most recent call. Progress from the command helper goes out through the
 * Progressing event, and any failure is written to the logger and the event log and then rethrown.
 */
using System;
using System.Diagnostics.Contracts;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataExchange;
using QuareVel.DeviceCommunication.Channel;
using QuareVel.Events;
using QuareVel.Logging;
using QuareVel.Permission;
using QuareVel.Type1077.DataExchange;
using QuareVel.Type1077.DataExchange.Column;
using QuareVel.Type1077.InstrumentCommand;
using QuareVel.Type1077.Properties;
using QuareVel.UserInterface;
using QuareVel.UserProfileManagement;

namespace QuareVel.Type1077.Service
{
    /// <summary>
    ///   Serivce that upload a configuration to the specified instrument.
    /// </summary>
    internal class ConfigurationDataUploadService : IProvideProgressInformation
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);
        /// <summary>
        /// Captured by UploadConfigurationAsync for use in the task body; only the start check,
        /// BeginConfiguration and SetDateTime observe it.
        /// </summary>
        private CancellationToken _cancellationToken;
        /// <summary>
        /// Holds the bytes passed to the last upload; null until the first call, as are the
        /// instrument and event log fields.
        /// </summary>
        private byte[] _uploadedInstrumentData;
        private EventLog _eventLog;
        private Type1077Instrument _instrument;

        /// <summary>
        ///   Gets the instrument.
        /// </summary>
        /// <value>The instrument.</value>
        public Type1077Instrument Instrument { get { return _instrument; } }

        /// <summary>
        ///   Gets the uploaded instrument data.
        /// </summary>
        /// <value>The uploaded instrument data.</value>
        public byte[] InstrumentRawData { get { return _uploadedInstrumentData; } }

        /// <summary>
        ///   Occurs when the uploading service has progressed.
        /// </summary>
        public event EventHandler<ProgressingEventArgs> Progressing;

        /// <summary>
        ///   Uploads the configuration to the instrument.
        /// </summary>
        /// <param name="instrument">Instrument instance.</param>
        /// <param name="rawData">Raw instrument data. Please note that only the instrument specific rawdata <paramref
        ///    name="rawData" /> shall be transfered.</param>
        /// <param name="cancellationToken">Cancellation to stop transfering the data.</param>
        /// <param name="eventLog">Event log which receives log entries.</param>
        public async Task UploadConfigurationAsync(Type1077Instrument instrument, byte[] rawData, CancellationToken cancellationToken,
            EventLog eventLog)
        {
            // These checks run before any field is assigned, so a rejected call does not replace
            // the stored state of an earlier upload.
            Contract.Requires<ArgumentNullException>(instrument != null, "instrument != null");
            Contract.Requires<ArgumentNullException>(rawData != null, "rawData != null");
            Contract.Requires<ArgumentNullException>(eventLog != null, "eventLog != null");

            _instrument = instrument;
            _uploadedInstrumentData = rawData;
            _eventLog = eventLog;
            _cancellationToken = cancellationToken;

            // The helper calls are synchronous, so the whole sequence runs on a separate task; if
            // the token is already cancelled when StartNew is called, the task is cancelled
            // without running the body and the await throws.
            await Task.Factory.StartNew(() =>
                {
                    // The scope spans every command and is disposed after the catch rethrows, so a
                    // failing command still releases it.
                    using (instrument.CommunicationPort.CreateCommunicationScope(_cancellationToken))
                    {
                        // Declared outside the try so the catch can include them in its error
                        // entry; port stays empty if reading the description throws.
                        string port = string.Empty;
                        BinaryInstrumentCommand command = null;

                        try
                        {
                            port = instrument.CommunicationPort.PortDescription;
                            // Cancellation ends the upload here without sending anything, and the
                            // task completes normally with no event log entry.
                            if (_cancellationToken.IsCancellationRequested)
                            {
                                return;
                            }

                            // Shows the synchronizing message on the instrument; it uses
                            // CancellationToken.None, so it is sent even if cancellation arrives
                            // after the check above.
                            command = InstrumentCommands.OpenMessagePanel;
                            Type1077CommandExecutionHelper.ExecuteCommand
                                (
                                    instrument,
                                    command,
                                    CancellationToken.None,
                                    _eventLog,
                                    Resources.Type1077InstrumentManager_SynchronizingConfigurationMessage.GetByteArray(),
                                    null,
                                    Progressing
                                );


                            // Along with SetDateTime, this is the only command given the caller's
                            // token; later steps ignore cancellation so the flash changes run to
                            // completion once started.
                            command = InstrumentCommands.BeginConfiguration;
                            Type1077CommandExecutionHelper.ExecuteCommand
                                (
                                    instrument,
                                    command,
                                    _cancellationToken,
                                    _eventLog
                                );

                            command = InstrumentCommands.SetDateTime;
                            // Local time, not UTC, is converted to bytes, wrapped in a token with
                            // the given id, and sent as the command payload.
                            InstrumentToken timeNowToken = new InstrumentToken("32777", DateTime.Now.GetByteArray());
                            Type1077CommandExecutionHelper.ExecuteCommand
                                (
                                    instrument,
                                    command,
                                    _cancellationToken,
                                    _eventLog,
                                    timeNowToken.RawData,
                                    null,
                                    Progressing
                                );

                            // User locks are reset only when the instrument reports IsAccuScreen
                            // and the current user holds the ResetUsers permission; otherwise the
                            // step is skipped without a log entry.
                            if (instrument.IsAccuScreen() && PermissionManager.Instance.HasPermission(UserProfileManagementPermissions.ResetUsers))
                            {
                                Type1077CommandExecutionHelper.ExecuteCommand
                                    (
                                        instrument,
                                        InstrumentCommands.ResetAllUserLocks,
                                        CancellationToken.None,
                                        _eventLog,
                                        null,
                                        null,
                                        Progressing
                                    );
                            }

                            // A null UsedStorage is treated as 0, which gives the default 12
                            // second timeout; the type code is passed as given.
                            BinaryInstrumentCommand deleteBlockCommand = CreateDeleteBlockByTypeCommand(instrument.UsedStorage ?? 0,
                                8447);
                            Type1077CommandExecutionHelper.ExecuteCommand
                                (
                                    instrument,
                                    deleteBlockCommand,
                                    CancellationToken.None,
                                    _eventLog,
                                    null,
                                    null,
                                    Progressing
                                );

                            // The transfer runs at 1,000,000 bps and is lowered to 115200 at the
                            // end; if a step in between throws, the lowering step is not reached.
                            Type1077CommandExecutionHelper.ChangeCommunicationSpeed(instrument, CommunicationSpeedType.Bps1000000,
                                _eventLog);

                            // An empty array is allowed: the append step is skipped, but the
                            // commit and the remaining steps still run.
                            if (rawData.Length > 0)
                            {
                                BinaryInstrumentCommand appendCommand = InstrumentCommands.AppendToInstrumentFlash;
                                // Allows 12 seconds for each started block of 65535 bytes; for
                                // example, 100,000 bytes gives 100000 / 65535 ≈ 1.53, rounded up
                                // to 2, so 24 seconds.
                                var timeout = (int)(Math.Ceiling((float)rawData.Length / UInt16.MaxValue) * 12); // in seconds
                                appendCommand.LastAcknowledgeTimeout = timeout; // time in seconds
                                // Converts the seconds stored above to milliseconds, so the 24
                                // seconds of the example become 24000.
                                appendCommand.LastAcknowledgeTimeout = appendCommand.LastAcknowledgeTimeout * 1000; // time in milliseconds
                                Type1077CommandExecutionHelper.ExecuteCommand(instrument,
                                    appendCommand,
                                    CancellationToken.None,
                                    _eventLog,
                                    rawData,
                                    null,
                                    Progressing);
                            }

                            BinaryInstrumentCommand commitCommand = InstrumentCommands.CommitConfiguration;
                            // Gives the commit 10000 ms, in the same millisecond unit as the
                            // execution timeout of the delete command.
                            commitCommand.ExecutionTimeout = 10000;
                            Type1077CommandExecutionHelper.ExecuteCommand
                                (
                                    instrument,
                                    commitCommand,
                                    CancellationToken.None,
                                    _eventLog,
                                    null,
                                    null,
                                    Progressing
                                );

                            Type1077CommandExecutionHelper.ExecuteCommand
                                (
                                    instrument,
                                    InstrumentCommands.CloseMessagePanel,
                                    CancellationToken.None,
                                    _eventLog,
                                    null,
                                    null,
                                    Progressing
                                );


                            // Returns the link to 115200 bps once the panel is closed.
                            Type1077CommandExecutionHelper.ChangeCommunicationSpeed(instrument, CommunicationSpeedType.Bps115200,
                                _eventLog);

                            // Records success only after every step has completed without
                            // throwing.
                            EventLogHelper.Add(_eventLog, EventSeverity.Detail,
                                string.Format(Resources.InstrumentConfigurationViewModel_CommonConfigurationUpdated));
                        }
                        catch (System.Exception exception)
                        {
                            // Writes the exception to the logger, adds an error entry and a
                            // warning entry to the event log, and rethrows so the awaiting caller
                            // sees the original exception.
                            Logger.Error("An error occurred while uploading the instrument configuration.", exception);
                            EventLogHelper.Add(_eventLog, EventSeverity.Error,
                                string.Format("{1} - {0} : {2}", command, port, exception.Message));
                            EventLogHelper.Add(_eventLog, EventSeverity.Warning, Resources.InstrumentConfiguration_UploadFailure, exception);
                            throw;
                        }
                    }
                },
                _cancellationToken);
        }

        /// <summary>
        /// Creates a command af task DeleteBlockByType.
        /// The execution and acknowledge timeout are calculated by using <paramref name="usedStorage" />
        /// </summary>
        /// <param name="usedStorage">The used storage.</param>
        /// <param name="typeCode">The type code to be deleted.</param>
        /// <returns>A binary instrument command which will delete the block with the specified type code from instrument's storage.</returns>
        private BinaryInstrumentCommand CreateDeleteBlockByTypeCommand(ulong usedStorage, int typeCode)
        {
            // The type code is converted to bytes and appended as the payload of the remove
            // command.
            var typeCodeBytes = typeCode.GetByteArray();
            BinaryInstrumentCommand deleteBlockCommand = InstrumentCommands.RemoveBlockTypesFromInstrumentFlash;
            deleteBlockCommand.Append(typeCodeBytes);
            // The default of 12 seconds applies when usedStorage is 0.
            var timeout = 12;

            if (usedStorage > 0)
            {
                // Uses 12 seconds per started 65535 units; for example, 200,000 gives 3.05,
                // rounded up to 4, so 48 seconds, and a value of 1 also gives 12.
                timeout = (int)(Math.Ceiling((float)usedStorage / UInt16.MaxValue) * 12); // in seconds
            }

            // Whole seconds are turned into milliseconds.
            deleteBlockCommand.ExecutionTimeout = (uint)(timeout * 1000); // timeout in ms
            // The first acknowledgement may take as long as the whole execution, because the
            // deletion can take that long before the instrument answers.
            deleteBlockCommand.FirstAcknowledgeTimeout = deleteBlockCommand.ExecutionTimeout;
            return deleteBlockCommand;
        }
    }
}
