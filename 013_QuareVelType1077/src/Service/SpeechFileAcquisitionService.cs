/*
 * Works out which speech files an instrument's license entitles it to and fetches their
 * SpeechImage records from the application database. GetSpeechFilesAsync splits the license's
 * installed-module string into 4-character codes and its supported-module string into 12-character
 * entries. It matches each code to a supported entry by prefix, reads name, language and version
 * from that entry, and queries the repository, reporting each outcome to the caller's EventLog and
 * the static Logger. The Context setter must run before the method, because it builds the
 * repository that the queries use. The event log, token and result list are instance fields that
 * each call overwrites.
 */
namespace QuareVel.Type1077.Service
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Linq.Expressions;
    using System.Threading;
    using System.Threading.Tasks;
    using DataExchange;
    using QuareVel.DataExchange;
    using DataPersistence;
    using Extensions;
    using Events;
    using InstrumentManagement.SpeechFileManagement;
    using Logging;
    using PersistenceLayer;
    using QuareVel.PersistenceLayer;
    using Properties;
    using UserInterface;

    internal class SpeechFileAcquisitionService : IProvideProgressInformation
    {
        #region Static Members

        /// <summary>
        /// One logger shared by all instances, writing under the InstrumentManagement log category.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        #endregion

        #region Private Members

        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private UnitOfWork _context;
        /// <summary>
        /// Null until Context is assigned; GetSpeechFilesAsync queries it once a license has
        /// matching supported modules, so Context must be set first.
        /// </summary>
        private Repository<IApplicationModelContext, SpeechImage> _speechFileRepository;
        private CancellationToken _cancellationToken;
        private EventLog _eventLog;
        /// <summary>
        /// A new list is created on each call, and that same instance is returned to the caller, so
        /// a later call replaces the field without touching lists already handed out.
        /// </summary>
        private List<SpeechImage> _licensedSpeechImages;

        #endregion

        #region Members

        public UnitOfWork Context
        {
            get { return this._context; }

            set
            {
                try
                {
                    this._context = value;
                    // The factory is registered with the unit of work before the repository is
                    // built over it. If Register throws, _context already holds the new value
                    // while the repository keeps its previous one; the error is logged and
                    // rethrown.
                    this._context.Register(_applicationContextFactory);
                    this._speechFileRepository = new Repository<IApplicationModelContext, SpeechImage>(this._context, ctx => ctx.SpeechImages);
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

        /// <summary>
        /// Default path: the unit-of-work factory creates contexts through
        /// ApplicationModelContext.Create.
        /// </summary>
        public SpeechFileAcquisitionService() : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create))
        {
        }

        public SpeechFileAcquisitionService(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
        {
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null, "applicationContextFactory != null");
                
            _applicationContextFactory = applicationContextFactory;
        }
        #endregion

        #region IProvideProgressInformation

        public event EventHandler<ProgressingEventArgs> Progressing;

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns null only if the token is already cancelled on entry; otherwise it returns the
        /// collected list, which may be empty. Because the token is also passed to StartNew, a
        /// cancellation before the task starts makes the await throw instead of returning.
        /// </summary>
        public async Task<IEnumerable<SpeechImage>> GetSpeechFilesAsync(Type1077Instrument instrument, InstrumentLicenseInformation currentInstrumentLicense, CancellationToken cancellationToken, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(instrument != null, "instrument != null");
            Contract.Requires<ArgumentNullException>(currentInstrumentLicense != null, "currentInstrumentLicense != null");
            Contract.Requires<ArgumentNullException>(eventLog != null, "eventLog != null");

            this._eventLog = eventLog;
            this._cancellationToken = cancellationToken;

            if (this._cancellationToken.IsCancellationRequested)
            {
                return null;
            }

            // Reset before the background work so results from a previous call never leak into
            // this one.
            this._licensedSpeechImages = new List<SpeechImage>();

            await Task.Factory.StartNew(() =>
            {
                // collect required signal files
                var installedModuleList = new string[0];
                if (currentInstrumentLicense.InstalledModules != null)
                {
                    // The zero-width split breaks after every 4 characters, e.g. "GSDEEWEN" gives
                    // "GSDE", "EWEN" and a trailing empty string from the split at the end of the
                    // input, which the loop skips as whitespace.
                    installedModuleList = Regex.Split(currentInstrumentLicense.InstalledModules, @"(?<=\G.{4})", RegexOptions.Singleline);
                }

                if ((installedModuleList == null) || !installedModuleList.Any())
                {
                    // With no installed modules, an empty list is returned after logging Information.
                    EventLogHelper.Add(this._eventLog, EventSeverity.Information, string.Format(Resources.InstrumentConfigurationViewModel_NoLicensesFound, instrument.SerialNumber));
                    return;
                }

                var moduleNames = new StringBuilder().AppendWithSeparator(", ", installedModuleList).ToString();
                EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format(Resources.InstrumentConfigurationViewModel_FoundLicense, moduleNames, instrument.SerialNumber));

                var supportedModules = new string[0];
                if (currentInstrumentLicense.SupportedModules != null)
                {
                    // Each supported entry is 12 characters; only its first 8 are read below: 2
                    // for the module name, 2 for the language and 4 version digits.
                    supportedModules = Regex.Split(currentInstrumentLicense.SupportedModules, @"(?<=\G.{12})", RegexOptions.Singleline);
                }

                // With no supported modules nothing is logged and the caller gets the empty list.
                if ((supportedModules == null) || !supportedModules.Any())
                {
                    return;
                }

                // iterate over the module license strings of the instrument instead giving the SQL-query a collection is the module names;
                // reason: the module name is not enough for requesting a certain file, we need also the language and the version. a "contains"
                // would hit most likely on all versions but the last (if not checked by '>'.
                foreach (var licensedModuleName in installedModuleList)
                {
                    // Cancellation inside the loop stops the task, but the files found so far stay
                    // in the list that is returned.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }

                    if (string.IsNullOrWhiteSpace(licensedModuleName))
                    {
                        continue;
                    }

                    Logger.Debug("Checking if speech module {0} is supported on instrument with serial {1}.", licensedModuleName, instrument.SerialNumber);
                    // check modules of license string how supported modules match this
                    var match = supportedModules.FirstOrDefault(f => f.StartsWith(licensedModuleName));
                    // Unmatched GS and EW codes are skipped without any log entry; every other
                    // unmatched code is reported as an error to both the logger and the event log
                    // before moving on.
                    if (match == null)
                    {
                        // special case version 0 for GS and EW modules
                        if ((String.CompareOrdinal(licensedModuleName.Substring(0, 2), "GS") != 0) &&
                            (String.CompareOrdinal(licensedModuleName.Substring(0, 2), "EW") != 0))
                        {
                            Logger.Error("Speech module {0} on instrument with serial {1} is not supported by its firmware {2}.", licensedModuleName, instrument.SerialNumber, instrument.FirmwareBuildNumber);
                            EventLogHelper.Add(eventLog, EventSeverity.Error, string.Format(Resources.InstrumentConfigurationViewModel_UnsupportedSpeechFile, licensedModuleName, instrument.SerialNumber, instrument.FirmwareBuildNumber));
                        }

                        continue;
                    }

                    // For "GSDE0012…" this yields name "GS", language "DE" and version 12;
                    // non-digit characters in positions 4 to 7 make Convert.ToUInt32 throw.
                    var moduleName = match.Substring(0, 2);
                    var moduleLanguage = match.Substring(2, 2);
                    var moduleVersion = Convert.ToUInt32(match.Substring(4, 4));
                    SpeechImage speechFile;

                    // special value for versions doesn't match by equation
                    if (moduleVersion == 9999)
                    {
                        // Version 9999 accepts any stored version: only name and language are
                        // compared, case-insensitively, and the first record the query yields is
                        // taken.
                        speechFile = this._speechFileRepository.Query(sf => string.Compare(sf.ModuleName, moduleName, true, System.Globalization.CultureInfo.InvariantCulture) == 0 &&
                                                                            string.Compare(sf.Language, moduleLanguage, true, System.Globalization.CultureInfo.InvariantCulture) == 0).FirstOrDefault();

                        // A missing file for a 9999 entry is logged only as Information and Debug. A
                        // missing exact version is logged as Warning and Error.
                        if (speechFile == null)
                        {
                            EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format(Resources.InstrumentConfigurationViewModel_SpeechFileNotAvailable, instrument.SerialNumber, licensedModuleName, match));
                            Logger.Debug("Instrument with serial {0} has a license for speech module {1} but the speech file \"{2}\" isn't on instrument nor in database.", instrument.SerialNumber, licensedModuleName, match);
                        }
                    }
                    else
                    {
                        // Any other version must equal the stored Version exactly, in addition to
                        // the case-insensitive name and language match.
                        speechFile = this._speechFileRepository.Query(sf => string.Compare(sf.ModuleName, moduleName, true, System.Globalization.CultureInfo.InvariantCulture) == 0 &&
                                                                            string.Compare(sf.Language, moduleLanguage, true, System.Globalization.CultureInfo.InvariantCulture) == 0 &&
                                                                            sf.Version == moduleVersion).FirstOrDefault();

                        if (speechFile == null)
                        {
                            EventLogHelper.Add(eventLog, EventSeverity.Warning, string.Format(Resources.InstrumentConfigurationViewModel_SpeechFileNotAvailable, instrument.SerialNumber, licensedModuleName, match));
                            Logger.Error("Instrument with serial {0} has a license for speech module {1} but the speech file \"{2}\" isn't on instrument nor in database.", instrument.SerialNumber, licensedModuleName, match);
                        }
                    }

                    if (speechFile != null)
                    {
                        // The version is zero-padded to four digits, so GS, DE and 12 give
                        // "GSDE0012.DAT"; the name is built only for the log messages.
                        var fileName = string.Format("{0}{1}{2:0000}.DAT", speechFile.ModuleName, speechFile.Language, speechFile.Version);
                        EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format(Resources.InstrumentConfigurationViewModel_QueuedSpeechFileForUpdate, fileName, instrument.SerialNumber));
                        Logger.Debug("Found speech file \"{0}\" in database. Putting speech file \"{0}\" into queue for updates of instrument with serial {1}.", fileName, instrument.SerialNumber);
                        // Only records actually found in the database are queued for the
                        // instrument.
                        this._licensedSpeechImages.Add(speechFile);
                    }
                }
            }, this._cancellationToken);

            // The list is returned even when the background task exited early through one of its
            // returns, so callers see an empty or partial list rather than null.
            return this._licensedSpeechImages;
        }

        #endregion
    }
}
