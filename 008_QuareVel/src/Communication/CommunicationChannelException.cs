/*
 * Exception type for communication-channel failures, offering the usual empty, message and
 * inner-exception constructors.
 */
using System;
using System.Runtime.Serialization;

namespace QuareVel.Communication
{
    [Serializable]
    public class CommunicationChannelException : System.Exception
    {
        #region implementation
        public CommunicationChannelException()
        {
        }

        public CommunicationChannelException(string message) : base(message)
        {
        }

        public CommunicationChannelException(string message, System.Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Deserialization constructor that, together with [Serializable], lets the exception be
        /// rebuilt from serialized data, for instance when it crosses an AppDomain boundary.
        /// </summary>
        protected CommunicationChannelException(
            SerializationInfo serializationInfo,
            StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {
        }

        #endregion
    }
}
