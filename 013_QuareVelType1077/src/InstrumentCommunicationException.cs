using System;
using System.Runtime.Serialization;

namespace QuareVel.Type1077
{
    /// <summary>
    /// Thrown when a command of a Type1077 instrument fails, times out or is aborted by the
    /// instrument.
    /// </summary>
    [Serializable]
    public class InstrumentCommunicationException : System.Exception
    {
        #region implementation
        public InstrumentCommunicationException()
        {
        }

        public InstrumentCommunicationException(string message) : base(message)
        {
        }

        public InstrumentCommunicationException(string message, System.Exception inner) : base(message, inner)
        {
        }

        protected InstrumentCommunicationException(
            SerializationInfo serializationInfo,
            StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {
        }

        #endregion
    }
}
