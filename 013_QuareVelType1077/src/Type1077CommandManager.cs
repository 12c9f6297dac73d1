/*
 * Runs a block-by-block binary exchange with an instrument over one communication scope, in two
 * modes. In command mode, Execute sends a command's data blocks in turn and blocks the caller in a
 * polling loop until the receive, watchdog or channel-state handlers move State to an end value.
 * In listening mode, received bytes are gathered, trimmed to a frame start, validated and
 * acknowledged up to the last block, whose joined payload goes to
 * CommandDataAvailableEventHandler. Instances built from a port also run enqueued commands from a
 * timer between such transfers. State, the retry counter and the receive buffer are shared by the
 * caller, receive and timer threads.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using QuareVel.Communication;
using QuareVel.DataExchange;
using QuareVel.DeviceCommunication;
using QuareVel.DeviceCommunication.Command;
using QuareVel.Events;
using QuareVel.Exception;
using QuareVel.Extensions;
using QuareVel.Logging;
using QuareVel.SystemConfiguration;
using QuareVel.Type1077.DataExchange;
using QuareVel.Type1077.DataPackage;
using QuareVel.Type1077.InstrumentCommand;
using QuareVel.Type1077.Properties;
using QuareVel.UserInterface;
using QuareVel.WatchDog;

namespace QuareVel.Type1077
{
    /// <summary>
    /// An instance holds a single transfer at a time in Command, State and the buffers below, and
    /// every method in the class reads and writes these same fields, so one transfer's leftovers
    /// are only cleared where a method explicitly resets them.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Command: {this.Command}")]
    [CLSCompliant(false)]
    public class Type1077CommandManager : IDisposable, IProvideProgressInformation
    {
        /// <summary>
        /// Guards the write in the State setter and the test-then-set steps in Transmit and
        /// OnCommunicationChannelStateChanged, so a state check and the change that depends on it
        /// cannot interleave with another thread's change.
        /// </summary>
        private readonly object _stateLocker;
        /// <summary>
        /// True from an Open channel event until the next non-Open event; it keeps
        /// OnChannelDataReceived subscribed at most once, and the watchdog callback uses it to give
        /// up at once when the channel is not usable.
        /// </summary>
        private bool _communicationScopeReady;

        /// <summary>
        /// The blocks of the running command, taken from Command.DataBlocks by ExecuteCommand;
        /// _currentDataBlockNumber indexes into it and only moves forward when the instrument
        /// acknowledges a block of a sending command.
        /// </summary>
        private BinaryBlockDataPackage[] _dataBlocksToTransmit;
        private int _currentDataBlockNumber;
        /// <summary>
        /// The exact bytes of the command block sent last, kept so an InvalidData reply or a
        /// timeout during a sending command can resend the same block.
        /// </summary>
        private byte[] _commandDataBlockToTransmit;

        /// <summary>
        /// Bytes collected across receive events until they form one block that validates; it is
        /// cleared after a valid block, a checksum error or invalid data, and in listening mode a
        /// non-empty buffer means an incoming transfer is in progress.
        /// </summary>
        private List<byte> _incompleteReceivedData;
        /// <summary>
        /// Payload of a receiving transfer, built by appending the data part of each accepted block
        /// in arrival order and handed to subscribers when the last block arrives.
        /// </summary>
        private List<byte> _commandData;
        /// <summary>
        /// Retry counter for the current block, compared with MaximumRetransmissionAttempts using
        /// &lt;=; it goes back to zero only on a valid listen-mode block or an acknowledged sent
        /// block.
        /// </summary>
        private int _blockRetransmissionAttempts;
        /// <summary>
        /// Remembers the last status block sent, so a NotAcknowledged from the instrument can be
        /// answered by sending that same status again.
        /// </summary>
        private CommandRequestType _lastTransmittedDataBlockStatus;
        /// <summary>
        /// Starts at 1 and is replaced by Command.MaximumNumberOfPackageRetransmissions in Execute.
        /// With a value of 2, the first and second errors on a block are retried (1 &lt;= 2, 2
        /// &lt;= 2) and the third (3 &gt; 2) leads to an abort.
        /// </summary>
        private int MaximumRetransmissionAttempts;

        /// <summary>
        /// All reads and writes go through this scope; it is created in the constructor and
        /// disposed by StopListening, and the instance gets no other scope afterwards.
        /// </summary>
        private readonly CommunicationScope _communicationScope;

        /// <summary>
        /// Chooses which receive handler processes incoming bytes; the queue timer also clears it
        /// while a dequeued command runs, so that command's replies are handled by the command-mode
        /// path.
        /// </summary>
        private bool _isInListeningMode;

        /// <summary>
        /// Token passed to Execute; it is only checked when data arrives in command mode, where a
        /// cancelled token sends Abort instead of processing the data.
        /// </summary>
        private CancellationToken _cancellationToken;

        /// <summary>
        /// Serialises ProcessReceivedDataPackages, so two receive events cannot validate and clear
        /// the shared buffer at the same time.
        /// </summary>
        private readonly object _packageProcessLocker;

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);
        
        /// <summary>
        /// The bytes a frame must begin with; SkipLeadingInvalidProtocolData searches for this
        /// sequence to find where a frame starts.
        /// </summary>
        private static readonly byte[] ValidProtocolStartData = new byte[] { 0x42, 0x43 };

        /// <summary>
        /// Replaced in each constructor once the scope exists, so log lines carry the scope's
        /// string form.
        /// </summary>
        private string _logPrefix;

        public Guid Id { get; private set; }

        private CommandState state;

        /// <summary>
        /// Changes to the same value return early, so they neither log nor take the lock. Callers
        /// that already hold _stateLocker can still set State, because a Monitor lock can be
        /// re-entered by the thread that holds it.
        /// </summary>
        public CommandState State
        {
            get { return this.state; }
            protected set
            {
                if (this.state.Equals(value)) { return; }
                if (this.Command != null)
                {
                    Logger.Debug("{0} Changing command state from [{1}] to [{2}] for command [{3}]", this._logPrefix, this.state, value, this.Command.ExecutionCommand);
                }
                lock (this._stateLocker)
                {
                    this.state = value;
                }
            }
        }

        /// <summary>
        /// Message and Exception are cleared at the start of each run and filled when a subscriber
        /// of CommandDataAvailableEventHandler throws.
        /// </summary>
        public string Message { get; private set; }
        public System.Exception Exception { get; private set; }

        /// <summary>
        /// Set only by the instrument constructor; it stays null for an instance built from a
        /// communication port.
        /// </summary>
        public Type1077Instrument Instrument { get; private set; }

        /// <summary>
        /// In listening mode this stays null until a received frame names a command, which is then
        /// looked up and adopted; Execute sets it directly.
        /// </summary>
        public BinaryInstrumentCommand Command { get; set; }

        protected Thread CommandThread { get; set; }

        /// <summary>
        /// The per-command timeout timer whose callback is OnHandleCommunicationTimeout; each end
        /// path deactivates it and sets it to null, so a null value means no transfer is being
        /// timed.
        /// </summary>
        protected WatchDogTimer WatchDog { get; set; }

        /// <summary>
        /// Raised once per receiving transfer, with the joined payload of all its blocks, when the
        /// block numbered TotalBlocks - 1 arrives.
        /// </summary>
        public event EventHandler<ChannelDataReceivedEventArgs> CommandDataAvailableEventHandler;

        /// <summary>
        /// Instance for command mode: it has no command queue or queue timer, so Enqueue drops
        /// commands and only Execute sends anything.
        /// </summary>
        public Type1077CommandManager(Type1077Instrument instrument)
        {
            Contract.Requires<ArgumentNullException>(instrument != null);
            Contract.Requires<ArgumentNullException>(instrument.CommunicationPort != null);

            this._stateLocker = new object();
            this.MaximumRetransmissionAttempts = 1;
            this._packageProcessLocker = new object();
            this._logPrefix = "[Type1077CommandManager]";
            // Seeds the duplicate filter with -1 cast to ChannelState instead of null; the first
            // reported state passes the filter as long as its value differs from that cast.
            this._lastChannelState = (ChannelState)unchecked(-1);

            this._isInListeningMode = false;
            this.Instrument = instrument;
            // The scope is created here but not opened; StartListening is the method in this class
            // that opens it.
            this._communicationScope = instrument.CommunicationPort.CreateCommunicationScope(CancellationToken.None);
            // Subscribing to state changes before the channel opens means the Open event can
            // attach the data handler; without this line no received data would ever reach the
            // manager.
            this._communicationScope.ChannelStateChangedEventHandler += this.OnCommunicationChannelStateChanged;
            this._logPrefix = string.Format("[Type1077CommandManager / {0}]", this._communicationScope);
        }

        /// <summary>
        /// Instance for listening mode: it adds a command queue and a timer that polls it, so
        /// commands can be sent between transfers the instrument starts on its own.
        /// </summary>
        public Type1077CommandManager(CommunicationPort communicationPort)
        {
            Contract.Requires<ArgumentNullException>(communicationPort != null);

            this._stateLocker = new object();
            this.MaximumRetransmissionAttempts = 1;
            this._packageProcessLocker = new object();
            this._logPrefix = "[Type1077CommandManager]";
            this._lastChannelState = (ChannelState)unchecked(-1);
            this._isInListeningMode = true;
            this._commandQueue = new Queue<BinaryInstrumentCommand>();
            this._commandQueueProcessingLocker = new object();
            // The timer calls OnCommandQueueTimerElapsed with an interval argument of 100 and is
            // activated at once, so it starts polling even before StartListening is called.
            this._commandQueueTimer = new WatchDogTimer(100, this.OnCommandQueueTimerElapsed, false, true);
            this._commandQueueTimer.Activate();

            this._isInListeningMode = true;
            this._communicationScope = communicationPort.CreateCommunicationScope(CancellationToken.None);
            this._communicationScope.ChannelStateChangedEventHandler += this.OnCommunicationChannelStateChanged;
            this._logPrefix = string.Format("[Type1077CommandManager / {0}]", this._communicationScope);
        }

        /// <summary>
        /// True while listening with bytes of a partial incoming frame buffered; the queue timer
        /// then skips its tick so a queued command is not sent into the middle of an instrument
        /// transfer.
        /// </summary>
        private bool IsListeningCommandRunning { get { return this._isInListeningMode && this._incompleteReceivedData != null && this._incompleteReceivedData.Any(); } }

        /// <summary>
        /// Adds a command for the queue timer to run later. On an instance without a queue the
        /// command is silently dropped; the queue itself is used as the lock object, matching the
        /// dequeue side.
        /// </summary>
        public void Enqueue(BinaryInstrumentCommand command)
        {
            Contract.Requires<ArgumentNullException>(command != null);
            if (this._commandQueue == null){return;}
            lock (this._commandQueue)
            {
                this._commandQueue.Enqueue(command);
            }
        }

        object _commandQueueProcessingLocker;
        /// <summary>
        /// Runs at most one queued command per tick. The flag check and the mode switch happen
        /// under one lock, so a tick that fires while an earlier one is still executing returns at
        /// once. Even with an empty queue, listening mode is switched off for the length of the
        /// tick.
        /// </summary>
        private void OnCommandQueueTimerElapsed()
        {

            lock (this._commandQueueProcessingLocker)
            {
                if (this.IsListeningCommandRunning)
                {
                    return;
                }
                if (this._isCommandQueueProcessing)
                {
                    return;
                }
                this._isCommandQueueProcessing = true;
                this._isInListeningMode = false;
            }

            try
            {
                BinaryInstrumentCommand command = null;
                lock (this._commandQueue)
                {
                    if (this._commandQueue.Any())
                    {
                        command = this._commandQueue.Dequeue();
                    }
                }
                if (command != null)
                {
                    Logger.Debug("{0} Dequeued command \"{1}\" for processing.", this._logPrefix, command.Name);
                    // Execute blocks this timer thread until the command reaches an end state,
                    // which is why the flag above keeps further ticks out meanwhile.
                    this.Execute(command, CancellationToken.None);
                }
            }
            finally
            {
                // Done in finally so listening mode comes back even when Execute throws; otherwise
                // incoming transfers would keep going to the command-mode handler.
                lock (this._commandQueueProcessingLocker)
                {
                    this._isCommandQueueProcessing = false;
                    this._isInListeningMode = true;
                }
            }
        }


        /// <summary>
        /// Resets all per-transfer state before opening. The buffers are created before Open, so
        /// the data handler attached by the Open event finds them ready.
        /// </summary>
        public void StartListening()
        {
            if (this._communicationScope == null) { throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(Resources.CommunicationChannelUndefined); }

            try
            {
                this._isInListeningMode = true;
                this.Command = null;
                this.State = CommandState.Unknown;
                this.Message = string.Empty;
                this.Exception = null;
                this._commandData = new List<byte>();
                this._incompleteReceivedData = new List<byte>();


                this._communicationScope.Open();
                this._communicationScope.StartListening();
            }
            catch (System.Exception)
            {
                // If the open fails, the manager is left out of listening mode and the exception
                // is passed on to the caller.
                this._isInListeningMode = false;
                throw;
            }
        }

        /// <summary>
        /// Does nothing when not in listening mode. The scope is disposed first and the state
        /// handler is removed in finally, so it is removed even when Dispose throws.
        /// </summary>
        public void StopListening()
        {
            if (!this._isInListeningMode) { return; }
            try
            {
                this._communicationScope.Dispose();
            }
            finally
            {
                // The state handler stays subscribed while listening, so a channel that opens
                // again gets the receive handler again; it is released here, after the Closed of
                // the Dispose.
                this._communicationScope.ChannelStateChangedEventHandler -= this.OnCommunicationChannelStateChanged;
                this._isInListeningMode = false;
            }
        }

        /// <summary>
        /// Set and cleared only under _commandQueueProcessingLocker; it stops overlapping timer
        /// ticks from running two queued commands at once.
        /// </summary>
        private bool _isCommandQueueProcessing;

        /// <summary>
        /// Null on instances built from an instrument, which is what makes Enqueue return without
        /// doing anything there.
        /// </summary>
        private Queue<BinaryInstrumentCommand> _commandQueue;

        private readonly WatchDogTimer _commandQueueTimer;

        /// <summary>
        /// Executes the given command on the communication port.
        /// </summary>
        /// <param name="command">Command that shall be executed on the communication port of the instrument.</param>
        /// <param name="cancellationToken"></param>
        /// <param name="eventLog"></param>
        [CLSCompliant(false)]
        public void Execute(BinaryInstrumentCommand command, CancellationToken cancellationToken, EventLog eventLog = null)
        {
            // Synchronous: the call returns only once the command has ended, and the outcome is
            // read afterwards from State, Message and Exception.
            if (this._communicationScope == null)
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(Resources.CommunicationChannelUndefined);
            }
            if (command == null) { throw ExceptionFactory.Instance.CreateException<ArgumentNullException>(Resources.CommandForExecutionUndefined); }
            // A caller that passes no event log gets a fresh one from EventLogHelper; it is stored
            // in EventLog and passed to every Write of this run.
            this.EventLog = eventLog??EventLogHelper.Create();

            this._cancellationToken = cancellationToken;
            this.Command = command;
            // The retry limit is per command, so the counter checks in the receive and timeout
            // handlers use this command's value.
            this.MaximumRetransmissionAttempts = this.Command.MaximumNumberOfPackageRetransmissions;
            this.ExecuteCommand();
        }

        /// <summary>
        /// Executes the command stored in the private <see cref="Type1077CommandManager._dataBlocksToTransmit"/> field.
        /// </summary>
        private void ExecuteCommand()
        {

            // The previous outcome is cleared so the wait loop below starts from Unknown and does
            // not exit on a result left by an earlier command.
            this.State = CommandState.Unknown;
            this.Message = string.Empty;
            this.Exception = null;

            // Stopping the old watchdog first keeps its callback from firing against the new
            // command's fields.
            if (this.WatchDog != null)
            {
                this.WatchDog.DeActivate();
                this.WatchDog = null;
            }

            // Now set ourself onto a suspended wait state. As soon as the state changes
            // - to done or timeout - the wait state is led and we are able to process
            // the remaining code in the method
            this._commandData = new List<byte>();
            this._incompleteReceivedData = new List<byte>();
            // Command.DataBlocks must hold at least one block, since index 0 is read without a
            // check.
            this._dataBlocksToTransmit = this.Command.DataBlocks;
            this._currentDataBlockNumber = 0;
            this._commandDataBlockToTransmit = this._dataBlocksToTransmit[this._currentDataBlockNumber].PackageBlock;

            // The first reply is timed with FirstAcknowledgeTimeout; receive handling later
            // restarts the timer with ExecutionTimeout, and a sending command switches to
            // LastAcknowledgeTimeout before its final block.
            this.WatchDog = new WatchDogTimer((int)this.Command.FirstAcknowledgeTimeout, this.OnHandleCommunicationTimeout, true, false);
            // Activated before Transmit so even a reply that never comes is timed; Transmit itself
            // restarts the timer right before writing.
            this.WatchDog.Activate();
            this.Transmit(this._commandDataBlockToTransmit);


            // Wait: Command ==> Transmit(Data) ==> Transmit Confirmation ==> We wait for communication event

            while (this.State == CommandState.Unknown || this.State == CommandState.SendingOut || this.State == CommandState.SentOut)
            {
                // Busy wait with a 1 ms sleep. It only ends when another thread moves State out of
                // Unknown, SendingOut or SentOut: the receive handler, the
                // watchdog callback or a write failure. Nothing else bounds this wait.
                Thread.Sleep(1);
            }

            // Reached once State has left the waiting states; the watchdog is stopped so no late
            // timeout can change the result that was just reached.
            if (this.WatchDog != null)
            {
                this.WatchDog.DeActivate();
                this.WatchDog = null;
            }

            // Since some older instruments - like the IC40 needs some time to switch between
            // transmission mode and listening mode do we have here the possibility to wait for
            // a configurable amount of time after a command execution has been ended.
            if (this.Command.WaitPeriodAfterExecution > 0)
            {
                Thread.Sleep((int)this.Command.WaitPeriodAfterExecution);
            }
        }

        /// <summary>
        /// Wraps the bytes in a BinaryDataPackage, optionally dumps them to a file, then writes
        /// them with State set to SendingOut around the write. A CommunicationChannelException sets
        /// Failed, which ends ExecuteCommand's wait loop; other exceptions go to the caller. A
        /// timeout that hits during the write leads to a recursive resend, bounded by the shared
        /// retry counter.
        /// </summary>
        private void Transmit(byte[] dataBlock)
        {
            if (!this._isInListeningMode)
            {
                Logger.Debug("{0} Sending data package block [{1}] of [{2}]. Block size [{3}].", this._logPrefix, this._currentDataBlockNumber + 1, this._dataBlocksToTransmit.Length, this._dataBlocksToTransmit[this._currentDataBlockNumber].PackageBlock.Length);
            }
            else
            {
                Logger.Debug("{0} Sending data package block.", this._logPrefix);
            }

            var dataList = new List<byte>(dataBlock);
            var package = new BinaryDataPackage(dataList);
            try
            {
                var writeTransmissionDumpValue = false;
                try
                {
                    // A dump is written only when this setting exists and parses as true; a
                    // missing, empty or non-boolean value leaves dumping off, and configuration
                    // errors are swallowed.
                    var transmissionDumpValue = ConfigurationManager.AppSettings["A0701B6F-0F77-4C98-8419-C2BEB858F1DA"];
                    if (!string.IsNullOrEmpty(transmissionDumpValue))
                    {
                        bool.TryParse(transmissionDumpValue, out writeTransmissionDumpValue);
                    }
                }
                catch (ConfigurationErrorsException) { }

                if (writeTransmissionDumpValue)
                {
                    var file = string.Empty;
                    try
                    {
                        var dumpDirectory = SystemConfigurationManager.Instance.TemporaryInstrumentDataDirectory;

                        // The name is built from the current local time down to milliseconds;
                        // FileMode.CreateNew throws if the file already exists, and that case is
                        // logged by the general catch below.
                        file = Path.Combine(dumpDirectory, string.Format("Sent-{0:yyyy}{0:MM}{0:dd}-{0:HH}{0:mm}{0:ss}-{0:fff}.{1}", DateTime.Now, "dump"));
                        if (!Directory.Exists(dumpDirectory))
                        {
                            Directory.CreateDirectory(dumpDirectory);
                        }
                        // The demand raises a SecurityException when full access to the dump file
                        // is not granted; like every dump error, it is logged and the transmission
                        // continues.
                        var permission = new FileIOPermission(FileIOPermissionAccess.AllAccess, file);
                        permission.Demand();

                        using (var myStream = new BinaryWriter(new FileStream(file, FileMode.CreateNew)))
                        {
                            myStream.Write(package.Elements.ToArray());
                        }
                    }
                    catch (SecurityException e)
                    {
                        Logger.Error(e, "{0} The access to file {1} has been denied.", this._logPrefix, file);
                    }
                    catch (DirectoryNotFoundException e)
                    {
                        Logger.Error(e, "{0} The direcotry for file file {1} doesn't exist.", this._logPrefix, file);
                    }
                    catch (System.Exception e)
                    {
                        Logger.Error(e, "{0} The dump for instrument data can't be created.", this._logPrefix);
                    }
                }
                // With debug logging on, the outgoing bytes are also parsed back into a block and
                // validated against the current command.
                if (Logger.IsDebugEnabled && this.Command != null)
                {
                    var p = new BinaryBlockDataPackage(dataList.ToArray());
                    p.Validate(this.Command, false);
                }

                // State is set to SendingOut before the write. That way a watchdog timeout that
                // fires during Write leaves TimedOut behind, and the check below can
                // spot it.
                this.State = CommandState.SendingOut;
                if (this.WatchDog != null)
                {
                    Logger.Debug("{0} Restarting watchdog before sending out data.", this._logPrefix);
                    // Each write gets a fresh timeout window, so a long gap before a resend does
                    // not count against the block being sent.
                    this.WatchDog.Restart();
                }

                this._communicationScope.Write(package, this.EventLog);

                var retransmitAfterTimeout = false;
                // Decided under the lock so the watchdog cannot change State between the test and
                // the update. If a reply has already moved State to an end value during the write,
                // that value is left as it is.
                lock (this._stateLocker)
                {
                    if (this.State == CommandState.SendingOut) { this.State = CommandState.SentOut; }
                    else if (this.State == CommandState.TimedOut)
                    {
                        Logger.Debug("{0} A timeout occurred while sending out data", this._logPrefix);
                        retransmitAfterTimeout = true;
                    }
                }

                if (retransmitAfterTimeout)
                {
                    // Example with a limit of 1 and the counter at 0: the counter becomes 1 and
                    // the block is sent again; if that write also times out, 1 < 1 fails and State
                    // stays TimedOut, which ends the wait loop.
                    if (this.MaximumRetransmissionAttempts > 0)
                    {
                        Logger.Debug("{0} Retransmitting because of a timeout", this._logPrefix);
                        if (this._blockRetransmissionAttempts < this.MaximumRetransmissionAttempts)
                        {
                            this._blockRetransmissionAttempts++;
                            this.Transmit(dataBlock);
                        }
                    }
                    else
                    {
                        Logger.Debug("{0} Retransmitting disabled", this._logPrefix);
                    }
                }
            }
            catch (CommunicationChannelException e)
            {
                Logger.Error(e, "{0} Failure while writing data to [{1}]", this._logPrefix, this._communicationScope);
                this.State = CommandState.Failed;
            }
        }

        /// <summary>
        /// Repeats whatever status block was sent last, used when the instrument reports it did not
        /// accept that status.
        /// </summary>
        private void ReTransmitLastCommandModeStatusBlock()
        {
            this.TransmitCommandModeStatusBlock(this._lastTransmittedDataBlockStatus);
        }

        /// <summary>
        /// Builds a status-only block, number 0 of 1 with no data, naming the current block's
        /// command; Abort names Command.ExecutionCommand instead. The status is recorded before the
        /// checks, so it is remembered even when nothing can be sent, and a sent Abort moves State
        /// to Canceled.
        /// </summary>
        private void TransmitCommandModeStatusBlock(CommandRequestType status)
        {
            var executionCommand = string.Empty;
            BinaryBlockDataPackage statusDataBlock = null;
            this._lastTransmittedDataBlockStatus = status;
            if (status != CommandRequestType.Abort)
            {
                if (this._dataBlocksToTransmit != null && this._dataBlocksToTransmit.Length > 0 && this._dataBlocksToTransmit[this._currentDataBlockNumber] != null)
                {
                    executionCommand = this._dataBlocksToTransmit[this._currentDataBlockNumber].Command;
                    statusDataBlock = new BinaryBlockDataPackage(executionCommand, 0, 1, status, null);
                }
            }
            else
            {
                if (this.Command != null)
                {
                    statusDataBlock = new BinaryBlockDataPackage(this.Command.ExecutionCommand, 0, 1, CommandRequestType.Abort, null);
                }
            }

            if (statusDataBlock != null)
            {
                if (status == CommandRequestType.Acknowledged || status == CommandRequestType.NotAcknowledged)
                {
                    Logger.Debug("{0} Sending [{4}] data block for command [{1}] (block [{2}] of [{3}]) to instrument.", this._logPrefix, executionCommand, this._currentDataBlockNumber + 1, this._dataBlocksToTransmit != null ? this._dataBlocksToTransmit.Length : 0, statusDataBlock.StatusCode);
                }
                else
                {
                    Logger.Debug("{0} Sending [{4}] data block for command [{1}] (block [{2}] of [{3}]) to instrument.", this._logPrefix, executionCommand, this._currentDataBlockNumber + 1, this._dataBlocksToTransmit != null ? this._dataBlocksToTransmit.Length : 0, statusDataBlock.StatusCode);
                }
                this.Transmit(statusDataBlock.PackageBlock);
            }
            else
            {
                Logger.Debug("{0} Request to send status to instrument refused because no command is active that requires to send an acknowledge", this._logPrefix);
            }

            // Canceled is an end state, so sending Abort also releases a caller waiting in
            // ExecuteCommand.
            if (statusDataBlock != null && statusDataBlock.StatusCode == CommandRequestType.Abort)
            {
                this.State = CommandState.Canceled;
            }
        }

        /// <summary>
        /// Same status block as in command mode, but named after Command.ExecutionCommand and sent
        /// only while a command is known. Abort here leaves State unchanged; the callers set
        /// Canceled themselves.
        /// </summary>
        private void TransmitListenModeStatusBlock(CommandRequestType status)
        {
            this._lastTransmittedDataBlockStatus = status;
            var executionCommand = this.Command != null ? this.Command.ExecutionCommand : string.Empty;

            if (!string.IsNullOrEmpty(executionCommand))
            {
                var statusDataBlock = new BinaryBlockDataPackage(executionCommand, 0, 1, status, null);

                Logger.Info("{0} Sending [{4}] data block for command [{1}] (block [{2}] of [{3}]) to instrument.", this._logPrefix, executionCommand, this._currentDataBlockNumber + 1, this._dataBlocksToTransmit != null ? this._dataBlocksToTransmit.Length : 0, status);
                this.Transmit(statusDataBlock.PackageBlock);
            }
            else
            {
                Logger.Debug("{0} Request to send status to instrument refused because no command is active that requires to send an acknowledge", this._logPrefix);
            }
        }

        private void ReTransmitLastListenModeStatusBlock()
        {
            this.TransmitListenModeStatusBlock(this._lastTransmittedDataBlockStatus);
        }

        /// <summary>
        /// The mode is read at the moment each event arrives, so the queue timer switching modes
        /// changes where the very next bytes go.
        /// </summary>
        private void OnChannelDataReceived(object sender, ChannelDataReceivedEventArgs e)
        {
            if (!this._isInListeningMode)
            {
                this.OnChannelDataReceivedInCommandMode(sender, e);
            }
            else
            {
                this.OnChannelDataReceivedListenerMode(sender, e);
            }
        }

        /// <summary>
        /// Cancellation is checked before anything else, even before the null command check, so a
        /// cancelled token answers incoming data with Abort. Every receipt, even an empty one,
        /// restarts the watchdog with ExecutionTimeout. Data arriving after an end state is logged
        /// and dropped; anything else is appended, trimmed to a frame start and processed.
        /// </summary>
        private void OnChannelDataReceivedInCommandMode(object sender, ChannelDataReceivedEventArgs e)
        {
            if (this._cancellationToken.IsCancellationRequested)
            {
                this.TransmitCommandModeStatusBlock(CommandRequestType.Abort);
                return;
            }
            if (this.Command == null) { return; }

            if (this.WatchDog != null && this.Command != null)
            {
                Logger.Debug("{0} Restarting watchdog since data has been received.", this._logPrefix);
                this.WatchDog.Restart((int)this.Command.ExecutionTimeout);
            }

            if (e == null || e.DataPackage == null || e.DataPackage.Elements.Count <= 0) { return; }

            var executionCommand = this.Command != null ? this.Command.ExecutionCommand : "<Unknown>";
            var commandName = this.Command != null ? this.Command.Name : "<Unknown>";
            if (this.State == CommandState.Canceled || this.State == CommandState.Failed || this.State == CommandState.Performed || this.State == CommandState.TimedOut)
            {
                if (Logger.IsDebugEnabled)
                {
                    var msg = new StringBuilder();
                    msg.AppendFormat("The command {0} ({1}) has received data but is already marked as done (status {2}). ", commandName, executionCommand, this.State);
                    msg.AppendFormat("The following data won't be processed. Data Dump [{0}]", e.DataPackage.Elements.ToArray().ToHex());
                    Logger.Debug("{0} {1}", this._logPrefix, msg);
                }

                return;
            }

            this._incompleteReceivedData.AddRange(e.DataPackage.Elements.ToArray());

            // #################### Read non protocol data & data header
            byte[] rawData = SkipLeadingInvalidProtocolData(this._incompleteReceivedData.ToArray());

            // Did we remove some bytes until a new start which might be valid???
            // -> This means we have to copy the found bytes back into the data package.
            if (rawData != null && rawData.Length != this._incompleteReceivedData.Count())
            {
                // Is there any data left in the received bytes??
                this._incompleteReceivedData = rawData.Count() > 0 ? new List<byte>(rawData) : new List<byte>();
            }

            // A null or non-CommunicationPort value here makes processing return without touching
            // the buffer.
            this.ProcessReceivedDataPackages(e.CommunicationPort);
        }

        /// <summary>
        /// Handles transfers the instrument starts on its own. After the same trimming as in
        /// command mode, the first frame names the command to adopt, the frame is validated, and
        /// the result decides between waiting, asking for a resend, aborting or accepting the
        /// block.
        /// </summary>
        private void OnChannelDataReceivedListenerMode(object sender, ChannelDataReceivedEventArgs e)
        {
            if (!this._isInListeningMode) { return; }
            if (e == null || e.DataPackage == null || e.DataPackage.Elements == null || e.DataPackage.Elements.Count == 0) { return; }
            this._incompleteReceivedData.AddRange(e.DataPackage.Elements.ToArray());
            
            // #################### Read non protocol data & data header
            byte[] rawData = SkipLeadingInvalidProtocolData(this._incompleteReceivedData.ToArray());

            // Did we remove some bytes until a new start which might be valid???
            // -> This means we have to copy the found bytes back into the data package.
            if (rawData != null && rawData.Length != this._incompleteReceivedData.Count())
            {
                // Is there any data left in the received bytes??
                this._incompleteReceivedData = rawData.Count() > 0 ? new List<byte>(rawData) : new List<byte>();
            }
            
            // Trimming can leave nothing behind, for example when the bytes held no frame start;
            // there is then nothing to validate yet.
            if (this._incompleteReceivedData == null || !this._incompleteReceivedData.Any()) { return; }

            if (this.WatchDog != null && this.Command != null)
            {
                this.WatchDog.Restart((int)this.Command.ExecutionTimeout);
            }
            var dataBlock = new BinaryBlockDataPackage(this._incompleteReceivedData.ToArray());

            // A command is looked up by name only when none is active, so later frames of the same
            // transfer are checked against the command named by the first one.
            if (this.Command == null && !string.IsNullOrEmpty(dataBlock.Command))
            {
                this.Command = InstrumentCommands.GetCommandByName(dataBlock.Command);
            }

            var validationResult = dataBlock.Validate(this.Command, true);

            var executionCommand = this.Command != null ? this.Command.ExecutionCommand : "<Unknown>";
            var commandName = this.Command != null ? this.Command.Name : "<Unknown>";
            // Frames after an end state are dropped. Unlike the command-mode check, TimedOut is
            // not in this list.
            if (this.State == CommandState.Canceled || this.State == CommandState.Failed || this.State == CommandState.Performed)
            {
                if (Logger.IsDebugEnabled)
                {
                    var msg = new StringBuilder();
                    msg.AppendFormat("The command {0} ({1}) has received data but is already marked as done (status {2}). ", commandName, executionCommand, this.State);
                    msg.AppendFormat("The following data won't be processed. Data Dump [{0}]", e.DataPackage.Elements.ToArray().ToHex());
                    Logger.Debug("{0} {1}", this._logPrefix, msg);
                }

                return;
            }

            switch (validationResult)
            {
                // The buffer is kept so the next receive event can complete the frame.
                case DataPackageValidationResult.NotEnoughData:
                    Logger.Debug("{0} Received incomplete data package for block. {1}", this._logPrefix, dataBlock);
                    break;

                // The bad bytes are dropped and NotAcknowledged asks the instrument to resend.
                // With a limit of 1, the first error gives a counter of 1 (1 <= 1) and a resend
                // request; the second gives 2 and an Abort.
                case DataPackageValidationResult.ChecksumMismatch:
                    this._incompleteReceivedData.Clear();
                    this._blockRetransmissionAttempts++;
                    if (this._blockRetransmissionAttempts <= this.MaximumRetransmissionAttempts)
                    {
                        if (Logger.IsInfoEnabled)
                        {
                            var msg = new StringBuilder();
                            msg.AppendFormat("Received data package with wrong checksum. {0}", dataBlock);
                            msg.AppendFormat("Starting retransmission {0}/{1} ", this._blockRetransmissionAttempts, this.MaximumRetransmissionAttempts);
                            Logger.Info("{0} {1}", this._logPrefix, msg);
                        }

                        TransmitListenModeStatusBlock(CommandRequestType.NotAcknowledged);
                    }
                    else
                    {
                        if (Logger.IsErrorEnabled)
                        {
                            var msg = new StringBuilder();

                            msg.AppendFormat("Received data package with wrong checksum. {0}", dataBlock);
                            msg.AppendFormat("The maximum number of {0} retransmission for this package has been reached. ", this.MaximumRetransmissionAttempts);
                            msg.Append("Sending request to abort communication.");
                            Logger.Error("{0} {1}", this._logPrefix, msg);
                        }

                        this.TransmitListenModeStatusBlock(CommandRequestType.Abort);
                        this.State = CommandState.Canceled;
                    }
                    break;

                // Handled exactly like a checksum error: drop the bytes, count the attempt, and
                // ask for a resend until the limit is passed, then abort.
                case DataPackageValidationResult.InvalidData:
                    this._incompleteReceivedData.Clear();
                    this._blockRetransmissionAttempts++;
                    if (this._blockRetransmissionAttempts <= this.MaximumRetransmissionAttempts)
                    {
                        if (Logger.IsInfoEnabled)
                        {
                            var msg = new StringBuilder();
                            msg.AppendFormat("Received an invalid data package. {0}", dataBlock);
                            msg.AppendFormat("Starting retransmission {0}/{1}.", this._blockRetransmissionAttempts, this.MaximumRetransmissionAttempts);
                            Logger.Info("{0} {1}", this._logPrefix, msg);
                        }

                        this.TransmitListenModeStatusBlock(CommandRequestType.NotAcknowledged);
                    }
                    else
                    {
                        if (Logger.IsErrorEnabled)
                        {
                            var msg = new StringBuilder();
                            msg.AppendFormat("Received an invalid data package. {0}", dataBlock);
                            msg.AppendFormat("The maximum number of {0} retransmission for this package has been reached. ", this.MaximumRetransmissionAttempts);
                            msg.AppendFormat("Requesting to abort communication.");
                            Logger.Error("{0} {1}", this._logPrefix, msg);
                        }

                        this.TransmitListenModeStatusBlock(CommandRequestType.Abort);
                        this.State = CommandState.Canceled;
                    }
                    break;

                // A good frame resets the retry counter, so the limit applies per block rather
                // than per transfer.
                case DataPackageValidationResult.Valid:
                    this._incompleteReceivedData.Clear();
                    this._blockRetransmissionAttempts = 0;
                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug("{0} Received a valid data package. {1}", this._logPrefix, dataBlock);
                    }
                    // Listening mode only accepts receiving commands; a sending command throws
                    // NotSupportedException out of the receive handler.
                    if (this.Command != null && this.Command.ExecutionCommandType == BinaryInstrumentCommandType.SendingDataCommand)
                    {
                        throw ExceptionFactory.Instance.CreateException<NotSupportedException>();
                    }
                    if (this.Command != null && this.Command.ExecutionCommandType == BinaryInstrumentCommandType.ReceivingDataCommand)
                    {
                        switch (dataBlock.StatusCode)
                        {
                            // The instrument rejected the last status it got, so that status is
                            // sent again.
                            case CommandRequestType.NotAcknowledged:
                                this.ReTransmitLastListenModeStatusBlock();
                                break;
                            // Block numbers start at 0, so the BlockNumber < TotalBlocks check
                            // acknowledges every block, the last one included. With TotalBlocks 3,
                            // blocks 0, 1 and 2 are acknowledged and block 2 finishes the
                            // transfer.
                            case CommandRequestType.Acknowledged:
                                this._commandData.AddRange(dataBlock.DataBlock);
                                if (dataBlock.BlockNumber < dataBlock.TotalBlocks)
                                {
                                    this.TransmitListenModeStatusBlock(CommandRequestType.Acknowledged);
                                }
                                // After this end, Command and the buffers are not reset, so later
                                // frames are dropped by the end-state check above until State is
                                // reset by StartListening or ExecuteCommand.
                                if (dataBlock.BlockNumber == (dataBlock.TotalBlocks - 1))
                                {
                                    if (this.WatchDog != null)
                                    {
                                        this.WatchDog.DeActivate();
                                        this.WatchDog = null;
                                    }

                                    if (this.CommandDataAvailableEventHandler != null)
                                    {
                                        var package = new BinaryDataPackage(this._commandData);
                                        Logger.Debug("{0} Command [{1}] has been completed. Received data [{2}]", this._logPrefix, this.Command, this._commandData.ToArray().ToHex());
                                        
                                        try
                                        {
                                            Logger.Debug("{0} Informing subscribers about new data.", this._logPrefix);
                                            this.CommandDataAvailableEventHandler(this, new ChannelDataReceivedEventArgs(e.CommunicationPort, package));
                                        }
                                        catch (System.Exception ex)
                                        {
                                            Logger.Error(ex, "{0} Failure while informing subscribers about command data.", this._logPrefix);
                                            this.Message = Resources.Type1077CommandManager_InvalidInstrumentData;
                                            this.Exception = ex;
                                            this.State = CommandState.Failed;
                                        }
                                    }

                                    // This is reached even after a subscriber failure, so the
                                    // final state is Performed in both cases.
                                    this.State = CommandState.Performed;
                                }
                                break;
                            // An abort sent by the instrument ends the transfer with its own
                            // state, distinct from Canceled, which is used for aborts sent by this
                            // side.
                            case CommandRequestType.Abort:
                                this.State = CommandState.InstrumentAbort;
                                break;
                            // Same block handling as Acknowledged, with different completion:
                            // State becomes Performed before the subscribers run, and after they
                            // return without error Command and both buffers are reset so the next
                            // transfer starts from scratch. A throwing subscriber leaves State as
                            // Failed.
                            case CommandRequestType.Request:
                                this._commandData.AddRange(dataBlock.DataBlock);
                                if (dataBlock.BlockNumber < dataBlock.TotalBlocks)
                                {
                                    this.TransmitListenModeStatusBlock(CommandRequestType.Acknowledged);
                                }
                                if (dataBlock.BlockNumber == (dataBlock.TotalBlocks - 1))
                                {
                                    if (this.WatchDog != null)
                                    {
                                        this.WatchDog.DeActivate();
                                        this.WatchDog = null;
                                    }

                                    if (this.CommandDataAvailableEventHandler != null)
                                    {
                                        var package = new BinaryDataPackage(this._commandData);
                                        Logger.Debug("{0} Command [{1}] has been completed. Received data [{2}]", this._logPrefix, this.Command, this._commandData.ToArray().ToHex());

                                        // State is set to Performed before subscribers are called. When
                                        // they return without error, the manager is reset to
                                        // Unknown with no command, so the next transfer the
                                        // instrument starts on its own is picked up from scratch.
                                        this.State = CommandState.Performed;

                                        try
                                        {
                                            Logger.Debug("{0} Informing subscribers about new data.", this._logPrefix);
                                            this.CommandDataAvailableEventHandler(this, new ChannelDataReceivedEventArgs(e.CommunicationPort, package));
                                            this.State = CommandState.Unknown;
                                            this.Command = null;
                                            this._commandData = new List<byte>();
                                            this._incompleteReceivedData = new List<byte>();
                                        }
                                        catch (System.Exception ex)
                                        {
                                            Logger.Error(ex, "{0} Failure while informing subscribers about command data.", this._logPrefix);
                                            this.Message = Resources.Type1077CommandManager_InvalidInstrumentData;
                                            this.Exception = ex;
                                            this.State = CommandState.Failed;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Scans each offset for the start bytes. At a match it needs at least six bytes from that
        /// offset; with fewer, the whole input is returned unchanged to wait for more data.
        /// Otherwise the 16-bit value at offset + 4 is compared with
        /// BinaryBlockDataPackage.ProtocolVersion: equal returns the data from the match on, while
        /// a mismatch or converter error keeps scanning. No valid start gives an empty array.
        /// </summary>
        internal static byte[] SkipLeadingInvalidProtocolData(byte[] rawData)
        {
            // Null, empty or inputs shorter than the start sequence are returned as they are, so
            // callers can hand over a partial first read.
            if (rawData == null || !rawData.Any() || rawData.Count() < ValidProtocolStartData.Length) { return rawData; }

            var newData = new byte[] { };

            for (int i = 0; i < rawData.Count(); i++)
            {
                bool isMatching = true;
                for (int j = 0; j < ValidProtocolStartData.Length; j++)
                {
                    // The length check stops a match from reading past the end when the start
                    // bytes would straddle the end of the data.
                    if ((rawData.Count() <= (i + j)) ||
                        rawData[i + j] != ValidProtocolStartData[j])
                    {
                        // "BC" doesn't match
                        isMatching = false;
                        break;
                    }
                }
                if (isMatching)
                {
                    // BC found 
                    // Check if we have the whole header.
                    if (rawData.Count() < (i + 6))
                    {
                        // We don't.
                        newData = rawData;
                        break;
                    }
                    try
                    {
                        var version = DataConverter.ToUInt16(rawData, i + 4);
                        if (version == BinaryBlockDataPackage.ProtocolVersion) // 9320 -> Version 0x24 0x68
                        {
                            newData = rawData.Skip(i).ToArray();
                            break;
                        }
                    }
                    catch (DataConverterException) { }
                }
            }
            return newData;
        }

        /// <summary>
        /// Received data might be incomplete and expand multiple packages because the transmission buffer of the transmitting 
        /// system might be smaller then the needed transmission bytes.
        /// </summary>
        /// <param name="port"></param>
        private void ProcessReceivedDataPackages(object port)
        {
            // Each call parses one block from the front of the buffer, and every result except
            // NotEnoughData clears the whole buffer afterwards.
            lock (this._packageProcessLocker)
            {
                //area raw data to process was available - possibly only one data package but also maybe more then one package reside in the binary stream
                if (this._incompleteReceivedData == null || !this._incompleteReceivedData.Any()) { return; }
                var comPort = port as CommunicationPort;
                // The port is passed on to subscribers with the payload, so processing needs a
                // CommunicationPort; any other value leaves the buffer for the next event.
                if (comPort == null) { return; }
                var executionCommand = this.Command != null ? this.Command.ExecutionCommand : "<Unknown>";
                var commandName = this.Command != null ? this.Command.Name : "<Unknown>";

                var currentBlock = new BinaryBlockDataPackage(this._incompleteReceivedData.ToArray());

                var validationResult = currentBlock.Validate(this.Command, true);
                switch (validationResult)
                {
                    // The expected size in the log is the transmission header plus the block size
                    // declared in the header, set against the bytes received so far.
                    case DataPackageValidationResult.NotEnoughData:
                        Logger.Debug("{0} Received incomplete data package for block [{1}] of [{2}] from instrument. Status is [{3}]. Expected raw data size [{4}]. Received raw data size [{5}]", this._logPrefix, currentBlock.BlockNumber + 1, currentBlock.TotalBlocks, currentBlock.StatusCode, BinaryBlockDataPackage.TransmissionHeaderSize + currentBlock.BlockSize, currentBlock.EntireDataPackageBlock.Length);
                        break;
                    // Command-mode twin of the listen-mode checksum case; here the Abort goes
                    // through TransmitCommandModeStatusBlock, which already sets Canceled before
                    // the explicit assignment below.
                    case DataPackageValidationResult.ChecksumMismatch:
                        this._incompleteReceivedData.Clear();
                        this._blockRetransmissionAttempts++;
                        if (this._blockRetransmissionAttempts <= this.MaximumRetransmissionAttempts)
                        {
                            if (Logger.IsInfoEnabled)
                            {

                                var msg = new StringBuilder();
                                msg.AppendFormat("{0} ", this._logPrefix);
                                msg.AppendFormat("Received data package with wrong checksum while executing command {0} ({1}). ", commandName, executionCommand);
                                msg.AppendFormat("Starting retransmission {0}/{1} ", this._blockRetransmissionAttempts, this.MaximumRetransmissionAttempts);
                                msg.AppendFormat("for block {0}/{1}. ", currentBlock.BlockNumber + 1, currentBlock.TotalBlocks);
                                msg.AppendFormat("The current data package is in status {0} and has a block size of {1} bytes.", currentBlock.StatusCode, currentBlock.BlockSize);
                                Logger.Info(msg.ToString());
                            }

                            this.TransmitCommandModeStatusBlock(CommandRequestType.NotAcknowledged);
                        }
                        else
                        {
                            if (Logger.IsErrorEnabled)
                            {

                                var msg = new StringBuilder();
                                msg.AppendFormat("{0} ", this._logPrefix);
                                msg.AppendFormat("Received data package with wrong checksum while executing command {0} ({1}). ", commandName, executionCommand);
                                msg.AppendFormat("The maximum number of {0} retransmission for this package has been reached. ", this.MaximumRetransmissionAttempts);
                                msg.AppendFormat("Requesting to abort communication. Last received data package has had status {0}.", currentBlock.StatusCode);
                                Logger.Error(msg.ToString());
                            }

                            this.TransmitCommandModeStatusBlock(CommandRequestType.Abort);
                            this.State = CommandState.Canceled;
                        }
                        break;

                    case DataPackageValidationResult.InvalidData:
                        this._incompleteReceivedData.Clear();
                        this._blockRetransmissionAttempts++;
                        if (this._blockRetransmissionAttempts <= this.MaximumRetransmissionAttempts)
                        {
                            if (Logger.IsInfoEnabled)
                            {

                                var msg = new StringBuilder();
                                msg.AppendFormat("{0} ", this._logPrefix);
                                msg.AppendFormat("Received an invalid data package while executing command {0} ({1}). ", commandName, executionCommand);
                                msg.AppendFormat("Starting retransmission {0}/{1} ", this._blockRetransmissionAttempts, this.MaximumRetransmissionAttempts);
                                msg.AppendFormat("for block {0}/{1}. ", currentBlock.BlockNumber + 1, currentBlock.TotalBlocks);
                                msg.AppendFormat("The current data package is in status {0} and has a block size of {1} bytes.", currentBlock.StatusCode, currentBlock.BlockSize);
                                Logger.Info(msg.ToString());
                            }

                            // The resend depends on direction: a receiving command asks the
                            // instrument to resend, while a sending command resends the block it
                            // sent last.
                            if (this.Command != null && this.Command.ExecutionCommandType == BinaryInstrumentCommandType.ReceivingDataCommand)
                            {
                                this.TransmitCommandModeStatusBlock(CommandRequestType.NotAcknowledged);
                            }
                            else if (this.Command != null && this.Command.ExecutionCommandType == BinaryInstrumentCommandType.SendingDataCommand && this._dataBlocksToTransmit != null && this._commandDataBlockToTransmit != null)
                            {
                                this.Transmit(this._commandDataBlockToTransmit);
                            }
                        }
                        else
                        {
                            if (Logger.IsErrorEnabled)
                            {
                                var msg = new StringBuilder();
                                msg.AppendFormat("{0} ", this._logPrefix);
                                msg.AppendFormat("Received an invalid data package while executing command {0} ({1}). ", commandName, executionCommand);
                                msg.AppendFormat("The maximum number of {0} retransmission for this package has been reached. ", this.MaximumRetransmissionAttempts);
                                msg.AppendFormat("Requesting to abort communication. Last received data package has had status {0}.", currentBlock.StatusCode);
                                Logger.Error(msg.ToString());
                            }

                            this.TransmitCommandModeStatusBlock(CommandRequestType.Abort);
                            this.State = CommandState.Canceled;
                        }
                        break;

                    case DataPackageValidationResult.Valid:
                        this._incompleteReceivedData.Clear();
                        {
                            var msg = new StringBuilder();

                            if (Logger.IsDebugEnabled)
                            {
                                msg = new StringBuilder();
                                msg.AppendFormat("{0} ", this._logPrefix);
                                msg.AppendFormat("Received a valid data package while executing command {0} ({1}). ", commandName, executionCommand);
                                msg.AppendFormat("Number of received blocks is {0}. ", currentBlock.BlockNumber);
                                msg.AppendFormat("The data package is in status {0} and has a block size of {1} bytes.", currentBlock.StatusCode, currentBlock.BlockSize);
                                msg.AppendFormat("The entire raw data length for this package is {0} bytes.", currentBlock.EntireDataPackageBlock.Length);
                                Logger.Debug(msg.ToString());
                            }

                            // The instrument's reply to a block this side sent; its status decides
                            // whether to resend, move to the next block or stop.
                            if (this.Command != null && this.Command.ExecutionCommandType == BinaryInstrumentCommandType.SendingDataCommand)
                            {
                                switch (currentBlock.StatusCode)
                                {
                                    // The same block is sent again while the counter stays within
                                    // the limit; past it the command ends as Canceled without an
                                    // Abort being sent.
                                    case CommandRequestType.NotAcknowledged:
                                        // Don't increment the data package pointer
                                        // but retransmit the last data block.
                                        this._blockRetransmissionAttempts++;
                                        if (this._blockRetransmissionAttempts <= this.MaximumRetransmissionAttempts)
                                        {
                                            this.Transmit(this._dataBlocksToTransmit[this._currentDataBlockNumber].PackageBlock);
                                        }
                                        else
                                        {
                                            Logger.Info("{0} PC is aborting communication due to retransmissions errors while exchanging block [{1}] of [{2}] block size [{3}] [retransmission {4}/{5}]. Received status code for block is [{6}].", this._logPrefix, currentBlock.BlockNumber + 1, currentBlock.TotalBlocks, currentBlock.BlockSize, this._blockRetransmissionAttempts, this.MaximumRetransmissionAttempts, currentBlock.StatusCode);
                                            this.State = CommandState.Canceled;
                                        }
                                        break;

                                    // Example with three blocks: the ack for block 0 moves the
                                    // index to 1 and sends block 1; the next ack moves it to 2,
                                    // switches the watchdog to LastAcknowledgeTimeout and sends
                                    // block 2; the last ack moves it to 3, which ends the command
                                    // as Performed.
                                    case CommandRequestType.Acknowledged:
                                        this._blockRetransmissionAttempts = 0;
                                        this._currentDataBlockNumber++;
                                        var message = string.Empty;
                                        if (this._dataBlocksToTransmit.Length > 1)
                                        {
                                            // The count shown is the number of blocks acknowledged
                                            // so far, so after the first of three acks it reports
                                            // step 1 of 3.
                                            message = string.Format(Resources.Type1077CommandManager_ProcessReceivedDataPackages, this._currentDataBlockNumber, this._dataBlocksToTransmit.Length, this.Command.ActionDescription);
                                        }
                                        else
                                        {
                                            message = string.Format("{0}", this.Command.ActionDescription);
                                        }
                                        var stepInformation = new ProgressingEventArgs(this._dataBlocksToTransmit.Length) { OverallStepDescription = string.Format(Resources.Type1077CommandManager_RunningNamedCommand, this.Command.Name) };
                                        this.InformProgressListeners(stepInformation, this._currentDataBlockNumber, message);
                                        // Replies to sent blocks may also carry data, which is
                                        // collected on the command itself rather than in
                                        // _commandData.
                                        if (currentBlock.DataBlock != null)
                                        {
                                            this.Command.ReceivedPayloadData.AddRange(currentBlock.DataBlock);
                                        }

                                        if (this._currentDataBlockNumber < this._dataBlocksToTransmit.Length)
                                        {
                                            if (this.WatchDog != null && (this._currentDataBlockNumber == this._dataBlocksToTransmit.Length - 1))
                                            {
                                                this.WatchDog.Restart(this.Command.LastAcknowledgeTimeout);
                                            }
                                            // There are more data blocks available for the instrument command execution
                                            this._commandDataBlockToTransmit = this._dataBlocksToTransmit[this._currentDataBlockNumber].PackageBlock;
                                            this.Transmit(this._commandDataBlockToTransmit);
                                        }
                                        else
                                        {
                                            Logger.Debug("{0} Command [{1}] has been completed. Received data [{2}]", this._logPrefix, this.Command.ExecutionCommand, this._commandData.ToArray().ToHex());
                                            this.State = CommandState.Performed;
                                        }
                                        break;
                                    // Abort, shutdown and an unexpected request from the
                                    // instrument all end a sending command as Canceled without a
                                    // status block being sent back.
                                    case CommandRequestType.Abort:
                                        Logger.Info("{0} Instrument is signaling an communication abort while exchanging block [{1}] of [{2}] block size [{3}] [retransmission {4}/{5}]. Received status code for block is [{6}].", this._logPrefix, currentBlock.BlockNumber + 1, currentBlock.TotalBlocks, currentBlock.BlockSize, this._blockRetransmissionAttempts, this.MaximumRetransmissionAttempts, currentBlock.StatusCode);
                                        this.State = CommandState.Canceled;
                                        break;
                                    case CommandRequestType.InstrumentShutdown:
                                        Logger.Info("{0} Instrument is signaling that its about to shutdown an communication abort while exchanging block [{1}] of [{2}] block size [{3}] [retransmission {4}/{5}]. Received status code for block is [{6}].", this._logPrefix, currentBlock.BlockNumber + 1, currentBlock.TotalBlocks, currentBlock.BlockSize, this._blockRetransmissionAttempts, this.MaximumRetransmissionAttempts, currentBlock.StatusCode);
                                        this.State = CommandState.Canceled;
                                        break;
                                    case CommandRequestType.Request:
                                        Logger.Info("{0} Stopping communication. Got a command request from instrument while exchanging block [{1}] of [{2}] block size [{3}] [retransmission {4}/{5}]. Received status code for block is [{6}]. A request from an instrument insn't supported.", this._logPrefix, currentBlock.BlockNumber + 1, currentBlock.TotalBlocks, currentBlock.BlockSize, this._blockRetransmissionAttempts, this.MaximumRetransmissionAttempts, currentBlock.StatusCode);

                                        this.State = CommandState.Canceled;
                                        break;
                                }
                            }
                            // Only one of the two direction branches can run, because both test
                            // the same ExecutionCommandType.
                            if (this.Command != null && this.Command.ExecutionCommandType == BinaryInstrumentCommandType.ReceivingDataCommand)
                            {
                                switch (currentBlock.StatusCode)
                                {
                                    // Before the last block, the request block at the current
                                    // index is sent again, which for a receiving command is the
                                    // first block because the index only moves in the sending
                                    // branch; at the last block the last status is repeated
                                    // instead.
                                    case CommandRequestType.NotAcknowledged:
                                        if (currentBlock.BlockNumber < (currentBlock.TotalBlocks - 1))
                                        {
                                            // Just resend the request command and wait for the instruments
                                            // response.
                                            this.Transmit(this._dataBlocksToTransmit[this._currentDataBlockNumber].PackageBlock);
                                        }
                                        else
                                        {
                                            // Last response was received. A failure occured and the
                                            // instrument want's a retransmission.
                                            this.ReTransmitLastCommandModeStatusBlock();
                                        }
                                        break;
                                    // Each accepted block adds its data to _commandData and
                                    // reports progress as BlockNumber of TotalBlocks.
                                    case CommandRequestType.Acknowledged:
                                        this._commandData.AddRange(currentBlock.DataBlock);
                                        string message;
                                        if (currentBlock.BlockNumber <= currentBlock.TotalBlocks)
                                        {
                                            message = string.Format(Resources.Type1077CommandManager_ProcessReceivedDataPackages, currentBlock.BlockNumber, currentBlock.TotalBlocks, this.Command.ActionDescription);
                                        }
                                        else
                                        {
                                            message = string.Format("{0}", this.Command.ActionDescription);
                                        }
                                        var stepInformation = new ProgressingEventArgs(currentBlock.TotalBlocks) { OverallStepDescription = string.Format(Resources.Type1077CommandManager_RunningNamedCommand, this.Command.Name) };
                                        this.InformProgressListeners(stepInformation, currentBlock.BlockNumber, message);
                                        // The acknowledge is also sent for the last block
                                        // (BlockNumber == TotalBlocks - 1), so the instrument gets
                                        // confirmation before the command is marked Performed below.
                                        if (currentBlock.BlockNumber <= currentBlock.TotalBlocks - 1)
                                        {
                                            this.TransmitCommandModeStatusBlock(CommandRequestType.Acknowledged);
                                        }
                                        // On the last block the watchdog stops, the joined payload
                                        // is added to Command.ReceivedPayloadData and subscribers
                                        // are called. As in listen mode, State ends as Performed
                                        // even after a subscriber failure, while Message and
                                        // Exception keep that failure.
                                        if (currentBlock.BlockNumber == (currentBlock.TotalBlocks - 1))
                                        {
                                            if (this.WatchDog != null)
                                            {
                                                this.WatchDog.DeActivate();
                                                this.WatchDog = null;
                                            }
                                            var package = new BinaryDataPackage(this._commandData);
                                            this.Command.ReceivedPayloadData.AddRange(this._commandData);
                                            if (this.CommandDataAvailableEventHandler != null)
                                            {
                                                try
                                                {
                                                    Logger.Debug("{0} Informing subscribers about new data.", this._logPrefix);
                                                    var args = new ChannelDataReceivedEventArgs(comPort, package);

                                                    if (this.CommandDataAvailableEventHandler != null)
                                                    {
                                                        this.CommandDataAvailableEventHandler(this, args);
                                                    }
                                                }
                                                catch (System.Exception ex)
                                                {
                                                    Logger.Error(ex, @"{0} Failure while informing subscribers about command data.", this._logPrefix);
                                                    this.Message = Resources.Type1077CommandManager_InvalidInstrumentData;
                                                    this.Exception = ex;
                                                    this.State = CommandState.Failed;
                                                }
                                            }

                                            this.State = CommandState.Performed;
                                        }
                                        break;
                                    case CommandRequestType.Abort:
                                        this.State = CommandState.InstrumentAbort;
                                        break;
                                    // Unlike the sending branch, a shutdown notice here ends the
                                    // command as Failed rather than Canceled.
                                    case CommandRequestType.InstrumentShutdown:
                                        this.State = CommandState.Failed;
                                        break;
                                    case CommandRequestType.Request:
                                        Logger.Info("{0} Stopping communication. Got a command request from instrument while exchanging block [{1}] of [{2}] block size [{3}] [retransmission {4}/{5}]. Received status code for block is [{6}]. A request from an instrument insn't supported.", this._logPrefix, currentBlock.BlockNumber + 1, currentBlock.TotalBlocks, currentBlock.BlockSize, this._blockRetransmissionAttempts, this.MaximumRetransmissionAttempts, currentBlock.StatusCode);

                                        this.State = CommandState.Canceled;
                                        break;
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Raises CommandDataAvailableEventHandler with the given state when it is a
        /// ChannelDataReceivedEventArgs; a null or different state is ignored.
        /// </summary>
        private void InformMyListeners(object state)
        {
            var args = state as ChannelDataReceivedEventArgs;
            if (this.CommandDataAvailableEventHandler != null && args != null)
            {
                this.CommandDataAvailableEventHandler(this, args);
            }
        }
        /// <summary>
        /// Last reported channel state; an event carrying the same state again is ignored, so
        /// subscribe and unsubscribe run once per real change.
        /// </summary>
        ChannelState? _lastChannelState;

        /// <summary>
        /// Open attaches the data handler and any other state detaches it, with
        /// _communicationScopeReady preventing a double subscription that would process every byte
        /// twice. When the channel is not usable and a watchdog is running, a command still waiting
        /// is ended as Failed.
        /// </summary>
        private void OnCommunicationChannelStateChanged(object sender, ChannelStateEventArgs e)
        {
            if (e == null) { return; }
            if (this._lastChannelState == e.State) { return; }
            this._lastChannelState = e.State;

            switch (e.State)
            {
                case ChannelState.Open:
                    // Subscribe to the event.
                    if (!this._communicationScopeReady)
                    {
                        this._communicationScope.ChannelDataReceivedEventHandler += this.OnChannelDataReceived;
                    }
                    this._communicationScopeReady = true;
                    Logger.Debug("{0} SUBSCRIBED communication listeners", this._logPrefix);
                    break;
                default:
                    // Unsubscribe from the event.
                    if (this._communicationScopeReady)
                    {
                        // Unsubscribe from the event.
                        this._communicationScope.ChannelDataReceivedEventHandler -= this.OnChannelDataReceived;
                    }

                    this._communicationScopeReady = false;
                    Logger.Debug("{0} Unsubscribed communication listeners", this._logPrefix);
                    break;
            }
            // With no usable channel, no acknowledge can arrive, so the watchdog is stopped and a
            // waiting command is ended.
            if (!this._communicationScopeReady)
            {
                if (this.WatchDog != null)
                {
                    this.WatchDog.DeActivate();
                    this.WatchDog = null;
                    // The test and the change happen under the lock, matching the check after the
                    // write in Transmit, so a state reached meanwhile is not overwritten.
                    lock (this._stateLocker)
                    {
                        if (this.State == CommandState.Unknown || this.State == CommandState.SendingOut || this.State == CommandState.SentOut)
                        {
                            this.State = CommandState.Failed;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Watchdog callback. With no usable channel it ends the command as TimedOut at once.
        /// Otherwise it restarts the timer and retries: a receiving command sends NotAcknowledged,
        /// a sending command resends its last block. With a limit of 2, the first two timeouts
        /// retry and the third ends as TimedOut; a receiving command also sends Abort first.
        /// </summary>
        private void OnHandleCommunicationTimeout()
        {
            try
            {
                var id = this.WatchDog != null ? this.WatchDog.Id : Guid.Empty;
                Logger.Error("{0} Watchdog [{4}] detected a timeout for command [{1}/{2}] running on communication scope [{3}].", this._logPrefix, this.Command.Name, this.Command.Id, this._communicationScope, id);
                if (!this._communicationScopeReady)
                {
                    if (this.WatchDog != null) { this.WatchDog.DeActivate(); }
                    this.State = CommandState.TimedOut;
                }
                else
                {
                    if (this.Command.ExecutionCommandType == BinaryInstrumentCommandType.ReceivingDataCommand)
                    {
                        if (this.WatchDog != null && this.Command != null)
                        {
                            this.WatchDog.Restart((int)this.Command.ExecutionTimeout);
                        }
                        this._blockRetransmissionAttempts++;
                        // The partial frame is dropped, because the instrument is asked to send
                        // the whole block again.
                        this._incompleteReceivedData.Clear();
                        var executionCommand = this.Command != null ? this.Command.ExecutionCommand : "<Unknown>";
                        var commandName = this.Command != null ? this.Command.Name : "<Unknown>";

                        var currentBlock = new BinaryBlockDataPackage(this._incompleteReceivedData != null ? this._incompleteReceivedData.ToArray() : null);
                        if (this._blockRetransmissionAttempts <= this.MaximumRetransmissionAttempts)
                        {
                            if (Logger.IsInfoEnabled)
                            {
                                var msg = new StringBuilder();
                                msg.AppendFormat("{0} ", this._logPrefix);
                                msg.AppendFormat("Received incomplete data package while executing command {0} ({1}). ", commandName, executionCommand);
                                msg.AppendFormat("Starting retransmission {0}/{1} ", this._blockRetransmissionAttempts, this.MaximumRetransmissionAttempts);
                                msg.AppendFormat("for block {0}/{1}. ", currentBlock.BlockNumber + 1, currentBlock.TotalBlocks);
                                msg.AppendFormat("The current data package is in status {0} and has a block size of {1} bytes.", currentBlock.StatusCode, currentBlock.BlockSize);
                                Logger.Info(msg.ToString());
                            }

                            this.TransmitCommandModeStatusBlock(CommandRequestType.NotAcknowledged);
                        }
                        else
                        {
                            if (Logger.IsErrorEnabled)
                            {
                                var msg = new StringBuilder();
                                msg.AppendFormat("{0} ", this._logPrefix);
                                msg.AppendFormat("Received data package with wrong checksum while executing command {0} ({1}). ", commandName, executionCommand);
                                msg.AppendFormat("The maximum number of {0} retransmission for this package has been reached. ", this.MaximumRetransmissionAttempts);
                                msg.AppendFormat("Requesting to abort communication. Last received data package has had status {0}.", currentBlock.StatusCode);
                                Logger.Error(msg.ToString());
                            }

                            this.TransmitCommandModeStatusBlock(CommandRequestType.Abort);
                            if (this.WatchDog != null) { this.WatchDog.DeActivate(); }
                            this.State = CommandState.TimedOut;
                        }
                    }
                    if (this.Command.ExecutionCommandType == BinaryInstrumentCommandType.SendingDataCommand)
                    {
                        if (this.WatchDog != null && this.Command != null)
                        {
                            this.WatchDog.Restart((int)this.Command.ExecutionTimeout);
                        }
                        this._blockRetransmissionAttempts++;
                        var executionCommand = this.Command != null ? this.Command.ExecutionCommand : "<Unknown>";
                        var commandName = this.Command != null ? this.Command.Name : "<Unknown>";

                        if (this._blockRetransmissionAttempts <= this.MaximumRetransmissionAttempts)
                        {
                            if (Logger.IsInfoEnabled)
                            {
                                var msg = new StringBuilder();
                                msg.AppendFormat("{0} ", this._logPrefix);
                                msg.AppendFormat("Received incomplete data package while executing command {0} ({1}). ", commandName, executionCommand);
                                msg.AppendFormat("Starting retransmission {0}/{1} ", this._blockRetransmissionAttempts, this.MaximumRetransmissionAttempts);
                                Logger.Info(msg.ToString());
                            }

                            // Transmit sets State back to SendingOut and restarts the watchdog, so
                            // the caller keeps waiting for the resent block.
                            this.Transmit(this._commandDataBlockToTransmit);
                        }
                        else
                        {
                            if (Logger.IsErrorEnabled)
                            {
                                var msg = new StringBuilder();
                                msg.AppendFormat("{0} ", this._logPrefix);
                                msg.AppendFormat("Received data package with wrong checksum while executing command {0} ({1}). ", commandName, executionCommand);
                                msg.AppendFormat("The maximum number of {0} retransmission for this package has been reached. ", this.MaximumRetransmissionAttempts);
                                Logger.Error(msg.ToString());
                            }
                            if (this.WatchDog != null) { this.WatchDog.DeActivate(); }
                            this.State = CommandState.TimedOut;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "{0} A failure occurred while handling watch dog timeout. Stopping watch dog...", this._logPrefix);

                if (this.WatchDog != null) { this.WatchDog.DeActivate(); }
                throw;
            }
        }

        public event EventHandler<ProgressingEventArgs> Progressing;

        /// <summary>
        /// Set by each Execute call and handed to every Write, so writes of one command share one
        /// event log.
        /// </summary>
        public EventLog EventLog { get; private set; }

        /// <summary>
        /// All handlers get the same args instance, with CurrentStep and CurrentStepDescription
        /// overwritten on each call. BeginInvoke runs each handler asynchronously, so slow handlers
        /// do not hold up the receive thread.
        /// </summary>
        private void InformProgressListeners(ProgressingEventArgs args, int currentStep, string stepDescription)
        {
            if (this.Progressing != null)
            {
                args.CurrentStep = currentStep;
                args.CurrentStepDescription = stepDescription;

                foreach (EventHandler<ProgressingEventArgs> handler in this.Progressing.GetInvocationList())
                {
                    handler.BeginInvoke(this, args, null, null);
                }
            }
        }

        /// <summary>
            /// Releases all unmanaged and managed resources.
            /// </summary>
            public void Dispose()
        {
            Logger.Debug("{0} Disposing Type1077CommandManager [{1}]", this._logPrefix, this.Id);
            // SuppressFinalize follows the usual dispose pattern: once managed cleanup has run,
            // the object is not queued for finalization.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Detaches both handlers from the scope, so no later channel or data event reaches
            // this instance; the scope itself is disposed only by StopListening.
            if (disposing)
            {
                if (this._communicationScope != null)
                {
                    this._communicationScope.ChannelDataReceivedEventHandler -= this.OnChannelDataReceived;
                    this._communicationScope.ChannelStateChangedEventHandler -= this.OnCommunicationChannelStateChanged;
                }
                // A command thread, when one is set, is aborted; a ThreadAbortException raised
                // here is logged rather than passed to the caller.
                if (this.CommandThread != null)
                {
                    try
                    {
                        this.CommandThread.Abort();
                    }
                    catch (ThreadAbortException e)
                    {
                        Logger.Error(e, "{0} Can't abort Type1077CommandManager thread executing {1}.", this._logPrefix, this.Command.Name);
                    }
                }
            }
        }
    }
}
