/*
 * Event payload holding the ChannelState reported by a channel; the protected setter lets only
 * derived classes change it later.
 */
using System;

namespace QuareVel.Communication
{
    public class ChannelStateEventArgs : EventArgs
    {
        #region implementation
        public ChannelState State { get; protected set; }
        #endregion
        #region construction and finalization

        public ChannelStateEventArgs(ChannelState channelState)
        {
            this.State = channelState;
        }

        #endregion
    }
}
