/*
 * Supplies the Excel defaults for the file export view model and runs the export through the
 * ExcelDataExchangeManager singleton. The path and file name come from application settings, with
 * the desktop and a timestamped .xlsx name as fallbacks. ExportSelectedEntities attaches this
 * model's callback and progress handler to the manager, starts the exchange, and always detaches
 * both again; any failure becomes a logged error and a cancellation.
 */
#region Using

using System;
using System.Configuration;
using System.Linq;
using System.Threading;
using QuareVel.Events;
using QuareVel.Logging;
using QuareVel.Properties;

#endregion

namespace QuareVel.DataExchange.Excel
{
    /// <summary>
    /// the ExcelDataExchangeViewModel derived class provides the Excel specific defaults for export
    /// and overrides the ExportSelectedEntities() method from the base with Excel specific method defined in ExportSelectedEntities()
    /// </summary>
    /// <remarks>
    /// <para>
    /// This type inherits from <see cref="FileDataExchangeViewModel"/>.
    /// </para>
    /// </remarks>
    public class ExcelDataExchangeViewModel : FileDataExchangeViewModel
    {
        #region Constants

        /// <summary>
        /// Used both as DefaultExtension and as the suffix of the generated file name.
        /// </summary>
        private const string ExcelFileExtension = ".xlsx";

        #endregion

        #region Constructor
        public ExcelDataExchangeViewModel()
        {
            SetupDataExchangeSourceSelectors(true);
        }

        #endregion

        #region Properties

        public override string DefaultPath
        {
            get
            {
                // An empty or absent ExcelExportPath setting falls back to the current user's
                // desktop folder.
                string path = ConfigurationManager.AppSettings["ExcelExportPath"];
                if (String.IsNullOrEmpty(path))
                {
                    return Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                }
                return path;
            }
        }

        public override string DefaultFilename
        {
            get
            {
                // An empty or absent ExcelExportFilename setting gives a generated name instead.
                string fileName = ConfigurationManager.AppSettings["ExcelExportFilename"];
                if (String.IsNullOrEmpty(fileName))
                {
                    // Builds the name from local time in the pattern yyyyMMdd-HHmmss-fff, then a
                    // space, the fixed word and .xlsx.
                    return String.Format("{0:yyyy}{0:MM}{0:dd}-{0:HH}{0:mm}{0:ss}-{0:fff} Mira{1}", DateTime.Now, ExcelFileExtension);
                }
                return fileName;
            }
        }

        public override string DefaultExtension
        {
            get { return ExcelFileExtension; }
        }

        #endregion

        #region Methods


        /// <summary>
        /// start excel data export, handled by the <see cref="ExcelDataExchangeManager"/> 
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="dataExchangeSourceSelector">the treeview</param>
        protected override void ExportSelectedEntities(string filename, DataExchangeSourceSelector dataExchangeSourceSelector, CancellationTokenSource cancellationTokenSource)
        {
            ExcelDataExchangeManager manager = ExcelDataExchangeManager.Instance;
            try
            {
                // The manager is a shared singleton, so the file name, callback and handler have
                // to be reassigned on every export.
                manager.ExcelFileName = filename;
                manager.CallBack = OnExporterRequestedDataExchange;
                // Subscribed before StartDataExchange because the manager raises Progressing while
                // the exchange runs.
                manager.Progressing += RaiseProgressingEvent;
                manager.StartDataExchange(dataExchangeSourceSelector, EventLog);
                return;
            }
            catch (System.Exception exception)
            {
                EventLogHelper.Add(EventLog, EventSeverity.Error,
                           string.Format(AppResources.Export_FailureWhileExportingData, exception.Message), exception);
                // The exception is not rethrown; cancelling the token is the signal that the
                // export failed.
                cancellationTokenSource.Cancel();
            }
            finally
            {
                // Detaching in finally stops handlers from piling up on the singleton across
                // exports and keeps it from calling back into this model later.
                manager.Progressing -= RaiseProgressingEvent;
                manager.CallBack = null;
            }
        }
    }

    #endregion
}
