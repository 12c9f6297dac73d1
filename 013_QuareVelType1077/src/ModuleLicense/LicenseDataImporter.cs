/*
 * Imports license files from a folder into a license repository. Context must be set before
 * ImportLicenseFiles runs, because its setter registers the context factory and builds the
 * repository used for every query, add and delete. ImportLicenseFiles lists the *.palc files in
 * LicenseFileSource and hands them to StoreLicenseFiles. StoreLicenseFiles reads each file against
 * an embedded schema, adds its keyed licenses and removes stored licenses for the same instrument
 * that are not newer. Progress goes to Progressing subscribers, and outcomes go to EventLog and
 * the logger; this class never calls Save on the context.
 */
namespace QuareVel.Type1077.ModuleLicense
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data.Entity;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Schema;
    using JetBrains.Annotations;

    using QuareVel.DataExchange;
    using QuareVel.DataExchange.Stream;
    using QuareVel.DataPersistence;
    using QuareVel.Events;
    using QuareVel.FileSystem;
    using QuareVel.Logging;
    using QuareVel.Type1077.PersistenceLayer;
    using QuareVel.UserInterface;

    /// <summary>
    ///     The license data importer.
    /// </summary>
    [CLSCompliant(false)]
    public class LicenseDataImporter : IProvideProgressInformation
    {
        /// <summary>
        ///     The logger.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create("LicenseImport");

        /// <summary>
        ///     Instrument context factory
        /// </summary>
        private readonly UnitOfWorkFactory<IType1077Context> _type1077ContextFactory;

        /// <summary>
        ///     The unit of work context.
        /// </summary>
        private UnitOfWork _context;

        /// <summary>
        ///     Instrument license repository
        /// </summary>
        private Repository<IType1077Context, Type1077License> _instrumentLicenseRepository;

        /// <summary>
        ///     The export source.
        /// </summary>
        [CanBeNull]
        public string LicenseFileSource { get; set; }

        /// <summary>
        ///     Gets or sets the context.
        /// </summary>
        [CanBeNull]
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
                    this._context = value;
                    // If value is null, this call throws and the error is logged and rethrown, but
                    // _context already holds the new value while the repository keeps its previous
                    // instance.
                    this._context.Register(this._type1077ContextFactory);
                    this._instrumentLicenseRepository = new Repository<IType1077Context, Type1077License>(this._context);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "Failure while setting context for plugin {0}.", this.GetType().FullName);
                    throw;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseDataImporter"/> class.
        /// </summary>
        public LicenseDataImporter()
            : this(new UnitOfWorkFactory<IType1077Context>(Type1077Context.Create))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseDataImporter"/> class.
        /// </summary>
        /// <param name="type1077InstrumentContextFactory">
        /// The type 1077 instrument context factory.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="type1077InstrumentContextFactory"/> is <c>null</c>. </exception>
        public LicenseDataImporter([NotNull] UnitOfWorkFactory<IType1077Context> type1077InstrumentContextFactory)
        {
            // The parameterless constructor reaches this check with a factory built from
            // Type1077Context.Create, so only direct callers can fail it.
            Contract.Requires<ArgumentNullException>(type1077InstrumentContextFactory != null);

            this._type1077ContextFactory = type1077InstrumentContextFactory;
        }

        /// <summary>
        /// The import license files.
        /// </summary>
        /// <exception cref="Exception">any type <see cref="Exception"/> the top level method.</exception>
        public void ImportLicenseFiles()
        {
            Contract.Assume(FileSystemHelper.DoesFileExist(this.LicenseFileSource));

            // A new log is created on each import, so the property only holds entries from the
            // latest run.
            this.EventLog = EventLogHelper.Create();

            DirectoryInfo instrumentHistoryDirectoryInfo = new DirectoryInfo(this.LicenseFileSource);
            // GetFiles without a search option looks only at the top directory, not at subfolders.
            FileInfo[] licenseFiles = instrumentHistoryDirectoryInfo.GetFiles("*.palc");

            try
            {
                // StoreLicenseFiles requires a non-empty array, so an empty folder is handled here
                // with an informational entry instead.
                if (licenseFiles.Any())
                {
                    this.StoreLicenseFiles(licenseFiles);
                }
                else
                {
                    EventLogHelper.Add(this.EventLog, EventSeverity.Information, Properties.Resources.LicenseDataImporter_ImportLicenseFiles_No_licenses_files_for_import_found);
                }
            }
            catch (Exception e)
            {
                // Errors in a single file are caught inside StoreLicenseFiles, so only failures
                // outside that per-file handling reach here. The directory listing above sits
                // outside this try.
                Logger.Error(e, "Failure while importing license files");
                EventLogHelper.Add(this.EventLog, EventSeverity.Error, Properties.Resources.LicenseDataImporter_ImportLicenseFiles_Failure_while_importing_license_files, e);
                throw;
            }
        }

        /// <summary>
        /// Mutates the shared args instance before raising the event. With no subscribers the args
        /// are left untouched.
        /// </summary>
        private void InformProgressListeners(ProgressingEventArgs args, int currentStep, [Localizable(true)]string stepDescription)
        {
            if (this.Progressing != null)
            {
                args.CurrentStep = currentStep;
                args.CurrentStepDescription = stepDescription;
                this.Progressing(this, args);
            }
        }

        /// <summary>
        /// The store license files.
        /// </summary>
        /// <param name="licenseFiles">
        /// The license files.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="licenseFiles"/> is <c>null</c>. </exception>
        [SuppressMessage("ReSharper", "RedundantBaseQualifier", Justification = "Not available for this framework.")]
        private void StoreLicenseFiles([NotNull] FileInfo[] licenseFiles)
        {
            Contract.Requires<ArgumentNullException>(licenseFiles != null && licenseFiles.Length > 0);

            // The step total is the file count, so a full run ends with CurrentStep equal to that
            // total unless some reads throw.
            ProgressingEventArgs progressingEventArgs = new ProgressingEventArgs(licenseFiles.Count());
            progressingEventArgs.CurrentStep = 0;
            progressingEventArgs.CurrentStepDescription = string.Empty;
            progressingEventArgs.OverallStepDescription = string.Empty;

            // One reader is shared by all files and is disposed only after the summary entry is
            // written.
            using (XmlStreamReader<PathLicenseFile> xmlStreamReader = new XmlStreamReader<PathLicenseFile>())
            {
                int currentStep = 0;

                int processedLicenseFiles = 0;

                foreach (FileInfo licenseFile in licenseFiles)
                {
                    try
                    {
                        // The schema is fetched from the executing assembly's resources again on
                        // every iteration.
                        XmlSchema selectedSchema = XmlHelper.GetResourceEmbeddedSchema(Assembly.GetExecutingAssembly(), "QuareVel.InstrumentManagement.LicenseManagement.License.xsd");
                        PathLicenseFile pathLicenseFile = xmlStreamReader.Read(licenseFile.FullName, selectedSchema);

                        // Progress advances after a successful read even if the result is null,
                        // but processedLicenseFiles does not. For example, with 3 files where one
                        // reads as null, progress reaches 3 and the summary reports 2 of 3. A file
                        // whose read throws advances neither count.
                        currentStep++;
                        this.InformProgressListeners(progressingEventArgs, currentStep, licenseFile.Name);

                        if (pathLicenseFile == null)
                        {
                            continue;
                        }

                        PathLicenseFile plf = pathLicenseFile;

                        //// 1. Get all ready stored license codes

                        Guid instrumentSignature = new Guid(plf.InstrumentSignature);
                        // A malformed GUID or number makes these conversions throw, and the
                        // per-file catch turns that into an error entry.
                        long instrumentSerial = System.Convert.ToInt64(plf.SerialNumber);
                        long unixTimeStamp = System.Convert.ToInt64(plf.UnixDate);

                        // The query matches the same instrument type and serial with a timestamp
                        // not newer than the file's. Equal timestamps are included, so importing
                        // the same file twice replaces the rows from the first import.
                        ObservableCollection<Type1077License> storedLicenses = this._instrumentLicenseRepository.Query(
                            candidate => candidate.InstrumentTypeSignature == instrumentSignature
                                         && candidate.InstrumentSerial == instrumentSerial
                                         && candidate.LicenseTimeStamp <= unixTimeStamp,
                            null);

                        // The matches are gathered before any adds, so the deletion step works
                        // only on this earlier set.
                        List<Type1077License> licensesToRemove = null;

                        if (storedLicenses != null && storedLicenses.Any())
                        {
                            licensesToRemove = new List<Type1077License>();
                            foreach (Type1077License storedLicense in storedLicenses)
                            {
                                licensesToRemove.Add(storedLicense);
                            }
                        }

                        //// 2. Import new license files
                        foreach (PathLicenseFileLicensesLicense license in pathLicenseFile.Licenses)
                        {
                            // Entries with an empty key are skipped. The old licenses are still
                            // deleted afterwards, so a file whose keys are all empty only removes
                            // stored licenses.
                            if (!string.IsNullOrEmpty(license.Key))
                            {
                                // Created and Modified use local time, and each is read from the
                                // clock separately.
                                Type1077License type1077License = new Type1077License
                                    {
                                        Id = Guid.NewGuid(),
                                        InstrumentSerial = System.Convert.ToInt64(pathLicenseFile.SerialNumber),
                                        InstrumentTypeSignature = new Guid(pathLicenseFile.InstrumentSignature),
                                        RequiredFirmwareBuild = System.Convert.ToInt64(pathLicenseFile.RequiredFirmwareBuild),
                                        ModuleName = license.Module,
                                        LicenseCode = license.Key,
                                        LicenseTimeStamp = System.Convert.ToInt64(pathLicenseFile.UnixDate),
                                        Created = DateTime.Now,
                                        Modified = DateTime.Now
                                    };

                                // Adds and deletes are only staged in the repository; persisting
                                // them depends on whoever owns the unit of work calling Save.
                                this._instrumentLicenseRepository.Add(type1077License);
                            }
                        }

                        //// 3. Delete ready stored license codes
                        if (licensesToRemove != null)
                        {
                            foreach (Type1077License type1077License in licensesToRemove)
                            {
                                // If a delete throws here, the licenses already added for this
                                // file stay in the repository while the file is reported as
                                // failed.
                                this._instrumentLicenseRepository.Delete(type1077License);
                            }
                        }

                        // A file counts as processed only when every step above finished without
                        // an exception.
                        processedLicenseFiles++;
                    }
                    catch (Exception e)
                    {
                        // The loop continues with the next file after logging, so one bad file
                        // does not stop the import.
                        Logger.Error(e, "Failure while importing license file {0}.", licenseFile);
                        EventLogHelper.Add(this.EventLog, EventSeverity.Error, string.Format(Properties.Resources.LicenseDataImporter_StoreLicenseFiles_Error_while_importing_license_file, licenseFile, e.Message));
                    }
                }

                // The summary reports the processed count against the number of files found, for
                // example 2 of 3.
                EventLogHelper.Add(this.EventLog, EventSeverity.Information, string.Format(Properties.Resources.LicenseDataImporter_StoreLicenseFiles__0__of__1__license_files_has_been_processed, processedLicenseFiles, licenseFiles.Count()));
            }
        }

        /// <summary>
        /// Occurs when [progressing].
        /// </summary>
        public event EventHandler<ProgressingEventArgs> Progressing;

        /// <summary>
        /// Gets the event log.
        /// </summary>
        public EventLog EventLog { get; private set; }
    }
}
