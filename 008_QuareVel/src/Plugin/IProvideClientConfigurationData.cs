using System;

using QuareVel.DataExchange.ResultSet;
using QuareVel.Events;

namespace QuareVel.Plugin
{
    /// <summary>
    /// Results go into resultSet instead of being returned, and problems are reported through
    /// eventLog.
    /// </summary>
    public interface IProvideClientConfigurationData
    {
        /// <summary>
        /// Provides resource configuration
        /// </summary>
        /// <param name="clientSignature">Client signature</param>
        /// <param name="clientSerial">Client serial number</param>
        /// <param name="eventLog">Event log for error and warning reporting</param>
        /// <param name="resultSet">Reference to the EntityResultSet class to store a Key/Value pair result, in stored GUIDs are bound to Patient and Test</param>
        void GetConfigurationData(Guid clientSignature, String clientSerial, EventLog eventLog, DataExchangeResultSet resultSet);
    }
}
