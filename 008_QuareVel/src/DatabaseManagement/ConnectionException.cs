namespace QuareVel.DatabaseManagement
{
   using System;
   using System.Runtime.Serialization;

   /// <summary>
   /// Connection problem to the database
   /// </summary>
   [Serializable]
   public class ConnectionException : Exception
   {
      #region Constructors
      /// <summary>
      /// Initializes a new instance of the <see cref="ConnectionException"/> class.
      /// </summary>
      public ConnectionException()
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="ConnectionException"/> class.
      /// </summary>
      /// <param name="message">The message.</param>
      public ConnectionException(string message)
         : base(message)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="ConnectionException"/> class.
      /// </summary>
      /// <param name="message">The message.</param>
      /// <param name="inner">The inner exception.</param>
      public ConnectionException(string message, Exception inner)
         : base(message, inner)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="ConnectionException"/> class.
      /// </summary>
      /// <param name="serializationInfo">Serialization information</param>
      /// <param name="streamingContext">Streaming context</param>
      protected ConnectionException(
         SerializationInfo serializationInfo,
         StreamingContext streamingContext)
         : base(serializationInfo, streamingContext)
      {
      }
      #endregion
   }
}
