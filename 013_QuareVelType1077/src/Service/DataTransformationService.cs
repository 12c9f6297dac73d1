namespace QuareVel.Type1077.Service
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using QuareVel.DataExchange;
    using QuareVel.DataExchange.ResultSet;
    using QuareVel.Events;
    using QuareVel.Logging;
    using QuareVel.PatientManagement;
    using QuareVel.Type1077.DataExchange;
    using QuareVel.Type1077.Model;
    using QuareVel.Type1077.Properties;
    using QuareVel.UserInterface;

    /// <summary>
    /// Turns the flash records of an instrument into entities, and patients into records for the
    /// instrument.
    /// </summary>
    internal class DataTransformationService : IProvideProgressInformation
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        #region Progressing Event

        /// <summary>
        /// Occurs when progress information updated.
        /// </summary>
        public event EventHandler<ProgressingEventArgs> Progressing;

        #endregion Progressing Event

        /// <summary>
        /// Reads the records downloaded from an instrument into a result set: every installed
        /// component adds the entities it knows (patients, comments, tests, ...).
        /// </summary>
        /// <param name="rawData">The flash records of the instrument.</param>
        /// <param name="eventLog">The event log.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="instrument">The instrument the records come from.</param>
        /// <returns>The result set.</returns>
        public async Task<DataExchangeResultSet> TransformAsync(byte[] rawData, EventLog eventLog, CancellationToken cancellationToken, Type1077Instrument instrument)
        {
            Contract.Requires<ArgumentNullException>(rawData != null, "rawData != null");
            Contract.Requires<ArgumentNullException>(eventLog != null, "eventLog != null");

            var dataExchangeResultSet = new DataExchangeResultSet();
            await Task.Factory.StartNew(
                () =>
                {
                    this.InformProgress(Resources.InstrumentDataDownload_AnalyzingFlashData);
                    Logger.Info("Analyzing {0} bytes of flash data of instrument {1} ({2}).", rawData.Length, instrument == null ? string.Empty : instrument.Name, instrument == null ? string.Empty : instrument.SerialNumber);
                    FlashDataParser.ParseRawData(rawData, cancellationToken, dataExchangeResultSet, eventLog);
                },
                cancellationToken);

            return dataExchangeResultSet;
        }

        /// <summary>
        /// Writes the patients as patient records of the instrument.
        /// </summary>
        /// <param name="patients">The patients.</param>
        /// <param name="eventLog">The event log.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The records.</returns>
        public async Task<byte[]> TransformAsync(IEnumerable<Patient> patients, EventLog eventLog, CancellationToken cancellationToken)
        {
            Contract.Requires<ArgumentNullException>(patients != null, "patients != null");

            return await Task.Factory.StartNew(
                () =>
                {
                    this.InformProgress(Resources.InstrumentDataDownload_ImportPatientData);
                    var type1077Patients = Type1077RecordConverter.Convert(patients.Where(p => p != null)).ToList();
                    EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format(Resources.Type1077InstrumentComponent_AddToDataExchangeResultSet_Data_contains__0__patients, type1077Patients.Count));
                    using (var stream = new MemoryStream())
                    {
                        new Type1077GenericStreamWriter(stream).Write(type1077Patients);
                        return stream.ToArray();
                    }
                },
                cancellationToken);
        }

        private void InformProgress(string description)
        {
            if (this.Progressing != null)
            {
                this.Progressing(this, new ProgressingEventArgs(1) { OverallStepDescription = description, CurrentStepDescription = description, CurrentStep = 1 });
            }
        }
    }
}
