/*
 * Exception the reflection helpers throw to wrap failures in instance creation. It offers the
 * usual message and inner-exception constructors, plus the serialization constructor that
 * [Serializable] exception types use during deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace QuareVel.Reflection
{
    [Serializable]
    public class ReflectionHelperException : System.Exception
    {
        public ReflectionHelperException()
        {
        }

        public ReflectionHelperException(string message)
            : base(message)
        {
        }

        public ReflectionHelperException(string message, System.Exception inner)
            : base(message, inner)
        {
        }

        protected ReflectionHelperException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }
}
