using System;
using System.Runtime.Serialization;

namespace QuareVel.Property
{
    /// <summary>
    /// Thrown when a property is accessed by a name that the instance's type doesn't have.
    /// </summary>
    [Serializable]
    public class PropertyNotFoundException : System.Exception
    {
        public PropertyNotFoundException()
        {
        }

        public PropertyNotFoundException(string message) : base(message)
        {
        }

        public PropertyNotFoundException(string message, System.Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Used to restore the exception when it is deserialized.
        /// </summary>
        protected PropertyNotFoundException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }
}
