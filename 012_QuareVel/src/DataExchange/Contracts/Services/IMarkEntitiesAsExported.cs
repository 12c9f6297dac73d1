using System;
using System.Collections.Generic;

namespace QuareVel.DataExchange.Contracts.Services
{
    /// <summary>
    /// Persist the Ids of entities that were part of a data exchange package.
    /// </summary>
    public interface IMarkEntitiesAsExported
    {
        /// <summary>
        /// One call records ids for a single transmission and a single entity type signature, so
        /// mixed entity types need separate calls.
        /// </summary>
        void AddExportedEntities(DataExchangeTransmission dataExchangeTransmission, 
            IEnumerable<Guid> exportedEntityIds, Guid entityTypeSignature);
    }
}
