namespace QuareVel.DataExchange.GDT.PersistenceLayer
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Windows.Input;
    using ICommand = System.Windows.Input.ICommand;

    using QuareVel.Automaton.Command;
    using QuareVel.DataPersistence;
    using QuareVel.Infrastructure;
    using QuareVel.Localization;
    using QuareVel.Logging;
    using QuareVel.Properties;
    using QuareVel.SystemConfiguration;
    using QuareVel.SystemConfiguration.PersistenceLayer;
    using QuareVel.Tap;
    using QuareVel.UserInterface;

    /// <summary>
    /// Encapsulates logic and data for the <see cref="GdtConfiguration"/>.
    /// </summary>
    public class GdtConfigurationViewModel : INotifyPropertyChanged, INotifyPropertyChanging
    {
        /// <summary>
        /// Defines the logging interface.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.GdtConfiguration);

        /// <summary>
        /// A notification which is sent in case the user decides to suspend the current dialog.
        /// </summary>
        public const string SuspendDialogNotification = "YouMaySuspendYourDialog";
        /// <summary>
        /// Defines the persistence factory instance.
        /// </summary>
        private readonly UnitOfWorkFactory<ISystemConfigurationContext> _systemConfigurationContextFactory;
        /// <summary>
        /// Defines the repository for plugin configurations.
        /// </summary>
        private Repository<ISystemConfigurationContext, SystemConfigurationEntry> _systemConfigurationRepository;
        /// <summary>
        /// Defines the navigation service.
        /// </summary>
        private readonly INavigationService _navigationService;
        /// <summary>
        /// Defines the dialog-service.
        /// </summary>
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Defines the private instance of the property <see cref="GdtConfiguration"/>.
        /// </summary>
        private GdtConfiguration _gdtConfiguration;
        /// <summary>
        /// Defines the unit-of-work context to store objects to the database.
        /// </summary>
        private UnitOfWork _context;
        /// <summary>
        /// Defines the command manager.
        /// </summary>
        private readonly ICommandManager _commandManager;

        #region Commands
        /// <summary>
        /// Defines the backstore for the get-property <see cref="LoadGdtConfigurationCommand"/>.
        /// </summary>
        private ICommand _loadGdtConfigurationCommand;
        /// <summary>
        /// Defines the backstore for the get/set-property <see cref="CallHelpCommand"/> property.
        /// </summary>
        private ICommand _callHelpCommand;
        /// <summary>
        /// Defines the backstore for the get/set-property <see cref="SaveCommand"/> property.
        /// </summary>
        private ICommand _saveChangesCommand;
        /// <summary>
        /// Defines the backstore for the get/set-property <see cref="RevertLastChangeCommand"/> property.
        /// </summary>
        private ICommand _revertLastChangeCommand;
        /// <summary>
        /// Defines the backstore for the get/set-property <see cref="RevertAllChangesCommand"/> property.
        /// </summary>
        private ICommand _revertAllChangesCommand;
        /// <summary>
        /// Defines the backstore for the <see cref="GobackCommand"/> property.
        /// </summary>
        private ICommand _gobackCommand;
        /// <summary>
        /// Defines the backstore for the <see cref="SuspendCommand"/> property.
        /// </summary>
        private ICommand _suspendCommand;
        #endregion

        /// <summary>
        /// Gets or sets the GDT configuration.
        /// </summary>
        public GdtConfiguration GdtConfiguration
        {
            get
            {
                return _gdtConfiguration;
            }
            set
            {
                // Changing is raised before the field is replaced and Changed after it. Both are
                // raised on every set, even when the same instance is assigned again.
                NotifyPropertyChanging("GdtConfiguration");
                _gdtConfiguration = value;
                NotifyPropertyChanged("GdtConfiguration");
            }
        }

        /// <summary>
        /// Gets or sets the unit-of-work context instance which is used to persist data.
        /// Attaching the context to a view-model leeds to the view-model having a separate persistence context.
        /// </summary>
        protected UnitOfWork Context
        {
            get
            {
                return _context;
            }
            // The factory field must be assigned before this setter runs, because the setter
            // registers that factory with the new unit of work. The repository is rebuilt on every
            // assignment, so it always queries and adds entries through the current context.
            set
            {
                try
                {
                    _context = value;
                    _context.Register(_systemConfigurationContextFactory);
                    _systemConfigurationRepository = new Repository<ISystemConfigurationContext, SystemConfigurationEntry>(_context, ctx => ctx.SystemConfigurationEntries);

                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Failure while setting context for plugin {0}", GetType().FullName);
                    // The failure is logged with the concrete type name and rethrown. At that
                    // point _context already holds the new value.
                    throw;
                }
            }
        }

        /// <summary>
        /// Loads system configuration.
        /// </summary>
        public ICommand LoadGdtConfigurationCommand
        {
            // Each command is created on first access and cached, so bindings and internal calls
            // such as InitializeFromDatabase use the same instance.
            get { return _loadGdtConfigurationCommand ?? (_loadGdtConfigurationCommand = new RelayCommand(LoadGdtConfiguration)); }
        }
        /// <summary>
        /// Calls the help-view.
        /// </summary>
        public ICommand CallHelpCommand
        {
            get { return _callHelpCommand ?? (_callHelpCommand = new RelayCommand(CallHelp, IsCallHelpCommandAvailable)); }
        }
        /// <summary>
        /// Saves the changes of the current <see cref="GdtConfiguration"/> to database.
        /// </summary>
        public ICommand SaveCommand
        {
            get { return _saveChangesCommand ?? (_saveChangesCommand = new RelayCommand(Save, IsSaveCommandAvailable)); }
        }
        /// <summary>
        /// Reverts last change on the current <see cref="GdtConfiguration"/>.
        /// </summary>
        public ICommand RevertLastChangeCommand
        {
            get { return _revertLastChangeCommand ?? (_revertLastChangeCommand = new RelayCommand(RevertLastChange, IsRevertLastChangeAvailable)); }
        }
        /// <summary>
        /// Reverts all changes made on the current <see cref="GdtConfiguration"/>.
        /// </summary>
        public ICommand RevertAllChangesCommand
        {
            get { return _revertAllChangesCommand ?? (_revertAllChangesCommand = new RelayCommand(RevertAllChanges, IsRevertAllChangesAvailable)); }
        }
        /// <summary>
        /// Goes back to last view.
        /// </summary>
        public ICommand GobackCommand
        {
            get { return _gobackCommand ?? (_gobackCommand = new RelayCommand(GoBack, IsGobackCommandAvailable)); }
        }
        /// <summary>
        /// Calls in case the user wants to suspend the current dialog.
        /// </summary>
        public ICommand SuspendCommand
        {
            get { return _suspendCommand ?? (_suspendCommand = new RelayCommand(Suspend, IsSuspendCommandAvailable)); }
        }

        /// <summary>
        /// The loads system configurations.
        /// </summary>
        /// <param name="obj">
        /// The object.
        /// </param>
        private void LoadGdtConfiguration(object obj)
        {
            try
            {
                // Only entries of the GDT data exchange component are read. The key strings below
                // must match those written in StoreGdtConfigurationEntries.
                var systemConfigurationEntries = _systemConfigurationRepository.Query(sce => sce.ComponentId == Signatures.ComponentGdtDataExchange)
                                                                               .ToList();
                if (systemConfigurationEntries != null)
                {
                    // A new object is built instead of updating the current one. The setter below
                    // therefore raises change notifications, and any edits held on the old object
                    // are dropped. A key missing from the store leaves that property at whatever a
                    // new GdtConfiguration holds.
                    var gdtConfiguration = new GdtConfiguration();
                    // If a key is stored more than once, the first entry returned wins.
                    // SetRepoEntry also updates only the first one.
                    var entry = systemConfigurationEntries.FirstOrDefault(s => s.Key == "SenderId");
                    if (entry != null)
                    {
                        gdtConfiguration.SenderId = entry.Value;
                    }
                    entry = systemConfigurationEntries.FirstOrDefault(s => s.Key == "ReportId");
                    if (entry != null)
                    {
                        gdtConfiguration.ReportId = entry.Value;
                    }
                    entry = systemConfigurationEntries.FirstOrDefault(s => s.Key == "ReceiverId");
                    if (entry != null)
                    {
                        gdtConfiguration.ReceiverId = entry.Value;
                    }
                    entry = systemConfigurationEntries.FirstOrDefault(s => s.Key == "Folder");
                    if (entry != null)
                    {
                        gdtConfiguration.Folder = entry.Value;
                    }
                    entry = systemConfigurationEntries.FirstOrDefault(s => s.Key == "SpoolFolder");
                    if (entry != null)
                    {
                        gdtConfiguration.SpoolFolder = entry.Value;
                    }
                    entry = systemConfigurationEntries.FirstOrDefault(s => s.Key == "Encoding");
                    if (entry != null)
                    {
                        gdtConfiguration.Encoding = entry.Value;
                    }
                    entry = systemConfigurationEntries.FirstOrDefault(s => s.Key == "GdtMapping");
                    if (entry != null)
                    {
                        gdtConfiguration.GdtMapping = entry.Value;
                    }

                    GdtConfiguration = gdtConfiguration;
                }
                #region Exception handling
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown. When the load runs inside Save, it shows up as
                // the save failure message.
                Logger.Error(ex, "Failure while getting GDT configuration.");
                throw;
            }
            #endregion
        }
        /// <summary>
        /// Defines the condition under which the help can be called.
        /// </summary>
        /// <param name="obj">A custom parameter.</param>
        /// <returns>True if the object satisfies the condition otherwise false.</returns>
        private bool IsCallHelpCommandAvailable(object obj)
        {
            return true;
        }
        /// <summary>
        /// Calls the help-view.
        /// </summary>
        /// <param name="obj">A custom parameter to pass a help-index to.</param>
        private void CallHelp(object obj)
        {
            if (_dialogService != null)
            {
                // A parameter that is not a string becomes a null help index.
                var helpIndex = obj as string;
                _dialogService.GetHelp(helpIndex);
            }
        }
        /// <summary>
        /// Defines behavior if save changed command is available.
        /// </summary>
        /// <param name="obj">
        /// The object.
        /// </param>
        private bool IsSaveCommandAvailable(object obj)
        {
            // Save is offered only when a configuration is loaded and the command manager reports
            // unsaved changes. Without a command manager it is never offered.
            var isCommandManagerUnsaved = _commandManager != null && _commandManager.IsUnsaved;
            if ((GdtConfiguration != null) && isCommandManagerUnsaved)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Save the current configuration.
        /// </summary>
        /// <param name="obj">A custom-parameter.</param>
        private void Save(object obj)
        {
            // Without a unit of work there is nothing to persist to, so the save is skipped
            // silently.
            if (_context == null)
            {
                return;
            }

            try
            {
                // Save SystemConfiguration
                if (_context != null)
                {
                    // Edits live only on the GdtConfiguration object until this call copies them
                    // into the tracked entries, which the unit of work then writes.
                    StoreGdtConfigurationEntries();

                    _context.Save();

                    // The confirmation depends on the global storage setting. The reload below
                    // runs either way.
                    if (SystemConfigurationManager.Instance.InformUserAfterSuccessfulStorageOperation == StorageConfirmation.Yes)
                    {
                        _dialogService.ShowMessage(AppResources.GdtConfigurationViewModel_SaveGdtConfirmMessage, AppResources.GdtConfigurationViewModel_SaveWindowTitle, DialogButton.Ok, DialogImage.Information);
                    }
                    // After a successful write, the configuration is rebuilt from the stored
                    // entries and the command manager is reset.
                    InitializeFromDatabase();
                }
            }
            catch (Exception ex)
            {
                // The failure is logged and shown but not rethrown. The command manager is not
                // reset, so the edits stay on screen for another attempt.
                Logger.Error(ex, string.Format("Failure while saving GDT configuration"));
                _dialogService.ShowMessage(AppResources.GdtConfigurationViewModel_SaveFailureMessage, AppResources.ErrorDuringSavingTitle, DialogButton.Ok, DialogImage.Stop);
            }
        }
        /// <summary>
        /// Loads the 'SystemConfiguration' and resets command-manager.
        /// </summary>
        private void InitializeFromDatabase()
        {
            // This runs after a successful save and after the user discards changes in the suspend
            // prompt.
            LoadGdtConfigurationCommand.Execute(null);
            _commandManager.Reset();

        }

        /// <summary>
        /// Stores GdtConfigurationEntries.
        /// </summary>
        private void StoreGdtConfigurationEntries()
        {
            // All seven keys are written on every save, including null values. Entries missing
            // from the store are created.
            var systemConfigurationEntries = _systemConfigurationRepository.Query(sce => sce.ComponentId == Signatures.ComponentGdtDataExchange).ToList();
            SetRepoEntry(systemConfigurationEntries, "SenderId", _gdtConfiguration.SenderId);
            SetRepoEntry(systemConfigurationEntries, "ReceiverId", _gdtConfiguration.ReceiverId);
            SetRepoEntry(systemConfigurationEntries, "ReportId", _gdtConfiguration.ReportId);
            SetRepoEntry(systemConfigurationEntries, "Folder", _gdtConfiguration.Folder);
            SetRepoEntry(systemConfigurationEntries, "SpoolFolder", _gdtConfiguration.SpoolFolder);
            SetRepoEntry(systemConfigurationEntries, "Encoding", _gdtConfiguration.Encoding);
            SetRepoEntry(systemConfigurationEntries, "GdtMapping", _gdtConfiguration.GdtMapping);
        }
        /// <summary>
        /// Sets a new value for an repository-entry.
        /// </summary>
        /// <param name="systemConfigurationEntries">SystemConfigurationEntries of the current configuration.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        private void SetRepoEntry(System.Collections.Generic.List<SystemConfigurationEntry> systemConfigurationEntries, string key, string value)
        {
            // Only the first entry with the key is updated. A missing entry is created and added
            // to the repository so that the following context save inserts it. In both cases the
            // value is only assigned in memory here.
            var entry = systemConfigurationEntries.FirstOrDefault(s => s.Key == key);
            if (entry == null)
            {
                entry = SystemConfigurationEntry.Create(Signatures.ComponentGdtDataExchange, key);
                _systemConfigurationRepository.Add(entry);
            }
            entry.Value = value;
        }

        /// <summary>
        /// Reverts the last change from command-manager if any.
        /// </summary>
        /// <param name="obj">A custom-object.</param>
        private void RevertLastChange(object obj)
        {
            if (_commandManager != null && _commandManager.CanUndo)
            {
                // This undoes a single step only.
                _commandManager.Undo();
            }
        }
        /// <summary>
        /// Defines behavior if revert last change command is available.
        /// </summary>
        /// <param name="obj">
        /// The object.
        /// </param>
        private bool IsRevertLastChangeAvailable(object obj)
        {
            if ((_commandManager != null) && _commandManager.IsUndoEnabled && _commandManager.CanUndo)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Removes all changes in case the unit-of-work has local cached changes.
        /// </summary>
        /// <param name="obj">A custom-parameter.</param>
        private void RevertAllChanges(object obj)
        {
            // Reverting does not replay undo steps. It rebuilds the configuration from the stored
            // entries, which still hold the last saved values because edits reach them only during
            // Save. The command manager is then reset.
            if (_commandManager != null && _commandManager.IsRevertEnabled && _commandManager.CanUndo)
            {
                LoadGdtConfiguration(null);
                _commandManager.Reset();
            }
        }
        /// <summary>
        /// Defines behavior if revert all changes command is available.
        /// </summary>
        /// <param name="obj">
        /// The object.
        /// </param>
        private bool IsRevertAllChangesAvailable(object obj)
        {
            if ((_commandManager != null) && _commandManager.CanUndo)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Defines child type specific behavior.
        /// </summary>
        /// <param name="obj">
        /// A custom object.
        /// </param>
        /// <returns>
        /// True if go back command should be available.
        /// </returns>
        private bool IsGobackCommandAvailable(object obj)
        {
            return true;
        }
        /// <summary>
        /// Navigates to the last view.
        /// </summary>
        /// <param name="obj">
        /// A custom parameter.
        /// </param>
        private void GoBack(object obj)
        {
            _navigationService.GoBack();
        }
        /// <summary>
        /// Defines child type specific behavior.
        /// </summary>
        /// <param name="obj">
        /// A custom object.
        /// </param>
        /// <returns>
        /// True if suspend command should be available.
        /// </returns>
        private bool IsSuspendCommandAvailable(object obj)
        {
            // This availability check also runs the leave prompt. It returns true when suspending
            // may go ahead: nothing is unsaved, the user saved, or the user discarded the changes.
            var unsaved = true;
            var revertChanges = false;
            if (_commandManager != null && _commandManager.IsUnsaved)
            {
                unsaved = false;
                // A true bool parameter selects the yes/no question. Anything else, including null
                // or a non-bool value, gets the yes/no/cancel prompt.
                var casted = obj as bool?;
                var suspendDialog = casted ?? false;
                var caption = suspendDialog ? string.Format(QuareVel.Properties.Resources.StoreUnsavedChangesQuestion, Environment.NewLine) : Resources.StoreUnsavedChanges;
                var dialogCaption = AppResources.GdtConfigurationViewModel_SaveWindowTitle;
                var buttons = suspendDialog ? DialogButton.YesNo : DialogButton.YesNoCancel;
                var result = _dialogService.ShowMessage(caption, dialogCaption, buttons, DialogImage.Question);

                // Cancel, or any response other than Yes or No, keeps the changes and returns
                // false, which blocks the suspend.
                switch (result)
                {
                    case DialogResponse.No:
                        revertChanges = true;
                        break;
                    case DialogResponse.Yes:
                        // Save changes
                        Save(null);
                        // Suspending is allowed after Yes only when Save succeeded. Save reports
                        // its own errors and does not throw, but on failure the command manager
                        // still holds unsaved changes.
                        unsaved = !_commandManager.IsUnsaved;
                        break;
                }

                if (revertChanges)
                {
                    // Discarding rebuilds the configuration from the stored entries and resets the
                    // command manager.
                    InitializeFromDatabase();
                    unsaved = true;
                }
            }

            return unsaved;
        }
        /// <summary>
        /// Just notifys the view about an invocation.
        /// </summary>
        /// <param name="obj">
        /// A custom parameter.
        /// </param>
        private void Suspend(object obj)
        {
            // The notification name is not a property of this class. The view has to compare
            // against SuspendDialogNotification to react.
            NotifyPropertyChanged(SuspendDialogNotification);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GdtConfigurationViewModel"/> class.
        /// </summary>
        /// <param name="navigationService">
        /// Defines the application navigation service.
        /// </param>
        /// <param name="dialogService">
        /// Defines the application dialog service.
        /// </param>
        /// <param name="systemConfigurationContextFactory">
        /// Defines the persistence factory the system configuration uses to store data.
        /// </param>
        /// <param name="commandManager">
        /// Defines the command manager.
        /// </param>
        public GdtConfigurationViewModel(INavigationService navigationService, IDialogService dialogService,
            UnitOfWorkFactory<ISystemConfigurationContext> systemConfigurationContextFactory, ICommandManager commandManager)
        {
            // The command manager is not checked here and may be null. The availability checks
            // treat a null manager as having nothing to save or undo.
            Contract.Requires<ArgumentNullException>(systemConfigurationContextFactory != null);
            Contract.Requires<ArgumentNullException>(navigationService != null);
            Contract.Requires<ArgumentNullException>(dialogService != null);

            _systemConfigurationContextFactory = systemConfigurationContextFactory;
            _navigationService = navigationService;
            _dialogService = dialogService;
            // The context is assigned after the factory field because its setter registers that
            // factory and builds the repository. This view model has its own unit of work with
            // lazy loading enabled.
            this.Context = new UnitOfWork
                               {
                                   ContextOptions = { LazyLoadingEnabled = true }
                               };
            _commandManager = commandManager;
        }

        #region Implementation of INotifyPropertyChanged
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies the framework about a property change event.
        /// </summary>
        /// <param name="propertyName">
        /// The name of the property that has been changed.
        /// </param>
        private void NotifyPropertyChanged([Localizable(false)]string propertyName)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(propertyName));
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Implementation of INotifyPropertyChanging
        /// <summary>
        /// Occurs when a property value is in changing state.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Notifies the framework about a property changing event.
        /// </summary>
        /// <param name="propertyName">
        /// The name of the property that is somewhat changing.
        /// </param>
        private void NotifyPropertyChanging([Localizable(false)]string propertyName)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(propertyName));
            if (PropertyChanging != null)
            {
                PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
            }
        }
        #endregion
    }
}
