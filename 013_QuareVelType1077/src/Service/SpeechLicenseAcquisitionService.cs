/*
 * Looks up the licences stored for one instrument in the licence repository of the unit of work
 * set through Context, and reduces them to the newest one per module. Context must be set before
 * GetLatestSpeechLicenses is called, because only its setter registers the Type1077 context
 * factory and creates the repository the query reads. Results are copied into InstrumentLicense
 * objects and returned as a materialized list, and a detail entry goes to the event log when none
 * is found.
 */
namespace QuareVel.Type1077.Service
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using DataExchange;
    using QuareVel.DataExchange;
    using DataPersistence;
    using Events;
    using InstrumentManagement.LicenseManagement;
    using Logging;
    using PersistenceLayer;
    using UserInterface;

    /// <summary>
    /// Finds the module licences imported for an instrument (licence files, *.palc): the newest
    /// licence of each module of the instrument's type and serial number.
    /// </summary>
    internal class SpeechLicenseAcquisitionService : IProvideProgressInformation
    {
        #region Static Members

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        #endregion

        #region Private Members

        /// <summary>
        /// Context factory registered with every unit of work assigned to Context; the
        /// parameterless constructor builds it from Type1077Context.Create.
        /// </summary>
        private readonly UnitOfWorkFactory<IType1077Context> _type1077ContextFactory;
        private UnitOfWork _context;
        private Repository<IType1077Context, Type1077License> _licenseRepository;

        #endregion

        #region Members

        public UnitOfWork Context
        {
            get { return this._context; }

            set
            {
                try
                {
                    // Each assignment registers the factory and rebuilds the repository over the
                    // new unit of work; a failure is logged and rethrown.
                    this._context = value;
                    this._context.Register(_type1077ContextFactory);
                    this._licenseRepository = new Repository<IType1077Context, Type1077License>(this._context);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "Failure while setting context for plugin {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        #endregion

        #region Constructors

        public SpeechLicenseAcquisitionService() : this(new UnitOfWorkFactory<IType1077Context>(Type1077Context.Create))
        {
        }

        public SpeechLicenseAcquisitionService(UnitOfWorkFactory<IType1077Context> type1077ContextFactory)
        {
            Contract.Requires<ArgumentNullException>(type1077ContextFactory != null, "type1077ContextFactory != null");

            _type1077ContextFactory = type1077ContextFactory;
        }

        #endregion

        #region IProvideProgressInformation

        public event EventHandler<ProgressingEventArgs> Progressing;

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the newest licence of each module imported for the instrument.
        /// </summary>
        /// <param name="instrument">The instrument.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="eventLog">The event log.</param>
        /// <returns>The licences; empty when none has been imported.</returns>
        public IEnumerable<InstrumentLicense> GetLatestSpeechLicenses(Type1077Instrument instrument, CancellationToken cancellationToken, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(instrument != null, "instrument != null");
            Contract.Requires<ArgumentNullException>(eventLog != null, "eventLog != null");

            // Reports single-step progress (step 1 of 1) before the query runs.
            if (this.Progressing != null)
            {
                this.Progressing(this, new ProgressingEventArgs(1) { OverallStepDescription = Properties.Resources.InstrumentConfigurationViewModel_FoundLicense, CurrentStep = 1 });
            }

            long serialNumber;
            // A serial number that doesn't parse as an integer, such as one with letters, or a
            // cancellation already requested returns an empty list without an event log entry;
            // e.g. "00123" parses to 123.
            if (!long.TryParse(instrument.SerialNumber, NumberStyles.Integer, CultureInfo.InvariantCulture, out serialNumber) || cancellationToken.IsCancellationRequested)
            {
                return new List<InstrumentLicense>();
            }

            // The service file's import (LicenseDataImporter of 012) stores no instrument type:
            // such a licence belongs to the instrument of its serial number.
            var instrumentTypeSignature = instrument.InstrumentTypeSignature;
            // Keeps licences whose RequiredFirmwareBuild doesn't exceed the instrument's build, or
            // all of them when the build is unknown; e.g. with build 500, licences requiring 480
            // and 520 leave only the 480 one. Each module then keeps its licence with the highest
            // LicenseTimeStamp, so two imports of one module stamped 10 and 20 yield the one
            // stamped 20. ToList materializes the result, so the query runs once here.
            var licenses = this._licenseRepository.Query(l => l.InstrumentSerial == serialNumber && (l.InstrumentTypeSignature == instrumentTypeSignature || l.InstrumentTypeSignature == Guid.Empty), null)
                .Where(l => instrument.FirmwareBuildNumber == null || l.RequiredFirmwareBuild <= instrument.FirmwareBuildNumber)
                .GroupBy(l => l.ModuleName)
                .Select(g => g.OrderByDescending(l => l.LicenseTimeStamp).First())
                .Select(l => new InstrumentLicense
                {
                    Id = l.Id,
                    InstrumentTypeSignature = l.InstrumentTypeSignature,
                    InstrumentSerial = l.InstrumentSerial,
                    LicenseTimeStamp = l.LicenseTimeStamp,
                    ModuleName = l.ModuleName,
                    LicenseCode = l.LicenseCode,
                    RequiredFirmwareBuild = l.RequiredFirmwareBuild,
                    Created = l.Created,
                    Modified = l.Modified
                })
                .ToList();

            // The detail entry is the only sign of an empty result; the empty list is still
            // returned.
            if (!licenses.Any())
            {
                EventLogHelper.Add(eventLog, EventSeverity.Detail, Properties.Resources.InstrumentConfigurationViewModel_NoLicensesFound);
            }

            return licenses;
        }

        #endregion
    }
}
