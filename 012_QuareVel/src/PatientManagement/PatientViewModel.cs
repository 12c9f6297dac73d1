/*
 * Backs the patient browser: it loads patients from a unit of work, filters them by a period
 * selection and a search text, and tracks the focused and marked patients and tests. It also
 * exposes lazily created relay commands for editor navigation, deleting, cutting and pasting
 * tests, printing reports, comments, dock layout and plugin-supplied instrument and export
 * navigation. LoadPatients creates a fresh UnitOfWork and assigns it through Context, whose setter
 * registers the three context factories and rebuilds the patient repository and comment manager,
 * so most commands depend on an earlier load. Comment edits are recorded as undoable
 * ActionCommands in CommandManager. Save flushes pending comment deletions and then the unit of
 * work, while RevertAllChanges reloads patients instead.
 */
namespace QuareVel.PatientManagement
{
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.Diagnostics.Contracts;
  using System.IO;
  using System.IO.Compression;
  using System.Linq;
  using System.Linq.Expressions;
  using System.Windows;
  using System.Windows.Input;
  using QuareVel.Automaton;
  using QuareVel.Automaton.Command;
  using QuareVel.AudiologyTest;
  using QuareVel.DataExchange;
  using QuareVel.DataExchange.PersistenceLayer;
  using QuareVel.DataPersistence;
  using QuareVel.Extensions;
  using QuareVel.Infrastructure;
  using QuareVel.InstrumentManagement;
  using QuareVel.Logging;
  using QuareVel.Login;
  using QuareVel.PatientManagement.ViewModel;
  using QuareVel.PersistenceLayer;
  using QuareVel.Plugin;
  using QuareVel.Properties;
  using QuareVel.Reporting;
  using QuareVel.ResourceManager;
  using QuareVel.ResourceManager.PersistenceLayer;
  using QuareVel.SystemConfiguration;
  using QuareVel.Tap;
  using QuareVel.UserInterface;
  using QuareVel.UserInterface.ModelViewController;
  using QuareVel.UserInterface.Services;
  using QuareVel.Permission;
  using QuareVel.UserProfileManagement;
  using ICommand = System.Windows.Input.ICommand;

  #region PatientViewModel

    /// <summary>
    /// Implements IProvideDataExchangeSource through GetDataExchangeSource, which gives export
    /// plugins the ids of the marked tests or patients. LoadDataExchangePlugins passes this
    /// instance to each cloned export command under the parameter key DataExchangeSource, so the
    /// export reads the selection of this view model. Property changes go through the private
    /// NotifyPropertyChanging and NotifyPropertyChanged helpers, and several string notifications
    /// carry names that are not real properties.
    /// </summary>
    public class PatientViewModel : INotifyPropertyChanged, INotifyPropertyChanging, IProvideDataExchangeSource
  {  
    #region Fields

    /// <summary>
    /// Raised as the property name before and after LoadDataExchangePlugins rebuilds the export
    /// command dictionary, so bindings that look up commands in DateExchangeExportCommands drop and
    /// re-read their entries; it is a notification name, not the name of that property.
    /// </summary>
    public const string DataExchangeExportCommandsNotification = "DataExchangeExportCommands";

    private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PatientManagement);

    // Behaviors
    private readonly DockLayoutProviderService _dockLayoutProviderService;

    #region Model

    /// <summary>
    /// Registered into every new UnitOfWork by the Context setter, and also handed to
    /// AudiologyTestManager, FreeTextCommentManager and the user repository in
    /// SavePatientDoBFilter.
    /// </summary>
    private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;

    /// <summary>
    /// Registered into each unit of work by the Context setter; InjectResourceTranslations reads
    /// ResourceTranslation rows through it.
    /// </summary>
    private readonly UnitOfWorkFactory<IResourceContext> _resourceContextFactory;

    /// <summary>
    /// Registered into each unit of work next to the application context factory, and passed to
    /// FreeTextCommentManager during Save.
    /// </summary>
    private readonly UnitOfWorkFactory<IDataExchangeContext> _dataExchangeContextFactory;

    /// <summary>
    /// Rebuilt by the Context setter for each new unit of work, so it is null until Context has
    /// been assigned once; GoBack, the add navigation, DeletePatients and LoadPatients all use it
    /// and need that prior assignment.
    /// </summary>
    private Repository<IApplicationModelContext, Patient> _patientRepository;

    /// <summary>
    /// Patient currently open in the editor module. The comment add and delete helpers act on it
    /// and return without effect while it is null. GoBack treats an instance whose Id is still
    /// Guid.Empty as an unsaved add and removes it from the managed entities.
    /// </summary>
    private Patient _patientToAddOrEdit;

    // contains all loaded patients
    private ObservableCollection<Patient> _patients;

    // filtered patients
    private IQueryable<Patient> _filteredPatients;

    // the selected patient instance
    private Patient _focusedPatient;

    // list of all tests of the selected patient instance
    private ObservableCollection<AudiologyTestInformation> _patientTests;

    // the selected test of a patient
    private AudiologyTestInformation _focusedTest;

    // the plugin of the selected test
    private IProvideTestPlugin _pluginOfFocusedTest;

    // the instance of the selected test viewer
    private IProvideUserInterfaceModule _viewerOfFocusedTest;

    // marked patients
    private ObservableCollection<Patient> _selectedPatients;

    // marked patient tests
    private ObservableCollection<AudiologyTestInformation> _selectedAudiologyTestInformation;

    /// <summary>
    /// Unit of work shared by the patient repository, the predefined comment manager, the login
    /// verifier, the test plugins and every AudiologyTestManager created here; LoadPatients
    /// disposes the previous instance and assigns a fresh one through Context.
    /// </summary>
    private UnitOfWork _context;

    // The navigation service, which should be used to trigger navigation operations.
    private readonly INavigationService _navigationService;

    // The dialog service, that would be used to trigger modal dialog views for user interaction.
    private readonly IDialogService _dialogService;

    // The print service.
    private readonly IPrintService _printService;

    // All known instrument plugins.
    private volatile ObservableCollection<IInstrumentPlugin> _instrumentPlugins;

    // Synchronization object
    private readonly object _instrumentPluginLocker;

    // All known data exchange plugins.
    private volatile ObservableCollection<IProvideDataExchangeModules> _dataExchangePlugins;

    // Synchronization object
    private readonly object _dataExchangePluginLocker;

    /// <summary>
    /// Period filter that LoadPatients turns into a query. It starts as Older, is overwritten by
    /// the user's stored value whenever UserSpecificDataSelection is read, and SavePatientDoBFilter
    /// writes it back to the user record as an integer.
    /// </summary>
    private CreationTimeStampFilterType _defaultPeriodSelection;

    /// <summary>
    /// Fixed list of period choices offered to the view through AvailablePeriodSelections; each of
    /// its seven values has its own case in the LoadPatients switch.
    /// </summary>
    private readonly List<CreationTimeStampFilterType> _constantRequestPeriodSelections;
    #endregion


    // A collection of all available commands to export data.
    private readonly Dictionary<Guid, NavigationCommand> _dataExchangeExportCommands;

    /// <summary>
    /// Undo and unsaved-change tracker. Comment commands are added to it after they run,
    /// IsSaveCommandAvailable reads IsUnsaved, undo goes through Undo, and both a successful Save
    /// and RevertAllChanges call Reset.
    /// </summary>
    protected ICommandManager CommandManager;

    /// <summary>
    /// Recreated on the current unit of work by the Context setter; supplies the predefined comment
    /// catalogue to AddCommentToPatient and FillPredefinedCommentsTexts and deletes removed
    /// associations in Save.
    /// </summary>
    private PredefinedCommentAssociationManager _predefinedCommentAssociationManager;

    /// <summary>
    /// Free-text comments removed in the editor, kept until Save deletes them in the store and sets
    /// the list back to null; AddFreeTextComment takes a comment out of it again when a delete is
    /// undone or an add is redone.
    /// </summary>
    private List<FreeTextComment> _freeTextCommentsToDeleteList;

    /// <summary>
    /// Predefined comment associations removed in the editor; created on first delete, passed to
    /// the comment manager's Delete by Save and then reset to null.
    /// </summary>
    private List<PredefinedCommentAssociation> _predefinedCommentAssociationsToDeleteList;

    /// <summary>
    /// Built once in the constructor around the dialog service and passed to every UnitOfWork that
    /// LoadPatients creates, so all loaded contexts share the same failure handling.
    /// </summary>
    private IPersistenceFailureStrategy _unitOfWorkExceptionStrategy;

    /// <summary>
    /// Search box text. DeliverPatients returns immediately while it is null, so before any search
    /// the list built by LoadPatients is shown without text filtering.
    /// </summary>
    private string _searchTextFilter;

    #region Commands

    /// <summary>
    /// Each command field in this region is created on the first read of its property and then
    /// reused, so the execute and guard delegates are bound once per view model instance.
    /// </summary>
    private ICommand _loadPatientsCommand;

    // sets the focused patient and selected patient
    private ICommand _changeFocusedPatientCommand;

    // sets the selected patients
    private ICommand _changeSelectedPatientsCommand;

    // sets the focused patient's test and selected tests
    private ICommand _changeFocusedTestCommand;

    //sets the selected tests
    private ICommand _changeSelectedTestsCommand;

    private ICommand _navigateToAddPatientModuleCommand;

    private ICommand _navigateToEditPatientModuleCommand;

    // Navigates back
    private ICommand _goBackCommand;

    // Deletes the given Patients
    private ICommand _deletePatientsCommands;

    // Deletes the given Tests
    private ICommand _deleteTestCommand;

    // Cuts the given test information and puts them to the mememoire
    private ICommand _cutTestCommand;

    // Paste test information from memory to a patient
    private ICommand _pasteTestCommand;

    private ICommand _printBasicPatientTestOverviewReportCommand;

    private ICommand _printImmittanceReportCommand;

    private ICommand _printAudiogramReportCommand;

    private ICommand _printCombinedAudiogramReportCommand;

    private ICommand _printAbrInterauralReportCommand;

    private ICommand _printDetailReportSelectedTestsCommand;

    private ICommand _printSideBySideReportSelectedTestsCommand;

    // fill predefined texts into the given dictionary
    private ICommand _fillPredefinedCommentsTextCommand;

    private ICommand _saveDockLayoutCommand;

    private ICommand _restoreDefaultLayoutCommand;

    private ICommand _navigateToInstrumentDataDownloadCommand;

    private ICommand _navigateToInstrumentDataUploadCommand;

    private ICommand _navigateToInstrumentConfigurationSynchronizationCommand;

    private ICommand _navigateToRemoteControlCommand;

    private ICommand _loadDataExchangePluginsCommand;

    private ICommand _saveChangesCommand;

    private ICommand _savePatientDoBFilterCommand;

    private ICommand _revertLastChangeCommand;

    private ICommand _revertAllChangesCommand;

    private ICommand _suspendCommand;

    private ICommand _changeDateOfBirthFilterCommand;

    private ICommand _changeFilterPatientCommand;

    private ICommand _addCommentToPatientCommand;

    private ICommand _deleteCommentFromPatientCommand;

    private ICommand _callHelpCommand;

    /// <summary>
    /// The report type fields are assigned from outside through their public properties; a null
    /// type makes the matching print guard return false, which disables that print command.
    /// </summary>
    private Type _basicOverallPatientTestReportType;

    private Type _detailPatientTestReportType;

    private Type _sideBySidePatientTestReportType;

    private Type _immittanceReportType;

    private Type _audiogramReportType;

    private Type _abrInterAuralReportType;

    private ICommand _loadInstrumentPluginsCommand;

    private ICommand _loadRemoteControlCommand;
    #endregion

    // tests stored in the memory
    private List<AudiologyTestInformation> _audiologyTestsToMove;

    // the source patient where the tests are cutted
    private Patient _cutTestSourcePatient;

    /// <summary>
    /// Serialized dock layout of the browser view, filled either from the stored customer layout or
    /// from the built-in resource; SaveDockLayout receives the layout back from the view as a byte
    /// array parameter.
    /// </summary>
    private byte[] _dockLayoutData;

    #endregion

    #region Notifications

    /// <summary>
    /// Raised as a property name by Suspend so that listeners re-evaluate property-related
    /// commands; no property of this class carries this name.
    /// </summary>
    public const string SuspendDialogNotification = "YouMaySuspendPVM";

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="PatientViewModel"/> class.
    /// </summary>
    /// <param name="navigationService">
    /// The navigation service.
    /// </param>
    /// <param name="dialogService">
    /// The dialog service implementation.
    /// </param>
    /// <param name="printService">
    /// The print service.
    /// </param>
    /// <param name="applicationContextFactory">Factory for unit of work</param>
    /// <param name="commandManager">The command manager which tracks undoable and unsaved changes.</param>
    /// <exception cref="ArgumentNullException">The navigation service is null.
    /// Or
    /// The dialog service is null.
    /// Or
    /// The print service is null.
    /// </exception>
    public PatientViewModel(
      INavigationService navigationService, 
      IDialogService dialogService, 
      IPrintService printService, 
      UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, 
      UnitOfWorkFactory<IResourceContext> resourceContextFactory, 
      UnitOfWorkFactory<IDataExchangeContext> dataExchangeContextFactory,
      DockLayoutProviderService dockLayoutProviderService, 
      ICommandManager commandManager)
    {
      // Only these five arguments are checked; the resource and data exchange factories and the
      // command manager are stored as passed, and the command manager is later read with a null
      // check only in some methods.
      Contract.Requires<ArgumentNullException>(applicationContextFactory != null);
      Contract.Requires<ArgumentNullException>(navigationService != null);
      Contract.Requires<ArgumentNullException>(dialogService != null);
      Contract.Requires<ArgumentNullException>(printService != null);
      Contract.Requires<ArgumentNullException>(dockLayoutProviderService != null);

      _applicationContextFactory = applicationContextFactory;
      _dataExchangeContextFactory = dataExchangeContextFactory;
      _navigationService = navigationService;
      _dialogService = dialogService;
      _printService = printService;
      _dockLayoutProviderService = dockLayoutProviderService;

      // Two separate lock objects guard the one-time loading of instrument plugins and of data
      // exchange plugins inside their availability checks, so the two loads never block each
      // other.
      _instrumentPluginLocker = new object();
      _dataExchangePluginLocker = new object();

      _dataExchangeExportCommands = new Dictionary<Guid, NavigationCommand>();

      // One strategy instance is created here and reused for every UnitOfWork that LoadPatients
      // creates later.
      this._unitOfWorkExceptionStrategy = new AskUserOnPersistenceFailureStrategy(_dialogService);

      _constantRequestPeriodSelections = new List<CreationTimeStampFilterType>
        {
            CreationTimeStampFilterType.ThisWeek,
            CreationTimeStampFilterType.Last4Weeks,
            CreationTimeStampFilterType.Last3Months,
            CreationTimeStampFilterType.Older,
            CreationTimeStampFilterType.InProgress,
            CreationTimeStampFilterType.NotScreened,
            CreationTimeStampFilterType.Completed
        };
      // Older combined with the 1900-01-01 cutoff in LoadPatients means the very first load
      // returns every patient whose Modified date is on or after that date.
      this._defaultPeriodSelection = CreationTimeStampFilterType.Older;

      _resourceContextFactory = resourceContextFactory;

      this.CommandManager = commandManager;

        // Call this method to apply the latest stored or customer defined
        // Dock layout to the MiraPatientManagement module.
        ApplyCustomerDockLayout();
    }
        #endregion

        #region Properties

        /// <summary>
        /// Static list of test types for the overview report. For every MasterDetailOverview
        /// report, GetReportPrintParameter calls Add once per element, in this order, with a
        /// PrintParameterTestType entry, no matter which test types the patient actually has.
        /// </summary>
        public static QuareVel.AudiologyTest.TestType[] OverviewTestTypes =
        {
            AudiologyTest.TestType.TeoaeDiagnostic,
            AudiologyTest.TestType.TeoaeQuick,
            AudiologyTest.TestType.DpoaeDiagnostic,
            AudiologyTest.TestType.DpoaeThreshold,
            AudiologyTest.TestType.Audiogram,
            AudiologyTest.TestType.VocalConsonantVocalInNoise,
            AudiologyTest.TestType.TeoaeScreening,
            AudiologyTest.TestType.Sun,
            AudiologyTest.TestType.AbrQuick,
            AudiologyTest.TestType.AbrScreening,
            AudiologyTest.TestType.Match,
            AudiologyTest.TestType.Maus,
             AudiologyTest.TestType.Assr,
             AudiologyTest.TestType.Tymp,
            AudiologyTest.TestType.Ust,
            AudiologyTest.TestType.Etf,
             AudiologyTest.TestType.Reflex,
             AudiologyTest.TestType.Mire,
            AudiologyTest.TestType.Basd,
            AudiologyTest.TestType.Vemp,
            AudiologyTest.TestType.ESRT,
            AudiologyTest.TestType.EABR,
            AudiologyTest.TestType.Soae,
            AudiologyTest.TestType.Tinnitus
        };

        #region Model 

        /// <summary>
        /// The setter is private: only the add and edit navigation methods fill it before opening
        /// the editor, and GoBack clears it after leaving.
        /// </summary>
        public Patient PatientToAddOrEdit
    {
      get
      {
        return this._patientToAddOrEdit;
      }

      private set
      {
        this.NotifyPropertyChanging("PatientToAddOrEdit");
        this._patientToAddOrEdit = value;
        this.NotifyPropertyChanged("PatientToAddOrEdit");
      }
    }

    /// <summary>
    /// Reassigning the list also refreshes the test panel. A non-empty list re-raises PatientTests
    /// by assigning the property to itself, so the test template is rebuilt; a null or empty list
    /// calls ChangeFocusedPatient(null), which clears FocusedPatient and PatientTests. Example: a
    /// search that matches nobody empties both the patient list and the test list.
    /// </summary>
    public ObservableCollection<Patient> Patients
    {
      get
      {
        return _patients;
      }

      private set
      {
        NotifyPropertyChanging("Patients");
        _patients = value;
        NotifyPropertyChanged("Patients");

                //After asynchronous loading patients, 
                //notify view-property of test data while patient data is available 
                if (_patients != null && _patients.Any())
                {
                    //Fire DataTemplate of test-list
                    PatientTests = PatientTests;
                }
                //if there was no patient found
                else
                {
                    //Fire DataTemplate of test-list to emptify(clear) the test list
                    ChangeFocusedPatient(null);
                }
      }
    }

    /// <summary>
    /// Setting this property alone raises notifications only and does not load tests;
    /// ChangeFocusedPatient sets it together with PatientTests.
    /// </summary>
    public Patient FocusedPatient
    {
      get
      {
        return this._focusedPatient;
      }
      set
      {
        this.NotifyPropertyChanging("FocusedPatient");
        this._focusedPatient = value;
        this.NotifyPropertyChanged("FocusedPatient");
      }
    }

    /// <summary>
    /// Filled by ChangeFocusedPatient from the focused patient's AudiologyTestInformations, or set
    /// to null when no patient is focused.
    /// </summary>
    public ObservableCollection<AudiologyTestInformation> PatientTests
    {
      get
      {
        return this._patientTests;
      }

      set
      {
        this.NotifyPropertyChanging("PatientTests");
        this._patientTests = value;
        this.NotifyPropertyChanged("PatientTests");
      }
    }

    /// <summary>
    /// The setter only raises notifications. ChangeFocusedTest sets it before it consults the
    /// current viewer and may set it back to the previous test when that viewer refuses to suspend.
    /// </summary>
    public AudiologyTestInformation FocusedTest
    {
      get
      {
        return this._focusedTest;
      }

      set
      {
        this.NotifyPropertyChanging("FocusedTest");
        this._focusedTest = value;
        this.NotifyPropertyChanged("FocusedTest");
      }
    }

    /// <summary>
    /// Set together with ViewerOfFocusedTest at the end of ChangeFocusedTest; null when the focused
    /// test has no plugin.
    /// </summary>
    public IProvideTestPlugin PluginOfFocusedTest
    {
      get
      {
        return this._pluginOfFocusedTest;
      }

      set
      {
        this.NotifyPropertyChanging("PluginOfFocusedTest");
        this._pluginOfFocusedTest = value;
        this.NotifyPropertyChanged("PluginOfFocusedTest");
      }
    }

    /// <summary>
    /// Asked to suspend before every test switch and by IsSuspendCommandAvailable, and passed to
    /// GetReportPrintParameter by the detail and side-by-side print methods so its own print
    /// parameters come first.
    /// </summary>
    public IProvideUserInterfaceModule ViewerOfFocusedTest
    {
      get
      {
        return this._viewerOfFocusedTest;
      }

      set
      {
        this.NotifyPropertyChanging("ViewerOfFocusedTest");
        this._viewerOfFocusedTest = value;
        this.NotifyPropertyChanged("ViewerOfFocusedTest");
      }
    }

    /// <summary>
    /// Replaced wholesale by ChangeSelectedPatients; deletion, the upload navigation parameter and
    /// GetDataExchangeSource read it. A parameter that is not an
    /// ObservableCollection&lt;Patient&gt; results in null.
    /// </summary>
    public ObservableCollection<Patient> SelectedPatients
    {
      get
      {
        return this._selectedPatients;
      }
      set
      {
        this.NotifyPropertyChanging("SelectedPatients");
        this._selectedPatients = value;
        this.NotifyPropertyChanged("SelectedPatients");
      }
    }

    /// <summary>
    /// Replaced wholesale by ChangeSelectedTests; deleting, cutting, the detail prints, the VEMP
    /// viewer load and GetDataExchangeSource read it.
    /// </summary>
    public ObservableCollection<AudiologyTestInformation> SelectedAudiologyTestInformation
    {
      get
      {
        return this._selectedAudiologyTestInformation;
      }
      set
      {
        this.NotifyPropertyChanging("SelectedAudiologyTestInformation");
        this._selectedAudiologyTestInformation = value;
        this.NotifyPropertyChanged("SelectedAudiologyTestInformation");
      }
    }

    public Type BasicOverallPatientTestReportType
    {
      get
      {
        return this._basicOverallPatientTestReportType;
      }
      set
      {
        this.NotifyPropertyChanging("BasicOverallPatientTestReportType");
        this._basicOverallPatientTestReportType = value;
        this.NotifyPropertyChanged("BasicOverallPatientTestReportType");
      }
    }

    public Type DetailPatientTestReportType
    {
      get
      {
        return this._detailPatientTestReportType;
      }
      set
      {
        this.NotifyPropertyChanging("DetailPatientTestReportType");
        this._detailPatientTestReportType = value;
        this.NotifyPropertyChanged("DetailPatientTestReportType");
      }
    }

    public Type SideBySidePatientTestReportType
    {
      get
      {
        return this._sideBySidePatientTestReportType;
      }
      set
      {
        this.NotifyPropertyChanging("SideBySidePatientTestReportType");
        this._sideBySidePatientTestReportType = value;
        this.NotifyPropertyChanged("SideBySidePatientTestReportType");
      }
    }

    public Type ImmittanceReportType
    {
      get
      {
        return this._immittanceReportType;
      }
      set
      {
        this.NotifyPropertyChanging("ImmittanceReportType");
        this._immittanceReportType = value;
        this.NotifyPropertyChanged("ImmittanceReportType");
      }
    }

    public Type AudiogramReportType
    {
      get
      {
        return this._audiogramReportType;
      }
      set
      {
        this.NotifyPropertyChanging("AudiogramReportType");
        this._audiogramReportType = value;
        this.NotifyPropertyChanged("AudiogramReportType");
      }
    }

    public Type AbrInterAuralReportType
    {
      get
      {
        return this._abrInterAuralReportType;
      }
      set
      {
        this.NotifyPropertyChanging("AbrInterAuralReportType");
        this._abrInterAuralReportType = value;
        this.NotifyPropertyChanged("AbrInterAuralReportType");
      }
    }

    public string SearchTextFilter
    {
      get
      {
        return _searchTextFilter;
      }
      set
      {
        NotifyPropertyChanging("SearchTextFilter");
        _searchTextFilter = value;
        NotifyPropertyChanged("SearchTextFilter");
      }
    }

    /// <summary>
    /// Assigning a new unit of work rewires every holder of it: the three context factories are
    /// registered, the patient repository is rebuilt with lazy loading and proxy creation, the
    /// predefined comment manager is recreated and the login verifier is pointed at it. Any failure
    /// is logged with the type name and rethrown.
    /// </summary>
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
          // Stored before the registrations so that the repository and managers below are built on
          // the new instance; a null value fails at the first Register call, and the exception is
          // rethrown after logging with _context already replaced.
          this._context = value;
          this._context.Register(this._applicationContextFactory);
          this._context.Register(this._dataExchangeContextFactory);
          this._context.Register(this._resourceContextFactory);

          this._patientRepository = new Repository<IApplicationModelContext, Patient>(this._context, ctx => ctx.Patients);
                    // Lazy loading lets navigation properties that the includer in LoadPatients
                    // does not name, such as the comment associations, be read on demand while
                    // this unit of work is alive.
                    this._patientRepository.Context.ContextOptions.LazyLoadingEnabled = true;
                    this._patientRepository.Context.ContextOptions.ProxyCreationEnabled = true;

          this._predefinedCommentAssociationManager = new PredefinedCommentAssociationManager { Context = this._context };

          // Keeps the login verifier on the same unit of work as the view model;
          // AddCommentToPatient assigns it again before reading the logged-in user.
          LoginManager.Instance.LoginVerifier.Context = this._context;
        }
        catch (Exception ex)
        {
          Logger.Error(ex, "Failure while setting context for plugin {0}.", GetType().FullName);
          throw;
        }
      }
    }

    /// <summary>
    /// Only PropertyChanged is raised, after the bytes are stored, so the view applies the layout
    /// that is already in place.
    /// </summary>
    public byte[] DockLayoutData
    {
      get
      {
        return this._dockLayoutData;
      }

      set
      {
        this._dockLayoutData = value;
        this.NotifyPropertyChanged("DockLayoutData");
      }
    }
    #endregion

    #region Commands

    /// <summary>
    /// Gets the load patients command.
    /// </summary>
    public ICommand LoadPatientsCommand
    {
      get
      {
        // Built without a guard delegate; the parameter is ignored by LoadPatients.
        return _loadPatientsCommand
          ?? (_loadPatientsCommand = new RelayCommand((o) => this.LoadPatients(o)));
      }
    }
    /// <summary>
    /// Gets the change focused test command.
    /// </summary>
    public ICommand ChangeFocusedPatientCommand
    {
      get
      {
        // The guard requires the ViewPatients permission; the selection and test focus commands
        // use the same permission check.
        return _changeFocusedPatientCommand
          ?? (_changeFocusedPatientCommand = new RelayCommand((o) => this.ChangeFocusedPatient(o),
            o => this.IsChangeFocusedPatientCommandAvailable(o)));
      }
    }
    /// <summary>
    /// Gets the change selected test command.
    /// </summary>
    public ICommand ChangeSelectedPatientsCommand
    {
      get
      {
        return _changeSelectedPatientsCommand
          ?? (_changeSelectedPatientsCommand = new RelayCommand((o) => this.ChangeSelectedPatients(o),
            o => this.IsChangeSelectedPatientsAvailable(o)));
      }
    }

    public ICommand ChangeFocusedTestCommand
    {
      get
      {
        return _changeFocusedTestCommand ??
            (_changeFocusedTestCommand = new RelayCommand((o) => this.ChangeFocusedTest(o),
                                        o => this.IsChangeFocusedTestCommandAvailable(o)));
      }
    }

    public ICommand ChangeSelectedTestCommand
    {
      get
      {
        return _changeSelectedTestsCommand ??
            (_changeSelectedTestsCommand = new RelayCommand((o) => this.ChangeSelectedTests(o),
                                        o => this.IsChangeSelectedTestsAvailable(o)));
      }
    }

    /// <summary>
    /// Gets the navigate to add patient module command.
    /// Navigates to the add patient module, if the add patient trigger is fired.
    /// </summary>
    public ICommand NavigateToAddPatientModuleCommand
    {
      get
      {
        return _navigateToAddPatientModuleCommand
          ?? (_navigateToAddPatientModuleCommand = new RelayCommand(
            o => this.NavigateToAddPatientModule(o), o => IsNavigateToAddPatientCommandAvailable(o)));
      }
    }

    /// <summary>
    /// Gets the navigate to edit patient module command.
    /// Navigates to the edit patient module, if the edit patient trigger is fired.
    /// </summary>
    public ICommand NavigateToEditPatientModuleCommand
    {
      get
      {
        return _navigateToEditPatientModuleCommand
          ?? (_navigateToEditPatientModuleCommand = new RelayCommand(o => this.NavigateToEditPatientModule(o), 
            o => IsNavigateToEditPatientCommandAvailable(o)));
      }
    }

    /// <summary>
    /// Gets the command, which will navigate back to an previous module.
    /// </summary>
    public ICommand GoBackCommand
    {
      get
      {
        return
            _goBackCommand
          ?? (_goBackCommand = new RelayCommand(o => this.GoBack(o), o => this.IsGoBackCommandAvailable(o)));
      }
    }

    /// <summary>
    /// Gets the command to delte patients.
    /// </summary>
    /// <value>
    /// The command to delete patients.
    /// </value>
    public ICommand DeletePatientsCommand
    {
      get
      {
        return
            _deletePatientsCommands ??
            (_deletePatientsCommands = new RelayCommand(o => this.DeletePatients(o),
                                            o => this.IsDeletePatientCommandAvailable(o)));
      }
    }

    /// <summary>
    /// Gets the delete test command.
    /// </summary>
    /// <value>
    /// The command to delete tests.
    /// </value>
    public ICommand DeleteTestCommand
    {
      get
      {
        return
            _deleteTestCommand ??
            (_deleteTestCommand = new RelayCommand(o => this.DeleteTest(o),
                                            o => this.IsDeleteTestCommandAvailable(o)));
      }
    }

    /// <summary>
    /// Cuts the test command.
    /// </summary>
    /// <value>
    /// The command to the test command.
    /// </value>
    public ICommand CutTestCommand
    {
      get
      {
        return
            _cutTestCommand ??
            (_cutTestCommand = new RelayCommand(o => this.CutTest(o),
                                            o => this.IsCutTestCommandAvailable(o)));
      }
    }

    /// <summary>
    /// Gets the paste test command.
    /// </summary>
    /// <value>
    /// The command to paste tests to patient.
    /// </value>
    public ICommand PasteTestCommand
    {
      get
      {
        // Executes MoveTestToPatient, which moves the tests stored by CutTest to the currently
        // focused patient.
        return
            _pasteTestCommand ??
            (_pasteTestCommand = new RelayCommand(o => this.MoveTestToPatient(o),
                                            o => this.IsPasteTestCommandAvailable(o)));
      }
    }

    /// <summary>
    /// Gets the print basic patient test overview report command.
    /// </summary>
    /// <value>
    /// The command to print the basic test overview report.
    /// </value>
    public ICommand PrintBasicPatientTestOverviewReportCommand
    {
      get
      {
        return
            _printBasicPatientTestOverviewReportCommand
          ?? (_printBasicPatientTestOverviewReportCommand = new RelayCommand(o => this.PrintBasicPatientTestOverviewReport(o),
                                            o => this.IsPrintBasicPatientTestOverviewReportAvailable(o)));
      }
    }

    public ICommand PrintImmittanceReportCommand
    {
      get
      {
        return
            _printImmittanceReportCommand
          ?? (_printImmittanceReportCommand = new RelayCommand(o => this.PrintImmittanceReport(o),
                                            o => this.IsPrintImmittanceReportAvailable(o)));
      }
    }

    public ICommand PrintAudiogramReportCommand
    {
      get
      {
        return
            _printAudiogramReportCommand
          ?? (_printAudiogramReportCommand = new RelayCommand(o => this.PrintAudiogramReport(o),
                                            o => this.IsPrintAudiogramReportAvailable(o)));
      }
    }

    public ICommand PrintCombinedAudiogramReportCommand
    {
      get
      {
        // Shares IsPrintAudiogramReportAvailable with PrintAudiogramReportCommand; the two differ
        // only in the report category CommonPrintAudiogramReport chooses.
        return
            _printCombinedAudiogramReportCommand
          ?? (_printCombinedAudiogramReportCommand = new RelayCommand(o => this.PrintCombinedAudiogramReport(o),
                                            o => this.IsPrintAudiogramReportAvailable(o)));
      }
    }

    public ICommand PrintAbrInterAuralReportCommand
    {
      get
      {
        return
            this._printAbrInterauralReportCommand
          ?? (this._printAbrInterauralReportCommand = new RelayCommand(o => this.PrintAbrInterAuralReport(o), 
                o => this.IsPrintAbrInterAuralReportAvailable(o)));
      }
    }

    public ICommand PrintDetailReportSelectedTestsCommand
    {
      get
      {
        return
            _printDetailReportSelectedTestsCommand
          ?? (_printDetailReportSelectedTestsCommand = new RelayCommand(o => this.PrintSelectedTests(o),
                                            o => this.IsPrintSelectedTestsAvailable(o)));
      }
    }

    public ICommand PrintSideBySideReportSelectedTestsCommand
    {
      get
      {
        return
            _printSideBySideReportSelectedTestsCommand
          ?? (_printSideBySideReportSelectedTestsCommand = new RelayCommand(o => this.PrintSideBySideReport(o),
                                            o => this.IsPrintSideBySideReportAvailable(o)));
      }
    }

    public ICommand FillPredefinedCommentsTextsCommand
    {
      get
      {
        // Created with a null guard; the caller must pass a Dictionary<Guid, string> that receives
        // the comment texts.
        return
            _fillPredefinedCommentsTextCommand
          ?? (_fillPredefinedCommentsTextCommand = new RelayCommand(o => this.FillPredefinedCommentsTexts(o), null));
      }
    }

        public ICommand CallHelpCommand {
            get {
                return _callHelpCommand ??
                       (_callHelpCommand = new RelayCommand(o => this.CallHelp(o),
                           o => this.IsCallHelpCommandAvailable(o)));
            }
        }

        /// <summary>
        /// Gets the command to save a dock layout.
        /// </summary>
        public ICommand SaveDockLayoutCommand
    {
      get
      {
        return
            _saveDockLayoutCommand ??
            (_saveDockLayoutCommand = new RelayCommand(o => this.SaveDockLayout(o),
                                            o => this.IsSaveDockLayoutAvailable(o)));
      }
    }

    /// <summary>
    /// Gets the command to restore the default dock layout.
    /// </summary>
    public ICommand RestoreDefaultDockLayoutCommand
    {
      get
      {
        return
            _restoreDefaultLayoutCommand ??
            (_restoreDefaultLayoutCommand = new RelayCommand(o => this.RestoreDefaultDockLayout(o),
                                            o => this.IsRestoreDefaultDockLayoutAvailable(o)));
      }
    }

    /// <summary>
    /// Gets the load instrument plugins command.
    /// </summary>
    public ICommand LoadInstrumentPluginsCommand
    {
      get
      {
        // Passed as method groups. The guard loads the instrument plugins on its first call and
        // reports whether any exist, and LoadInstrumentPlugins returns early while that collection
        // is still null, so it depends on the guard having run.
        return _loadInstrumentPluginsCommand
          ?? (_loadInstrumentPluginsCommand = new RelayCommand(this.LoadInstrumentPlugins, this.IsLoadInstrumentPluginsAvailable));
      }
    }

        /// <summary>
    /// Gets the export commands dictionary.
    /// </summary>
    public Dictionary<Guid, NavigationCommand> DateExchangeExportCommands
    {
      get
      {
        // Returns the live dictionary that LoadDataExchangePlugins clears and refills, keyed by
        // each plugin's Fingerprint; bindings learn about refills through
        // DataExchangeExportCommandsNotification rather than through this property's name.
        return this._dataExchangeExportCommands;
      }
    }

    /// <summary>
    /// Gets the load remote control dll command.
    /// </summary>
    public ICommand LoadRemoteControlCommand
    {
      get
      {
        return _loadRemoteControlCommand
          ?? (_loadRemoteControlCommand = new RelayCommand(this.LoadRemoteControl, this.IsRemoteControlCommandAvailable));
      }
    }

    /// <summary>
    /// Gets the navigate to instrument data download command.
    /// </summary>
    public ICommand NavigateToInstrumentDataDownloadCommand
    {
      get
      {
        // The four instrument navigation commands stay null until LoadInstrumentPlugins or
        // LoadRemoteControl copies them from the first instrument plugin; the protected setters
        // raise notifications so bound controls pick them up once wired.
        return _navigateToInstrumentDataDownloadCommand;
      }
      protected set
      {
        this.NotifyPropertyChanging("NavigateToInstrumentDataDownloadCommand");
        _navigateToInstrumentDataDownloadCommand = value;
        this.NotifyPropertyChanged("NavigateToInstrumentDataDownloadCommand");
      }
    }

    /// <summary>
    /// Gets the navigate to instrument data upload command.
    /// </summary>
    public ICommand NavigateToInstrumentDataUploadCommand
    {
      get
      {
        return this._navigateToInstrumentDataUploadCommand;
      }
      protected set
      {
        this.NotifyPropertyChanging("NavigateToInstrumentDataUploadCommand");
        this._navigateToInstrumentDataUploadCommand = value;
        this.NotifyPropertyChanged("NavigateToInstrumentDataUploadCommand");
      }
    }

    /// <summary>
    /// Gets the navigate to instrument configuration synchronization command.
    /// </summary>
    public ICommand NavigateToInstrumentConfigurationSynchronizationCommand
    {
      get
      {
        return this._navigateToInstrumentConfigurationSynchronizationCommand;
      }
      protected set
      {
        this.NotifyPropertyChanging("NavigateToInstrumentConfigurationSynchronizationCommand");
        this._navigateToInstrumentConfigurationSynchronizationCommand = value;
        this.NotifyPropertyChanged("NavigateToInstrumentConfigurationSynchronizationCommand");
      }
    }

    /// <summary>
    /// Gets the navigate to remote control command.
    /// </summary>
    public ICommand NavigateToRemoteControlCommand
    {
      get
      {
        return this._navigateToRemoteControlCommand;
      }
      protected set
      {
        this.NotifyPropertyChanging("NavigateToRemoteControlCommand");
        this._navigateToRemoteControlCommand = value;
        this.NotifyPropertyChanged("NavigateToRemoteControlCommand");
      }
    }

    /// <summary>
    /// Gets the load data exchange plugins command.
    /// </summary>
    public ICommand LoadDataExchangePluginsCommand
    {
      get
      {
        // Uses the same load-inside-the-guard pattern as the instrument plugins, but without any
        // permission check.
        return _loadDataExchangePluginsCommand 
          ?? (_loadDataExchangePluginsCommand = new RelayCommand(this.LoadDataExchangePlugins, this.IsLoadDataExchangePluginsAvailable));
      }
    }

    /// <summary>
    /// Gets the command to save data changes.
    /// </summary>
    public ICommand SaveCommand
    {
      get
      {
        return _saveChangesCommand
          ?? (_saveChangesCommand = new RelayCommand(o => this.Save(o), args => this.IsSaveCommandAvailable(args)));
      }
    }

    /// <summary>
    /// Gets the command to save the date of birth filter in the local user configuration.
    /// </summary>
    public ICommand SavePatientDoBFilterCommand
    {
      get
      {
        // The guard is true only with user management active and a logged-in User whose stored
        // selection differs from the current period or is missing.
        return _savePatientDoBFilterCommand
          ?? (_savePatientDoBFilterCommand = new RelayCommand(o => this.SavePatientDoBFilter(o), args => this.IsSavePatientDoBFilterAvailable(args)));
      }
    }

    /// <summary>
    /// Gets the command which revert the last change.
    /// </summary>
    public ICommand RevertLastChangeCommand
    {
      get
      {
        return _revertLastChangeCommand
          ?? (_revertLastChangeCommand = new RelayCommand(o => this.RevertLastChange(o), args => this.IsRevertLastChangeAvailable(args)));
      }
    }

    /// <summary>
    /// Gets the command which revert all changes.
    /// </summary>
    public ICommand RevertAllChangesCommand
    {
      get
      {
        return _revertAllChangesCommand
          ?? (_revertAllChangesCommand = new RelayCommand(o => this.RevertAllChanges(o), args => this.IsRevertAllChangesAvailable(args)));
      }
    }

    /// <summary>
    /// Gets the command which suspends data updates.
    /// </summary>
    public ICommand SuspendCommand
    {
      get
      {
        // The guard does the real work by asking the current test viewer to suspend; Execute only
        // raises SuspendDialogNotification.
        return _suspendCommand
          ?? (_suspendCommand = new RelayCommand(o => this.Suspend(o), args => this.IsSuspendCommandAvailable(args)));
      }
    }
    #region new

    /// <summary>
    /// Gets the command to change the date of birth filter selection.
    /// </summary>
    public ICommand ChangeDateOfBirthFilterCommand
    {
      get
      {
        return
            _changeDateOfBirthFilterCommand ??
            (_changeDateOfBirthFilterCommand = new RelayCommand(o => this.ChangeDateOfBirthFilter(o)));
      }
    }

    /// <summary>
    /// Gets the command to change the filter patient entry.
    /// </summary>
    public ICommand ChangeFilterPatientCommand
    {
      get
      {
        return
            _changeFilterPatientCommand ??
            (_changeFilterPatientCommand = new RelayCommand(FilterPatients));
      }
    }

    public ICommand AddCommentToPatientCommand {
      get {
        // Accepts either a string for a new free-text comment or a Guid naming a predefined
        // comment; any other parameter type adds nothing.
        return _addCommentToPatientCommand ??
               (_addCommentToPatientCommand = new RelayCommand(AddCommentToPatient));
      }
    }

    public ICommand DeleteCommentFromPatientCommand {
      get {
        // Expects a Comment whose Source is a FreeTextComment or a PredefinedCommentAssociation;
        // other sources are ignored.
        return _deleteCommentFromPatientCommand ??
               (_deleteCommentFromPatientCommand = new RelayCommand(DeleteCommentFromPatient));
      }
    }
    #endregion

    #endregion

    #region Command Implementation

    private bool IsGoBackCommandAvailable(object obj)
    {
      return true;
    }
    /// <summary>
    /// Leaving the editor restores list focus as well. The patient to refocus is taken from
    /// PatientToAddOrEdit when it has a real Id, otherwise from FocusedPatient. Both are then
    /// cleared and the matching instance from the loaded list, or the first patient, is focused
    /// through the command. Example: after editing patient A, A is focused again; if A is no longer
    /// in the list, the first entry is focused instead.
    /// </summary>
    private void GoBack(object obj)
    {
      // if a new patient has been added, but the user navigates back without saving, there is 
      // no possibility to detect the add operation to clean the datastore from the "half-backed" patient.
      // To workaround this problem, all instances which have no valid patient id set are removed from the data store.
      if (this.PatientToAddOrEdit != null && this.PatientToAddOrEdit.Id == Guid.Empty)
      {
        // Remove half-backed patients.
        this._patientRepository.ManagedEntities().Remove(this.PatientToAddOrEdit);
      }

      //if navigation back is allowed
      if(this._navigationService.GoBack())
      {
        //to (re)focus after navigating back it must be stored before reset fosussed patient occurs
        Guid? patientIdToFocus = null;

        //if a new patient created then focus that patient
        if (this.PatientToAddOrEdit != null
          && this.PatientToAddOrEdit.Id != Guid.Empty)
        { 
            // A patient that now has a real Id takes priority over FocusedPatient, so a freshly
            // saved new patient is focused after returning.
            patientIdToFocus = this.PatientToAddOrEdit.Id;
        }
	      else if (this.FocusedPatient != null) //if edit patient has been canceled
	      {
            patientIdToFocus = this.FocusedPatient.Id;
	      }

        //data of the focused patient no longer needed after exiting edit-mode
        this.PatientToAddOrEdit = null;
        this.FocusedPatient = null;

        //Focus into the patient-list again
        if (patientIdToFocus.HasValue)
        {
          //select the patient object by by loaded patient list to avoid orphan object exception

          //search the patient by previouse created or opened patient
          var patient = this._patients.FirstOrDefault(p => p.Id == patientIdToFocus);                

          //if there was no patient found
          if(patient == null)
          {
            //set focus to the first patient
            patient = this._patients.FirstOrDefault();
          }
          // Goes through ChangeFocusedPatient, which also loads that patient's tests; with an
          // empty _patients list null is passed and the test list is cleared.
          ChangeFocusedPatientCommand.Execute(patient);
        }
      }
    }

    private bool IsChangeFocusedPatientCommandAvailable(object obj)
    {
      if (PermissionManager.Instance.HasPermission(PatientManagementPermissions.ViewPatients))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Changes the focused patient.
    /// </summary>
    /// <param name="obj">
    /// The focused <see cref="Patient"/>.
    /// </param>
    private void ChangeFocusedPatient(object obj)
    {
      // Start time for the debug log entry that reports how many milliseconds focusing took,
      // including the call on the test collection.
      var s = DateTime.Now;

      //enable read-only mode for new ADD/EDIT dialog
      this.FocusedPatient = obj as Patient;

      // Any argument that is not a Patient, null included, yields a null FocusedPatient and a
      // cleared test list.
      if (this.FocusedPatient != null)
      {
        // Called with the patient's test collection and the current unit of work before that
        // collection is exposed as PatientTests.
        TestHelper.EvilTestInformationInjection(this.FocusedPatient.AudiologyTestInformations, this._context);
        this.PatientTests = this.FocusedPatient.AudiologyTestInformations;
      }
      else
      {
        this.PatientTests = null;
      }
      Logger.Debug("Focused patient in {0} ms", DateTime.Now.Subtract(s).TotalMilliseconds);
    }

    private bool IsChangeSelectedPatientsAvailable(object obj)
    {
      if (PermissionManager.Instance.HasPermission(PatientManagementPermissions.ViewPatients))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Changes the selected patients.
    /// </summary>
    /// <param name="obj">
    /// The selected patients.
    /// </param>
    private void ChangeSelectedPatients(object obj)
    {
      // A parameter of the wrong type yields null, which disables deleting patients and the upload
      // navigation.
      this.SelectedPatients = obj as ObservableCollection<Patient>;
    }

    private bool IsChangeFocusedTestCommandAvailable(object obj)
    {
      if (PermissionManager.Instance.HasPermission(PatientManagementPermissions.ViewPatients))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Switches the test viewer. FocusedTest is set first, the current viewer is asked to suspend,
    /// and only if it agrees is the new test's plugin resolved, given the unit of work, and its
    /// viewer model created and loaded. If the old viewer refuses, FocusedTest is put back and
    /// nothing else changes. Any exception is logged and shown in a dialog instead of being
    /// rethrown.
    /// </summary>
    private void ChangeFocusedTest(object obj)
    {
      try
      {
        var oldTest = FocusedTest;
        AudiologyTestInformation newTest = obj as AudiologyTestInformation;
        FocusedTest = newTest;

        // Selecting the test that is already focused keeps the current viewer untouched.
        if (Equals(newTest, oldTest))
        {
          return;
        }

        var oldPatientId = oldTest?.PatientId;
        var newPatientId = newTest?.PatientId;
        // isTestChange is true only when both tests belong to the same non-null patient, and
        // Suspend then receives false, otherwise true. Example: moving from test X to test Y of
        // patient P passes false; moving to a test of patient Q, or clearing the test, passes
        // true.
        var isTestChange = (oldPatientId == newPatientId) && (newPatientId != null);

        IProvideUserInterfaceModule testViewerUi = null;
        IProvideTestPlugin testPlugin = null;

        var oldViewer = this.ViewerOfFocusedTest;
        if (oldViewer != null)
        {
          //OK, there was an visible old viewer
          if (oldViewer.Suspend(!isTestChange))
          {
            //trun off the screen of the old test
            var disposableViewer = oldViewer as IDisposable;
            // A viewer that agreed to suspend is disposed if it implements IDisposable;
            // ViewerOfFocusedTest keeps referencing it until the assignment at the end of this
            // method.
            disposableViewer?.Dispose();
          }
          else
          {
            // Restoring the previous test keeps the selection in step with the viewer that stays
            // on screen.
            FocusedTest = oldTest;
            return;
          }
        }

        // Without a focused test or a type signature, plugin and viewer both stay null, which
        // clears the viewer area at the end.
        if (this._focusedTest == null || this._focusedTest.TestTypeSignature == null)
        {
          //OK, nothing more to do, there is no handler...
        }
        else
        {
          testPlugin = TestPluginHelper.GetTestPlugin(_focusedTest.TestTypeSignature);

          if (testPlugin != null)
          {
            // The plugin shares this unit of work, so the test it loads is tracked together with
            // the loaded patients.
            testPlugin.Context = this._context;

            var testViewerPlugin = TestPluginHelper.GetTestViewerPlugin(_focusedTest.TestTypeSignature);

            var testViewModel = testViewerPlugin?.CreateViewModel();
            if (testViewModel != null)
            {
              //Do the focused test has a registered and viewer plugin?
              testViewerUi = TestPluginHelper.GetTestViewerModuleType(testPlugin, testViewModel);
              //OK, there is one
              var loadTestCommand = testViewModel.LoadTestCommand;
              // A viewer model whose type name is VempViewModel receives the focused test together
              // with the marked tests as a tuple; every other viewer model receives only the
              // focused test.
              if (testViewModel.GetType().Name == "VempViewModel")
              {
                loadTestCommand.Execute(new Tuple<AudiologyTestInformation, ObservableCollection<AudiologyTestInformation>>(_focusedTest, _selectedAudiologyTestInformation));
              }
              else
              {
                loadTestCommand.Execute(_focusedTest);
              }
            }
          }
        }

        // Assigned even when lookup found nothing, so a test without plugin or viewer leaves both
        // properties null instead of keeping the previous ones.
        this.PluginOfFocusedTest = testPlugin;
        this.ViewerOfFocusedTest = testViewerUi;
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while changing focused test.");
        _dialogService?.ShowException(AppResources.PatientViewModel_ChangeFocusedTest_Failure, ex);
      }

    }

    private bool IsChangeSelectedTestsAvailable(object obj)
    {
      if (PermissionManager.Instance.HasPermission(PatientManagementPermissions.ViewPatients))
      {
        return true;
      }
      return false;
    }

    private void ChangeSelectedTests(object obj)
    {
      try
      {
        this.SelectedAudiologyTestInformation = obj as ObservableCollection<AudiologyTestInformation>;
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while changing selected tests.");
        _dialogService?.ShowException(AppResources.PatientViewModel_ChangeSelectedTests_Failure, ex);
      }
    }

    private bool IsNavigateToAddPatientCommandAvailable(object obj)
    {
      if (PermissionManager.Instance.HasPermission(PatientManagementPermissions.AddAndEditPatients))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Builds a new patient with three contacts, for the patient, the birth mother and the legal
    /// guardian, each stamped with the current time, adds it to the repository and opens the editor
    /// with the Add trigger and this view model as parameter. If the user leaves without saving and
    /// the Id is still Guid.Empty, GoBack removes the patient from the managed entities again.
    /// </summary>
    private void NavigateToAddPatientModule(object obj)
    {
      if (this._navigationService != null)
      {
        var patient = new Patient();
        var contact = PatientFactory.CreatePatientContact(patient, ContactRelationType.Patient);

        contact.Created = DateTime.Now;
        contact.Modified = DateTime.Now;

        Contact motherContact = PatientFactory.CreatePatientContact(patient, ContactRelationType.BirthMother);

        motherContact.Created = DateTime.Now;
        motherContact.Modified = DateTime.Now;

        Contact caregiverContact = PatientFactory.CreatePatientContact(patient, ContactRelationType.LegalGuardian);

        caregiverContact.Created = DateTime.Now;
        caregiverContact.Modified = DateTime.Now;

        this.PatientToAddOrEdit = patient;

        // Added before navigating, so the editor works on an entity that the current unit of work
        // already tracks and that Save commits.
        this._patientRepository.Add(PatientToAddOrEdit);
        this._navigationService.Navigate(UserInterfaceModules.MiraPatientEditor, Triggers.Add, this);
      }
    }

    private bool IsNavigateToEditPatientCommandAvailable(object obj)
    {      
      if (PermissionManager.Instance.HasPermission(PatientManagementPermissions.AddAndEditPatients) && (_focusedPatient != null))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Prepares the focused patient for editing: it fills in a primary address, a birth-mother
    /// contact and a caregiver contact where missing, stamps Created and Modified on the new
    /// entities and on associations without values, loads translations for predefined comments that
    /// have none, and opens the editor with the Edit trigger. The guard ensures _focusedPatient is
    /// not null.
    /// </summary>
    private void NavigateToEditPatientModule(object obj)
    {
      if (this._navigationService != null)
      {
        var patient = this._focusedPatient;

        //if there is no existing patient address
        if (patient.ContactOfPatient.PrimaryContactAddress == null)
        {
          // The new address gets its own Guid and is attached to the patient contact through an
          // association of type AddressType.Primary.
          ContactAddress contactAddress = new ContactAddress()
                                            {
                                              Id = Guid.NewGuid()
                                            };

          //create an association in wich the primary address will be created
          var association = PatientFactory.Create(patient.ContactOfPatient, contactAddress, AddressType.Primary);

          //add for save operations
          patient.ContactOfPatient.ContactToContactAddressAssociations.Add(association);

          patient.ContactOfPatient.PrimaryAddress.Created = DateTime.Now;
          patient.ContactOfPatient.PrimaryAddress.Modified = DateTime.Now;

          // Every address association of the patient contact, existing ones included, has its
          // Created and Modified reset to the current time here.
          if (patient.ContactOfPatient.ContactToContactAddressAssociations.Any())
          {
            foreach (var contactToContactAddressAssociation in patient.ContactOfPatient.ContactToContactAddressAssociations)
            {
              contactToContactAddressAssociation.Created = DateTime.Now;
              contactToContactAddressAssociation.Modified = DateTime.Now;
            }
          }
        }

        // A missing birth-mother contact is created for the patient; its primary address
        // timestamps are set without a null check, so CreatePatientContact has to supply that
        // address.
        if (patient.ContactOfMother == null)
        {
          Contact motherContact = PatientFactory.CreatePatientContact(patient, ContactRelationType.BirthMother);

          motherContact.Created = DateTime.Now;
          motherContact.Modified = DateTime.Now;
          motherContact.PrimaryContactAddress.Created = DateTime.Now;
          motherContact.PrimaryContactAddress.Modified = DateTime.Now;

          if (motherContact.ContactToContactAddressAssociations.Any())
          {
            foreach (var contactToContactAddressAssociation in motherContact.ContactToContactAddressAssociations)
            {
              contactToContactAddressAssociation.Created = DateTime.Now;
              contactToContactAddressAssociation.Modified = DateTime.Now;
            }
          }
        }

        if (patient.ContactOfCaregiver == null)
        {
          Contact caregiverContact = PatientFactory.CreatePatientContact(patient, ContactRelationType.LegalGuardian);

          caregiverContact.Created = DateTime.Now;
          caregiverContact.Modified = DateTime.Now;
          caregiverContact.PrimaryContactAddress.Created = DateTime.Now;
          caregiverContact.PrimaryContactAddress.Modified = DateTime.Now;

          if (caregiverContact.ContactToContactAddressAssociations.Any())
          {
            foreach (var contactToContactAddressAssociation in caregiverContact.ContactToContactAddressAssociations)
            {
              contactToContactAddressAssociation.Created = DateTime.Now;
              contactToContactAddressAssociation.Modified = DateTime.Now;
            }
          }
        }

        // Only unset timestamps are filled on the patient-contact associations: Created when it
        // equals DateTime.MinValue, Modified when it is null or MinValue; existing values stay as
        // they are.
        foreach (var patientContactAssociation in patient.PatientContactAssociations)
        {
          if (patientContactAssociation.Created == DateTime.MinValue)
          {
            patientContactAssociation.Created = DateTime.Now;
          }
          if (patientContactAssociation.Modified == null || patientContactAssociation.Modified == DateTime.MinValue)
          {
            patientContactAssociation.Modified = DateTime.Now;
          }
        }

        // Inject premined comment product-texts
        if (patient.PredefinedCommentAssociations != null && patient.PredefinedCommentAssociations.Any())
        {
          foreach (PredefinedCommentAssociation predefinedCommentAssociation in patient.PredefinedCommentAssociations)
          {
            if (predefinedCommentAssociation.PredefinedComment != null)
            {
              // Translations are loaded only for comments whose translation list is null or empty.
              if (predefinedCommentAssociation.PredefinedComment.CommentTranslationList == null || !predefinedCommentAssociation.PredefinedComment.CommentTranslationList.Any())
              {
                InjectResourceTranslations(predefinedCommentAssociation.PredefinedComment, _context);
              }
            }
          }
        }

        this.PatientToAddOrEdit = patient;

        this._navigationService.Navigate(UserInterfaceModules.MiraPatientEditor, Triggers.Edit, this);
      }
    }

    /// <summary>
    /// Loads the ResourceTranslation rows whose ResourceName equals the comment's CommentLanguageId
    /// through a repository on the given unit of work and assigns them as the comment's translation
    /// list. A comment that already has translations is left untouched; a query with no matches
    /// assigns an empty list.
    /// </summary>
    private static void InjectResourceTranslations(PredefinedComment predefinedComment, UnitOfWork context)
    {
      Contract.Requires<ArgumentNullException>(predefinedComment != null);

      // Only if no comment or translation has been specified previously...
      if ((predefinedComment.CommentTranslationList != null) &&
          predefinedComment.CommentTranslationList.Any())
      {
        return;
      }

      // Select translations
      var resourceSetKeyToLookup = predefinedComment.CommentLanguageId;

      // The repository works on the passed unit of work, which needs the resource context factory
      // registered, as the Context setter does.
      var repository = new Repository<IResourceContext, ResourceTranslation>(context);

      var translations = repository.Query(rt => rt.ResourceName == resourceSetKeyToLookup).ToList();

        predefinedComment.CommentTranslationList = translations;
    }

    private bool IsDeletePatientCommandAvailable(object obj)
    {
      if (PermissionManager.Instance.HasPermission(PatientManagementPermissions.DeletePatients)
        && this.SelectedPatients != null
        && this.SelectedPatients.Any())
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Deletes the marked patients after a Yes/No confirmation. Each patient's tests go through
    /// AudiologyTestManager and the patient through the repository, with one progress step per
    /// patient; then the unit of work is saved once and patients are reloaded. A failure for one
    /// patient is reported and the loop continues, while a failure in saving or reloading shows a
    /// common message and skips the success notice.
    /// </summary>
    private void DeletePatients(object obj)
    {
      if (this._dialogService == null)
      {
        return;
      }
      // Copied into a list so the loop and both counts work on a fixed set of patients.
      var savedSelectedPatients = this.SelectedPatients.ToList();
      if (savedSelectedPatients == null || !savedSelectedPatients.Any()) return;

      var patientCountToDelete = savedSelectedPatients.Count;

      var multiplePatientsConfirmation = string.Format(AppResources.PatientViewModel_Confirmation_DeleteMultiplePatients, patientCountToDelete);
      var singlePatientConfirmation = string.Format(AppResources.PatientViewModel_Confirmation_DeleteSinglePatient);

      // Fewer than two patients selects the single-patient text; the multiple-patient text carries
      // the count, e.g. 3 for three marked patients.
      var confirmation = this._dialogService.ShowMessage(
        (savedSelectedPatients.Count < 2) ? singlePatientConfirmation : multiplePatientsConfirmation
        , AppResources.PatientViewModel_MessageBoxTitle_Confirmation, DialogButton.YesNo, DialogImage.Question);

      // Only an explicit No cancels; any other response proceeds with deletion.
      if (confirmation == DialogResponse.No)
      {
        return;
      }

      var nbrOfPatientsToDelete = savedSelectedPatients.Count;
      var progressingArguments = new ProgressingEventArgs(nbrOfPatientsToDelete)
      {
        OverallStepDescription = AppResources.PatientViewModel_DeletePatients_Deleting
      };

      this._dialogService.OpenProgressingDialog();

      try
      {
        foreach (var patient in savedSelectedPatients)
        {
          if (patient != null)
          {
            progressingArguments.CurrentStepDescription = string.Format(
              AppResources.PatientViewModel_DeletePatients_DeletingSinglePatient,
              patient.ContactOfPatient.FullName, patient.AudiologyTestInformations.Count);

            // CurrentStep is advanced before the dialog is refreshed, so the first patient shows
            // as step 1 of the total.
            progressingArguments.CurrentStep++;
            this._dialogService.ShowProgressingDialog(progressingArguments);

            try
            {
              if (patient.AudiologyTestInformations != null && patient.AudiologyTestInformations.Any())
              {
                var testManager = new AudiologyTestManager(_applicationContextFactory) { Context = this._context };
                testManager.DeleteTests(patient.AudiologyTestInformations);
              }

              this._patientRepository.Delete(patient);
            }
            catch (Exception ex)
            {
              Logger.Error(ex, "Failure while deleting patient.");
              var messageText = string.Format(AppResources.PatientViewModel_DeletePatients_Failure, patient.PatientRecordNumber, patient.ContactOfPatient != null ? patient.ContactOfPatient.FullName : AppResources.PatientViewModel_NoPatientName);
              this._dialogService.ShowMessage(messageText, AppResources.MessageBox_Title_Attention, DialogButton.Ok, DialogImage.Warning);
            }
          }
        }

        progressingArguments.CurrentStepDescription = string.Format(AppResources.PatientViewModel_ComittingChanges);
        this._dialogService.ShowProgressingDialog(progressingArguments);
        // A single Save commits all deletions queued in the loop, including the ones after a
        // per-patient failure.
        this._context.Save();

        progressingArguments.CurrentStepDescription = string.Format(AppResources.PatientViewModel_ReloadingPatientData);
        this._dialogService.ShowProgressingDialog(progressingArguments);
        // The reload disposes the old unit of work and rebuilds Patients, so the deleted instances
        // disappear from the view.
        this.LoadPatients(null);
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while deleting patients.");
        var messageText = AppResources.PatientViewModel_DeletePatients_CommonFailure;
        this._dialogService.ShowMessage(messageText, AppResources.MessageBox_Title_Attention, DialogButton.Ok, DialogImage.Warning);
        return;
      }
      finally
      {
        // The progress dialog is closed on every path, including the return from the catch block.
        this._dialogService.CloseProgressingDialog();
      }

        // Finally inform the user about the completeness and success
        // of the delete operation.
        if (SystemConfigurationManager.Instance.InformUserAfterSuccessfulDeleteOperation ==
            DeletionConfirmation.Yes)
        {
            // The success notice appears only when the system configuration requests it; the count
            // used is the number of patients that were selected.
            var successfulSingleDeletion = AppResources.PatientViewModel_DeletePatients_DeleteSinglePatientConfirmation;
            var successfulMultipleDeletion =
                string.Format(
                    AppResources.PatientViewModel_DeletePatients_DeleteMultiplePatientsConfirmation, 
                    nbrOfPatientsToDelete);
            _dialogService.ShowMessage((nbrOfPatientsToDelete < 2) ? successfulSingleDeletion : successfulMultipleDeletion, AppResources.PatientViewModel_MessageBoxTitle_Confirmation, DialogButton.Ok, DialogImage.Question);
        }
    }

    private bool IsDeleteTestCommandAvailable(object obj)
    {
      if (SelectedAudiologyTestInformation != null 
        && SelectedAudiologyTestInformation.Any() 
        && PermissionManager.Instance.HasPermission(PatientManagementPermissions.DeletePatients))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Follows the DeletePatients pattern for the marked tests: confirm, delete each through a new
    /// AudiologyTestManager, save once and reload. Afterwards the same patient is focused again by
    /// Id, or the first loaded patient, so the test list reflects the deletion.
    /// </summary>
    private void DeleteTest(object obj)
    {
      if (SelectedAudiologyTestInformation == null || !SelectedAudiologyTestInformation.Any())
      {
        return;
      }

      var multipleTestsConfirmation = string.Format(AppResources.PatientViewModel_Confirmation_DeleteMultipleTests, SelectedAudiologyTestInformation.Count);
      var singleTestConfirmation = string.Format(AppResources.PatientViewModel_Confirmation_DeleteSingleTest);

      var confirmation = this._dialogService.ShowMessage(
        (SelectedAudiologyTestInformation.Count < 2) ? singleTestConfirmation : multipleTestsConfirmation
        , AppResources.PatientViewModel_MessageBoxTitle_Confirmation, DialogButton.YesNo, DialogImage.Question);

      if (confirmation == DialogResponse.No)
      {
        return;
      }

      // Taken before LoadPatients, because the reload replaces the patient list and the Patients
      // setter may clear the focus.
      var savedPatient = _focusedPatient;

      var progressingArguments = new ProgressingEventArgs(SelectedAudiologyTestInformation.Count)
      {
        OverallStepDescription = AppResources.PatientViewModel_DeleteTest_DeleteDataOverallDescription
      };

      this._dialogService.OpenProgressingDialog();

      try
      {
        foreach (var test in SelectedAudiologyTestInformation)
        {
          if (test != null)
          {
            progressingArguments.CurrentStepDescription = string.Format(AppResources.PatientViewModel_DeleteTest_DeletingSpecificTest, test.TestName, test.TestDate);
            progressingArguments.CurrentStep++;
            this._dialogService.ShowProgressingDialog(progressingArguments);

            try
            {
                var testManager = new AudiologyTestManager(_applicationContextFactory) { Context = this._context };
                // Each manager shares the view model's unit of work, so the deletions wait for the
                // single Save after the loop.
                testManager.DeleteTest(test);
            }
            catch (Exception ex)
            {
              Logger.Error(ex, "Failure while deleting test.");
              var messageText = string.Format(AppResources.PatientViewModel_DeleteTest_DeletionFailure, test.TestName, test.TestDate);
              this._dialogService.ShowMessage(messageText, AppResources.MessageBox_Title_Attention, DialogButton.Ok, DialogImage.Warning);
            }
          }
        }

        progressingArguments.CurrentStepDescription = string.Format(AppResources.PatientViewModel_DeleteTest_CommitingDelete);
        this._dialogService.ShowProgressingDialog(progressingArguments);

        this._context.Save();

        progressingArguments.CurrentStepDescription = string.Format(AppResources.PatientViewModel_ReloadingPatientData);
        this._dialogService.ShowProgressingDialog(progressingArguments);

        this.LoadPatients(null);

        // Example: after deleting two tests of patient P, P is found again by Id in the reloaded
        // list; if P is absent, the first patient is focused instead.
        var refreshPatient =
            this._patients.FirstOrDefault(p => p.Id == savedPatient.Id) ?? this._patients.FirstOrDefault();

          ChangeFocusedPatientCommand.Execute(refreshPatient);
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while deleting tests.");
        var messageText = AppResources.PatientViewModel_DeleteTest_CommonFailure;
        this._dialogService.ShowMessage(messageText, AppResources.MessageBox_Title_Attention, DialogButton.Ok, DialogImage.Warning);
      }
      finally
      {
        this._dialogService.CloseProgressingDialog();
      }
    }

    private bool IsCutTestCommandAvailable(object obj)
    {
      if (SelectedAudiologyTestInformation != null 
        && SelectedAudiologyTestInformation.Any()
        && PermissionManager.Instance.HasPermission(PatientManagementPermissions.AddAndEditPatients))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Copies the marked tests into memory and records the focused patient as their source; nothing
    /// changes in the store until the paste command runs, and a later cut replaces the earlier one.
    /// </summary>
    private void CutTest(object obj)
    {
      if (SelectedAudiologyTestInformation == null || !SelectedAudiologyTestInformation.Any())
      {
        return;
      }
      _audiologyTestsToMove = new List<AudiologyTestInformation>();
      _audiologyTestsToMove.AddRange(SelectedAudiologyTestInformation);
      _cutTestSourcePatient = FocusedPatient;
      //Message wich informs the user that selected tests are cut
      var numberOfTests = _audiologyTestsToMove.Count;
      var singleCutConfirmation = AppResources.PatientViewModel_CutTest_SingleTestCutConfirmation;
      var multipleCutConfirmation = string.Format(AppResources.PatientViewModel_CutTest_MultipleTestCutConfirmation, numberOfTests);
      this._dialogService.ShowMessage((numberOfTests < 2) ? singleCutConfirmation : multipleCutConfirmation, 
           AppResources.MessageBox_Title_Notification, DialogButton.Ok, DialogImage.Question);
    }

    private bool IsPasteTestCommandAvailable(object obj)
    {
      // Pasting needs stored tests, a source patient, a focused patient different from the source
      // and edit permission.
      if (_audiologyTestsToMove != null && _audiologyTestsToMove.Any()
        && _cutTestSourcePatient != null && FocusedPatient != null && !Equals(_cutTestSourcePatient, FocusedPatient)
        && PermissionManager.Instance.HasPermission(PatientManagementPermissions.AddAndEditPatients))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Moves the cut tests to the focused patient. After confirmation each test is reassigned with
    /// one shared AudiologyTestManager, the unit of work is saved once, the cut state is cleared
    /// and patients are reloaded. A failure for one test is reported and the remaining tests are
    /// still moved.
    /// </summary>
    private void MoveTestToPatient(object obj)
    {
      if (_audiologyTestsToMove == null || !_audiologyTestsToMove.Any())
      {
        return;
      }

      // Source and target are named by full name, falling back to the record number when the name
      // is null or empty.
      var sourcePatient = _cutTestSourcePatient.ContactOfPatient.FullName;
      if (string.IsNullOrEmpty(sourcePatient))
      {
        sourcePatient = _cutTestSourcePatient.PatientRecordNumber;
      }

      var targetPatient = FocusedPatient.ContactOfPatient.FullName;
      if (string.IsNullOrEmpty(targetPatient))
      {
        targetPatient = FocusedPatient.PatientRecordNumber;
      }

      var multipleTestsConfirmation = string.Format(AppResources.PatientViewModel_MoveTestsToPatient_Confirmation, _audiologyTestsToMove.Count, sourcePatient, targetPatient);
      var singleTestConfirmation = string.Format(AppResources.PatientViewModel_MoveTestToPatient_Confirmation, sourcePatient, targetPatient);

      var confirmation = this._dialogService.ShowMessage(
        (_audiologyTestsToMove.Count < 2) ? singleTestConfirmation : multipleTestsConfirmation
        , AppResources.PatientViewModel_MessageBoxTitle_Confirmation, DialogButton.YesNo, DialogImage.Question);

      if (confirmation == DialogResponse.No)
      {
        return;
      }

      var progressingArguments = new ProgressingEventArgs(_audiologyTestsToMove.Count)
      {
        OverallStepDescription = AppResources.PatientViewModel_MoveTestToPatient_MovingTests
      };

      var targetPatientId = FocusedPatient.Id;

      this._dialogService.OpenProgressingDialog();

      try
      {
          var testManager = new AudiologyTestManager(_applicationContextFactory) { Context = this._context };

          foreach (var test in _audiologyTestsToMove)
        {
          if (test != null)
          {
            progressingArguments.CurrentStepDescription = string.Format(AppResources.PatientViewModel_MoveTestToPatient_MovingTest, test.TestName, test.TestDate);
            progressingArguments.CurrentStep++;
            this._dialogService.ShowProgressingDialog(progressingArguments);

            try
            {
              // Only the target Id is passed; the manager reassigns the test on the shared unit of
              // work and the Save after the loop commits it.
              testManager.AssignTestToNewPatient(targetPatientId, test);
            }
            catch (Exception ex)
            {
              Logger.Error(ex, "Failure while moving test.");
              var messageText = string.Format(AppResources.PatientViewModel_MoveTestToPatient_FailureSingleTestMove, test.TestName, test.TestDate);
              this._dialogService.ShowMessage(messageText, AppResources.MessageBox_Title_Attention, DialogButton.Ok, DialogImage.Warning);
            }
          }
        }

                progressingArguments.CurrentStepDescription = string.Format(AppResources.PatientViewModel_ComittingChanges);
        this._dialogService.ShowProgressingDialog(progressingArguments);
        this._context.Save();

                // Cleared only after a successful save, so when saving throws the tests remain
                // available for another paste.
                _audiologyTestsToMove = null;
                _cutTestSourcePatient = null;

                progressingArguments.CurrentStepDescription = string.Format(AppResources.PatientViewModel_ReloadingPatientData);
        this._dialogService.ShowProgressingDialog(progressingArguments);
        this.LoadPatients(null);
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while moving tests.");
        var messageText = AppResources.PatientViewModel_MoveTestToPatient_CommonMoveFailure;
        this._dialogService.ShowMessage(messageText, AppResources.MessageBox_Title_Attention, DialogButton.Ok, DialogImage.Warning);
      }
      finally
      {
        this._dialogService.CloseProgressingDialog();
      }
    }

    private bool IsAddFindingCommandAvailable(object obj)
    {
      if (SelectedAudiologyTestInformation != null && SelectedAudiologyTestInformation.Any()
        && PermissionManager.Instance.HasPermission(PatientManagementPermissions.AddAndEditPatients))
      {
        return true;
      }
      return false;
    }

    private bool IsPrintBasicPatientTestOverviewReportAvailable(object obj)
    {
      if (this.FocusedPatient != null 
        && this.FocusedPatient.AudiologyTestInformations != null 
        && this.FocusedPatient.AudiologyTestInformations.Any() 
        && this._basicOverallPatientTestReportType != null
        && PermissionManager.Instance.HasPermission(PatientManagementPermissions.ViewPatients))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Builds MasterDetailOverview parameters from every test of the focused patient and previews
    /// the report with the patient as data source; the data source is reset to null after the
    /// preview returns, even when it fails.
    /// </summary>
    private void PrintBasicPatientTestOverviewReport(object obj)
    {
      if (this._printService != null && this.FocusedPatient != null)
      {
        var reportPrintParameter = GetReportPrintParameter(this.FocusedPatient.AudiologyTestInformations, ReportCategory.MasterDetailOverview, _context);
        this._printService.PrintParameters = reportPrintParameter;
        try
        {
          this._printService.DataSource = this.FocusedPatient;
          this._printService.ShowPreviewDialog(this._basicOverallPatientTestReportType);
        }
        finally
        {
          this._printService.DataSource = null;
        }
      }
    }

    private bool IsPrintSelectedTestsAvailable(object obj)
    {
      if (this.DetailPatientTestReportType != null
        && this.SelectedAudiologyTestInformation != null 
        && this.SelectedAudiologyTestInformation.Any()
        && PermissionManager.Instance.HasPermission(PatientManagementPermissions.ViewPatients))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Detail report for the marked tests; the active test viewer is passed so its own print
    /// parameters are collected first.
    /// </summary>
    private void PrintSelectedTests(object obj)
    {
      var selectedTests = SelectedAudiologyTestInformation;
      if (this._printService != null && selectedTests != null)
      {
        var reportPrintParameter = GetReportPrintParameter(selectedTests, ReportCategory.MasterSelectedDetails, _context, _viewerOfFocusedTest);

        this._printService.PrintParameters = reportPrintParameter;

        this._printService.ShowPreviewDialog(this._detailPatientTestReportType);
      }
    }

    private bool IsPrintSideBySideReportAvailable(object obj)
    {
      if (this.SideBySidePatientTestReportType != null 
        && PermissionManager.Instance.HasPermission(PatientManagementPermissions.ViewPatients) 
        && this.SelectedAudiologyTestInformation != null
        && this.SelectedAudiologyTestInformation.Any())
      {
        return true;
      }
      return false;
    }

    private void PrintSideBySideReport(object obj)
    {
      var selectedTests = SelectedAudiologyTestInformation;
            if (this._printService != null && selectedTests != null)
      {
        var reportPrintParameter = GetReportPrintParameter(selectedTests, ReportCategory.SideBySide, _context, _viewerOfFocusedTest);

        this._printService.PrintParameters = reportPrintParameter;

        this._printService.ShowPreviewDialog(this._sideBySidePatientTestReportType);
      }
    }     
    
    private bool IsPrintImmittanceReportAvailable(object obj)
    {
      if (this.FocusedPatient != null && ImmittanceReportType != null
        && PermissionManager.Instance.HasPermission(PatientManagementPermissions.ViewPatients))
      {
        // Enabled only if the focused patient has at least one test whose signature is TestTymp,
        // TestReflex or TestDpoaeDiagnostic.
        if (this.FocusedPatient.AudiologyTestInformations.Any(
                t => t.TestTypeSignature == Signatures.TestTymp ||
                     t.TestTypeSignature == Signatures.TestReflex ||
                     t.TestTypeSignature == Signatures.TestDpoaeDiagnostic
                     ))
        {
          return true;
        }

      }
      return false;
    }

    /// <summary>
    /// Prints the marked tests, or all tests of the focused patient when none are marked. When
    /// GetReportPrintParameter returns no parameters, which here happens only for an empty test
    /// list, the patient is added on its own so the report still has a subject.
    /// </summary>
    private void PrintImmittanceReport(object obj)
    {
      IEnumerable<AudiologyTestInformation> selectedTests = SelectedAudiologyTestInformation;
            if (selectedTests == null || !selectedTests.Any())
      {
        selectedTests = FocusedPatient.AudiologyTestInformations;
      }

      // The value can only be null here when the patient's own collection is null; an empty list
      // then produces no test types.
      selectedTests = selectedTests ?? new List<AudiologyTestInformation>();

      if (this._printService != null)
      {
        var reportPrintParameter = GetReportPrintParameter(selectedTests, ReportCategory.Immittance, _context);
        if (reportPrintParameter.Count() == 0)
        {
          reportPrintParameter.Add(new PrintParameter { Name = Signatures.PrintParameterPatient, Value = FocusedPatient });
        }
        this._printService.PrintParameters = reportPrintParameter;
        this._printService.ShowPreviewDialog(this._immittanceReportType);
      }
    }

    private bool IsPrintAudiogramReportAvailable(object obj)
    {
      if (this.FocusedPatient != null && AudiogramReportType != null 
        && PermissionManager.Instance.HasPermission(PatientManagementPermissions.ViewPatients))
      {
        if (this.FocusedPatient.AudiologyTestInformations.Any(t => t.TestTypeSignature == Signatures.TestPta))
        {
          return true;
        }

      }
      return false;
    }

    private void PrintAudiogramReport(object obj)
    {
      this.CommonPrintAudiogramReport(false);
    }

    private void PrintCombinedAudiogramReport(object obj)
    {
      this.CommonPrintAudiogramReport(true);
    }

    /// <summary>
    /// combined selects AudiogramHistoryCombined, otherwise AudiogramHistorySideBySide; the test
    /// selection and the patient-only fallback work as in PrintImmittanceReport.
    /// </summary>
    private void CommonPrintAudiogramReport(bool combined)
    {
      IEnumerable<AudiologyTestInformation> selectedTests = SelectedAudiologyTestInformation;
            if (selectedTests == null || !selectedTests.Any())
      {
        selectedTests = FocusedPatient.AudiologyTestInformations;
      }

      selectedTests = selectedTests ?? new List<AudiologyTestInformation>();

      if (this._printService != null)
      {
        var reportPrintParameter = GetReportPrintParameter(selectedTests, combined ? ReportCategory.AudiogramHistoryCombined : ReportCategory.AudiogramHistorySideBySide, _context);
        if (reportPrintParameter.Count() == 0)
        {
          reportPrintParameter.Add(new PrintParameter { Name = Signatures.PrintParameterPatient, Value = FocusedPatient });
        }
        this._printService.PrintParameters = reportPrintParameter;
        this._printService.ShowPreviewDialog(this._audiogramReportType);
      }
    }

    private bool IsPrintAbrInterAuralReportAvailable(object obj)
    {
      if (this.FocusedPatient != null && AbrInterAuralReportType != null
        && PermissionManager.Instance.HasPermission(PatientManagementPermissions.ViewPatients))
      {
        if (this.FocusedPatient.AudiologyTestInformations.Any(t => t.TestTypeSignature == Signatures.TestAbrQuick))
        {
          return true;
        }

      }
      return false;
    }

    /// <summary>
    /// Collects parameters with the Immittance category and previews the type in
    /// _abrInterAuralReportType; test selection and the patient-only fallback are the same as in
    /// PrintImmittanceReport.
    /// </summary>
    private void PrintAbrInterAuralReport(object obj)
    {
      IEnumerable<AudiologyTestInformation> selectedTests = SelectedAudiologyTestInformation;
            if (selectedTests == null || !selectedTests.Any())
      {
        selectedTests = FocusedPatient.AudiologyTestInformations;
      }

      selectedTests = selectedTests ?? new List<AudiologyTestInformation>();

        if (this._printService != null)
      {
        var reportPrintParameter = GetReportPrintParameter(selectedTests, ReportCategory.Immittance, _context);
        if (reportPrintParameter.Count() == 0)
        {
          reportPrintParameter.Add(new PrintParameter { Name = Signatures.PrintParameterPatient, Value = FocusedPatient });
        }
        this._printService.PrintParameters = reportPrintParameter;
        this._printService.ShowPreviewDialog(this._abrInterAuralReportType);
      }
    }

    /// <summary>
    /// Notifications fire only when the value actually changes; LoadPatients reads the field, so a
    /// new value takes effect at the next load.
    /// </summary>
    public CreationTimeStampFilterType DefaultPeriodSelection
    {
      get { return this._defaultPeriodSelection; }
      set
      {
        if (this._defaultPeriodSelection != value)
        {
          this.NotifyPropertyChanging("DefaultPeriodSelection");
          this._defaultPeriodSelection = value;
          this.NotifyPropertyChanged("DefaultPeriodSelection");
        }
      }
    }

    public List<CreationTimeStampFilterType> AvailablePeriodSelections
    {
      get
      {
        return this._constantRequestPeriodSelections;
      }
    }

    ///
    /// Get DOB information of user in order to initialize combo box
    /// 
    public CreationTimeStampFilterType UserSpecificDataSelection
    {
      // Reading this property has a side effect: with user management active and a logged-in User
      // that has a stored DobSelectionValue, that integer is cast to the filter type and written
      // into _defaultPeriodSelection without any notification. Otherwise the current selection is
      // returned unchanged.
      get
      {
        if (SystemConfigurationManager.Instance.IsUserManagementActive
        && LoginManager.Instance.LoggedInUserData != null
        && LoginManager.Instance.LoggedInUserData.Entity != null)
        {
          var user = LoginManager.Instance.LoggedInUserData.Entity as User;
          if (user != null)
          {
            if (user.DobSelectionValue.HasValue)
            {
              var filter = (CreationTimeStampFilterType)user.DobSelectionValue.Value;
              this._defaultPeriodSelection = filter;
            }
          }
        }
        return this._defaultPeriodSelection;
      }
    }

    /// <summary>
    /// Double-checked locking on the volatile field loads the active instrument plugins once a
    /// non-null collection is returned; the inner check stops a second load when two callers pass
    /// the outer check together. The result is true only with edit permission and at least one
    /// plugin.
    /// </summary>
    private bool IsLoadInstrumentPluginsAvailable(object obj)
    {
      if (PermissionManager.Instance.HasPermission(PatientManagementPermissions.AddAndEditPatients))
      {
        if (this._instrumentPlugins == null)
        {
          lock (this._instrumentPluginLocker)
          {
            // Check if the so far captured instrument plugins collection still references null.
            if (this._instrumentPlugins == null)
            {
              // OK, load all known instrument plugins.
              this._instrumentPlugins = InstrumentPluginHelper.GetActiveInstrumentPlugins();
            }
          }
        }

        return (this._instrumentPlugins != null && this._instrumentPlugins.Any());
      }
      return false;
    }

    /// <summary>
    /// Takes navigation commands from the first instrument plugin only. Each command is adopted
    /// once, while its property is still null and the plugin exposes it as a NavigationCommand. The
    /// upload command receives the selected patients as a delegate parameter and a guard requiring
    /// a selection, and the download command reloads patients when its navigation completes.
    /// </summary>
    private void LoadInstrumentPlugins(object obj)
    {
      // Check if there is an instrument plugin.
      if (this._instrumentPlugins == null)
      {
        return;
      }

      // OK, determine first plugin instance ...
      var instrumentPlugin = this._instrumentPlugins.FirstOrDefault();

      // If not found...
      if (instrumentPlugin == null)
      {
        return;
      }

      // Check instrument data upload navigation command.
      if (this.NavigateToInstrumentDataUploadCommand == null)
      {
        if (instrumentPlugin.ShowDataUploadCommand is NavigationCommand)
        {
          var navigationCommand = (NavigationCommand) instrumentPlugin.ShowDataUploadCommand;
          navigationCommand.NavigationService = this._navigationService;
          navigationCommand.NavigationGuard = this.IsNavigationToDataUploadAvailable;

          // Add parameter
          navigationCommand.Parameters.Add("Patients", this.GetSelectedPatients);

          // Store reference.
          this.NavigateToInstrumentDataUploadCommand = navigationCommand;
        }
      }

      // Check instrument data download navigation command.
      if (this.NavigateToInstrumentDataDownloadCommand == null)
      {
        if (instrumentPlugin.ShowDataDownloadCommand is NavigationCommand)
        {
          var navigationCommand = (NavigationCommand) instrumentPlugin.ShowDataDownloadCommand;
          navigationCommand.NavigationService = this._navigationService;

          // Register response method ...
          navigationCommand.NavigationCompleted += this.OnNavigationDataDownloadCompleted;

          // Store reference.
          this.NavigateToInstrumentDataDownloadCommand = navigationCommand;
        }
      }
      
      // Check instrument configuration synchronization navigation command.
      if (this.NavigateToInstrumentConfigurationSynchronizationCommand == null)
      {
        if (instrumentPlugin.ShowConfigurationSynchronizationCommand is NavigationCommand)
        {
          var navigationCommand = (NavigationCommand) instrumentPlugin.ShowConfigurationSynchronizationCommand;
          navigationCommand.NavigationService = this._navigationService;
          
          // Store reference.
          this.NavigateToInstrumentConfigurationSynchronizationCommand = navigationCommand;
        }
      }
    }

    //Helper method to select data upload patients
    private IEnumerable<Patient> GetSelectedPatients()
    {
      // Handed over as a delegate, not a value, so each call returns whatever SelectedPatients
      // holds at that moment.
      return this.SelectedPatients;
    }

    //Helper method to select data upload patients
    private bool IsNavigationToDataUploadAvailable()
    {
      return (this.SelectedPatients != null && this.SelectedPatients.Any());
    }

    /// <summary>
    /// After a download, patients are reloaded with the current period, and FilterPatients is
    /// called with null, which only opens and closes the progress dialog and leaves
    /// SearchTextFilter unchanged.
    /// </summary>
    private void OnNavigationDataDownloadCompleted(object sender, EventArgs e)
    {
      // When should the patient browser refresh the patient list?
      this.LoadPatients(null);
      this.FilterPatients(null);
    }

    private bool IsLoadDataExchangePluginsAvailable(object obj)
    {
      if (this._dataExchangePlugins == null)
      {
        lock (this._dataExchangePluginLocker)
        {
          // Check if the so far captured data exchange plugins collection still references null.
          if (this._dataExchangePlugins == null)
          {
            // OK, load all known data exchange export plugins.
            this._dataExchangePlugins = DataExchangePluginHelper.GetActiveDataExchangeExportPlugins();
          }
        }
      }

      return (this._dataExchangePlugins != null && this._dataExchangePlugins.Any());
    }

    /// <summary>
    /// Rebuilds the export command dictionary. For every plugin whose ExportCommand is a
    /// NavigationCommand, a clone is created with this view model as the DataExchangeSource
    /// parameter and the navigation service, and stored under the plugin's Fingerprint. The
    /// Changing and Changed notifications around the rebuild let bound commands drop and re-read
    /// their entries. Two plugins with the same Fingerprint make Dictionary.Add throw.
    /// </summary>
    private void LoadDataExchangePlugins(object obj)
    {
      // Check if there is an data exchange plugin.
      if (this._dataExchangePlugins == null || !this._dataExchangePlugins.Any())
      {
        return;
      }

      // Raise a notification in order to invalidate the current dictionary instance
      // and to update the property associated commands.
      this.NotifyPropertyChanging(DataExchangeExportCommandsNotification);

      // Clear any previously registered instance.
      this._dataExchangeExportCommands.Clear();

      // Loop through all registered data exchange export plugins and enable command instances.
      foreach (var dataExchangePlugin in this._dataExchangePlugins)
      {
        if (dataExchangePlugin != null && dataExchangePlugin.ExportCommand != null)
        {
          if (dataExchangePlugin.ExportCommand is NavigationCommand)
          {
            var navigationCommand = (NavigationCommand)dataExchangePlugin.ExportCommand;

            // Create command parameters
            var commandParameters = new CommandParameterSet();

            commandParameters.Add("DataExchangeSource", this);

            var clonedNavigationCommand = new NavigationCommand(navigationCommand, commandParameters)
            {
              NavigationService = this._navigationService
            };

            // Store reference.
            this._dataExchangeExportCommands.Add(dataExchangePlugin.Fingerprint, clonedNavigationCommand);
          }
        }
      }

      // Finally notify all property associated commands that the commands dictionary has been updated...
      this.NotifyPropertyChanged(DataExchangeExportCommandsNotification);
    }

    /// <summary>
    /// Shares the instrument plugin cache, its lock and the edit permission check with
    /// IsLoadInstrumentPluginsAvailable.
    /// </summary>
    private bool IsRemoteControlCommandAvailable(object obj)
    {
      if (PermissionManager.Instance.HasPermission(PatientManagementPermissions.AddAndEditPatients))
      {
        if (this._instrumentPlugins == null)
        {
          lock (this._instrumentPluginLocker)
          {
            // Check if the so far captured instrument plugins collection still references null.
            if (this._instrumentPlugins == null)
            {
              // OK, load all known instrument plugins.
              this._instrumentPlugins = InstrumentPluginHelper.GetActiveInstrumentPlugins();
            }
          }
        }

        return (this._instrumentPlugins != null && this._instrumentPlugins.Any());
      }
      return false;
    }

    /// <summary>
    /// Adopts the remote-control navigation command from the first instrument plugin once, in the
    /// same way LoadInstrumentPlugins handles the other navigation commands.
    /// </summary>
    private void LoadRemoteControl(object obj)
    {
      // Check if there is an instrument plugin.
      if (this._instrumentPlugins == null)
      {
        return;
      }

      // OK, determine first plugin instance ...
      var instrumentPlugin = this._instrumentPlugins.FirstOrDefault();

      // If not found...
      if (instrumentPlugin == null)
      {
        return;
      }

      // Check instrument remote control navigation command.
      if (this.NavigateToRemoteControlCommand == null)
      {
        if (instrumentPlugin.ShowRemoteControlCommand is NavigationCommand)
        {
          var navigationCommand = (NavigationCommand) instrumentPlugin.ShowRemoteControlCommand;
          navigationCommand.NavigationService = this._navigationService;

          // Store reference.
          this.NavigateToRemoteControlCommand = navigationCommand;
        }
      }
    }

    /// <summary>
    /// True only for a non-empty byte array; null or any other parameter type disables saving.
    /// </summary>
    private bool IsSaveDockLayoutAvailable(object obj)
    {
      var dockLayoutData = obj as byte[];

      if (!(obj is byte[]))
      {
        return false;
      }

      return dockLayoutData.Any();
    }

    /// <summary>
    /// Stores the layout bytes under the browser's dock layout key, the same key
    /// ApplyCustomerDockLayout reads when a view model is constructed.
    /// </summary>
    private void SaveDockLayout(object obj)
    {
      var dockLayoutData = obj as byte[];

      // Check if dock layout data has been specified....
      if (dockLayoutData == null || !dockLayoutData.Any())
      {
        return;
      }

      // Store layout data
      this._dockLayoutProviderService.TrySet(Signatures.DockLayoutModuleMiraPatientBrowser, dockLayoutData);
    }

    private bool IsRestoreDefaultDockLayoutAvailable(object obj)
    {
      return true;
    }

    /// <summary>
    /// Applies the built-in layout resource to the view without touching the stored customer
    /// layout, so a later ApplyCustomerDockLayout still finds the saved one.
    /// </summary>
    private void RestoreDefaultDockLayout(object obj)
    {
      // Just Restore the dock layout.
      this.DockLayoutData = AppResources.MiraPatientBrowserDockLayout;
    }

    /// <summary>
    /// Called from the constructor. A layout found by TryGet is applied; otherwise the built-in
    /// resource is used.
    /// </summary>
    public void ApplyCustomerDockLayout()
    {
      // Apply dock layout for module mira patient management.
      // 1. check if a customized dock layout exists,
      // 2. apply default dock layout, if not.
      byte[] dockLayout;
      if (this._dockLayoutProviderService.TryGet(Signatures.DockLayoutModuleMiraPatientBrowser, out dockLayout))
      {
        this.DockLayoutData = dockLayout;
      }
      else 
      {
        this.DockLayoutData = AppResources.MiraPatientBrowserDockLayout;
      }
    }

        #region New
        private bool IsCallHelpCommandAvailable(object obj) {
            if (PermissionManager.Instance.HasPermission(PatientManagementPermissions.ViewPatients)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Passes the parameter to the dialog service as the help topic id; a non-string parameter
        /// becomes null.
        /// </summary>
        private void CallHelp(object obj) {
            if (this._dialogService != null) {
                var topicId = obj as String;
                this._dialogService.GetHelp(topicId);
            }
        }
        #endregion

        /// <summary>
        /// Fills the caller's dictionary with the text of every predefined comment, keyed by its
        /// Id, after loading translations where missing. Existing keys are overwritten and a
        /// non-dictionary argument is ignored. It needs Context to have been set, since the comment
        /// manager is created there.
        /// </summary>
        private void FillPredefinedCommentsTexts(object obj)
    {
      Contract.Requires<ArgumentNullException>(obj != null);

      var textsToFill = obj as Dictionary<Guid, string>;

      if (textsToFill == null)
      {
        return;
      }  

      foreach (var predefinedComment in this._predefinedCommentAssociationManager.GetPredefinedComments())
      {
        InjectResourceTranslations(predefinedComment, _context);
        textsToFill[predefinedComment.Id] = predefinedComment.Text;
      }
    }

        /// <summary>
        /// Adds a comment to PatientToAddOrEdit through an undoable ActionCommand: a string becomes
        /// a new FreeTextComment, a Guid selects a predefined comment and creates a new association
        /// for it. Each new entity references the patient Id and the logged-in user, and one
        /// timestamp fills all its date fields. The command is executed and then registered with
        /// CommandManager, which enables saving and undo.
        /// </summary>
        private void AddCommentToPatient(object obj) {
            Contract.Requires<ArgumentNullException>(obj != null);

            // One timestamp is shared so CreationDate, Created and Modified of the new comment are
            // identical.
            var savedNotifySource = DateTime.Now;

            // The registered login verification object must be refreshed.
            // Otherwise all locallly verified operations will remind performed...
            LoginManager.Instance.LoginVerifier.Context = this.Context;

            // If the user is logged in, go ahead and capture the user reference...
            var userAccountId = LoginManager.Instance.LoggedInUserData?.Id;

            if (obj is string) {
                var freeTextComment = new FreeTextComment {
                    Text = (obj as String),
                    Id = Guid.NewGuid(),
                    ReferenceId = this.PatientToAddOrEdit.Id,
                    UserAccountId = userAccountId,
                    CreationDate = savedNotifySource,
                    Created = savedNotifySource,
                    Modified = savedNotifySource
                };

            // Undoing this add calls DeleteFreeTextComment, which moves the comment into the
            // pending delete list; redoing removes it from that list again.
            ActionCommand addFreeTextCommentCommand = new ActionCommand(
                commentState => AddFreeTextComment(commentState as FreeTextComment),
                commentState => DeleteFreeTextComment(commentState as FreeTextComment));
            addFreeTextCommentCommand.Execute(freeTextComment);
                CommandManager.Add(addFreeTextCommentCommand);
            } else if (obj is Guid?) {
                var commentId = obj as Guid?;
                if (commentId == null) {
                    return;
                }

                // An id that matches no predefined comment ends the method without adding or
                // registering anything.
                var predefinedComment =
                    this._predefinedCommentAssociationManager.GetPredefinedComments().FirstOrDefault(pc => pc.Id == commentId);
                if (predefinedComment == null) {
                    return;
                }

                var predefinedCommentAssociation = new PredefinedCommentAssociation {
                    AssociationId = Guid.NewGuid(),
                    PredefinedCommentId = commentId.Value,
                    PredefinedComment = predefinedComment,
                    ReferenceId = this.PatientToAddOrEdit.Id,
                    UserAccountId = userAccountId,
                    CreationDate = savedNotifySource,
                    Created = savedNotifySource,
                    Modified = savedNotifySource
                };

                ActionCommand addCommentCommand = new ActionCommand(
                    commentState => AddPredefinedCommentAssociation(commentState as PredefinedCommentAssociation),
                    commentState => DeletePredefinedCommentAssociation(commentState as PredefinedCommentAssociation));
                addCommentCommand.Execute(predefinedCommentAssociation);
                CommandManager.Add(addCommentCommand);
            }
        }

        /// <summary>
        /// Returns without effect when the comment or the open patient is missing. Otherwise it
        /// creates the collection if needed, adds the comment and removes it from the pending
        /// delete list, so an undone delete is not carried out by Save.
        /// </summary>
        public void AddFreeTextComment(FreeTextComment freeTextComment) {
            if (freeTextComment == null || this.PatientToAddOrEdit == null) {
                return;
            }

            if (this.PatientToAddOrEdit.FreeTextComments == null) {
                this.PatientToAddOrEdit.FreeTextComments = new ObservableCollection<FreeTextComment>();
            }

            this.PatientToAddOrEdit.FreeTextComments.Add(freeTextComment);

            this._freeTextCommentsToDeleteList?.Remove(freeTextComment);
        }

    /// <summary>
    /// Wraps the removal in an undoable ActionCommand chosen by the Comment's Source type and
    /// registers it with CommandManager. Undo of a free-text delete re-adds the same object, while
    /// undo of a predefined delete re-adds a copy through UndoDeletePredefinedCommentAssociation.
    /// </summary>
    public void DeleteCommentFromPatient(object obj)
        {
            Contract.Requires<ArgumentNullException>(obj != null);

            if (obj is Comment)
            {
                // Remove the comment now from the comment collection.
                Comment comment = obj as Comment;
                if (comment.Source is FreeTextComment)
                {
                  //Creating new command
                  ActionCommand deleteFreeTextComment = new ActionCommand(commentAssociation => DeleteFreeTextComment(commentAssociation as FreeTextComment), commentAssociation => AddFreeTextComment(commentAssociation as FreeTextComment));
                  //Execute command = delete comment from patient
                  deleteFreeTextComment.Execute(comment.Source as FreeTextComment);
                  //Add command to choose commandlist => controls Undo- and Save-option
                  CommandManager.Add(deleteFreeTextComment);
                }
                else if (comment.Source is PredefinedCommentAssociation)
                {
                    ActionCommand deletePredefinedCommentAssociation = new ActionCommand(commentAssociation
                      => DeletePredefinedCommentAssociation(commentAssociation as PredefinedCommentAssociation),
                                    commentAssociation => UndoDeletePredefinedCommentAssociation(commentAssociation as PredefinedCommentAssociation));

                    deletePredefinedCommentAssociation.Execute(comment.Source as PredefinedCommentAssociation);
                    CommandManager.Add(deletePredefinedCommentAssociation);
                }
            }
        }

    /// <summary>
    /// Removes the comment from the open patient and queues it for deletion at Save. When the
    /// patient has no collection yet, an empty one is created and nothing is queued.
    /// </summary>
    public void DeleteFreeTextComment(FreeTextComment freeTextComment)
    {
      if (freeTextComment == null || this.PatientToAddOrEdit == null)
      {
        return;
      }

      if (this.PatientToAddOrEdit.FreeTextComments == null)
      {
        this.PatientToAddOrEdit.FreeTextComments = new ObservableCollection<FreeTextComment>();
        return;
      }

      this.PatientToAddOrEdit.FreeTextComments.Remove(freeTextComment);

      if (this._freeTextCommentsToDeleteList == null)
      {
        this._freeTextCommentsToDeleteList = new List<FreeTextComment>();
      }

      this._freeTextCommentsToDeleteList.Add(freeTextComment);
    }

    /// <summary>
    /// Creates the association collection if needed and adds the association; an exception from Add
    /// is logged and not rethrown. The pending delete list is not changed here.
    /// </summary>
    public void AddPredefinedCommentAssociation(PredefinedCommentAssociation association)
    {
      if(association == null || this.PatientToAddOrEdit == null)
      {
        return;
      }

      if(this.PatientToAddOrEdit.PredefinedCommentAssociations == null)
      {
        this.PatientToAddOrEdit.PredefinedCommentAssociations = new ObservableCollection<PredefinedCommentAssociation>();
      }

      try
      {
        this.PatientToAddOrEdit.PredefinedCommentAssociations.Add(association);
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while saving a predefined comment association.");
      }
    }

    /// <summary>
    /// Counterpart of DeleteFreeTextComment for predefined associations: removes the association
    /// from the open patient and queues it for deletion at Save.
    /// </summary>
    public void DeletePredefinedCommentAssociation(PredefinedCommentAssociation commentAssociation)
    {
      if (commentAssociation == null || this.PatientToAddOrEdit == null)
      {
        return;
      }

      if (this.PatientToAddOrEdit.PredefinedCommentAssociations == null)
      {
        this.PatientToAddOrEdit.PredefinedCommentAssociations = new ObservableCollection<PredefinedCommentAssociation>();
        return;
      }

      this.PatientToAddOrEdit.PredefinedCommentAssociations.Remove(commentAssociation);

      if (this._predefinedCommentAssociationsToDeleteList == null)
      {
        this._predefinedCommentAssociationsToDeleteList = new List<PredefinedCommentAssociation>();
      }

      this._predefinedCommentAssociationsToDeleteList.Add(commentAssociation);
    }

    /// <summary>
    /// Restores a deleted association by adding a copy made with CreateCopy to the open patient and
    /// then asking the pending delete list to remove that copy.
    /// </summary>
    private void UndoDeletePredefinedCommentAssociation(PredefinedCommentAssociation predefinedCommentAssociation)
    {
      if (predefinedCommentAssociation == null || this.PatientToAddOrEdit == null)
      {
        return;
      }

      if (this.PatientToAddOrEdit.PredefinedCommentAssociations == null)
      {
        this.PatientToAddOrEdit.PredefinedCommentAssociations = new ObservableCollection<PredefinedCommentAssociation>();
      }

      var association = PredefinedCommentAssociation.CreateCopy(predefinedCommentAssociation);

      this.PatientToAddOrEdit.PredefinedCommentAssociations.Add(association);

      if (this._predefinedCommentAssociationsToDeleteList != null)
      {
        this._predefinedCommentAssociationsToDeleteList.Remove(association);
      }
    }

    /// <summary>
    /// Saving is offered only once patients have been loaded and CommandManager reports unsaved
    /// commands.
    /// </summary>
    private bool IsSaveCommandAvailable(object obj)
    {
      bool hasUnsavedCommands = (this.CommandManager != null) && this.CommandManager.IsUnsaved;
      if (Patients != null && hasUnsavedCommands)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Commits editor changes in order: queued free-text deletions through FreeTextCommentManager,
    /// queued predefined association deletions through the comment manager, then the unit of work.
    /// A null or empty result from Save counts as success, may be confirmed to the user, and resets
    /// CommandManager; any other string is shown as the message and the command history is kept.
    /// Exceptions are logged and shown.
    /// </summary>
    private void Save(object obj)
    {
      if (this._context == null)
      {
        return;
      }

      try
      {
        if (this._freeTextCommentsToDeleteList != null && this._freeTextCommentsToDeleteList.Any())
        {
          var commentManager = new FreeTextCommentManager(_applicationContextFactory, _dataExchangeContextFactory) { Context = this._context };
          commentManager.Delete(this._freeTextCommentsToDeleteList);
          // The queue is cleared right after its delete call, before the unit of work is saved.
          this._freeTextCommentsToDeleteList = null;
        }

        if (this._predefinedCommentAssociationsToDeleteList != null && this._predefinedCommentAssociationsToDeleteList.Any())
        {
          this._predefinedCommentAssociationManager.Delete(this._predefinedCommentAssociationsToDeleteList);
          this._predefinedCommentAssociationsToDeleteList = null;
        }

        // Save all changes...
        var result = this._context.Save();

        if (String.IsNullOrEmpty(result))
        {
          if (SystemConfigurationManager.Instance.InformUserAfterSuccessfulStorageOperation == StorageConfirmation.Yes)
          {
            this._dialogService.ShowMessage(AppResources.PatientViewModel_Save_PatientSaveConfirmationMessage,
                                                                   AppResources.PatientViewModel_Save_ConfirmationMessageWindowTitle,
                                                                   DialogButton.Ok, DialogImage.Question);
          }

          this.CommandManager.Reset();
        }
        else
        {
          this._dialogService.ShowMessage(result, AppResources.Common_WindowTitle_Attention, DialogButton.Ok, DialogImage.Question);
        }
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while saving patient data.");
        if (this._dialogService != null)
        {
          this._dialogService.ShowException("An error occurred", ex);
        }
      }
    }

    private bool IsSavePatientDoBFilterAvailable(object obj)
    {
      if (SystemConfigurationManager.Instance.IsUserManagementActive 
        && LoginManager.Instance.LoggedInUserData != null 
        && LoginManager.Instance.LoggedInUserData.Entity != null 
        && LoginManager.Instance.LoggedInUserData != null)
      {
        var user = LoginManager.Instance.LoggedInUserData.Entity as User;

        if (user != null)
        {
          // Enabled when the stored value differs from the current selection or is missing; a null
          // stored value already makes the lifted inequality true on its own.
          if (user.DobSelectionValue != (int)this._defaultPeriodSelection
            || !user.DobSelectionValue.HasValue)
          {
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Writes the current period as an integer to the logged-in user in a separate short-lived unit
    /// of work, and copies it to the in-memory user so the guard then turns off. Save is called
    /// even when the user row is not found.
    /// </summary>
    private void SavePatientDoBFilter(object obj)
    {
      if (SystemConfigurationManager.Instance.IsUserManagementActive)
      {
        if (LoginManager.Instance.LoggedInUserData != null && LoginManager.Instance.LoggedInUserData.Entity != null)
        {
          var loggedInUser = LoginManager.Instance.LoggedInUserData.Entity as User;
          if (loggedInUser != null)
          {
            var s = DateTime.Now;
                        using (var ctx = new UnitOfWork())
            {
                            ctx.Register(this._applicationContextFactory);

              // OK, retrieve user from context (enhance context flags to avoid updating...)
                            var repository = new Repository<IApplicationModelContext, User>(ctx);

              // The user is fetched again by Id inside the new unit of work, so the change is
              // saved there and not through the view model's context.
              var user = repository.Query(u => u.Id == loggedInUser.Id).FirstOrDefault();
              if (user != null)
              {
                user.DobSelectionValue = (int)this._defaultPeriodSelection;
                loggedInUser.DobSelectionValue = user.DobSelectionValue;
              }

              ctx.Save();                            
            }
            Logger.Debug("Saved patient filter selection in {0} ms.", DateTime.Now.Subtract(s).TotalMilliseconds);
          }
        }
      }
    }

    /// <summary>
    /// Undo goes through CommandManager; for comment changes the ActionCommand's undo delegate
    /// reverses the add or delete.
    /// </summary>
    private void RevertLastChange(object obj)
    {
      if ((this.CommandManager != null) && (this.CommandManager.CanUndo))
      {
        this.CommandManager.Undo();
      }
    }

    private bool IsRevertLastChangeAvailable(object obj)
    {
      if ((this.CommandManager != null)
        && (this.CommandManager.IsUndoEnabled)
        && (this.CommandManager.CanUndo))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Discards unsaved work by reloading patients into a fresh unit of work and resetting the
    /// command history, instead of undoing commands one by one; it needs IsRevertEnabled and at
    /// least one undoable command.
    /// </summary>
    private void RevertAllChanges(object obj)
    {
      if ((this.CommandManager != null) && (this.CommandManager.IsRevertEnabled))
      {
        if (this.CommandManager.CanUndo)
        {
            LoadPatientsCommand.Execute(null);
            this.CommandManager.Reset();
          }
      }
    }

    private bool IsRevertAllChangesAvailable(object obj)
    {
      if ((this.CommandManager != null)
        && (this.CommandManager.CanUndo))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Decides whether the suspend-command is available or not.
    /// </summary>
    /// <param name="obj">
    /// true if the command is available, false otherwise.
    /// </param>
    /// <returns></returns>
    private bool IsSuspendCommandAvailable(object obj)
    {
      // Returns true when no viewer is shown; otherwise the viewer is asked to suspend, forced
      // when the parameter is true. A null or non-bool parameter counts as false. Example:
      // parameter true with a viewer calls Suspend(true) and returns its answer.
      var result = true;
      var currentTestViewerModule = this.ViewerOfFocusedTest;
      if (currentTestViewerModule != null)
      {
        var force = obj as bool? ?? false;
        result = currentTestViewerModule.Suspend(force);
      }
      return result;
    }

    /// <summary>
    /// The suspend operation.
    /// </summary>
    /// <param name="obj">
    /// Currently not used object parameter.
    /// </param>
    private void Suspend(object obj)
    {
      // Just raise the associated notification. This gesture will update all property-related commands.
      this.NotifyPropertyChanged(SuspendDialogNotification);
    }

        #endregion

    #region Events

    public event PropertyChangedEventHandler PropertyChanged;

    public event PropertyChangingEventHandler PropertyChanging;

    #endregion

        #region Private/Internal Methods

        #region LoadPatients
        /// <summary>
        /// Replaces the unit of work and queries patients for the current period: ThisWeek,
        /// Last4Weeks and Last3Months keep patients modified on or after today minus 7, 30 or 90
        /// days, Older uses the 1900-01-01 cutoff, Completed and InProgress test the discharge and
        /// deceased timestamps, and NotScreened loads all patients and filters those without tests
        /// in memory. The result becomes Patients and the source for DeliverPatients; errors are
        /// logged and shown.
        /// </summary>
        private void LoadPatients(object o) {
            var savedNotifySource = DateTime.Now;
            try {
                if (Context != null) {
                    // The old unit of work is disposed before the new one is assigned; instances
                    // loaded from it, such as the focused patient, then belong to a disposed
                    // context.
                    Context.Dispose();
                }

                // Assigning through the property registers the factories and rebuilds the
                // repository; the Context setter sets the same two options again on the
                // repository's context.
                Context = new UnitOfWork(this._unitOfWorkExceptionStrategy) {
                    ContextOptions = { LazyLoadingEnabled = true, ProxyCreationEnabled = true }
                };

                //Filtering by cration time

                Expression<Func<Patient, Boolean>> filter = null;
                Expression<Func<Patient, Boolean>> extensionFilter = null;

                // Cutoff used by the Older case; the first three cases overwrite it before
                // building their filter.
                DateTime creationTimeStampFilter = new DateTime(1900, 1, 1);

                switch (_defaultPeriodSelection) {
                    case CreationTimeStampFilterType.ThisWeek:
                        // Example: on a Wednesday the 7-day cutoff is the previous Wednesday at
                        // midnight, so a patient modified on that Wednesday morning is included.
                        creationTimeStampFilter =
                            DateTime.Today.Subtract(TimeSpan.FromDays(7));
                        filter =
                            patient => patient.Modified >= creationTimeStampFilter;
                        break;

                    case CreationTimeStampFilterType.Last4Weeks:
                        creationTimeStampFilter =
                            DateTime.Today.Subtract(TimeSpan.FromDays(30));
                        filter =
                            patient => patient.Modified >= creationTimeStampFilter;
                        break;

                    case CreationTimeStampFilterType.Last3Months:
                        creationTimeStampFilter =
                            DateTime.Today.Subtract(TimeSpan.FromDays(90));
                        filter =
                            patient => patient.Modified >= creationTimeStampFilter;
                        break;

                    case CreationTimeStampFilterType.Older:
                        filter =
                            patient => patient.Modified >= creationTimeStampFilter;
                        break;
                    case CreationTimeStampFilterType.Completed:
                        filter =
                            patient => (patient.DeceasedTimeStamp != null || patient.DischargeTimeStamp != null);
                        break;
                    case CreationTimeStampFilterType.NotScreened:
                        // This expression is compiled and run over the loaded list instead of
                        // being sent to the store, after All has loaded every patient.
                        extensionFilter =
                            patient => patient.AudiologyTestInformations == null || !patient.AudiologyTestInformations.Any();
                        break;
                    case CreationTimeStampFilterType.InProgress:
                        filter =
                            patient => (patient.DischargeTimeStamp == null && patient.DeceasedTimeStamp == null);
                        break;
                }

                // Eagerly includes the contact associations with their contacts and the tests; the
                // NotScreened filter and DeliverPatients read both.
                var includer =
                  NavigationPropertyIncluder.Create()
                  .Include("PatientContactAssociations.Contact")
                  .Include("AudiologyTestInformations");

                ObservableCollection<Patient> filteredPatients = null;
                if (filter != null) {
                    filteredPatients = _patientRepository.Query(filter, includer);
                } else {
                    filteredPatients = _patientRepository.All(includer);
                }

                if (extensionFilter != null) {
                    filteredPatients = filteredPatients.Where(extensionFilter.Compile()).ToObservableCollection();
                }

                Patients = filteredPatients;
                // Kept as an in-memory queryable over the loaded list, so searches in
                // DeliverPatients run over these instances.
                _filteredPatients = Patients.AsQueryable();
            } catch (Exception ex) {
                Logger.Error(ex, "Failure while loading patients.");
                this._dialogService.ShowMessage(AppResources.PatientViewModel_LoadPatients_Failure, AppResources.MessageBox_Title_Attention, DialogButton.Ok, DialogImage.Warning);
            }

            double timeSpan = DateTime.Now.Subtract(savedNotifySource).TotalMilliseconds;

            // The count is null-propagated because _filteredPatients stays null if no load has
            // succeeded yet.
            Logger.Debug(string.Format("Loaded {0} patients in {1} ms", _filteredPatients?.Count(), timeSpan));
        }
        #endregion

        /// <summary>
        /// Create key/value pair containing data to be sent to plugins
        /// </summary>
        /// <param name="audiologyTests">Selected tests for report</param>
        /// <param name="reportCategory">Type of report to be rendered</param>
        /// <param name="context">Context data is based on</param>
        /// <param name="activeTestViewer">Interface to responsible plugin</param>
        /// <returns></returns>
        public static PrintParameterDictionary GetReportPrintParameter(IEnumerable<AudiologyTestInformation> audiologyTests, ReportCategory reportCategory, UnitOfWork context, IProvideUserInterfaceModule activeTestViewer = null)
        {
            // Parameters are collected in a fixed order: the active viewer's own parameters first,
            // then the entries for the category, and the report category last.
            var resultDictionary = new PrintParameterDictionary();

            List<AudiologyTestInformation> audiologyTestInformationList = audiologyTests.ToList();
            Dictionary<AudiologyTestInformation, ITestInformation> selectedTestDictionary = new Dictionary<AudiologyTestInformation, ITestInformation>();

            //Get a list of test types
            var testTypes = audiologyTestInformationList.Select(t => (Guid?)t.TestTypeSignature).Distinct().ToList();

            //If there are no modified or new tests, no data is available
            if (!testTypes.Any())
            {
                // An empty test list returns an empty dictionary, without even the report
                // category; the print methods detect this through a count of zero.
                return resultDictionary;
            }

            //Before loading data from plugin function, get data from the GUI viewer
            var viewerDetailModule = activeTestViewer as IProvidePrintParameters;
            if (viewerDetailModule != null)
            {
                var viewerResult = viewerDetailModule.GetPrintParameters(reportCategory);
                if (viewerResult != null)
                {
                    resultDictionary.AddRange(viewerResult);
                }
            }

            // OK, so far, so good.. go ahead!
            List<IProvideTestPlugin> testPlugins = new List<IProvideTestPlugin>();
            // Filled by GetTestReportPlugins with the report plugins for the distinct test types
            // and with the sub-report types for this category.
            Dictionary<Guid, Type> subReportTypes = new Dictionary<Guid, Type>();

            //Access the report plugins of the test types
            TestPluginHelper.GetTestReportPlugins(testTypes, reportCategory, out testPlugins, out subReportTypes);

            //If view model was valid everything is fine
            if (testPlugins != null && testPlugins.Any())
            {
                //Set UnitOfWork context for each test plugin
                testPlugins.ForEach(t => t.Context = context);

                //Create report print parameters
                foreach (var audiologyTestInformation in audiologyTestInformationList)
                {

                    //Find the corresponding plugin
                    var correspondingPlugin = testPlugins.FirstOrDefault(p => p.TestTypeSignature == audiologyTestInformation.TestTypeSignature);

                    //Get the data depending on the test type

                    if (correspondingPlugin != null)
                    {
                        // Each test with a matching plugin has its detail data fetched by
                        // TestDetailId, and a viewer model is created and loaded with the test;
                        // tests without a plugin are left out of the dictionary, and the same test
                        // listed twice would make Dictionary.Add throw.
                        var data = correspondingPlugin.GetTestInformation(audiologyTestInformation.TestDetailId);
                        if (correspondingPlugin != null)
                        {
                          var vm = TestPluginHelper.GetTestViewerPlugin(audiologyTestInformation.TestTypeSignature)?.CreateViewModel();
                          vm?.LoadTestCommand.Execute(audiologyTestInformation);
                        }
                        selectedTestDictionary.Add(audiologyTestInformation, data);
                    }

                }
            }

                #region Prepare report data
                if (reportCategory == ReportCategory.MasterDetailOverview)
                {
                    // The patient is taken from the first test; without one, only what has been
                    // collected so far is returned, without the report category.
                    var currentPatient = audiologyTestInformationList.Select(p => p.Patient).FirstOrDefault();
                    if (currentPatient == null)
                    {
                        return resultDictionary;
                    }

                    resultDictionary.Add(new PrintParameter
                        {
                            Name = Signatures.PrintParameterPatient,
                            Value = currentPatient
                        });

                    resultDictionary.Add(new PrintParameter
                        {
                            Name = Signatures.PrintParameterAudiologyTestInformationList,
                            Value = audiologyTestInformationList
                        });

                    resultDictionary.Add(new PrintParameter
                        {
                            Name = Signatures.PrintParameterSelectedAudiologyTestDictionary,
                            Value = selectedTestDictionary
                        });

                    // Each non-null test type's plugin is given the unit of work again.
                    foreach (var testType in testTypes)
                    {
                        if (testType != null)
                        {
                            var testPlugin = TestPluginHelper.GetTestPlugin(testType.Value);
                            if (testPlugin != null)
                            {
                                testPlugin.Context = context;
                            }
                        }
                    }

                    resultDictionary.Add(new PrintParameter
                    {
                        Name = Signatures.PrintParameterReportFormat,
                        Value = ReportFormat.Basic
                    });

                    // Calls Add once for each element of OverviewTestTypes, in array order, under
                    // the name PrintParameterTestType.
                    foreach (var testType in OverviewTestTypes)
                    {
                        resultDictionary.Add(new PrintParameter
                        {
                            Name = Signatures.PrintParameterTestType,
                            Value = testType
                    });
                    }
                }
                else
                {
                    var currentPatient = audiologyTestInformationList.Select(p => p.Patient).FirstOrDefault();

                    // For detail reports, predefined comments whose Text is null or empty have
                    // their translations loaded before printing.
                    if (reportCategory == ReportCategory.MasterSelectedDetails
                      || reportCategory == ReportCategory.MasterOneDetail)
                    {
                        if (currentPatient != null
                          && currentPatient.PredefinedCommentAssociations != null
                          && currentPatient.PredefinedCommentAssociations.Any())
                        {
                          // resolve product text if neccessary
                          foreach (var predefinedCommentAssociation in currentPatient.PredefinedCommentAssociations)
                          {
                            if (predefinedCommentAssociation != null
                              && predefinedCommentAssociation.PredefinedComment != null)
                            {
                              if(string.IsNullOrEmpty(predefinedCommentAssociation.PredefinedComment.Text))
                              {
                                InjectResourceTranslations(predefinedCommentAssociation.PredefinedComment, context);
                              }
                            }
                          }
                        }
                    }

                    // Without a patient, only the viewer's parameters and the report category end
                    // up in the dictionary.
                    if (currentPatient != null)
                    {
                        resultDictionary.Add(new PrintParameter
                        {
                            Name = Signatures.PrintParameterPatient,
                            Value = currentPatient
                        });

                        resultDictionary.Add(new PrintParameter
                        {
                            Name = Signatures.PrintParameterSelectedAudiologyTestDictionary,
                            Value = selectedTestDictionary
                        });

                        resultDictionary.Add(new PrintParameter
                        {
                            Name = Signatures.PrintParameterSubReportTypes,
                            Value = subReportTypes
                        });
                    }
                }
                #endregion

            // Every path past the empty-test check and the overview's null-patient check ends by
            // adding the report category.
            resultDictionary.Add(new PrintParameter
                                   {
                                     Name = Signatures.PrintParameterReportCategory,
                                     Value = reportCategory
                                   });

            return resultDictionary;
        }

        #region ChangeDateOfBirthFilter
        /// <summary>
        /// Applies a new period: with a CreationTimeStampFilterType argument it sets
        /// DefaultPeriodSelection, reloads from the store and reapplies the current search text;
        /// other arguments only open and close the progress dialog. Errors are logged and shown,
        /// and the dialog is closed in finally.
        /// </summary>
        private void ChangeDateOfBirthFilter(object o)
        {
            if (this._dialogService == null)
            {
                return;
            }
                                         
            var progressingArguments = new ProgressingEventArgs(1)
            {
                OverallStepDescription = AppResources.PatientViewModel_FilterPatientsMessage
            };

             this._dialogService.OpenProgressingDialog();

          try
            {
                if (o is CreationTimeStampFilterType)
                {
                    progressingArguments.CurrentStepDescription = string.Format(AppResources.PatientViewModel_SearchingPatientsMessage);
                    progressingArguments.CurrentStep++;
                    this._dialogService.ShowProgressingDialog(progressingArguments);
                
                    // The property raises notifications only when the period changes, but
                    // LoadPatients runs in either case.
                    this.DefaultPeriodSelection = (CreationTimeStampFilterType)o;
                    this.LoadPatients(null);
                    DeliverPatients();
                }
            }
          catch (Exception ex)
          {
            Logger.Error(ex, "Failure while loading patients.");
            var messageText = AppResources.PatientViewModel_LoadPatients_Failure;
            this._dialogService.ShowMessage(messageText, AppResources.MessageBox_Title_Attention, DialogButton.Ok, DialogImage.Warning);
          }
          finally
          {
            this._dialogService.CloseProgressingDialog();
          }
        }
        #endregion

        /// <summary>
        /// Applies search text to the patients already loaded, without going back to the store;
        /// only a string argument changes SearchTextFilter.
        /// </summary>
        private void FilterPatients(object o)
        {
          if (this._dialogService == null)
          {
            return;
          }

          var s = DateTime.Now;

          var progressingArguments = new ProgressingEventArgs(1)
          {
            OverallStepDescription = AppResources.PatientViewModel_FilterPatientsMessage
          };

          this._dialogService.OpenProgressingDialog();

          try
          {
            if (o is string)
            {
              progressingArguments.CurrentStepDescription = string.Format(AppResources.PatientViewModel_SearchingPatientsMessage);
              progressingArguments.CurrentStep++;
              this._dialogService.ShowProgressingDialog(progressingArguments);

              SearchTextFilter = o as string;
              DeliverPatients();
            }
          }
          catch (Exception ex)
          {
            Logger.Error(ex, "Failure while loading patients.");
            var messageText = AppResources.PatientViewModel_LoadPatients_Failure;
            this._dialogService.ShowMessage(messageText, AppResources.MessageBox_Title_Attention, DialogButton.Ok, DialogImage.Warning);
          }
          finally
          {
            this._dialogService.CloseProgressingDialog();
          }

          double timeSpan = DateTime.Now.Subtract(s).TotalMilliseconds;

          Logger.Debug("Filtered {0} patients in {1} ms.", _filteredPatients?.Count(), timeSpan);          
        }

        /// <summary>
        /// Filters _filteredPatients, the list produced by the last LoadPatients, and assigns the
        /// result to Patients. Each search therefore starts again from the full period list rather
        /// than from the previous search result.
        /// </summary>
        private void DeliverPatients()
        {
            if (SearchTextFilter == null)
              return;

            var s = DateTime.Now;

            // inform the method appearing below which kind of date of birth format is expected to be used.
            // Westwards or Persian.
            var filterWithPersianDateOfBirth =
              SystemConfigurationManager.Instance.BaseLanguageIdentifier.Equals("fa");

            // Split on single spaces; consecutive spaces produce empty strings among the terms
            // handed to Match.
            var searchTerms = SearchTextFilter.Split(' ');

            // Patients without contact associations are excluded before Match runs, and the
            // short-circuit keeps ContactOfPatient from being read for them. The date-of-birth
            // text is CombinedDateOfBirthWithPersian when the base language check matched,
            // otherwise DateOfBirth converted by Convert.ToString.
            Expression<Func<Patient, Boolean>> namesFilter =
               patient =>                             
                       (patient.PatientContactAssociations != null && patient.PatientContactAssociations.Any())
                       && (searchTerms.Match(
                           patient.PatientRecordNumber,
                           patient.ContactOfPatient.Forename1,
                           patient.ContactOfPatient.Forename2,
                           patient.ContactOfPatient.Surname,
                           filterWithPersianDateOfBirth ? patient.ContactOfPatient.CombinedDateOfBirthWithPersian : Convert.ToString(patient.ContactOfPatient.DateOfBirth)));

            // Assigning Patients runs the setter's test-list refresh, so an empty result also
            // clears the focused patient.
            Patients = this._filteredPatients.Where(namesFilter).ToObservableCollection();  

            double timeSpan = DateTime.Now.Subtract(s).TotalMilliseconds;

            Logger.Debug("Delivered {0} patients in {1} ms.", _filteredPatients.Count(), timeSpan);
        }

        /// <summary>
        /// Raises the notification which a model property will be updated.
        /// Subscribed associations are invalidated.
        /// </summary>
        /// <param name="propertyName">
        /// The property name.
        /// </param>
        private void NotifyPropertyChanging([Localizable(false)] string propertyName)
        {
            // A null or empty name violates the contract; every call in this class passes a
            // literal or one of the constants.
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(propertyName));

            if (PropertyChanging != null)
            {
                PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises the notification which a model property has been updated.
        /// Subscribed associations are updated.
        /// </summary>
        /// <param name="propertyName">
        /// The property name.
        /// </param>
        private void NotifyPropertyChanged([Localizable(false)] string propertyName)
        {
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(propertyName));

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

      /// <summary>
      /// Compares two optional times down to the millisecond, ignoring ticks below a millisecond
      /// and the DateTimeKind. A missing value counts as DateTime.MinValue, so two nulls are equal
      /// and null equals an actual MinValue. Example: 10:00:00.1234 and 10:00:00.1239 both have
      /// Millisecond 123 and compare equal.
      /// </summary>
      public bool IsDateEqual(DateTime? date1, DateTime? date2)
      {
        var dt1 = DateTime.MinValue;
        var dt2 = DateTime.MinValue;

        if (date1.HasValue)
        {
          dt1 = date1.Value;
        }
        if (date2.HasValue)
        {
          dt2 = date2.Value;
        }

        if (dt1.Year == dt2.Year
          && dt1.Month == dt2.Month
          && dt1.Day == dt2.Day
          && dt1.Hour == dt2.Hour
          && dt1.Minute == dt2.Minute
          && dt1.Second == dt2.Second
          && dt1.Millisecond == dt2.Millisecond)
        {
          return true;
        }

        return false;
      }

      /// <summary>
      /// Builds the id lists an export plugin asks for: the two selected-test selectors yield the
      /// TestDetailId of each marked test under AudiologyTestInformation, and the three patient
      /// selectors yield the Id of each marked patient under Patients. A selector in neither group
      /// returns an empty dictionary; the selection a selector needs must not be null.
      /// </summary>
      public Dictionary<string, List<Guid>> GetDataExchangeSource(DataExchangeSourceSelector dataExchangeSourceSelector)
      {
        var dataExchangeSource = new Dictionary<string, List<Guid>>();

        if (Equals(dataExchangeSourceSelector, PatientDataExchangeSourceSelectors.SelectedAudiologyTestInformationCurrentPatient)
          || Equals(dataExchangeSourceSelector, PatientDataExchangeSourceSelectors.SelectedTestDetailsCurrentPatient))
        {
          dataExchangeSource.Add("AudiologyTestInformation", SelectedAudiologyTestInformation.Select(t => t.TestDetailId).ToList());
        }

        if (Equals(dataExchangeSourceSelector, PatientDataExchangeSourceSelectors.AllAudiologyTestInformationSelectedPatient)
          || Equals(dataExchangeSourceSelector, PatientDataExchangeSourceSelectors.AllTestDetailsSelectedPatient)
          || Equals(dataExchangeSourceSelector, PatientDataExchangeSourceSelectors.NewAudiologyTestInformationSelectedPatient))
        {
          dataExchangeSource.Add("Patients", SelectedPatients.Select(p => p.Id).ToList());
        }

        return dataExchangeSource;
      }
    }
    #endregion
    #endregion
  #endregion

}
