namespace QuareVel.DeviceCommunication.Command
{
    /// <summary>
    /// Command state enumeration
    /// </summary>
    public enum CommandState
    {
        /// <summary>indicates the command does not correspond to a valid command.</summary>
        Unknown,

        /// <summary>SendingOut == 1 -> command transmission in process - this is usually a transient state since the module the turns around and sends acknowledgment when it has finished.</summary>
        SendingOut,

        /// <summary>SentOut == 2 -> command transmission occured on the PC side but not yet acknowledge</summary>
        SentOut,

        /// <summary>command was acknowledged proper and the device is processing it</summary>
        Acknowledged,

        /// <summary>!ic, !digi, device data missing?</summary>
        NotAcknowledged,

        /// <summary>command is being performed by the device</summary>
        Performing,

        /// <summary>command performed by the device</summary>
        Performed,

        /// <summary>command execution could not take place</summary>
        Failed,

        // Combined failure indicators

        /// <summary>device aborted</summary>
        InstrumentAbort,

        /// <summary>
        /// Canceled is 9, TransmissionError 10 and TimedOut 11, counting implicitly from Unknown 0.
        /// Inserting a member before them renumbers these failure states and every earlier one
        /// after the insertion point.
        /// </summary>
        Canceled,

        TransmissionError,

        TimedOut
    }
}
