/*
 * Imports firmware images into the firmware image repository, either from password-protected zip
 * archives found in a folder or from single XML files. Control runs from folder to archive to
 * entry and then to ImportFirmware. ImportFirmware parses the XML and checks the embedded image
 * against its MD5 checksum. It then adds a new record, updates the stored one for the same
 * instrument type and language pack, or skips it. Each outer level writes problems to the passed
 * EventLog and catches its own exceptions, so one bad archive or entry does not stop the rest.
 * Context must be set before any import, because its setter creates the repository.
 */
namespace QuareVel.InstrumentManagement.FirmwareManagement
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml.Linq;
    using Encryption;
    using Events;
    using DataExchange;
    using Extensions;
    using DataPersistence;
    using Ionic.Zip;
    using Logging;
    using PersistenceLayer;
    using UserInterface;
    using QuareVel.Properties;

    [ExcludeFromCodeCoverage]
    public class FirmwareImageImporter : IProvideProgressInformation
    {
        /// <summary>
        /// Search pattern for Directory.GetFiles, so only archives whose names end with
        /// .firmware.ZIP are picked up from the import folder.
        /// </summary>
        private const string FirmwareArchiveFilePattern = "*.firmware.ZIP";
        /// <summary>
        /// Entry and file names must end with this suffix, compared case-insensitively by
        /// IsValidFirmwareFileName.
        /// </summary>
        private const string FirmwareFileSuffix = ".XML";
        /// <summary>
        /// Password that ImportFirmwareArchiveEntry passes to ExtractWithPassword for every entry
        /// of every archive.
        /// </summary>
        private const string FirmwareZipSecret = "<firmware-archive-password>";
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        /// <summary>
        /// Registered with each unit of work assigned to Context before the repository is built on
        /// that unit of work.
        /// </summary>
        private readonly UnitOfWorkFactory<IApplicationModelContext>
            _applicationContextFactory;

        /// <summary>
        /// Stays null until Context is set; ImportFirmware uses it both to look up and to add
        /// firmware images.
        /// </summary>
        private Repository<IApplicationModelContext, FirmwareImage>
            _firmwareImageRepository;

        /// <summary>
        /// Raised once per archive entry, before that entry is imported, and only when a handler is
        /// attached; all events for one archive share one args instance.
        /// </summary>
        public event EventHandler<ProgressingEventArgs> Progressing;

        private UnitOfWork _context;

        /// <summary>
        /// The order in the setter matters: the factory is registered on the new unit of work
        /// before the repository is created from it. A failure is logged and rethrown, and _context
        /// keeps the new value even then.
        /// </summary>
        public UnitOfWork Context
        {
            get { return _context; }
            set
            {
                try
                {
                    _context = value;
                    _context.Register(_applicationContextFactory);
                    _firmwareImageRepository = new Repository<IApplicationModelContext, FirmwareImage>(_context);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "Failure while setting context for plugin {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        /// <summary>
        /// Default wiring uses ApplicationModelContext.Create as the context factory.
        /// </summary>
        public FirmwareImageImporter()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create))
        {
        }

        /// <summary>
        /// Lets callers supply the context factory; a null factory is rejected by the contract.
        /// </summary>
        public FirmwareImageImporter(UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory)
        {
            Contract.Requires<ArgumentNullException>(applicationModelContextFactory != null,
                "applicationModelContextFactory != null");

            _applicationContextFactory = applicationModelContextFactory;
        }

        /// <summary>
        /// Set by ImportAllZippedFirmwareArchives, ImportZippedFirmwareArchive and ImportFirmware
        /// to the log passed to the latest of those calls.
        /// </summary>
        public EventLog EventLog { get; private set; }

        /// <summary>
        /// Imports every matching archive directly in the folder, because GetFiles without a
        /// SearchOption does not search subfolders. A missing folder or a folder without matching
        /// archives adds a warning and returns without importing anything. A broken archive does
        /// not stop the loop, because ImportZippedFirmwareArchive catches its own exceptions.
        /// </summary>
        public void ImportAllZippedFirmwareArchives(String folderName, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(folderName),
                "!String.IsNullOrEmpty(folderName)");
            Contract.Requires<ArgumentNullException>(eventLog != null, "eventLog != null");

            EventLog = eventLog;

            if (!Directory.Exists(folderName))
            {
                EventLogHelper.Add(eventLog, EventSeverity.Warning,
                    String.Format(AppResources.FirmwareImport_ImportFolderMissing, folderName));
                return;
            }

            var files = Directory.GetFiles(folderName, FirmwareArchiveFilePattern);

            if (files == null || !files.Any())
            {
                EventLogHelper.Add(eventLog, EventSeverity.Warning,
                    String.Format(AppResources.FirmwareImport_ImportFilesMissing, folderName));
                return;
            }

            foreach (var file in files)
            {
                if (file != null)
                {
                    ImportZippedFirmwareArchive(file, eventLog);
                }
            }
        }

        /// <summary>
        /// Opens one archive and imports its entries in order, reporting progress for each entry. A
        /// missing file, an archive without entries, or any exception while reading ends with a
        /// warning in the event log. Exceptions are logged and not rethrown.
        /// </summary>
        public void ImportZippedFirmwareArchive(String zippedFirmwareArchiveFileName, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(zippedFirmwareArchiveFileName),
                "!String.IsNullOrEmpty(zippedFirmwareArchiveFileName)");
            Contract.Requires<ArgumentNullException>(eventLog != null, "eventLog != null");

            EventLog = eventLog;

            try
            {
                if (!File.Exists(zippedFirmwareArchiveFileName))
                {
                    EventLogHelper.Add(eventLog, EventSeverity.Warning,
                        String.Format(AppResources.FirmwareImport_FirmwareFileMissing, zippedFirmwareArchiveFileName));
                    return;
                }

                // The using block disposes the archive after all of its entries are processed.
                using (var zip = ZipFile.Read(zippedFirmwareArchiveFileName))
                {

                if (zip == null)
                {
                    EventLogHelper.Add(eventLog, EventSeverity.Warning,
                        String.Format(AppResources.FirmwareImport_ArchiveReadFailure, zippedFirmwareArchiveFileName));
                    return;
                }

                if (zip.Entries == null || !zip.Entries.Any())
                {
                    EventLogHelper.Add(eventLog, EventSeverity.Warning,
                        String.Format(AppResources.FirmwareImport_ArchiveWithoutFirmwareFiles,
                            zippedFirmwareArchiveFileName));
                    return;
                }

                // The total step count is the number of entries, including directories and entries
                // that will later be skipped by name.
                var progressEventArgs =
                    new ProgressingEventArgs(zip.Entries.Count)
                    {
                        OverallStepDescription = AppResources.FirmwareImport_Progress_ImportingFirmwareFiles
                    };

                foreach (var entry in zip.Entries)
                {
                    InformProgressListeners(progressEventArgs, progressEventArgs.CurrentStep++,
                        String.Format(AppResources.FirmwareImport_Progress_ImportFirmwareFile, entry));

                    // The return value is ignored, because the entry import has already written
                    // any failure to the event log.
                    ImportFirmwareArchiveEntry(entry, eventLog);
                }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failure while loading firmware archive {0}.", zippedFirmwareArchiveFileName);

                EventLogHelper.Add(eventLog, EventSeverity.Warning,
                    String.Format(AppResources.FirmwareImport_InvalidFirmwareInArchive, zippedFirmwareArchiveFileName));
            }
        }

        /// <summary>
        /// Returns false for directory entries, for names without the .XML suffix, and for any
        /// failure. Returns true once the entry was extracted, even if it was empty and nothing was
        /// imported. Exceptions from extraction or from ImportFirmware are caught here, logged and
        /// turned into a warning.
        /// </summary>
        public bool ImportFirmwareArchiveEntry(ZipEntry zippedFirmwareEntry, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(zippedFirmwareEntry != null, "zippedFirmwareEntry != null");
            Contract.Requires<ArgumentNullException>(eventLog != null, "eventLog != null");

            try
            {
                if (zippedFirmwareEntry.IsDirectory)
                {
                    return false;
                }

                if (!IsValidFirmwareFileName(zippedFirmwareEntry.FileName))
                {
                    Logger.Info("Skipping firmware file {0} in firmware archive.", zippedFirmwareEntry.FileName);
                    return false;
                }

                // The entry is extracted completely into memory, so the whole XML image is held at
                // once.
                using (var extractedStream = new MemoryStream())
                {
                    zippedFirmwareEntry.ExtractWithPassword(extractedStream, FirmwareZipSecret);

                    if (extractedStream.Length > 0)
                    {
                        // Extraction leaves the position at the end of the stream; rewinding lets
                        // XDocument.Load read from the start.
                        if (extractedStream.CanSeek)
                        {
                            extractedStream.Position = 0;
                        }
                        ImportFirmware(extractedStream, eventLog);
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failure while importing firmware image {0} from archive.", zippedFirmwareEntry);

                EventLogHelper.Add(eventLog, EventSeverity.Warning,
                    String.Format(AppResources.FirmwareImport_ImportFirmwareFromArchiveFailed, zippedFirmwareEntry));
                return false;
            }
        }

        /// <summary>
        /// Imports a loose XML firmware file from disk and applies the same name check as for
        /// archive entries. For example, update.xml passes, while update.xml.bak is skipped and
        /// returns false. Read or import errors become a warning and return false.
        /// </summary>
        public bool ImportFirmwareFile(String firmwareFileName, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(firmwareFileName != null, "firmwareFileName != null");
            Contract.Requires<ArgumentNullException>(eventLog != null, "eventLog != null");

            if (!IsValidFirmwareFileName(firmwareFileName))
            {
                Logger.Info("Skipping firmware file {0} because of an invalid file name.", firmwareFileName);
                return false;
            }

            try
            {
                using (var firmwareFile = File.OpenRead(firmwareFileName))
                {
                    ImportFirmware(firmwareFile, eventLog);
                }
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failure while reading firmware file {0}.", firmwareFileName);

                EventLogHelper.Add(eventLog, EventSeverity.Warning,
                    String.Format(AppResources.FirmwareImport_ErrorReadingFirmwareImage, firmwareFileName));
                return false;
            }
        }

        /// <summary>
        /// Parses one firmware XML document and stores it. First it builds a FirmwareImage from the
        /// Firmware element. It decodes the image only if its MD5 matches CheckSum. It then adds,
        /// updates or skips the image against the stored one with the same instrument type
        /// signature and language pack. Unlike its callers, it rethrows after logging, so the
        /// caller decides whether to continue.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
            Justification = "Necessary complexity for deserialization of firmware image.")]
        public void ImportFirmware(Stream firmwareImageStream, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(firmwareImageStream != null, "firmwareImageStream != null");
            Contract.Requires<ArgumentNullException>(eventLog != null, "eventLog != null");

            EventLog = eventLog;

            try
            {
                var firmware = XDocument.Load(firmwareImageStream);
                // All element lookups use the root element's namespace, so the Firmware element
                // and its children must share that namespace.
                var ns = firmware.Root.Name.Namespace;
                var dataElement = firmware.SafeElement(ns + "Firmware");

                var urgentBelowVersionValue = dataElement.SafeElement(ns + "UrgentBelow").Value;
                // An empty UrgentBelow value gives 0, while "42" parses to 42. BuildNumber below
                // has no such default, so an empty value there throws.
                var urgentBelow = String.IsNullOrEmpty(urgentBelowVersionValue)
                    ? 0
                    : Int64.Parse(urgentBelowVersionValue);

                // A malformed Guid, date or number throws while this object is built, and the
                // exception reaches the catch below.
                var firmwareImage = new FirmwareImage
                {
                    InstrumentTypeSignature = new Guid(dataElement.SafeElement(ns + "InstrumentType").Value),
                    Date = DateTime.Parse(dataElement.SafeElement(ns + "Date").Value),
                    CheckSum = dataElement.SafeElement(ns + "CheckSum").Value,
                    Version = dataElement.SafeElement(ns + "Version").Value,
                    LanguagePack = dataElement.SafeElement(ns + "LanguagePack").SafeAttribute("ID").Value,
                    Languages = GetLanguages(dataElement.SafeElement(ns + "LanguagePack")),
                    BuildNumber = Int64.Parse(dataElement.SafeElement(ns + "BuildNumber").Value),
                    UrgentBelow = urgentBelow,
                    FirmwareImageBlob = new FirmwareImageBlob()
                };

                // Returns an empty array when the image element is absent or its checksum does not
                // match, and the emptiness check below treats that as empty firmware.
                var firmwareImageContent = GetFirmwareImageFromXElement(firmwareImage.CheckSum,
                    dataElement.SafeElement(ns + "Image"));
                // The name is used only in event log messages.
                var instrumentName = InstrumentSignatures.GetInstrumentTypeName(firmwareImage.InstrumentTypeSignature);

                if (firmwareImageContent == null || firmwareImageContent.Length == 0)
                {
                    EventLogHelper.Add(eventLog, EventSeverity.Information,
                        String.Format(AppResources.FirmwareImport_SkippingEmptyFirmware, firmwareImage.InternalName));
                    return;
                }


                // The lookup key is the instrument type signature plus the language pack, compared
                // ordinally and ignoring case, so "DE" matches a stored "de". If several records
                // match, the first one wins.
                var existingFirmwareImage =
                    _firmwareImageRepository.Query(fw => fw.InstrumentTypeSignature == firmwareImage.InstrumentTypeSignature)
                        .FirstOrDefault(
                            f =>
                                String.Compare(f.LanguagePack, firmwareImage.LanguagePack,
                                    StringComparison.OrdinalIgnoreCase) == 0);

                if (existingFirmwareImage == null) // New firmware image
                {
                    firmwareImage.FirmwareImageBlob.Image = firmwareImageContent;

                    // Only a new image is added as a whole object; the update branch below copies
                    // fields onto the stored record instead.
                    _firmwareImageRepository.Add(firmwareImage);

                    EventLogHelper.Add(eventLog, EventSeverity.Information,
                        String.Format(AppResources.FirmwareImport_AddedNewFirmware, instrumentName,
                            firmwareImage.BuildNumber,
                            firmwareImage.LanguagePack));
                }
                else if (firmwareImage.BuildNumber > existingFirmwareImage.BuildNumber ||
                         firmwareImage.BuildNumber == existingFirmwareImage.BuildNumber &&
                         firmwareImage.UrgentBelow > (existingFirmwareImage.UrgentBelow ?? 0))
                {
                    // Reached when the incoming build is newer, or when it is the same build with
                    // a higher UrgentBelow, where a null stored UrgentBelow counts as 0. For
                    // example, a stored build 120 with no UrgentBelow is replaced by an incoming
                    // build 120 with UrgentBelow 5, while an incoming build 119 is skipped.
                    // InstrumentTypeSignature and LanguagePack are not copied, because they are
                    // the lookup key.
                    existingFirmwareImage.Date = firmwareImage.Date;
                    existingFirmwareImage.CheckSum = firmwareImage.CheckSum;
                    existingFirmwareImage.Version = firmwareImage.Version;
                    existingFirmwareImage.Languages = firmwareImage.Languages;
                    existingFirmwareImage.BuildNumber = firmwareImage.BuildNumber;
                    existingFirmwareImage.UrgentBelow = firmwareImage.UrgentBelow;
                    existingFirmwareImage.FirmwareImageBlob.Image = firmwareImageContent;

                    EventLogHelper.Add(eventLog, EventSeverity.Information,
                        String.Format(AppResources.FirmwareImport_AddedFirmware, instrumentName,
                            firmwareImage.BuildNumber,
                            firmwareImage.LanguagePack));
                }
                else
                {
                    // Reached for an older build, or for the same build without a higher
                    // UrgentBelow; the stored record is left unchanged.
                    EventLogHelper.Add(eventLog, EventSeverity.Information,
                        String.Format(AppResources.FirmwareImport_SkippedFirmware, instrumentName,
                            firmwareImage.BuildNumber,
                            firmwareImage.LanguagePack));
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failure while importing firmware.");

                EventLogHelper.Add(eventLog, EventSeverity.Warning,
                    AppResources.FirmwareImageImporter_ImportFirmwareFailure);

                // The rethrow lets ImportFirmwareArchiveEntry and ImportFirmwareFile report the
                // failure and return false.
                throw;
            }
        }

        /// <summary>
        /// Builds the Languages value from the text of every child element of the LanguagePack
        /// element, appended with a comma separator; the pack ID comes from its attribute instead.
        /// </summary>
        private static String GetLanguages(XContainer element)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendWithSeparator(",", element.Elements().Select(e => e.Value).ToArray());
            return stringBuilder.ToString();
        }

        /// <summary>
        /// The MD5 is computed over the Base64 text as it appears in the XML, not over the decoded
        /// bytes, and is compared to checkSum ignoring case. On a match the text is decoded.
        /// Otherwise an empty array is returned, so a mismatched image is reported as empty
        /// firmware rather than as an error. Invalid Base64 with a matching checksum throws a
        /// FormatException.
        /// </summary>
        private static Byte[] GetFirmwareImageFromXElement(String checkSum, XElement xmlImageElement)
        {
            var image = new Byte[0];

            if (xmlImageElement == null)
            {
                return image;
            }

            var xmlImageContent = xmlImageElement.Value;
            var imageContentCheckSum = MD5Engine.GetMD5Hash(xmlImageContent);

            if (xmlImageContent != null &&
                String.Compare(imageContentCheckSum, checkSum, StringComparison.OrdinalIgnoreCase) == 0)
            {
                image = Convert.FromBase64String(xmlImageContent);
            }
            return image;
        }

        /// <summary>
        /// Both sides are upper-cased, so "Fw.xml" and "FW.XML" both pass, while null or empty
        /// names fail.
        /// </summary>
        private static bool IsValidFirmwareFileName(String firmwareFileName)
        {
            if (String.IsNullOrEmpty(firmwareFileName) ||
                !firmwareFileName.ToUpper().EndsWith(FirmwareFileSuffix.ToUpper()))
                return false;
            return true;
        }

        /// <summary>
        /// Does nothing when there are no subscribers. Otherwise it writes the step and its
        /// description into the shared args and raises Progressing synchronously on the calling
        /// thread.
        /// </summary>
        private void InformProgressListeners(ProgressingEventArgs args, int currentStep, String stepDescription)
        {
            if (Progressing != null)
            {
                args.CurrentStep = currentStep;
                args.CurrentStepDescription = stepDescription;

                Progressing(this, args);
            }
        }
    }
}
