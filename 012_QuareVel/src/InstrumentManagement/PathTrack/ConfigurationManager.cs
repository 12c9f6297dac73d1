/*
 * Reads and imports instrument records through a repository that exists only after a unit of work
 * is assigned to Context. Setting Context registers the injected factory on that unit of work and
 * then builds the instrument repository over it. Context must therefore be set before
 * GetSiteInstruments or ImportInstruments is called; until then the repository field is null.
 * Every failure is logged with a message and rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.DataPersistence;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;

namespace QuareVel.InstrumentManagement.PathTrack {
    public class ConfigurationManager
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private Repository<IApplicationModelContext, Instrument> _instrumentRepository;

        private UnitOfWork _context;

        public UnitOfWork Context
        {
            get { return _context; }
            set
            {
                // Registration comes before the repository is built, so the repository is created
                // over a unit of work that already has the application context factory. A failure
                // in either step is logged with this type's name and rethrown with throw, which
                // keeps the original stack trace.
                try
                {
                    _context = value;
                    _context.Register(_applicationContextFactory);
                    _instrumentRepository = new Repository<IApplicationModelContext, Instrument>(_context);
                }
                catch (System.Exception exception)
                {
                    Logger.Error(exception, "Failure while setting context for plugin {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        /// <summary>
        /// The parameterless constructor supplies a factory that creates contexts with
        /// ApplicationModelContext.Create.
        /// </summary>
        public ConfigurationManager() : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create)) { }

        public ConfigurationManager(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
        {
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null);
            _applicationContextFactory = applicationContextFactory;
        }

        public IEnumerable<Instrument> GetSiteInstruments(Guid siteId)
        {
            try
            {
                // ToList runs the query inside the try block, so database errors surface here and
                // are logged, rather than appearing later when the caller enumerates.
                return _instrumentRepository.Query(i => i.SiteId == siteId).ToList();
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Failure while loading site instruments.");
                throw;
            }
        }

        /// <summary>
        /// Upserts by Id. An instrument whose Id is already stored has its descriptive fields and
        /// SiteId overwritten, and any other is added as a new entity. In both cases Modified is
        /// set to the local time of import, while Created is copied from the incoming record only
        /// for new ones.
        /// </summary>
        public void ImportInstruments(IEnumerable<Instrument> instruments)
        {
            Contract.Requires<ArgumentNullException>(instruments != null);

            try
            {
                foreach (var receivedInstrument in instruments)
                {
                    var instrument = _instrumentRepository.Query(i => i.Id == receivedInstrument.Id).FirstOrDefault();
                    if (instrument != null)
                    {
                        instrument.Name = receivedInstrument.Name;
                        instrument.Description = receivedInstrument.Description;
                        instrument.Code = receivedInstrument.Code;
                        instrument.InstrumentType = receivedInstrument.InstrumentType;
                        instrument.ClientSignature = receivedInstrument.ClientSignature;
                        instrument.SerialNumber = receivedInstrument.SerialNumber;
                        instrument.SiteId = receivedInstrument.SiteId;
                        instrument.Modified = DateTime.Now;
                    }
                    else
                    {
                        var newInstrument = new Instrument
                            {
                                Id = receivedInstrument.Id,
                                Name = receivedInstrument.Name,
                                Description = receivedInstrument.Description,
                                Code = receivedInstrument.Code,
                                InstrumentType = receivedInstrument.InstrumentType,
                                ClientSignature = receivedInstrument.ClientSignature,
                                SerialNumber = receivedInstrument.SerialNumber,
                                SiteId = receivedInstrument.SiteId,
                                Created = receivedInstrument.Created,
                                Modified = DateTime.Now
                            };
                        _instrumentRepository.Add(newInstrument);
                    }
                }
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Failure while importing instruments.");
                throw;
            }
        }
    }
}
