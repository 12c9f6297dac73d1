using System;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Objects;
using System.Diagnostics.Contracts;
using QuareVel.Exception;
using QuareVel.Extensions;
using QuareVel.Properties;
using QuareVel.UserInterface;

namespace QuareVel.DataPersistence
{
    /// <summary>
    /// Defines a strategy for the persistence failures, which ask the user how to react.
    /// </summary>
    public class AskUserOnPersistenceFailureStrategy : IPersistenceFailureStrategy
    {
        #region Private Fields
        private readonly IDialogService _dialogService;
        #endregion Private Fields

        #region Constructors
        /// <summary>
        /// Creates a new instance of the AskUserOnPersistenceFailureStrategy type.
        /// </summary>
        /// <param name="dialogService">The dialog service to use.</param>
        public AskUserOnPersistenceFailureStrategy(IDialogService dialogService)
        {
            Contract.Requires<ArgumentNullException>(dialogService != null);

            _dialogService = dialogService;
        }
        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Executes the strategy for the failed persistence.
        /// </summary>
        /// <param name="unitOfWork">The <see cref="UnitOfWork"/> instance.</param>
        /// <param name="exception">The exception which occurred.</param>
        /// <param name="message">An optional message describing the failure.</param>
        /// <returns>The chosen response.</returns>
        public DialogResponse HandlePersistenceFailure(UnitOfWork unitOfWork, System.Exception exception, string message = null)
        {
            string effectiveMessage = string.IsNullOrEmpty(message) ? Resources.Common_DatabaseFailure : message;
            // The message is laid out as the effective message, a blank line, then "Details: " and
            // the exception text on one line, followed by a trailing newline.
            string msg = string.Format("{0}{1}{1}{3}{2}{1}", effectiveMessage, System.Environment.NewLine, exception.Message, "Details: ");
            DialogResponse response = _dialogService.ShowMessage(msg, Resources.Common_Error, DialogButton.RetryCancel, DialogImage.Information);

            // Cancel ends the caller's retry loop by throwing, with the original exception kept as
            // the inner exception; any other response is returned so the caller tries again.
            if (response == DialogResponse.Cancel)
            {
                throw ExceptionFactory.Instance.CreateException<PersistenceException>(Resources.Common_OperationCanceledByUser, exception);
            }

            return response;
        }

        DialogResponse IPersistenceFailureStrategy.HandleConcurrencyFailure(ObjectContext objectContext, OptimisticConcurrencyException concurrencyException)
        {
            // Without the concurrency exception there are no entries to refresh, so this fails at
            // once instead of asking the user.
            if (concurrencyException == null)
            {
                throw ExceptionFactory.Instance.CreateException<PersistenceException>(Resources.Common_ConcurrencyFailure);
            }

            string message = Resources.Common_DataModifiedByAnotherUser ?? string.Empty;
            string msg = string.Format(
                "{0}{1}",
                message,
                System.Environment.NewLine);
            DialogResponse response = _dialogService.ShowMessage(msg, Resources.Common_Error, DialogButton.RetryCancel, DialogImage.Information);

            // Only on Retry are the conflicting entities reloaded from the store, so the next save
            // runs against current values; on Cancel the context is left untouched.
            if (response == DialogResponse.Retry)
            {
                objectContext.RefreshConcurrentEntities(concurrencyException);
            }

            return response;
        }
        #endregion Public Methods
    }
}
