/*
 * Wraps a USB device reached through the FTD2XX library as a communication channel. Static methods
 * turn the attached devices into port names and CommunicationPort objects, and an instance opens
 * one of them, writes packages to it and raises events for the bytes it receives. Open connects to
 * the device, prepares it and registers a driver event handle. StartListening then runs a
 * background loop that waits on that handle and reads whatever bytes are pending. Open, close,
 * write and dispose share one lock, reads use a second and the listening loop a third. Open must
 * run before StartListening, and SwitchChannel only takes effect at the next Open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Threading;
using FTD2XX_NET;
using QuareVel.Communication;
using QuareVel.DeviceCommunication;
using QuareVel.DeviceCommunication.Channel;
using QuareVel.Exception;
using QuareVel.Extensions;
using QuareVel.Logging;
using Properties = QuareVel.Type1077.Properties;

namespace QuareVel.Type1077.Channel
{
    public partial class UniversalSerialBusChannel : ICommunicationChannel, ISupportChannelSwitching, IDisposable
    {
        private const string PrefixOpenPortByIndex = "@";

        /// <exclude />
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        /// <summary>
        /// If set, the channel lists all connected USB communication ports available on that system
        /// independent of the currently installed FTDI driver.
        /// </summary>
        public static bool DiscoverOpenPorts = false;

        /// <summary>
        /// Filter on the combined vendor and product IDs that GetAvailablePortNames applies. While
        /// the set is empty, devices are not filtered by ID at all. It is static, so it applies to
        /// every enumeration in the process.
        /// </summary>
        private static readonly HashSet<ulong> SupportedUsbIds = new HashSet<ulong>();

        /// <exclude />
        private bool _isInstanceDisposed;

        /// <exclude />
        private readonly object _portLocker;

        /// <summary>
        /// Object used to lock all read operations.
        /// </summary>
        private readonly object _readLocker;

        /// <exclude />
        private FTDI _portToUse;

        /// <exclude />
        private int _ftdiBus;

        /// <exclude />
        private BackgroundWorker _observeInterfaceWorker;

        /// <summary>
        /// Held by ObservePort for its whole run, so only one listening loop waits on the handle at
        /// a time. A second worker blocks here until the first loop exits.
        /// </summary>
        private readonly object _waitOneLocker;

        /// <summary>
        /// Manual-reset handle that the driver signals when characters arrive. Open recreates it,
        /// and Close and StopListening set it themselves to wake a blocked listener.
        /// </summary>
        private EventWaitHandle _dataReceivedHandle;

        /// <summary>
        /// Static, so every instance shares it. Write and each read update it, and the read path
        /// uses it to estimate throughput for logging.
        /// </summary>
        private static DateTime _lastDataPackageTimeStamp;
        /// <summary>
        /// Controls the ObservePort loop. StartListening sets it and StopListening clears it, and
        /// Close uses it to decide whether to stop listening first.
        /// </summary>
        private bool _doListenOnPort;
        /// <summary>
        /// True only while the listening loop is blocked in WaitOne. Close and StopListening check
        /// it before setting the handle to release that wait.
        /// </summary>
        private bool _waitingOnDriver;

        /// <summary>
        /// Built from the port name as "USB[name]", the same text that ToString returns.
        /// </summary>
        public string Signature { get; private set; }

        public string Name { get; set; }

        /// <summary>
        /// Currently used communication port
        /// </summary>
        public CommunicationPort CommunicationPort { get; private set; }

        /// <summary>
        /// Cast to uint and passed to the driver as the baud rate during Open, so a change only
        /// applies at the next Open.
        /// </summary>
        public CommunicationSpeedType Speed { get; set; }

        /// <summary>
        /// Gets the device suported speed.
        /// </summary>
        /// <value>
        /// The device suported speed.
        /// </value>
        public CommunicationSpeedType[] SupportedSpeed { get; private set; }

        /// <summary>
        /// Creates the channel of a port whose name is a location ID, or "@" and an index in the
        /// driver's device list; the device is opened by Open.
        /// </summary>
        public UniversalSerialBusChannel(CommunicationPort communicationPort)
        {
            // GetUniquePortSignature throws for a null or blank PortName, so a port without a
            // usable name also fails in this constructor.
            Contract.Requires<ArgumentNullException>(communicationPort != null);
            CommunicationPort = communicationPort;
            Name = communicationPort.PortName;
            Signature = GetUniquePortSignature(Name);

            _portLocker = new object();
            _readLocker = new object();
            _waitOneLocker = new object();

            // Default speed. It is the first entry of SupportedSpeed below, and callers can pick a
            // faster one before Open.
            Speed = CommunicationSpeedType.Bps115200;
            SupportedSpeed = new[] { CommunicationSpeedType.Bps115200, CommunicationSpeedType.Bps1000000, CommunicationSpeedType.Bps3000000 };
        }

        #region ICommunicationChannel Members

        /// <summary>
        /// Raised with Open by every Open call, including one on an already open port. Close raises
        /// it with Closed, even when the port was never open.
        /// </summary>
        public event EventHandler<ChannelStateEventArgs> ChannelStateChangedEventHandler;

        /// <summary>
        /// Raised from the background listening thread, not the caller's thread, with the bytes of
        /// one read packed into a BinaryDataPackage.
        /// </summary>
        public event EventHandler<ChannelDataReceivedEventArgs> ChannelDataReceivedEventHandler;

        public event EventHandler<EventArgs> ChannelTimeOutEventHandler;

        public bool IsOpen
        {
            // Requires both a created device object and the driver reporting it open. It is false
            // before Open and after Dispose sets the device to null.
            get { return _portToUse != null && _portToUse.IsOpen; }
        }

        #endregion

        internal static string GetUniquePortSignature(string portName)
        {
            #region Contracts.
            if (string.IsNullOrWhiteSpace(portName))
            {
                throw new ArgumentNullException("portName");
            }
            #endregion
            var uniqueSignature = string.Format("USB[{0}]", portName);

            return uniqueSignature;
        }

        /// <summary>
        /// Adds a combined ID to the device filter and ignores duplicates. The first call turns
        /// filtering on for all later enumerations.
        /// </summary>
        public static void RestrictSupport(ulong usbId)
        {
            if (!SupportedUsbIds.Contains(usbId))
            {
                SupportedUsbIds.Add(usbId);
            }
        }

        public static void RestrictSupport(uint vendorId, uint productId)
        {
            // The shift and the sum are done in 32-bit uint before widening to ulong. For example,
            // vendor 0x1234 and product 0x5678 give 0x12345678. Vendor bits above the low 16 are
            // lost, and a product ID above 0xFFFF carries into the vendor part.
            ulong usbId = (vendorId << 16) + productId;
            if (!SupportedUsbIds.Contains(usbId))
            {
                SupportedUsbIds.Add(usbId);
            }
        }

        /// <summary>
        /// Asks the driver for the device count and then the device list, and returns one name per
        /// device that passes the filters. Filters are: no null entry, not already open unless
        /// DiscoverOpenPorts is set, an ID in SupportedUsbIds when that set is not empty, and not
        /// on the blocklist. An empty array is returned when the driver reports an error or no
        /// devices.
        /// </summary>
        public static string[] GetAvailablePortNames()
        {
            var list = new List<string>();
            // Blocklist of COM port names read from app settings. When it is empty, no device is
            // opened during enumeration.
            var blockedPortString = ConfigurationManager.AppSettings["BlockComPortList"];

            Logger.Debug("[USB] Starting GetAvailablePortNames");

            FTDI ftdi = null;
            try
            {
                ftdi = new FTDI();
                var timeGetNumberOfDevices = DateTime.Now;
                uint nDevices = 0;
                var ftStatus = ftdi.GetNumberOfDevices(ref nDevices);
                Logger.Debug("[USB] GetNumberOfDevices completed in {0} ms", DateTime.Now.Subtract(timeGetNumberOfDevices).TotalMilliseconds);
                // The enumeration stops here with an empty result, so a driver failure looks the
                // same to callers as no devices attached.
                if (ftStatus != FTDI.FT_STATUS.FT_OK || nDevices == 0)
                {
                    return list.ToArray();
                }

                var deviceList = new FTDI.FT_DEVICE_INFO_NODE[nDevices];
                var timestampBeforeGettingList = DateTime.Now;
                ftStatus = ftdi.GetDeviceList(deviceList);
                Logger.Debug("[USB] Gathered USB device list in {0:0,0} ms.", DateTime.Now.Subtract(timestampBeforeGettingList).TotalMilliseconds);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                {
                    return list.ToArray();
                }
                Logger.Debug("[USB] Number of found USB ports: {0}", deviceList.Length);

                var timestampBeforeValidityCheck = DateTime.Now;
                for (var i = 0; i < deviceList.Length; i++)
                {
                    if (deviceList[i] == null)
                    {
                        continue;
                    }
                    // Going by the existing comment below, bit 0x0001 of the flags marks a device
                    // already opened by an application. Such devices are skipped unless
                    // DiscoverOpenPorts asks for them.
                    if ((deviceList[i].Flags & 0x0001) != 0 && DiscoverOpenPorts == false)
                    {
                        // Port is already opened by application
                        continue;
                    }

                    if (SupportedUsbIds != null && SupportedUsbIds.Any())
                    {
                        // Copies the element into a local so the lambda below captures the node
                        // and not the loop index.
                        var deviceId = deviceList[i]; // Auto Ref to allow Func<> in line
                        if (!SupportedUsbIds.Any(t => t == deviceId.ID))
                        {
                            continue;
                        }
                    }

                    var portDescription = String.Empty;

                    // A device without a location ID is named by its list index instead. That name
                    // is only valid while the device list keeps the same order.
                    if (deviceList[i].LocId == 0)
                    {
                        portDescription = PrefixOpenPortByIndex + i;
                        Logger.Debug("[USB] Found port by device list index ({0}). This might be a USB 3 host controller having an issue with physical object name.", i);
                    }
                    else
                    {
                        // The location ID is written as a decimal string, which Open later parses
                        // back with Convert.ToUInt32.
                        portDescription = Convert.ToString(deviceList[i].LocId);
                        Logger.Debug("[USB] Found port by location ID ({0} / 0x{0:X4})", deviceList[i].LocId);
                    }

                    if (string.IsNullOrWhiteSpace(portDescription))
                    {
                        // Can' open this port 
                        continue;
                    }

                    // Only with a blocklist is each device briefly opened to learn its COM port
                    // name. If that open fails, the port is still listed.
                    if (!string.IsNullOrEmpty(blockedPortString))
                    {
                        // Check if port is on blocklist
                        ftStatus = (portDescription.StartsWith(PrefixOpenPortByIndex))
                            ? ftdi.OpenByIndex(Convert.ToUInt32(portDescription.Substring(PrefixOpenPortByIndex.Length)))
                            : ftdi.OpenByLocation(Convert.ToUInt32(portDescription));

                        if (ftStatus == FTDI.FT_STATUS.FT_OK)
                        {
                            string checkUsbPort;
                            ftdi.GetCOMPort(out checkUsbPort);

                            // The blocklist is split on every character in it that is not a letter
                            // or digit. For example, "COM3; COM7" splits on ';' and ' ' into
                            // "COM3" and "COM7", and the device's COM name must match one exactly.
                            if (!string.IsNullOrEmpty(checkUsbPort)
                                && blockedPortString.Split(blockedPortString.Where(c => !char.IsLetterOrDigit(c)).ToArray(), StringSplitOptions.RemoveEmptyEntries).Contains(checkUsbPort))
                            {
                                Logger.Debug("[USB] Found port {0} in blocklist. Ignoring this port. ", checkUsbPort);
                                ftdi.Close();
                                // Found block entry. Skip this port
                                continue;
                            }
                        }
                        // Closes the device opened for the blocklist check, so each later
                        // iteration starts from a closed handle.
                        ftdi.Close();
                    }

                    list.Add(portDescription);
                }
                Logger.Debug("[USB] Completed validity check in {0} ms", DateTime.Now.Subtract(timestampBeforeValidityCheck).TotalMilliseconds);
            }
            finally
            {
                // Also runs on the early returns and on exceptions, so the enumeration handle is
                // always closed.
                if (ftdi != null)
                {
                    ftdi.Close();
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Wraps each name from GetAvailablePortNames in a CommunicationPort. The port carries a
        /// factory that creates a new, unopened channel for it, and its description reads like "USB
        /// port 4625".
        /// </summary>
        public static IEnumerable<CommunicationPort> GetAvailableCommunicationPorts()
        {
            var list = new List<CommunicationPort>();
            var ports = GetAvailablePortNames();
            if (ports == null)
            {
                return list;
            }

            foreach (var portName in ports)
            {
                var cpSignature = GetUniquePortSignature(portName);
                var cpDescription = String.Format("USB port {0}", portName);
                Func<CommunicationPort, ICommunicationChannel> channelFactory = cp => new UniversalSerialBusChannel(cp);
                var cp = new CommunicationPort(cpSignature, portName, cpDescription, channelFactory);

                list.Add(cp);
            }
            return list;
        }

        #region ICommunicationChannel Members

        /// <summary>
        /// Calling Open on a port that is already open does not reopen it. It only raises Open
        /// again, so observers get the state either way.
        /// </summary>
        public void Open()
        {
            // An already open port is not reopened. Only the Open state event is raised again, and
            // the wait handle and listening loop stay untouched.
            if (_portToUse != null && _portToUse.IsOpen)
            {
                // Port is already open
                EventHandler<ChannelStateEventArgs> stateChangedHandler = ChannelStateChangedEventHandler;
                if (stateChangedHandler != null)
                {
                    Logger.Debug("[USB] Firing ChannelStateChanged event. State [{0}]", ChannelState.Open);
                    stateChangedHandler(this, new ChannelStateEventArgs(ChannelState.Open));
                }

                return;
            }
            
            // Any handle from an earlier Open is disposed before a fresh one is created. A
            // listening loop from before is still tied to the old handle.
            if (_dataReceivedHandle != null)
            {
                _dataReceivedHandle.Dispose();
            }

            // Manual reset: once the driver signals it, the handle stays signaled until
            // ObservePort calls Reset.
            _dataReceivedHandle = new EventWaitHandle(false, EventResetMode.ManualReset);

            // Checked after the handle is created, so a failed Open still replaces the handle.
            if (string.IsNullOrEmpty(Name))
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(
                    string.Format(CultureInfo.InvariantCulture, Properties.Resources.UniversalSerialBusChannel_OpenPortFailed));
            }

            lock (_portLocker)
            {
                var usbOpened = false;
                var isOpened = false;
                try
                {
                    Logger.Debug("[USB] Opening communication channel [{0}]. Speed [{1}].",
                        Name,
                        Speed);
                    _portToUse = new FTDI();
                    var waitTimeout = DateTime.Now.AddSeconds(5);
                    // Only FT_DEVICE_NOT_OPENED is retried, every 50 ms for up to 5 seconds. Any
                    // other status throws at once, and a non-numeric Name makes Convert.ToUInt32
                    // throw FormatException, which is not wrapped.
                    while (!usbOpened)
                    {
                        var ftStatus = (Name.StartsWith(PrefixOpenPortByIndex))
                            ? _portToUse.OpenByIndex(Convert.ToUInt32(Name.Substring(PrefixOpenPortByIndex.Length)))
                            : _portToUse.OpenByLocation(Convert.ToUInt32(Name));
                        switch (ftStatus)
                        {
                            case FTDI.FT_STATUS.FT_OK:
                                usbOpened = true;
                                break;
                            case FTDI.FT_STATUS.FT_DEVICE_NOT_OPENED:
                                if (DateTime.Now > waitTimeout)
                                    // Give the driver some time to gather informations.  
                                {
                                    Logger.Debug("[USB] Can't open USB port {0}", Name);
                                    throw ExceptionFactory.Instance.CreateException<CommunicationChannelException>(String.Format(Properties.Resources.UniversalSerialBusChannel_DriverOpenPortFailure, Name));
                                }
                                Thread.Sleep(50);
                                break;
                            default:
                                Logger.Debug("[USB] Can't open USB port {0} / status {1}", Name, ftStatus);
                                throw ExceptionFactory.Instance.CreateException<CommunicationChannelException>(String.Format(Properties.Resources.UniversalSerialBusChannel_DriverOpenPortFailure, Name));
                        }
                    }

                    // Clear data buffers
                    _portToUse.Purge(FTDI.FT_PURGE.FT_PURGE_RX);
                    _portToUse.Purge(FTDI.FT_PURGE.FT_PURGE_TX);

                    // Bus selection happens after the buffers are purged and before the baud rate
                    // is set. If it fails, the finally block closes the device.
                    if (!ActivateChannel())
                    {
                        Logger.Debug("[USB] Port {0} couldn't be activated", Name);
                        throw ExceptionFactory.Instance.CreateException<CommunicationChannelException>(String.Format(Properties.Resources.UniversalSerialBusChannel_DriverOpenPortFailure, Name));
                    }

                    // The enum's numeric value is passed as the baud rate. A status other than OK
                    // aborts Open and closes the device.
                    var ftStatus2 = _portToUse.SetBaudRate((uint)Speed);
                    if (ftStatus2 != FTDI.FT_STATUS.FT_OK)
                    {
                        Logger.Error("[USB] Failure while setting baudrate to {0}. Driver reported {1}",
                            Speed,
                            ftStatus2);
                        throw ExceptionFactory.Instance.CreateException<CommunicationChannelException>(String.Format(Properties.Resources.UniversalSerialBusChannel_DriverOpenPortFailure, Name));
                    }

                    // Registers the wait handle so the driver signals it when characters arrive.
                    // This is what wakes the ObservePort loop.
                    _portToUse.SetEventNotification(FTDI.FT_EVENTS.FT_EVENT_RXCHAR, _dataReceivedHandle);

                    // Make sure that the driver reports the port open status
                    var driverReadyTimeout = DateTime.Now.AddSeconds(5);
                    // Polls every 1 ms for up to 5 seconds until the driver reports the device
                    // open, and throws if it never does.
                    while (!_portToUse.IsOpen)
                    {
                        Thread.Sleep(1);
                        if (DateTime.Now > driverReadyTimeout)
                        {
                            Logger.Error("[USB] Open port {0} has been requested but driver reported that port is closed.", Name);
                            throw ExceptionFactory.Instance.CreateException<CommunicationChannelException>(String.Format(Properties.Resources.UniversalSerialBusChannel_DriverOpenPortFailure, Name));
                        }
                    }

                    // Set only after every step succeeded. The finally block uses it to tell a
                    // complete Open from a failed one.
                    isOpened = true;
                }
                catch (FTDI.FT_EXCEPTION ex)
                {
                    Logger.Error(ex, "[USB] Failure while opening USB port {0}", Name);
                    throw ExceptionFactory.Instance.CreateException<CommunicationChannelException>(String.Format(Properties.Resources.UniversalSerialBusChannel_FailureOpenUSB, Name), ex);
                }
                finally
                {
                    // On any failure after the device opened, it is closed again, so a failed Open
                    // does not leave the device held. _portToUse still refers to the closed
                    // device.
                    if (!isOpened)
                    {
                        if (usbOpened && _portToUse != null && _portToUse.IsOpen)
                        {
                            var resultClosePort = _portToUse.Close();
                            Logger.Debug("[USB] Closing port {0} due to previous error. Result: {1}",
                                         Name,
                                         resultClosePort);
                        }
                    }
                }
            }

            // Fire an event to inform any observers that the connection has been set up
            var handler = ChannelStateChangedEventHandler;
            if (handler != null)
            {
                Logger.Debug("[USB] Firing ChannelStateChanged event. State [{0}]", ChannelState.Open);
                handler(this, new ChannelStateEventArgs(ChannelState.Open));
            }
        }

        public void Close()
        {
            // The listening loop is stopped first so it leaves its wait before the device closes.
            if (_doListenOnPort)
            {
                StopListening();
            }

            // Removes subscribers of the data and timeout events but keeps state-change
            // subscribers, so they still get the Closed event below.
            RemoveSubscribers();
            if (_portToUse != null && _portToUse.IsOpen)
            {
                lock (_portLocker)
                {
                    try
                    {
                        Logger.Debug("[USB] Closing port {0}.", Name);
                        // Setting the handle releases a listener still blocked in WaitOne. Its
                        // next read then finds nothing or a closed port.
                        if (_dataReceivedHandle != null
                            && _waitingOnDriver)
                        {
                            // Introduce Event to stop waiting
                            _dataReceivedHandle.Set();
                        }

                        _portToUse.Close();

                        // A fixed 50 ms pause after closing, taken while _portLocker is still
                        // held.
                        Thread.Sleep(50);
                        Logger.Debug("[USB] Port {0} has been closed successfully.", Name);
                    }
                    catch (FTDI.FT_EXCEPTION ex)
                    {
                        throw ExceptionFactory.Instance.CreateException<CommunicationChannelException>(String.Format(Properties.Resources.UniversalSerialBusChannel_ClosingCommunicationChannel, Name), ex);
                    }
                }
            }

            // Raised even when the port was not open, so Close always reports Closed.
            if (ChannelStateChangedEventHandler != null)
            {
                ChannelStateChangedEventHandler(this, new ChannelStateEventArgs(ChannelState.Closed));
            }
        }

        /// <summary>
        /// Requires an open port. The package elements are copied to an array and written in one
        /// driver call under _portLocker, so concurrent writes do not interleave with each other or
        /// with Open and Close.
        /// </summary>
        public void Write(BinaryDataPackage data)
        {
            #region Contracts
            if (_portToUse == null)
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(
                        "Communication channel is undefined!");
            }

            if (_portToUse.IsOpen == false)
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(
                    "Communication channel is not open!");
            }
            #endregion

            var elements = data.Elements.ToArray();
            uint bytesWritten = 0;

            lock (_portLocker)
            {
                try
                {
                    _portToUse.Write(elements, elements.Length, ref bytesWritten);
                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug("[USB] Sent out [{0}] bytes on communication channel [{1}]. Dump [{2}]", elements.Length,
                            Name,
                            elements.ToHex());
                    }
                    // Updates the shared timestamp that the read path uses as the start of its
                    // throughput interval.
                    _lastDataPackageTimeStamp = DateTime.Now;
                }
                catch (FTDI.FT_EXCEPTION ex)
                {
                    Logger.Error(ex, "[USB] Failure while writing to communication channel");
                    throw ExceptionFactory.Instance.CreateException<CommunicationChannelException>(String.Format(Properties.Resources.UniversalSerialBusChannel_ClosingCommunicationChannel, Name), ex);
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex, "[USB] Can't write to communication channel [{0}].", Name);
                    throw;
                }
            }
        }

        #endregion

        #region ICommunicationChannel Members

        /// <summary>
        /// Start listening for data on this channel.
        /// </summary>
        public void StartListening()
        {
            // Repeated calls while already listening do nothing. Call it after Open, because
            // ObservePort exits at once when no wait handle exists yet.
            if (!_doListenOnPort)
            {
                if (_observeInterfaceWorker != null)
                {
                    // Only requests cancellation of the old worker. The new loop still has to wait
                    // for the old one to release _waitOneLocker before it can start.
                    _observeInterfaceWorker.CancelAsync();
                }

                _doListenOnPort = true;
                _observeInterfaceWorker = new BackgroundWorker()
                {
                    WorkerSupportsCancellation = true,
                };
                _observeInterfaceWorker.DoWork += ObservePort;
                _observeInterfaceWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Stop listening for data on this channel.
        /// </summary>
        public void StopListening()
        {
            if (_dataReceivedHandle != null)
            {
                // The handle is set only when the loop is blocked on it, to release it so it can
                // see the cleared flag. A handle that is already disposed is tolerated.
                if (_waitingOnDriver)
                {
                    try
                    {
                        _dataReceivedHandle.Set();
                    }
                    catch (ObjectDisposedException)
                    {
                        Logger.Debug("[USB] Driver already reported a signal");
                    }
                }
                // Cleared only when a handle exists. Without one, the flag stays set and a later
                // StartListening does nothing.
                _doListenOnPort = false;
            }
        }

        #endregion

        /// <summary>
        /// Runs on the worker thread. It takes _waitOneLocker and then waits on the driver handle,
        /// resets it and reads, over and over until _doListenOnPort is cleared.
        /// </summary>
        private void ObservePort(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Make sure that the user interface is using the user's defined language
                Thread.CurrentThread.CurrentUICulture = SystemConfiguration.SystemConfigurationManager.Instance.CurrentUserLanguage;
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "[USB] Failure while setting UI culture");
            }

            Logger.Debug("[USB] Listening on port {0}", Name);
            lock (_waitOneLocker)
            {
                // Without an Open there is no handle, so the worker ends at once.
                if (_dataReceivedHandle == null)
                {
                    return;
                }
                while (_doListenOnPort)
                {
                    try
                    {
                        // The flag is true only during the blocking wait, so Close and
                        // StopListening set the handle only when it will release a waiter.
                        _waitingOnDriver = true;
                        _dataReceivedHandle.WaitOne();
                        _waitingOnDriver = false;

                        // The Reset is needed because the handle is manual-reset. Without it,
                        // WaitOne would return immediately on every pass.
                        _dataReceivedHandle.Reset();
                        OnChannelDataReceived();
                    }
                    catch (OperationCanceledException)
                    {
                        Logger.Error("[USB] Cancel communication on port [{0}].", Name);
                    }
                    catch (System.Exception ex)
                    {
                        // Read errors, including wrapped driver exceptions, are logged and the
                        // loop continues, so one failed read does not stop listening.
                        Logger.Error(ex, "[USB] Failure while reading from [{0}].", Name);
                    }
                }
            }
            Logger.Debug("[USB] Stopped listening on port {0}", Name);
        }

        #region IDisposable Members

        /// <summary>
        /// Later calls after the first full dispose do nothing.
        /// </summary>
        public void Dispose()
        {
            if (_isInstanceDisposed == false)
            {
                Dispose(true);
            }
        }

        /// <summary>
        /// Stops listening, closes the device if still open, drops the device reference and
        /// disposes the wait handle under _portLocker.
        /// </summary>
        protected virtual void Dispose(bool clearAllResources)
        {
            // Listening is stopped, the device closed and the handle disposed in that order under
            // _portLocker. Afterwards IsOpen is false and Write throws "undefined".
            if (clearAllResources)
            {
                if (_portToUse != null)
                {
                    lock (_portLocker)
                    {
                        Logger.Debug("[USB] Disposing instance for communication channel [{0}].", Name);
                        // Serial channel automatically uses another thread to listen in for new data.
                        // Therefore the user must unsubscribe from the receive event / or explicitly 
                        // call Close.
                        StopListening();
                        if (_portToUse.IsOpen)
                        {
                            _portToUse.Close();
                        }
                        _portToUse = null;
                        if (_dataReceivedHandle != null)
                        {
                            _dataReceivedHandle.Dispose();
                        }
                    }
                }

                // Set even when no device was ever created, so Dispose without Open also counts as
                // disposed.
                _isInstanceDisposed = true;
            }
        }

        #endregion

        #region ISupportChannelSwitching Members

        /// <summary>
        /// Accepts bus 0 or 1 and silently ignores other values. The choice is only stored here and
        /// applied by ActivateChannel during the next Open.
        /// </summary>
        public void SwitchChannel(int channel)
        {
            if (channel < 0 || channel > 1)
            {
                return;
            }
            _ftdiBus = channel;
        }

        /// <summary>
        /// Selects the stored bus on devices whose description matches one specific string. Any
        /// other device is treated as single-channel and succeeds without changes. Returning false
        /// makes Open close the device and throw.
        /// </summary>
        private bool ActivateChannel()
        {
            if (_portToUse == null)
            {
                return false;
            }

            var usbDescription = "";
            _portToUse.GetDescription(out usbDescription);
            // The description must match exactly. Any other text, including an empty one, means
            // there is no bus to select.
            if (usbDescription != "1077 WL Docking Station")
            {
                // Only one channel
                return true;
            }
            if (_ftdiBus < 0 || _ftdiBus > 1)
            {
                return false;
            }


            // Open Channel according to FTD2XX programming guilde section 4.3. MPSSE Configuration and Operation
            var pinValues = (byte)(_ftdiBus == 0 ? 0x20 : 0x22);
            try
            {
                if (_portToUse.SetBitMode(pinValues, 0x20) == FTDI.FT_STATUS.FT_OK)
                {
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "[USB] Failure while setting communication bus.");
                return false;
            }
            // Reached when the driver returns a status other than OK, which Open treats the same
            // as an exception.
            return false;
        }

        #endregion

        public override string ToString()
        {
            // Gives the same text as Signature for the current Name. A Name set to blank after
            // construction makes this throw.
            var result = UniversalSerialBusChannel.GetUniquePortSignature(Name);
            Contract.Ensures(result != null);
            return result;
        }

        #region Event handling

        /// <summary>
        /// Called on the listening thread after each signal. Under _readLocker it asks how many
        /// bytes are pending, reads exactly that many and forwards what was read to the data event.
        /// </summary>
        private void OnChannelDataReceived()
        {
            if (_portToUse != null)
            {
                var data = new byte[] { };
                uint length = 0;
                var ticksBeforeLock = DateTime.Now.Ticks;
                lock (_readLocker)
                {
                    var ticksAfterLock = DateTime.Now.Ticks;

                    // Read data from serial port
                    try
                    {
                        if (_portToUse.IsOpen)
                        {
                            var ftStatus = _portToUse.GetRxBytesAvailable(ref length);
                            // A failed status or zero pending bytes ends the call without an
                            // event. This is also the normal path after Close or StopListening set
                            // the handle.
                            if (ftStatus != FTDI.FT_STATUS.FT_OK || length == 0)
                            {
                                return; // Nothing to read
                            }

                            var lastUsedTimestamp = _lastDataPackageTimeStamp;
                            _lastDataPackageTimeStamp = DateTime.Now;
                            // Throughput is the pending byte count over the time since the last
                            // write or read. For example, 500 bytes 250 ms after the last package
                            // give 500 / 250 * 1000 = 2000 bytes/s, and it is only logged.
                            var bytesPerSecond = (length / _lastDataPackageTimeStamp.Subtract(lastUsedTimestamp).TotalMilliseconds) * 1000;
                            Logger.Debug("[USB] Waited for lock {0} ticks [{1} bytes] [{2} bytes/s] ",
                                         (ticksAfterLock - ticksBeforeLock), 
                                         length,
                                         bytesPerSecond);
                            var completeData = new byte[length];
                            uint bytesRead = 0;
                            if (_portToUse.Read(completeData, length, ref bytesRead) == FTDI.FT_STATUS.FT_OK)
                            {
                                if (bytesRead == 0)
                                {
                                    return;
                                }
                                // Only the bytes actually read are copied out, so a short read
                                // does not pass on trailing zeros.
                                data = new byte[bytesRead];
                                Array.Copy(completeData, data, bytesRead);
                                Logger.Debug("[USB] Received data on [{0}]. Dump [{1}]", Name, data.ToHex());
                            }
                        }
                        if ((data != null) && (data.Length != 0))
                        {
                            // Log received binary data
                            if (ChannelDataReceivedEventHandler != null)
                            {
                                // One package holds one read's bytes, so a device message can span
                                // several events or share one with another message.
                                var package = new BinaryDataPackage();
                                package.Add(data);
                                // Forward data to observers
                                if (ChannelDataReceivedEventHandler != null)
                                {
                                    ChannelDataReceivedEventHandler(this,
                                        new ChannelDataReceivedEventArgs(this.CommunicationPort, package));
                                }
                            }
                        }

                    }
                    catch (FTDI.FT_EXCEPTION ex)
                    {
                        // Driver exceptions are wrapped and rethrown to ObservePort, which logs
                        // them and keeps listening.
                        throw ExceptionFactory.Instance.CreateException<CommunicationChannelException>(String.Format(Properties.Resources.UniversalSerialBusChannel_ChannelReadingError, Name), ex);
                    }
                    catch (System.Exception ex)
                    {
                        Logger.Error(ex, "[USB] Can't read from communication channel [{0}].", Name);
                        throw;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Sets the delegate fields to null, which drops every subscriber at once. Callers must
        /// subscribe again after a reopen to keep getting data.
        /// </summary>
        private void RemoveSubscribers()
        {
            if (ChannelDataReceivedEventHandler != null)
            {
                Logger.Debug("[USB] Removing all subscribers of ChannelDataReceivedEventHandler");
                ChannelDataReceivedEventHandler = null;
            }
            if (ChannelTimeOutEventHandler != null)
            {
                Logger.Debug("[USB] Removing all subscribers of ChannelTimeOutEventHandler");
                ChannelTimeOutEventHandler = null;
            }
        }
    }
}
