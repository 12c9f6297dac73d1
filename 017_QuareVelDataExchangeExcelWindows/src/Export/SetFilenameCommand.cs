using System;

using QuareVel.Automaton;
using QuareVel.Automaton.Command;
using QuareVel.Exception;

namespace QuareVel.DataExchange.Excel.WindowsForms.Export
{
    /// <summary>
    /// A command to set the filename of the excel file for the export.
    /// </summary>
    public class SetFilenameCommand : CommandBase
    {
        /// <summary>
        /// The data exchange manager.
        /// </summary>
        private ExcelDataExchangeManager manager;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetFilenameCommand"></see> class.
        /// </summary>
        /// <param name="dataExchangeManager">The excel data exchange manager.</param>
        public SetFilenameCommand(ExcelDataExchangeManager dataExchangeManager)
        {
            // The manager is required because Execute writes the chosen file name into it.
            if (dataExchangeManager == null)
            {
                throw new ArgumentNullException("dataExchangeManager");
            }

            this.manager = dataExchangeManager;
        }

        /// <summary>
        /// Override this method to execute a command
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Can not set the filename for the export.</exception>
        public override void Execute()
        {
            // Triggers that carry no file information leave the stored file name unchanged and
            // raise no error.
            var context = TriggerEventArgs.TriggerContext as FileInformationTriggerContext;
            if (context != null)
            {
                // Only the first selected file is used. A null list or an empty first entry counts
                // as no selection and fails the step. An empty array would throw an index error
                // here instead.
                if (context.Files != null && !String.IsNullOrEmpty(context.Files[0]))
                {
                    this.manager.ExcelFileName = context.Files[0];
                }
                else
                {
                    throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(Properties.Resources.SetFilenameCommand_CanNotSetFileName);
                }
            }
        }
    }
}
