using System.Data.Entity.Core;
using System.Data.Entity.Core.Objects;
using QuareVel.Exception;
using QuareVel.Properties;
using QuareVel.UserInterface;

namespace QuareVel.DataPersistence
{
    /// <summary>
    /// Defines a strategy for persistence failures that simply rethrows the exception.
    /// </summary>
    public class ThrowPersistenceExceptionStrategy : IPersistenceFailureStrategy
    {
        #region Interface Implementations

        #region IPersistenceFailureStrategy
        /// <summary>
        /// Handles the persistence failure.
        /// </summary>
        /// <param name="unitOfWork">The <see cref="UnitOfWork"/> instance.</param>
        /// <param name="exception">The occurred exception.</param>
        /// <param name="message">An optional message describing the failure.</param>
        /// <returns>The dialog response indicating how to continue.</returns>
        public DialogResponse HandlePersistenceFailure(UnitOfWork unitOfWork, System.Exception exception, string message = null)
        {
            // This always throws and never returns a response, so callers looping on retry leave
            // the loop through the exception.
            throw ExceptionFactory.Instance.CreateException<PersistenceException>(Resources.Common_Error, exception);
        }

        /// <summary>
        /// Any concurrency failure is wrapped as a PersistenceException with the original as inner
        /// exception; nothing is refreshed.
        /// </summary>
        public DialogResponse HandleConcurrencyFailure(ObjectContext objectContext, OptimisticConcurrencyException concurrencyException)
        {
            throw ExceptionFactory.Instance.CreateException<PersistenceException>(Resources.Common_Error, concurrencyException);
        }
        #endregion IPersistenceFailureStrategy

        #endregion Interface Implementations
    }
}
