/*
 * Builds a new DataExchangeTransmission record with a fresh Id, the plugin id, the exchange type
 * stored as a short, and creation and modification times.
 */
using System;
using QuareVel.DataExchange;

namespace QuareVel.DataExchange.Factories
{
    public class DataExchangeTransmissionFactory
    {
        public static DataExchangeTransmission Create(Guid dataExchangePluginId, DataExchangeType dataExchangeType, Guid userId)
        {
            // Created and Modified each read DateTime.Now separately, in local time, so the two
            // can differ slightly.
            var dataExchangeTransmissionEntity = new DataExchangeTransmission
            {
                Id = Guid.NewGuid(),
                DataExchangePluginId = dataExchangePluginId,
                DataExchangeType = (short)dataExchangeType,
                Created = DateTime.Now,
                Modified = DateTime.Now
            };
            // Guid.Empty means no user, leaving UserId at its default.
            if (userId != Guid.Empty)
                dataExchangeTransmissionEntity.UserId = userId;
            return dataExchangeTransmissionEntity;
        }
    }
}
