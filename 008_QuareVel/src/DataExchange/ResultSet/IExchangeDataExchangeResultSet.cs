/*
 * Exchanges a result set within a session configuration and transmission, logging events, and
 * returns an ExchangeResult outcome.
 */
using QuareVel.Events;

namespace QuareVel.DataExchange.ResultSet
{
    public interface IExchangeDataExchangeResultSet
    {
        ExchangeResult ExchangeResultSet(DataExchangeResultSet resultSets, DataExchangeSessionConfiguration sessionConfiguration, 
                                         DataExchangeTransmission dataExchangeTransmission, EventLog eventLog);
    }
}
