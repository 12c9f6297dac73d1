/*
 * Defines the exception type for risk indicator management as a ModelException; its constructors
 * only pass the message, inner exception or serialization data on to the base class.
 */
#region using

using System;
using System.Runtime.Serialization;
using QuareVel.UserInterface.ModelViewController;

#endregion

namespace QuareVel.PatientManagement.RiskIndicatorManagement
{
    public class RiskIndicatorManagerException : ModelException
    {
        #region constructor

        public RiskIndicatorManagerException()
            : base()
        {
        }

        public RiskIndicatorManagerException(string message)
            : base(message)
        {
        }

        public RiskIndicatorManagerException(string message, System.Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Used when the exception is deserialized; the base constructor restores its state.
        /// </summary>
        protected RiskIndicatorManagerException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }

        #endregion
    }
}
