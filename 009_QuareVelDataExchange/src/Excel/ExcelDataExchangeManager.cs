/*
 * Runs an Excel export through the single manager instance of the current AppDomain.
 * StartDataExchange finds the plugin that exports entities under the Excel signature, opens a
 * fresh workbook, and hands that plugin, the source selector and a blank record map to the
 * CallBack the caller set. Export takes a batch of entities, groups them by detail test type, and
 * looks up the Excel output map for each type. DataExchangeManager then writes each group through
 * a new ExcelStreamWriter, and every writer works on the same workbook. Progress goes out through
 * the Progressing event, and Changed fires with ListLoaded once the callback returns or throws.
 * The event log, workbook and progress arguments are instance fields shared between these calls;
 * Export creates the log and workbook itself when StartDataExchange has not supplied them.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using GemBox.Spreadsheet;
using QuareVel.Events;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchange.Map;
using QuareVel.DataExchange.Set;
using QuareVel.Exception;
using QuareVel.Logging;
using QuareVel.Reporting;
using QuareVel.Singleton;
using QuareVel.SystemConfiguration.Component;

using Resources = QuareVel.DataExchange.Properties.DataExchangeResources;

#endregion

namespace QuareVel.DataExchange.Excel
{
    /// <summary>
    /// An exchange manager that handles data-exchange for Excel files.
    /// </summary>
    /// <remarks>
    /// The manager is implemented as singleton and can be instantiated via its static <see cref="Instance"/> property.
    /// </remarks>
    public class ExcelDataExchangeManager : UserInterface.ModelViewController.IModel, ISupportDataExchangeCallBack
    {
        #region Static

        /// <summary>
        /// Gets the single instance of the <see cref="ExcelDataExchangeManager"/> in the current <see cref="AppDomain"/>.
        /// </summary>
        /// <value><see cref="ExcelDataExchangeManager"/></value>
        [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable",
            Justification = "The object is a singleton so Dispose is never called")]
        public static ExcelDataExchangeManager Instance
        {
            // The constructor is private, so the generic Singleton helper is the only way to
            // obtain the manager.
            get { return Singleton<ExcelDataExchangeManager>.Instance; }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Workbook that every ExcelStreamWriter created by Export adds its worksheet to;
        /// StartDataExchange replaces it with a new one on each run.
        /// </summary>
        private ExcelFile _excelExportFile;

        /// <summary>
        /// Log passed to StartDataExchange; it may be null there, in which case Export creates one
        /// before writing.
        /// </summary>
        private EventLog _eventLog;

        /// <summary>
        /// Progress state shared by Export, OnExportStepped and OnProgressingExport; Export
        /// rebuilds it on each call, with the item count as the total.
        /// </summary>
        private ProgressingEventArgs _progressingEventArgs;

        /// <summary>
        /// Blank record map built on the first StartDataExchange and reused for every later
        /// callback.
        /// </summary>
        Map.RecordMap _emptyMap;

        /// <summary>
        /// Lazy-initialized static dictionary built in GetPluginRecordMapForExcel(), 
        /// contains a mapping of test type guids to the names of the Excel output map and its input map.
        /// </summary>
        private static Dictionary<Guid?, string[]> _excelMaps;

        #endregion

        #region Constructor

        private ExcelDataExchangeManager()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Must be set by the caller before StartDataExchange; it receives the export plugin, the
        /// selector and the blank map.
        /// </summary>
        public DataExchangeCallBack CallBack { get; set; }

        /// <summary>
        /// Copied onto every ExcelStreamWriter, so each one saves the workbook to this path.
        /// </summary>
        public string ExcelFileName { get; set; }


        #endregion

        #region Events

        public event EventHandler<UserInterface.ModelViewController.ModelChangedEventArgs> Changed;

        /// <summary>
        /// Empty body: calling it changes no state.
        /// </summary>
        public void Refresh()
        {
        }


        /// <summary>
        /// Occurs if the progress changes
        /// </summary>
        public event EventHandler<ProgressingEventArgs> Progressing;

        #endregion
        #region Methods

        /// <summary>
        /// method called via CallBack, called from the XAML defined menu item
        /// </summary>
        /// <param name="dataExchangeSourceSelector"></param>
        /// <param name="eventLog"></param>
        public void StartDataExchange(DataExchangeSourceSelector dataExchangeSourceSelector, EventLog eventLog = null)
        {
            // The callback is invoked without further checks below, so it must be assigned before
            // this call.
            Contract.Assume(CallBack != null, Resources.ExcelDataExchangeManager_DataExchangeCallbackNotDefined);

            _eventLog = eventLog;

            // The blank map is cached, and both of its record descriptions are the same empty
            // description instance.
            if (_emptyMap == null)
            {
                RecordDescription recordDescriptionEmpty = new RecordDescription(new RecordDescriptionSet());
                _emptyMap = new RecordMap(new DataExchangeSetMap(), string.Empty, recordDescriptionEmpty, recordDescriptionEmpty, string.Empty);
            }

            // Takes the first loaded plugin that can export entities and carries the Excel
            // signature; any further matches are ignored.
            var exportDataExchange = ComponentManager.Instance.Plugins.OfType<IExportDataExchangeEntities>()
                                      .FirstOrDefault(dc => dc.DataExchangeSignature == Signatures.DataExchangeExcel);

            // Without such a plugin there is nothing to pass to the callback, so the start fails
            // before a workbook is created.
            if (exportDataExchange == null)
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(
                    Resources.ExcelDataExchangeManager_DataExchangeNotSupported);
            }

            // A new workbook per run, so sheets from an earlier export are not carried into this
            // one.
            _excelExportFile = ExcelStreamWriter.CreateExcelFile();

            try
            {
                // Passes null as the third argument and the cached blank map as the record map.
                CallBack.Invoke(exportDataExchange, dataExchangeSourceSelector, null, _emptyMap);
            }
            finally
            {
                // Runs even when the callback throws, so listeners learn that the run ended; the
                // exception still propagates afterwards.
                if (Changed != null)
                {
                    Changed(this, UserInterface.ModelViewController.ModelChangedEventArgs.Create(_eventLog, UserInterface.ModelViewController.ChangeType.ListLoaded));
                }
            }
        }


        #region Export

        /// <summary>
        /// walk source records and identify the output map, if a matching output map can be identified => perform export
        /// 
        /// this is the central method:
        /// receives a list of entities - gets the Excel export maps 
        /// and delegates to worksheets a.k.a. streamwriters for that map
        /// </summary>
        /// <param name="dataExchangeEntities"></param>
        /// <param name="map"></param>
        public void Export(IEnumerable<DataExchangeEntity> dataExchangeEntities, Map.RecordMap map)
        {
            // A null or empty batch returns before any workbook, log or progress state is touched.
            if (dataExchangeEntities == null)
            {
                return;
            }

            // Copies the sequence once, so it can be counted and grouped without enumerating the
            // source again.
            List<DataExchangeEntity> items = new List<DataExchangeEntity>(dataExchangeEntities);
            if (!items.Any())
            {
                return;
            }

            // Covers Export being called without a prior StartDataExchange.
            if (_excelExportFile == null)
            {
                _excelExportFile = ExcelStreamWriter.CreateExcelFile();
            }

            if (_eventLog == null)
            {
                _eventLog = EventLogHelper.Create();
            }

            // The total equals the entity count. For example, with 10 entities of which 3 lack a
            // test type, the 3 are added to CurrentStep in one jump and the other 7 advance
            // through OnExportStepped.
            _progressingEventArgs = new ProgressingEventArgs(items.Count());
            OnProgressingExport(_progressingEventArgs);

            // An entity whose DetailTestTypeSignature value is missing or not a Guid gets a null
            // key, so all such entities land in one group.
            foreach (var entityGroup in items.GroupBy(
                entity => entity["DetailTestTypeSignature"] as Guid?)) //test type 
            {
                Guid? testType = entityGroup.Key; //"DetailTestTypeSignature"
                if (!testType.HasValue)
                {
                    // The untyped group is logged as one error, and its whole count is added to
                    // CurrentStep so progress can still reach the total.
                    EventLogHelper.Add(_eventLog, EventSeverity.Error,
                        string.Format(QuareVel.Properties.AppResources.DataExchange_EmptyTestTypeIgnored, entityGroup.Count()), null);
                    _progressingEventArgs.CurrentStep += entityGroup.Count();
                    continue;
                }

                Map.RecordMap pluginRecordMap = GetPluginRecordMapForExcel(testType);
                if (pluginRecordMap == null)
                {
                    // A test type with no entry in the Excel map table is only a warning; its
                    // group is skipped and counted as done in the same way.
                    EventLogHelper.Add(_eventLog, EventSeverity.Warning,
                        string.Format(Resources.ExcelDataExchangeManager_NoMapFoundForExportData, testType), null);
                    _progressingEventArgs.CurrentStep += entityGroup.Count();
                    continue;
                }

                // The progress text uses the target description's Description, falling back to its
                // Identifier when that is empty.
                string description = pluginRecordMap.ToRecordDescription.Description;
                if (string.IsNullOrEmpty(description))
                {
                    description = pluginRecordMap.ToRecordDescription.Identifier;
                }
                _progressingEventArgs.OverallStepDescription = string.Format(Resources.ExcelDataExchangeManager_ExportingProgressDescription, description);
                OnProgressingExport(_progressingEventArgs);

                // A fresh writer per group, so each test type gets its own worksheet in the shared
                // workbook, built from that map's target description.
                ExcelStreamWriter excelStreamWriter = ExcelStreamWriter.Create(_excelExportFile, pluginRecordMap, _eventLog);
                excelStreamWriter.FileName = ExcelFileName;
                // DataExchangeManager writes this group and receives OnExportStepped as its step
                // callback.
                DataExchangeManager.Instance.Export(Signatures.DataExchangeExcel, entityGroup, excelStreamWriter,
                                                    null, OnExportStepped);
            }
        }

        /// <summary>
        /// Advances the progress by one step and republishes the same event-args object.
        /// </summary>
        private void OnExportStepped()
        {
            _progressingEventArgs.CurrentStep += 1;
            OnProgressingExport(_progressingEventArgs);
        }


        /// <summary>
        /// The same args instance is sent on every raise, so a handler that keeps a reference sees
        /// its values change later.
        /// </summary>
        private void OnProgressingExport(ProgressingEventArgs eventArgs)
        {
            Progressing.Invoke(this, eventArgs);
        }



        /// <summary>
        /// get the RecordMap for the testDetailType from the <see cref="DataExchangeManager"/>
        /// </summary>
        /// <param name="testDetailType"></param>
        /// <returns></returns>
        private static RecordMap GetPluginRecordMapForExcel(Guid? testDetailType)
        {
            // A null test type has no map.
            if (!testDetailType.HasValue)
            {
                return null;
            }

            // The table is built once, on the first lookup, and kept in a static field for the
            // lifetime of the AppDomain; a test type not listed here is never exported to Excel.
            if (_excelMaps == null)
            {
                _excelMaps = new Dictionary<Guid?, string[]>();
                //append new items as each test type is implemented
                _excelMaps.Add(Signatures.TestMatch, new[] {"MATCH-XLS", "MATCH"});
                _excelMaps.Add(Signatures.TestMaus, new[] {"MAUS-XLS", "MAUS"});
                _excelMaps.Add(Signatures.TestSun, new[] {"SUN-XLS", "SUN"});
                _excelMaps.Add(Signatures.TestTeoaeDiagnostic,
                               new[] {"TEOAE.Diagnostic-XLS", "TEOAE.Diagnostic"});
                _excelMaps.Add(Signatures.TestTeoaeQuick, new[] {"TEOAE.Quick-XLS", "TEOAE.Quick"});
                _excelMaps.Add(Signatures.TestDpoaeDiagnostic,
                               new[] {"DPOAE.Diagnostic-XLS", "DPOAE.Diagnostic"});
                _excelMaps.Add(Signatures.TestDpoaeThreshold,
                               new[] {"DPOAE.Threshold-XLS", "DPOAE.Threshold"});
                _excelMaps.Add(Signatures.TestMagicAudio, new[] {"MAGIC.Audio-XLS", "MAGIC.Audio"});
                _excelMaps.Add(Signatures.TestMagicScreen, new[] {"MAGIC.Screen-XLS", "MAGIC.Screen"});
                // Unlike the other entries, the second name here does not repeat the first: the
                // PTA output map is paired with the input map named Audio.
                _excelMaps.Add(Signatures.TestPta, new[] {"PTA-XLS", "Audio"});
                _excelMaps.Add(Signatures.TestAbrQuick, new[] {"ABR.Quick-XLS", "ABR.Quick"});
                _excelMaps.Add(Signatures.TestUst, new[] {"UST-XLS", "UST"});
                _excelMaps.Add(Signatures.TestAssr, new[] {"ASSR-XLS", "ASSR"});
                _excelMaps.Add(Signatures.TestTymp, new[] {"TYMP-XLS", "TYMP"});
                _excelMaps.Add(Signatures.TestReflex, new[] {"Reflex-XLS", "Reflex"});
                _excelMaps.Add(Signatures.TestEtf, new[] {"ETF-XLS", "ETF"});
                _excelMaps.Add(Signatures.TestMire, new[] {"MIRE-XLS", "MIRE"});
                _excelMaps.Add(Signatures.TestBasd, new[] {"BASD-XLS", "BASD"});
                _excelMaps.Add(Signatures.TestVemp, new[] {"VEMP-XLS", "VEMP"});
                _excelMaps.Add(Signatures.TestSoae, new[] {"SOAE-XLS", "SOAE"});
                _excelMaps.Add(Signatures.TestTinnitus, new[] {"Tinnitus-XLS", "Tinnitus"});
            }

            string[] outputMaps = null;
            // For an unknown type, TryGetValue leaves outputMaps null, and the method returns
            // null.
            _excelMaps.TryGetValue(testDetailType, out outputMaps);
            // Otherwise, the first name is the output map and the second its input map, and both
            // go to DataExchangeManager.GetRecordMap.
            if (outputMaps == null)
            {
                return null;
            }

            //return output map for the test type
            return DataExchangeManager.Instance.GetRecordMap(outputMaps[0], outputMaps[1]);
        }

        #endregion

        #endregion
    }
}
