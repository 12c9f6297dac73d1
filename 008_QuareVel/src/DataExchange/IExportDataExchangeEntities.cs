using System;
using System.Collections.Generic;

using QuareVel.DataExchange.Map;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// An interface for entities which can be exchanged as DataExchangeEntity like Sites, Plaftorm Managers
    /// </summary>
    public interface IExportDataExchangeEntities
    {
        Guid DataExchangeSignature { get; }

        /// <summary>
        /// Writes the given entities as laid out by the record map; DataExchangeSignature
        /// identifies the exporter.
        /// </summary>
        void Export(IEnumerable<DataExchangeEntity> dataExchangeEntities, RecordMap map);
    }
}
