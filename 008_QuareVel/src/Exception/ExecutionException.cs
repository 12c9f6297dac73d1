using System;
using System.Runtime.Serialization;

namespace QuareVel.Exception
{
    /// <summary>
    /// Thrown when a database operation (commit, rollback, closing a connection, loading or
    /// storing records) fails to execute; the inner exception holds the cause.
    /// </summary>
    [Serializable]
    public class ExecutionException : System.Exception
    {
        public ExecutionException()
        {
        }

        public ExecutionException(string message) : base(message)
        {
        }

        public ExecutionException(string message, System.Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Used to restore the exception when it is deserialized.
        /// </summary>
        protected ExecutionException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }
}
