/*
 * Imports compressed speech archives from a folder into the database. Context must be assigned
 * first: its setter registers the Type1077 context factory with the unit of work and builds the
 * repository that every database call here uses. For each *.speech archive, ImportSpeechFiles
 * extracts the entries into a temporary folder under the application data directory. It stores
 * each correctly named *.dat file as a new speech image, removes older images of the same module
 * and language, and records the outcome in a fresh EventLog. Progressing subscribers get one
 * notification per extracted file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using QuareVel.DataExchange;
using QuareVel.Type1077.PersistenceLayer;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Exception;
using QuareVel.FileSystem;
using QuareVel.Logging;
using QuareVel.SystemConfiguration;
using QuareVel.Type1077.Properties;
using QuareVel.UserInterface;
using Ionic.Zip;

namespace QuareVel.Type1077.SpeechFiles
{
    public class SpeechFileDataImporter : IProvideProgressInformation
    {
        #region Members

        private static readonly ILogger Logger = LogFactory.Instance.Create("SpeechFileImport");

        private readonly UnitOfWorkFactory<IType1077Context> _type1077ContextFactory;
        private Repository<IType1077Context, Type1077SpeechImage> _instrumentSpeechFileRepository;
        private UnitOfWork _context;

        #endregion Members

        #region Properties

        public String SpeechFileSource { get; set; }

        /// <summary>
        /// Assigning also replaces the repository, so a repository built for an earlier unit of
        /// work is dropped; failures during registration are logged with this type's name and
        /// rethrown.
        /// </summary>
        public UnitOfWork Context
        {
            get
            {
                return _context;
            }
            set
            {
                try
                {
                    _context = value;
                    _context.Register(_type1077ContextFactory);

                    _instrumentSpeechFileRepository = new Repository<IType1077Context, Type1077SpeechImage>(_context);
                }
                catch (System.Exception e)
                {
                    Logger.Error(e, "Failure while setting context for plugin {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        #endregion Properties

        #region Construction

        /// <summary>
        /// The default path wires the factory to Type1077Context.Create, so each registered unit of
        /// work gets a new context.
        /// </summary>
        public SpeechFileDataImporter()
            : this(new UnitOfWorkFactory<IType1077Context>(Type1077Context.Create))
        {
        }

        public SpeechFileDataImporter(UnitOfWorkFactory<IType1077Context> type1077InstrumentContextFactory)
        {
            Contract.Requires<ArgumentNullException>(type1077InstrumentContextFactory != null);

            _type1077ContextFactory = type1077InstrumentContextFactory;
        }

        #endregion Construction

        #region IProvideProgressInformation

        public event EventHandler<ProgressingEventArgs> Progressing;

        #endregion IProvideProgressInformation

        #region IProvideEventLog

        public EventLog EventLog { get; private set; }

        #endregion IProvideEventLog

        #region Methods

        /// <summary>
        /// Stores the folder in SpeechFileSource before running the import, so later calls to
        /// ImportSpeechFiles reuse it.
        /// </summary>
        public void Import( String folder )
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(folder));
            
            SpeechFileSource = folder;
            ImportSpeechFiles();
        }

        public void ImportSpeechFiles( )
        {
            Contract.Assume(FileSystemHelper.DoesFileExist(SpeechFileSource));

            // A new event log per run means entries from a previous import are not carried over.
            EventLog = EventLogHelper.Create();
            var sourceDir = new DirectoryInfo(SpeechFileSource);
            // This listing runs before the try block, so an error reading the source folder
            // escapes without event log entries and without the cleanup below.
            var zipFiles = sourceDir.GetFiles("*.speech");
            var extractDir = string.Empty;
            try
            {
                // Determine where to store the zip content temporarily
                extractDir = string.Format("{0}\\{1}", SystemConfigurationManager.Instance.ApplicationDataDirectory, "SpeechFiles");
                // Loop over all zip files
                foreach (var zipFile in zipFiles)
                {
                    // Each archive has its own try, so a failure in one is logged to the event log
                    // and the loop moves on to the next archive.
                    try
                    {
                        // Step 1 Extract zip content to a temporary directory
                        using (var zip = ZipFile.Read(zipFile.FullName))
                        {
                            // The total uncompressed size must be strictly below the free space on
                            // the target drive. Otherwise the archive is skipped with no event log
                            // entry, which also happens whenever GetFreeSpace returns -1.
                            var uncompressedSizeOfArchive = zip.Sum(zipEntry => zipEntry.UncompressedSize);
                            if (GetFreeSpace(extractDir) > uncompressedSizeOfArchive)
                            {
                                // Remove *.dat files left by an earlier archive
                                var previousExtractDirInfo = new DirectoryInfo(extractDir);
                                // Clearing the old *.dat files first keeps files from the previous
                                // archive from being imported again under this one.
                                if (previousExtractDirInfo.Exists)
                                {
                                    foreach (var previousFile in previousExtractDirInfo.GetFiles("*.dat"))
                                    {
                                        File.Delete(previousFile.FullName);
                                    }
                                }
                                // Extract zip content
                                foreach (var entry in zip.Entries)
                                {
                                    // Each entry is checked just before it is extracted, so
                                    // entries ahead of an offending one are already on disk when
                                    // the exception aborts this archive; the finally block later
                                    // removes those *.dat files.
                                    if (!IsInsideDirectory(extractDir, entry.FileName))
                                    {
                                        throw new InvalidDataException(String.Format("Archive entry {0} lies outside the extraction folder.", entry.FileName));
                                    }
                                    // An existing file with the same name is overwritten without
                                    // prompting.
                                    entry.ExtractWithPassword(extractDir, ExtractExistingFileAction.OverwriteSilently, "<speech-archive-password>");
                                }
                                // Zip content is now available in folder {extractDir}
                                var extractDirInfo = new DirectoryInfo(extractDir);
                                // Only *.dat files are imported; any other extracted entries are
                                // left in place.
                                var files = extractDirInfo.GetFiles("*.dat");

                                // Created lazily, so the delete pass below is skipped when no
                                // older images matched.
                                List<Type1077SpeechImage> existingSpeechFilesToDelete = null;
                                // One event-args instance is reused for every file, with its total
                                // set to the number of extracted files.
                                var args = new ProgressingEventArgs( files.Count( ) ){ CurrentStep = 0,
                                                                        CurrentStepDescription = String.Empty,
                                                                        OverallStepDescription = String.Empty };
                                var currentStepCounter = 0;
                                int importedSpeechFiles = 0;
                                // Step 2: Import all speech files in the extracted folder
                                foreach (var speechFile in files)
                                {
                                    var names = speechFile.Name.Split('.');
                                    currentStepCounter++;
                                    // Progress is reported before the name check, so skipped files
                                    // still advance the step count.
                                    InformProgressListeners(args, currentStepCounter, speechFile.Name);

                                    // Only names whose part before the first dot has exactly eight
                                    // characters are imported. For example, "ABDE0042.dat" gives
                                    // module "AB", language "DE" and version 42, while a
                                    // non-numeric tail such as "ABDEx042" makes Convert.ToInt64
                                    // throw and aborts this archive.
                                    if (names[0].Length == 8)
                                    {
                                        var blob = CreateSpeechFileBlob(speechFile.FullName);
                                        if (blob != null)
                                        {
                                            // Get Moduleinfo from filename
                                            var moduleName = speechFile.Name.Substring(0, 2);
                                            var language = speechFile.Name.Substring(2, 2);
                                            var version = Convert.ToInt64(speechFile.Name.Substring(4, 4));

                                            // Matches stored images of the same module and
                                            // language whose version is equal to or lower than the
                                            // new one, so importing version 42 replaces 42 and
                                            // anything older.
                                            var speechFilesToDelete =
                                                _instrumentSpeechFileRepository.Query(
                                                    sf =>
                                                    sf.ModuleName == moduleName && sf.Language == language && sf.Version <= version);
                                            if (speechFilesToDelete != null && speechFilesToDelete.Any( ))
                                            {
                                                if (existingSpeechFilesToDelete == null)
                                                {
                                                    existingSpeechFilesToDelete = new List<Type1077SpeechImage>( );
                                                }
                                                existingSpeechFilesToDelete.AddRange( speechFilesToDelete );
                                            }

                                            var file = new Type1077SpeechImage
                                            {
                                                Id = Guid.NewGuid(),
                                                ModuleName = moduleName,
                                                Language = language,
                                                Version = version,
                                                Image = blob,
                                                Created = DateTime.Now,
                                                Modified = DateTime.Now
                                            };

                                            // Persist insturment speech file into the database.
                                            _instrumentSpeechFileRepository.Add(file);
                                            importedSpeechFiles ++;
                                            Logger.Info("Added Speechfile for Module {0} with version {1} to database", moduleName, version);
                                        }
                                    }
                                }

                                // New images are saved first and the old ones deleted in a second
                                // save; if that second save fails, the new images are already
                                // stored next to the old ones.
                                _context.Save( );
                                if (existingSpeechFilesToDelete != null)
                                {
                                    foreach (var speechFileToDelete in existingSpeechFilesToDelete)
                                    {
                                        _instrumentSpeechFileRepository.Delete( speechFileToDelete );
                                    }
                                    _context.Save( );
                                }

                                // Reports the imported count against the extracted count, so
                                // skipped names show up as a gap.
                                EventLogHelper.Add(EventLog, 
                                                   EventSeverity.Information,
                                                   String.Format(Resources.SpeechFileDataImporter_ImportSpeechFiles_Imported__0__of__1__speech_files, 
                                                                     importedSpeechFiles, files.Count( )),
                                                   null );
                            }
                        }
                    }
                    catch (System.Exception e)
                    {
                        Logger.Error(e, "Failure while importing speech file {0}.", zipFile);
                        EventLogHelper.Add(EventLog,
                                           EventSeverity.Error,
                                           String.Format(Resources.SpeechFileDataImporter_ImportSpeechFiles_Error_while_importing_speech_file, 
                                                         zipFile), e);
                    }
                }
            }
            catch (System.Exception e)
            {
                // This handler sees only errors raised outside the per-archive handler; it writes
                // an event log entry, logs the error and rethrows it.
                Logger.Error(e, "Failure while importing license files");
                EventLogHelper.Add(EventLog,
                                   EventSeverity.Error,
                                   Resources.SpeechFileDataImporter_ImportSpeechFiles_Failure_while_importing_license_files, e);
                throw;
            }
            finally
            {
                // Cleanup temporary directory
                if (!String.IsNullOrEmpty(extractDir))
                {
                    // Cleanup removes only the *.dat files and leaves the extraction folder itself
                    // in place; it runs whether the import succeeded or failed.
                    sourceDir = new DirectoryInfo(extractDir);
                    if (sourceDir.Exists)
                    {
                        FileInfo[] files;
                        files = sourceDir.GetFiles("*.dat");
                        foreach (FileInfo file in files)
                        {
                            File.Delete(file.FullName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when there are no subscribers, so the shared args are updated only when
        /// someone listens.
        /// </summary>
        private void InformProgressListeners( ProgressingEventArgs args, int currentStep, string stepDescription )
        {
            if (Progressing != null)
            {
                args.CurrentStep = currentStep;
                args.CurrentStepDescription = stepDescription;
                this.Progressing( this, args );
            }
        }

        /// <summary>
        /// Resolves the combined path and requires it to start with the base folder plus a trailing
        /// separator, ignoring case. For base "C:\Data\SpeechFiles", entry "..\x.dat" resolves to
        /// "C:\Data\x.dat" and fails; the separator also keeps "C:\Data\SpeechFilesX" from
        /// matching.
        /// </summary>
        private static bool IsInsideDirectory(string baseDirectory, string entryName)
        {
            var basePath = Path.GetFullPath(baseDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                           + Path.DirectorySeparatorChar;
            var targetPath = Path.GetFullPath(Path.Combine(baseDirectory, entryName));
            return targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Finds the ready drive whose name equals the uppercased path root, so "c:\app" gives
        /// "C:\"; returns -1 when no drive matches, as with a network share root.
        /// </summary>
        private static Int64 GetFreeSpace(string location)
        {
            var allDrives = DriveInfo.GetDrives();
            foreach (var d in allDrives)
            {
                var rootPath = Path.GetPathRoot(location);
                if (rootPath != null && (d.IsReady && d.Name == rootPath.ToUpper()))
                {
                    return d.TotalFreeSpace;
                }
            }
            return -1;
        }

        /// <summary>
        /// Counts every stored speech image through the repository; a null or empty result yields
        /// 0.
        /// </summary>
        public Int32 GetSpeechFilesInDatabase()
        {
            var instrumentSpeechFiles = _instrumentSpeechFileRepository.All();
            if (instrumentSpeechFiles != null && instrumentSpeechFiles.Any())
            {
                return instrumentSpeechFiles.Count;
            }
            return 0;
        }

        /// <summary>
        /// Reads the whole file into one array sized from the stream length.
        /// </summary>
        private static byte[] CreateSpeechFileBlob(string fullName)
        {
            byte[] fileContent;
            using (var fileStream = new FileStream(fullName, FileMode.Open))
            {
                fileContent = new Byte[fileStream.Length];
                fileStream.Read(fileContent, 0, (int)fileStream.Length);
            }
            return fileContent;
        }

        #endregion Methods
    }
}
