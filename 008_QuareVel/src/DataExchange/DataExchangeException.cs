/*
 * Exception type for data exchange errors, with the standard constructors of System.Exception and
 * nothing more. The protected constructor restores an instance from serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace QuareVel.DataExchange
{
    public class DataExchangeException : System.Exception
    {
        public DataExchangeException()
        {
        }

        public DataExchangeException(string message) : base(message)
        {
        }

        public DataExchangeException(string message, System.Exception inner) : base(message, inner)
        {
        }

        protected DataExchangeException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {
        }
    }
}
