/*
 * Exception for a data exchange writer that fails. It has the four usual constructors: none,
 * message, message with inner exception, and the protected serialization constructor that rebuilds
 * it from serialized data.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace QuareVel.DataExchange.Stream
{
   /// <summary>
   /// Raised when a data exchange writer can't open, write or close its target.
   /// </summary>
   [DebuggerDisplay("Message: {Message} InnerException: {InnerException}")]
   public class DataExchangeWriterException : System.Exception
   {
      #region Constructors

      public DataExchangeWriterException()
      {
      }

      public DataExchangeWriterException(string message)
         : base(message)
      {
      }

      public DataExchangeWriterException(string message, System.Exception inner)
         : base(message, inner)
      {
      }

      protected DataExchangeWriterException(SerializationInfo serializationInfo, StreamingContext streamingContext)
         : base(serializationInfo, streamingContext)
      {
      }

      #endregion
   }
}
