/*
 * Runs one binary instrument command per call through a new Type1077CommandManager. The call
 * subscribes the optional handlers, appends any payload, executes inside a communication scope on
 * the port, copies the final state onto the command, maps the error states to exceptions, and in
 * every case detaches the data handler and disposes the manager. The port-only entry points wrap
 * the port in a new Type1077Instrument and reuse the same path. The async variant does the
 * blocking work on a task and returns the final state. ChangeCommunicationSpeed sends SetBaudRate
 * through ExecuteCommand and changes the port speed only after that succeeds.
 */
#region Usings

using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Communication;
using QuareVel.DataExchange;
using QuareVel.DeviceCommunication;
using QuareVel.DeviceCommunication.Command;
using QuareVel.DeviceCommunication.Channel;
using QuareVel.Events;
using QuareVel.InstrumentManagement;
using QuareVel.Logging;
using QuareVel.Type1077.InstrumentCommand;
using QuareVel.Type1077.Properties;
using CommandState = QuareVel.DeviceCommunication.Command.CommandState;
using QuareVel.Exception;

#endregion

namespace QuareVel.Type1077
{
    /// <summary>
    /// Helper class for Type1077 command execution.
    /// </summary>
    internal static class Type1077CommandExecutionHelper
    {
        /// <summary>
        /// One logger under the InstrumentManagement category, shared by every call in this class.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        /// <summary>
        /// Executes a SendCommand on a port without sender.
        /// </summary>
        /// <param name="communicationPort">Port to execute the command on.</param>
        /// <param name="command">Type1077Command that has to be executed.</param>
        /// <param name="eventLog">Event log for Commants, warnings and errors.</param>
        /// <param name="commandData">The command data.</param>
        /// <param name="dataAvailableEventHandler">General Event handler that receives any data if available.</param>
        /// <param name="ignoreTimeouts">If true exceptions on timeout are not raised.</param>
        public static void ExecuteCommandOnPort(CommunicationPort communicationPort, BinaryInstrumentCommand command,
            EventLog eventLog, byte[] commandData, EventHandler<ChannelDataReceivedEventArgs> dataAvailableEventHandler, bool ignoreTimeouts = false)
        {
            // The instrument built here carries only a name and the given port, so the version
            // checks in ExecuteCommand see only what that new object holds. The call also passes
            // no cancellation and no progress handler.
            ExecuteCommand(new Type1077Instrument { Name = "Dummy", CommunicationPort = communicationPort}, command, CancellationToken.None, eventLog, 
                commandData, dataAvailableEventHandler, null, ignoreTimeouts);
        }

        /// <summary>
        /// Executes a SendCommand on an instrument.
        /// </summary>
        /// <param name="instrument">Instrument the command is exceuted on.</param>
        /// <param name="command">Type1077Command that has to be executed.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <param name="eventLog">Event log for Commants, warnings and errors.</param>
        /// <param name="commandData">The command data.</param>
        /// <param name="dataAvailableEventHandler">General Event handler that receives any data if available.</param>
        /// <param name="progressingEventHandler"> </param>
        /// <param name="ignoreTimeouts">If true exceptions on timeout are not raised.</param>
        /// <exception cref="ArgumentNullException">Will be thrown when <see cref="command"/> is null.</exception>
        /// <exception cref="InstrumentCommunicationException">Will be thrown if any error occurs.</exception>
        /// <exception cref="OperationCanceledException">Will be thrown when the execution was cancelled.</exception>
        public static void ExecuteCommand(Type1077Instrument instrument, BinaryInstrumentCommand command,
            CancellationToken cancellationToken, EventLog eventLog, byte[] commandData = null, 
            EventHandler<ChannelDataReceivedEventArgs> dataAvailableEventHandler = null,
            EventHandler<ProgressingEventArgs> progressingEventHandler = null, bool ignoreTimeouts = false)
        {
            // A fresh manager is made for each call and disposed in the finally block below, so
            // nothing may keep a reference to it after this method ends.
            var instrumentCommandManager = new Type1077CommandManager(instrument);
            Logger.Debug("Running Type1077CommandManager {0} for command {1}", instrumentCommandManager.Id, command.ExecutionCommand);

            // Handlers are attached before execution so that they receive progress and data raised
            // while Execute runs.
            if (progressingEventHandler != null)
            {
                instrumentCommandManager.Progressing += progressingEventHandler;
            }

            if (dataAvailableEventHandler != null)
            {
                instrumentCommandManager.CommandDataAvailableEventHandler += dataAvailableEventHandler;
            }

            // The payload is appended only when it has bytes, so a null or zero-length array
            // leaves the command untouched.
            if (commandData != null && commandData.Length > 0)
            {
                command.Append(commandData);
            }

            var communicationPort = instrument.CommunicationPort;
            // The scope is opened with the caller's token and lasts past the finally block, so the
            // manager is disposed while the scope is still held.
            using (communicationPort.CreateCommunicationScope(cancellationToken))
            {
                try
                {
                    // Workaround for firmware with build number < 7479 are not supporting block size of 8192
                    if (instrument.FirmwareBuildNumber.HasValue && 
                        instrument.FirmwareBuildNumber.Value < 7479)
                    {
                        Logger.Info("Set Buffersize to 4096 for Firmware {0}", instrument.FirmwareBuildNumber);
                        command.BlockSize = 4096;
                    }
                    else
                    {
                        // Newer or unknown firmware takes the port's maximal block size when the
                        // port reports one. If it reports none, BlockSize keeps whatever the
                        // command already had. For example, build 7000 gives 4096, and build 8000
                        // on a port reporting 8192 gives 8192.
                        if (communicationPort.MaximalBlockSize.HasValue)
                        {
                            command.BlockSize = communicationPort.MaximalBlockSize.Value;
                        }
                    }

                    Logger.Info("Starting command {0}", command.ExecutionCommand);

                    instrumentCommandManager.Execute(command, cancellationToken, eventLog);
                    // The state is stored on the command so a caller can read it after a normal
                    // return, for example TimedOut when ignoreTimeouts is true.
                    command.ExecutionState = instrumentCommandManager.State;

                    Logger.Info("Command {0} completed with state {1}", command.ExecutionCommand, command.ExecutionState);

                    // Only Failed, TransmissionError, TimedOut, Canceled and InstrumentAbort throw.
                    // Performed, and any state not listed, return normally.
                    switch (instrumentCommandManager.State)
                    {
                        case CommandState.Failed:
                            // The resource text is formatted with the command name, then a newline
                            // and the manager's own message are added. The manager's Exception
                            // becomes the inner exception.
                            var message = string.Format(Resources.Type1077Manager_ExecuteCommand_Failed, command.Name);
                            var instrumentMessage = instrumentCommandManager.Message;
                            message = string.Format("{0}{1}{2}", message, Environment.NewLine,
                                instrumentMessage);
                            var exception = instrumentCommandManager.Exception;
                            throw ExceptionFactory.Instance.CreateException<InstrumentCommunicationException>(message, exception);
                        case CommandState.TransmissionError:
                            throw ExceptionFactory.Instance.CreateException<InstrumentCommunicationException>(string.Format(
                                Resources.Type1077Manager_ExecuteCommand_TransmissionError, command.Name));
                        case CommandState.TimedOut:
                            // With ignoreTimeouts set, a timeout returns normally, and only
                            // command.ExecutionState shows that it happened.
                            if (!ignoreTimeouts)
                            {
                                throw ExceptionFactory.Instance.CreateException<InstrumentCommunicationException>(string.Format(
                                                Resources.Type1077Manager_ExecuteCommand_Timeout, command.Name));
                            }
                            break;
                        case CommandState.Canceled:
                            // Canceled is reported as a cancellation rather than a communication
                            // error, so callers can handle it like a cancelled token.
                            throw ExceptionFactory.Instance.CreateException<OperationCanceledException>();
                        case CommandState.InstrumentAbort:
                            // This message names both the port description and the command, unlike
                            // the other error messages, which name only the command.
                            throw ExceptionFactory.Instance.CreateException<InstrumentCommunicationException>(string.Format(
                                Resources.Type1077Manager_ExecuteCommand_InstrumentAbort, communicationPort.PortDescription, command.Name));
                        case CommandState.Performed:
                            break;
                    }
                }
                catch (System.Exception exception)
                {
                    // Every exception is logged here, including those thrown by the switch above.
                    // The bare throw then passes it on with its original stack.
                    Logger.Debug(exception, "Failure while executing command {1} on  interface {0}.", communicationPort.PortDescription, command);
                    throw;
                }
                finally
                {
                    Logger.Debug("Disposing Type1077CommandManager {0} for command {1}", instrumentCommandManager.Id, command.ExecutionCommand);
                    // Only the data handler is detached before disposal.
                    instrumentCommandManager.CommandDataAvailableEventHandler -= dataAvailableEventHandler;
                    instrumentCommandManager.Dispose();
                }
            }
        }

        /// <summary>
        /// Switches the communication speed.
        /// </summary>
        /// <param name="type1077Instrument">The type1077 instrument.</param>
        /// <param name="speed">The speed.</param>
        /// <param name="eventLog">The event log.</param>
        public static void ChangeCommunicationSpeed(Type1077Instrument type1077Instrument, CommunicationSpeedType speed, EventLog eventLog)
        {
            // The method acts only when the instrument's type signature is one of the
            // PathSignatures and the port accepts the requested speed. Otherwise it returns
            // without doing anything.
            if (
                QuareVel.InstrumentManagement.InstrumentSignatures.PathSignatures.Contains(type1077Instrument.InstrumentTypeSignature) &&
                type1077Instrument.CommunicationPort.IsSpeedSupported(speed))
            {
                try
                {
                    // A switch is also skipped when the port already runs at this speed. Because
                    // FirmwareBuildNumber is nullable, an unknown build makes the lifted
                    // comparison false, so nothing is sent.
                    if (type1077Instrument.CommunicationPort.Speed != speed  &&
                        type1077Instrument != null && type1077Instrument.FirmwareBuildNumber > 3749)
                    {
                        try
                        {
                            // The speed value is cast to uint and converted by DataConverter into
                            // the SetBaudRate payload.
                            var commandData = DataExchange.DataConverter.GetByteArray((uint)speed);
                            var command = InstrumentCommands.SetBaudRate;

                            ExecuteCommand(type1077Instrument, command, CancellationToken.None,
                                           eventLog, commandData);

                            // The host side changes speed only after the instrument accepted the
                            // command without an exception, which keeps both ends at the same
                            // speed.
                            type1077Instrument.CommunicationPort.Speed = speed;
                            Logger.Info("Instrument connected to {0} has been switched to speed {1}.", type1077Instrument.CommunicationPort.PortName, (uint)speed);
                        }
                        catch (System.Exception ex)
                        {
                            // Any failure of the command leaves the port speed unchanged. It is
                            // logged at Info level and not passed to the caller.
                            Logger.Info(ex, "Instrument connected to {0} doesn't support high speed staying in speed mode {1}.", type1077Instrument.CommunicationPort.PortName, type1077Instrument.CommunicationPort.Speed);
                        }
                    }
                }
                catch (System.Exception exception)
                {
                    // Exceptions raised inside the outer try are logged as errors and not
                    // rethrown.
                    Logger.Error(exception, "Instrument can't be switched to high speed communication");
                }
            }
        }


        /// <summary>
        /// Async counterpart of ExecuteCommandOnPort, with the same wrapping of the port and no
        /// handlers. It returns the final command state instead of only throwing on errors.
        /// </summary>
        public static async Task<CommandState> ExecuteCommandOnPortAsync(CommunicationPort communicationPort, BinaryInstrumentCommand command,
            EventLog eventLog, byte[] commandData, bool ignoreTimeouts = false)
        {
            return await ExecuteCommandAsync(new Type1077Instrument { Name = "Dummy", CommunicationPort = communicationPort }, command, CancellationToken.None, eventLog,
                commandData, null, null, ignoreTimeouts);
        }

        /// <summary>
        /// Async variant of ExecuteCommand. Unlike the synchronous path it never changes
        /// command.BlockSize, and it returns the final state, so with ignoreTimeouts set a caller
        /// can see TimedOut.
        /// </summary>
        public static async Task<CommandState> ExecuteCommandAsync(Type1077Instrument instrument, BinaryInstrumentCommand command,
            CancellationToken cancellationToken, EventLog eventLog, byte[] commandData = null,
            EventHandler<ChannelDataReceivedEventArgs> dataAvailableEventHandler = null,
            EventHandler<ProgressingEventArgs> progressingEventHandler = null, bool ignoreTimeouts = false)
        {
            // As in ExecuteCommand, each call uses its own manager, which is disposed inside the
            // task below.
            var instrumentCommandManager = new Type1077CommandManager(instrument);
            Logger.Debug("Running Type1077CommandManager {0} for command {1} in async mode", instrumentCommandManager.Id, command.ExecutionCommand);


            if (progressingEventHandler != null)
            {
                instrumentCommandManager.Progressing += progressingEventHandler;
            }

            if (dataAvailableEventHandler != null)
            {
                instrumentCommandManager.CommandDataAvailableEventHandler += dataAvailableEventHandler;
            }

            if (commandData != null && commandData.Length > 0)
            {
                command.Append(commandData);
            }

            // Execute blocks, so the whole scoped run goes on a task started with the caller's
            // token. Awaiting it passes any exception from the switch on to the caller.
            await Task.Factory.StartNew(() =>
                {
                    using (instrument.CommunicationPort.CreateCommunicationScope(cancellationToken))
                    {
                        try
                        {
                            Logger.Info("Starting command {0}", command.ExecutionCommand);

                            // Any change to command.BlockSize has to be made by the caller before
                            // this call.
                            instrumentCommandManager.Execute(command, cancellationToken, eventLog);
                            command.ExecutionState = instrumentCommandManager.State;

                            Logger.Info("Command {0} completed with state {1}", command.ExecutionCommand, command.ExecutionState);

                            switch (instrumentCommandManager.State)
                            {
                                case CommandState.Failed:
                                    var message = string.Format(Resources.Type1077Manager_ExecuteCommand_Failed, command.Name);
                                    var instrumentMessage = instrumentCommandManager.Message;
                                    message = string.Format("{0}{1}{2}", message, Environment.NewLine,
                                        instrumentMessage);
                                    var exception = instrumentCommandManager.Exception;
                                    throw ExceptionFactory.Instance.CreateException<InstrumentCommunicationException>(message, exception);
                                case CommandState.TransmissionError:
                                    throw ExceptionFactory.Instance.CreateException<InstrumentCommunicationException>(string.Format(
                                        Resources.Type1077Manager_ExecuteCommand_TransmissionError, command.Name));
                                case CommandState.TimedOut:
                                    if (!ignoreTimeouts)
                                    {
                                        throw ExceptionFactory.Instance.CreateException<InstrumentCommunicationException>(string.Format(
                                                        Resources.Type1077Manager_ExecuteCommand_Timeout, command.Name));
                                    }
                                    break;
                                case CommandState.Canceled:
                                    // As in the synchronous path, a Canceled state surfaces as
                                    // OperationCanceledException and not as a communication error.
                                    throw ExceptionFactory.Instance.CreateException<OperationCanceledException>();
                                case CommandState.InstrumentAbort:
                                    throw ExceptionFactory.Instance.CreateException<InstrumentCommunicationException>(string.Format(
                                        Resources.Type1077Manager_ExecuteCommand_InstrumentAbort, instrument.CommunicationPort.PortDescription, command.Name));
                                case CommandState.Performed:
                                    break;
                            }
                        }
                        catch (System.Exception exception)
                        {
                            Logger.Debug(exception, "Failure while executing command {1} on  interface {0}.", instrument.CommunicationPort.PortDescription, command);
                            throw;
                        }
                        finally
                        {
                            Logger.Debug("Disposing Type1077CommandManager {0} for command {1}", instrumentCommandManager.Id, command.ExecutionCommand);
                            instrumentCommandManager.CommandDataAvailableEventHandler -= dataAvailableEventHandler;
                            instrumentCommandManager.Dispose();
                        }
                    }


                }, cancellationToken);

            // This line is reached only when the switch did not throw. The result is then
            // Performed, TimedOut with ignoreTimeouts set, or a state that no case lists.
            return instrumentCommandManager.State;
        }
    }
}
