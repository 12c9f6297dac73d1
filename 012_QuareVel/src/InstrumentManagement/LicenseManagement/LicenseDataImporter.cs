/*
 * Imports instrument licenses from a folder, from password-protected zip archives, or from single
 * license XML files, and reports each outcome as an event log entry. Context must be set first: it
 * registers the factory on a shared unit of work and creates the license repository and the
 * firmware and speech importers. A folder import handles archives first and plain license files
 * after them. Each archive entry is decrypted. Entries with the license suffix go to
 * ImportLicenseFile, and all others are offered to the firmware importer and then the speech
 * importer. ImportLicenseFile validates against an embedded schema and replaces older licenses per
 * instrument serial.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using System.Xml.Schema;
using Ionic.Zip;
using QuareVel.DataExchange;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Extensions;
using QuareVel.InstrumentManagement.FirmwareManagement;
using QuareVel.InstrumentManagement.SpeechFileManagement;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;
using QuareVel.Properties;
using QuareVel.UserInterface;

namespace QuareVel.InstrumentManagement.LicenseManagement
{
    /// <summary>
    /// Raises Progressing once for each non-null archive entry during an archive import. Importing
    /// a plain license file raises no progress.
    /// </summary>
    public class LicenseDataImporter : IProvideProgressInformation
    {
        #region Private Attributes

        /// <summary>
        /// Files in the import folder that match this pattern are always treated as zip archives
        /// with password-protected entries.
        /// </summary>
        private const string LicenseFilesArchiveFilePattern = "*.Mira";

        /// <summary>
        /// Both archive entry names and plain file names are upper-cased before this suffix is
        /// compared. The plain-file check uses the constant as it is, which works because it is
        /// already upper case.
        /// </summary>
        private const string LicenseFileSuffix = ".PALC";

        private const string ZipSecret = "<zip-password>";

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        /// <summary>
        /// Loaded once in the constructor from an embedded resource, then reused to validate every
        /// license file.
        /// </summary>
        private readonly XmlSchema _licenseFileSchema;

        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;

        /// <summary>
        /// This field and the two importers below stay null until Context is assigned, and every
        /// import path depends on them.
        /// </summary>
        private Repository<IApplicationModelContext, InstrumentLicense> _licenseRepository = null;

        private FirmwareImageImporter _firmwareImageImporter = null;

        private SpeechDataImporter _speechDataImporter = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Passes ApplicationModelContext.Create as the factory delegate.
        /// </summary>
        public LicenseDataImporter()
            : this(ApplicationModelContext.Create)
        {
        }

        /// <summary>
        /// Constructor to be used by DI.
        /// </summary>
        /// <param name="applicationModelContextFactory"></param>
        public LicenseDataImporter(UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory)
        {
            // ReSharper disable AssignNullToNotNullAttribute
            Contract.Requires<ArgumentNullException>(applicationModelContextFactory != null);
            // ReSharper restore AssignNullToNotNullAttribute

            _applicationContextFactory = applicationModelContextFactory;
            _licenseFileSchema = XmlHelper.GetResourceEmbeddedSchema(Assembly.GetExecutingAssembly(),
                                                                     "QuareVel.InstrumentManagement.LicenseManagement.License.xsd");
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
                    // The repository and both importers are built on the same unit of work, so
                    // licenses, firmware images and speech data from one archive all go through
                    // it.
                    _context = value;
                    _context.Register(_applicationContextFactory);

                    _licenseRepository = new Repository<IApplicationModelContext, InstrumentLicense>(_context);
                    _firmwareImageImporter = new FirmwareImageImporter(_applicationContextFactory) {Context = _context};
                    _speechDataImporter = new SpeechDataImporter(_applicationContextFactory) {Context = _context};
                }

                catch (System.Exception ex)
                {
                    // Logged and rethrown. Because _context was already replaced, a failure here
                    // leaves the helpers as they were before, or null.
                    Logger.Error(ex, "Failure while setting context for plugin {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        #endregion

        #region IProvideProgressInformation Member

        /// <summary>
        /// Occurs when operation is progressing. Reports percentual status.
        /// </summary>
        public event EventHandler<ProgressingEventArgs> Progressing;

        #endregion

        #region Public Methods

        /// <summary>
        /// Searches the given folder for service or license files to import. 
        /// </summary>
        /// <param name="folderName">Forlder name of folder to search.</param>
        /// <param name="eventLog">Event log to store events in.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <exception cref="OperationCanceledException"/>
        public void SearchAndImportLicenses(string folderName, EventLog eventLog, CancellationToken cancellationToken)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(folderName));
            Contract.Requires<ArgumentNullException>(eventLog != null);

            // Stored so that the EventLog property exposes the log of the most recent import call.
            EventLog = eventLog;

            // A missing folder ends the import with a warning instead of an exception.
            if (!Directory.Exists(folderName))
            {
                EventLogHelper.Add(eventLog, EventSeverity.Warning, String.Format(AppResources.LicenseManagement_ImportFolderMissing, folderName, null));
                return;
            }

            // Set for every archive that is attempted, whatever its result. For plain files it is
            // set only when ImportPlainLicenseFile reports success. It decides whether the "no
            // license files" warning is written at the end.
            bool foundLicenseOrService = false;

            // Archives are processed before plain license files. Within each group, the order is
            // whatever Directory.GetFiles returns.
            string[] files = Directory.GetFiles(folderName, LicenseFilesArchiveFilePattern);
            if (files != null && files.Any())
            {
                foreach (string licenseFileArchiveName in files)
                {
                    if (licenseFileArchiveName == null)
                    {
                        continue;
                    }

                    // Checked before each file. It throws OperationCanceledException out of this
                    // method and leaves earlier files as they were processed.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                    }

                    ImportZippedLicenseFilesArchive(licenseFileArchiveName, eventLog, cancellationToken);
                    foundLicenseOrService = true;
                }
            }

            // Builds the search pattern "*.PALC" from the suffix.
            string[] licenseFiles = Directory.GetFiles(folderName, String.Format("*{0}", LicenseFileSuffix));
            if (licenseFiles != null && licenseFiles.Any())
            {
                foreach (string licenseFileName in licenseFiles)
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                    }

                    // ImportPlainLicenseFile returns true once the file has been opened and passed
                    // to ImportLicenseFile, even if that import rejected the content, so such a
                    // file still counts as found.
                    if (ImportPlainLicenseFile(licenseFileName, eventLog))
                    {
                        foundLicenseOrService = true;
                    }
                }
            }

            // For example, a folder that holds only unrelated files gets this warning. A folder
            // with one archive does not, even if that archive could not be read.
            if (!foundLicenseOrService)
            {
                EventLogHelper.Add(eventLog, EventSeverity.Warning, String.Format(AppResources.LicenseManagement_FolderWithoutLicenseFiles, folderName, null));
            }
        }

        /// <summary>
        /// Imports a license archive containing a set of license files.
        /// </summary>
        /// <param name="zippedLicenseFilesArchiveStream">License archive boxed in a zip container with simple encryption. Must not be null.</param>
        /// <param name="eventLog">Event log to store events in.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <exception cref="OperationCanceledException"/>
        public void ImportZippedLicenseFilesArchive(Stream zippedLicenseFilesArchiveStream, EventLog eventLog, CancellationToken cancellationToken)
        {
            Contract.Requires<ArgumentNullException>(zippedLicenseFilesArchiveStream != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);

            EventLog = eventLog;

            try
            {
                // ZipFile.Read parses the archive directory from the stream. Each entry is
                // extracted later, one at a time, with the password.
                ZipFile zippedLicenseFilesArchive = ZipFile.Read(zippedLicenseFilesArchiveStream);
                if (zippedLicenseFilesArchive == null)
                {
                    EventLogHelper.Add(eventLog, EventSeverity.Warning, String.Format(AppResources.LicenseManagement_ArchiveReadFailure), null);
                    return;
                }

                // An archive with no entries is reported and raises no progress events.
                if (zippedLicenseFilesArchive.Entries == null || !zippedLicenseFilesArchive.Entries.Any())
                {
                    EventLogHelper.Add(eventLog, EventSeverity.Warning, AppResources.LicenseManagement_ArchiveWithoutLicenseFiles);
                    return;
                }

                // init progress counter
                var progress = new ProgressingEventArgs(zippedLicenseFilesArchive.Entries.Count){OverallStepDescription = AppResources.LicenseManagement_ImportPathServiceFiles};

                // go through all license entries
                foreach (ZipEntry entry in zippedLicenseFilesArchive.Entries)
                {
                    // This check sits outside the per-entry try, so a cancellation is not handled
                    // by the per-entry catches.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                    }

                    try
                    {
                        // skip invalid entries
                        if (entry == null)
                        {
                            // A null entry is skipped before the step counter advances, so the
                            // final step can stay below the total entry count.
                            continue;
                        }

                        // inform progress listeners
                        InformProgressListeners(progress, ++progress.CurrentStep, String.Format(AppResources.LicenseManagement_ImportingFile, entry.FileName, null));
                        // Directories are skipped only after their step has been reported. With
                        // three entries, one of them a folder, listeners still see steps 1, 2 and
                        // 3. The ++CurrentStep runs even when nobody listens, because the argument
                        // is evaluated before the call.
                        if (entry.IsDirectory || String.IsNullOrEmpty(entry.FileName))
                        {
                            // skip directory entries
                            continue;
                        }

                        // check if it is a license file
                        bool unsupportedDocumentFormat = false;
                        // Every entry, license or not, is first decrypted in full into memory.
                        using (var decryptedEntry = new MemoryStream())
                        {
                            entry.ExtractWithPassword(decryptedEntry, ZipSecret);
                            // Empty entries never reach ImportLicenseFile, but they are still
                            // offered to the firmware and speech importers below.
                            if (decryptedEntry.Length > 0)
                            {
                                // Extraction leaves the position at the end of the data. Rewinding
                                // lets XDocument.Load read from the start.
                                if (decryptedEntry.CanSeek)
                                {
                                    decryptedEntry.Position = 0;
                                }

                                // The suffix check ignores case: "a.palc" becomes "A.PALC" and
                                // matches.
                                if (entry.FileName.ToUpper().EndsWith(LicenseFileSuffix.ToUpper()))
                                {
                                    // import license file
                                    EventLogHelper.Add(eventLog, EventSeverity.Detail, String.Format(AppResources.LicenseManagement_LicenseCheck, entry.FileName, null));
                                    ImportLicenseFile(decryptedEntry, eventLog);

                                    // The entry counts as handled even when ImportLicenseFile
                                    // rejects it, because that result is ignored. A license entry
                                    // is therefore never offered to the other importers.
                                    unsupportedDocumentFormat = true;
                                }
                            }
                        }

                        // check if it is a firmware image  
                        if (!unsupportedDocumentFormat && _firmwareImageImporter.ImportFirmwareArchiveEntry(entry, eventLog))
                        {
                            // Reached only when the firmware importer accepted the entry, and then
                            // the speech importer is not consulted. Both importers receive the
                            // ZipEntry itself, not the decrypted stream.
                            unsupportedDocumentFormat = true;
                        }

                        // check if it is a speech image
                        if (!unsupportedDocumentFormat && _speechDataImporter.ImportZippedSpeechFile(entry, eventLog))
                        {
                            unsupportedDocumentFormat = true;
                        }
                    }

                    catch (PersistenceException ex)
                    {
                        // A persistence failure is logged and rethrown. Unlike other errors, it
                        // stops processing of the remaining entries.
                        Logger.Error(ex, "Failure while importing license file {0}.", entry);
                        EventLogHelper.Add(eventLog, EventSeverity.Warning, String.Format(AppResources.LicenseManagement_LicenseImportFailure, entry.FileName, null));
                        throw;
                    }

                    catch (System.Exception ex)
                    {
                        // Any other error affects only this entry, and the loop continues with the
                        // next one.
                        Logger.Error(ex, "Failure while importing license file {0}.", entry);
                        EventLogHelper.Add(eventLog, EventSeverity.Warning, String.Format(AppResources.LicenseManagement_LicenseImportFailure, entry.FileName, null));
                    }
                }
            }

            catch (System.Exception ex)
            {
                // A failure while reading the archive is logged and written as a warning instead
                // of being thrown.
                Logger.Error(ex, "Failure while loading license files archive.");
                EventLogHelper.Add(eventLog, EventSeverity.Warning, AppResources.LicenseManagement_LicenseLoadFailure);
            }
        }

        /// <summary>
        /// Imports a license archive containing a set of license files.
        /// </summary>
        /// <param name="zippedLicenseFilesArchiveFileName">License archive boxed in a zip container with simple encryption. Must not be null.</param>
        /// <param name="eventLog">Event log to store events in.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <exception cref="OperationCanceledException"/>
        public void ImportZippedLicenseFilesArchive(string zippedLicenseFilesArchiveFileName, EventLog eventLog, CancellationToken cancellationToken)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(zippedLicenseFilesArchiveFileName));
            Contract.Requires<ArgumentNullException>(eventLog != null);

            EventLog = eventLog;

            EventLogHelper.Add(eventLog, EventSeverity.Information, String.Format("Importing Nexora service file {0}.", zippedLicenseFilesArchiveFileName, null));
            try
            {
                // A missing file is reported as a warning and ends the call without an exception.
                if (!File.Exists(zippedLicenseFilesArchiveFileName))
                {
                    EventLogHelper.Add(eventLog, EventSeverity.Warning, String.Format(AppResources.LicenseManagement_MissingLicenseFile, zippedLicenseFilesArchiveFileName, null));
                    return;
                }

                // The stream overload reports its own failures and returns normally, so the
                // "finished" entry is written even when some entries failed.
                using (FileStream archive = File.OpenRead(zippedLicenseFilesArchiveFileName))
                {
                    ImportZippedLicenseFilesArchive(archive, eventLog, cancellationToken);
                }
                EventLogHelper.Add(eventLog, EventSeverity.Information, String.Format("Finished import of Nexora service file {0}.", zippedLicenseFilesArchiveFileName, null));
            }

            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while loading license files archive {0}.", zippedLicenseFilesArchiveFileName);
                EventLogHelper.Add(eventLog, EventSeverity.Warning, String.Format(AppResources.LicenseManagement_ArchiveLicenseLoadFailure, zippedLicenseFilesArchiveFileName, null));
            }
        }

        /// <summary>
        /// Imports a license file.
        /// </summary>
        /// <param name="plainLicenseFileName">License file. Must not be null.</param>
        /// <param name="eventLog">Event log to store events in.</param>
        public bool ImportPlainLicenseFile(string plainLicenseFileName, EventLog eventLog)
        {
            // Names without the license suffix return false and write no log entry. The name is
            // upper-cased while the suffix already is, so "x.palc" and "X.PALC" both pass.
            if (String.IsNullOrEmpty(plainLicenseFileName) || !plainLicenseFileName.ToUpper().EndsWith(LicenseFileSuffix))
            {
                return false;
            }

            try
            {
                EventLogHelper.Add(eventLog, EventSeverity.Detail, String.Format(AppResources.LicenseManagement_LicenseCheck, plainLicenseFileName, null));
                using (FileStream licenseFileStream = File.OpenRead(plainLicenseFileName))
                {
                    ImportLicenseFile(licenseFileStream, eventLog);
                }
                // True means the file was opened and passed on, not that a license was stored,
                // because ImportLicenseFile's result is ignored.
                return true;
            }

            catch (System.Exception ex)
            {
                // Only failures to open or read the file land here. Validation and database
                // failures are caught and reported inside ImportLicenseFile.
                Logger.Error(ex, "Failure while reading license file {0}.", plainLicenseFileName);
                EventLogHelper.Add(eventLog, EventSeverity.Warning, String.Format(AppResources.LicenseManagement_FileReadError, plainLicenseFileName, null));
                return false;
            }
        }

        /// <summary>
        /// Imports a license file.
        /// </summary>
        /// <param name="licenseFileStream">License file. Must not be null.</param>
        /// <param name="eventLog">Event log to store events in.</param>
        public bool ImportLicenseFile(Stream licenseFileStream, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(licenseFileStream != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);

            EventLog = eventLog;

            try
            {
                // load XML document from stream
                XDocument licenseDocument = XDocument.Load(licenseFileStream);

                // validate XML
                string errorString;
                // Schema validation comes first. An invalid document writes the validator's error
                // text to the event log and returns false before the database is touched.
                if (!new XmlHelper().IsXmlDocumentValid(licenseDocument, _licenseFileSchema, out errorString))
                {
                    EventLogHelper.Add(eventLog, EventSeverity.Warning, String.Format(AppResources.LicenseManagement_InvalidLicenseFile, errorString, null));
                    return false;
                }

                // check, if license is needed for instrument serial number and firmware
                XElement licenseRoot = licenseDocument.Element("PathLicenseFile");
                // A document that passes the schema but has a different root element name also
                // returns false, with no log entry.
                if (licenseRoot == null)
                {
                    return false;
                }

                // Serial number, timestamp and required firmware build are read as 64-bit
                // integers. Text that is not a number makes Convert.ToInt64 throw, and the catch
                // below turns that into a general warning and false.
                long instrumentSerial = Convert.ToInt64(licenseRoot.SafeElement("SerialNumber").Value);
                long licenseTimeStamp = Convert.ToInt64(licenseRoot.SafeElement("UnixDate").Value);
                long requiredFirmwareBuild = Convert.ToInt64(licenseRoot.SafeElement("RequiredFirmwareBuild").Value);

                // check license xml root
                XElement licenseNode = licenseRoot.Element("Licenses");
                // A file without a Licenses element is logged as an error and changes nothing in
                // the database.
                if (licenseNode == null)
                {
                    // nothing to do
                    EventLogHelper.Add(eventLog, EventSeverity.Error, AppResources.LicenseManagement_LicenseFileWithoutLicense);
                    return false;
                }

                // let's see, if there are licenses already younger than the one we are about to import
                List<InstrumentLicense> nonObsoleteInstrumentLicenses =
                    _licenseRepository.Query(i => i.InstrumentSerial == instrumentSerial && i.LicenseTimeStamp > licenseTimeStamp).ToList();
                // Any stored license for this serial with a newer timestamp makes the whole file
                // obsolete. For example, with timestamps 100 and 200 stored for serial 42, a file
                // stamped 150 is skipped because 200 is newer.
                if (nonObsoleteInstrumentLicenses != null && nonObsoleteInstrumentLicenses.Any())
                {
                    EventLogHelper.Add(eventLog, EventSeverity.Information, AppResources.LicenseManagement_SkippingObsoleteLicenseFile);
                    return false;
                }

                // remove older licenses from database for given instrument such that just the imported remain
                List<InstrumentLicense> obsoleteInstrumentLicenses =
                    _licenseRepository.Query(i => i.InstrumentSerial == instrumentSerial && i.LicenseTimeStamp < licenseTimeStamp).ToList();

                // Only strictly older licenses are deleted. Licenses with the same timestamp stay
                // and are matched per module below. Continuing the example, a file stamped 300
                // deletes both stored sets before its own modules are added.
                if (obsoleteInstrumentLicenses != null && obsoleteInstrumentLicenses.Any())
                {
                    foreach (InstrumentLicense obsoleteInstrumentLicense in obsoleteInstrumentLicenses)
                    {
                        _licenseRepository.Delete(obsoleteInstrumentLicense);
                        EventLogHelper.Add(eventLog, EventSeverity.Detail,
                                           String.Format(AppResources.LicenseManagement_RemovedObsoleteLicense,
                                                         obsoleteInstrumentLicense.ModuleName,
                                                         obsoleteInstrumentLicense.InstrumentSerial));
                    }
                }

                // iterate thru licenses
                foreach (XElement license in licenseNode.Elements())
                {
                    // get module name and licensecode
                    string licensedModule = license.SafeElement("Module").Value;
                    string licenseCode = license.SafeElement("Key").Value;
                    // An entry missing Module or Key is skipped. A module without a key is logged
                    // as a basic license, and an entry without a module is skipped with no log
                    // entry.
                    if (String.IsNullOrEmpty(licenseCode) || String.IsNullOrEmpty(licensedModule))
                    {
                        // skip
                        if(String.IsNullOrEmpty(licenseCode) && !String.IsNullOrEmpty(licensedModule))
                        {
                            // skip basic licenses
                            EventLogHelper.Add(eventLog, EventSeverity.Information,
                                               String.Format(AppResources.LicenseManagement_SkippingBasicLicense,
                                                             licensedModule, instrumentSerial));
                        }

                        continue;
                    }

                    // Duplicates are detected by serial, timestamp and module. Importing the same
                    // file twice adds nothing the second time and logs each module as already
                    // present.
                    InstrumentLicense existingInstrumentLicense = _licenseRepository.Query(i 
                        => i.InstrumentSerial == instrumentSerial 
                        && i.LicenseTimeStamp == licenseTimeStamp
                        && i.ModuleName == licensedModule).FirstOrDefault();

                    if (existingInstrumentLicense == null)
                    {
                        // let's import the license
                        var instrumentLicense = new InstrumentLicense
                            {
                                Id = Guid.NewGuid() ,
                                InstrumentSerial = instrumentSerial,
                                RequiredFirmwareBuild = requiredFirmwareBuild,
                                LicenseTimeStamp = licenseTimeStamp,
                                ModuleName = licensedModule,
                                LicenseCode = licenseCode    
                            };

                        // Each new license gets a fresh Guid plus the file's serial number,
                        // timestamp and required firmware build.
                        _licenseRepository.Add(instrumentLicense);
                        EventLogHelper.Add(eventLog, EventSeverity.Information,
                                           String.Format(AppResources.LicenseManagement_AddedLicense,
                                               instrumentLicense.ModuleName,
                                               instrumentLicense.InstrumentSerial));
                    }
                    else
                    {
                        // license already in database => skip
                        EventLogHelper.Add(eventLog, EventSeverity.Information,
                                           String.Format(AppResources.LicenseManagement_SkippedExistingLicense, licensedModule, instrumentSerial));
                        continue;
                    }
                }

                // Returns true once the loop ends, even if every entry was skipped or already
                // present.
                return true;
            }

            catch (System.Exception ex)
            {
                // Any exception, including an XML parse error from XDocument.Load, returns false
                // after a general warning. This method does not undo deletions or additions made
                // before the failure.
                Logger.Error(ex, "Failure while importing license.");
                EventLogHelper.Add(eventLog, EventSeverity.Warning, AppResources.LicenseManagement_CommonLicenseImportFailure);
                return false;
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Informs progress listeners about the current step.
        /// </summary>
        /// <param name="args"></param>
        private void InformProgressListeners(ProgressingEventArgs args, int currentStep, string stepDescription)
        {
            // The event is raised synchronously on the importing thread, and only when there is a
            // subscriber. The same args instance is reused for every step, so handlers see its
            // values only during the call.
            if (Progressing != null)
            {
                args.CurrentStep = currentStep;
                args.CurrentStepDescription = stepDescription;
                Progressing(this, args);
            }
        }

        #endregion

        #region Event log

        /// <summary>
        /// Gets and sets the event log. 
        /// Used to store events while loading licenses.
        /// </summary>
        public EventLog EventLog { get; private set; }

        #endregion
    }
}
