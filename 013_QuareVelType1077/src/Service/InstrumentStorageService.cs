/*
 * Reads the directory listing and free space of an instrument's external storage.
 * GetExternalStorageInformationAsync stores the cancellation token and event log in fields and
 * runs the directory command on a worker task, passing OnStorageDirectoryContentAvailable as the
 * data handler. That handler parses the response and stores its result in _instrumentStorage,
 * which the async method then returns. If the command fails with a Failed state, the storage is
 * quick formatted once through QuickFormat and the command is sent again. Errors are logged and
 * rethrown, and Progressing is handed to the command helper.
 */
using System;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Communication;
using QuareVel.DataExchange;
using QuareVel.DeviceCommunication;
using QuareVel.Events;
using QuareVel.Exception;
using QuareVel.InstrumentManagement;
using QuareVel.Logging;
using QuareVel.Type1077.DataExchange;
using QuareVel.Type1077.InstrumentCommand;
using QuareVel.Type1077.Properties;
using QuareVel.UserInterface;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.Type1077.Service
{
    internal class InstrumentStorageService : IProvideProgressInformation
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        private const ushort FileNameFieldIdentifier = (ushort)DataExchange.Column.UniqueFieldNumbers.FileNameId;
        private const ushort FreeStorageFieldIdentifier = (ushort)DataExchange.Column.UniqueFieldNumbers.FreeDiscSpaceId;
        private const ushort FileSizeFieldIdentifier = (ushort)DataExchange.Column.UniqueFieldNumbers.FileSizeId;

        /// <summary>
        /// Set by each call of GetExternalStorageInformationAsync and read by the response handler,
        /// so the handler honours cancellation of the call that is running.
        /// </summary>
        private CancellationToken _cancellationToken;
        private EventLog _eventLog;

        #region IProvideProgressInformation Members

        public event EventHandler<ProgressingEventArgs> Progressing;

        /// <summary>
        /// Gets free and occupied external storage  
        /// </summary>
        /// <param name="instrument">Instrument to operate on</param>
        /// <param name="cancellationToken">Token to cancel the process</param>
        /// <param name="eventLog">Evntlog that gets inspected if the mangement shows signs of problems</param>
        public async Task<InstrumentStorage> GetExternalStorageInformationAsync(Type1077Instrument instrument, CancellationToken cancellationToken, EventLog eventLog)
        {
            #region Input validation

            Contract.Requires<ArgumentNullException>(instrument != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);

            #endregion

            _cancellationToken = cancellationToken;
            _eventLog = eventLog;
            // Cleared so that the result of an earlier call is not returned when this call's
            // handler does not set it.
            _instrumentStorage = null;

            // Cancellation before start returns null without sending any command.
            if (_cancellationToken.IsCancellationRequested)
                return null;

            await Task.Factory.StartNew(() =>
                {
                    var command = InstrumentCommands.GetDirectoryFileNames;
                    // Allows one quick format and retry; after that a further failure is reported
                    // as defect storage.
                    var repeat = true;

                    try
                    {
                        var repeatCommand = true;
                        while (repeatCommand)
                        {
                            if (_cancellationToken.IsCancellationRequested)
                                return;

                            try
                            {
                                // The response data is handed to
                                // OnStorageDirectoryContentAvailable, which fills
                                // _instrumentStorage.
                                Type1077CommandExecutionHelper.ExecuteCommand(instrument, command, cancellationToken, _eventLog, null, OnStorageDirectoryContentAvailable, Progressing, false);
                                repeatCommand = false;
                            }
                            catch (InstrumentCommunicationException)
                            {
                                // Was the command rejected because of defect storage?
                                if (command.ExecutionState != DeviceCommunication.Command.CommandState.Failed ||
                                    !repeat)
                                {
                                    // No, just throw
                                    throw ExceptionFactory.Instance.CreateException<ModelException>(
                                        Resources.Type1077Manager_RefreshModuleLicense_DefectStorage
                                        );
                                }

                                // A cancellation between the failure and the format ends the task
                                // without formatting, and the result stays null.
                                if (_cancellationToken.IsCancellationRequested)
                                    return;

                                // defect storage --> Quick format 
                                QuickFormat(instrument, _cancellationToken, _eventLog);
                                // The loop then repeats the directory command, and a second
                                // failure takes the throw path above.
                                repeat = false;
                            }
                        }
                    }
                    catch (System.Exception exception)
                    {
                        // The ModelException thrown for defect storage is also caught here, so it
                        // is logged too before it reaches the awaiting caller.
                        Logger.Error(exception, "Failure while getting files from instrument", new object[] { });
                        throw;
                    }
                }, _cancellationToken);

            // Null when the call was cancelled or the handler found no usable fields; otherwise
            // the storage parsed from the response.
            return _instrumentStorage;
        }

        /// <summary>
        /// Executes quick format on the storage of the Instrument.
        /// </summary>
        /// <param name="instrument">Instrument to operate on</param>
        /// <param name="cancellationToken">Token to cancel the process</param>
        /// <param name="eventLog">Evntlog that gets inspected if the mangement shows signs of problems</param>
        public void QuickFormat(Type1077Instrument instrument, CancellationToken cancellationToken, EventLog eventLog)
        {
            #region Input validation

            Contract.Requires<ArgumentNullException>(instrument != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);

            #endregion

            // Execute quick format
            try
            {
                // No data handler is passed, so the format produces no storage result; failures
                // are logged and rethrown to the caller.
                Type1077CommandExecutionHelper.ExecuteCommand(instrument, InstrumentCommands.QuickFormat, cancellationToken, eventLog, null, null, Progressing, false);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure formatting external storage", new object[] { });
                throw;
            }
        }

        #endregion

        #region Response evaluation

        // Result
        private InstrumentStorage _instrumentStorage;

        /// <summary>
        /// Extracts the files on the device from the response data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnStorageDirectoryContentAvailable(
            object sender,
            ChannelDataReceivedEventArgs e)
        {
            // Data from any sender other than a Type1077CommandManager, an empty package, or a
            // cancelled call is ignored and leaves the result null.
            if (!(sender is Type1077CommandManager) ||
                e == null ||
                e.DataPackage == null ||
                e.DataPackage.Elements == null ||
                !e.DataPackage.Elements.Any() ||
                _cancellationToken.IsCancellationRequested)
            {
                return;
            }


            var instrumentStorage = new InstrumentStorage();

            try
            {
                // Fields are processed in the order the reader returns them, and the meaning of a
                // size field depends on the name field before it.
                var reader = new Type1077RawDataReader(e.DataPackage.Elements.ToArray(), false);

                var rawDataFields = reader.GetAllFields();
                if (rawDataFields == null || !rawDataFields.Any())
                {
                    return;
                }

                // name of current directory
                Type1077DirectoryEntry directoryEntry = null;
                foreach (var rawDataField in rawDataFields)
                {

                    if (_cancellationToken.IsCancellationRequested)
                    {
                        // Returning mid-loop skips the assignment at the end, so a cancelled parse
                        // yields null rather than a partial listing.
                        return;
                    }

                    // A non-empty name starts a new entry; an empty name keeps the previous entry
                    // current.
                    if (rawDataField.UniqueFieldNumber == FileNameFieldIdentifier)
                    {
                        var name = DataConverter.ToString(rawDataField.FieldData, Encoding.ASCII);
                        if (!string.IsNullOrEmpty(name))
                        {
                            // new directory 
                            directoryEntry = new Type1077DirectoryEntry { FileName = name };
                        }
                    }
                    // An entry is added to the list only when a size field follows its name, and a
                    // size with no name before it is ignored. Example: name A, size 100, name B,
                    // size 200 gives entries A of 100 and B of 200.
                    if (rawDataField.UniqueFieldNumber == FileSizeFieldIdentifier && directoryEntry != null)
                    {
                        var size = DataConverter.ToUInt32(rawDataField.FieldData, 0);
                        directoryEntry.FileSize = size;
                        instrumentStorage.ExternalDirectoryEntries.Add(directoryEntry);
                    }
                    // Free space is taken from whichever such field comes last.
                    if (rawDataField.UniqueFieldNumber == FreeStorageFieldIdentifier)
                    {
                        instrumentStorage.FreeStorageSpace = DataConverter.ToUInt32(rawDataField.FieldData, 0);
                    }
                }

                _instrumentStorage = instrumentStorage;
            }
            catch (System.Exception exception)
            {
                // Any failure while parsing is rethrown as a ModelException wrapping the original
                // exception.
                throw ExceptionFactory.Instance.CreateException<ModelException>(
                    Resources.Type1077Manager_OnDirectoryFileNamesAvailable_StorageContentReadFailure,
                    exception);
            }
        }

        #endregion
    }
}
