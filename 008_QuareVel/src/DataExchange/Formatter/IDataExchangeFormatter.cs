/*
 * Obsolete formatter contract: rows are added with AddRow per record description as column
 * dictionaries, and FormattedRecords groups the results by description.
 */
using System;
using System.Collections.Generic;

using QuareVel.DataExchange.Description;

namespace QuareVel.DataExchange.Formatter
{
    [Obsolete]
    public interface IDataExchangeFormatter
    {
        Dictionary<RecordDescription, List<Object>> FormattedRecords { get; }

        void AddRow(RecordDescription recordDescription, Dictionary<string, object> columns);

        void Execute();
    }
}
