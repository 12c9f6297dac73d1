/*
 * Exception type for constraint failures in the data exchange code. It adds nothing to
 * System.Exception beyond the four standard constructors and a debugger display of the message and
 * inner exception.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace QuareVel.DataExchange
{
    [DebuggerDisplay("Message: {Message} InnerException: {InnerException}")]
    public class ConstraintException : System.Exception
    {
        public ConstraintException()
        {
        }

        public ConstraintException(string message) : base(message)
        {
        }

        public ConstraintException(string message, System.Exception inner) : base(message, inner)
        {
        }

        protected ConstraintException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {
        }
    }
}
