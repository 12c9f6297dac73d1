using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Threading;
using QuareVel.Contracts.Command;
using QuareVel.DataExchange;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Exception;
using QuareVel.Infrastructure;
using QuareVel.InstrumentManagement;
using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.SystemConfiguration.Component;
using QuareVel.Tap;
using QuareVel.Type1077.Model;
using QuareVel.Type1077.PersistenceLayer;
using QuareVel.Type1077.Properties;
using QuareVel.Type1077.Service;
using QuareVel.Type1077.ViewModel;
using QuareVel.UserInterface;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.Type1077
{
    /// <summary>
    /// The model of the instrument assistants: searches the connected instruments of the supported
    /// types, and downloads, uploads, configures and updates the selected one. Each job runs through
    /// the view model that carries it; the call returns when the job has ended, but for the search
    /// and the upload: these run on without blocking the caller (the thread of the screen) and
    /// report their end with <see cref="Changed"/>.
    /// </summary>
    [CLSCompliant(false)]
    public class Type1077Manager : IModel, IProvideProgressInformation, IConsumeDataSource<CommandParameterSet>
    {
        #region Fields

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        private readonly UnitOfWorkFactory<IType1077Context> _type1077ContextFactory;
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private readonly InstrumentSearchModel _searchModel;
        private UnitOfWork _context;
        private CommandParameterSet _uploadParameters;

        /// <summary>
        /// The instrument types of the program's edition, shared by all managers: the instrument
        /// component sets them when it gets its unit of work.
        /// </summary>
        private static InstrumentTypes[] _supportedInstrumentTypes;

        #endregion

        #region Construction

        public Type1077Manager()
            : this(new UnitOfWorkFactory<IType1077Context>(Type1077Context.Create))
        {
        }

        public Type1077Manager(UnitOfWorkFactory<IType1077Context> type1077ContextFactory)
        {
            Contract.Requires<ArgumentNullException>(type1077ContextFactory != null, "type1077ContextFactory != null");

            _type1077ContextFactory = type1077ContextFactory;
            _applicationContextFactory = new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create);
            _searchModel = new InstrumentSearchModel();
            FoundInstruments = new ObservableCollection<IClient>();
            EventLog = EventLogHelper.Create();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the unit of work of the jobs.
        /// </summary>
        public UnitOfWork Context
        {
            get { return _context; }
            set
            {
                try
                {
                    _context = value;
                    _context.Register(_type1077ContextFactory);
                    _context.Register(_applicationContextFactory);
                }
                catch (System.Exception e)
                {
                    Logger.Error(e, "Failure while setting context for {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the instruments the last search found.
        /// </summary>
        public ObservableCollection<IClient> FoundInstruments { get; private set; }

        /// <summary>
        /// Gets or sets whether the measurements are erased from the instrument after a download.
        /// </summary>
        public bool EraseFlashDataOnInstrument { get; set; }

        /// <summary>
        /// Gets the event log of the last job.
        /// </summary>
        public EventLog EventLog { get; private set; }

        /// <summary>
        /// Gets how the last upload ended (<see cref="CommandCompletionStatus.None"/> while it runs and after a search).
        /// </summary>
        public CommandCompletionStatus UploadStatus { get; private set; }

        #endregion

        #region Events

        public event EventHandler<ModelChangedEventArgs> Changed;

        public event EventHandler<ProgressingEventArgs> Progressing;

        #endregion

        #region Methods

        /// <summary>
        /// Sets the instrument types the search of every manager accepts.
        /// </summary>
        public void SupportInstruments(InstrumentTypes[] instrumentTypes)
        {
            _supportedInstrumentTypes = instrumentTypes ?? new InstrumentTypes[0];
        }

        /// <summary>
        /// Takes the parameters of the upload: the patients to upload ("Patients").
        /// </summary>
        public void SetDataSource(CommandParameterSet dataSource)
        {
            _uploadParameters = dataSource;
        }

        /// <summary>
        /// Starts the search of the ports for connected instruments of the supported types (when
        /// none are set yet, the instrument component of the program gets this unit of work and sets
        /// those of the edition); when it has ended, <see cref="FoundInstruments"/> holds those found.
        /// </summary>
        public async void SearchInstruments()
        {
            EventLog = EventLogHelper.Create();
            UploadStatus = CommandCompletionStatus.None;
            if (_supportedInstrumentTypes == null)
            {
                foreach (var component in ComponentManager.Instance.Get<Type1077InstrumentComponent>())
                {
                    component.Context = Context;
                }
            }

            var instruments = await _searchModel.SearchConnectedInstrumentsAsync(_supportedInstrumentTypes ?? new InstrumentTypes[0], EventLog, CancellationToken.None);
            FoundInstruments = new ObservableCollection<IClient>(instruments);
            Refresh();
        }

        /// <summary>
        /// Forgets the instruments found.
        /// </summary>
        public void ResetFoundInstrument()
        {
            FoundInstruments = new ObservableCollection<IClient>();
            Refresh();
        }

        /// <summary>
        /// Downloads the measurements of the instrument into the database.
        /// </summary>
        /// <exception cref="InstrumentCommunicationException">The download failed.</exception>
        public void DownloadInstrumentData(Type1077Instrument instrument)
        {
            Contract.Requires<ArgumentNullException>(instrument != null, "instrument != null");

            var viewModel = new InstrumentDataDownloadViewModel { Context = Context };
            var status = RunToCompletion(viewModel, h => viewModel.DataExchangeCommandCompletionChanged += h, () => viewModel.DownloadInstrumentDataCommand.Execute(instrument));
            EventLog = viewModel.EventLog;
            ThrowOnFailure(status, Resources.Type1077Manager_DataDownloadFailure);
        }

        /// <summary>
        /// Erases the measurements on the instrument.
        /// </summary>
        /// <param name="instrument">The instrument.</param>
        /// <param name="onlyWhenRequested">When true the flash is erased only if <see cref="EraseFlashDataOnInstrument"/> is set.</param>
        public void EraseInstrumentFlash(Type1077Instrument instrument, bool onlyWhenRequested)
        {
            Contract.Requires<ArgumentNullException>(instrument != null, "instrument != null");

            if (onlyWhenRequested && !EraseFlashDataOnInstrument)
            {
                return;
            }

            try
            {
                Type1077CommandExecutionHelper.ExecuteCommand(instrument, InstrumentCommand.InstrumentCommands.EraseInstrumentFlash, CancellationToken.None, EventLog, null, null, Progressing);
            }
            catch (InstrumentCommunicationException ex)
            {
                EventLogHelper.Add(EventLog, EventSeverity.Error, Resources.InstrumentFlashDeletionError, ex);
                throw;
            }
        }

        /// <summary>
        /// Starts sending the patients of the upload's parameters to the instrument; when it has
        /// ended, <see cref="EventLog"/> tells the result.
        /// </summary>
        public void UploadInstrumentData(Type1077Instrument instrument)
        {
            Contract.Requires<ArgumentNullException>(instrument != null, "instrument != null");

            var viewModel = new InstrumentDataUploadViewModel();
            var parameters = new CommandParameterSet(_uploadParameters);
            parameters.Add("Instrument", instrument);
            parameters.Add("EventLog", EventLog = EventLogHelper.Create());
            UploadStatus = CommandCompletionStatus.None;
            viewModel.DataExchangeCommandCompletionChanged += (sender, e) =>
            {
                UploadStatus = e.Status;
                Refresh();
            };
            viewModel.Progressing += OnProgressing;
            viewModel.UploadInstrumentDataCommand.Execute(parameters);
        }

        /// <summary>
        /// Synchronizes the configuration of the instrument: settings, firmware, licences and
        /// speech files.
        /// </summary>
        /// <param name="instrument">The instrument.</param>
        /// <param name="waitForCompletion">When false the call returns once the configuration has started.</param>
        /// <exception cref="InstrumentCommunicationException">The configuration failed.</exception>
        public void ConfigureInstrument(Type1077Instrument instrument, bool waitForCompletion)
        {
            Contract.Requires<ArgumentNullException>(instrument != null, "instrument != null");

            var viewModel = new InstrumentConfigurationViewModel();
            if (!waitForCompletion)
            {
                viewModel.UploadInstrumentConfigurationCommand.Execute(instrument);
                return;
            }

            var status = RunToCompletion(viewModel, h => viewModel.DataExchangeCommandCompletionChanged += h, () => viewModel.UploadInstrumentConfigurationCommand.Execute(instrument));
            EventLog = viewModel.EventLog;
            ThrowOnFailure(status, Resources.Type1077Manager_CantConfigureInstrument);
        }

        /// <summary>
        /// Sends a newer firmware image of the database to the instrument, if there is one.
        /// </summary>
        public void UpdateFirmware(Type1077Instrument instrument)
        {
            Contract.Requires<ArgumentNullException>(instrument != null, "instrument != null");

            EventLog = EventLogHelper.Create();
            var firmwareImage = new FirmwareAcquisitionService { Context = Context }.GetNewInstrumentFirmwareAsync(instrument, CancellationToken.None, EventLog).Result;
            if (firmwareImage == null)
            {
                return;
            }

            var uploadService = new FirmwareUploadService();
            try
            {
                uploadService.Progressing += OnProgressing;
                uploadService.UploadFirmwareAsync(instrument, firmwareImage, CancellationToken.None, EventLog).Wait();
            }
            finally
            {
                uploadService.Progressing -= OnProgressing;
            }
        }

        public void Refresh()
        {
            if (Changed != null)
            {
                Changed(this, ModelChangedEventArgs.Create(FoundInstruments, ChangeType.ListLoaded));
            }
        }

        /// <summary>
        /// Starts a job of a view model and waits for the completion it reports.
        /// </summary>
        private CommandCompletionStatus RunToCompletion(IProvideProgressInformation viewModel, Action<EventHandler<NotifyCommandCompletionEventArgs>> subscribe, Action start)
        {
            var status = CommandCompletionStatus.None;
            using (var completed = new ManualResetEventSlim(false))
            {
                subscribe((sender, e) =>
                {
                    status = e.Status;
                    completed.Set();
                });
                viewModel.Progressing += OnProgressing;
                try
                {
                    start();
                    completed.Wait();
                }
                finally
                {
                    viewModel.Progressing -= OnProgressing;
                }
            }

            return status;
        }

        private static void ThrowOnFailure(CommandCompletionStatus status, string message)
        {
            if (status == CommandCompletionStatus.Failed)
            {
                throw ExceptionFactory.Instance.CreateException<InstrumentCommunicationException>(message);
            }
        }

        private void OnProgressing(object sender, ProgressingEventArgs e)
        {
            if (Progressing != null)
            {
                Progressing(this, e);
            }
        }

        #endregion
    }
}
