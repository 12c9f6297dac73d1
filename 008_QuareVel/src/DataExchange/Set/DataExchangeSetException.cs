using System.Diagnostics;
using System.Runtime.Serialization;

namespace QuareVel.DataExchange.Set
{
   /// <summary>
   /// Raised when a data exchange set, its stream or its registration can't be used.
   /// </summary>
   [DebuggerDisplay("Message: {Message} InnerException: {InnerException}")]
   public class DataExchangeSetException : System.Exception
   {
      #region Constructors

      public DataExchangeSetException()
      {
      }

      public DataExchangeSetException(string message)
         : base(message)
      {
      }

      public DataExchangeSetException(string message, System.Exception inner)
         : base(message, inner)
      {
      }

      protected DataExchangeSetException(SerializationInfo serializationInfo, StreamingContext streamingContext)
         : base(serializationInfo, streamingContext)
      {
      }

      #endregion
   }
}
