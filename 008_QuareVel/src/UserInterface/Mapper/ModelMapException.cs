/*
 * Serializable exception whose three constructors pass the message and inner exception unchanged
 * to System.Exception, adding no state.
 */
using System;

namespace QuareVel.UserInterface.Mapper
{
    [Serializable()]
    public class ModelMapException : System.Exception
    {
        public ModelMapException() : base() { }
        public ModelMapException(string message) : base(message) { }
        public ModelMapException(string message, System.Exception inner) : base(message, inner) { }
    }
}
