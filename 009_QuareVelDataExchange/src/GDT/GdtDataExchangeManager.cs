/*
 * Runs GDT import and export and starts an interactive exchange. Export wraps a map in a
 * GdtStreamWriter and passes it to DataExchangeManager, and Import reads a file into token sets.
 * StartDataExchange loads the configuration fresh, checks that it is valid, finds the plugin that
 * exports under the GDT signature, and picks a record map from GdtMapping. It then hands all of
 * these to CallBack, which must be assigned first. GetPatientIds pulls patient Guids back out of
 * imported tokens.
 */
using System.Linq;
using QuareVel.DataExchange.Map;
using QuareVel.DataExchange.Stream;
using QuareVel.DataExchange.Tokens;
using QuareVel.SystemConfiguration.Component;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.DataExchange.PersistenceLayer;
using System.Collections.Generic;
using System;
using System.Diagnostics.Contracts;
using QuareVel.Events;
using QuareVel.Exception;
using QuareVel.DataExchange.Properties;

namespace QuareVel.DataExchange.GDT
{
    public class GdtDataExchangeManager : IModel, ISupportDataExchangeCallBack
    {
        #region class interface

        #region methods

        public static void Export(IEnumerable<DataExchangeEntity> dataExchangeEntities, RecordMap map)
        {
            Contract.Requires<ArgumentNullException>(map!=null);

            // Null or empty input returns without creating a writer, so nothing is written.
            if (dataExchangeEntities == null || !dataExchangeEntities.Any()) return;

            var gdtStreamWriter = GdtStreamWriter.Create(map, "GDT");

            DataExchangeManager.Instance.Export(Signatures.DataExchangeGdt, dataExchangeEntities, gdtStreamWriter, null, null);
        }

        /// <summary>
        /// The reader is closed in the finally block even if Open or Read throws. Read's result is
        /// taken before Close runs.
        /// </summary>
        public static IEnumerable<DataExchangeTokenSet> Import(string fileName)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(fileName));

            GdtStreamReader gdtStreamReader = null;
            try
            {
                gdtStreamReader = GdtStreamReader.Create(fileName);
                gdtStreamReader.Open();
                return gdtStreamReader.Read();
            }
            finally
            {
                if (gdtStreamReader != null)
                {
                    gdtStreamReader.Close();
                }

            }
        }

        #endregion
        #endregion

        #region IModelController

        public event EventHandler<ModelChangedEventArgs> Changed;

        /// <summary>
        /// Does nothing and never raises Changed.
        /// </summary>
        public void Refresh()
        {
        }

        public DataExchangeCallBack CallBack { get; set; }
        
        public void StartDataExchange(DataExchangeSourceSelector dataExchangeSourceSelector, EventLog eventLog)
        {
            // CallBack must be assigned before this call; it is invoked without a null check at
            // the end.
            System.Diagnostics.Contracts.Contract.Assume(this.CallBack != null, Properties.DataExchangeResources.GdtDataExchangeManager_StartDataExchange_ContractFailure);
            
            // A new manager is created on each call, so the configuration is loaded from storage
            // every time rather than reused.
            var gdtConfigurationManager = new GdtConfigurationManager();
            var gdtConfiguration = gdtConfigurationManager.Configuration;

            // Throws when no configuration could be loaded or any of the five required fields is
            // empty.
            if (gdtConfiguration == null || !gdtConfiguration.IsValid())
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(QuareVel.Properties.AppResources.Gdt_MissingOrInvalidConfiguration);
            }

            // Matches by export interface and the GDT signature, which GdtDataExchangeComponent
            // provides when it is loaded as a plugin.
            var gdtDataExchangeComponent = ComponentManager.Instance.Plugins.OfType<IExportDataExchangeEntities>().FirstOrDefault(dc => dc.DataExchangeSignature == Signatures.DataExchangeGdt);

            if (gdtDataExchangeComponent == null)
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(DataExchangeResources.GdtDataExchangeManager_DataExchangeNotSupported);
            }
            
            RecordMap map = null;

            // GdtMapping selects the map variant: "1" through "4" each name one, for example "3"
            // gives "BRANODEX-Gdt6310-mack". Any other value, including null or empty, takes the
            // same map as "1".
            switch (gdtConfiguration.GdtMapping)
            {
                case "1":
                    map = DataExchangeManager.Instance.GetRecordMap("BRANODEX-GdtFlatFile", "BRANODEX-Gdt6310");
                    break;
                case "2":
                    map = DataExchangeManager.Instance.GetRecordMap("BRANODEX-GdtFlatFile", "BRANODEX-Gdt6310-oto");
                    break;
                case "3":
                    map = DataExchangeManager.Instance.GetRecordMap("BRANODEX-GdtFlatFile", "BRANODEX-Gdt6310-mack");
                    break;
                case "4":
                    map = DataExchangeManager.Instance.GetRecordMap("BRANODEX-GdtFlatFile", "BRANODEX-Gdt6310-avantgarde");
                    break;
                default:
                    map = DataExchangeManager.Instance.GetRecordMap("BRANODEX-GdtFlatFile", "BRANODEX-Gdt6310");
                    break;
            }

            // GetRecordMap can return null when no map with these names is registered, and that
            // case is turned into an InvalidOperationException.
            if (map == null)
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(DataExchangeResources.GdtDataExchangeManager_NoMapForGDTOutput);
            }

            // ReportSelector may be null here if the report plugin or the stored ReportId does not
            // resolve.
            this.CallBack(gdtDataExchangeComponent, dataExchangeSourceSelector, gdtConfiguration.ReportSelector, map);
        }

        /// <summary>
        /// Collects tokens from all sets whose UniqueIdentifier is "666" and parses their data as
        /// Guids. Data that does not parse, for example "not-a-guid", raises FormatException and is
        /// skipped. Duplicates are kept, in token order.
        /// </summary>
        public static List<Guid> GetPatientIds(IEnumerable<DataExchangeTokenSet> gdtImportTokens)
        {
            Contract.Requires<ArgumentNullException>(gdtImportTokens!=null);
            var importedPatientIds = new List<Guid>();

            foreach (var token in gdtImportTokens.SelectMany(s => s.Tokens).Where(t => t.UniqueIdentifier == "666"))
            {
                Guid patientId=Guid.Empty;

                try
                {
                    patientId = new Guid(token.Data.ToString());
                    importedPatientIds.Add(patientId);
                }
                catch(InvalidCastException)
                {                    
                }
                catch(FormatException)
                {
                }
            }

            return importedPatientIds;
        }
        #endregion
    }

}
