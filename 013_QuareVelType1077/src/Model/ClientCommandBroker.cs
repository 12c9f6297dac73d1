/*
 * Listens on one communication port on a background thread and turns incoming data packages into
 * job-queue events that carry a parsed result set. Start launches the observer thread, which
 * chooses a listener from the port name. Ports whose name contains "DirectPrintPipe" get a
 * raw-data listener that forwards every package. Other ports get a Type1077CommandManager, and
 * only print-request commands from it are forwarded. Both handlers build the result set through
 * GetDataExchangeResultSet, which hands the package elements to FlashDataParser, and then raise
 * JobQueueEntityAvailable. Stop only clears a flag; the observer thread sees it on its next
 * polling pass, detaches its handler, stops the listener and clears IsRunning.
 */
using System.Diagnostics.Contracts;
using System.Linq;
using System.Threading;
using QuareVel.Communication;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DeviceCommunication;
using QuareVel.Events;
using QuareVel.JobQueue;
using QuareVel.Logging;
using QuareVel.Type1077.InstrumentCommand;
using QuareVel.Type1077.Service;

namespace QuareVel.Type1077.Model
{
    /// <summary>
    /// Pairs a command with the broker it arrived through; the three-argument constructor marks it
    /// as hosted by the device and requires a result set, while the two-argument one leaves the
    /// result set null and IsHostedByDevice false.
    /// </summary>
    public class ClientCommand
    {
        /// <summary>
        /// Neither constructor sets this, so it stays Guid.Empty until a caller assigns it.
        /// </summary>
        public System.Guid Id { get; set; }
        public bool IsHostedByDevice { get; private set; }

        public ClientCommandBroker CommandBroker { get; private set; }
        public BinaryInstrumentCommand Command { get; private set; }
        public DataExchangeResultSet DataExchangeResultSet { get; private set; }

        public ClientCommand(ClientCommandBroker commandBroker, BinaryInstrumentCommand command, DataExchangeResultSet dataExchangeResultSet)
        {
            // Requires:
            {
                Contract.Requires<System.ArgumentNullException>(commandBroker != null, "commandBroker != null");
                Contract.Requires<System.ArgumentNullException>(command != null, "command != null");
                Contract.Requires<System.ArgumentNullException>(dataExchangeResultSet != null, "dataExchangeResultSet != null");
            }

            IsHostedByDevice = true;

            CommandBroker = commandBroker;
            Command = command;
            DataExchangeResultSet = dataExchangeResultSet;
        }

        public ClientCommand(ClientCommandBroker commandBroker, BinaryInstrumentCommand command)
        {
            // Requires:
            {
                Contract.Requires<System.ArgumentNullException>(commandBroker != null, "commandBroker != null");
                Contract.Requires<System.ArgumentNullException>(command != null, "command != null");
            }

            IsHostedByDevice = false;

            CommandBroker = commandBroker;
            Command = command;
            DataExchangeResultSet = null;
        }
    }

    public class ClientCommandBroker : IProvideJobQueueEntity
    {
        /// <summary>
        /// Shared by every broker instance, since it is static.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        private readonly CommunicationPort _communicationPort;
        private bool _isRunning;
        /// <summary>
        /// Taken only when IsRunning is written; the getter reads _isRunning without it.
        /// </summary>
        private readonly object _isRunningLocker;

        private Thread _observerThread;
        /// <summary>
        /// Polled by the observer loop; Start sets it and Stop clears it to end that loop.
        /// </summary>
        private bool _doListenOnIncomingCommands;
        /// <summary>
        /// Created on the observer thread, and only for ports whose name does not contain
        /// "DirectPrintPipe".
        /// </summary>
        private Type1077CommandManager _type1077CommandManager;

        /// <summary>
        /// Carries PrintPatientReportCommandSignature, the event log and the parsed result set;
        /// each of the two handlers below decides whether it fires when parsing fails.
        /// </summary>
        public event System.EventHandler<JobQueueEntityEventArgs> JobQueueEntityAvailable;
        public bool IsRunning
        {
            get { return _isRunning; }
            private set
            {
                lock (_isRunningLocker)
                {
                    _isRunning = value;
                }
            }
        }

        public ClientCommandBroker(CommunicationPort communicationPort)
        {
            // Requires:
            {
                Contract.Requires<System.ArgumentNullException>(communicationPort != null, "communicationPort != null");
            }

            _isRunningLocker = new object();

            _communicationPort = communicationPort;
        }

        /// <summary>
        /// Returns early only when IsRunning is already true, which the observer thread sets after
        /// it has started.
        /// </summary>
        public void Start()
        {
            if (IsRunning)
                return;

            try
            {
                _doListenOnIncomingCommands = true;
                // A thread made this way is a foreground thread by default, so it keeps the
                // process alive until Stop ends its loop.
                _observerThread = new Thread(OnStartObserver);
                _observerThread.Start();
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while starting broker on port {0}", _communicationPort.PortName);
                throw;
            }
        }

        /// <summary>
        /// Does not wait for the thread: IsRunning stays true until the loop notices the flag and
        /// the finally block of OnStartObserver runs.
        /// </summary>
        public void Stop()
        {
            _doListenOnIncomingCommands = false;
        }

        private void OnStartObserver()
        {
            try
            {
                Logger.Info("Starting CommandBroker on port {0}", _communicationPort.PortName);
                // The choice is an ordinal substring test on the port name, so any name containing
                // "DirectPrintPipe" takes the raw-data branch below.
                if (!_communicationPort.PortName.Contains ("DirectPrintPipe"))
                {
                    _type1077CommandManager =
                        new Type1077CommandManager(_communicationPort);
                    // The handler is attached before StartListening, so packages that arrive as
                    // soon as listening begins already reach it.
                    _type1077CommandManager.CommandDataAvailableEventHandler +=
                        OnClientCommandReceived;

                    IsRunning = true;

                    bool exitLoop = false;
                    _type1077CommandManager.StartListening();

                    // Sleeps for 1 ms per pass, so a Stop takes effect on the next pass rather
                    // than at once.
                    while (!exitLoop)
                    {
                        if (!_doListenOnIncomingCommands)
                        {
                            exitLoop = true;
                        }

                        Thread.Sleep(1);
                    }

                    // The handler is detached before StopListening, so any data the listener
                    // raises while shutting down is not forwarded.
                    _type1077CommandManager.CommandDataAvailableEventHandler -=
                        OnClientCommandReceived;
                    _type1077CommandManager.StopListening();
                }
                else
                {
                    // Every package from this listener goes to OnClientRawDataReceived with no
                    // command filter.
                    var service = new RawDataListenerService (_communicationPort);
                    service.DataAvailableEventHandler += OnClientRawDataReceived;

                    IsRunning = true;

                    var exitLoop = false;
                    service.StartListening();

                    while (!exitLoop)
                    {
                        if (!_doListenOnIncomingCommands)
                        {
                            exitLoop = true;
                        }

                        Thread.Sleep(1);
                    }

                    service.DataAvailableEventHandler -= OnClientRawDataReceived;
                    service.StopListening();
                }
            }
            catch (System.Exception ex)
            {
                // The error is only logged and not rethrown: an exception left unhandled on this
                // thread would end the process.
                Logger.Error(ex,
                    "CommandBroker has registered an error while listening for incoming connection on port {0}",
                    _communicationPort.PortName);
            }
            finally
            {
                // Runs on both a normal exit and an error, so IsRunning reports false once the
                // thread finishes and Start can launch it again.
                IsRunning = false;
            }
        }

        /// <summary>
        /// Handles only packages raised by a Type1077CommandManager that has a current command, and
        /// does nothing when the event has no subscribers.
        /// </summary>
        private void OnClientCommandReceived(object sender, ChannelDataReceivedEventArgs e)
        {
            var commandManager = sender as Type1077CommandManager;
            if (JobQueueEntityAvailable != null && commandManager != null && commandManager.Command != null)
            {
                try
                {
                    // Only the print-request command goes on; any other execution command is
                    // dropped without a log entry.
                    if (string.CompareOrdinal(commandManager.Command.ExecutionCommand, InstrumentCommands.HandlePrintRequest.ExecutionCommand) == 0)
                    {
                        var eventLog = EventLogHelper.Create();
                        var jobQueueEntityEventArgs = new JobQueueEntityEventArgs();
                        // If parsing throws, the error is written to eventLog and the event still
                        // fires from finally, with CommandParameter left unset.
                        try
                        {
                            jobQueueEntityEventArgs.EventLog = eventLog;
                            jobQueueEntityEventArgs.CommandSignature = Signatures.PrintPatientReportCommandSignature;
                            jobQueueEntityEventArgs.CommandParameter = GetDataExchangeResultSet(e.DataPackage, eventLog);
                        }
                        catch (System.Exception ex)
                        {
                            EventLogHelper.Add (eventLog, EventSeverity.Error, string.Format ("Failure while {0}. {1}", InstrumentCommands.HandlePrintRequest.ActionDescription, ex.Message), null);
                        }
                        finally
                        {
                            // Subscriber exceptions thrown here are caught by the outer catch and
                            // logged.
                            JobQueueEntityAvailable(this, jobQueueEntityEventArgs);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex, "Failure while processing client request.");
                }
            }
        }

        /// <summary>
        /// Raw-pipe packages are always treated as a patient-report print request.
        /// </summary>
        private void OnClientRawDataReceived (object sender, ChannelDataReceivedEventArgs e)
        {
            try
            {
                var eventLog = EventLogHelper.Create();
                var jobQueueEntityEventArgs = new JobQueueEntityEventArgs();
                try
                {
                    jobQueueEntityEventArgs.EventLog = eventLog;
                    jobQueueEntityEventArgs.CommandSignature = Signatures.PrintPatientReportCommandSignature;
                    jobQueueEntityEventArgs.CommandParameter = GetDataExchangeResultSet(e.DataPackage, eventLog);

                    // Raised inside the inner try, so a parse failure skips the event and is
                    // recorded only in eventLog.
                    JobQueueEntityAvailable (this, jobQueueEntityEventArgs);
                }
                catch (System.Exception ex)
                {
                    EventLogHelper.Add(eventLog, EventSeverity.Error, string.Format("Failure while {0}. {1}", InstrumentCommands.HandlePrintRequest.ActionDescription, ex.Message), null);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while processing client request.");
            }
        }

        /// <summary>
        /// Returns an empty result set when the package is null or has no elements; otherwise the
        /// elements go to FlashDataParser as a byte array and fill the same result set.
        /// </summary>
        private static DataExchangeResultSet GetDataExchangeResultSet(BinaryDataPackage dataPackage, EventLog eventLog)
        {
            // Requires:
            {
                Contract.Requires<System.ArgumentNullException>(eventLog != null, "eventLog != null");
            }

            var dataExchangeResultSet = new DataExchangeResultSet();
            try
            {
                if (dataPackage != null && dataPackage.Elements != null && dataPackage.Elements.Any())
                {
                    FlashDataParser.ParseRawData(dataPackage.Elements.ToArray(), CancellationToken.None, dataExchangeResultSet, eventLog);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while transforming raw data.");
                // Logged here, then rethrown so that the calling handler also records the failure
                // in its event log.
                throw;
            }
            return dataExchangeResultSet;
        }
    }
}
