/*
 * Follows the same flow as the plain export command, but against a callback type that takes a data
 * source: the source selector from a data exchange selection trigger context is handed to the
 * callback's StartDataExchange. Execute acts only when both the callback and that context are
 * present and otherwise returns silently. Failures are logged and rethrown.
 */
using QuareVel.DataExchange;
using QuareVel.Logging;
using System;
using System.Diagnostics.Contracts;

namespace QuareVel.Automaton.Command
{
    public class ExportDataWithISupportDataExchangeCallBack : CommandBase
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create("ControllerFlow");

        private readonly ISupportDataExchangeWithDataSourceCallBack dataExchangeCallBack;

        public ExportDataWithISupportDataExchangeCallBack(ISupportDataExchangeWithDataSourceCallBack callback)
        {
            Contract.Requires<ArgumentNullException>(callback != null);

            this.dataExchangeCallBack = callback;
        }

        public override void Execute()
        {
            try
            {
                DataExchangeSelectionTriggerContext triggerContext = this.TriggerEventArgs.TriggerContext as DataExchangeSelectionTriggerContext;

                if (this.dataExchangeCallBack != null && triggerContext != null)
                {
                    this.dataExchangeCallBack.StartDataExchange(triggerContext.DataExchangeSourceSelector);
                }

            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while exporting data.");
                throw;
            }
        }
    }       
}
