/*
 * Wraps a raw byte buffer in a Type1077RawDataReader and gives it to every registered
 * IExtendDataExchangeResultSet component that is also an IPlugin. Each component adds its findings
 * into the one result set the caller supplied. Start and finish are written to the event log, the
 * finish entry with the elapsed seconds.
 */
using System;
using System.Linq;
using System.Threading;
using QuareVel.DataExchange;
using QuareVel.DataExchange.ResultSet;
using QuareVel.Events;
using QuareVel.Logging;
using QuareVel.Plugin;
using QuareVel.SystemConfiguration.Component;
using QuareVel.Type1077.DataExchange;
using QuareVel.Type1077.Properties;

namespace QuareVel.Type1077.Model
{
    internal static class FlashDataParser
    {
        public static void ParseRawData(byte[] flashRawData, CancellationToken cancellationToken, DataExchangeResultSet dataExchangeResultSet, EventLog eventLog)
        {
            // A null or empty buffer returns before any log entry is written.
            if (flashRawData == null || flashRawData.Length == 0)
                return;

            var rawDataReader = new Type1077RawDataReader (flashRawData, false);

            var methodStartTime = DateTime.Now;

            EventLogHelper.Add(eventLog, EventSeverity.Detail, string.Format(Resources.InstrumentDataDownload_StartRawDataAnalysis, flashRawData.Length, rawDataReader.TotalRecords), null);

            var dataExchangeResultSetInterface = ComponentManager.Instance.Get<IExtendDataExchangeResultSet>();
            // With no registered modules, the method returns after the start entry and writes no
            // completion entry.
            if (dataExchangeResultSetInterface == null || !dataExchangeResultSetInterface.Any())
                return;

            foreach (var dataExchangeResultSetModule in dataExchangeResultSetInterface)
            {
                // Cancellation is checked only between modules, not while a module is working.
                if (cancellationToken.IsCancellationRequested)
                    cancellationToken.ThrowIfCancellationRequested();

                // Check if we have an BRANODEX module for instrument data exchange
                if (dataExchangeResultSetModule != null && dataExchangeResultSetModule is IPlugin)
                {
                    // Every module receives the same reader instance and the same result set.
                    dataExchangeResultSetModule.AddToDataExchangeResultSet(rawDataReader, eventLog, dataExchangeResultSet);
                }
            }

            // For example, a run that starts at 10.0 s and ends at 12.5 s logs 2.5 as the elapsed
            // value.
            EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format (Resources.InstrumentDataDownload_FlashAnalysisCompleted, DateTime.Now.Subtract (methodStartTime).TotalSeconds), null);
        }
    }
}
