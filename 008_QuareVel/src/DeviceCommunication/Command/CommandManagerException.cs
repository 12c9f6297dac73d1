namespace QuareVel.DeviceCommunication.Command
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The exception thrown by the <see cref="AbstractCommandManager"/> class and its derivates.
    /// </summary>
    [Serializable]
    public class CommandManagerException : System.Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommandManagerException"/> class.
        /// </summary>
        public CommandManagerException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandManagerException"/> class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public CommandManagerException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandManagerException"/> class with a specified error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="inner">The exception that is the cause of the current exception.</param>
        public CommandManagerException(string message, System.Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandManagerException"/> class.
        /// </summary>
        /// <param name="serializationInfo">The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="streamingContext">The <see cref="System.Runtime.Serialization.StreamingContext"/> that contains information about the source or destination.</param>
        protected CommandManagerException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }
}
