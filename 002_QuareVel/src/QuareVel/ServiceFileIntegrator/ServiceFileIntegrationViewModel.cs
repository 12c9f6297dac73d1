using QuareVel.Contracts.Command;
using QuareVel.DataExchange;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.InstrumentManagement.LicenseManagement;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;
using QuareVel.Tap;
using QuareVel.UserInterface;
using QuareVel.ViewModel;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace QuareVel.ServiceFileIntegrator
{
    /// <summary>
    /// The view model of the application to integrate service files into the patient database:
    /// sorts the given files into importable service files and invalid ones, and imports the
    /// service files on a worker thread.
    /// </summary>
    public class ServiceFileIntegrationViewModel : ViewModelBase, IProvideProgressInformation
    {
        #region Fields

        /// <summary>
        /// The extension of a service file, as <see cref="LicenseDataImporter"/> searches for it.
        /// </summary>
        private const string ServiceFileExtension = ".Mira";

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        private readonly IDialogService _dialogService;
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private ICommand _setImportFilesCommand;
        private ICommand _startAsyncImportFilesCommand;
        private bool _isImporting;

        #endregion
        #region Construction and Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceFileIntegrationViewModel"/> class.
        /// </summary>
        /// <param name="dialogService">The dialog service.</param>
        /// <param name="applicationContextFactory">The factory of the application model context.</param>
        public ServiceFileIntegrationViewModel(IDialogService dialogService, UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
        {
            Contract.Requires<ArgumentNullException>(dialogService != null, "dialogService != null");
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null, "applicationContextFactory != null");

            _dialogService = dialogService;
            _applicationContextFactory = applicationContextFactory;
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets the service files to import.
        /// </summary>
        public IList<string> ServiceFiles { get; private set; }

        /// <summary>
        /// Gets the given files that can't be imported (missing or no service file).
        /// </summary>
        public IList<string> InvalidServiceFiles { get; private set; }

        /// <summary>
        /// Gets the event log of the import.
        /// </summary>
        public EventLog EventLog { get; private set; }

        #endregion
        #region Commands

        /// <summary>
        /// Gets the command that takes the given file names (<see cref="IEnumerable{String}"/>) and
        /// sorts them into <see cref="ServiceFiles"/> and <see cref="InvalidServiceFiles"/>.
        /// </summary>
        public ICommand SetImportFilesCommand
        {
            get { return _setImportFilesCommand ?? (_setImportFilesCommand = new RelayCommand(SetImportFiles, CanSetImportFiles)); }
        }

        /// <summary>
        /// Gets the command that imports the <see cref="ServiceFiles"/> on a worker thread; its end
        /// is reported through <see cref="CommandCompletionChanged"/>.
        /// </summary>
        public ICommand StartAsyncImportFilesCommand
        {
            get { return _startAsyncImportFilesCommand ?? (_startAsyncImportFilesCommand = new RelayCommand(StartAsyncImportFiles, o => !_isImporting && ServiceFiles != null && ServiceFiles.Any())); }
        }

        #endregion
        #region Events

        /// <summary>
        /// Occurs when the import is progressing.
        /// </summary>
        public event EventHandler<ProgressingEventArgs> Progressing;

        /// <summary>
        /// Occurs when a command of this view model has completed.
        /// </summary>
        public event EventHandler<NotifyCommandCompletionEventArgs> CommandCompletionChanged;

        #endregion
        #region Implementation

        private bool CanSetImportFiles(object parameter)
        {
            var files = parameter as IEnumerable<string>;
            return !_isImporting && files != null && files.Any();
        }

        private void SetImportFiles(object parameter)
        {
            var files = (parameter as IEnumerable<string>) ?? Enumerable.Empty<string>();

            ServiceFiles = new List<string>();
            InvalidServiceFiles = new List<string>();
            foreach (var file in files.Where(f => !string.IsNullOrWhiteSpace(f)).Distinct(StringComparer.OrdinalIgnoreCase))
            {
                var isServiceFile = File.Exists(file) && string.Equals(Path.GetExtension(file), ServiceFileExtension, StringComparison.OrdinalIgnoreCase);
                (isServiceFile ? ServiceFiles : InvalidServiceFiles).Add(Path.GetFullPath(file));
            }
        }

        private void StartAsyncImportFiles(object parameter)
        {
            _isImporting = true;
            EventLog = EventLogHelper.Create();
            var serviceFiles = ServiceFiles.ToList();

            Task.Factory.StartNew(() => ImportFiles(serviceFiles), TaskCreationOptions.LongRunning);
        }

        /// <summary>
        /// Imports the service files through the <see cref="LicenseDataImporter"/> and saves what
        /// it added to the database.
        /// </summary>
        private void ImportFiles(IList<string> serviceFiles)
        {
            var status = CommandCompletionStatus.Completed;
            try
            {
                foreach (var invalidFile in InvalidServiceFiles)
                {
                    EventLogHelper.Add(EventLog, EventSeverity.Warning, string.Format("The file {0} is no service file or does not exist.", invalidFile));
                }

                using (var context = new UnitOfWork())
                {
                    var importer = new LicenseDataImporter(_applicationContextFactory) { Context = context };
                    importer.Progressing += OnImporterProgressing;
                    try
                    {
                        foreach (var serviceFile in serviceFiles)
                        {
                            importer.ImportZippedLicenseFilesArchive(serviceFile, EventLog, CancellationToken.None);
                        }
                    }
                    finally
                    {
                        importer.Progressing -= OnImporterProgressing;
                    }
                    context.Save();
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while importing the service files.");
                EventLogHelper.Add(EventLog, EventSeverity.Error, "The service files can't be imported.", ex);
                status = CommandCompletionStatus.Failed;
            }
            finally
            {
                _isImporting = false;
            }

            var handler = CommandCompletionChanged;
            if (handler != null)
            {
                handler(this, new NotifyCommandCompletionEventArgs(StartAsyncImportFilesCommand, status));
            }
        }

        private void OnImporterProgressing(object sender, ProgressingEventArgs e)
        {
            var handler = Progressing;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion
    }
}
