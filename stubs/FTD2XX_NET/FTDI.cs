// Stand-in of the FTDI driver FTD2XX_NET, see README "Stand-ins". It lists and opens simulated
// Type1077 instruments (SimulatedInstrument) instead of USB devices: bytes written go to the
// instrument, its answers are read back, and the event handle is signalled when they arrive.
namespace FTD2XX_NET
{
    using System;
    using System.Threading;

    /// <summary>
    /// One handle of the driver: lists the connected devices and opens one of them.
    /// </summary>
    public class FTDI
    {
        #region Types

        /// <summary>
        /// The result of a driver call.
        /// </summary>
        public enum FT_STATUS
        {
            FT_OK = 0,
            FT_INVALID_HANDLE,
            FT_DEVICE_NOT_FOUND,
            FT_DEVICE_NOT_OPENED,
            FT_IO_ERROR,
            FT_INSUFFICIENT_RESOURCES,
            FT_INVALID_PARAMETER,
            FT_INVALID_BAUD_RATE,
            FT_OTHER_ERROR = 18
        }

        /// <summary>
        /// The buffers <see cref="Purge"/> clears.
        /// </summary>
        public static class FT_PURGE
        {
            public const uint FT_PURGE_RX = 0x01;
            public const uint FT_PURGE_TX = 0x02;
        }

        /// <summary>
        /// The events <see cref="SetEventNotification"/> signals.
        /// </summary>
        public static class FT_EVENTS
        {
            public const uint FT_EVENT_RXCHAR = 0x01;
        }

        /// <summary>
        /// One entry of the device list.
        /// </summary>
        public class FT_DEVICE_INFO_NODE
        {
            /// <summary>Bit 0x0001 is set while the device is open.</summary>
            public uint Flags;

            /// <summary>Vendor id (high word) and product id (low word).</summary>
            public uint ID;

            /// <summary>The location id the device is opened by.</summary>
            public uint LocId;
        }

        /// <summary>
        /// Thrown by the driver for a call that can't be carried out (for example a buffer that
        /// is too small).
        /// </summary>
        public class FT_EXCEPTION : Exception
        {
            public FT_EXCEPTION(string message) : base(message)
            {
            }
        }

        #endregion

        #region Fields

        private SimulatedInstrument _device;

        private EventWaitHandle _notification;

        #endregion

        #region Properties

        /// <summary>
        /// Gets whether this handle has a device open.
        /// </summary>
        public bool IsOpen
        {
            get { return this._device != null && this._device.IsOpenedBy(this); }
        }

        #endregion

        #region Device list

        public FT_STATUS GetNumberOfDevices(ref uint devcount)
        {
            devcount = (uint)SimulatedInstrument.All.Length;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
        {
            var devices = SimulatedInstrument.All;
            if (devicelist == null || devicelist.Length < devices.Length)
            {
                throw new FT_EXCEPTION("The supplied buffer is not large enough to contain the requested data.");
            }

            for (var i = 0; i < devices.Length; i++)
            {
                devicelist[i] = new FT_DEVICE_INFO_NODE
                {
                    Flags = devices[i].IsOpen ? 1u : 0u,
                    ID = SimulatedInstrument.UsbId,
                    LocId = devices[i].LocationId,
                };
            }

            return FT_STATUS.FT_OK;
        }

        #endregion

        #region Open and close

        public FT_STATUS OpenByIndex(uint index)
        {
            var devices = SimulatedInstrument.All;
            return index < devices.Length ? this.Open(devices[index]) : FT_STATUS.FT_DEVICE_NOT_FOUND;
        }

        public FT_STATUS OpenByLocation(uint location)
        {
            foreach (var device in SimulatedInstrument.All)
            {
                if (device.LocationId == location)
                {
                    return this.Open(device);
                }
            }

            return FT_STATUS.FT_DEVICE_NOT_FOUND;
        }

        private FT_STATUS Open(SimulatedInstrument device)
        {
            if (this._device != null)
            {
                return FT_STATUS.FT_OTHER_ERROR;
            }

            // Like the driver: a device is opened by one handle at a time.
            if (!device.TryOpen(this))
            {
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            }

            this._device = device;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Close()
        {
            if (this._device == null)
            {
                return FT_STATUS.FT_INVALID_HANDLE;
            }

            this._device.Close(this);
            this._device = null;
            this._notification = null;
            return FT_STATUS.FT_OK;
        }

        #endregion

        #region Device settings

        public FT_STATUS GetCOMPort(out string comPortName)
        {
            comPortName = this._device == null ? string.Empty : "COM" + (10 + this._device.Index);
            return this._device == null ? FT_STATUS.FT_INVALID_HANDLE : FT_STATUS.FT_OK;
        }

        public FT_STATUS GetDescription(out string description)
        {
            description = this._device == null ? string.Empty : this._device.Description;
            return this._device == null ? FT_STATUS.FT_INVALID_HANDLE : FT_STATUS.FT_OK;
        }

        public FT_STATUS Purge(uint purgemask)
        {
            if (this._device == null)
            {
                return FT_STATUS.FT_INVALID_HANDLE;
            }

            if ((purgemask & FT_PURGE.FT_PURGE_RX) != 0)
            {
                this._device.PurgeAnswers();
            }

            return FT_STATUS.FT_OK;
        }

        public FT_STATUS SetBaudRate(uint baudRate)
        {
            if (this._device == null)
            {
                return FT_STATUS.FT_INVALID_HANDLE;
            }

            return baudRate == 0 ? FT_STATUS.FT_INVALID_BAUD_RATE : FT_STATUS.FT_OK;
        }

        public FT_STATUS SetBitMode(byte mask, byte bitMode)
        {
            return this._device == null ? FT_STATUS.FT_INVALID_HANDLE : FT_STATUS.FT_OK;
        }

        public FT_STATUS SetEventNotification(uint eventmask, EventWaitHandle eventhandle)
        {
            if (this._device == null)
            {
                return FT_STATUS.FT_INVALID_HANDLE;
            }

            this._notification = (eventmask & FT_EVENTS.FT_EVENT_RXCHAR) != 0 ? eventhandle : null;
            if (this._notification != null && this._device.AnswerCount > 0)
            {
                this._notification.Set();
            }

            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Called by the device when answer bytes have arrived.
        /// </summary>
        internal void SignalReceived()
        {
            var notification = this._notification;
            if (notification != null)
            {
                try
                {
                    notification.Set();
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        #endregion

        #region Read and write

        public FT_STATUS GetRxBytesAvailable(ref uint rxQueue)
        {
            if (this._device == null)
            {
                return FT_STATUS.FT_INVALID_HANDLE;
            }

            rxQueue = (uint)this._device.AnswerCount;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            if (this._device == null)
            {
                return FT_STATUS.FT_INVALID_HANDLE;
            }

            if (dataBuffer == null || dataBuffer.Length < numBytesToRead)
            {
                throw new FT_EXCEPTION("The supplied buffer is not large enough to contain the requested data.");
            }

            numBytesRead = (uint)this._device.ReadAnswers(dataBuffer, (int)numBytesToRead);
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            if (this._device == null)
            {
                return FT_STATUS.FT_INVALID_HANDLE;
            }

            if (dataBuffer == null || dataBuffer.Length < numBytesToWrite)
            {
                throw new FT_EXCEPTION("The supplied buffer is not large enough to contain the requested data.");
            }

            if (!this._device.IsConnected)
            {
                return FT_STATUS.FT_IO_ERROR;
            }

            var data = new byte[numBytesToWrite];
            Array.Copy(dataBuffer, data, numBytesToWrite);
            this._device.Receive(data);
            numBytesWritten = (uint)numBytesToWrite;
            return FT_STATUS.FT_OK;
        }

        #endregion
    }
}
