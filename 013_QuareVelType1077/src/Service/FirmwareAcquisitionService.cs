/*
 * Finds stored firmware images for an instrument type and language pack, decides whether an
 * instrument should receive a newer build, and reports which languages a device and pack
 * combination supports. Lookups go through a repository that the Context setter builds over the
 * assigned unit of work, so Context must be set before any query. GetNewInstrumentFirmwareAsync
 * runs GetLatestFirmware on a separate task and keeps the result only when it is newer.
 * GetSupportedFirmwareLanguages reads the latest image's language list and falls back to fixed
 * per-pack tables when that list yields nothing.
 */
namespace QuareVel.Type1077.Service
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Diagnostics.Contracts;
    using System.Threading.Tasks;

    using QuareVel.DataPersistence;
    using QuareVel.InstrumentManagement;
    using QuareVel.InstrumentManagement.FirmwareManagement;
    using QuareVel.Events;
    using QuareVel.Logging;
    using QuareVel.PersistenceLayer;

    #endregion

    public class FirmwareAcquisitionService
    {
        #region Public Properties

        /// <summary>
        /// Assigning this is what makes the query methods usable, because _firmwareRepository stays
        /// null until the setter has run.
        /// </summary>
        public UnitOfWork Context
        {
            get
            {
                return this._context;
            }

            set
            {
                try
                {
                    // If Register or the repository constructor throws, _context already holds the
                    // new value; the failure is logged with the class name and rethrown.
                    this._context = value;
                    this._context.Register(this._applicationModelContextFactory);
                    this._firmwareRepository = new Repository<IApplicationModelContext, FirmwareImage>(this._context);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Failure while setting context for plugin {0}.", this.GetType().Name);
                    throw;
                }
            }
        }

        #endregion

        #region Private Fields

        #region Logger

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        #endregion

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Uses ApplicationModelContext.Create as the context source for the factory.
        /// </summary>
        public FirmwareAcquisitionService()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create))
        {
        }

        /// <summary>
        /// Only stores the factory; nothing is queried until Context is set.
        /// </summary>
        public FirmwareAcquisitionService(UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory)
        {
            Contract.Requires<ArgumentNullException>(applicationModelContextFactory != null, "applicationModelContextFactory != null");
            this._applicationModelContextFactory = applicationModelContextFactory;
        }

        public async Task<FirmwareImage> GetNewInstrumentFirmwareAsync(
            Type1077Instrument instrument,
            CancellationToken cancellationToken,
            EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(instrument != null, "instrument != null");
            Contract.Requires<ArgumentNullException>(eventLog != null, "eventLog != null");
            // The token is passed to the task constructor, so it is checked only before the
            // delegate starts; the lookup itself never checks it.
            this._cancellationToken = cancellationToken;
            // A missing type signature or a blank language pack returns null with no query, the
            // same result as "no newer firmware".
            if (instrument.InstrumentTypeSignature == null || string.IsNullOrWhiteSpace(instrument.LanguagePackName))
            {
                return null;
            }

            FirmwareImage nextFirmwareImage = null;
            Task task = new Task(
                () =>
                {
                    try
                    {
                        var latestFirmware = this.GetLatestFirmware(instrument.InstrumentTypeSignature, instrument.LanguagePackName);
                        if (latestFirmware != null)
                        {
                            // Example: latest build 12 and instrument build 10 returns the image;
                            // builds 12 and 12 leave the result null.
                            if (latestFirmware.BuildNumber > instrument.FirmwareBuildNumber)
                            {
                                nextFirmwareImage = latestFirmware;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is rethrown, so it surfaces to the caller through the
                        // await.
                        Logger.Error(ex, "Failure while getting new firmware");
                        throw;
                    }
                },
                this._cancellationToken);

            task.Start();
            await task;

            return nextFirmwareImage;
        }
        

        /// <summary>
        /// Returns the highest-build image whose type signature matches and whose language pack
        /// matches case-insensitively, or null if none match.
        /// </summary>
        public FirmwareImage GetLatestFirmware(Guid deviceSignature, string languagePackName)
        {
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(languagePackName), "!String.IsNullOrEmpty(languagePackName)");

            var requestedLanguagePackName = languagePackName;
            // Pack names in this replacement set are looked up as "EN" instead of their own name.
            if (Signatures.PathLanguagePackAllReplacements.Contains(languagePackName))
            {
                requestedLanguagePackName = "EN";
            }

            // Search for matching firmware
            var possibleFirmware = this._firmwareRepository.Query(f => f.InstrumentTypeSignature == deviceSignature)
                .AsEnumerable()
                .Where(f => String.Compare(f.LanguagePack, requestedLanguagePackName, StringComparison.OrdinalIgnoreCase) == 0);

            FirmwareImage latestFirmware = null;
            // The signature filter runs in the query, the language filter in memory after
            // AsEnumerable, so Any, Max and First each enumerate the result again. Example: builds
            // 3, 7 and 7 give a maximum of 7, and First returns whichever 7 comes first.
            if (possibleFirmware != null && possibleFirmware.Any())
            {
                // get the latest build number
                var bestBuildNumber = possibleFirmware.Max(f => f.BuildNumber);

                // ReSharper disable once PossibleMultipleEnumeration
                latestFirmware = possibleFirmware.First(f => f.BuildNumber == bestBuildNumber);
            }

            return latestFirmware;
        }

        /// <summary>
        /// Always returns a list; it is empty when no image has languages and the device is in
        /// neither known family.
        /// </summary>
        public IEnumerable<string> GetSupportedFirmwareLanguages(Guid deviceSignature, string languagePackName)
        {
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(languagePackName), "!String.IsNullOrEmpty(languagePackName)");

            var supportedLanguages = new List<string>();
            // The original pack name is passed on, so the "EN" replacement affects only the
            // lookup, while the fallback tables below still switch on the caller's name.
            var latestFirmware = this.GetLatestFirmware(deviceSignature, languagePackName);
            if (latestFirmware != null)
            {
                // Empty entries are dropped; the rest are taken exactly as split, with no trimming.
                // For example, "en, de" yields "en" and " de".
                var firmwareLanguages = latestFirmware.Languages.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (firmwareLanguages.Any())
                {
                    supportedLanguages.AddRange(firmwareLanguages);
                }
            }

            // The tables apply only when there is no image or its language string split into
            // nothing, such as "" or ",,".
            if (!supportedLanguages.Any())
            {
                if (deviceSignature == Signatures.GnoAccuScreenFeatureGeneration1 || deviceSignature == Signatures.GnoAccuScreenBasicGeneration1)
                {
                    // Matching uses ToUpper, so "ceu" selects the CEU list; any unlisted pack gets
                    // the same list as CEU.
                    switch (languagePackName.ToUpper())
                    {
                        #region GPM1
                        case "NEU":
                            supportedLanguages.AddRange(new[] { "en-US", "da", "sv", "fi", "no" });
                            break;

                        case "CEU":
                            supportedLanguages.AddRange(new[] { "en", "de", "tr", "nl" });
                            break;

                        case "SEU":
                            supportedLanguages.AddRange(new[] { "en-US", "fr", "it", "es", "pt" });
                            break;

                        case "SEU2":
                            supportedLanguages.AddRange(new[] { "en-US", "el" });
                            break;

                        case "EEU":
                            supportedLanguages.AddRange(new[] { "en-US", "ru", "pl", "ro", "hu" });
                            break;

                        case "MEA":
                            supportedLanguages.AddRange(new[] { "en-US", "fa", "ar" });
                            break;

                        case "ASIA":
                            supportedLanguages.AddRange(new[] { "en-US", "zh-CHS" });
                            break;

                        case "ASIA2":
                            supportedLanguages.AddRange(new[] { "en-US", "ja" });
                            break;

                        case "PERSIA":
                            supportedLanguages.AddRange(new[] { "en-US", "fa" });
                            break;
                        #endregion
                        default:
                            supportedLanguages.AddRange(new[] { "en", "de", "tr", "nl" });
                            break;
                    }
                }
                else if (InstrumentSignatures.PathSignatures.Contains(deviceSignature))
                {
                    // Any pack not listed here gets the EU1 list.
                    switch (languagePackName.ToUpper())
                    {
                        case "EU1": supportedLanguages.AddRange(new[] { "en", "de", "it", "es", "fr" });         break;
                        case "L01": supportedLanguages.AddRange(new[] { "en", "de", "es", "pt" });               break;
                        case "L02": supportedLanguages.AddRange(new[] { "en", "de", "el", "tr" });               break;
                        case "L03": supportedLanguages.AddRange(new[] { "en", "de", "fr", "fa" });               break;
                        case "L04": supportedLanguages.AddRange(new[] { "en", "de", "bn" });                     break;
                        case "L05": supportedLanguages.AddRange(new[] { "en", "de", "ru", "pl" });               break;
                        default:    supportedLanguages.AddRange(new[] { "en", "de", "it", "es", "fr" });         break;
                    }
                }
            }

            return supportedLanguages;
        }

        #endregion

        #region Public Methods

        #region Private Fields

        /// <summary>
        /// Supplied once at construction and registered with every unit of work assigned through
        /// Context.
        /// </summary>
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationModelContextFactory;

        /// <summary>
        /// Rebuilt each time Context is set, always over the newest unit of work.
        /// </summary>
        private Repository<IApplicationModelContext, FirmwareImage> _firmwareRepository;

        private UnitOfWork _context;
        /// <summary>
        /// Overwritten by each GetNewInstrumentFirmwareAsync call, so overlapping calls share the
        /// last token stored.
        /// </summary>
        private CancellationToken _cancellationToken;

        #endregion

        #endregion
    }
}
