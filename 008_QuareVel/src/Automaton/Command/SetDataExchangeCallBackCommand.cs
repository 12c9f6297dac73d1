namespace QuareVel.Automaton.Command
{
    using System;
    using System.Diagnostics.Contracts;

    using Logging;
    using DataExchange;

    /// <summary>
    ///     Command to set the callback for providing data exchange sources.
    /// </summary>
    public class SetDataExchangeCallBackCommand : CommandBase
    {
        /// <summary>
        ///     A logger for logging flow informations during handling of system controller actions.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create("ControllerFlow");
        
        /// <summary>
        /// Stores the callback for providing data exchange sources.
        /// </summary>
        private readonly ISupportDataExchangeCallBack dataExchangeCallBack;

        /// <summary>
        ///     Initializes a new instance of the <see cref="SetDataExchangeCallBackCommand" /> class.
        /// </summary>
        /// <param name="callback">
        ///     The callback that supports data exchanges.
        /// </param>
        public SetDataExchangeCallBackCommand(ISupportDataExchangeCallBack callback)
            : base()
        {
            Contract.Requires<ArgumentNullException>(callback != null);

            dataExchangeCallBack = callback;
        }

        /// <summary>
        ///     Executes this command.
        /// </summary>
        public override void Execute()
        {
            try
            {
                // TriggerEventArgs must be set; any other context type leaves the current callback
                // as it is.
                var callBackContext = TriggerEventArgs.TriggerContext as DataExchangeCallBackTriggerContext;
                if (callBackContext != null)
                {
                    // Overwrites the previous callback; nothing is invoked by this command.
                    dataExchangeCallBack.CallBack = callBackContext.CallBack;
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
