using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using QuareVel.Automaton;
using QuareVel.DataExchange.Map;
using QuareVel.Reporting;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// A trigger context that can be used when a data exchange trigger will be fired within and automation session.
    /// </summary>
    /// <remarks>
    /// Use this context in your calling code to parameterize the context of a data exchange within an automation run.
    /// </remarks>
    public class DataExchangeTriggerContext: TriggerContext
    {
        /// <summary>
        /// The data exchange that will be executed
        /// </summary>
        public IExportDataExchangeEntities DataExchangeEntityExporter { get; private set; }
        
        /// <summary>
        /// The record map that will be used for the data exchange
        /// </summary>
        public RecordMap RecordMap { get; private set; }

        /// <summary>
        /// The data source selector, defining what to select when querying a data source
        /// </summary>
        public DataExchangeSourceSelector DataSourceSelector { get; private set; }

        /// <summary>
        /// The report selector, defining which report names and data headers will be taken for the export.
        /// </summary>
        public ReportSelector ReportSelector { get; private set; }

        /// <summary>
        /// Ids keyed by a string, or null when not given. Only the exporter is checked for null;
        /// the record map and both selectors may be null.
        /// </summary>
        public Dictionary<string, List<Guid>> SelectedData { get; private set; }

        /// <summary>
        /// The exporter is required. Everything else is optional and is stored exactly as passed.
        /// </summary>
        public DataExchangeTriggerContext(IExportDataExchangeEntities dataExchangeEntityExporter, DataExchangeSourceSelector dataSourceSelector, ReportSelector reportSelector, RecordMap recordMap, Dictionary<string, List<Guid>> selectedData = null)
        {
            Contract.Requires<ArgumentNullException>(dataExchangeEntityExporter != null);

            DataExchangeEntityExporter = dataExchangeEntityExporter;
            RecordMap = recordMap;
            DataSourceSelector = dataSourceSelector;
            ReportSelector = reportSelector;
            SelectedData = selectedData;
        }
    }

    /// <summary>
    /// A trigger context that can be used when a data exchange trigger will be fired within and automation session and the import callback process needs to be processed.
    /// </summary>
    /// <remarks>
    /// Use this context in your calling code to parameterize the context of a data exchange within an automation run.
    /// If you set the callback instead of the context of the data exchange trigger parameter, the import callback context will be processed.
    /// </remarks>
    public class DataExchangeCallBackTriggerContext : TriggerContext
    {
        /// <summary>
        /// The callback that will be executed
        /// </summary>
        public DataExchangeCallBack CallBack { get; private set; }

        /// <summary>
        /// Use this context instead of DataExchangeTriggerContext when the import callback should
        /// run. The callback must not be null.
        /// </summary>
        public DataExchangeCallBackTriggerContext(DataExchangeCallBack callBack)
        {
            Contract.Requires<ArgumentNullException>(callBack != null);

            CallBack = callBack;
        }
    }
}
