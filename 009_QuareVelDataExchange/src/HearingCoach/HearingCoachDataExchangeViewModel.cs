/*
 * Exports patient data to a file under the HearingCoach signature. The default folder and file
 * name come from the CsvExportPath and CsvExportFilename app settings, or fall back to the desktop
 * and a timestamped name. A patient data exchange manager builds a result set from the selected
 * source and the export parameter set. An exporter sharing the same unit of work then writes that
 * result set to the chosen file. Any exception is logged and cancels the caller's token source.
 */
#region Using directives

using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.DataExchange.Factories;
using QuareVel.Properties;
using QuareVel.SystemConfiguration;
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using QuareVel.DataExchange.ResultSet;

#endregion // Using directives

namespace QuareVel.DataExchange.HearingCoach
{
    /// <summary>
    /// View model for the export of data to HearingCoach format
    /// </summary>
    public class HearingCoachDataExchangeViewModel : FileDataExchangeViewModel
    {

        #region Constants

        private const string HearingCoachFileExtension = ".csv";

        #endregion // Constants

        #region Constructors

        public HearingCoachDataExchangeViewModel() : base()
        {
            // setup of the data exchange source selectors
            SetupDataExchangeSourceSelectors(true);
        }

        #endregion Constructors

        #region Properties

        public override String DefaultPath
        {
            get
            {
                // use the configured path first if it exists
                String configuredHearingCoachExportFolder = ConfigurationManager.AppSettings["CsvExportPath"];
                // A missing or empty setting falls back to the current user's desktop folder.
                return (string.IsNullOrEmpty(configuredHearingCoachExportFolder)) ? Environment.GetFolderPath(Environment.SpecialFolder.Desktop) : configuredHearingCoachExportFolder;
            }
        }

        public override string DefaultFilename
        {
            get
            {
                // use the configured filename first if it exists
                String configuredHearingCoachExportFilename = ConfigurationManager.AppSettings["CsvExportFilename"];
                // The fallback name follows the pattern yyyyMMdd-HHmmss-fff plus " Mira.txt",
                // taken from local time. Two exports started in the same millisecond therefore get
                // the same name.
                return (string.IsNullOrEmpty(configuredHearingCoachExportFilename)) ? String.Format("{0:yyyy}{0:MM}{0:dd}-{0:HH}{0:mm}{0:ss}-{0:fff} Mira.txt", DateTime.Now) : configuredHearingCoachExportFilename;
            }
        }

        public override string DefaultExtension
        {
            get { return HearingCoachFileExtension; }
        }

        #endregion // Properties

        #region Private Methods

        protected override  void ExportSelectedEntities(string filename, DataExchangeSourceSelector dataExchangeSourceSelector, CancellationTokenSource cancellationTokenSource)
        {
            // Starts as an empty set so the variable is never null, but the manager's result
            // replaces it before the export uses it.
            var resultSet = new DataExchangeResultSet();
            try
            {
                // The transmission records the HearingCoach signature, the export direction and
                // the logged-in user's id.
                var dataExchangeTransmission = DataExchangeTransmissionFactory.Create(Signatures.DataExchangeHearingCoach, DataExchangeType.Export, SystemConfigurationManager.Instance.GetLoggedInUserId());
                var dataExchangeSessionConfiguration = new DataExchangeSessionConfiguration();

                //this is a requested data exchange -> retrieve data from the database
                using (var unitOfWork = new UnitOfWork())
                {
                    // The manager and the exporter share one unit of work, so the read and the
                    // write must both finish before the using block disposes it.
                    var patientDataExchangeManager = new PatientManagement.DataExchange.PatientDataExchangeManager
                    {
                        Context = unitOfWork
                    };

                    resultSet = patientDataExchangeManager.GetDataExchangeResultSet(dataExchangeSourceSelector, ExportParameterSet, Signatures.DataExchangeHearingCoach, EventLog);
                    HearingCoachExporter hearingCoachExporter = new HearingCoachExporter
                    {
                        Context = unitOfWork,
                        FileName = filename
                    };

                    hearingCoachExporter.ExchangeResultSet(resultSet, dataExchangeSessionConfiguration, dataExchangeTransmission, EventLog);
                }
            }
            catch (System.Exception exception)
            {
                // The failure is not rethrown: its message goes into the localized export-failure
                // text and is logged together with the exception.
                EventLogHelper.Add(EventLog, EventSeverity.Error, String.Format(AppResources.Export_FailureWhileExportingData, exception.Message), exception);
                // Cancelling the token source is how the caller learns that the export failed.
                cancellationTokenSource.Cancel();
            }
        }

        #endregion // Private Methods
        
    }
}
