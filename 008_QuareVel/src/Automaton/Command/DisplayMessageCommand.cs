/*
 * Shows a fixed informational message box with an OK button through the configured user interface
 * manager. The text is set once in the constructor, must be non-empty, and also becomes part of
 * the command name; for example, the message "Saved" gives the name "DisplayMessageCommand Saved".
 */
using QuareVel.UserInterface.ModelViewController;
using System;
using System.Diagnostics.Contracts;
using QuareVel.SystemConfiguration;

namespace QuareVel.Automaton.Command
{
    public class DisplayMessageCommand : CommandBase
    {
        private readonly IMvcView mvcView;
        private readonly string messageText;

        public DisplayMessageCommand(IMvcView mvcView, string message)
        {
            Contract.Requires<ArgumentNullException>(mvcView != null);
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(message));

            this.messageText = message;
            this.Name = string.Format("DisplayMessageCommand {0}", this.messageText);
            this.mvcView = mvcView;
        }

        public override void Execute()
        {
            
           SystemConfigurationManager.Instance.UserInterfaceManager.ShowMessageBox(messageText,
                                        String.Empty, AnswerOptionType.OK, MessageIcon.Information);
        }
    }
}
