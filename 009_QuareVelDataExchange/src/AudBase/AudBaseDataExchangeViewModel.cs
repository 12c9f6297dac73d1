/*
 * Exports the selected data to an XML file. It proposes the desktop as folder and a time-stamped
 * .xml file name. For the export it records a data exchange transmission for the logged-in user,
 * reads the result set through a patient data exchange manager bound to a unit of work, and hands
 * it to AudBaseExporter to write the file. Any failure is logged to EventLog and cancels the token
 * source instead of propagating.
 */
#region Using directives

using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.DataExchange.Factories;
using QuareVel.Properties;
using QuareVel.SystemConfiguration;
using System;
using System.Threading;
using QuareVel.DataExchange.ResultSet;

#endregion // Using directives

namespace QuareVel.DataExchange.AudBase
{
    /// <summary>
    /// View model for the export of tympanometry and reflex tests to AudBase XML files
    /// </summary>
    public class AudBaseDataExchangeViewModel : FileDataExchangeViewModel
    {

        #region Constants

        private const string AudBaseFileExtension = ".xml";

        #endregion // Constants

        #region Constructors

        public AudBaseDataExchangeViewModel() : base()
        {
            // setup of the data exchange source selectors
            SetupDataExchangeSourceSelectors(true);
        }

        #endregion Constructors

        #region Properties

        public override String DefaultPath
        {
            // The current user's desktop, looked up on every read.
            get { return Environment.GetFolderPath(Environment.SpecialFolder.Desktop); }
        }

        /// <summary>
        /// Each read formats the current local time anew, so two reads a moment apart give
        /// different names.
        /// </summary>
        public override string DefaultFilename
        {
            // The name the exporter gives a file of its own, e.g. AudBase_20240305-140709-123.xml.
            get { return String.Format("AudBase_{0:yyyy}{0:MM}{0:dd}-{0:HH}{0:mm}{0:ss}-{0:fff}{1}", DateTime.Now, AudBaseFileExtension); }
        }

        public override string DefaultExtension
        {
            get { return AudBaseFileExtension; }
        }

        #endregion // Properties

        #region Private Methods

        protected override void ExportSelectedEntities(string filename, DataExchangeSourceSelector dataExchangeSourceSelector, CancellationTokenSource cancellationTokenSource)
        {
            try
            {
                // The transmission is created outside the unit of work and passed to the exporter
                // together with the result set.
                var dataExchangeTransmission = DataExchangeTransmissionFactory.Create(Signatures.DataExchangeAudBase, DataExchangeType.Export, SystemConfigurationManager.Instance.GetLoggedInUserId());

                //this is a requested data exchange -> retrieve data from the database
                using (var unitOfWork = new UnitOfWork())
                {
                    // The manager reads through this unit of work, which is disposed only after
                    // the exporter has written the file.
                    var patientDataExchangeManager = new PatientManagement.DataExchange.PatientDataExchangeManager
                    {
                        Context = unitOfWork
                    };

                    DataExchangeResultSet resultSet = patientDataExchangeManager.GetDataExchangeResultSet(dataExchangeSourceSelector, ExportParameterSet, Signatures.DataExchangeAudBase, EventLog);
                    var audBaseExporter = new AudBaseExporter { FileName = filename };
                    // A default session configuration is created for each export.
                    audBaseExporter.ExchangeResultSet(resultSet, new DataExchangeSessionConfiguration(), dataExchangeTransmission, EventLog);
                }
            }
            catch (System.Exception exception)
            {
                EventLogHelper.Add(EventLog, EventSeverity.Error, String.Format(AppResources.Export_FailureWhileExportingData, exception.Message), exception);
                // The exception isn't rethrown; the cancelled token source and the log entry are
                // what remain of the failure.
                cancellationTokenSource.Cancel();
            }
        }

        #endregion // Private Methods

    }
}
