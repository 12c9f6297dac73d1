/*
 * Imports a data exchange result set under a session configuration and transmission, logging
 * events, and returns an array of Types.
 */
using System;

using QuareVel.Events;

namespace QuareVel.DataExchange.ResultSet
{
    public interface IImportDataExchangeResultSet
    {
        Type[] ImportDataExchangeResultSet(DataExchangeResultSet dataExchangeResultSet, DataExchangeSessionConfiguration sessionConfiguration,
                                           DataExchangeTransmission dataExchangeTransmission, EventLog eventLog);
    }
}
