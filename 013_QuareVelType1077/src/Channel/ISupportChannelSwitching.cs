namespace QuareVel.Type1077.Channel
{
    /// <summary>
    /// Implemented by instruments whose driver can switch to another internal channel.
    /// </summary>
    public interface ISupportChannelSwitching
    {
        /// <summary>
        /// Switches the communication channel of the instrument instance.
        /// </summary>
        /// <param name="internalChannel">The driver internal channel.</param>
        void SwitchChannel(int internalChannel);
    }
}
