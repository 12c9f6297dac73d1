using System.Runtime.Serialization;

namespace QuareVel.Type1077.Channel
{
    /// <summary>
    /// A command to a remote system reached over a web socket, sent as JSON
    /// (<c>{"command":"…"}</c>).
    /// </summary>
    [DataContract]
    public class RemoteCommand
    {
        /// <summary>
        /// Gets or sets the name of the command.
        /// </summary>
        [DataMember(Name = "command")]
        public string Command { get; set; }
    }

    /// <summary>
    /// The commands the web socket channel sends to the remote system.
    /// </summary>
    public static class RemoteCommands
    {
        /// <summary>
        /// Hands the instrument's connection to this program: the remote system passes the blocks
        /// of the instrument protocol through.
        /// </summary>
        public static RemoteCommand SwitchToMiraMode
        {
            get { return new RemoteCommand { Command = "SwitchToMiraMode" }; }
        }

        /// <summary>
        /// Gives the instrument's connection back to the remote system.
        /// </summary>
        public static RemoteCommand SwitchToNativeMode
        {
            get { return new RemoteCommand { Command = "SwitchToNativeMode" }; }
        }
    }
}
