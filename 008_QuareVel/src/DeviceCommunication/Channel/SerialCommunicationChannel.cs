/*
 * Wraps a System.IO.Ports.SerialPort as a communication channel. Open builds and opens the port,
 * Write sends a BinaryDataPackage, and StartListening hooks DataReceived so that incoming bytes
 * are gathered into chunks of at most 65536 bytes and passed on through
 * ChannelDataReceivedEventHandler. Close and Dispose tear this down again and raise the Closed
 * state. _serialPortLocker serializes opening, closing, writing and baud rate changes, while
 * _serialPortReadLocker only guards the _isReceiving flag so that one read loop runs at a time.
 * The static part lists the port names the OS reports, drops Bluetooth ports found through WMI,
 * sorts the rest by number and wraps each in a CommunicationPort whose factory creates a channel.
 */
using QuareVel.Communication;
using QuareVel.Exception;
using QuareVel.Extensions;
using QuareVel.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Text;
using System.Runtime;
using QuareVel.Culture;
using System.Text.RegularExpressions;

namespace QuareVel.DeviceCommunication.Channel
{
    /// <summary>
    ///     <para>
    ///         Kapselt den serielle Kommunikationskanal zwischen PC und einem externen Gerät.
    ///     </para>
    ///     <para>&#160;</para>
    /// </summary>
    [DebuggerDisplay("Port = {portName} IsOpen = {(this.serialPortToUse!=null?this.serialPortToUse.IsOpen:false)}")]
    public class SerialCommunicationChannel : ICommunicationChannel, IDisposable
    {
        #region Private Member

        private bool _isInstanceDisposed;
        /// <summary>
        /// Null until Open, and set back to null by Close, so each Open after a Close builds a
        /// fresh SerialPort.
        /// </summary>
        private SerialPort _serialPortToUse;
        private string _portName;
        private CommunicationSpeedType _speed;

        /// <summary>
        /// Held while opening, closing, writing and changing the baud rate, so these steps never
        /// overlap on the same port.
        /// </summary>
        private readonly object _serialPortLocker;
        /// <summary>
        /// Guards only the check-and-set of _isReceiving, never the reads themselves, so writes can
        /// proceed while data is being received.
        /// </summary>
        private readonly object _serialPortReadLocker;
        private System.IO.Stream _serialPortBaseStream;

        /// <summary>
        /// True while one DataReceived handler drains the port. Further DataReceived calls return
        /// at once instead of reading concurrently.
        /// </summary>
        private bool _isReceiving;
        /// <summary>
        /// Set by StartListening and cleared by StopListening. The read loop checks it on every
        /// pass and stops when it turns false.
        /// </summary>
        private bool _doListenOnPort;

        private static readonly ILogger Logger = LogFactory.Instance.Create("InstrumentCommunication");
        private string _loggerPrefix;

        #endregion Private Member

        #region Public Properties

        /// <summary>
        /// Eindeutige Signatur des Kommunikationskanals.
        /// </summary>
        /// <value>Diese ist hierbei eine Zeichenkette bestehend aus SERIAL[COM Portnummer].</value>
        public string Signature { get; private set; }

        /// <summary>
        /// Name des Kommunikationskanals
        /// </summary>
        /// <value>Formatangabe: COM-Port Nummerierung</value>
        /// <exception cref="System.ArgumentException"><paramref name="value"/> hat ein ungültiges Format.</exception>
        public string Name
        {
            get
            {
                return _portName;
            }

            set
            {
                // The pattern is anchored only at the start, so "COM4" and even "COM" or "COM4x"
                // are accepted, while "ttyS0" throws.
                if (Regex.Match(value, @"^COM\d*").Success)
                {
                    _portName = value;
                }
                else
                {
                    throw ExceptionFactory.Instance.CreateException<ArgumentException>(Properties.Resources.SerialCommunicationChannel_InvalidPortName);
                }
            }
        }

        /// <summary>
        /// Gets the communication port.
        /// </summary>
        /// <value>
        /// The communication port.
        /// </value>
        public CommunicationPort CommunicationPort { get; private set; }

        /// <summary>
        ///     <para>
        ///         Die zu verwendende Übertragungsgeschwindigkeit.
        /// </para>
        ///     <para>
        ///  </para>
        /// </summary>
        public CommunicationSpeedType Speed
        {
            get
            {
                return _speed;
            }

            set
            {
                _speed = value;

                // Falls wir die Speed erst setzen wollen, wenn die Schnittstelle bereits in Benutzung ist.
                if (this._serialPortToUse != null)
                {
                    // The running port's baud rate changes in place, and a failure is only logged.
                    // _speed keeps the new value either way, so the next Open uses it.
                    lock (this._serialPortLocker)
                    {
                        try
                        {
                            this._serialPortToUse.BaudRate = (int)_speed;

                            Logger.Debug("{0} Changed baud rate of serial port to {1}", this._loggerPrefix, _speed);
                        }
                        catch (System.Exception)
                        {
                            Logger.Error("{0} Failure while setting baud rate of port {1} to {2}", this._loggerPrefix, _portName, this._speed.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     <para>
        ///         Alle unterstütze Übertragungsgeschwindigkeiten.
        ///     </para>
        ///     <para>
        ///  </para>
        /// </summary>
        public CommunicationSpeedType[] SupportedSpeed { get; private set; }

        /// <summary>
        ///     <para>
        ///         Gibt an ob der Kommunikationskanal geöffnet ist.
        ///     </para>
        /// </summary>
        /// <value>True falls der Kommunikationskanal geöffnet ist, ansonsten false.</value>
        public bool IsOpen
        {
            get
            {
                // Closing or an unplugged adapter leaves either no instance or one that reports
                // IsOpen as false, so both cases read as closed.
                if (this._serialPortToUse != null && this._serialPortToUse.IsOpen)
                {
                    return true;
                }

                return false;
            }
        }

        #endregion Public Properties

        #region Public Events

        public event EventHandler<ChannelStateEventArgs> ChannelStateChangedEventHandler;

        public event EventHandler<ChannelDataReceivedEventArgs> ChannelDataReceivedEventHandler;

        public event EventHandler<EventArgs> ChannelTimeOutEventHandler;

        #endregion Public Events

        #region Konstruktoren

        /// <summary>
        ///     <para>
        ///         Initialisiert eine neue Instanz der <see cref="SerialCommunicationChannel"/> Klasse .
        /// </para>
        ///     <para>
        ///  </para>
        /// </summary>
        /// <exception cref="System.ArgumentNullException"><paramref name="communicationPort"/> ist null.</exception>
        /// <param name="communicationPort">Der zu verwendende Schnittstellenkanal.</param>
        public SerialCommunicationChannel(CommunicationPort communicationPort)
        {
            Contract.Requires<ArgumentNullException>(communicationPort != null);

            this._loggerPrefix = "[SERIAL]";
            this.CommunicationPort = communicationPort;

            // The name is assigned directly, so the Name setter's format check does not run here.
            _portName = communicationPort.PortName;

            // Example: port name COM4 gives the signature SERIAL[COM4].
            Signature = SerialCommunicationChannel.GetUniquePortSignature(this._portName);

            // This runs before the lock objects exist; that is harmless only because
            // _serialPortToUse is still null, so the setter just stores the value and never
            // reaches its lock.
            Speed = CommunicationSpeedType.Bps115200;

            SupportedSpeed = new[] { CommunicationSpeedType.Bps115200, CommunicationSpeedType.Bps1000000, CommunicationSpeedType.Bps3000000 };

            _serialPortLocker = new object();
            _serialPortReadLocker = new object();

            this._loggerPrefix = string.Format("[SERIAL {0}]", _portName);
        }

        #endregion Konstruktoren

        #region ICommunicationChannel

        /// <summary>
        ///     <para>
        ///         Öffnet den Kommunikationskanal.
        ///     </para>
        /// </summary>
        public void Open()
        {
            // Re-opening an open port only re-raises the Open event, if anyone subscribed, and
            // keeps the existing SerialPort.
            if (this._serialPortToUse != null && this._serialPortToUse.IsOpen)
            {
                if (this.ChannelStateChangedEventHandler != null)
                {
                    this.ChannelStateChangedEventHandler(this, new ChannelStateEventArgs(ChannelState.Open));
                }
                return;
            }

            // Instanz erzeugen
            try
            {
                Logger.Debug("{0} Opening communication channel {1} with {2}.", this._loggerPrefix, _portName, Speed);

                // The speed enum is cast straight to the baud rate. UTF8 applies only to the
                // SerialPort's string members; Write and the read loop exchange raw bytes.
                this._serialPortToUse = new SerialPort(_portName, (int)Speed) { Encoding = Encoding.UTF8 };
                this._serialPortToUse.ReadBufferSize = 64 * 1024;
                this._serialPortToUse.WriteBufferSize = 64 * 1024;
                // Reads and writes that stall for longer than 500 ms raise a timeout. In Write,
                // that timeout surfaces as a CommunicationChannelException.
                this._serialPortToUse.ReadTimeout = 500;
                this._serialPortToUse.WriteTimeout = 500;
                // A threshold of 1 lets DataReceived fire as soon as any byte is waiting.
                this._serialPortToUse.ReceivedBytesThreshold = 1;
            }
            catch (System.Exception ex)
            {
                throw ExceptionFactory.Instance.CreateException<CommunicationChannelException>(
                    string.Format(CultureInfo.InvariantCulture, Properties.Resources.SerialCommunicationChannel_CantConnectToInterface, this._portName), ex);
            }

            // Serielle Schnittstelle öffnen
            lock (this._serialPortLocker)
            {
                var start = DateTime.Now;
                try
                {
                    this._serialPortToUse.Open();
                    // The base stream is kept so Close can suppress its finalizer once the port is
                    // released.
                    this._serialPortBaseStream = this._serialPortToUse.BaseStream;
                    // Bytes left in the driver buffers from before the open are thrown away, so
                    // the first DataReceived sees only new traffic.
                    this._serialPortToUse.DiscardInBuffer();
                    this._serialPortToUse.DiscardOutBuffer();

                    Logger.Info("{0} Communication channel {1} has been opened successfully.", this._loggerPrefix, _portName);
                }
                catch (System.Exception e)
                {
                    throw ExceptionFactory.Instance.CreateException<CommunicationChannelException>(
                        string.Format(CultureInfo.InvariantCulture, Properties.Resources.SerialCommunicationChannel_CantConnectToInterface, this._portName), e);
                }
                finally
                {
                    Logger.Debug(string.Format("{0} Try to open serial port {1} took {2} ms.", _loggerPrefix, this.Name, DateTime.Now.Subtract(start).TotalMilliseconds));
                }
            }

            if (this.ChannelStateChangedEventHandler != null)
            {
                Logger.Debug("{0} Firing ChannelStateChanged event. State: {1}", this._loggerPrefix, ChannelState.Open);
                this.ChannelStateChangedEventHandler(this, new ChannelStateEventArgs(ChannelState.Open));
            }
        }

        /// <summary>
        /// Schließt den Kommunikationskanal.
        /// </summary>
        public void Close()
        {
            // Stop listening on serial port
            if (this._doListenOnPort)
            {
                // Unhooking DataReceived first means the read loop sees _doListenOnPort as false
                // and no new read starts while the port closes.
                this.StopListening();
            }

            // Remove all subscribers.
            this.RemoveSubscribers();

            // Serielle Schnittstelle schließen
            if (this._serialPortToUse != null && this._serialPortToUse.IsOpen)
            {
                lock (this._serialPortLocker)
                {
                    try
                    {
                        Logger.Debug("{0} Closing communication channel {1} [{2} bytes in queue]", this._loggerPrefix, this._portName, this._serialPortToUse.BytesToRead);

                        // If the OS no longer lists the port name, the adapter is taken as
                        // unplugged: SerialPort.Close is skipped and only a message is logged.
                        if (IsPortAlive())
                        {
                            this._serialPortToUse.Close();

                            Logger.Debug("{0} Communication channel {1} has been closed successfully.", this._loggerPrefix, _portName);
                        }
                        else
                        {
                            Logger.Info("{0} It seems that the cable for communication channel {1} has been plugged out.", this._loggerPrefix, this._portName);
                        }
                    }
                    catch (System.Exception e)
                    {
                        throw ExceptionFactory.Instance.CreateException<CommunicationChannelException>(
                            string.Format(CultureInfo.InvariantCulture, Properties.Resources.SerialCommunicationChannel_CantCloseInterface, this._portName), e);
                    }
                    finally
                    {
                        if (this._serialPortBaseStream != null)
                        {
                            GC.SuppressFinalize(this._serialPortBaseStream);
                        }
                    }
                }
            }
            else
            {
                if (this._serialPortBaseStream != null)
                {
                    GC.SuppressFinalize(this._serialPortBaseStream);
                }
            }

            // Both fields are cleared whether or not closing succeeded, so IsOpen reports false
            // afterwards and a later Open creates a new port.
            this._serialPortToUse = null;
            this._serialPortBaseStream = null;

            if (this.ChannelStateChangedEventHandler != null)
            {
                Logger.Debug("{0} Firing ChannelStateChanged event. State: {1}", this._loggerPrefix, ChannelState.Closed);
                this.ChannelStateChangedEventHandler(this, new ChannelStateEventArgs(ChannelState.Closed));
            }
        }

        /// <summary>
        /// Schreibt ein Befehl auf dem Kommunikationskanal.
        /// </summary>
        /// <param name="data">Das zu übertragende Befehl.</param>
        /// <exception cref="System.InvalidOperationException">
        /// Es besteht keine Verbindung zu dem Gerät.
        /// </exception>
        public void Write(BinaryDataPackage data)
        {
            // A null package or one without elements is ignored without an error, and nothing is
            // sent.
            if (data == null || data.Elements == null) { return; }

            // Check if serial port is open. Means check if a device is available to identify.
            if (this._serialPortToUse == null || (this._serialPortToUse != null && !this._serialPortToUse.IsOpen))
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(Properties.Resources.SerialCommunicationChannel_PortNotOpen);
            }

            // Besides the open check, the port name must still be listed by the OS. A port whose
            // adapter was unplugged therefore throws here before any lock is taken.
            if (!SerialPort.GetPortNames().Any(p => p.Equals(_portName)))
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(Properties.Resources.SerialCommunicationChannel_PortNotOpen);
            }

            var bytesToWrite = data.Elements.ToArray();

            // Schreibe das ganze Datenpacket auf den Kommunikationskanal
            lock (this._serialPortLocker)
            {
                try
                {
                    this.IsPortAlive();
                    // Inside the lock the port is checked again. If it vanished in between, the
                    // bytes are dropped and only logged, and no exception is raised.
                    if (IsPortAlive())
                    {
                        this._serialPortToUse.Write(bytesToWrite, 0, bytesToWrite.Length);
                        Logger.Debug("{0} Sent out {1} bytes on communication channel {2}. Dump: {3}", this._loggerPrefix, bytesToWrite.Length, _portName, bytesToWrite.ToHex());
                    }
                    else
                    {
                        Logger.Info("{0} Communication interrupted. It seems that the cable for interface {1} has been plugged out.", this._loggerPrefix, this._portName);
                    }
                }
                catch (System.Exception e)
                {
                    throw ExceptionFactory.Instance.CreateException<CommunicationChannelException>(
                        string.Format(CultureInfo.InvariantCulture, Properties.Resources.SerialCommunicationChannel_CantWriteToInterface, this._portName), e);
                }
            }
        }

        /// <summary>
        /// Start to listen for incoming data on this communication channel.
        /// </summary>
        public void StartListening()
        {
            Logger.Debug("{0} Subscribing data received event...", this._loggerPrefix);
            // If Open has not run yet, only this flag is set and no handler is attached. Open does
            // not attach one later, so StartListening has to follow Open.
            this._doListenOnPort = true;

            if (this._serialPortToUse != null)
            {
                this._serialPortToUse.DataReceived += this.OnSerialPortDataReceived;
            }
        }

        /// <summary>
        /// Stops to listen after incoming data on this communication channel.
        /// </summary>
        public void StopListening()
        {
            Logger.Debug("{0} Unsubscribing data received event...", this._loggerPrefix);
            if (this._serialPortToUse != null)
            {
                this._serialPortToUse.DataReceived -= this.OnSerialPortDataReceived;
            }

            this._doListenOnPort = false;
        }

        /// <summary>
        /// Runs on the SerialPort's event thread. The _isReceiving flag lets only one call at a
        /// time drain the port, and the loop keeps reading until BytesToRead reaches zero, so one
        /// event can deliver several chunks.
        /// </summary>
        private void OnSerialPortDataReceived(object sender, SerialDataReceivedEventArgs eventArgs)
        {
            // A quick check without the lock. The real decision is made again under
            // _serialPortReadLocker below.
            if (this._isReceiving)
            {
                Logger.Debug("Returning because already receiving");
                return;
            }

            // Called on the serial port's event thread before any payload is handled.
            CultureHelper.ApplyDefaultCulture();

            // Bytes that arrived after the loop found none, while the flag was still set, get no
            // event of their own, so they are drained here by another pass.
            while (true)
            {
                lock (this._serialPortReadLocker)
                {
                    // Check and set happen under one lock, so of two handlers racing past the
                    // first check only one gets to read.
                    if (this._isReceiving) { return; }
                    this._isReceiving = true;
                }

                try
                {
                    // The buffer holds exactly one maximal chunk. Subscribers never receive more
                    // than 65536 bytes per event.
                    var resultBytes = new Byte[65536];
                    var completeBytesRead = 0;

                    while (this._doListenOnPort && this._serialPortToUse != null && this._serialPortToUse.IsOpen)
                    {
                        var newBytesToRead = this._serialPortToUse.BytesToRead;
                        if (newBytesToRead <= 0)
                        {
                            break;
                        }

                        // Reads are capped at the room left in the buffer. Example: with 65000
                        // bytes buffered and 1000 waiting, only 536 are read, which fills the
                        // buffer and triggers the full-chunk event below.
                        var carryOver = Math.Min(newBytesToRead, 65536 - completeBytesRead);
                        // Read may return fewer bytes than requested, so the counter advances by
                        // the count actually read.
                        var currentBytesRead = this._serialPortToUse.Read(resultBytes, completeBytesRead, carryOver);
                        completeBytesRead += currentBytesRead;

                        if (completeBytesRead == 65536)
                        {
                            // Each full chunk goes out in its own copy, so subscribers may keep it
                            // while the buffer is cleared and refilled.
                            var payload = new byte[65536];
                            Array.Copy(resultBytes, 0, payload, 0, 65536);

                            Logger.Debug("{0} Received {1} bytes: {2}", this._loggerPrefix, 65536, payload.ToHex());
                            this.InformChannelDataReceivedListener(payload);
                            Array.Clear(resultBytes, 0, 65536);
                            completeBytesRead = 0;
                        }
                    }

                    // Whatever is left after the port runs empty is sent as one shorter chunk. For
                    // example, 70000 bytes arrive as one event of 65536 bytes and one of 4464.
                    if (completeBytesRead > 0)
                    {
                        var payload = new byte[completeBytesRead];
                        Array.Copy(resultBytes, 0, payload, 0, completeBytesRead);

                        Logger.Debug("{0} Received {1} bytes: {2}", this._loggerPrefix, completeBytesRead, payload.ToHex());
                        this.InformChannelDataReceivedListener(payload);
                    }
                }
                finally
                {
                    lock (this._serialPortReadLocker)
                    {
                        // The flag is reset even when a read or a subscriber throws, so a failure
                        // does not block every later DataReceived call.
                        this._isReceiving = false;
                    }
                }

                // A local copy keeps the checks below on one reference even if Close sets the
                // field to null meanwhile.
                var port = this._serialPortToUse;
                if (!this._doListenOnPort || port == null || !port.IsOpen || port.BytesToRead <= 0)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Informs subscribed instances of ChannelDataReceived event.
        /// </summary>
        /// <param name="dataToPublish">The data to publish.</param>
        private void InformChannelDataReceivedListener(Byte[] dataToPublish)
        {
            if (this.ChannelDataReceivedEventHandler != null)
            {
                var binaryDataPackage = new BinaryDataPackage();
                // The bytes are wrapped in a new BinaryDataPackage together with this channel's
                // CommunicationPort, so subscribers can tell which port sent them.
                binaryDataPackage.Add(dataToPublish);
                if (this.ChannelDataReceivedEventHandler != null)
                {
                    this.ChannelDataReceivedEventHandler(this, new ChannelDataReceivedEventArgs(this.CommunicationPort, binaryDataPackage));
                }
            }
        }

        /// <summary>
        /// Remove all subscribers.
        /// </summary>
        private void RemoveSubscribers()
        {
            // Assigning null to the event field drops every subscriber at once.
            if (this.ChannelDataReceivedEventHandler != null)
            {
                Logger.Debug("{0} Removing all subscribers of ChannelDataReceivedEventHandler", this._loggerPrefix);
                this.ChannelDataReceivedEventHandler = null;
            }

            if (this.ChannelTimeOutEventHandler != null)
            {
                Logger.Debug("{0} Removing all subscribers of ChannelTimeOutEventHandler", this._loggerPrefix);
                this.ChannelTimeOutEventHandler = null;
            }
        }

        #endregion ICommunicationChannel

        #region Port Utilities

        /// <summary>
        /// Gets the unique port signature.
        /// </summary>
        /// <param name="portName">Name of the port. <example>COM4</example></param>
        /// <returns></returns>
        public static string GetUniquePortSignature(string portName)
        {
            // Null or whitespace names are rejected; any other text is wrapped unchanged, with no
            // check of the COM format.
            Contract.Requires<ArgumentNullException>(!String.IsNullOrWhiteSpace(portName));

            return string.Format("SERIAL[{0}]", portName);
        }

        /// <summary>
        /// PortNames a system supports.
        /// </summary>
        /// <returns>A array of strings containing port names.</returns>
        public static string[] GetAvailablePortNames()
        {
            var start = DateTime.Now;

            var blackListBluetoothPort = new List<string>();
            // Black list bluetooth ports...
            if (IgnoreBluetoothPort)
            {
                try
                {
                    // Queries WMI for serial ports. A PNPDeviceID starting with BTHENUM\ marks a
                    // port enumerated by Bluetooth, and its DeviceID, for example COM5, is put on
                    // the blacklist.
                    var searchObject = new ManagementObjectSearcher("Select * from WIN32_SerialPort");
                    foreach (var managementBaseObject in searchObject.Get())
                    {
                        try
                        {
                            var managementObject = managementBaseObject as ManagementObject;
                            if (managementObject == null) continue;

                            var pnpDeviceId = managementObject.GetPropertyValue("PNPDeviceID") as String;

                            // Bluetooth?
                            if (string.IsNullOrEmpty(pnpDeviceId) || !pnpDeviceId.StartsWith(@"BTHENUM\")) continue;

                            var deviceId = managementObject.GetPropertyValue("DeviceID") as String;
                            if (string.IsNullOrEmpty(deviceId)) continue;

                            blackListBluetoothPort.Add(deviceId);
                            Logger.Debug("[SERIAL] Detected \"{0}\" as bluetooth port and added to blacklist", deviceId);
                        }
                        catch (System.Exception ex)
                        {
                            // A failure on one WMI entry is logged and the loop goes on with the
                            // next entry.
                            Logger.Error(ex, "Failure while inspecting system for a specific bluetooth port");
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // If the WMI query itself fails, the blacklist stays empty and every port the
                    // OS reports is returned.
                    Logger.Error(ex, "Failure while inspecting system for bluetooth ports");
                }
                finally
                {
                    Logger.Debug("Creation of serial port blacklist took {0} ms.", DateTime.Now.Subtract(start).TotalMilliseconds);
                }
            }

            // Get all serial ports less blacklisted ports
            var portNamesList = new List<String>();
            var currentPortNameArray = SerialPort.GetPortNames();
            if (currentPortNameArray != null && currentPortNameArray.Any())
            {
                // Remove blacklisted serial ports from list
                foreach (var portName in currentPortNameArray)
                {
                    // A blacklisted name is skipped, so a Bluetooth COM5 never reaches the result.
                    if (blackListBluetoothPort.Contains(portName)) continue;
                    portNamesList.Add(portName);
                }
            }

            // Sort port names ascending
            if (portNamesList.Any())
            {
                // Sorting by port number puts COM9 before COM10, which plain string order would
                // reverse.
                portNamesList.Sort(new SerialPortNameComparer());
            }

            return portNamesList.ToArray();
        }

        /// <summary>
        /// Gets all available ports of this communication channel.
        /// </summary>
        /// <value>
        /// All available ports.
        /// </value>
        public static IEnumerable<CommunicationPort> GetAvailableCommunicationPorts()
        {
            var portList = new List<CommunicationPort>();
            var availablePortNames = GetAvailablePortNames();
            if (availablePortNames != null)
            {
                foreach (var portName in availablePortNames)
                {
                    try
                    {
                        // Each port gets a factory that creates a SerialCommunicationChannel for
                        // it. A port whose CommunicationPort cannot be built is logged and left
                        // out instead of failing the whole list.
                        var communicationPort = new CommunicationPort(
                            GetUniquePortSignature(portName),
                            portName,
                            string.Format("Serial port {0}", portName),
                            cp => new SerialCommunicationChannel(cp),
                            4096);

                        portList.Add(communicationPort);
                    }
                    catch (System.Exception ex)
                    {
                        Logger.Error(ex, "Failure while registering serial port {0}", portName);
                    }
                }
            }

            return portList;
        }

        /// <summary>
        /// A public static field, so setting it to false makes GetAvailablePortNames include
        /// Bluetooth ports for all callers in the process.
        /// </summary>
        public static bool IgnoreBluetoothPort = true;

        #endregion Port Utilities

        #region IDisposable

        /// <summary>
        /// Gibt alle vom <see cref="SerialCommunicationChannel"/> verwendeten Resourcen frei. 
        /// </summary>
        public void Dispose()
        {
            // A second Dispose call does nothing once the flag is set.
            if (!_isInstanceDisposed)
            {
                Dispose(true);
            }
        }

        /// <summary>
        /// Gibt alle vom <see cref="SerialCommunicationChannel"/> verwendeten nicht managed Resourcen frei.
        /// </summary>
        /// <param name="clearAllResources">Falls true, dann werden auch die von Drittentwicklern überschriebenen Methoden ausgeführt</param>
        protected virtual void Dispose(bool clearAllResources)
        {
            // Only the managed path does any work. With false, the port stays untouched and the
            // instance is not marked as disposed.
            if (!clearAllResources)
            {
                return;
            }

            if (this._serialPortToUse != null)
            {
                lock (this._serialPortLocker)
                {
                    Logger.Debug("{0} Disposing instance for communication channel {1}.", this._loggerPrefix, _portName);
                    try
                    {
                        // Close fires the Closed event and sets _serialPortToUse to null. The Dispose
                        // after it then runs on null, and its exception is only logged by the catch below.
                        Close();
                        this._serialPortToUse.Dispose();
                    }
                    catch
                    {
                        Logger.Error("{0} Failure while disposing {1}", this._loggerPrefix, _portName);
                    }
                }
            }

            // The flag is set even if closing failed, because the catch above only logs.
            this._isInstanceDisposed = true;
        }

        #endregion IDisposable

        /// <summary>
        /// Returns an string
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            Contract.Ensures(Contract.Result<string>() != null);

            // Gives the same text as Signature, for example SERIAL[COM4].
            return SerialCommunicationChannel.GetUniquePortSignature(this._portName);
        }

        /// <summary>
        /// Reports whether the adapter behind the port is still present. It is false when no
        /// SerialPort exists, and otherwise true only while the OS still lists the port name.
        /// </summary>
        private bool IsPortAlive()
        {
            if (this._serialPortToUse == null)
            {
                return false;
            }

            return SerialPort.GetPortNames().Any(p => p.Equals(_portName));
        }
    }

    /// <summary>
    /// Orders port names by the number after their first three characters rather than by text.
    /// </summary>
    internal class SerialPortNameComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            // The first 3 chars are the port prefix and can be ignored
            var portNameNumber1Str = x.Substring(3);
            var portNameNumber2Str = y.Substring(3);

            var portNameNumber1 = 0;
            var portNameNumber2 = 0;

            // Do not expect overflow
            try
            {
                // If the first conversion fails, the second never runs and both numbers stay 0, so
                // the names compare as equal. If only the second fails, y counts as 0, so "COM3"
                // sorts after "COMX".
                portNameNumber1 = Convert.ToInt16(portNameNumber1Str);
                portNameNumber2 = Convert.ToInt16(portNameNumber2Str);
            }
            catch (InvalidCastException)
            {
            }
            catch (FormatException)
            {
            }
            catch (OverflowException)
            {
            }

            // Example: "COM9" and "COM10" give 9 and 10, so the result is -1 and COM9 sorts first.
            if (portNameNumber1 < portNameNumber2)
            {
                return -1;
            }

            if (portNameNumber1.Equals(portNameNumber2))
            {
                return 0;
            }

            return 1;
        }
    }
}
