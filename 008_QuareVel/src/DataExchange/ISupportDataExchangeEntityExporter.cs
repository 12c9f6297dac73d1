/*
 * Prepares and exports entities through the given exporter, choosing them by source selector,
 * record map and report selector.
 */
using System;
using System.Collections.Generic;

using QuareVel.DataExchange.Map;
using QuareVel.Reporting;

namespace QuareVel.DataExchange
{
    public interface ISupportDataExchangeEntityExporter
    {
        /// <summary>
        /// selectedData maps string keys to lists of Guids and defaults to null.
        /// </summary>
        void PrepareAndExportDataExchangeEntities(IExportDataExchangeEntities dataExchangeEntityExporter, DataExchangeSourceSelector dataExchangeSourceSelector, RecordMap recordMap,
                                                  ReportSelector reportSelector, Dictionary<string, List<Guid>> selectedData = null);
    }
}
