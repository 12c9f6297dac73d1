using QuareVel.Events;

namespace QuareVel.DataExchange.ResultSet
{
    /// <summary>
    /// Supports to extend a data result set with additional data
    /// </summary>
    public interface IExtendDataExchangeResultSet
    {
        /// <summary>
        /// Adds entities obtained through entityFetcher to the given result set.
        /// </summary>
        void AddToDataExchangeResultSet(IFetchEntities entityFetcher, EventLog eventLog, DataExchangeResultSet dataExchangeResultSet);
    }
}
