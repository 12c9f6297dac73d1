using QuareVel.Automaton;
using System.Diagnostics.Contracts;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// Passes the selector to trigger handling. A null selector is accepted as given.
    /// </summary>
    public class DataExchangeSelectionTriggerContext : TriggerContext
    {
        /// <summary>
        /// Gets the data exchange source selector.
        /// </summary>
        /// <value>
        /// The data exchange source selector.
        /// </value>
        public DataExchangeSourceSelector DataExchangeSourceSelector { get; private set; }

        public DataExchangeSelectionTriggerContext(DataExchangeSourceSelector dataExchangeSourceSelector)
        {
            this.DataExchangeSourceSelector = dataExchangeSourceSelector;
        }
    }
}
