using System;
using System.Collections.Generic;

using QuareVel.DataExchange.ResultSet;
using QuareVel.DataExchange.Tokens;
using QuareVel.Events;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// Contract for data exchange interface, transforms token sets into entities
    /// </summary>
    public interface ITransformDataExchangeTokenSets
    {
        /// <summary>
        /// Import and transform native entity sets
        /// </summary>
        /// <param name="dataExchangeTokenSets">Dataset which is exchanged</param>
        /// <param name="eventLog">Log all events occured</param>
        /// <param name="resultSet">EntityResultSet filled by assign query Imported entities</param>
        /// <returns>Array of exchanged entities</returns>
        Type[] TransformTokenSets(IEnumerable<DataExchangeTokenSet> dataExchangeTokenSets, EventLog eventLog, DataExchangeResultSet resultSet);
    }
}
