using QuareVel.SystemConfiguration;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.UserInterface
{
    /// <summary>
    /// The user interface of the running program as the framework reaches it: message boxes,
    /// navigation back and the help.
    /// </summary>
    public interface IUserInterfaceManager
    {
        /// <summary>
        /// Gets or sets the location of the help file.
        /// </summary>
        string HelpUrl { get; set; }

        /// <summary>
        /// Gets or sets the start-up helper that configured the program.
        /// </summary>
        SystemStartUpHelper SystemStartUpHelper { get; set; }

        /// <summary>
        /// Shows a message box and waits for the answer.
        /// </summary>
        /// <param name="text">The message.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="answerOptions">The buttons offered.</param>
        /// <param name="icon">The icon.</param>
        /// <returns>The answer of the user.</returns>
        AnswerType ShowMessageBox(string text, string caption, AnswerOptionType answerOptions, MessageIcon icon);

        /// <summary>
        /// Goes back to the previous module.
        /// </summary>
        /// <returns><c>true</c> if there was a module to go back to.</returns>
        bool GoBack();

        /// <summary>
        /// Shows the help for a view and one of its fields.
        /// </summary>
        /// <param name="view">The view asking for help.</param>
        /// <param name="fieldId">The field, or <c>null</c> for the view itself.</param>
        void GetHelp(IMvcView view, string fieldId);
    }
}
