/*
 * Asks the user interface manager to return to the previous module. A false result from GoBack is
 * reported to the user in an informational message box rather than raised as an error. Exceptions
 * are logged and rethrown.
 */
using QuareVel.Logging;
using QuareVel.SystemConfiguration;
using QuareVel.UserInterface.ModelViewController;
using System;

namespace QuareVel.Automaton.Command
{
    public class GoBackCommand :CommandBase
    {
        public GoBackCommand()
        {
            Name = "GoBackCommand";
        }

        public override void Execute()
        {
            try
            {
                if (!SystemConfigurationManager.Instance.UserInterfaceManager.GoBack())
                {
                    SystemConfigurationManager.Instance.UserInterfaceManager.ShowMessageBox("There is no previous module registered.",
                                                                                           string.Empty, AnswerOptionType.OK, MessageIcon.Information);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Falure while going back to previous module");
                throw;
            }
        }

        /// <summary>
        /// Because this field is static, its place below Execute does not matter; it is initialised
        /// before its first use.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create("ControllerFlow");
    }
}
