/*
 * Serializable exception with the usual four constructors, including the protected serialization
 * one, each forwarding to System.Exception. SingleSelectionModelHelper wraps database connection
 * and execution failures in it.
 */
using System;
using System.Runtime.Serialization;

namespace QuareVel.UserInterface.ModelViewController
{
    [Serializable()]
    public class ModelException : System.Exception
    {
        public ModelException()
        {
        }

        public ModelException(string message) : base(message)
        {
        }

        public ModelException(string message, System.Exception inner) : base(message, inner)
        {
        }

        protected ModelException(
          SerializationInfo serializationInfo,
          StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {
        }
    }
}
