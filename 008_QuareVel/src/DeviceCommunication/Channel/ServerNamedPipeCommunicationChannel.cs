/*
 * Hosts a named pipe server with a single instance, which accepts one client at a time and raises
 * each client's first read as a ChannelDataReceived event. StartListening starts a background
 * worker that runs in a loop. In each pass, Open creates a fresh server stream and wait handle.
 * BeginWaitForConnection then hands a ConnectedPipeClient to OnWaitForClientConnection, which
 * starts one BeginRead that ends in OnDataReceived. Every end of a pass (data, error, Close or
 * StopListening) sets the shared manual-reset handle, so the worker wakes, closes the stream and
 * reopens a new one until _doListenOnNamedPipe is cleared. Pipe names come from the NamedPipes
 * application setting through GetAvailableCommunicationPorts.
 */
namespace QuareVel.DeviceCommunication.Channel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Diagnostics.Contracts;
    using System.Globalization;
    using System.IO.Pipes;
    using System.Linq;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.Threading;
    using Communication;
    using Exception;
    using Extensions;
    using Logging;
    using Array = System.Array;

    /// <summary>
    /// Communication channel hosting a named pipe server.
    /// </summary>
    public class ServerNamedPipeCommunicationChannel : IDisposable, ICommunicationChannel
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        /// <summary>
        /// Defines whether the dispose method already has been called.
        /// </summary>
        private bool _isInstanceDisposed;

        /// <summary>
        /// The _port locker
        /// </summary>
        private readonly object _portLocker;

        /// <summary>
        /// The _wait one locker
        /// </summary>
        private readonly object _waitOneLocker = new object();

        /// <summary>
        /// Observe named pipe background worker
        /// </summary>
        private BackgroundWorker _observeInterfaceWorker;

        /// <summary>
        /// The _data received handle
        /// </summary>
        private EventWaitHandle _dataReceivedHandle;

        /// <summary>
        /// The _named pipe server stream
        /// </summary>
        private NamedPipeServerStream _namedPipeServerStream;

        /// <summary>
        /// Loop condition of the listening worker. StartListening sets it before the worker runs,
        /// and StopListening clears it, which makes the worker leave its loop after the current
        /// pass. It also keeps StartListening from starting a second worker while one is listening.
        /// </summary>
        private bool _doListenOnNamedPipe;
        /// <summary>
        /// Handshake flag. The worker sets it just before it begins waiting for a client and clears
        /// it when a pass ends; StartListening polls it to learn that the server is ready.
        /// </summary>
        private bool _isObervingPorts;

        /// <summary>
        /// The size of the in buffer
        /// </summary>
        private const int InBufferSize = 262144;
        
        /// <summary>
        /// The size of the out buffer
        /// </summary>
        private const int OutBufferSize = 0;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerNamedPipeCommunicationChannel"/> class.
        /// </summary>
        /// <param name="communicationPort">The communication port.</param>
        public ServerNamedPipeCommunicationChannel(CommunicationPort communicationPort)
        {
            // Signature uses the same "NamedPipe[name]" form as GetUniquePortSignature, so a
            // channel's Signature equals the signature of the CommunicationPort it was built from;
            // CommunicationScope keys its nesting counts on this string.
            this.CommunicationPort = communicationPort;
            this.Name = communicationPort.PortName;
            this.Signature = $"NamedPipe[{this.Name}]";
            this._portLocker = new object();
            // Speed is only written to the log by Open; SupportedSpeed is a one-element array
            // holding the enum's default value.
            this.Speed = CommunicationSpeedType.Unknown;
            this.SupportedSpeed = new CommunicationSpeedType[1];
        }

        /// <summary>
        /// Builds one CommunicationPort per configured pipe name, each carrying a factory that
        /// creates a new ServerNamedPipeCommunicationChannel for that port. With no configured
        /// names the list is empty.
        /// </summary>
        public static IEnumerable<CommunicationPort> GetAvailableCommunicationPorts()
        {
            var result = new List<CommunicationPort>();
            var namedPipes = GetConfiguredNamedPipes();
            if (namedPipes == null)
            {
                return result;
            }

            foreach (var namedPipe in namedPipes)
            {
                var uniquePortSignature = GetUniquePortSignature(namedPipe);
                var portName = namedPipe;
                var portDescription = $"Named pipe server {namedPipe}";
                var communicationChannel = new Func<CommunicationPort, ICommunicationChannel>((cp) => new ServerNamedPipeCommunicationChannel(cp));
                var communicationPort = new CommunicationPort(uniquePortSignature, portName, portDescription, communicationChannel);
                result.Add(communicationPort);
            }

            return result;
        }

        /// <summary>
        /// Reads the semicolon-separated "NamedPipes" application setting and returns the names in
        /// their configured order. A missing or empty setting, or a ConfigurationErrorsException
        /// while reading it, gives an empty array rather than null. Example: "PipeA;PipeB" yields
        /// ["PipeA", "PipeB"].
        /// </summary>
        public static string[] GetConfiguredNamedPipes()
        {
            var results = new List<string>();

            var namedPipeString = string.Empty;
            try
            {
                var appSettingNamedPipes = ConfigurationManager.AppSettings["NamedPipes"];
                if (string.IsNullOrEmpty(appSettingNamedPipes) == false)
                {
                    namedPipeString = appSettingNamedPipes;
                }
            }
            catch (ConfigurationErrorsException)
            {
                // ignore reading issues
            }

            if (string.IsNullOrEmpty(namedPipeString) == false)
            {
                // Split keeps empty segments, so "PipeA;" yields ["PipeA", ""], and both entries
                // are logged and returned.
                var namedPipes = namedPipeString.Split(';');
                if (namedPipes != null && namedPipes.Any())
                {
                    Logger.Debug("[NamedPipe] Number of named pipes found: {0}", namedPipes.Count());
                    foreach (var namedPipe in namedPipes)
                    {
                        Logger.Debug("[NamedPipe] Registered named pipe: {0}", namedPipe);
                        results.Add(namedPipe);
                    }
                }
            }

            return results.ToArray();
        }

        /// <summary>
        /// Forms the port signature, e.g. "PipeA" becomes "NamedPipe[PipeA]"; the contract requires
        /// a name that is not null, empty or whitespace.
        /// </summary>
        private static string GetUniquePortSignature(string portName)
        {
            Contract.Requires<ArgumentNullException>(!string.IsNullOrWhiteSpace(portName));

            return $"NamedPipe[{portName}]";
        }

        /// <summary>
        /// Gets the communication port.
        /// </summary>
        /// <value>
        /// The communication port.
        /// </value>
        public string Signature { get; }

        /// <summary>
        /// Gets or sets the communication port.
        /// </summary>
        /// <value>
        /// The communication port.
        /// </value>
        public CommunicationPort CommunicationPort { get; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the speed of the communication type.
        /// </summary>
        /// <value>
        /// The speed.
        /// </value>
        public CommunicationSpeedType Speed { get; set; }

        /// <summary>
        /// Gets the speed of the supported.
        /// </summary>
        /// <value>
        /// The speed of the supported.
        /// </value>
        public CommunicationSpeedType[] SupportedSpeed { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is open.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is open; otherwise, <c>false</c>.
        /// </value>
        public bool IsOpen => this._namedPipeServerStream != null;

        /// <summary>
        /// Event fired when the state of the channel changes.
        /// </summary>
        public event EventHandler<ChannelStateEventArgs> ChannelStateChangedEventHandler;

        /// <summary>
        /// Event fired when a new packet has been received on the named pipe.
        /// </summary>
        public event EventHandler<ChannelDataReceivedEventArgs> ChannelDataReceivedEventHandler;

        /// <summary>
        /// Eventhandler to raise a timeout event.
        /// </summary>
        public event EventHandler<System.EventArgs> ChannelTimeOutEventHandler;

        /// <summary>
        /// Opens the port.
        /// </summary>
        public void Open()
        {
            // do not try to open if already open
            if (this._namedPipeServerStream != null)
            {
                // Opening an already open channel creates nothing new and only raises the Open
                // state event again, so listeners get the same notification either way.
                var handler = this.ChannelStateChangedEventHandler;
                if (handler != null)
                {
                    Logger.Debug("[NamedPipe] Firing ChannelStateChanged event. State [{0}]", ChannelState.Open);
                    handler(this, new ChannelStateEventArgs(ChannelState.Open));
                }

                return;
            }

            // init wait handle
            if (this._dataReceivedHandle != null)
            {
                // Each Open that gets past the check above replaces the wait handle and disposes
                // the previous one. The worker calls Open at the start of every pass, so the
                // handle it waits on is always the one created for the current stream.
                this._dataReceivedHandle.Dispose();
            }

            // Manual reset: once set, the handle stays signalled until Reset, so a Set that
            // happens before the worker reaches WaitOne is not lost.
            this._dataReceivedHandle = new EventWaitHandle(false, EventResetMode.ManualReset);

            // check if port is configured
            if (string.IsNullOrEmpty(this.Name))
            {
                // The name check comes after the handle is replaced, so a call that throws here
                // still leaves a fresh handle behind.
                throw QuareVel.Exception.ExceptionFactory.Instance.CreateException<InvalidOperationException>(string.Format(CultureInfo.InvariantCulture, "The communication channel that shall be opened is undefined. Please set the port name and try again."));
            }

            // The port lock serialises stream creation with Close and Dispose, which dispose and
            // replace the same field.
            lock (this._portLocker)
            {
                var successfullOpen = false;
                var successfullCompleteOpen = false;

                try
                {
                    Logger.Debug("[NamedPipe] Hosting named pipe stream [{0}].", this.Name);

                    // Everyone can connect
                    var securityIdentifier = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                    var pipeSecurity = new PipeSecurity();
                    var accessRule = new PipeAccessRule(securityIdentifier, PipeAccessRights.ReadWrite, AccessControlType.Allow);

                    pipeSecurity.AddAccessRule(accessRule);

                    // try to open port
                    Logger.Debug("[NamedPipe] Opening communication channel [{0}]. Speed [{1}].", this.Name, this.Speed);
                    // Allows a single server instance in byte mode with asynchronous options, so
                    // BeginWaitForConnection and BeginRead complete through callbacks; the
                    // requested input buffer is InBufferSize (262144) bytes and the output buffer
                    // size is 0. While this instance exists, no other server stream with the same
                    // name can be created.
                    this._namedPipeServerStream = new NamedPipeServerStream(this.Name, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, InBufferSize, OutBufferSize, pipeSecurity);

                    successfullOpen = true;

                    successfullCompleteOpen = true;
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex, "[NamedPipe] Failure while opening named pipe {0}", this.Name);
                    // Any creation failure is logged and rethrown as a
                    // CommunicationChannelException with the original as inner exception; the Open
                    // state event is then not raised.
                    throw QuareVel.Exception.ExceptionFactory.Instance.CreateException<CommunicationChannelException>($"Failure while opening named pipe [{this.Name}]", ex);
                }
                finally
                {
                    if (successfullCompleteOpen == false)
                    {
                        if (successfullOpen && this._namedPipeServerStream != null && this._namedPipeServerStream.IsConnected)
                        {
                            this._namedPipeServerStream.Dispose();
                            Logger.Debug("[NamedPipe] Closing port {0} due to previous error.", this.Name);
                        }
                    }
                }
            }

            // The state event is raised after the port lock is released, so handlers do not run
            // while that lock is held.
            if (this.ChannelStateChangedEventHandler != null)
            {
                Logger.Debug("[NamedPipe] Firing ChannelStateChanged event. State [{0}]", ChannelState.Open);
                this.ChannelStateChangedEventHandler(this, new ChannelStateEventArgs(ChannelState.Open));
            }
        }

        /// <summary>
        /// Closes the port.
        /// </summary>
        public void Close()
        {
            // do not try to close if already closed
            if (this._namedPipeServerStream != null)
            {
                // The null test is repeated inside the lock because another thread may have closed
                // the stream between the first check and taking the lock.
                lock (this._portLocker)
                {
                    if (this._namedPipeServerStream != null)
                    {
                        try
                        {
                            Logger.Debug("[NamedPipe] Closing port {0}.", this.Name);

                            if (this._dataReceivedHandle != null)
                            {
                                // Setting the handle first wakes a worker blocked in WaitOne, so
                                // it goes on to its own Close and its next pass instead of waiting
                                // for a client on a disposed stream.
                                this._dataReceivedHandle.Set();
                            }

                            this._namedPipeServerStream.Dispose();
                            // With the field null, IsOpen reports false and the next Open creates
                            // a new stream; pending callbacks still reach the old stream through
                            // their ConnectedPipeClient.
                            this._namedPipeServerStream = null;

                            Logger.Debug("[NamedPipe] Port {0} has been disposed successfully.", this.Name);
                        }
                        catch (System.Exception ex)
                        {
                            // If disposing throws, the failure is wrapped in a
                            // CommunicationChannelException and the field keeps its old value.
                            throw QuareVel.Exception.ExceptionFactory.Instance.CreateException<CommunicationChannelException>($"Failure while closing named pipe [{this.Name}]", ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writing is not supported by the named pipe server.
        /// </summary>
        /// <param name="data">The data.</param>
        public void Write(BinaryDataPackage data)
        {
            // This channel only receives; every call throws a NotImplementedException created
            // through the exception factory.
            throw QuareVel.Exception.ExceptionFactory.Instance.CreateException<NotImplementedException>();
        }

        /// <summary>
        /// Start to listen on port. If the port is not open, it will be opened. If the channel is already listening, nothing is done. Whenever new data is received, the ChannelDataReceived event is fired.
        /// </summary>
        public void StartListening()
        {
            // Only the first call after a stop starts a worker; repeated calls while listening do
            // nothing.
            if (this._doListenOnNamedPipe == false)
            {
                // clean up a maybe previously not canceld worker
                if (this._observeInterfaceWorker != null)
                {
                    // The old worker's loop is governed by _doListenOnNamedPipe, and
                    // _waitOneLocker keeps a new worker from entering its loop until the old one
                    // has left it.
                    this._observeInterfaceWorker.CancelAsync();
                }

                this._observeInterfaceWorker = new BackgroundWorker { WorkerSupportsCancellation = true };
                this._observeInterfaceWorker.DoWork += this.ObserveIncomingCommunication;

                // The flag is set before RunWorkerAsync, so the worker's while condition is
                // already true when it starts.
                this._doListenOnNamedPipe = true;

                this._observeInterfaceWorker.RunWorkerAsync();

                // Cleared before the wait so that the loop below only sees the flag once the new
                // worker sets it.
                this._isObervingPorts = false;

                // Polls every 1 ms for up to about 1000 ms until the worker is waiting for a
                // client. On timeout it simply returns, so callers get no error if the server is
                // not ready yet.
                for (var start = DateTime.Now; !this._isObervingPorts;)
                {
                    Thread.Sleep(1);
                    if (DateTime.Now.Subtract(start).TotalMilliseconds > 1000)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Stop to listen on port.
        /// </summary>
        public void StopListening()
        {
            // Setting the handle wakes a worker blocked in WaitOne so that it closes the pipe;
            // clearing the flag below then ends its loop at the next check. An
            // ObjectDisposedException means Dispose or Open has already disposed the handle, and
            // it is only logged.
            if (this._dataReceivedHandle != null)
            {
                try
                {
                    this._dataReceivedHandle.Set();
                }
                catch (ObjectDisposedException)
                {
                    Logger.Debug("[NamedPipe] Driver already reported a signal");
                }
            }

            this._doListenOnNamedPipe = false;
            this._isObervingPorts = false;
        }

        /// <summary>
        /// Run worker to observe incoming data from the named pipe.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.DoWorkEventArgs"/> instance containing the event data.</param>
        private void ObserveIncomingCommunication(object sender, DoWorkEventArgs e)
        {
            // Each pass opens a new server stream, waits asynchronously for one client, and blocks
            // until the read callbacks, Close or StopListening set the handle; it then closes the
            // stream. The lock on _waitOneLocker keeps two workers from running this loop at the
            // same time.
            Logger.Debug("[NamedPipe] Listening on port {0}", this.Name);
            // Start time for the readiness log. It is reset after each wake-up, so later entries
            // measure the time from the wake-up to the reopened pipe.
            var now = DateTime.Now;
            lock (this._waitOneLocker)
            {
                while (this._doListenOnNamedPipe)
                {
                    // Open is called outside the try below, so a failure there ends the worker
                    // instead of being logged and retried by this loop.
                    this.Open();
                    Logger.Debug($"Readiness after start in {DateTime.Now.Subtract(now).TotalMilliseconds} ms");

                    // State for the callbacks: it captures this pass's stream together with a
                    // fresh buffer of InBufferSize bytes, so the callbacks keep working on their
                    // own stream even after the field has been replaced.
                    var connectedPipeClient = new ConnectedPipeClient { NamedPipeServerStream = this._namedPipeServerStream };
                    try
                    {
                        this._isObervingPorts = true;

                        try
                        {
                            var result = this._namedPipeServerStream.BeginWaitForConnection(this.OnWaitForClientConnection, connectedPipeClient);
                        }
                        catch (ObjectDisposedException)
                        {
                            // If the stream was disposed between Open and this call, the worker
                            // ends at once; the finally still clears _isObervingPorts, but the
                            // final log entry is skipped.
                            return;
                        }

                        // Blocks until OnDataReceived, a connection or read failure, Close or
                        // StopListening sets the handle. Reset then clears the signal, and Close
                        // disposes the stream so the next pass starts from a new one.
                        this._dataReceivedHandle.WaitOne();
                        this._dataReceivedHandle.Reset();
                        now = DateTime.Now;
                        this.Close();
                    }
                    catch (System.OperationCanceledException)
                    {
                        // Exceptions inside a pass are logged and swallowed, so the loop keeps
                        // serving while _doListenOnNamedPipe is true.
                        Logger.Error("[NamedPipe] Cancel communication on port [{0}].", this.Name);
                    }
                    catch (System.Exception ex)
                    {
                        Logger.Error(ex, "[NamedPipe] Failure while reading from [{0}].", this.Name);
                    }
                    finally
                    {
                        this._isObervingPorts = false;
                    }
                }
            }

            this._isObervingPorts = false;
            Logger.Debug("[NamedPipe] Stopped listening on port {0}", this.Name);
        }

        /// <summary>
        /// Per-connection state passed as AsyncState: the stream of one pass and a receive buffer
        /// of InBufferSize bytes allocated for that connection.
        /// </summary>
        internal class ConnectedPipeClient
        {
            public NamedPipeServerStream NamedPipeServerStream { get; set; }
            public byte[] RawDataBuffer { get; set; }
            public ConnectedPipeClient()
            {
                this.RawDataBuffer = new byte[InBufferSize];
            }
        }

        /// <summary>
        /// Completes the wait for a client and starts a single read into the client's buffer, with
        /// OnDataReceived as its callback. Missing state returns without signalling. An
        /// ObjectDisposedException returns silently, since Close disposes the stream only after
        /// setting the handle. An IOException is logged and sets the handle so the worker recycles
        /// the pipe.
        /// </summary>
        private void OnWaitForClientConnection(IAsyncResult ar)
        {
            var dataConnection = ar.AsyncState as ConnectedPipeClient;
            if (dataConnection?.NamedPipeServerStream == null)
            {
                return;
            }

            try
            {
                dataConnection.NamedPipeServerStream.EndWaitForConnection(ar);
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (System.IO.IOException ex)
            {
                Logger.Error(ex, "[NamedPipe] Failure while connecting on [{0}].", this.Name);
                this.SignalDataReceived();
                return;
            }

            try
            {
                dataConnection.NamedPipeServerStream.BeginRead(dataConnection.RawDataBuffer, 0, dataConnection.RawDataBuffer.Length, this.OnDataReceived, dataConnection);
            }
            catch (ObjectDisposedException)
            {
                // do nothing
            }
            catch (System.IO.IOException ex)
            {
                Logger.Error(ex, "[NamedPipe] Failure while reading from [{0}].", this.Name);
                this.SignalDataReceived();
            }
        }

        /// <summary>
        /// Wakes the worker by setting the shared handle. Nothing happens when no handle exists
        /// yet, and an ObjectDisposedException from a handle released by Dispose is swallowed.
        /// </summary>
        private void SignalDataReceived()
        {
            try
            {
                this._dataReceivedHandle?.Set();
            }
            catch (ObjectDisposedException)
            {
                // handle already released
            }
        }

        /// <summary>
        /// EndRead gives the byte count n; the first n bytes of the buffer are copied into a new
        /// array and raised as one BinaryDataPackage. Example: a client writing 12 bytes gives n =
        /// 12 and a 12-byte package, while n = 0 (the client closed without sending) raises
        /// nothing. Only this single read of at most 262144 bytes is delivered per connection,
        /// because the handle is set afterwards and the worker then closes the pipe.
        /// </summary>
        private void OnDataReceived(IAsyncResult ar)
        {
            var dataConnection = ar.AsyncState as ConnectedPipeClient;
            if (dataConnection?.NamedPipeServerStream == null)
            {
                return;
            }

            var namedPipeServerStream = dataConnection.NamedPipeServerStream;

            var n = 0;
            try
            {
                n = namedPipeServerStream.EndRead(ar);
                Logger.Debug($"Reading {n} bytes....");
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (System.IO.IOException ex)
            {
                Logger.Error(ex, "[NamedPipe] Failure while reading from [{0}].", this.Name);
                this.SignalDataReceived();
                return;
            }

            var message = new byte[n];
            Array.Copy(dataConnection.RawDataBuffer, message, n);

            if (n > 0)
            {
                // The event is raised only when someone has subscribed; with no subscriber the
                // data is dropped, but the handle is still set below.
                if (message != null && message.Any() && this.ChannelDataReceivedEventHandler != null)
                {
                    Logger.Debug("[NamedPipe] Received data on [{0}]. Dump [{1}]", this.Name, message.ToHex());

                    var receivedPackage = new BinaryDataPackage();
                    receivedPackage.Add(message);

                    if (this.ChannelDataReceivedEventHandler != null)
                    {
                        // Handlers run on the thread that completes the asynchronous read, not on
                        // the thread that called StartListening.
                        this.ChannelDataReceivedEventHandler(this, new ChannelDataReceivedEventArgs(this.CommunicationPort, receivedPackage));
                    }
                }
            }

            // Setting the handle ends the pass even for n = 0, so the worker closes this
            // connection and opens a fresh server for the next client.
            if (this._dataReceivedHandle != null)
            {
                this._dataReceivedHandle.Set();
            }
        }

        /// <summary>
        /// The dispose method.
        /// </summary>
        public void Dispose()
        {
            // Guarded by _isInstanceDisposed, so repeated calls do nothing.
            if (!this._isInstanceDisposed)
            {
                this.Dispose(true);

                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Disposes the instance, providing the opportunity to clear all resources depending on the parameter value.
        /// </summary>
        /// <param name="clearAllResources">If set to <c>true</c> clear all resources.</param>
        private void Dispose(bool clearAllResources)
        {
            // The stream and the wait handle are released under the port lock only when a stream
            // exists; in every case the instance is then marked as disposed.
            if (clearAllResources)
            {
                if (this._namedPipeServerStream != null)
                {
                    lock (this._portLocker)
                    {
                        Logger.Debug("[NamedPipe] Disposing instance for communication channel [{0}].", this.Name);

                        if (this._namedPipeServerStream != null)
                        {
                            this._namedPipeServerStream.Dispose();
                        }

                        this._namedPipeServerStream = null;

                        // After this, Set calls from StopListening and SignalDataReceived throw
                        // ObjectDisposedException, which both catch.
                        this._dataReceivedHandle.Dispose();
                    }
                }

                this._isInstanceDisposed = true;
            }
        }
    }
}
