/*
 * Event payload reporting that an ICommand finished, with its CommandCompletionStatus and an
 * optional free-text detail that defaults to null. Values are set once through the constructor and
 * are read-only afterwards.
 */
using System;
using System.Windows.Input;

namespace QuareVel.Contracts.Command
{
    public class NotifyCommandCompletionEventArgs : EventArgs
    {
        #region delegates

        public NotifyCommandCompletionEventArgs(ICommand command, CommandCompletionStatus commandCompletionStatus, string additionalInfo = null)
        {
            this.Command = command;
            this.Status = commandCompletionStatus;
            this.AdditionalInfo = additionalInfo;
        }

        #endregion

        #region propertys

        public ICommand Command { get; private set; }
        public CommandCompletionStatus Status { get; private set; }
        public string AdditionalInfo { get; private set; }

        #endregion
    }
}
