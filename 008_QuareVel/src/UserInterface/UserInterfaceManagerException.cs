#region Using directives

using System;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;

#endregion

namespace QuareVel.UserInterface
{
    /// <summary>
    /// Exception for UserInterfaceManagerException
    /// </summary>
    [Serializable]
    public class UserInterfaceManagerException : System.Exception
    {
        #region Constructors

        /// <summary>
        /// Constructor 
        /// </summary>
        public UserInterfaceManagerException()
        {
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="message">The message to be shown when this exception is thrown</param>
        public UserInterfaceManagerException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">The message to be shown when this exception is thrown</param>
        /// <param name="inner">An inner exception passed for further exception handling routines</param>
        public UserInterfaceManagerException(string message, System.Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serializationInfo">The information target for serialization</param>
        /// <param name="streamingContext">The streaming context</param>
        [ContractVerification(false)]
        protected UserInterfaceManagerException(
            SerializationInfo serializationInfo,
            StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {
        }

        #endregion
    }
}
