/*
 * Application exception for a unit of work that cannot be found, offering the standard constructor
 * set.
 */
using System;
using System.Runtime.Serialization;

namespace QuareVel.DataPersistence
{
    public class UnitOfWorkNotFoundException : ApplicationException
    {
        public UnitOfWorkNotFoundException()
            : base()
        {
        }

        public UnitOfWorkNotFoundException(String message)
            : base(message)
        {
        }

        public UnitOfWorkNotFoundException(String message, System.Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// The runtime uses this constructor when deserializing the exception.
        /// </summary>
        protected UnitOfWorkNotFoundException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }
}
