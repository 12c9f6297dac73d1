/*
 * Deletes the stored firmware images of one instrument type whose language pack appears in a given
 * list. The caller must assign Context first: its setter registers the application model context
 * factory on the unit of work and builds the repository that RemoveObsoleteFirmwareImage queries
 * and deletes through. A failure during deletion is logged and written as a warning to the
 * supplied event log, not thrown.
 */
using System;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;
using QuareVel.Properties;

namespace QuareVel.InstrumentManagement.FirmwareManagement
{
    /// <summary>
    /// Service related to firmware image management.
    /// </summary>
    public class FirmwareImageCleanUpService
    {
        #region Private Attributes

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;

        /// <summary>
        /// Stays null until Context is assigned, and RemoveObsoleteFirmwareImage relies on it.
        /// </summary>
        private Repository<IApplicationModelContext, FirmwareImage> _firmwareImageRepository = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Passes ApplicationModelContext.Create as the factory delegate.
        /// </summary>
        public FirmwareImageCleanUpService()
            : this(ApplicationModelContext.Create)
        {
        }

        /// <summary>
        /// Constructor to be used by DI.
        /// </summary>
        /// <param name="applicationModelContextFactory"></param>
        public FirmwareImageCleanUpService(UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory)
        {
            // ReSharper disable AssignNullToNotNullAttribute
            Contract.Requires<ArgumentNullException>(applicationModelContextFactory != null);
            // ReSharper restore AssignNullToNotNullAttribute

            _applicationContextFactory = applicationModelContextFactory;
        }

        #endregion

        #region IPluginContext Member

        private UnitOfWork _context;

        public UnitOfWork Context
        {
            get { return _context; }
            set
            {
                try
                {
                    // The field is assigned before Register runs, so if registration fails the new
                    // unit of work stays in _context while the repository still refers to the
                    // previous one, or stays null.
                    _context = value;
                    _context.Register(_applicationContextFactory);

                    _firmwareImageRepository = new Repository<IApplicationModelContext, FirmwareImage>(_context);
                }

                catch (System.Exception ex)
                {
                    Logger.Error(ex, "Failure while setting context for plugin {0}.", GetType().FullName);
                    // Rethrown after logging, so a failed assignment still reaches the caller.
                    throw;
                }
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Removes the selected firmmare images from the database.
        /// </summary>
        /// <param name="instrumentSignature"></param>
        /// <param name="languagePacks"></param>
        /// <param name="eventLog"></param>
        public void RemoveObsoleteFirmwareImage(
            Guid instrumentSignature,
            string[] languagePacks,
            EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(instrumentSignature != Guid.Empty);
            Contract.Requires<ArgumentNullException>(languagePacks != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);

            // ReSharper disable AssignNullToNotNullAttribute
            // ReSharper disable PossibleNullReferenceException

            try
            {
                // ToList collects the matches before any Delete call, so the deletes below run
                // over a fixed list rather than a live query.
                var firmwares = _firmwareImageRepository.Query(f => f.InstrumentTypeSignature == instrumentSignature).ToList();

                if (firmwares.Any())
                {
                    foreach (FirmwareImage firmware in firmwares)
                    {
                        // Contains uses default string equality. With languagePacks {"de", "fr"}
                        // and stored images for "en" and "de", only the "de" image is deleted, and
                        // an empty array deletes nothing.
                        if (languagePacks.Contains(firmware.LanguagePack))
                        {
                            _firmwareImageRepository.Delete(firmware);
                        }
                    }
                }
            }
            
            // ReSharper restore AssignNullToNotNullAttribute
            // ReSharper restore PossibleNullReferenceException

            catch (System.Exception ex)
            {
                // A failure in the query or in any delete ends the loop early. It is logged and
                // turned into a warning entry, not thrown.
                Logger.Error(ex, "Failure while deleting firmare images.");
                EventLogHelper.Add(eventLog, EventSeverity.Warning,
                                   AppResources.FirmwareImageCleanUpService_RemoveObsleteFirmwareImage_Failure);
            }
        }

        #endregion
    }
}
