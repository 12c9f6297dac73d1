/*
 * Starts and stops listening on a communication port and hands received channel data to
 * subscribers through an event.
 */
using QuareVel.Communication;
using System;

namespace QuareVel.Type1077.Contracts.Services
{
    public interface IProvideCommunicationPortListener
    {


        void StartListening();
        void StopListening();

        event EventHandler<ChannelDataReceivedEventArgs> DataAvailableEventHandler;
    }
}
