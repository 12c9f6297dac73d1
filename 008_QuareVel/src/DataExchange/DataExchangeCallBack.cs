/*
 * Callback signature that receives an exporter, a source selector, a report selector and a record
 * map for one exchange.
 */
using QuareVel.DataExchange.Map;
using QuareVel.Reporting;

namespace QuareVel.DataExchange
{
    public delegate void DataExchangeCallBack(IExportDataExchangeEntities dataExchangeEntityExporter, DataExchangeSourceSelector dataExchangeSourceSelector, ReportSelector reportSelector, RecordMap recordMap);
}
