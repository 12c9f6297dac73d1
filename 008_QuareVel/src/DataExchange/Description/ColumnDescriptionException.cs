/*
 * Defines the exception raised when a column description cannot be built. Each of its four
 * constructors only passes its arguments on to System.Exception.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace QuareVel.DataExchange.Description
{
   [DebuggerDisplay("Message: {Message} InnerException: {InnerException}")]
   public class ColumnDescriptionException : System.Exception
   {
      #region Constructors

      public ColumnDescriptionException()
      {
      }

      public ColumnDescriptionException(string message)
         : base(message)
      {
      }

      public ColumnDescriptionException(string message, System.Exception inner)
         : base(message, inner)
      {
      }

      /// <summary>
      /// Protected serialization constructor that rebuilds an instance from SerializationInfo.
      /// </summary>
      protected ColumnDescriptionException(SerializationInfo serializationInfo, StreamingContext streamingContext)
         : base(serializationInfo, streamingContext)
      {
      }

      #endregion
   }
}
