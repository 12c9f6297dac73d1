/*
 * Loads speech files (entries ending in .DAT) from password-protected ZIP archives into a
 * repository of SpeechImage records, keeping only the newest version for each module and language.
 * Callers must set Context before any import, because its setter builds the repository every
 * import uses and Import saves through it after each entry. An archive can come from a folder, a
 * file path or a stream; each route opens a ZipFile and passes it to Import. Import walks the
 * entries, reports progress through Progressing and calls ImportZippedSpeechFile for each entry.
 * Outcomes go to the event log passed in, which each public method also stores in EventLog.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using Ionic.Zip;
using QuareVel.DataExchange;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;
using QuareVel.Properties;
using QuareVel.UserInterface;

namespace QuareVel.InstrumentManagement.SpeechFileManagement
{
    public class SpeechDataImporter : IProvideProgressInformation
    {
        /// <summary>
        /// One logger shared by all instances, used for failures and skipped entries alongside the
        /// caller's event log.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        private const string FirmwareArchiveFilePattern = "*.firmware.ZIP"; //new update file extension
        private const string SpeechArchiveFilePattern = "*.speech.ZIP"; //old update file extension
        /// <summary>
        /// Import compares this suffix case-insensitively by upper-casing both sides, so entries
        /// ending in .dat or .Dat also qualify.
        /// </summary>
        private const string SpeechFileSuffix = ".DAT";
        /// <summary>
        /// Every entry is extracted with this password. An entry encrypted with a different
        /// password makes extraction throw, and when the extraction runs inside Import, the
        /// per-entry catch records that throw as a failed file.
        /// </summary>
        private const string SpeechFilePassword = "<speech-archive-password>";

        /// <summary>
        /// Every unit of work assigned to Context registers this factory, and the constructor's
        /// contract keeps it non-null.
        /// </summary>
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;

        /// <summary>
        /// This stays null until Context is set. ImportZippedSpeechFile queries, adds and deletes
        /// through it.
        /// </summary>
        private Repository<IApplicationModelContext, SpeechImage> _instrumentSpeechFileRepository;

        private UnitOfWork _context;
        public UnitOfWork Context
        {
            get { return _context; }
            // Assigning a context also replaces the repository, so later queries run against the
            // new unit of work. _context is updated before Register runs, so if Register fails
            // (including on a null value) the failure is logged and rethrown with _context already
            // holding the new value.
            set
            {
                try
                {
                    _context = value;

                    _context.Register(_applicationContextFactory);

                    _instrumentSpeechFileRepository = new Repository<IApplicationModelContext, SpeechImage>(_context);
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex, "Failure while setting context for plugin {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        /// <summary>
        /// Raised before each speech entry is imported. The same ProgressingEventArgs instance is
        /// passed every time, with its step fields overwritten.
        /// </summary>
        public event EventHandler<ProgressingEventArgs> Progressing;
        /// <summary>
        /// Holds the log from the most recent public import call, because each public method
        /// overwrites it.
        /// </summary>
        public EventLog EventLog { get; private set; }

        public SpeechDataImporter()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create)) { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="applicationModelContextFactory">The unit of work factory to use to retrieve the application context. Cannot be <see langword="null"/>.</param>
        public SpeechDataImporter(UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory)
        {
            Contract.Requires<ArgumentNullException>(applicationModelContextFactory != null);

            _applicationContextFactory = applicationModelContextFactory;
        }

        /// <summary>
        /// Imports all zipped speech archive from a folder into the speech file archive
        /// </summary>
        /// <param name="folderName">The foldername to use</param>
        /// <param name="eventLog">The event log to use</param>
        /// <exception cref="ArgumentNullException">Thrown when a required argument is missing.</exception>
        public void ImportAllZippedSpeechArchives(string folderName, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(folderName));
            Contract.Requires<ArgumentNullException>(eventLog != null);

            EventLog = eventLog;

            // A missing folder only produces a warning, and the method returns without touching
            // the repository.
            if (!Directory.Exists(folderName))
            {
                EventLogHelper.Add(eventLog, EventSeverity.Warning, string.Format(AppResources.SpeechDataImport_ImportFolderMissing, folderName), null);
                return;
            }

            /*
             * new update package uses FirmwareArchiveFilePattern -> *.firmware.zip
             * old update package uses SpeechArchiveFilePattern -> *.speech.zip
             */

            var speechArchiveFiles = new List<string>();

            // Firmware archives are collected before speech-only archives, so they are imported
            // first.
            var firmwareArchiveFiles = Directory.GetFiles(folderName, FirmwareArchiveFilePattern);
            if (firmwareArchiveFiles != null && firmwareArchiveFiles.Any())
            {
                speechArchiveFiles.AddRange(firmwareArchiveFiles);
            }

            var speechOnlyArchiveFiles = Directory.GetFiles(folderName, SpeechArchiveFilePattern);
            if (speechOnlyArchiveFiles != null && speechOnlyArchiveFiles.Any())
            {
                speechArchiveFiles.AddRange(speechOnlyArchiveFiles);
            }

            // A warning is logged and the method stops if neither file pattern matched anything in
            // the folder.
            if (speechArchiveFiles == null || !speechArchiveFiles.Any())
            {
                EventLogHelper.Add(eventLog, EventSeverity.Warning, string.Format(AppResources.SpeechDataImport_FolderWithoutSpeechFiles, folderName), null);
                return;
            }
            // Each archive is imported on its own. The path overload of ImportZippedSpeechArchive
            // catches all of its exceptions, so one unreadable archive does not stop the rest.
            foreach (var speechImportFile in speechArchiveFiles)
            {
                if (speechImportFile != null)
                {
                    ImportZippedSpeechArchive(speechImportFile, eventLog);
                }
            }
        }

        /// <summary>
        /// Imports a zipped speech archive into the speech file archive
        /// </summary>
        /// <param name="speechImportFile">The file to import</param>
        /// <param name="eventLog">The event log to use</param>
        /// <exception cref="ArgumentNullException">Thrown when a required argument is missing.</exception>
        public void ImportZippedSpeechArchive(string speechImportFile, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(speechImportFile));
            Contract.Requires<ArgumentNullException>(eventLog != null);

            EventLog = eventLog;

            try
            {
                if (!File.Exists(speechImportFile))
                {
                    EventLogHelper.Add(eventLog, EventSeverity.Warning, string.Format(AppResources.SpeechDataImport_SpeechFileMissing, speechImportFile), null);
                }

                // Read the zip file.
                using (var zipFile = ZipFile.Read(speechImportFile))
                {

                // The using block disposes the archive when Import returns, so every entry is
                // extracted while the archive is still open.
                if (zipFile == null)
                {
                    EventLogHelper.Add(eventLog, EventSeverity.Warning, string.Format(AppResources.SpeechDataImport_ArchiveReadError, speechImportFile), null);
                    return;
                }
                // An archive with no entries produces a warning instead of an exception.
                if (zipFile.Entries == null || !zipFile.Entries.Any())
                {
                    EventLogHelper.Add(eventLog, EventSeverity.Warning, string.Format(AppResources.SpeechDataImport_ArchiveWithoutSpeechFiles, speechImportFile), null);
                    return;
                }

                Import(zipFile, eventLog);
                }
            }
            catch (System.Exception ex)
            {
                // Any exception from reading or importing this archive ends here, including
                // failures Import rethrows. It is logged with the file name, written as a warning
                // and not rethrown.
                Logger.Error(ex, AppResources.SpeechDataImport_ArchiveFileReadError, speechImportFile);
                EventLogHelper.Add(eventLog, EventSeverity.Warning, string.Format(AppResources.SpeechDataImport_ArchiveFileReadError, speechImportFile), null);
            }
        }

        /// <summary>
        /// Imports a zipped speech archive into the speech file archive
        /// </summary>
        /// <param name="speechFilesArchive">The speech file archive</param>
        /// <param name="eventLog">The event log to use</param>
        /// <returns><see langword="true"/> iff the speech file archive could be imported successfully.</returns>
        /// <exception cref="ArgumentNullException">Thrown when a required argument is missing.</exception>
        public bool ImportZippedSpeechArchive(Stream speechFilesArchive, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(speechFilesArchive != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);

            EventLog = eventLog;

            try
            {
                var zipFile = ZipFile.Read(speechFilesArchive);

                if (zipFile == null)
                {
                    EventLogHelper.Add(eventLog, EventSeverity.Warning, AppResources.SpeechDataImport_ArchiveFileError, null);
                    return false;
                }
                if (zipFile.Entries == null || !zipFile.Entries.Any())
                {
                    EventLogHelper.Add(eventLog, EventSeverity.Warning, AppResources.SpeechDataImport_ArchiveWithoutSpeechFile, null);
                    return false;
                }

                // A true result only means the archive was read and its entries were walked.
                // Import logs skipped, empty or failing entries without changing this result.
                Import(zipFile, eventLog);

                return true;
            }
            catch (System.Exception ex)
            {
                // Failures reach the caller as false plus a warning, not as an exception.
                Logger.Error(ex, "Failure while loading speech files archive.");
                EventLogHelper.Add(eventLog, EventSeverity.Warning, AppResources.SpeechDataImport_SpeechFileReadError, null);
                return false;
            }
        }

        /// <summary>
        /// Imports a single zipped speech file into the speech file archive and removes outdated versions of it.
        /// </summary>
        /// <exception cref="BadPasswordError">Thrown when the entry has encryption, but there is no password set, or the wrong password is set.</exception>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="zipEntry"/> is <see langword="null"/>.</exception>
        /// <param name="zipEntry">The entry to import.</param>
        /// <param name="eventLog">The event log to use</param>
        /// <returns>True if import was successful, false if not.</returns>
        public bool ImportZippedSpeechFile(ZipEntry zipEntry, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(zipEntry != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);

            EventLog = eventLog;

            // Fewer than 12 characters cannot hold two module characters, two language characters,
            // four version digits and the four-character suffix. Such an entry is logged as an
            // error and not imported.
            if (zipEntry.FileName == null || zipEntry.FileName.Length < 12)
            {
                EventLogHelper.Add(eventLog, EventSeverity.Error, string.Format(AppResources.SpeechDataImporter_ImportSpeechFile_InvalidFileNameLength, zipEntry.FileName), null);
                return false;
            }

            // Only the last path segment is parsed. For example, "ABDE0012.DAT" gives module "AB",
            // language "DE" and version 12.
            var fileName = Path.GetFileName(zipEntry.FileName);

            var newSpeechFileModuleName = fileName.Substring(0, 2);
            var newSpeechFileLanguage = fileName.Substring(2, 2);
            // Convert.ToInt64 throws FormatException when the four characters are not a number,
            // and the exception leaves this method.
            var newSpeechFileVersion = Convert.ToInt64(fileName.Substring(4, 4));

            // Stored versions older than the new one are collected here but deleted only after the
            // new image has been added.
            var obsoleteSpeechFiles =
                _instrumentSpeechFileRepository.Query(sf => sf.ModuleName == newSpeechFileModuleName
                                                            && sf.Language == newSpeechFileLanguage
                                                            && sf.Version < newSpeechFileVersion).ToList();


            // Any stored image with the same module and language and an equal or higher version
            // wins. Importing version 12 is skipped with an informational entry and returns false
            // when 12 or 15 is stored; when only 10 is stored, the import proceeds and 10 lands in
            // the obsolete list.
            if (
                _instrumentSpeechFileRepository.Query(sf => sf.ModuleName == newSpeechFileModuleName
                                                            && sf.Language == newSpeechFileLanguage
                                                            && sf.Version >= newSpeechFileVersion).ToList().Any())
            {
                // Skip this file when it is not newer than the currently stored ones
                EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format(AppResources.SpeechDataImport_SkippedObsoleteSpeechFile, fileName), null);
                return false;
            }

            var added = false;
            using (MemoryStream extractedFileStream = new MemoryStream())
            {
                // The entry is decrypted into memory. If the extraction comes out empty, nothing
                // is added, the method returns false and older versions stay in place.
                zipEntry.ExtractWithPassword(extractedFileStream, SpeechFilePassword);
                if (extractedFileStream.Length > 0)
                {
                    //reset position before accessing data
                    if (extractedFileStream.CanSeek)
                    {
                        extractedFileStream.Position = 0;
                    }

                    // The record and its blob get fresh objects and a new Id. Import calls
                    // Context.Save after each entry.
                    var speechFileToAdd = new SpeechImage()
                    {
                        Id = Guid.NewGuid(),
                        ModuleName = newSpeechFileModuleName,
                        Language = newSpeechFileLanguage,
                        Version = newSpeechFileVersion,
                        Created = DateTime.Now,
                        Modified = DateTime.Now,
                        SpeechImageBlob = new SpeechImageBlob()
                    };
                    speechFileToAdd.SpeechImageBlob.Image = extractedFileStream.ToArray();
                    _instrumentSpeechFileRepository.Add(speechFileToAdd);

                    EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format(AppResources.SpeechDataImporter_AddedSpeechFile, zipEntry.FileName), null);
                    added = true;
                }
            }

            // Remove all obsolete speech files.
            if (added && obsoleteSpeechFiles != null && obsoleteSpeechFiles.Any())
            {
                foreach (var obsoleteSpeechFile in obsoleteSpeechFiles)
                {
                    // A file name is rebuilt for the log, and the {2:0000} format pads the version
                    // to four digits, so module AB, language DE and version 12 give
                    // "ABDE0012.dat".
                    var speechFileName = string.Format("{0}{1}{2:0000}.dat", obsoleteSpeechFile.ModuleName, obsoleteSpeechFile.Language,
                                                       obsoleteSpeechFile.Version);
                    // Each deletion has its own try, so a failed delete is logged as a warning,
                    // the remaining obsolete images are still removed and the method still returns
                    // true.
                    try
                    {
                        _instrumentSpeechFileRepository.Delete(obsoleteSpeechFile);
                        EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format(AppResources.SpeechDataImporter_RemovedOutdatedSpeechFile, speechFileName), null);
                    }
                    catch (System.Exception ex)
                    {
                        Logger.Error(ex, "Failure while removing old speech image {0}", obsoleteSpeechFile.Id);
                        EventLogHelper.Add(eventLog, EventSeverity.Warning, string.Format(AppResources.SpeechDataImporter_RemoveOutdatedSpeechFileFailure, speechFileName), null);
                    }
                }
            }

            return added;
        }

        public void Import(ZipFile zipFile, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(zipFile != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);

            EventLog = eventLog;

            if (zipFile.Entries == null || !zipFile.Entries.Any())
            {
                // When the ZipFile has no Name, the message falls back to a resource text.
                EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format(AppResources.SpeechDataImporter_EmptySpeechArchive, zipFile.Name ?? AppResources.SpeechDataImporter_SpeechFile_InternalFileName), null);
                return;
            }

            try
            {
                // The total number of steps is the archive's raw entry count, including
                // directories and entries that do not end in .DAT.
                var progressArgs = new ProgressingEventArgs(zipFile.Entries.Count)
                {
                    OverallStepDescription = AppResources.SpeechDataImporter_Progressing_ImportingSpeechFiles
                };

                var currentOverallStep = 0;

                foreach (var zipEntry in zipFile.Entries)
                {
                    // Directory entries and nameless entries are skipped without any log.
                    if (zipEntry.IsDirectory || String.IsNullOrEmpty(zipEntry.FileName))
                    {
                        continue;
                    }
                    if (!zipEntry.FileName.ToUpper().EndsWith(SpeechFileSuffix.ToUpper()))
                    {
                        Logger.Info("Skipping speech file {0} in speech file archive {1}.", zipEntry, zipFile.Name);
                        continue;
                    }

                    try
                    {
                        // Progress is reported before the entry is imported, using the number of
                        // entries already handled, so the first .DAT entry reports step 0.
                        InformProgressListeners(progressArgs, currentOverallStep, string.Format(AppResources.SpeechDataImporter_ImportSpeechFile, zipEntry.FileName));

                        ImportZippedSpeechFile(zipEntry, eventLog);

                        // The step advances even when ImportZippedSpeechFile returns false for a
                        // skipped or empty file. It does not advance if that call or Save throws.
                        currentOverallStep++;

                        // Saving after every entry stores that entry's add and deletions before
                        // the next entry is read.
                        Context.Save();
                    }
                    catch (System.Exception ex)
                    {
                        // A failing entry is logged and written as a warning together with its
                        // exception, and the loop continues with the next entry.
                        Logger.Error(ex, "Failure while importing speech file {0}.", zipEntry);
                        EventLogHelper.Add(eventLog, EventSeverity.Warning, string.Format(AppResources.SpeechDataImporter_SpeechFileImportFailure, zipEntry), ex);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Failures outside the per-entry handling, such as while enumerating the entries,
                // are logged and then rethrown to the caller.
                Logger.Error(ex, "Failure while importing license files");
                EventLogHelper.Add(eventLog, EventSeverity.Warning, AppResources.SpeechDataImporter_ImportFailure, ex);

                throw;
            }
        }

        private void InformProgressListeners(ProgressingEventArgs args, int currentStep, string stepDescription)
        {
            // Copying the delegate to a local keeps the null check and the invocation on the same
            // subscriber list.
            var handler = Progressing;
            if (handler != null)
            {
                // The caller's args object is changed in place and passed to every subscriber, so
                // a listener that keeps it will see later values.
                args.CurrentStep = currentStep;

                args.CurrentStepDescription = stepDescription;

                handler(this, args);
            }
        }
    }
}
