namespace QuareVel.DeviceCommunication.Channel
{
    using Command;
    using Communication;

    /// <summary>
    /// Arguments of the channel control event.
    /// </summary>
    public class SerialChannelControlEventArgs : ChannelControlEventArgs
    {
        /// <summary>
        /// Provides the ChannelControlEventSignal
        /// </summary>
        public ControlType ControlSignal { get; set; }
    }
}
