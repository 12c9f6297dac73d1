/*
 * Event payload for bytes received on a channel, linking the received BinaryDataPackage to the
 * CommunicationPort it came from.
 */
using System;
using System.Diagnostics.Contracts;
using QuareVel.DeviceCommunication;


namespace QuareVel.Communication
{
    public class ChannelDataReceivedEventArgs : EventArgs
    {
        #region implementation

        public CommunicationPort CommunicationPort { get; private set; }
        public BinaryDataPackage DataPackage { get; private set; } 
        #endregion
        #region construction and finalization

        public ChannelDataReceivedEventArgs(CommunicationPort communicationPort, BinaryDataPackage dataPackage)
        {
            // Both arguments are required; a null port or package throws ArgumentNullException, so
            // handlers can read either property without a null check.
            Contract.Requires<ArgumentNullException>(communicationPort != null);
            Contract.Requires<ArgumentNullException>(dataPackage != null);
            
            this.CommunicationPort = communicationPort;
            this.DataPackage = dataPackage;
        }

        #endregion
    }
}
