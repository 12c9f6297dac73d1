namespace QuareVel.Contracts.Services
{
    /// <summary>
    /// View Interface to use it inside a ViewModel to display messaages
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="message">The message.</param>
        void ShowDialog(string message);

        /// <summary>
        /// Show confirmation dialog
        /// </summary>
        void ShowDeleteConfirmation();

        /// <summary>
        /// Show confirmation dialog
        /// </summary>
        void ShowAddToFavoriteConfirmation();

        /// <summary>
        /// Shows the push notification question.
        /// </summary>
        void ShowPushNotificationQuestion();
    }
}
