/*
 * Communication channel that exchanges binary packages with a remote system over a WebSocket,
 * using the channel's Name as the socket URL. Open connects and switches the remote side into Mira
 * mode, and Write sends packages as binary messages. Incoming messages are turned into data
 * received events, and Close switches the remote side back to native mode before closing. Static
 * helpers build the list of connectable ports from the RemoteSessionHosts app setting, keeping
 * only hosts that answer a ping. Connect, send and close are serialized on one lock, and message
 * handling on a second.
 */
#region Imports

using System;
using System.Configuration;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;

using QuareVel.Communication;
using QuareVel.DeviceCommunication;
using QuareVel.DeviceCommunication.Channel;
using QuareVel.Exception;
using QuareVel.Extensions;
using QuareVel.Logging;

using WebSocketSharp;

#endregion

namespace QuareVel.Type1077.Channel
{    
    public class WebSocketCommunicationChannel : ICommunicationChannel
    {
        #region Fields        
        private bool _isInstanceDisposed;
        /// <summary>
        /// Serializes creation, sending and closing of the socket between threads.
        /// </summary>
        private readonly object _portLocker;
        /// <summary>
        /// Serializes incoming message handling, so data received handlers never run concurrently
        /// for one channel.
        /// </summary>
        private readonly object _readLocker;
        /// <summary>
        /// The current socket, null when closed or released; IsOpen tests only this field.
        /// </summary>
        private WebSocket _webSocket;
        private bool _doListenOnPort;

        /// <summary>
        /// Static, so it is shared by all channel instances; it is stamped on every successful send
        /// and on every non-empty received message.
        /// </summary>
        private static DateTime _lastDataPackageTimeStamp;
        #endregion

        #region Constructors

        public WebSocketCommunicationChannel(CommunicationPort communicationPort)
        {
            Contract.Requires<ArgumentNullException>(communicationPort != null);
            CommunicationPort = communicationPort;

            // The port name doubles as the WebSocket URL that Open connects to.
            Name = communicationPort.PortName;
            // The signature is vital for the further processing of the communication port. On that identifies the port within the available communication ports.
            Signature = string.Format("WebSocket[{0}]", Name);

            _portLocker = new object();
            _readLocker = new object();

            Speed = CommunicationSpeedType.Unknown;
            // A one-element array holding the enum's zero value.
            SupportedSpeed = new CommunicationSpeedType[1];
        }

        #endregion

        #region Properties
        
        #region ICommunicationChannel Member

        /// <summary>
        /// Gets or sets the communication port.
        /// </summary>
        /// <value>The communication port.</value>
        public CommunicationPort CommunicationPort { get; private set; }

        /// <summary>
        /// Gets or sets the signature for the communication port.
        /// </summary>
        /// <value>The signature.</value>
        public string Signature { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the port is open.
        /// </summary>
        /// <value><c>true</c> if port is open; otherwise, <c>false</c>.</value>
        public bool IsOpen
        {
            get
            {
                // True as soon as a socket object exists, even if the connection is no longer
                // alive; Write checks IsAlive separately.
                return (_webSocket != null);
            }
        }

        public string Name { get; set; }

        public CommunicationSpeedType Speed { get; set; }
        public CommunicationSpeedType[] SupportedSpeed { get; private set; }

        #endregion
        #endregion

        #region Events

        #region Communication Events

        /// <summary>
        /// Allows to subscribe to channel state changed events.
        /// </summary>
        /// <remarks>
        /// To identify which port raised the event cast the <c>sender</c> object to <see cref="ICommunicationChannel"/>.
        /// </remarks>
        public event EventHandler<ChannelStateEventArgs> ChannelStateChangedEventHandler;


        /// <summary>
        /// Allows to subscribe to channel data received events.
        /// </summary>
        /// <remarks>
        /// To identify which port raised the event cast the <c>sender</c> object to <see cref="ICommunicationChannel"/>.
        /// </remarks>        
        public event EventHandler<ChannelDataReceivedEventArgs> ChannelDataReceivedEventHandler;

        /// <summary>
        /// Expose method to subscribe to events triggered when time out occurred.
        /// </summary>
        /// <remarks>
        /// The sender object must be casted to ICommunicationChannel to identify 
        /// the port that raise the event.
        /// </remarks>
        public event EventHandler<EventArgs> ChannelTimeOutEventHandler;

        #endregion

        #endregion

        #region Methods

        #region ICommunicationChannel Members

        /// <summary>
        /// Creates a new socket to Name, connects and sends the Mira mode command. If a live socket
        /// exists and someone listens, it only re-raises Open and returns without
        /// reconnecting.
        /// </summary>
        public void Open()
        {
            // With a live socket but no state subscriber, this shortcut is skipped and the socket
            // is rebuilt below.
            if (_webSocket != null && _webSocket.IsAlive && ChannelStateChangedEventHandler != null)
            {
                Logger.Debug("[WebSocket] Firing ChannelStateChanged event. State [{0}]", ChannelState.Open);
                ChannelStateChangedEventHandler(this, new ChannelStateEventArgs(ChannelState.Open));
                return;
            }

            // Name is the URL; without it there is nothing to connect to.
            if (string.IsNullOrEmpty(Name))
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(string.Format(CultureInfo.InvariantCulture, "The remote system that shall be connected is undefined. Please set remote system name and try again."));
            }

            var startOpeningTimestamp = DateTime.Now;

            lock (_portLocker)
            {
                var hasConnected = false;
                try
                {
                    Logger.Debug("[WebSocket] Opening network client [{0}].", Name);

                    // Drops any previous socket and its message handler first, so only one socket
                    // per channel feeds data events.
                    ReleaseWebSocket();
                    _webSocket = new WebSocket(Name);
                    // Attached before Connect, so any message delivered once the connection is up
                    // reaches the handler.
                    _webSocket.OnMessage += OnWebSocketMessageReceived;

                    _webSocket.Connect();

                    // Success is judged by IsAlive, not by Connect returning.
                    hasConnected = _webSocket.IsAlive;

                    if (hasConnected)
                    {
                        Logger.Debug("[WebSocket] Switching to Mira communication mode");
                        var command = JsonHelper.ToJson(RemoteCommands.SwitchToMiraMode);
                        // Sent as a JSON text message; a failure here also lands in the catch
                        // below and tears the socket down.
                        _webSocket.Send(command);
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex, "[WebSocket] Failure while connecting remote system {0}.", Name);
                    ReleaseWebSocket();

                    // Any error is wrapped in a CommunicationChannelException with the original as
                    // inner exception, after the half-built socket is released.
                    throw ExceptionFactory.Instance.CreateException<CommunicationChannelException>(
                        string.Format("Failure while opening remote system {0}.", Name), ex);
                }
                finally
                {
                    // Logs the elapsed time whether or not the attempt succeeded; the format
                    // groups digits and drops fractions, so 1234.6 ms is logged as 1,235 when the
                    // group separator is a comma.
                    Logger.Debug("[WebSocket] Connection attempt to {0} took {1:0,0} ms", Name, DateTime.Now.Subtract(startOpeningTimestamp).TotalMilliseconds);
                }

                // Reached when Connect returned but the socket is not alive; the socket is
                // released and a channel exception is thrown without an inner exception.
                if (!hasConnected)
                {
                    ReleaseWebSocket();
                    throw ExceptionFactory.Instance.CreateException<CommunicationChannelException>(string.Format("Failure while connecting remote system {0}.", Name));
                }
            }

            // Open is raised outside the lock, and only after a successful connect and mode
            // switch.
            if (ChannelStateChangedEventHandler != null)
            {
                Logger.Debug("[WebSocket] Firing ChannelStateChanged event. State [{0}]", ChannelState.Open);
                ChannelStateChangedEventHandler(this, new ChannelStateEventArgs(ChannelState.Open));
            }
        }

        public void Close()
        {
            if (_doListenOnPort)
            {
                StopListening();
            }

            // Drops all data and time-out subscribers before the socket is closed, so messages
            // arriving from here on raise no data event; state change subscribers stay attached.
            RemoveSubscribers();

            if (_webSocket != null && _webSocket.IsAlive)
            {
                // A failed switch back to native mode is only logged; closing still goes ahead.
                try
                {
                    Logger.Debug("[WebSocket] Switching back to native communication mode");
                    var command = JsonHelper.ToJson(RemoteCommands.SwitchToNativeMode);
                    _webSocket.Send(command);
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex, "[WebSocket] Failure while switching back to native communication mode {0}.", Name);
                }

                lock (_portLocker)
                {
                    try
                    {
                        Logger.Debug("[WebSocket] Closing remote system {0}.", Name);
					    // Close is called only in the Open ready state and is followed by a 50 ms
					    // pause; the field is cleared in either case.
					    if (_webSocket.ReadyState == WebSocketState.Open)
					    {
						    _webSocket.Close();
						    Thread.Sleep(50);                       
					    }
                        _webSocket = null;
                    }
                    catch (System.Exception ex)
                    {
                        Logger.Error(ex, "[WebSocket] Failure while disconnecting from remote system {0}.", Name);

                        // Closing failures are wrapped like open failures, and the field then
                        // still holds the old socket.
                        throw ExceptionFactory.Instance.CreateException<CommunicationChannelException>(
                            string.Format("Failure while disconnecting from remote system {0}.", Name), ex);
                    }
                }
            }
            else if (_webSocket != null)
            {
                // A socket that exists but is not alive gets no mode switch command; it is just
                // released under the lock.
                lock (_portLocker)
                {
                    ReleaseWebSocket();
                }
            }
        }

        public void Write(BinaryDataPackage data)
        {
            // Null and not-alive sockets are reported as InvalidOperationException before any lock
            // is taken.
            if (_webSocket == null)
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(
                    string.Format("Remote system is undefined!"));
            }

            if (!(_webSocket.IsAlive))
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(
                    string.Format("Remote system is not connected!"));
            }

            // Copies the package elements into one array, which is sent as a single binary
            // message.
            var sendBuffer = data.Elements.ToArray();

            lock (_portLocker)
            {
                try
                {                    
                    // Send errors are logged and rethrown unwrapped, unlike Open, which wraps
                    // them.
                    _webSocket.Send(sendBuffer);

                    Logger.Debug("[WebSocket] Sent out [{0}] bytes to remote system [{1}]. Dump [{2}]", sendBuffer.Length, Name, sendBuffer.ToHex());

                    _lastDataPackageTimeStamp = DateTime.Now;
                }
                catch (System.Exception exception)
                {
                    Logger.Error(exception, "[WebSocket] Can't send to remote system {0}.", Name);
                    throw;
                }
            }
        }

        /// <summary>
        /// No body: incoming data arrives through the OnMessage handler attached in Open, so there
        /// is nothing to start or stop here.
        /// </summary>
        public void StartListening()
        {
        }

        public void StopListening()
        {
        }
        #endregion

        /// <summary>
        /// Builds one port per configured host that answers a ping, and each port's factory creates
        /// a new channel for that host. Pings run one after another with a 500 ms timeout, so three
        /// unreachable hosts can delay the result by about 1.5 s.
        /// </summary>
        public static IEnumerable<CommunicationPort> GetAvailableCommunicationPorts()
        {
            var ports = new List<CommunicationPort>();
            var availableRemoteSystems = GetAvailableRemoteSystems();
            if (availableRemoteSystems != null)
            {
                foreach (var remoteSystem in availableRemoteSystems)
                {
                    if (CheckRemoteSystemAvailability(remoteSystem))
                    {
                        var signature = GetUniquePortSignature(remoteSystem);
                        // The raw setting entry becomes the port name and thus the URL the channel
                        // connects to.
                        var portName = remoteSystem;
                        var description = string.Format("Network client {0}", remoteSystem);
                        Func<CommunicationPort, ICommunicationChannel> channelFactory = cp => new WebSocketCommunicationChannel(cp);

                        var port = new CommunicationPort(signature, portName, description, channelFactory);
                        ports.Add(port);
                    }
                }
            }
            // Empty when nothing is configured or no host answered.
            return ports;
        }

        /// <summary>
        /// Reads the semicolon-separated RemoteSessionHosts app setting; a missing or empty
        /// setting, or a configuration error, yields an empty array rather than null. Entries are
        /// not trimmed, so spaces around a semicolon stay part of the URL.
        /// </summary>
        public static string[] GetAvailableRemoteSystems()
        {
            var portListNames = new List<string>();

            string registeredSessionHosts = string.Empty;

            try
            {
                var currentApplicationSettingValue = ConfigurationManager.AppSettings["RemoteSessionHosts"];
                if (!string.IsNullOrEmpty(currentApplicationSettingValue))
                {
                    registeredSessionHosts = currentApplicationSettingValue;
                }
            }
            catch (ConfigurationErrorsException)
            {
            }
            
            if(!string.IsNullOrEmpty(registeredSessionHosts))
            {
                // Empty entries are kept: "a;;b" gives three entries, the middle one empty.
                // CheckRemoteSystemAvailability later rejects the empty one.
                var foundSessionHosts = registeredSessionHosts.Split(';');
                if (foundSessionHosts != null && foundSessionHosts.Any())
                {
                    Logger.Debug("[WebSocket] Number of found hosts: {0}", foundSessionHosts.Count());
                    foreach (var foundHost in foundSessionHosts)
                    {
                        Logger.Debug("[WebSocket] Registered host: {0}", foundHost);
                        portListNames.Add(foundHost);
                    }
                }
            }

            return portListNames.ToArray();
        }

        private static string GetUniquePortSignature(string portName)
        {
            // Callers must pass a non-blank name; ToString passes Name, so ToString needs Name to
            // be set.
            Contract.Requires<ArgumentNullException>(!string.IsNullOrWhiteSpace(portName));
            
            var signature = string.Format("WebSocket[{0}]", portName);
            
            return signature;
        }
               
        /// <summary>
        /// Wraps each non-empty incoming message in a BinaryDataPackage and raises the data
        /// received event with this channel's port, one message at a time under the read lock.
        /// </summary>
        private void OnWebSocketMessageReceived(object sender, WebSocketSharp.MessageEventArgs context)
        {
            if(context == null || context.RawData == null)
            {
                // return and do nothing
                return;
            }

            // Timestamp taken before the lock, so the debug log can report how long the handler
            // waited, in 100 ns ticks.
            var enterReadingLockTimestamp = DateTime.Now.Ticks;

            lock (_readLocker)
            {
                var gotReadingLockTimestamp = DateTime.Now.Ticks;
                try
                {
                    var buffer = context.RawData;

                    if(buffer == null || !buffer.Any())
                    {
                        return;
                    }

                    _lastDataPackageTimeStamp = DateTime.Now;

                    Logger.Debug("[WebSocket] Waited for lock {0} ticks [{1} bytes]", gotReadingLockTimestamp - enterReadingLockTimestamp, buffer.Length);

                    if (buffer != null && buffer.Length > 0)
                    {
                        if (ChannelDataReceivedEventHandler != null)
                        {
                            Logger.Debug("[WebSocket] Received data on [{0}]. Dump [{1}]", Name, buffer.ToHex());

                            // One message maps to one package; messages are neither merged nor
                            // split here.
                            var binaryData = new BinaryDataPackage();
                            binaryData.Add(buffer);

                            if (ChannelDataReceivedEventHandler != null)
                            {
                                // Raised while the read lock is held, so a slow subscriber delays
                                // handling of the next message.
                                ChannelDataReceivedEventHandler(this,
                                    new ChannelDataReceivedEventArgs(CommunicationPort, binaryData));
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex, "[WebSocket] Can't receive data from remote system {0}.", Name);
                    // The failure is logged and then rethrown to the socket library's event
                    // dispatch.
                    throw;
                }
            }
        }

        public override string ToString()
        {
            // Returns the same form as Signature but computed from the current Name, so renaming
            // the channel changes it while Signature keeps the constructor's value.
            var uniqueSignature = GetUniquePortSignature(Name);
            Contract.Ensures(Contract.Result<string>() != null);

            return uniqueSignature;
        }

        /// <summary>
        /// Concatenates the arrays of the given segments in list order, skipping null or empty
        /// arrays; a null or empty list gives an empty array.
        /// </summary>
        private byte[] ConvertToByteArray(List<ArraySegment<byte>> arraySegmentList)
        {
            var byteList = new List<byte>();
            if (arraySegmentList != null && arraySegmentList.Count > 0)
            {
                for (var i = 0; i < arraySegmentList.Count; i++)
                {
                    if (i < arraySegmentList.Count)
                    {
                        var segment = arraySegmentList[i];

                        if (segment.Array != null)                        
                        {
                            if (segment.Array.Length > 0)
                            {
                                byteList.AddRange(segment.Array);
                            }
                        }
                    }
                }
            }

            return byteList.ToArray();
        }

        /// <summary>
        /// Clears the data and time-out events by assigning null to their delegates;
        /// ChannelStateChanged subscribers are kept, so a later Open still notifies them.
        /// </summary>
        private void RemoveSubscribers()
        {
            if (ChannelDataReceivedEventHandler != null)
            {
                Logger.Debug("[WebSocket] Removing all subscribers of ChannelDataReceivedEventHandler");
                ChannelDataReceivedEventHandler = null;
            }

            if (ChannelTimeOutEventHandler != null)
            {
                Logger.Debug("[WebSocket] Removing all subscribers of ChannelTimeOutEventHandler");
                ChannelTimeOutEventHandler = null;
            }
        }

        /// <summary>
        /// Does nothing without a socket. The message handler is detached before Close, so the
        /// discarded socket can no longer raise data events on this channel. Open and Close call it
        /// while holding the port lock.
        /// </summary>
        private void ReleaseWebSocket()
        {
            if (_webSocket == null)
            {
                return;
            }

            _webSocket.OnMessage -= OnWebSocketMessageReceived;
            _webSocket.Close();
            _webSocket = null;
        }

        /// <summary>
        /// Reachability is judged only by a ping to the URL's host, with the port and path ignored,
        /// so a host that answers the ping but runs no WebSocket server still counts as available.
        /// </summary>
        private static bool CheckRemoteSystemAvailability(string remoteSystemUri)
        {   
            if(string.IsNullOrEmpty(remoteSystemUri))
            {
                return false;
            }

            var isAvailable = false;
            try
            {
                Uri uri = new Uri(remoteSystemUri);
                var hostName = uri.Host;

                Ping pingSender = new Ping();
                PingReply reply = pingSender.Send(hostName, 500);
                isAvailable = (reply != null && reply.Status == IPStatus.Success);
                if (isAvailable)
                {
                    Logger.Debug("[WebSocket] Got ping response from client [{0}].", hostName);
                }
                else
                {
                    Logger.Debug("[WebSocket] Got no pong from client [{0}].", hostName);
                }
            }
            catch(System.Exception ex)
            {
                Logger.Error(ex, "[WebSocket] Failure while pinging remote client [{0}].", remoteSystemUri);
            }
            return isAvailable;
        }
        #endregion

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);   
    }
}
