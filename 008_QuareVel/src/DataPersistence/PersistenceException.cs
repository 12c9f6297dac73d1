using System;
using System.Runtime.Serialization;

namespace QuareVel.DataPersistence
{
    /// <summary>
    /// Defines a exception that is thrown by the persistence layer.
    /// </summary>
    public class PersistenceException : System.Exception
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="PersistenceException"/> type.
        /// </summary>
        public PersistenceException()
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="PersistenceException"/> type.
        /// </summary>
        public PersistenceException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="PersistenceException"/> type.
        /// </summary>
        public PersistenceException(string message, System.Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="PersistenceException"/> type.
        /// </summary>
        protected PersistenceException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
        #endregion Constructors
    }
}
