/*
 * Abstract, member-less base for event arguments that control a channel.
 */
using System;

namespace QuareVel.Communication{

    public abstract class ChannelControlEventArgs : EventArgs {

    }
}
