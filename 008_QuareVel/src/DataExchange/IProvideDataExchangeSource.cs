using System;
using System.Collections.Generic;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// Must be implemented by a service provider to deliver a set of entities according to a DataExchangeSourceSelector. The entity set is relevant for the user and should
    /// be configured in the user interface.
    /// </summary>
    public interface IProvideDataExchangeSource
    {
        /// <summary>
        /// Maps a key to the ids of the selected entities, the same shape as selectedData in
        /// PrepareAndExportDataExchangeEntities.
        /// </summary>
        Dictionary<string, List<Guid>> GetDataExchangeSource(DataExchangeSourceSelector dataExchangeSourceSelector);
    }
}
