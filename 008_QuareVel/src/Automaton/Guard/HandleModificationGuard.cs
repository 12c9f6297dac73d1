using System;
using System.Diagnostics.Contracts;
using QuareVel.Automaton.Command;
using QuareVel.Logging;
using QuareVel.Properties;
using QuareVel.SystemConfiguration;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.Automaton.Guard
{
    /// <summary>
    /// Lets a transition pass when the view holds no unsaved modification. Otherwise the user is
    /// asked whether to store it: Yes runs the save command, No the discard command, and both let
    /// the transition pass; Cancel, offered while SupportAbortQuestion is set, refuses it.
    /// </summary>
    public class HandleModificationGuard : GuardBase
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create("ControllerFlow");

        private readonly IMvcView mvcView;

        /// <summary>
        /// Gets or sets the command that stores the modifications.
        /// </summary>
        public ICommand SaveCommand { get; set; }

        /// <summary>
        /// Gets or sets the command that discards the modifications.
        /// </summary>
        public ICommand DiscardCommand { get; set; }

        /// <summary>
        /// Gets or sets whether the user may cancel, which refuses the transition.
        /// </summary>
        public bool SupportAbortQuestion { get; set; }

        public HandleModificationGuard(IMvcView mvcView)
        {
            Contract.Requires<ArgumentNullException>(mvcView != null);

            this.mvcView = mvcView;
            SupportAbortQuestion = true;
            Name = "HandleModificationGuard";
        }

        /// <summary>
        /// Executes the guard's evaluation. A view that is adding counts as modified.
        /// </summary>
        /// <param name="e">TriggerEventArgs</param>
        /// <returns>bool</returns>
        public override bool Execute(TriggerEventArgs e)
        {
            if (!CommandManager.Instance.IsUnsaved && this.mvcView.ViewMode != ViewModeType.Adding)
            {
                return true;
            }

            var answer = SystemConfigurationManager.Instance.UserInterfaceManager.ShowMessageBox(
                string.Format(Resources.StoreUnsavedChangesQuestion, Environment.NewLine), Resources.StoreUnsavedChanges,
                SupportAbortQuestion ? AnswerOptionType.YesNoCancel : AnswerOptionType.YesNo, MessageIcon.Question);
            var modificationType = answer == AnswerType.Yes ? HandleModificationType.Store
                                   : answer == AnswerType.No ? HandleModificationType.Discard
                                   : HandleModificationType.Abort;
            Logger.Debug("Modifications in view {0} are handled by {1}.", this.mvcView, modificationType);

            var command = modificationType == HandleModificationType.Store ? SaveCommand
                          : modificationType == HandleModificationType.Discard ? DiscardCommand
                          : null;
            if (command != null)
            {
                command.TriggerEventArgs = e;
                command.Execute(e != null ? e.TriggerContext : null);
            }

            return modificationType != HandleModificationType.Abort;
        }
    }
}
