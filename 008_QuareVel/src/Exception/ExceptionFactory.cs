using System;
using System.Globalization;
using System.Threading;

using QuareVel.Culture;

namespace QuareVel.Exception
{
    /// <summary>
    /// Creates the exceptions that the program throws; the messages of system exceptions are made
    /// in <see cref="CultureOfSystemException"/> where one is set.
    /// </summary>
    public class ExceptionFactory : IExceptionFactory
    {
        #region Singleton

        /// <summary>
        /// The one exception factory.
        /// </summary>
        public static ExceptionFactory Instance { get; } = new ExceptionFactory();

        /// <summary>
        /// Prevents outside instantiation.
        /// </summary>
        private ExceptionFactory()
        {
        }

        #endregion

        #region Properties

        /// <inheritdoc />
        public CultureInfo CultureOfSystemException { get; set; }

        /// <inheritdoc />
        public ICultureManager CultureManager { get; set; }

        #endregion

        #region Methods

        /// <inheritdoc />
        public T CreateException<T>() where T : System.Exception
        {
            return Create<T>();
        }

        /// <inheritdoc />
        public T CreateException<T>(string message) where T : System.Exception
        {
            return Create<T>(message);
        }

        /// <inheritdoc />
        public T CreateException<T>(string message, System.Exception innerException) where T : System.Exception
        {
            return Create<T>(message, innerException);
        }

        /// <summary>
        /// Creates the exception through the constructor that takes the given arguments.
        /// </summary>
        private T Create<T>(params object[] arguments) where T : System.Exception
        {
            CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                if (CultureOfSystemException != null)
                {
                    Thread.CurrentThread.CurrentUICulture = CultureOfSystemException;
                }
                return (T)Activator.CreateInstance(typeof(T), arguments);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = uiCulture;
            }
        }

        #endregion
    }
}
