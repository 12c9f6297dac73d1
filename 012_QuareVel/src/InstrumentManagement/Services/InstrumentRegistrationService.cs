/*
 * Registers connecting instruments against stored records, matched by serial number, through a
 * repository that Context builds; Context must be set before any Register call. The batch overload
 * checks the cancellation token before each instrument and hands it to the single overload. The
 * single overload either refreshes the stored record or adds a new one. Failures for one
 * instrument are written to the supplied event log instead of being thrown, so a batch continues
 * past a bad item.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Threading;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;

namespace QuareVel.InstrumentManagement.Services {
    public class InstrumentRegistrationService : IInstrumentRegistrationService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        private UnitOfWork _context;

        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;

        private Repository<IApplicationModelContext, Instrument> _instrumentRepository;

        public UnitOfWork Context
        {
            get { return _context; }
            set
            {
                try
                {
                    _context = value;
                    _context.Register(_applicationContextFactory);
                    _instrumentRepository = new Repository<IApplicationModelContext, Instrument>(_context, ctx => ctx.Instruments);
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex, "Failure while setting context for {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        public void Register(IEnumerable<IClient> instruments, EventLog eventLog, CancellationToken cancellationToken)
        {
            Contract.Requires<ArgumentNullException>(instruments != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);

            // A null or empty sequence returns at once without touching the repository.
            if (instruments == null || !instruments.Any())
                return;

            foreach (var instrument in instruments)
            {
                // Cancellation between items throws OperationCanceledException, unlike
                // cancellation inside the single overload, which only logs and returns. A token
                // cancelled during one item's lookup therefore logs for that item and then throws
                // at the next loop check.
                if (cancellationToken.IsCancellationRequested) cancellationToken.ThrowIfCancellationRequested();

                Register(instrument, eventLog, cancellationToken);
            }
        }

        public void Register(IClient instrument, EventLog eventLog, CancellationToken cancellationToken)
        {
            Contract.Requires<ArgumentNullException>(instrument != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);

            // Only Instrument instances can be stored; any other IClient is skipped with no log
            // entry.
            var registrationInstrument = instrument as Instrument;
            if (registrationInstrument == null)
                return;

            try
            {
                // Lookup is by serial number, not Id; if several records share the serial, the
                // first one returned is updated.
                var result = _instrumentRepository.Query(i => i.SerialNumber == registrationInstrument.SerialNumber)
                                                  .FirstOrDefault();

                // Checked after the lookup, so a cancelled registration adds nothing and changes
                // no record.
                if (cancellationToken.IsCancellationRequested)
                {
                    EventLogHelper.Add(eventLog, EventSeverity.Information,
                                       String.Format("Canceled registration of instrument with serial {0}",
                                                     instrument.SerialNumber));
                    return;
                }

                if (result != null)
                {
                    // An existing record keeps its name, type and other identity fields; only the
                    // connection time, service dates and version fields are refreshed from the
                    // incoming instrument.
                    result.LastConnected = DateTime.Now;

                    result.LastServiceDate = registrationInstrument.LastServiceDate;
                    result.NextServiceDate = registrationInstrument.NextServiceDate;
                    result.FirmwareBuildNumber = registrationInstrument.FirmwareBuildNumber;
                    result.SoftwareVersion = registrationInstrument.SoftwareVersion;
                    result.HardwareVersion = registrationInstrument.HardwareVersion;
                }
                else
                {
                    // A new record copies the incoming descriptive and version fields, stamps
                    // LastConnected with the current local time and leaves LastUpdated null. Id is
                    // not copied from the incoming instrument.
                    var newInstrument = new Instrument
                        {
                            SerialNumber = registrationInstrument.SerialNumber,
                            FirmwareBuildNumber = registrationInstrument.FirmwareBuildNumber,
                            HardwareVersion = registrationInstrument.HardwareVersion,
                            SoftwareVersion = registrationInstrument.SoftwareVersion,
                            InstrumentType = registrationInstrument.InstrumentType,
                            InstrumentTypeSignature = registrationInstrument.InstrumentTypeSignature,
                            ClientSignature = registrationInstrument.ClientSignature,
                            Name = registrationInstrument.Name,
                            Description = registrationInstrument.Description,
                            Language = registrationInstrument.Language,
                            LanguagePackName = registrationInstrument.LanguagePackName,
                            Code = registrationInstrument.Code,
                            FacilityId = registrationInstrument.FacilityId,
                            LastConnected = DateTime.Now,
                            LastUpdated = null,
                            LastServiceDate = registrationInstrument.LastServiceDate,
                            NextServiceDate = registrationInstrument.NextServiceDate
                        };

                    _instrumentRepository.Add(newInstrument);
                }
            }
            catch (System.Exception exc)
            {
                // The exception is logged as an error event with the serial number and swallowed,
                // so the caller sees no failure.
                EventLogHelper.Add(eventLog, EventSeverity.Error,
                                   String.Format("Failure while registering instrument with serial {0}.",
                                                 instrument.SerialNumber), 
                                                 exc);
            }
        }

    }
}
