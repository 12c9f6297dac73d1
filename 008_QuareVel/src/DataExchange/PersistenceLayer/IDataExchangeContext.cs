using System;
using System.Data.Entity.Core.Objects;

using QuareVel.DataPersistence;

namespace QuareVel.DataExchange.PersistenceLayer
{
    /// <summary>
    /// Common interface of database context implementations created 
    /// from EDM.
    /// </summary>
    public interface IDataExchangeContext :IUnitOfWork, IDisposable
    {
        /// <summary>
        /// Both sets are Entity Framework IObjectSet collections tied to this context.
        /// </summary>
        IObjectSet<DataExchangeTransmission> DataExchangeTransmissions { get; }

        IObjectSet<DataExchangeEntity> DataExchangeEntities { get; }
    }
}
