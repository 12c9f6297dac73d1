/*
 * Starts a data exchange through a callback when the trigger carries a data exchange selection
 * context, passing on the source selector from that context. Any other trigger context makes
 * Execute do nothing. The callback is required at construction, and exceptions from the exchange
 * are logged and rethrown to the caller.
 */
using QuareVel.DataExchange;
using QuareVel.Logging;
using System;
using System.Diagnostics.Contracts;

namespace QuareVel.Automaton.Command
{
    public class ExportDataCommand : CommandBase
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create("ControllerFlow");

        private readonly ISupportDataExchangeCallBack dataExchangeCallBack;

        public ExportDataCommand(ISupportDataExchangeCallBack callback)
        {
            Contract.Requires<ArgumentNullException>(callback != null);

            this.dataExchangeCallBack = callback;
        }

     

        public override void Execute()
        {
            try
            {
                DataExchangeSelectionTriggerContext triggerContext = this.TriggerEventArgs.TriggerContext as DataExchangeSelectionTriggerContext;

                if (triggerContext != null)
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
