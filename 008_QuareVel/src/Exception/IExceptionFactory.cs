using System.Globalization;

using QuareVel.Culture;

namespace QuareVel.Exception
{
    /// <summary>
    /// Creates exceptions of a requested type using the settable culture properties.
    /// System.Exception is written out in full because, inside namespace QuareVel.Exception, the
    /// bare name Exception would resolve to that namespace instead of the type.
    /// </summary>
    public interface IExceptionFactory
    {
        /// <summary>
        /// Culture used for system exceptions
        /// </summary>
        CultureInfo CultureOfSystemException { get; set; }

        /// <summary>
        /// the culturemanager provide the users culture 
        /// </summary>
        ICultureManager CultureManager { get; set; }

        /// <summary>
        /// Create an exception
        /// </summary>
        /// <typeparam name="T">Type of the exception</typeparam>
        /// <returns>New exception of exception base</returns>
        T CreateException<T>() where T : System.Exception;

        /// <summary>
        /// Create an exception
        /// </summary>
        /// <typeparam name="T">Type of the exception</typeparam>
        /// <param name="message">the message bound to the exception</param>
        /// <returns>New exception of exception base</returns>
        T CreateException<T>(string message) where T : System.Exception;

        /// <summary>
        /// Create an exception 
        /// </summary>
        /// <typeparam name="T">Type of the exception</typeparam>
        /// <param name="message">the message bound to the exception</param>
        /// <param name="innerException">An exception after which the tempalte (inner)exception was thrown</param>
        /// <returns>New exception of exception base</returns>
        T CreateException<T>(string message, System.Exception innerException) where T : System.Exception;
    }
}
