/*
 * Obsolete plugin contract for data exchange; its attribute names three narrower interfaces to use
 * instead. It lists record description sets, set maps and types, raises Progressing and
 * DataExchanged events, and exports entities against a record map, though Export is itself marked
 * obsolete.
 */
using System;
using System.Collections.Generic;

using QuareVel.DataExchange.Map;
using QuareVel.DataExchange.Set;
using QuareVel.Plugin;

namespace QuareVel.DataExchange
{
    [Obsolete("Instead of ISupportDataExchange use IProvideDataExchangeRegistration, IImportDataExchangeTokenSets, IExportDataExchangeEntities")]
    public interface ISupportDataExchange : IPlugin
    {
        List<RecordDescriptionSet> RecordDescriptionSets { get; }

        List<DataExchangeSetMap> RecordSetMaps { get; }

        List<Type> Types { get; }

        event EventHandler<ProgressingEventArgs> Progressing;

        event EntityExchangedEventHandler DataExchanged;

        [Obsolete("Use IExportDataExchangeEntities instead")]
        void Export(IEnumerable<DataExchangeEntity> dataExchangeEntities, RecordMap map);
    }
}
