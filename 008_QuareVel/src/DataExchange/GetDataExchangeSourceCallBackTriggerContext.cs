/*
 * Trigger context that carries a GetDataExchangeSourceCallback to the handler of the trigger; the
 * callback must be given at construction and cannot be replaced afterwards.
 */
using System;
using System.Diagnostics.Contracts;
using QuareVel.Automaton;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// Specialized trigger context for getting a data exchange requests
    /// </summary>
    public class GetDataExchangeSourceCallBackTriggerContext : TriggerContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetDataExchangeSourceCallBackTriggerContext"/>
        /// </summary>
        /// <param name="callBack">
        /// Instance of a <see cref="GetDataExchangeSourceCallback"/>
        /// </param>
        public GetDataExchangeSourceCallBackTriggerContext(GetDataExchangeSourceCallback callBack)
        {
            // A null callback is rejected up front, so handlers can invoke CallBack without
            // checking it for null.
            Contract.Requires<ArgumentNullException>(callBack != null);
            this.CallBack = callBack;
        }

        /// <summary>
        /// Gets an instance of a <see cref="GetDataExchangeSourceCallback"/>
        /// </summary>
        public GetDataExchangeSourceCallback CallBack { get; private set; }
    }
}
