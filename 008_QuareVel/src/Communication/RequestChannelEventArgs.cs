/*
 * Mutable payload naming a port and the party requesting a channel on it.
 */
using System;

namespace QuareVel.Communication
{
    public class RequestChannelEventArgs : EventArgs
    {
        #region implementation
        public string PortName { get; set; }
        public string Requester { get; set; }
        #endregion
    }
}
