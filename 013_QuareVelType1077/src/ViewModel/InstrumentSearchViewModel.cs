/*
 * Searches for connected instruments whose types are allowed by the running application system and
 * shows the results in ConnectedInstruments. Each search creates a new token source, a new result
 * collection, a new unit of work (whose setter also builds a new InstrumentSearchModel) and a new
 * event log. It then awaits the model's search and adds whatever it returns. Both search and
 * cancel availability depend on the _cancellationToken field, and cancelling resets that field to
 * CancellationToken.None. InstrumentSearchCompleted is raised after every search, whether it
 * succeeds or fails.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using QuareVel.Contracts.Command;
using QuareVel.DataPersistence;
using QuareVel.InstrumentManagement;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;
using QuareVel.SystemConfiguration;
using QuareVel.Tap;
using QuareVel.Extensions;
using QuareVel.Type1077.Model;
using QuareVel.UserInterface;
using System.Diagnostics.Contracts;
using QuareVel.Events;
using QuareVel.ViewModel;

namespace QuareVel.Type1077.ViewModel {
    internal class InstrumentSearchViewModel : ViewModelBase {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);
        private UnitOfWork _context;

        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;

        private ObservableCollection<IClient> _connectedInstruments;

        private ICommand _searchConnectedInstrumentsCommand;
        private ICommand _cancelSearchConnectedInstrumentsCommand;

        private CancellationTokenSource _cancellationTokenSource;
        private CancellationToken _cancellationToken;

        private readonly IDialogService _dialogService;

        private InstrumentSearchModel _searchModel;

        /// <summary>
        /// The array is set only in the constructor and is passed to the search model as it is,
        /// including when it is null.
        /// </summary>
        public readonly InstrumentTypes[] SupportedInstrumentTypes;

        public ObservableCollection<IClient> ConnectedInstruments {
            get {
                return _connectedInstruments;
            }

            // Only the search replaces the collection, and it does so through this setter so that
            // bound views receive the changing and changed notifications around the swap.
            private set {
                NotifyPropertyChanging("ConnectedInstruments");
                _connectedInstruments = value;
                NotifyPropertyChanged("ConnectedInstruments");
            }
        }

        public UnitOfWork Context {
            get {
                return _context;
            }

            set {
                try {
                    _context = value;
                    // The search model is replaced only after registration succeeds, so setting
                    // Context before each search gives that search a new model; if Register
                    // throws, the previous model stays.
                    _context.Register(_applicationContextFactory);

                    _searchModel = new InstrumentSearchModel();
                } catch (System.Exception ex) {
                    Logger.Error(ex, "Failure while setting context for {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        public ICommand SearchConnectedInstrumentsCommand {
            get {
                return _searchConnectedInstrumentsCommand ?? (_searchConnectedInstrumentsCommand = new RelayCommand(SearchConnectedInstruments,
                                                                                                                    IsSearchConnectedInstrumentAvailable));
            }
        }

        public ICommand CancelSearchConnectedInstrumentsCommand {
            get {
                return _cancelSearchConnectedInstrumentsCommand ?? (_cancelSearchConnectedInstrumentsCommand = new RelayCommand(CancelSearchConnectedInstruments,
                                                                                                                                IsCancelSearchConnectedInstrumentsAvailable));
            }
        }

        /// <summary>
        /// These are public delegate fields rather than events, so any holder of the view model can
        /// replace or invoke them directly.
        /// </summary>
        public EventHandler InstrumentSearchCompleted;
        public EventHandler InstrumentSearchCanceled;

        public InstrumentSearchViewModel(IDialogService dialogService,
                                         UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory) {
            Contract.Requires<ArgumentNullException>(dialogService != null, "dialogService != null");

            Contract.Requires<ArgumentNullException>(applicationContextFactory != null, "applicationContextFactory != null");

            _dialogService = dialogService;
            _applicationContextFactory = applicationContextFactory;

            IsAsync = true;

            // Checks run in order and later matches overwrite earlier ones, so Mira or the
            // allow-all setting always yields the full list; any other edition without allow-all
            // leaves the array null.
            if (SystemConfigurationManager.Instance.ApplicationSystem == ApplicationSystem.PathDesk) {
                SupportedInstrumentTypes = new[] {
                    InstrumentTypes.Senti,
                    InstrumentTypes.SentiPlus,
                    InstrumentTypes.Sentiero,
                    InstrumentTypes.SentieroScreen,
                    InstrumentTypes.SentieroAdvanced,
                    InstrumentTypes.SentieroPlus,
                    InstrumentTypes.SentieroTymp,
                    InstrumentTypes.SentieroTympScreen,
                    InstrumentTypes.SentieroAbrScreen,
                    InstrumentTypes.Vero,
                    InstrumentTypes.Vero2,
                    InstrumentTypes.Vero2019,
                    InstrumentTypes.Vera
                };
            }

            if (SystemConfigurationManager.Instance.ApplicationSystem == ApplicationSystem.PathMedOutlet) {
                SupportedInstrumentTypes = new[] {
                    InstrumentTypes.AccuScreenFeatureInstrument,
                    InstrumentTypes.AccuScreenBasicInstrument,
                    InstrumentTypes.AlphaOaePlus,
                    InstrumentTypes.AlphaOae
                };
            }

            if (SystemConfigurationManager.Instance.ApplicationSystem == ApplicationSystem.Mira || SystemConfigurationManager.Instance.AllowAllInstruments) {
                SupportedInstrumentTypes = new[] {
                    InstrumentTypes.Senti,
                    InstrumentTypes.SentiPlus,
                    InstrumentTypes.Sentiero,
                    InstrumentTypes.SentieroScreen,
                    InstrumentTypes.SentieroAdvanced,
                    InstrumentTypes.SentieroPlus,
                    InstrumentTypes.SentieroTymp,
                    InstrumentTypes.SentieroTympScreen,
                    InstrumentTypes.SentieroAbrScreen,
                    InstrumentTypes.Vero,
                    InstrumentTypes.Vero2,
                    InstrumentTypes.Vero2019,
                    InstrumentTypes.Vera,
                    InstrumentTypes.AccuScreenFeatureInstrument,
                    InstrumentTypes.AccuScreenBasicInstrument,
                    InstrumentTypes.AlphaOaePlus,
                    InstrumentTypes.AlphaOae
                };
            }
        }

        private bool IsSearchConnectedInstrumentAvailable(object obj) {
            // The token is a default value before the first search, so searching is allowed then;
            // cancelling resets the token to a default value, so searching is allowed again.
            if (_cancellationToken.IsCancellationRequested) {
                return false;
            }
            return true;
        }

        public async void SearchConnectedInstruments(object obj) {
            try {
                // A new source replaces the field without cancelling a search that is already
                // running; that search keeps the token it was given.
                _cancellationTokenSource = new CancellationTokenSource();
                _cancellationToken = _cancellationTokenSource.Token;

                // The result list is emptied before the search begins, so a failed search leaves
                // an empty list and earlier results do not remain.
                ConnectedInstruments = new ObservableCollection<IClient>();

                Context = new UnitOfWork();
                EventLog = EventLogHelper.Create();

                // Context must be set before this call, because its setter is what creates the
                // _searchModel used here.
                IEnumerable<IClient> instruments = await _searchModel.SearchConnectedInstrumentsAsync(SupportedInstrumentTypes,
                                                                                                      EventLog,
                                                                                                      _cancellationToken);
                // A null or empty result adds nothing and leaves the new collection empty.
                if (instruments != null && instruments.Any()) {
                    ConnectedInstruments.AddRange(instruments);
                }
            } catch (System.Exception ex) {
                // Every exception is logged and shown in a dialog; none leaves this async void
                // method.
                Logger.Error(ex, "Failure while searching for instruments");

                _dialogService.ShowException("A failure occurred while searching for connected instruments.", ex, DialogImage.Error);
            } finally {
                // The completion handlers are started through BeginInvoke in finally, so listeners
                // are told after a failure as well, on another thread, without this method waiting
                // for them.
                if (InstrumentSearchCompleted != null) {
                    InstrumentSearchCompleted.BeginInvoke(this, EventArgs.Empty, null, null);
                }
            }
        }

        private bool IsCancelSearchConnectedInstrumentsAvailable(object obj) {
            // A default token cannot be cancelled, so cancel stays unavailable until the first
            // search creates a source; afterwards it stays available until cancelled, even when
            // no search is running.
            if (_cancellationToken.CanBeCanceled == false) {
                return false;
            }
            return true;
        }

        private void CancelSearchConnectedInstruments(object obj) {
            // The availability check is repeated here so that a direct call before any search,
            // when no source exists yet, does nothing.
            if (IsCancelSearchConnectedInstrumentsAvailable(obj) == false) {
                return;
            }
            // The running search holds its own copy of the token, so it still sees the
            // cancellation after the field is reset just below.
            _cancellationTokenSource.Cancel();
            _cancellationToken = CancellationToken.None;
        }
    }
}
