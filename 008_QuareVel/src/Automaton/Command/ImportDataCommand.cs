namespace QuareVel.Automaton.Command
{
    using System;
    using System.Diagnostics.Contracts;

    using Logging;
    using DataExchange;

    /// <summary>
    ///     Command that handles the import of data.
    /// </summary>
    public class ImportDataCommand : CommandBase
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
        ///     Initializes a new instance of the <see cref="ImportDataCommand" /> class.
        /// </summary>
        /// <param name="callback">
        ///     The callback for handling data exchanges.
        /// </param>
        public ImportDataCommand(ISupportDataExchangeCallBack callback)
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
                // TriggerEventArgs must be set before Execute; otherwise the access throws, and
                // that exception is logged and rethrown below.
                var selectionTriggerContext =
                    TriggerEventArgs.TriggerContext as DataExchangeSelectionTriggerContext;

                // Any other context type, or none, is ignored without error.
                if (selectionTriggerContext != null)
                {
                    // Only the selector is handed over; the second argument is always null from
                    // this command.
                    dataExchangeCallBack.StartDataExchange(selectionTriggerContext.DataExchangeSourceSelector, null);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while importing data.");
                throw;
            }
        }
    }
}
