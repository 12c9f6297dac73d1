/*
 * Edits the application-wide settings that are stored as key/value entries for the system
 * configuration component, and shows them to a view as one GlobalSystemConfiguration object plus a
 * set of commands. LoadSystemConfiguration reads the entries through a repository on a unit of
 * work, parses each string into a typed property with a fallback, and replaces SystemConfiguration
 * in one assignment. Save writes the typed values back as strings, commits the unit of work and
 * then reloads everything from the database. Unsaved, undo and revert state comes from the
 * injected command manager; the save, suspend and revert predicates query it, and
 * InitializeFromDatabase resets it after each reload. Instrument and data exchange plugins are
 * fetched lazily inside the CanExecute predicates, and the matching load commands take the first
 * plugin's navigation commands and give them the navigation service.
 */
using QuareVel.Automaton.Command;
using QuareVel.DataExchange;
using QuareVel.DataPersistence;
using QuareVel.Infrastructure;
using QuareVel.InstrumentManagement;
using QuareVel.Logging;
using QuareVel.Properties;
using QuareVel.Reporting;
using QuareVel.SystemConfiguration.DirectPrint;
using QuareVel.SystemConfiguration.PersistenceLayer;
using QuareVel.SystemConfiguration.Services.Contracts;
using QuareVel.Tap;
using QuareVel.UserInterface;
using QuareVel.UserProfileManagement;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using ICommand = System.Windows.Input.ICommand;
using QuareVel.PersistenceLayer;

namespace QuareVel.SystemConfiguration
{
    /// <summary>
    /// GlobalSystemConfigurationViewModel
    /// </summary>
    public class GlobalSystemConfigurationViewModel : INotifyPropertyChanged, INotifyPropertyChanging, INotifyPropertyValueChanged
    {
        #region References

        /// <summary>
        /// <see cref="SystemConfigurationManager"/>
        /// </summary>
        private readonly UnitOfWorkFactory<ISystemConfigurationContext> _systemConfigurationContextFactory;

        /// <summary>
        /// <see cref="ApplicationContext"/>
        /// </summary>
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;

        /// <summary>
        /// <see cref="UserRepository"/>
        /// </summary>
        private Repository<IApplicationModelContext, User> _userRepository;

        /// <summary>
        /// <see cref="ActiveUsers"/>
        /// </summary>
        private Dictionary<string, Guid> _activeUsers;

        /// <summary>
        /// <see cref="SystemConfigurationRepository"/>
        /// </summary>
        private Repository<ISystemConfigurationContext, SystemConfigurationEntry> _systemConfigurationRepository;

        /// <summary>
        /// <see cref="SystemConfiguration"/>
        /// </summary>
        private GlobalSystemConfiguration _systemConfiguration;

        /// <summary>
        /// <see cref="Context"/>
        /// </summary>
        private UnitOfWork _context;

        /// <summary>
        /// <see cref="NavigationService"/>
        /// </summary>
        private readonly INavigationService _navigationService;

        /// <summary>
        /// <see cref="DialogService"/>
        /// </summary>
        private readonly IDialogService _dialogService;

        /// <summary>
        /// <see cref="PrintFileNameRegEx"/>
        /// </summary>
        private readonly IProvidePrintFileNamePatternService _printFileNamePatternProviderService;

        #endregion //References

        #region Locker

        /// <summary>
        /// InstrumentPlugin locker
        /// </summary>
        private volatile ObservableCollection<IInstrumentPlugin> _instrumentPlugins;
        /// <summary>
        /// Guards the first load of _instrumentPlugins in IsLoadInstrumentPluginsAvailable. The
        /// field is volatile, so the null check outside the lock sees a list that another thread
        /// has already published. The second check inside the lock stops the helper from being
        /// called twice.
        /// </summary>
        private readonly object _instrumentPluginLocker;

        /// <summary>
        /// Data exchange plugin locker
        /// </summary>
        private volatile ObservableCollection<IProvideDataExchangeModules> _dataExchangePlugins;
        /// <summary>
        /// Guards the first load of _dataExchangePlugins in IsLoadDataExchangePluginsAvailable, in
        /// the same double-checked way as the instrument plugin locker.
        /// </summary>
        private readonly object _dataExchangePluginLocker;

        #endregion // Locker

        #region InternalState

        /// <summary>
        /// Command Manager
        /// </summary>
        private readonly ICommandManager _commandManager;

        #endregion //InternalState

        #region Behavior

        /// <summary>
        /// Command that shows firmware file import view
        /// </summary>
        private ICommand _navigateToInstrumentFirmwareImportCommand;

        #endregion // Properties

        #region Notifications

        /// <summary>
        /// Notification id of the modification of <see cref="IsSuspendCommandAvailable"/>
        /// </summary>
        public const string SuspendDialogNotification = "YouMaySuspendYourDialog";

        /// <summary>
        /// Notification id of the modification of <see cref="ActiveUsers"/>
        /// </summary>
        public const string ActiveUsersNotification = "ActiveUsers";

        #endregion //Notifications

        #region Keys for Configuration Entries

        /// <summary>
        /// Keys of the entries stored under Signatures.ComponentPathSystemConfiguration.
        /// LoadSystemConfiguration reads each key and StoreGlobalSystemConfigurationEntries writes
        /// it back. Renaming a value here therefore orphans the stored row, and the next save
        /// creates a separate entry under the new key.
        /// </summary>
        private const string KeyDefaultSystemLanguage = "DefaultSystemLanguage";

        private const string KeyTryAutoLoginUser = "TryAutoLoginUser";

        private const string KeyAutoLoginUserId = "AutoLoginUserId";

        /// <summary>
        /// Stored as the integer value of DirectPrintOutputSystemType, not as its name, unlike the
        /// other enum-valued keys.
        /// </summary>
        private const string KeyDirectPrintOutputSystem = "DirectPrintOutputSystem";

        private const string KeyDirectPrintDataFolder = "DirectPrintDataFolder";

        /// <summary>
        /// Holds the default picture. The ReportPicture entry is stored empty whenever the chosen
        /// picture equals this default, and LoadSystemConfiguration maps an empty ReportPicture
        /// back to the default.
        /// </summary>
        private const string KeyDefaultReportPicture = "DefaultReportPicture";

        private const string KeyReportPicture = "ReportPicture";

        private const string KeyReportAddress = "ReportAddress";

        private const string KeyTrackingSystem = "TrackingSystem";

        private const string KeyUserManagementOnInstrument = "UserManagementOnInstrument";

        private const string KeySupportUsbOnly = "SupportUsbOnly";

        private const string KeyDisplayMessageAfterSuccessfullyDeletion = "DisplayMessageAfterSuccessfullyDeletion";

        private const string KeyDisplayMessageAfterSuccessfullyStorage = "DisplayMessageAfterSuccessfullyStorage";

        private const string KeyDisplayDataModificationWarning = "DisplayDataModificationWarning";

        private const string KeyPageFormat = "PageFormat";

        private const string KeyDirectPrintReportCategory = "DirectPrintReportCategory";

        /// <summary>
        /// These public keys can be used outside this class to address the same stored entries.
        /// </summary>
        public const string KeyPrintFileNamePattern = "KeyPrintFileNamePattern";

        public const string KeyAepTraceSmooth = "AepTraceSmooth";

        public const string KeyReflexDeflectionPositive = "ReflexDeflectionPositive";

        #endregion

        #region Laufzeit

        /// <summary>
        /// <see cref="PrintFileNameRegEx"/>
        /// </summary>
        private string _printFileNameRegEx;

        /// <summary>
        /// <see cref="LoadSystemConfigurationCommand"/>
        /// </summary>
        private ICommand _loadSystemConfigurationCommand;

        /// <summary>
        /// <see cref="LoadUsersCommand"/>
        /// </summary>
        private ICommand _loadUsersCommand;

        /// <summary>
        /// <see cref="CallHelpCommand"/>
        /// </summary>
        private ICommand _callHelpCommand;

        /// <summary>
        /// <see cref="LoadInstrumentPluginsCommand"/>
        /// </summary>
        private ICommand _loadInstrumentPluginsCommand;

        /// <summary>
        /// <see cref="SuspendCommand"/>
        /// </summary>
        private ICommand _suspendCommand;

        /// <summary>
        /// <see cref="SaveCommand"/>
        /// </summary>
        private ICommand _saveChangesCommand;

        /// <summary>
        /// <see cref="RevertLastChangeCommand"/>
        /// </summary>
        private ICommand _revertLastChangeCommand;

        /// <summary>
        /// <see cref="RevertAllChangesCommand"/>
        /// </summary>
        private ICommand _revertAllChangesCommand;

        /// <summary>
        /// <see cref="NavigateToInstrumentConfigurationSynchronizationCommand"/>
        /// </summary>
        private ICommand _navigateToInstrumentConfigurationSynchronizationCommand;

        /// <summary>
        /// <see cref="NavigateToDataExchangeConfigurationCommand"/>
        /// </summary>
        private ICommand _navigateToDataExchangeConfigurationCommand;

        /// <summary>
        /// <see cref="LoadDataExchangePluginsCommand"/>
        /// </summary>
        private ICommand _loadDataExchangePluginsCommand;

        /// <summary>
        /// <see cref="SetReportPictureCommand"/>
        /// </summary>
        private ICommand _setReportPictureCommand;

        #endregion //Runtime

        #region WorkflowProperties

        /// <summary>
        /// See <see cref="GlobalSystemConfiguration"/>
        /// </summary>
        public GlobalSystemConfiguration SystemConfiguration
        {
            get
            {
                return _systemConfiguration;
            }

            set
            {
                // Listeners get PropertyChanging before the reference is replaced and
                // PropertyChanged after it. LoadSystemConfiguration assigns a new object on every
                // load, so bindings see a different instance each time.
                NotifyPropertyChanging(nameof(SystemConfiguration));
                _systemConfiguration = value;
                NotifyPropertyChanged(nameof(SystemConfiguration));
            }
        }

        /// <summary>
        /// <see cref="PrintFileNamePattern"/>
        /// </summary>
        public string PrintFileNameRegEx
        {
            get
            {
                return _printFileNameRegEx;
            }

            set
            {
                // The setter neither compares nor validates, so it notifies even when the value is
                // unchanged. LoadSystemConfiguration sets it from the provider only while the
                // field is blank.
                NotifyPropertyChanging(nameof(PrintFileNameRegEx));
                _printFileNameRegEx = value;
                NotifyPropertyChanged(nameof(PrintFileNameRegEx));
            }
        }

        /// <summary>
        /// Fires a command that navigates to <see cref="NavigateToInstrumentFirmwareImportView"/>
        /// </summary>
        public ICommand NavigateToInstrumentFirmwareImportCommand
        {
            get
            {
                return _navigateToInstrumentFirmwareImportCommand;
            }

            // LoadInstrumentPlugins assigns this from the first instrument plugin. It stays null
            // until that command has run with a plugin that offers a NavigationCommand.
            protected set
            {
                NotifyPropertyChanging(nameof(NavigateToInstrumentFirmwareImportCommand));
                _navigateToInstrumentFirmwareImportCommand = value;
                NotifyPropertyChanged(nameof(NavigateToInstrumentFirmwareImportCommand));
            }
        }

        /// <summary>
        /// <see cref="User"/> <see cref="Id"/>s and their login name
        /// </summary>
        public ReadOnlyDictionary<string, Guid> ActiveUsers
        {
            get
            {
                // Wraps the current dictionary in a new read-only view on each call. Until
                // LoadUsers has run, _activeUsers is null, and the ReadOnlyDictionary constructor
                // throws ArgumentNullException.
                return new ReadOnlyDictionary<string, Guid>(_activeUsers);
            }
        }

        /// <summary>
        /// Command that initializes <see cref="GlobalSystemConfiguration"/>
        /// </summary>
        public ICommand LoadSystemConfigurationCommand
        {
            get
            {
                // Created on first access and cached, so every binding gets the same instance. No
                // CanExecute predicate is passed, so nothing here gates loading.
                return _loadSystemConfigurationCommand ?? (_loadSystemConfigurationCommand = new RelayCommand((LoadSystemConfiguration)));
            }
        }

        /// <summary>
        /// Command that initializes <see cref="ActiveUsers"/>
        /// </summary>
        public ICommand LoadUsersCommand
        {
            get
            {
                return _loadUsersCommand ?? (_loadUsersCommand = new RelayCommand((LoadUsers)));
            }
        }

        /// <summary>
        /// Fires help action
        /// </summary>
        public ICommand CallHelpCommand
        {
            get
            {
                // The predicate passed here always returns true, so this code places no condition
                // on calling help.
                return _callHelpCommand ?? (_callHelpCommand = new RelayCommand((CallHelp), (IsCallHelpCommandAvailable)));
            }
        }

        /// <summary>
        /// Loads <see cref="IInstrumentPlugin"/>
        /// </summary>
        public ICommand LoadInstrumentPluginsCommand
        {
            get
            {
                // The predicate also performs the lazy plugin lookup. The list is therefore loaded
                // the first time the UI asks whether this command can execute.
                return _loadInstrumentPluginsCommand ?? (_loadInstrumentPluginsCommand = new RelayCommand((LoadInstrumentPlugins), IsLoadInstrumentPluginsAvailable));
            }
        }

        /// <summary>
        /// Leaves the module without saving
        /// </summary>
        public ICommand SuspendCommand
        {
            get
            {
                // Suspend itself only raises SuspendDialogNotification. All saving or discarding
                // happens earlier, in the predicate, when it is evaluated with unsaved changes
                // pending.
                return _suspendCommand ?? (_suspendCommand = new RelayCommand((Suspend), (IsSuspendCommandAvailable)));
            }
        }

        /// <summary>
        /// Saves the changes to the database
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                // Enabled only while a configuration is loaded and the command manager reports
                // unsaved changes.
                return _saveChangesCommand ?? (_saveChangesCommand = new RelayCommand((Save), (IsSaveCommandAvailable)));
            }
        }

        /// <summary>
        /// Revert last change
        /// </summary>
        public ICommand RevertLastChangeCommand
        {
            get
            {
                // Undoes a single step. The predicate additionally requires undo to be enabled on
                // the command manager.
                return _revertLastChangeCommand ?? (_revertLastChangeCommand = new RelayCommand((RevertLastChange), (IsRevertLastChangeAvailable)));
            }
        }

        /// <summary>
        /// Revert all changes
        /// </summary>
        public ICommand RevertAllChangesCommand
        {
            get
            {
                // Reloads the whole state from the database instead of undoing step by step. It is
                // enabled as soon as one undoable step exists.
                return _revertAllChangesCommand ?? (_revertAllChangesCommand = new RelayCommand((RevertAllChanges), (IsRevertAllChangesAvailable)));
            }
        }

        /// <summary>
        /// Navigates to the instrument configuration synchronization menu item.
        /// </summary>
        public ICommand NavigateToInstrumentConfigurationSynchronizationCommand
        {
            get { return _navigateToInstrumentConfigurationSynchronizationCommand; }
            protected set
            {
                // LoadInstrumentPlugins assigns this, after first attaching the navigation service
                // and the unsaved-changes guard.
                NotifyPropertyChanging(nameof(NavigateToInstrumentConfigurationSynchronizationCommand));
                _navigateToInstrumentConfigurationSynchronizationCommand = value;
                NotifyPropertyChanged(nameof(NavigateToInstrumentConfigurationSynchronizationCommand));
            }
        }

        /// <summary>
        /// Navigates to the data exchange configuration.
        /// </summary>
        public ICommand NavigateToDataExchangeConfigurationCommand
        {
            get { return _navigateToDataExchangeConfigurationCommand; }
            protected set
            {
                // LoadDataExchangePlugins assigns this from the first configurable data exchange
                // plugin. It stays null until then.
                NotifyPropertyChanging(nameof(NavigateToDataExchangeConfigurationCommand));
                _navigateToDataExchangeConfigurationCommand = value;
                NotifyPropertyChanged(nameof(NavigateToDataExchangeConfigurationCommand));
            }
        }

        /// <summary>
        /// Loads data exchange plugins
        /// </summary>
        public ICommand LoadDataExchangePluginsCommand
        {
            get
            {
                // As with instrument plugins, the predicate performs the lazy lookup of data
                // exchange plugins.
                return _loadDataExchangePluginsCommand ?? (_loadDataExchangePluginsCommand = new RelayCommand((LoadDataExchangePlugins), IsLoadDataExchangePluginsAvailable));
            }
        }

        /// <summary>
        /// Sets <see cref="GlobalSystemConfiguration"/> new picture as report picture
        /// </summary>
        public ICommand SetReportPictureCommand
        {
            get
            {
                // No CanExecute predicate is given, so the command can run at any time and relies
                // on SystemConfiguration having been loaded.
                return _setReportPictureCommand ?? (_setReportPictureCommand = new RelayCommand(SetReportPicture));
            }
        }

        /// <summary>
        /// Sets system <see cref="GlobalSystemConfiguration"/> new picture as report picture
        /// </summary>
        /// <param name="obj">Image object</param>
        private void SetReportPicture(object obj)
        {
            // The parameter is cast with as, so anything that is not an Image reaches
            // ChangeReportPicture as null.
            SystemConfiguration.ChangeReportPicture(obj as Image);
        }

        #endregion //Properties

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationService">Navigatation service</param>
        /// <param name="dialogService">Dialog service</param>
        /// <param name="printFileNamePatternProviderService">Print file name pattern provider</param>
        /// <param name="systemConfigurationContextFactory">Data context factory</param>
        /// <param name="applicationContextFactory"><see cref="IApplicationModelContext"/></param>
        /// <param name="commandManager"><see cref="ICommandManager"/></param>
        public GlobalSystemConfigurationViewModel(INavigationService navigationService, IDialogService dialogService,
                                                  IProvidePrintFileNamePatternService printFileNamePatternProviderService,
                                                  UnitOfWorkFactory<ISystemConfigurationContext> systemConfigurationContextFactory, UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
                                                  ICommandManager commandManager)
        {
            // Only these four arguments are checked by contract. applicationContextFactory and
            // commandManager are stored as given.
            Contract.Requires<ArgumentNullException>(systemConfigurationContextFactory != null);
            Contract.Requires<ArgumentNullException>(navigationService != null);
            Contract.Requires<ArgumentNullException>(dialogService != null);
            Contract.Requires<ArgumentNullException>(printFileNamePatternProviderService != null);
            _printFileNamePatternProviderService = printFileNamePatternProviderService;
            _systemConfigurationContextFactory = systemConfigurationContextFactory;
            _applicationContextFactory = applicationContextFactory;
            _navigationService = navigationService;
            _dialogService = dialogService;
            // Assigning Context runs its setter, which registers both factories and builds the
            // repositories. The factory fields must therefore already be set here; moving this
            // line above them would pass null factories to Register.
            Context = new UnitOfWork { ContextOptions = { LazyLoadingEnabled = true }};

            _instrumentPluginLocker = new object();
            _dataExchangePluginLocker = new object();
            // Stored even when null. The command predicates and RevertLastChange check it before
            // use.
            _commandManager = commandManager;
        }
        #endregion //Construction

        #region DataPersistence

        /// <summary>
        /// Gets or sets the context.
        /// </summary>
        /// <value>The context.</value>
        protected UnitOfWork Context
        {
            get
            {
                return _context;
            }
            set
            {
                // Both repositories are rebuilt on every assignment, so they always share the
                // current unit of work. Entries added by GetOrCreateSystemConfigurationEntry go
                // into this unit of work and are committed by _context.Save.
                try
                {
                    _context = value;
                    _context.Register(_systemConfigurationContextFactory);
                    _context.Register(_applicationContextFactory);
                    _systemConfigurationRepository = new Repository<ISystemConfigurationContext, SystemConfigurationEntry>(_context, ctx => ctx.SystemConfigurationEntries);
                    _userRepository = new Repository<IApplicationModelContext, User>(_context, ctx => ctx.Users);
                    // Enables lazy loading again through the user repository's context, in
                    // addition to the option set in the constructor's initializer.
                    _userRepository.Context.ContextOptions.LazyLoadingEnabled = true;
                }
                catch (System.Exception eException)
                {
                    // The exception is logged with this type's full name and rethrown. A failure
                    // during the assignment in the constructor therefore fails construction.
                    Logger.Error(eException, "Failure while setting context for plugin {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        #endregion //DataPersistence

        #region INotification

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies the property changed.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        private void NotifyPropertyChanged(string property, object oldValue, object newValue)
        {
            // Raises the plain PropertyChanged event and PropertyValueChanged with the old and new
            // values. A null or empty name raises neither, whereas the single-argument overload
            // rejects such a name by contract.
            if (PropertyChanged != null && !string.IsNullOrEmpty(property))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }

            if (PropertyValueChanged != null && !string.IsNullOrEmpty(property))
            {
                PropertyValueChanged(this, new PropertyValueChangedEventArgs(property, oldValue, newValue));
            }
        }

        /// <summary>
        /// Occurs when a property value is changing.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        #endregion //INotification

        /// <summary>
        /// Predicate for <see cref="LoadInstrumentPluginsCommand"/>.
        /// </summary>
        /// <returns>True if views can be loaded. Otherwise false.</returns>
        private bool IsLoadInstrumentPluginsAvailable(object obj)
        {
            // Double-checked lazy load: the outer check avoids locking once the list exists, and
            // the inner check prevents a second lookup when two callers race. If the helper
            // returns null, the field stays null and the lookup repeats on the next evaluation.
            if (_instrumentPlugins == null)
            {
                lock (_instrumentPluginLocker)
                {
                    if (_instrumentPlugins == null)
                    {
                        _instrumentPlugins = InstrumentPluginHelper.GetActiveInstrumentPlugins();
                    }
                }
            }

            // A null or empty plugin list disables LoadInstrumentPluginsCommand.
            return _instrumentPlugins != null && _instrumentPlugins.Any();
        }

        /// <summary>
        /// Loads instrument plugin modules.
        /// </summary>
        /// <param name="obj">Not needed</param>
        private void LoadInstrumentPlugins(object obj)
        {
            // Relies on the predicate having filled _instrumentPlugins. If the command executes
            // before any predicate evaluation, the list is null and nothing happens.
            if (_instrumentPlugins == null || !_instrumentPlugins.Any())
            {
                return;
            }

            // Only the first active plugin supplies navigation commands. Any further plugins are
            // not consulted.
            var instrumentPlugin = _instrumentPlugins.FirstOrDefault();

            if (instrumentPlugin == null)
            {
                return;
            }

            // Commands that are not NavigationCommand instances are skipped, and the exposed
            // command keeps its previous value.
            var navigationCommand = instrumentPlugin.ShowConfigurationSynchronizationCommand as NavigationCommand;
            if (navigationCommand != null)
            {
                navigationCommand.NavigationService = _navigationService;
                // The guard calls the same unsaved-changes check used by SuspendCommand and passes
                // null. Leaving for synchronization therefore goes through the Yes/No question
                // first.
                navigationCommand.NavigationGuard = () => IsSuspendCommandAvailable(null);
                NavigateToInstrumentConfigurationSynchronizationCommand = navigationCommand;
            }

            var firmwareImportCommand = instrumentPlugin.ShowImportFirmwareFilesCommand as NavigationCommand;
            if (firmwareImportCommand != null)
            {
                // The firmware import command gets the navigation service but no guard, so it is
                // not routed through the unsaved-changes check.
                firmwareImportCommand.NavigationService = _navigationService;
                NavigateToInstrumentFirmwareImportCommand = firmwareImportCommand;
            }

        }

        /// <summary>
        /// Predicate for <see cref="LoadDataExchangePluginsCommand"/>.
        /// </summary>
        /// <returns>True if views can be loaded. Otherwise false.</returns>
        private bool IsLoadDataExchangePluginsAvailable(object obj)
        {
            if (_dataExchangePlugins == null)
            {
                lock (_dataExchangePluginLocker)
                {
                    if (_dataExchangePlugins == null)
                    {
                        // The same double-checked pattern as for instrument plugins. A null result
                        // leaves the field null and the lookup is retried on the next evaluation.
                        _dataExchangePlugins = DataExchangePluginHelper.GetActiveConfigurableDataExchangePlugins();
                    }
                }
            }

            return _dataExchangePlugins != null && _dataExchangePlugins.Any();
        }

        /// <summary>
        /// Loads configurable data exchange plugins.
        /// </summary>
        /// <param name="obj">Not needed</param>
        private void LoadDataExchangePlugins(object obj)
        {
            // Depends on IsLoadDataExchangePluginsAvailable having loaded the list. Before that,
            // the method returns without doing anything.
            if (_dataExchangePlugins == null || !_dataExchangePlugins.Any())
            {
                return;
            }

            var dataExchangePlugin = _dataExchangePlugins.FirstOrDefault();

            if (dataExchangePlugin == null)
            {
                return;
            }

            // Only ShowConfigurationCommand is taken from the first configurable plugin.
            var navigationCommand = dataExchangePlugin.ShowConfigurationCommand as NavigationCommand;
            if (navigationCommand != null)
            {
                navigationCommand.NavigationService = _navigationService;
                NavigateToDataExchangeConfigurationCommand = navigationCommand;
            }
        }

        /// <summary>
        /// Loads global system configuration form database.
        /// </summary>
        /// <param name="obj">Not needed</param>
        private void LoadSystemConfiguration(object obj)
        {
            try
            {
                // Fetched only while blank, so the pattern is requested from the provider once and
                // later reloads reuse it.
                if (string.IsNullOrWhiteSpace(_printFileNameRegEx))
                {
                    PrintFileNameRegEx = _printFileNamePatternProviderService.GetPattern();
                }

                // ToDictionary, keyed on Key, throws ArgumentException if two entries of this
                // component share a key. The catch below logs the exception and rethrows it.
                var systemConfigurationEntries = _systemConfigurationRepository.Query(sce => sce.ComponentId == Signatures.ComponentPathSystemConfiguration).ToDictionary(sce => sce.Key);
                // A new object is filled and assigned at the end. Bindings therefore see one
                // replacement with every value set, rather than a series of partial updates.
                var systemConfiguration = new GlobalSystemConfiguration();

                SystemConfigurationEntry systemConfigurationEntry;

                // The language string is taken as stored. When the key is missing, the property
                // keeps whatever a new GlobalSystemConfiguration holds.
                if (systemConfigurationEntries.TryGetValue(KeyDefaultSystemLanguage, out systemConfigurationEntry))
                {
                    systemConfiguration.DefaultSystemLanguage = systemConfigurationEntry.Value;
                }

                if (systemConfigurationEntries.TryGetValue(KeyTryAutoLoginUser, out systemConfigurationEntry))
                {
                    // Boolean.TryParse accepts True or False in any case, with surrounding
                    // whitespace. Anything else, such as "1", yields null and leaves the default
                    // in place.
                    var autoLoginUserValueAsBoolean = GetValueAsBoolean(systemConfigurationEntry.Value);
                    if (autoLoginUserValueAsBoolean.HasValue)
                    {
                        systemConfiguration.AutoLoginUser = autoLoginUserValueAsBoolean.Value;
                    }
                }

                if (systemConfigurationEntries.TryGetValue(KeyAutoLoginUserId, out systemConfigurationEntry))
                {
                    // GetValueAsGuid returns null both for unparsable text and for Guid.Empty. An
                    // empty stored value, which Save writes when auto login is off, therefore
                    // leaves AutoLoginUserId at its default.
                    var autoLoginUseridGuid = GetValueAsGuid(systemConfigurationEntry.Value);
                    if (autoLoginUseridGuid.HasValue)
                    {
                        systemConfiguration.AutoLoginUserId = autoLoginUseridGuid == Guid.Empty ? null : autoLoginUseridGuid;
                    }
                }

                if (systemConfigurationEntries.TryGetValue(KeyAepTraceSmooth, out systemConfigurationEntry))
                {
                    // Read with the same lenient boolean parse. An unparsable value leaves the
                    // object's default.
                    var aepTraceSmooth = GetValueAsBoolean(systemConfigurationEntry.Value);
                    if (aepTraceSmooth.HasValue)
                    {
                        systemConfiguration.AepTraceSmooth = aepTraceSmooth.Value;
                    }
                }


                if (systemConfigurationEntries.TryGetValue(KeyReflexDeflectionPositive, out systemConfigurationEntry))
                {
                    var reflexDeflectionAsPositive = GetValueAsBoolean(systemConfigurationEntry.Value);
                    if (reflexDeflectionAsPositive.HasValue)
                    {
                        systemConfiguration.ReflexDeflectionPositive = reflexDeflectionAsPositive.Value;
                    }
                }
                              

                // Declared outside the branch because Enum.TryParse fills it only inside the
                // condition below.
                DirectPrintOutputSystemType directPrintConfiguration;
                if (systemConfigurationEntries.TryGetValue(KeyDirectPrintOutputSystem, out systemConfigurationEntry))
                {
                    var printOutputSystemAsInt = systemConfigurationEntry.GetValueAsInt();

                    // The string must both pass GetValueAsInt and parse as the enum. A missing key
                    // or any other value falls back to PrintPreview.
                    if (printOutputSystemAsInt.HasValue && Enum.TryParse(systemConfigurationEntry.Value, true, out directPrintConfiguration))
                    {
                        systemConfiguration.DirectPrintOutputSystem = directPrintConfiguration;
                    }
                    else
                    {
                        systemConfiguration.DirectPrintOutputSystem = DirectPrintOutputSystemType.PrintPreview;
                    }
                }
                else
                {
                    systemConfiguration.DirectPrintOutputSystem = DirectPrintOutputSystemType.PrintPreview;
                }

                // Setting empty text first means a missing key gives an empty folder instead of
                // the object's default.
                systemConfiguration.DirectPrintDataFolder = string.Empty;
                if (systemConfigurationEntries.TryGetValue(KeyDirectPrintDataFolder, out systemConfigurationEntry))
                {
                    var directPrintDataFolder = systemConfigurationEntry.GetValueAsString();
                    systemConfiguration.DirectPrintDataFolder = directPrintDataFolder;
                }

                // As with the data folder, a missing key gives an empty pattern.
                systemConfiguration.PrintFileNamePattern = string.Empty;
                if (systemConfigurationEntries.TryGetValue(KeyPrintFileNamePattern, out systemConfigurationEntry))
                {
                    string printFileNamePattern = systemConfigurationEntry.GetValueAsString();
                    systemConfiguration.PrintFileNamePattern = printFileNamePattern;
                }

                // Looked up first because the ReportPicture branch compares against it.
                // defaultReportPictureEntry is null when the key is missing.
                systemConfigurationEntries.TryGetValue(KeyDefaultReportPicture, out SystemConfigurationEntry defaultReportPictureEntry);

                if (systemConfigurationEntries.TryGetValue(KeyReportPicture, out systemConfigurationEntry))
                {
                    // Example: if ReportPicture is empty, or equals a non-empty
                    // DefaultReportPicture under an ordinal comparison, the default is selected
                    // with IsDefaultPicture true. A ReportPicture that differs from the default is
                    // used as is. If both are empty, the first condition still picks the default
                    // branch.
                    if (string.IsNullOrEmpty(systemConfigurationEntry.Value) ||
                        (defaultReportPictureEntry != null &&
                         !string.IsNullOrEmpty(defaultReportPictureEntry.Value) &&
                         string.CompareOrdinal(systemConfigurationEntry.Value, defaultReportPictureEntry.Value) == 0))
                    {
                        // With no default entry the string becomes empty, yet it is still marked
                        // as the default picture.
                        systemConfiguration.ReportPictureString = defaultReportPictureEntry != null ? defaultReportPictureEntry.Value : string.Empty;
                        systemConfiguration.IsDefaultPicture = true;
                    }
                    else
                    {
                        systemConfiguration.ReportPictureString = systemConfigurationEntry.Value;
                        systemConfiguration.IsDefaultPicture = false;
                    }
                }
                else if(defaultReportPictureEntry != null)
                {
                    // ReportPicture is missing, so the default picture is used. If neither key
                    // exists, this code sets neither ReportPictureString nor IsDefaultPicture.
                    systemConfiguration.ReportPictureString = defaultReportPictureEntry.Value;
                    systemConfiguration.IsDefaultPicture = true;
                }

                // A missing key gives an empty address. A present one is copied through
                // GetValueAsString.
                systemConfiguration.ReportAddress = string.Empty;
                if (systemConfigurationEntries.TryGetValue(KeyReportAddress, out SystemConfigurationEntry reportAddressEntry))
                {
                    var reportAddress = reportAddressEntry.GetValueAsString();
                    systemConfiguration.ReportAddress = reportAddress;
                }

                // Enum values are parsed by name, ignoring case, or by number. A missing key or
                // unparsable text falls back to None.
                if (!systemConfigurationEntries.TryGetValue(KeyTrackingSystem, out systemConfigurationEntry) || !Enum.TryParse(systemConfigurationEntry.Value, true, out TrackingSytem trackingSystemConfiguration))
                {
                    trackingSystemConfiguration = TrackingSytem.None;
                }

                // Assigned after the fallback, so the property always receives a defined value.
                systemConfiguration.TrackingSystem = trackingSystemConfiguration;

                // Missing or unparsable values fall back to No.
                if (!systemConfigurationEntries.TryGetValue(KeyUserManagementOnInstrument, out systemConfigurationEntry) || !Enum.TryParse(systemConfigurationEntry.Value, true, out UserManagementOnInstrument userManagementOnInstrumentConfiguration))
                {
                    userManagementOnInstrumentConfiguration = UserManagementOnInstrument.No;
                }

                systemConfiguration.DoUserManagementOnInstrument = userManagementOnInstrumentConfiguration;

                // Missing or unparsable values fall back to No.
                if (!systemConfigurationEntries.TryGetValue(KeySupportUsbOnly, out systemConfigurationEntry) || !Enum.TryParse(systemConfigurationEntry.Value, true, out SupportUsb supportUsbConfiguration))
                {
                    supportUsbConfiguration = SupportUsb.No;
                }

                systemConfiguration.SupportUsbOnly = supportUsbConfiguration;

                // Deletion, storage and data modification messages follow the same pattern, and
                // each falls back to No.
                if (!systemConfigurationEntries.TryGetValue(KeyDisplayMessageAfterSuccessfullyDeletion, out systemConfigurationEntry) || !Enum.TryParse(systemConfigurationEntry.Value, true, out DeletionConfirmation displayMessageAfterSuccessfullyDeletion))
                {
                    displayMessageAfterSuccessfullyDeletion = DeletionConfirmation.No;
                }

                systemConfiguration.DisplayMessageAfterSuccessfullyDeletion = displayMessageAfterSuccessfullyDeletion;

                if (!systemConfigurationEntries.TryGetValue(KeyDisplayMessageAfterSuccessfullyStorage, out systemConfigurationEntry) || !Enum.TryParse(systemConfigurationEntry.Value, true, out StorageConfirmation displayMessageAfterSuccessfullyStorage))
                {
                    displayMessageAfterSuccessfullyStorage = StorageConfirmation.No;
                }

                systemConfiguration.DisplayMessageAfterSuccessfullyStorage = displayMessageAfterSuccessfullyStorage;

                if (!systemConfigurationEntries.TryGetValue(KeyDisplayDataModificationWarning, out systemConfigurationEntry) || !Enum.TryParse(systemConfigurationEntry.Value, true, out DataModificationWarning displayDataModificationWarning))
                {
                    displayDataModificationWarning = DataModificationWarning.No;
                }

                systemConfiguration.DisplayDataModificationWarning = displayDataModificationWarning;

                // Missing or unparsable values fall back to A4.
                if (!systemConfigurationEntries.TryGetValue(KeyPageFormat, out systemConfigurationEntry) || !Enum.TryParse(systemConfigurationEntry.Value, true, out PageFormat pageFormat))
                {
                    pageFormat = PageFormat.A4;
                }

                systemConfiguration.PageFormat = pageFormat;

                // Missing or unparsable values fall back to MasterOneDetail.
                if (!systemConfigurationEntries.TryGetValue(KeyDirectPrintReportCategory, out systemConfigurationEntry) || !Enum.TryParse(systemConfigurationEntry.Value, true, out ReportCategory directPrintReportCategory))
                {
                    directPrintReportCategory = ReportCategory.MasterOneDetail;
                }

                systemConfiguration.DirectPrintReportCategory = directPrintReportCategory;

                // Assigned only after every entry has been parsed. An exception anywhere above
                // leaves the previous configuration in place.
                SystemConfiguration = systemConfiguration;
            }
            catch (System.Exception eException)
            {
                // Logged and rethrown. A caller such as InitializeFromDatabase therefore stops
                // before LoadUsers and the command manager reset.
                Logger.Error(eException, "Failure while getting global system configuration.");
                throw;
            }
        }

        /// <summary>
        /// Loads users from database.
        /// </summary>
        /// <param name="obj">Not needed</param>
        private void LoadUsers(object obj)
        {
            try
            {
                // Only users with IsActive set appear in ActiveUsers.
                var userOptions = _userRepository.Query(u => u.IsActive).ToList();
                var activeUsers = new Dictionary<string, Guid>();
                foreach (var user in userOptions)
                {
                    // Dictionary.Add throws ArgumentException if two active users share a login
                    // name. The exception is logged and rethrown, and _activeUsers keeps its
                    // previous value.
                    activeUsers.Add(user.LoginName, user.Id);
                }

                // ActiveUsersNotification equals the property name ActiveUsers, so bindings to
                // that property refresh.
                NotifyPropertyChanging(ActiveUsersNotification);
                _activeUsers = activeUsers;
                NotifyPropertyChanged(ActiveUsersNotification);
            }
            catch (System.Exception eException)
            {
                Logger.Error(eException, "Failure while getting user list.");
                throw;
            }
        }

        /// <summary>
        /// Predicate for <see cref="SuspendCommand"/>
        /// </summary>
        /// <param name="obj">If true, skips saving confirmation</param>
        /// <returns>True if no data has been changed, or if data has been changed and user has support data. Otherwise false</returns>
        private bool IsSuspendCommandAvailable(object obj)
        {
            // This predicate can open a dialog and save or reload data, so each evaluation may ask
            // the user. With true as the argument it asks with the three-way
            // YesNoCancel buttons. Otherwise, as with the navigation guard, it asks
            // Yes or No.
            bool commandAvailable = true;
            // Set only by a No answer. The reload runs after the switch, so it happens once,
            // outside the dialog handling.
            bool onlyRevert = false;

            // With no command manager or nothing unsaved, no dialog is shown and the command stays
            // available.
            if (_commandManager != null && _commandManager.IsUnsaved)
            {
                commandAvailable = false;
                // Only a boxed true selects the suspend variant. Null, false or any non-bool
                // argument yields false.
                var isSuspend = obj as bool? ?? false;
                DialogButton dialogButton = isSuspend ? DialogButton.YesNoCancel : DialogButton.YesNo;
                string caption = isSuspend ? Resources.StoreUnsavedChangesQuestion : Resources.StoreUnsavedChanges;

                var dialogResult = _dialogService.ShowMessage(caption, AppResources.GlobalSystemConfigurationViewModel_SaveSystemConfiguration_WindowTitle, dialogButton,
                                                              DialogImage.Question);
                // Yes saves and allows leaving once the save succeeded. No reloads from the database, discarding the
                // edits, and then allows leaving. Any other response leaves the command
                // unavailable, so the caller stays on this view.
                switch (dialogResult)
                {
                    case DialogResponse.No:
                        onlyRevert = true;
                        break;

                    case DialogResponse.Yes:
                        Save(null);
                        // Save catches its own failures and shows an error instead of throwing.
                        // After a successful save, InitializeFromDatabase resets the command
                        // manager, so availability follows whatever IsUnsaved reports afterwards.
                        commandAvailable = !_commandManager.IsUnsaved;
                        break;
                }

                if (onlyRevert)
                {
                    // Reloading replaces SystemConfiguration and the user list and then resets the
                    // command manager, which drops the pending edits.
                    InitializeFromDatabase();
                    commandAvailable = true;
                }
            }

            return commandAvailable;
        }

        /// <summary>
        /// Suspend the module without saving
        /// </summary>
        /// <param name="obj">Not needed</param>
        private void Suspend(object obj)
        {
            // Raises PropertyChanged with SuspendDialogNotification, a name that matches no
            // property. Listeners watching for that name react to it.
            NotifyPropertyChanged(SuspendDialogNotification);
        }

        /// <summary>
        /// Checks if help is available
        /// </summary>
        /// <param name="obj">Optional help topic identifier</param>
        /// <returns>True is help is available, otherwise false</returns>
        private bool IsCallHelpCommandAvailable(object obj)
        {
            return true;
        }

        /// <summary>
        /// Shows help
        /// </summary>
        /// <param name="obj">Optional help topic identifier</param>
        private void CallHelp(object obj)
        {
            if (_dialogService != null)
            {
                // A parameter that is not a string becomes a null topic id.
                var topicId = obj as string;
                _dialogService.GetHelp(topicId);
            }
        }

        /// <summary>
        /// Storages changes to database
        /// </summary>
        /// <param name="obj">Not needed</param>
        private void Save(object obj)
        {
            // Without a unit of work there is nothing to commit, so the method returns without
            // saving or reloading.
            if (_context == null)
            {
                return;
            }

            try
            {
                if (_context != null)
                {
                    // Entries are updated or created inside the unit of work first. Nothing
                    // reaches the database until _context.Save commits them.
                    StoreGlobalSystemConfigurationEntries();
                    _context.Save();

                    // The setting is read from the SystemConfigurationManager singleton before its
                    // entries are reloaded below. The confirmation therefore follows the
                    // storage-message setting as it was before this save.
                    if (SystemConfigurationManager.Instance.InformUserAfterSuccessfulStorageOperation == StorageConfirmation.Yes)
                    {
                        _dialogService.ShowMessage(AppResources.GlobalSystemConfigurationViewModel_SaveSystemConfiguation_ConfirmMessage,
                            AppResources.GlobalSystemConfigurationViewModel_SaveSystemConfiguration_WindowTitle, DialogButton.Ok, DialogImage.Information);
                    }

                    // The singleton is refreshed from the entries just committed, and then its
                    // SupportUsbOnly is set from the edited object.
                    SystemConfigurationManager.Instance.LoadSystemConfigurationEntries();
                    SystemConfigurationManager.Instance.SupportUsbOnly = SystemConfiguration.SupportUsbOnly;
                    // Reloads this view model from the database and resets the command manager,
                    // which ends the unsaved state reported to the predicates.
                    InitializeFromDatabase();

                }
            }
            catch (System.Exception eException)
            {
                // Failures are not rethrown; they are logged and reported in an error dialog. The
                // reload is skipped, so the edited values stay in memory.
                Logger.Error(eException, string.Format("Failure while saving system configuration"));
                _dialogService.ShowMessage(AppResources.GlobalSystemConfigurationViewModel_SaveFailureMessage, AppResources.ErrorDuringSavingTitle, DialogButton.Ok, DialogImage.Error);
            }
        }

        private void StoreGlobalSystemConfigurationEntries()
        {
            // Materialized as a list so GetOrCreateSystemConfigurationEntry can search it by key
            // without querying again.
            var systemConfigurationEntries = _systemConfigurationRepository.Query(sce => sce.ComponentId == Signatures.ComponentPathSystemConfiguration).ToList();

            // When no entry of this component exists at all, this method writes and creates
            // nothing, and the commit that follows holds no changes from it.
            if (!systemConfigurationEntries.Any())
            {
                return;
            }

            SystemConfigurationEntry systemConfigurationEntry;

            systemConfigurationEntry = GetOrCreateSystemConfigurationEntry(KeyDefaultSystemLanguage, systemConfigurationEntries);
            systemConfigurationEntry.Value = _systemConfiguration.DefaultSystemLanguage;

            // Nullable Guid.ToString returns an empty string when AutoLoginUserId is null, so
            // tryAutoLoginUser is true only with auto login on and a user id set. Example:
            // AutoLoginUser true with no id stores "False" and an empty id.
            string autoLoginUserIdString = _systemConfiguration.AutoLoginUserId.ToString();
            bool tryAutoLoginUser = _systemConfiguration.AutoLoginUser && !string.IsNullOrEmpty(autoLoginUserIdString);

            systemConfigurationEntry = GetOrCreateSystemConfigurationEntry(KeyTryAutoLoginUser, systemConfigurationEntries);
            // bool.ToString writes True or False, which GetValueAsBoolean reads back on load.
            systemConfigurationEntry.Value = tryAutoLoginUser.ToString();

            systemConfigurationEntry = GetOrCreateSystemConfigurationEntry(KeyAutoLoginUserId, systemConfigurationEntries);
            // When auto login is off, the id is stored empty and reloads as no user.
            systemConfigurationEntry.Value = _systemConfiguration.AutoLoginUser ? autoLoginUserIdString : string.Empty;

            systemConfigurationEntry = GetOrCreateSystemConfigurationEntry(KeyDirectPrintOutputSystem, systemConfigurationEntries);
            // Stored as the enum's integer; for example, a member with value 2 becomes "2". On
            // load, Enum.TryParse also accepts such a numeric string.
            string directPrintOutputSystem = Convert.ToString(((int) _systemConfiguration.DirectPrintOutputSystem));
            systemConfigurationEntry.Value = directPrintOutputSystem;

            systemConfigurationEntry = GetOrCreateSystemConfigurationEntry(KeyDirectPrintDataFolder, systemConfigurationEntries);
            systemConfigurationEntry.Value =
                _systemConfiguration.DirectPrintDataFolder;

            systemConfigurationEntry = GetOrCreateSystemConfigurationEntry(KeyPrintFileNamePattern, systemConfigurationEntries);
            systemConfigurationEntry.Value = _systemConfiguration.PrintFileNamePattern;

            // The default picture entry is created with an empty value if it is missing, but this
            // method never writes its value.
            var defaultReportPictureEntry = GetOrCreateSystemConfigurationEntry(KeyDefaultReportPicture, systemConfigurationEntries);
            systemConfigurationEntry = GetOrCreateSystemConfigurationEntry(KeyReportPicture, systemConfigurationEntries);
            string newReportPicture = _systemConfiguration.ReportPictureString;

            // Example: a chosen picture identical to the default is stored as empty text, which
            // LoadSystemConfiguration maps back to the default with IsDefaultPicture true. Any
            // other picture is stored verbatim.
            systemConfigurationEntry.Value = string.CompareOrdinal(newReportPicture, defaultReportPictureEntry.Value) != 0 ? newReportPicture : string.Empty;

            systemConfigurationEntry = GetOrCreateSystemConfigurationEntry(KeyReportAddress, systemConfigurationEntries);
            // The address, folder and pattern strings are written as edited; this method neither
            // trims nor validates them.
            systemConfigurationEntry.Value = _systemConfiguration.ReportAddress;

            systemConfigurationEntry = GetOrCreateSystemConfigurationEntry(KeyTrackingSystem, systemConfigurationEntries);
            // Enum values from here on are stored by name and parsed back by name, ignoring case,
            // on load.
            systemConfigurationEntry.Value = _systemConfiguration.TrackingSystem.ToString();

            systemConfigurationEntry = GetOrCreateSystemConfigurationEntry(KeyUserManagementOnInstrument, systemConfigurationEntries);
            systemConfigurationEntry.Value = _systemConfiguration.DoUserManagementOnInstrument.ToString();

            systemConfigurationEntry = GetOrCreateSystemConfigurationEntry(KeySupportUsbOnly, systemConfigurationEntries);
            systemConfigurationEntry.Value = _systemConfiguration.SupportUsbOnly.ToString();

            systemConfigurationEntry = GetOrCreateSystemConfigurationEntry(KeyDisplayMessageAfterSuccessfullyDeletion, systemConfigurationEntries);
            systemConfigurationEntry.Value = _systemConfiguration.DisplayMessageAfterSuccessfullyDeletion.ToString();

            systemConfigurationEntry = GetOrCreateSystemConfigurationEntry(KeyDisplayMessageAfterSuccessfullyStorage, systemConfigurationEntries);
            systemConfigurationEntry.Value = _systemConfiguration.DisplayMessageAfterSuccessfullyStorage.ToString();

            systemConfigurationEntry = GetOrCreateSystemConfigurationEntry(KeyDisplayDataModificationWarning, systemConfigurationEntries);
            systemConfigurationEntry.Value = _systemConfiguration.DisplayDataModificationWarning.ToString();

            systemConfigurationEntry = GetOrCreateSystemConfigurationEntry(KeyPageFormat, systemConfigurationEntries);
            systemConfigurationEntry.Value = _systemConfiguration.PageFormat.ToString();

            systemConfigurationEntry = GetOrCreateSystemConfigurationEntry(KeyDirectPrintReportCategory, systemConfigurationEntries);
            systemConfigurationEntry.Value = _systemConfiguration.DirectPrintReportCategory.ToString();

            systemConfigurationEntry = GetOrCreateSystemConfigurationEntry(KeyAepTraceSmooth, systemConfigurationEntries);
            // Written as True or False and read back through GetValueAsBoolean.
            systemConfigurationEntry.Value = _systemConfiguration.AepTraceSmooth.ToString();

            systemConfigurationEntry = GetOrCreateSystemConfigurationEntry(KeyReflexDeflectionPositive, systemConfigurationEntries);
            systemConfigurationEntry.Value = _systemConfiguration.ReflexDeflectionPositive.ToString();

        }

        /// <summary>
        /// Searches the list already loaded, not the database. A key absent from the list gets a
        /// new entry with an empty value, added to the repository so that the next commit inserts
        /// it.
        /// </summary>
        private SystemConfigurationEntry GetOrCreateSystemConfigurationEntry(string key, List<SystemConfigurationEntry> systemConfigurationEntries)
        {
            var entry = systemConfigurationEntries.FirstOrDefault(s => s.Key == key);
            if (entry == null)
            {
                entry = new SystemConfigurationEntry { ComponentId = Signatures.ComponentPathSystemConfiguration, Key = key, Value = string.Empty };
                _systemConfigurationRepository.Add(entry);
            }

            return entry;
        }

        /// <summary>
        /// Checks if saving is possible.
        /// </summary>
        /// <param name="obj">Not needed</param>
        /// <returns>True if data has been changed and is valid. Otherwise false.</returns>
        private bool IsSaveCommandAvailable(object obj)
        {
            // Both conditions are needed: the command manager must report unsaved changes, and a
            // loaded configuration must exist to write.
            bool hasChanged = _commandManager != null && _commandManager.IsUnsaved;

            if (SystemConfiguration != null && hasChanged)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reverts last user modification
        /// </summary>
        /// <param name="obj">Not needed</param>
        private void RevertLastChange(object obj)
        {
            // Undoes a single step through the command manager, and only when one is available.
            if (_commandManager != null && _commandManager.CanUndo)
            {
                _commandManager.Undo();
            }
        }

        /// <summary>
        /// Checks if last modification can be reverted
        /// </summary>
        /// <param name="obj">Not needed</param>
        /// <returns>True if last modification can be reverted, otherwise false</returns>
        private bool IsRevertLastChangeAvailable(object obj)
        {
            // All three conditions must hold. A missing command manager disables the command.
            if (_commandManager != null && _commandManager.IsUndoEnabled && _commandManager.CanUndo)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reverts all changes since the last data reload from database
        /// </summary>
        /// <param name="obj">Not needed</param>
        private void RevertAllChanges(object obj)
        {
            // Reloads the whole state from the database instead of undoing step by step. The
            // action requires revert to be enabled and at least one undoable step.
            if (_commandManager != null && _commandManager.IsRevertEnabled && _commandManager.CanUndo)
            {
                InitializeFromDatabase();
            }
        }

        /// <summary>
        /// Initializes data by loading it from database
        /// </summary>
        private void InitializeFromDatabase()
        {
            // The configuration and the users are reloaded first, and the reset comes after both
            // loads. If either load throws, the exception propagates and the reset is skipped.
            LoadSystemConfiguration(null);
            LoadUsers(null);
            _commandManager.Reset();
        }

        /// <summary>
        /// Checks if there are modifications left that can be reverted.
        /// </summary>
        /// <param name="obj">Not needed</param>
        /// <returns>True if modifications left that can be reverted, otherwise false</returns>
        private bool IsRevertAllChangesAvailable(object obj)
        {
            // Only CanUndo is checked, so the command is enabled whenever any step could be
            // undone.
            if (_commandManager != null && _commandManager.CanUndo)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Raises <see cref="PropertyChanging"/> event.
        /// </summary>
        /// <param name="propertyName">Property name</param>
        private void NotifyPropertyChanging([Localizable(false)] string propertyName)
        {
            // The contract rejects a null or empty name, whereas the three-argument overload skips
            // such a name without raising anything.
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(propertyName));

            if (PropertyChanging != null)
            {
                PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Property name</param>
        private void NotifyPropertyChanged([Localizable(false)] string propertyName)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(propertyName));

            if (PropertyChanged != null)
            {
                // Raises only PropertyChanged; PropertyValueChanged is raised solely by the
                // three-argument overload.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Gets the value as boolean.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The value if value is valid, otherwise null.</returns>
        private bool? GetValueAsBoolean(string value)
        {
            bool parsedValue;
            // Null input fails the parse and returns null instead of throwing.
            if (!Boolean.TryParse(value, out parsedValue))
            {
                return null;
            }

            return parsedValue;
        }

        /// <summary>
        /// Gets the value as GUID.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The value if value is valid, otherwise null.</returns>
        public Guid? GetValueAsGuid(string value)
        {
            Guid parsedValue;
            // Accepts the standard Guid text formats; null input also fails the parse.
            if (!Guid.TryParse(value, out parsedValue))
            {
                return null;
            }

            // The empty Guid is treated like an invalid value, so callers never receive Guid.Empty
            // from this method.
            if (parsedValue == Guid.Empty)
            {
                return null;
            }

            return parsedValue;
        }
        
        /// <summary>
        /// Occurs when a property value is changed.
        /// </summary>
        public event PropertyValueChangedEventHandler PropertyValueChanged;

        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.SystemConfiguration);

    }
}
