namespace QuareVel.Automaton.Command
{
    using System;
    using System.Diagnostics.Contracts;

    using Logging;
    using DataExchange;

    /// <summary>
    ///     Command to set the callback for providing data exchange sources.
    /// </summary>
    public class SetQueryDataSourceCallBackCommand : CommandBase
    {
        /// <summary>
        ///     A logger for logging flow informations during handling of system controller actions.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create("ControllerFlow");
        
        /// <summary>
        /// Stores the callback for providing data exchange sources.
        /// </summary>
        private readonly ISupportDataExchangeWithDataSourceCallBack getDataSourceCallBackSupporter;

        /// <summary>
        ///     Initializes a new instance of the <see cref="SetQueryDataSourceCallBackCommand" /> class.
        /// </summary>
        /// <param name="callback">
        ///     The callback that supports data exchange sources.
        /// </param>
        public SetQueryDataSourceCallBackCommand(ISupportDataExchangeWithDataSourceCallBack callback)
        {
            Contract.Requires<ArgumentNullException>(callback != null);

            getDataSourceCallBackSupporter = callback;
        }

        /// <summary>
        ///     Executes this command.
        /// </summary>
        public override void Execute()
        {
            try
            {
                // TriggerEventArgs must be set; a context of another type leaves the current
                // callback untouched.
                var callBackContext = TriggerEventArgs.TriggerContext as GetDataExchangeSourceCallBackTriggerContext;
                if (callBackContext != null)
                {
                    // Replaces any previously set callback; the callback is only stored here, not
                    // invoked.
                    getDataSourceCallBackSupporter.GetDataSourceCallBack = callBackContext.CallBack;
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while calling a callback for data exchange selection.");
                throw;
            }
        }
    }
}
