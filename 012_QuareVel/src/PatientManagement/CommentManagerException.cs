using System;

namespace QuareVel.PatientManagement
{
   using System.Runtime.Serialization;

   /// <summary>
   /// The comment manager exception.
   /// </summary>
   [Serializable]
   public class CommentManagerException : System.Exception
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="CommentManagerException"/> class.
      /// </summary>
      public CommentManagerException()
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="CommentManagerException"/> class.
      /// </summary>
      /// <param name="message">
      /// The message.
      /// </param>
      public CommentManagerException(string message)
         : base(message)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="CommentManagerException"/> class.
      /// </summary>
      /// <param name="message">
      /// The message.
      /// </param>
      /// <param name="inner">
      /// The inner Exception.
      /// </param>
      public CommentManagerException(string message, System.Exception inner)
         : base(message, inner)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="CommentManagerException"/> class.
      ///  Serialization constructor.
      /// </summary>
      /// <param name="serializationInfo">The serialization information.</param>
      /// <param name="streamingContext">The streaming context.</param>
      protected CommentManagerException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext)
      {
      }
   }
}
