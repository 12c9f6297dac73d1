/*
 * Event data that hands a set of available data exchange token sets to event handlers; the
 * sequence is stored exactly as passed in, and derived classes may replace it through the
 * protected setter.
 */
using System;
using System.Collections.Generic;
using QuareVel.DataExchange.Tokens;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// EventArg transporting available dataexchange tokensets
    /// </summary>
    public class DataExchangeTokenSetAvailableEventArgs : EventArgs
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="DataExchangeTokenSetAvailableEventArgs"/> 
        /// </summary>
        /// <param name="tokenSets">List of available data exchange token sets</param>
        public DataExchangeTokenSetAvailableEventArgs(IEnumerable<DataExchangeTokenSet> tokenSets)
        {
            // No null check is made: a null sequence is kept and shows up as a null TokenSets.
            this.TokenSets = tokenSets;
        }

        /// <summary>
        /// Gets a collection of available dataexchange token sets
        /// </summary>
        public IEnumerable<DataExchangeTokenSet> TokenSets { get; protected set; }
    }
}
