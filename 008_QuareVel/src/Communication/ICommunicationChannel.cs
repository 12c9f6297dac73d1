using System;
using QuareVel.DeviceCommunication;
using QuareVel.DeviceCommunication.Channel;

namespace QuareVel.Communication
{
    /// <summary>
    /// A channel to a device (serial port, USB, named pipe, web socket): opened and closed, written
    /// to, and listened on for data, state changes and timeouts.
    /// </summary>
    public interface ICommunicationChannel
    {
        /// <summary>
        /// Gets the signature that identifies the channel's port among all ports.
        /// </summary>
        string Signature { get; }

        /// <summary>
        /// Gets the port the channel belongs to.
        /// </summary>
        CommunicationPort CommunicationPort { get; }

        string Name { get; set; }

        CommunicationSpeedType Speed { get; set; }

        CommunicationSpeedType[] SupportedSpeed { get; }

        bool IsOpen { get; }

        event EventHandler<ChannelStateEventArgs> ChannelStateChangedEventHandler;

        event EventHandler<ChannelDataReceivedEventArgs> ChannelDataReceivedEventHandler;

        event EventHandler<EventArgs> ChannelTimeOutEventHandler;

        void Open();

        void Close();

        void Write(BinaryDataPackage data);

        void StartListening();

        void StopListening();
    }
}
