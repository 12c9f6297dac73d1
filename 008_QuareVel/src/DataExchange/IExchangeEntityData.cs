/*
 * Entities that expose a signature Guid and build a DataExchangeEntity, with an optional prefix
 * and parent.
 */
using System;

namespace QuareVel.DataExchange
{
    public interface IExchangeEntityData
    {
        Guid DataExchangeEntitySignature { get; }

        DataExchangeEntity GetDataExchangeEntity(string entityPrefix = null, DataExchangeEntity parent = null);
    }
}
