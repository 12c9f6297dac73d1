/*
 * Backs a two-ear VEMP test viewer. It loads the selected test plus the newest sibling VEMP test
 * for each ear. It turns their traces into chart series through the injected services. It exposes
 * bindable state and relay commands for focus, highlight, visibility, scaling, sorting, norm
 * areas, peak markers, saving and dock layout. Every per-ear array has two slots: index 0 holds
 * the test whose Ear equals DeviceEarCode.RightEar, and index 1 holds the other. The view
 * addresses a trace as trace number plus 20 times the ear index, so the commands split that number
 * back into ear and trace. LoadTest must run first, because the trace commands index the
 * dictionaries it fills.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Input;
using ICommand = System.Windows.Input.ICommand;
using QuareVel.AudiologyTest;
using QuareVel.Automaton.Command;
using QuareVel.DataPersistence;
using QuareVel.Permission;
using QuareVel.PersistenceLayer;
using QuareVel.Properties;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.Vemp.Contracts.Service.Layout;
using QuareVel.Vemp.Model;
using QuareVel.Vemp.PersistenceLayer;
using QuareVel.Vemp.Service.Layout;
using QuareVel.Vemp.Viewer.WindowsForms.Services;
using QuareVel.Tap;
using QuareVel.Vemp.Viewer.WindowsForms.Viewer.VempDetailsViewer;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PatientManagement;

namespace QuareVel.Vemp.Viewer.WindowsForms.Viewer
{
   /// <summary>
   /// Keeps the base class's single TestEntity for the selected test and adds TestEntities, an
   /// ear-indexed pair, so both ears can be charted side by side from one view model.
   /// </summary>
   public class VempViewModel : TestViewModel<VempTestInformation, IVempTestInformationContext>
   {
      #region private fields

      /// <summary>
      /// Returns the built-in dock layout for a test type code. Only ResetLayout reads it, which is
      /// what lets a reset discard the stored layout.
      /// </summary>
      private readonly IProvideVempViewerDockLayoutFactoryDataService _factoryDockLayoutDataProviderService;

      /// <summary>
      /// Reads and writes the stored dock layout, keyed by test type code.
      /// LoadCustomDockingLayoutOrDefault reads it and SaveLayout writes to it.
      /// </summary>
      private readonly IProvideVempViewerDockLayoutService        _dockLayoutDataProviderService;
      private readonly VempChartDataProviderService               _vempChartDataProviderService;
      private readonly UiVempTraceDataCreationService             _uiVempTraceDataCreationService;
      private readonly VempDetailDataProviderService              _vempDetailDataProviderService;
      private readonly VempInterAuralDataProviderService          _vempInterAuralDataProviderService;

      /// <summary>
      /// Converts between per-test settings and the view state. It builds settings from a loaded
      /// test, reads the current state back from this view model, and writes those settings into
      /// the entities before a save or before leaving a customized sort.
      /// </summary>
      private readonly VempViewerSettingsProviderService          _vempViewerSettingsProviderService;

      /// <summary>
      /// Set by every editing command and cleared only by LoadTest and a completed Save. Together
      /// with TestEntity and the permission check, it gates the save command.
      /// </summary>
      private bool _isDataUnsaved;

      private AudiologyTestInformation                                       _audiologyTest;
      private IEnumerable<AudiologyTestInformation>                          _audiologyTests;
      private VempTestInformation                                            _testEntity;
      private List<VempTestInformation>                                      _testEntities;
      /// <summary>
      /// Two slots, one per ear, filled in LoadTest by CreateVempTraces. A slot stays null when
      /// that ear has no test, and the loops below check for that before touching it.
      /// </summary>
      private Dictionary<int, UiVempTrace>[]                                 _uiVempTraces;
      /// <summary>
      /// The weighted-average counterparts of the per-ear traces. They are rebuilt whenever sorting
      /// switches to a weighted mode, so their contents follow the current sort option.
      /// </summary>
      private Dictionary<int, UiVempTrace>[]                                 _uiWeightedVempTraces;
      /// <summary>
      /// The scale-bar series for each ear. It is recreated after every scaling or sort change from
      /// AxisXMax - 1, the EMG flag and the current factor.
      /// </summary>
      private IEnumerable<Series>[]                                          _scalingDataSeries;
      /// <summary>
      /// Holds one encoded number, trace + 20 × ear index, across both ears. For example, 23 means
      /// trace 3 of ear index 1.
      /// </summary>
      private int?                                                           _focusedVempTraceNumber;
      /// <summary>
      /// Holds one encoded number per ear, so a highlight can exist in both ears at once. The
      /// inter-aural computation reads the pair.
      /// </summary>
      private int?[]                                                         _highlightedVempTraceNumber;
      private VempTraceSortOption                                            _chartStyle;
      private int                                                            _scalingFactor;
      /// <summary>
      /// Position of ScalingFactor within whichever table is active. The increase and decrease
      /// commands step this index and then look the factor up again.
      /// </summary>
      private int                                                            _scalingFactorIndex;
      /// <summary>
      /// Ascending table for the nano-volt scale. Its smallest entry is 100, so a factor of 100 or
      /// more is always read as nano-volt scaling.
      /// </summary>
      public readonly int[]                                                  ScalingFactorsInNanoVolt       = { 100, 250, 500, 1000, 2000, 3000, 5000, 7500, 10000, 15000, 20000, 25000, 30000, 35000, 40000, 45000, 50000, 75000, 100000, 200000 };
      /// <summary>
      /// Index 16 of the nano-volt table holds 50000. It is the value that toggling away from EMG
      /// scaling starts with.
      /// </summary>
      public readonly int                                                    IndexOf50000nV                 = 16;
      /// <summary>
      /// Ascending table for the EMG scale. Every entry is below 100, which is what lets
      /// IsEmgScalingSelected tell the two tables apart by value alone.
      /// </summary>
      public readonly int[]                                                  ScalingFactors10TimesEmgScaled = { 1, 2, 4, 5, 8, 10, 15, 20, 25, 30, 40, 50 };
      /// <summary>
      /// Index 2 of the EMG table holds 4. It is the value that toggling into EMG scaling starts
      /// with.
      /// </summary>
      public readonly int                                                    IndexOf04Emg                   = 2;
      /// <summary>
      /// Holds the factor of the table that is not active, so the toggle command can swap the two
      /// values and restore the earlier choice on the next toggle.
      /// </summary>
      private int                                                            AnotherScalingFactor;
      private bool                                                           _isFrequencyMode;
      private bool                                                           _isNormAreaP1;
      private bool                                                           _isNormAreaN1;
      /// <summary>
      /// Chart ranges for the norm areas. They are taken from the settings on load and replaced by
      /// ChangeNormArea.
      /// </summary>
      private double[]                                                       _normAreaP1Range;
      private double[]                                                       _normAreaN1Range;
      private VempTraceSortOption                                            _vempTraceSortOption;
      private ObservableCollection<VempDetailsUiData>                       _uiDetailData;
      private byte[]                                                         _dockLayoutData;

      // commands
      private ICommand _changeFocusedVempTraceNumberCommand;
      private ICommand _changeHighlightVempTraceNumberCommand;
      private ICommand _setVempTraceNumberVisibleCommand;
      private ICommand _toggleEmgScalingForVempTracesCommand;
      private ICommand _toggleFrequencyModeCommand;
      private ICommand _toggleNormAreaCommand;
      private ICommand _changeNormAreaCommand;
      private ICommand _increaseScalingFactorCommand;
      private ICommand _decreaseScalingFactorCommand;
      private ICommand _createNewCustomViewCommand;
      private ICommand _changeVempTraceSortingCommand;
      private ICommand _moveVempTraceCommand;
      private ICommand _setVempTraceLabelCommand;
      private ICommand _setVempTraceStyleCommand;
      private ICommand _setPeaksCommand;
      private ICommand _togglePeakCommand;
      private ICommand _saveTestCommand;
      private ICommand _saveLayoutCommand;
      private ICommand _resetLayoutLayoutCommand;

      #endregion

      #region public properties

      #region model and UI data

      public IDialogService DialogService { get; private set; }

      public override VempTestInformation TestEntity
      {
         get
         {
            return _testEntity;
         }
         set
         {
            if (Equals(value, _testEntity))
               return;

            _testEntity = value;

            NotifyPropertyChanged();
         }
      }

      public List<VempTestInformation> TestEntities
      {
         get
         {
            return _testEntities;
         }
         set
         {
            if (Equals(value, _testEntities))
               return;

            _testEntities = value;

            NotifyPropertyChanged();
         }
      }

      public bool IsDataUnsaved
      {
         get
         {
            return _isDataUnsaved;
         }
         set
         {
            if (value == _isDataUnsaved)
               return;

            _isDataUnsaved = value;

            NotifyPropertyChanged();
         }
      }

      /// <summary>
      /// Chart boundaries
      /// </summary>
      public int AxisXMax
      {
         get;
         private set;
      }

      public int AxisXMin
      {
         get;
         private set;
      }

      public int AxisYMax
      {
         get;
         private set;
      }

      public int AxisYMin
      {
         get;
         private set;
      }

      // binaural display: trace index + ear(112:0, 114:1)*20
      public Dictionary<int, UiVempTrace>[] UiVempTraces
      {
         get
         {
            return _uiVempTraces;
         }
         set
         {
            if (Equals(value, _uiVempTraces))
               return;

            _uiVempTraces = value;

            NotifyPropertyChanged();
         }
      }

      public Dictionary<int, UiVempTrace>[] UiWeightedVempTraces
      {
         get
         {
            return _uiWeightedVempTraces;
         }
         set
         {
            if (Equals(value, _uiWeightedVempTraces))
               return;

            _uiWeightedVempTraces = value;

            NotifyPropertyChanged();
         }
      }

      public IEnumerable<Series>[] ScalingDataSeries
      {
         get
         {
            return _scalingDataSeries;
         }
         set
         {
            if (Equals(value, _scalingDataSeries))
               return;

            _scalingDataSeries = value;

            NotifyPropertyChanged();
         }
      }

      /// <summary>
      /// The setter raises the change even when the value is unchanged, so assigning the same
      /// number still makes bound views redraw the focus.
      /// </summary>
      public int? FocusedVempTraceNumber
      {
         get
         {
            return _focusedVempTraceNumber;
         }
         set
         {
            _focusedVempTraceNumber = value;

            NotifyPropertyChanged();
         }
      }

      /// <summary>
      /// There is no equality check here. The code reassigns the same array after changing one
      /// slot, and this setter is what makes bound views see the change.
      /// </summary>
      public int?[] HighlightedVempTraceNumber
      {
         get
         {
            return _highlightedVempTraceNumber;
         }
         set
         {
            _highlightedVempTraceNumber = value;

            NotifyPropertyChanged();
         }
      }

      public VempTraceSortOption ChartStlye
      {
         get
         {
            return _chartStyle;
         }
         set
         {
            if (Equals(value, _chartStyle))
               return;

            _chartStyle = value;

            NotifyPropertyChanged();
         }
      }

      public int ScalingFactor
      {
         get
         {
            return _scalingFactor;
         }
         set
         {
            _scalingFactor = value;

            try
            {
               // The table is chosen from the value just stored, because IsEmgScalingSelected
               // reads ScalingFactor. Setting 4 finds index 2 in the EMG table, and setting 50000
               // finds index 16 in the nano-volt table. A value in neither table returns -1 and
               // leaves the old index in place.
               int index = IsEmgScalingSelected
                ? Array.FindIndex(ScalingFactors10TimesEmgScaled, i => i == _scalingFactor)
                : Array.FindIndex(ScalingFactorsInNanoVolt, i => i == _scalingFactor);
               if (index >= 0)
               {
                  _scalingFactorIndex = index;
               }
            }
            catch (System.Exception e)
            {
               Logger.Error(e, "Failure while setting VEMP trace scaling factor.");
            }

            NotifyPropertyChanged("ScalingFactor");
            NotifyPropertyChanged("ScalingFactorText");
         }
      }

      public string ScalingFactorText
      {
         get { return $"{_scalingFactor} nv"; }
      }

      public bool IsEmgScalingSelected
      {
         // EMG scaling has no flag of its own; it is inferred from the value. For example, 50
         // counts as EMG and 100 counts as nano-volt.
         get { return ScalingFactor < 100; }
      }

      public bool IsFrequencyMode
      {
         get
         {
            return _isFrequencyMode;
         }
         private set
         {
            _isFrequencyMode = value;

            NotifyPropertyChanged();
         }
      }

      public bool IsNormAreaP1
      {
         get
         {
            return _isNormAreaP1;
         }
         private set
         {
            _isNormAreaP1 = value;

            NotifyPropertyChanged();
         }
      }

      public bool IsNormAreaN1
      {
         get
         {
            return _isNormAreaN1;
         }
         private set
         {
            _isNormAreaN1 = value;

            NotifyPropertyChanged();
         }
      }

      public double[] NormAreaP1Range
      {
         get
         {
            return _normAreaP1Range;
         }
         private set
         {
            _normAreaP1Range = value;

            NotifyPropertyChanged();
         }
      }

      public double[] NormAreaN1Range
      {
         get
         {
            return _normAreaN1Range;
         }
         private set
         {
            _normAreaN1Range = value;

            NotifyPropertyChanged();
         }
      }

      public bool IsVempTraceOrderingByTimeActive
      {
         get
         {
            return _vempTraceSortOption == VempTraceSortOption.Chronologically;
         }
      }

      public bool IsVempTraceOrderingByStimulusLevelActive
      {
         get
         {
            return _vempTraceSortOption == VempTraceSortOption.ByStimulusLevel;
         }
      }

      public bool IsVempTraceOrderingOverlappedActive
      {
         get
         {
            return _vempTraceSortOption == VempTraceSortOption.Overlapped;
         }
      }

      public bool IsVempTraceOrderingWeightedActive
      {
         get
         {
            return _vempTraceSortOption == VempTraceSortOption.WeightedAverage;
         }
      }

      public bool IsVempTraceOrderingCustomizedVempTraces
      {
         get
         {
            return _vempTraceSortOption == VempTraceSortOption.CustomizedVempTraces;
         }
      }

      public bool IsVempTraceOrderingCustomizedWeightedAverageTraces
      {
         get
         {
            return _vempTraceSortOption == VempTraceSortOption.CustomizedWeightedAverageTraces;
         }
      }

      /// <summary>
      /// Raises the change for the option and for all six derived flags. Assigning the current
      /// value back, as several commands do, is a way to make the view redraw its sort state.
      /// </summary>
      public VempTraceSortOption VempTraceSortOption
      {
         get
         {
            return _vempTraceSortOption;
         }
         set
         {
            _vempTraceSortOption = value;

            NotifyPropertyChanged();
            NotifyPropertyChanged("IsVempTraceOrderingByTimeActive");
            NotifyPropertyChanged("IsVempTraceOrderingByStimulusLevelActive");
            NotifyPropertyChanged("IsVempTraceOrderingWeightedActive");
            NotifyPropertyChanged("IsVempTraceOrderingOverlappedActive");
            NotifyPropertyChanged("IsVempTraceOrderingCustomizedVempTraces");
            NotifyPropertyChanged("IsVempTraceOrderingCustomizedWeightedAverageTraces");
         }
      }

      /// <summary>
      /// Data shown in the VEMP details window
      /// </summary>
      public ObservableCollection<VempDetailsUiData> UiDetailData
      {
         get
         {
            return _uiDetailData;
         }
         set
         {
            if (Equals(value, _uiDetailData))
               return;

            _uiDetailData = value;

            NotifyPropertyChanged();
         }
      }

      /// <summary>
      /// The comparison is by reference, so a new array with the same bytes still raises the change
      /// and reloads the layout in the view.
      /// </summary>
      public byte[] DockLayoutData
      {
         get
         {
            return _dockLayoutData;
         }
         private set
         {
            if (value == _dockLayoutData)
               return;

            _dockLayoutData = value;

            NotifyPropertyChanged();
         }
      }

      #endregion

      #region viewer settings

      /// <summary>
      /// Built anew on every read from the current view state, so it reflects unsaved edits rather
      /// than what is stored on the tests.
      /// </summary>
      public VempViewerSettings[] ViewerSettings
      {
         get
         {
            return _vempViewerSettingsProviderService?.GetCurrentViewerBinauralSettings(this);
         }
      }

      #endregion viewer settings

      #region commands

      /// <summary>
      /// Each command property creates its RelayCommand on first read and returns that same
      /// instance afterwards. It pairs an execute method with its availability check further below.
      /// </summary>
      public ICommand ChangeFocusedVempTraceNumberCommand
      {
         get
         {
            return _changeFocusedVempTraceNumberCommand ?? (_changeFocusedVempTraceNumberCommand = new RelayCommand(ChangeFocusedVempTraceNumber, IsChangeFocusedVempTraceNumberAvailable));
         }
      }

      public ICommand ChangeHighlightedVempTraceNumberCommand
      {
         get
         {
            return _changeHighlightVempTraceNumberCommand ?? (_changeHighlightVempTraceNumberCommand = new RelayCommand(ChangeHighlightedVempTraceNumber, IsChangeHighlightedVempTraceNumberAvailable));
         }
      }
      public ICommand SetVempTraceNumberVisibleCommand
      {
         get
         {
            return _setVempTraceNumberVisibleCommand ?? (_setVempTraceNumberVisibleCommand = new RelayCommand(SetVempTraceNumberVisible, IsSetVempTraceNumberVisibleAvailable));
         }
      }
      public ICommand ToggleEmgScalingForVempTracesCommand
      {
         get
         {
            return _toggleEmgScalingForVempTracesCommand ?? (_toggleEmgScalingForVempTracesCommand = new RelayCommand(ToggleEmgScalingForVempTrace, IsToggleEmgScalingForVempTraceAvailable));
         }
      }

      /// <summary>
      /// Frequency mode muting of digital filters
      /// </summary>
      public ICommand ToggleFrequencyModeCommand
      {
         get
         {
            return _toggleFrequencyModeCommand ?? (_toggleFrequencyModeCommand = new RelayCommand(ToggleFrequencyMode, IsToggleFrequencyModeAvailable));
         }
      }

      public ICommand ToggleNormAreaCommand
      {
         get
         {
            return _toggleNormAreaCommand ?? (_toggleNormAreaCommand = new RelayCommand(ToggleNormArea, IsToggleNormAreaAvailable));
         }
      }

      public ICommand ChangeNormAreaCommand
      {
         get
         {
            return _changeNormAreaCommand ?? (_changeNormAreaCommand = new RelayCommand(ChangeNormArea, IsChangeNormAreaAvailable));
         }
      }

      public ICommand IncreaseScalingFactorCommand
      {
         get
         {
            return _increaseScalingFactorCommand ?? (_increaseScalingFactorCommand = new RelayCommand(IncreaseScalingFactor, IsIncreaseScalingFactorAvailable));
         }
      }

      public ICommand DecreaseScalingFactorCommand
      {
         get
         {
            return _decreaseScalingFactorCommand ?? (_decreaseScalingFactorCommand = new RelayCommand(DecreaseScalingFactor, IsDecreaseScalingFactorAvailable));
         }
      }

      public ICommand CreateNewCustomViewCommand
      {
         get
         {
            return _createNewCustomViewCommand ?? (_createNewCustomViewCommand = new RelayCommand(CreateCustomizedView, IsCreateCustomizedViewAvailable));
         }
      }

      /// <summary>
      /// Change sorting of VEMP traces
      /// </summary>
      public ICommand ChangeVempTraceSortingCommand
      {
         get
         {
            return _changeVempTraceSortingCommand ?? (_changeVempTraceSortingCommand = new RelayCommand(ChangeVempTraceSorting, IsChangeVempTraceSortingAvailable));
         }
      }

      public ICommand MoveVempTraceCommand
      {
         get
         {
            return _moveVempTraceCommand ?? (_moveVempTraceCommand = new RelayCommand(MoveVempTrace, IsMoveVempTraceAvailable));
         }
      }
      public ICommand SetVempTraceLabelCommand
      {
         get
         {
            return _setVempTraceLabelCommand ?? (_setVempTraceLabelCommand = new RelayCommand(SetVempTraceLabel, IsSetVempTraceLabelAvailable));
         }
      }
      public ICommand SetVempTraceStyleCommand
      {
         get
         {
            return _setVempTraceStyleCommand ?? (_setVempTraceStyleCommand = new RelayCommand(SetVempTraceStyle, IsSetVempTraceStyleAvailable));
         }
      }

      /// <summary>
      /// Allow modification of peak markers
      /// </summary>
      public ICommand SetPeaksCommand
      {
         get
         {
            return _setPeaksCommand ?? (_setPeaksCommand = new RelayCommand(SetPeaksUndoably, IsSetPeaksAvailable));
         }
      }

      /// <summary>
      /// Allow toggling of disabled peak markers
      /// </summary>
      public ICommand TogglePeakCommand
      {
         get
         {
            return _togglePeakCommand ?? (_togglePeakCommand = new RelayCommand(TogglePeak, IsTogglePeakAvailable));
         }
      }

      public override ICommand SaveCommand
      {
         get
         {
            return _saveTestCommand ?? (_saveTestCommand = new RelayCommand(Save, IsSaveCommandAvailable));
         }
      }

      /// <summary>
      /// Save layout from docking manager
      /// </summary>
      public ICommand SaveLayoutCommand
      {
         get
         {
            return _saveLayoutCommand ?? (_saveLayoutCommand = new RelayCommand(SaveLayout, IsSaveLayoutCommandAvailable));
         }
      }

      /// <summary>
      /// Reset layout from docking manager
      /// </summary>
      public ICommand ResetLayoutCommand
      {
         get
         {
            return _resetLayoutLayoutCommand ?? (_resetLayoutLayoutCommand = new RelayCommand(ResetLayout, IsResetLayoutCommandAvailable));
         }
      }

      #endregion

      #endregion

      #region constructor

      /// <summary>
      /// Chains to the main constructor with the concrete services and the shared command manager
      /// instance, so the view can create this view model without arguments.
      /// </summary>
      public VempViewModel() 
      : this(new UnitOfWorkFactory<IVempTestInformationContext>(VempTestInformationContext.Create), 
                new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create),
                new VempDockingLayoutFactoryDataService(),
                VempViewerDockLayoutService.Create(),
                new VempChartDataProviderService(),
                new UiVempTraceDataCreationService(),
                new VempDetailDataProviderService(),
                new VempViewerSettingsProviderService(),
                new VempInterAuralDataProviderService(),
                new DialogService(),
				QuareVel.Automaton.Command.CommandManager.Instance
      )
      {
      }

      public VempViewModel(UnitOfWorkFactory<IVempTestInformationContext> testUnitOfWorkFactory, 
                           UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory,
                           UnitOfWorkFactory<IResourceContext> resourceContextFactory,
                           IProvideVempViewerDockLayoutFactoryDataService factoryDockLayoutDataProviderService,
                           IProvideVempViewerDockLayoutService dockLayoutDataProviderService,
                           VempChartDataProviderService vempChartDataProviderService,
                           UiVempTraceDataCreationService vempTraceDataCreationService,
                           VempDetailDataProviderService vempDetailDataProviderService,
                           VempViewerSettingsProviderService vempViewerSettingsProviderService,
                           VempInterAuralDataProviderService vempInterAuralDataProviderService,
                           IDialogService dialogService,
							ICommandManager commandManager)
      : base (testUnitOfWorkFactory, applicationModelContextFactory, resourceContextFactory, commandManager)
      {
         // Only the services this class stores are checked here. The unit-of-work factories and
         // the command manager go straight to the base constructor.
         Contract.Requires<ArgumentNullException>(factoryDockLayoutDataProviderService != null, "factoryDockLayoutDataProviderService != null");
         Contract.Requires<ArgumentNullException>(dockLayoutDataProviderService != null, "dockLayoutDataProviderService != null");
         Contract.Requires<ArgumentNullException>(vempChartDataProviderService != null, "vempChartDataProviderService != null");
         Contract.Requires<ArgumentNullException>(vempTraceDataCreationService != null, "vempTraceDataCreationService != null");
         Contract.Requires<ArgumentNullException>(vempDetailDataProviderService != null, "vempDetailDataProviderService != null");
         Contract.Requires<ArgumentNullException>(vempViewerSettingsProviderService != null, "vempViewerSettingsProviderService != null");
         Contract.Requires<ArgumentNullException>(vempInterAuralDataProviderService != null, "vempInterAuralDataProviderService != null");
         Contract.Requires<ArgumentNullException>(dialogService != null, "dialogService != null");

         _factoryDockLayoutDataProviderService = factoryDockLayoutDataProviderService;
         _dockLayoutDataProviderService        = dockLayoutDataProviderService;
         _vempChartDataProviderService         = vempChartDataProviderService;
         _uiVempTraceDataCreationService       = vempTraceDataCreationService;
         _vempDetailDataProviderService        = vempDetailDataProviderService;
         _vempInterAuralDataProviderService    = vempInterAuralDataProviderService;

         _vempViewerSettingsProviderService    = vempViewerSettingsProviderService;

         DialogService                         = dialogService;

         // TestEntity is still null at this point, so the layout is looked up with a null test
         // type code. LoadTest repeats the lookup once a test is loaded.
         LoadCustomDockingLayoutOrDefault();

         IsDataUnsaved                         = false;
         TestEntities                          = new List<VempTestInformation>();

         // Both per-ear arrays start with two null slots. LoadTest fills only the slots of ears
         // that have a test, which is why later loops check each slot.
         UiVempTraces                          = new Dictionary<int, UiVempTrace>[2];
         UiWeightedVempTraces                  = new Dictionary<int, UiVempTrace>[2];
         HighlightedVempTraceNumber            = new int?[2];
         ScalingDataSeries                     = new List<Series>[2];
      }

      #endregion

      #region support methods

      protected override void LoadTest(object obj, Action<VempTestInformation> relationLoader = null)
      {
         // Accepts either the selected test alone or a tuple of the selected test and the list it
         // came from. With the tuple form, the other VEMP tests in the list become candidates for
         // the opposite ear.
         if (obj is Tuple<AudiologyTestInformation, ObservableCollection<AudiologyTestInformation>>)
         {
            Tuple<AudiologyTestInformation, ObservableCollection<AudiologyTestInformation>> tupleObj = obj as Tuple<AudiologyTestInformation, ObservableCollection<AudiologyTestInformation>>;

            _audiologyTest          = tupleObj.Item1;
            // Keeps only entries named VEMP and drops the selected test by its TestDetailId, so
            // the selected test is not loaded twice as its own sibling.
            _audiologyTests         = tupleObj.Item2.Where(d => d.TestName == "VEMP")
                                                    .Where(d => d.TestDetailId != _audiologyTest.TestDetailId).ToList();               
         }
         else
         {
            _audiologyTest = obj as AudiologyTestInformation;
            _audiologyTests = new List<AudiologyTestInformation>();
         }

         VempViewerSettings[] settings = new VempViewerSettings[2];
         int                  earArrayIndex = 0;
         VempTraceSortOption  vempTraceSortOption;

         try
         {
            // Resets both ear slots to null before filling them, so an ear without a test stays
            // empty instead of keeping a test from an earlier load.
            TestEntities = new List<VempTestInformation> { null, null };

            List<VempTestInformation>[] siblingTestEntities = new List<VempTestInformation>[] { new List<VempTestInformation>(), new List<VempTestInformation>() };

            // Each sibling is loaded through base.LoadTest, and the TestEntity it leaves is filed
            // by ear. The loop depends on TestEntity changing with each call.
            foreach (AudiologyTestInformation testinformation in _audiologyTests)
            {
               base.LoadTest(testinformation, RefreshNavigationProperties);
               siblingTestEntities[TestEntity.Ear.Value == (int)DeviceEarCode.RightEar ? 0 : 1].Add(TestEntity);
            }

            // The last sibling filed for an ear wins. With siblings right A, right B and left C,
            // the slots become [B, C] before the selected test is placed.
            for (var index = 0; index < 2; index++)
            {
               if (siblingTestEntities[index].Count > 0)
               {
                  TestEntities[index] = siblingTestEntities[index].Last();
               }
            }

            // The selected test is loaded last, so it ends as TestEntity and overwrites its own
            // ear's slot. With a selected left test D, the slots [B, C] become [B, D].
            base.LoadTest(_audiologyTest, RefreshNavigationProperties);

            // The ear of the selected test decides which ear's settings drive the shared values
            // below, such as sort option, scaling and norm areas.
            earArrayIndex    = TestEntity.Ear.Value == (int)DeviceEarCode.RightEar ? 0 : 1;
            TestEntities[earArrayIndex] = TestEntity;

            for (var index = 0; index < 2; index++)
            {
               settings[index] = TestEntities[index] == null ? null : _vempViewerSettingsProviderService.CreateSettingsFromTestInformation(TestEntities[index]);
            }
            // Uses the traces of the previous load here, because UiVempTraces is only rebuilt
            // further down.
            _vempViewerSettingsProviderService.SetBinauralMinMaxValues(TestEntities, UiVempTraces, settings);

            NotifyPropertyChanged("TestEntities");
         }
         catch (System.Exception e)
         {
            Logger.Error(e, "Failure while loading VEMP test");
         }

         // load docking layout if necessary
         LoadCustomDockingLayoutOrDefault();

         // Reads settings[earArrayIndex], so this code expects that slot to have been filled by
         // the try block above.
         vempTraceSortOption      = (VempTraceSortOption)settings[earArrayIndex].VempTraceSortOption;
         ScalingFactor            = settings[earArrayIndex].ScalingFactor;
         // Stores the starting value of the opposite table for the EMG toggle. A nano-volt factor
         // pairs with EMG 4, and an EMG factor pairs with 50000 nV.
         AnotherScalingFactor     = IsEmgScalingSelected ? ScalingFactorsInNanoVolt[IndexOf50000nV] : ScalingFactors10TimesEmgScaled[IndexOf04Emg];
         NotifyPropertyChanged("IsEmgScalingSelected");

         // Frequency mode is on if either loaded test has the AllowFrequencyChange option set.
         bool frequencyMode       = TestEntities.Where(d => d != null).Any(d => TestHelper.IsVempOptionEnabled(d.Options, VempOptions.AllowFrequencyChange)) ? true : false;
         IsFrequencyMode = frequencyMode;

         IsNormAreaP1             = settings[earArrayIndex].IsNormAreaP1;
         NormAreaP1Range          = settings[earArrayIndex].NormAreaP1Range;
         IsNormAreaN1             = settings[earArrayIndex].IsNormAreaN1;
         NormAreaN1Range          = settings[earArrayIndex].NormAreaN1Range;

         for (var index = 0; index < 2; index++)
         {
            if (TestEntities[index] != null)
            {
               VempPeakMarker latestVempPeakMarker = VempTestHelper.GetLatestVempPeakMarker(TestEntities[index]);

               // FixPeaks is given the newest peak marker. When it reports a change, the marker id
               // and firmware version are logged, and the firmware falls back to 0 when there is
               // no marker.
               if (VempTestHelper.FixPeaks(TestEntities[index], latestVempPeakMarker))
               {
                  Logger.Warning("Fixed peak markers {0}, firmware {1}.", latestVempPeakMarker?.Id, latestVempPeakMarker?.FirmwareVersion ?? 0);
               }

               UiVempTraces[index]         = _uiVempTraceDataCreationService.CreateVempTraces(TestEntities[index], ScalingFactor, latestVempPeakMarker, settings[index].VempTraceLabels, settings[index].VempTraceStyles);
               // Takes the longest raw data array among the ear's traces as the point count for
               // the weighted averages. Max over nullable values gives null for an empty
               // dictionary, so the count then becomes 0.
               int numberOfDataPoints      = UiVempTraces[index].Values.Select(ut => ut?.VempTraceRawData?.Length).Max() ?? 0;
               UiWeightedVempTraces[index] = _uiVempTraceDataCreationService.CreateWeightedAverageVempTraces(TestEntities[index], UiVempTraces[index].Values, numberOfDataPoints, true);
               // Each call resets and recomputes the axis bounds. When both ears load, AxisXMin
               // and AxisXMax end with the values from ear index 1, and the scale bar on the next
               // line uses them.
               LoadVempChartData(TestEntities[index], UiVempTraces[index], UiWeightedVempTraces[index], vempTraceSortOption);
               ScalingDataSeries[index] = _vempChartDataProviderService.CreateScaleBarSeries(AxisXMax - 1, IsEmgScalingSelected, ScalingFactor);
            }
         }

         // Focuses the encoded number 20 × ear index, which is trace 0 of the selected test's ear.
         // For example, ear index 1 gives 20. When that ear has no traces, nothing is focused.
         FocusedVempTraceNumber = UiVempTraces[earArrayIndex]?.Count > 0 ? (int?) (20 * earArrayIndex) : null;
         UiDetailData           = _vempDetailDataProviderService.Get(_testEntities, UiVempTraces, HighlightedVempTraceNumber, false, false);

         // Set only after the chart data exists, so the sort flags it raises make the view draw
         // the finished traces.
         VempTraceSortOption    = vempTraceSortOption;
         IsDataUnsaved          = false;

         NotifyPropertyChanged("UiVempTraces");
      }

      /// <summary>
      /// Loads VEMP chart data. 
      /// </summary>
      private void LoadVempChartData(VempTestInformation testEntity, 
                                     Dictionary<int, UiVempTrace> uiVempTraces,
                                     Dictionary<int, UiVempTrace> uiWeightedVempTraces, 
                                     VempTraceSortOption vempTraceSortOption)
      {
         // Default bounds are -40 to 200 on X and 0 to 1000 on Y. The injection methods may widen
         // the X bounds through ref, and the results are stored in the properties only after the
         // switch.
         int axisXMin = -40;
         int axisXMax = 200;

         AxisYMin = 0; 
         AxisYMax = 1000;

         // The customized cases call the same injection methods as their plain counterparts. The
         // only difference is one bool argument that is true for the customized modes. An option
         // outside these six leaves the default X bounds.
         switch (vempTraceSortOption)
         {
            case VempTraceSortOption.Chronologically:
               _vempChartDataProviderService.InjectVempTraceSeriesOrderedChronologically(testEntity, uiVempTraces, true, AxisYMax, ref axisXMin, ref axisXMax);
               break;
            case VempTraceSortOption.ByStimulusLevel:
               _vempChartDataProviderService.InjectVempTraceSeriesOrderedByStimulusLevel(testEntity, uiVempTraces, false, true, AxisYMax, ref axisXMin, ref axisXMax);
               break;
            case VempTraceSortOption.Overlapped:
               _vempChartDataProviderService.InjectVempTraceSeriesOverlappedAndOrderedByStimulusLevel(testEntity, uiVempTraces, true, AxisYMax, ref axisXMin, ref axisXMax);
               break;
            case VempTraceSortOption.WeightedAverage:
               _vempChartDataProviderService.InjectVempWeightedTraceSeriesByStimulusLevel(testEntity, uiWeightedVempTraces, false, AxisYMax, ref axisXMin, ref axisXMax);
               break;
            case VempTraceSortOption.CustomizedVempTraces:
               _vempChartDataProviderService.InjectVempTraceSeriesOrderedByStimulusLevel(testEntity, uiVempTraces, true, true, AxisYMax, ref axisXMin, ref axisXMax);
               break;
            case VempTraceSortOption.CustomizedWeightedAverageTraces:
               _vempChartDataProviderService.InjectVempWeightedTraceSeriesByStimulusLevel(testEntity, uiWeightedVempTraces, true, AxisYMax, ref axisXMin, ref axisXMax);
               break;
         }

         AxisXMin = axisXMin;
         AxisXMax = axisXMax;
      }

      /// <summary>
      /// Passed to base.LoadTest as the relation loader. It reloads each peak marker of the loaded
      /// test from Context, and does nothing without a context or without markers.
      /// </summary>
      private void RefreshNavigationProperties(VempTestInformation vempTestInformation)
      {
         if (Context != null && vempTestInformation != null && vempTestInformation.VempPeakMarkers?.Any() == true)
         {
            foreach (VempPeakMarker peakmarker in vempTestInformation.VempPeakMarkers)
            {
               Context.Refresh<IVempTestInformationContext, VempPeakMarker>(peakmarker);
            }
         }
      }

      /// <summary>
      /// Saving needs unsaved edits, a loaded test and the ModifyTests permission, all checked on
      /// each availability query.
      /// </summary>
      private bool IsSaveCommandAvailable(object obj)
      {
         return IsDataUnsaved && TestEntity != null && PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests);
      }

      protected override void Save(object obj)
      {
         // Settings are read from this view model once and then written into each loaded ear's
         // entity before the context is saved.
         if (TestEntities[0] == null && TestEntities[1] == null) { return; }   

         VempViewerSettings[] vempTraceSettings = _vempViewerSettingsProviderService.GetCurrentViewerBinauralSettings(this);

         for (int index = 0; index < 2; index++)
         {
            if (TestEntities[index] != null)
            {
               _vempViewerSettingsProviderService.UpdateTestInformationSettings(TestEntities[index], vempTraceSettings[index]);

               if (TestEntities[index] != null)
               {
                  // Returning here leaves IsDataUnsaved true, so the save command stays available.
                  if (Context == null) { return; }

                  try
                  {
                     if (Context != null)
                     {
                        Context.Save();
                        CommandManager.SetSaved();
                     }
                  }
                  catch (System.Exception e)
                  {
                     Logger.Error(e, $"Failure while saving entity of type {typeof(VempTestInformation)}");
                     // The exception is rethrown after logging, so IsDataUnsaved is not cleared
                     // and the edits are still marked unsaved.
                     throw;
                  }
               }
            }
         }

         // Reached only when no ear returned early or threw.
         IsDataUnsaved = false;
      }

      /// <summary>
      /// The view passes the serialized layout as the parameter. An empty or missing byte array
      /// makes the command unavailable, whatever the permission.
      /// </summary>
      private bool IsSaveLayoutCommandAvailable(object obj)
      {
         byte[] layoutData = obj as byte[];
         if (layoutData == null || !layoutData.Any()) { return false; }

         return PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests);
      } 

      private void SaveLayout(object obj)
      {
         byte[] layoutData = obj as byte[];
         if (layoutData == null || !layoutData.Any()) { return; }

         try
         {
            // The layout is stored under the current test type. DockLayoutData changes only after
            // SetLayout returns, so a failed store leaves the old layout in place.
            _dockLayoutDataProviderService.SetLayout(TestEntity.TestTypeCode, layoutData);

            DockLayoutData = layoutData;
         }
         catch (System.Exception e)
         {
            Logger.Error (e, "Failure while storing docking layout for test viewer");
         }
      }


      private void LoadCustomDockingLayoutOrDefault()
      {
         try
         {
            // Errors are logged and swallowed, so DockLayoutData keeps its previous value when the
            // lookup throws.
            DockLayoutData = _dockLayoutDataProviderService.GetLayout(TestEntity?.TestTypeCode);
         }
         catch (System.Exception e)
         {
            Logger.Error(e, "Failure while restoring docking layout for test viewer");
         }
      }

      private bool IsResetLayoutCommandAvailable(object obj)
      {
         return PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests);
      }

      private void ResetLayout(object obj)
      {
         // Uses the factory service, so the stored layout is only replaced in the view and is not
         // written back.
         DockLayoutData = _factoryDockLayoutDataProviderService.GetLayout(TestEntity.TestTypeCode);
      }

      private bool IsChangeHighlightedVempTraceNumberAvailable(object obj)
      {
         return obj is int;
      }

      /// <summary>
      /// Change highlighted vemp trace number
      /// </summary>
      private void ChangeHighlightedVempTraceNumber(object obj)
      {
         // Splits the encoded number. Values below 20 go to ear index 0 and the rest go to ear
         // index 1 with 20 subtracted, so 23 becomes ear 1, trace 3. The variable named isRightEar
         // holds that ear index.
         int? newVempTraceNumber = obj as int?;
         int isRightEar = (newVempTraceNumber < 20 ? 0 : 1);
         newVempTraceNumber = newVempTraceNumber - 20 * isRightEar;

         // In the weighted modes, the number names a weighted trace. Its stimulus level is used to
         // move focus to the first visible single trace of that level, so focus and highlight show
         // the same stimulus.
         if (VempTraceSortOption == VempTraceSortOption.WeightedAverage || VempTraceSortOption == VempTraceSortOption.CustomizedWeightedAverageTraces)
         {
            UiVempTrace weightedVempTrace =
               UiWeightedVempTraces[isRightEar].FirstOrDefault(t => t.Value.TraceNumber == newVempTraceNumber).Value;

            if (weightedVempTrace == null) { return; }

            _highlightedVempTraceNumber[isRightEar] = weightedVempTrace.TraceNumber + isRightEar * 20;

            UiVempTrace uiVempTrace = UiVempTraces[isRightEar].Values.FirstOrDefault(
               uit => uit.StimulusLevel == weightedVempTrace.StimulusLevel && uit.IsVisible);
            if (uiVempTrace != null)
            {
               FocusedVempTraceNumber = uiVempTrace.TraceNumber + isRightEar * 20;
            }
         }
         else
         {
            _highlightedVempTraceNumber[isRightEar] = newVempTraceNumber + (isRightEar * 20);
            FocusedVempTraceNumber = newVempTraceNumber + (isRightEar * 20);
         }
         // The same array is assigned back only to raise the change. The inter-aural values are
         // then computed from the details data and both ears' highlights.
         HighlightedVempTraceNumber = _highlightedVempTraceNumber;
         _vempInterAuralDataProviderService.ComputeInterAuralValuePair(_uiDetailData, HighlightedVempTraceNumber);
      }

      private bool IsChangeFocusedVempTraceNumberAvailable(object obj)
      {
         return obj is int;
      }

      private void ChangeFocusedVempTraceNumber(object obj)
      {
         int? newVempTraceNumber = obj as int?;
         // Focus takes the encoded number as given. Only the highlight is translated, and in the
         // weighted modes it goes to the weighted trace with the focused trace's stimulus level.
         FocusedVempTraceNumber = newVempTraceNumber;
         int isRightEar = (newVempTraceNumber < 20 ? 0 : 1);
         newVempTraceNumber = newVempTraceNumber - 20 * isRightEar;
         if (VempTraceSortOption == VempTraceSortOption.WeightedAverage || VempTraceSortOption == VempTraceSortOption.CustomizedWeightedAverageTraces)
         {
            UiVempTrace uiVempTrace =
               UiVempTraces[isRightEar].Values.FirstOrDefault(uit => uit.TraceNumber == newVempTraceNumber);
            // If no single trace matches, the stimulus level compares against null, and the
            // highlight of that ear keeps its old value.
            UiVempTrace weightedVempTrace =
               UiWeightedVempTraces[isRightEar].FirstOrDefault(t => t.Value.StimulusLevel == uiVempTrace?.StimulusLevel).Value;
            if (weightedVempTrace != null)
            {
               _highlightedVempTraceNumber[isRightEar] = weightedVempTrace.TraceNumber + isRightEar * 20;
            }
         }
         else
         {
            _highlightedVempTraceNumber[isRightEar] = newVempTraceNumber + (isRightEar * 20);
         }
         HighlightedVempTraceNumber = _highlightedVempTraceNumber;
         _vempInterAuralDataProviderService.ComputeInterAuralValuePair(_uiDetailData, HighlightedVempTraceNumber);
      }

      private bool IsSetVempTraceNumberVisibleAvailable(object obj)
      {
         return FocusedVempTraceNumber != null;
      }

      private void SetVempTraceNumberVisible(object obj)
      {
         // The cast throws when the parameter is not a bool. Availability only checks that a trace
         // is focused.
         bool  isVempTraceVisible = (bool)obj;

         int?  vempTraceNumber    = FocusedVempTraceNumber;
         int   isRightEar         = (vempTraceNumber < 20 ? 0 : 1);

         vempTraceNumber         -= 20 * isRightEar;

         // In the weighted modes, only the trace's IsVisible flag is set here. The weighted
         // average for the same level and frequency is adjusted, and a non-null result triggers a
         // re-sort that rebuilds the chart.
         if (VempTraceSortOption == VempTraceSortOption.WeightedAverage || VempTraceSortOption == VempTraceSortOption.CustomizedWeightedAverageTraces)
         {
            var singleSelectedVempTrace = UiVempTraces[isRightEar].FirstOrDefault(t => t.Value.TraceNumber == vempTraceNumber).Value;
            if (singleSelectedVempTrace != null)
            {
               singleSelectedVempTrace.IsVisible = isVempTraceVisible;
               UiVempTrace weightedVempTrace =
                  UiWeightedVempTraces[isRightEar].Values.FirstOrDefault(
                     wt => wt.StimulusLevel == singleSelectedVempTrace.StimulusLevel && wt.StimulusFrequency == singleSelectedVempTrace.StimulusFrequency);

               if (weightedVempTrace != null)
               {
                  if (_uiVempTraceDataCreationService.AdjustWeightedVempTraces(TestEntities[isRightEar],
                     UiVempTraces[isRightEar].Values, AxisXMax, singleSelectedVempTrace, weightedVempTrace) != null)
                  {
                     // triggers an update of the weighted trace rendering
                     ChangeVempTraceSorting(VempTraceSortOption);
                  }
               }
            }
         }
         else
         {
            UiVempTrace vempTrace = UiVempTraces[isRightEar].FirstOrDefault(t => t.Value.TraceNumber == vempTraceNumber).Value;
            if (vempTrace != null)
            {
               // In the other modes, the chart series, the label annotation, the axis custom label
               // and the details row are updated directly without a redraw.
               SetVempTraceVisibility(vempTrace, isVempTraceVisible);
            }
         }

         // Set even when no trace matched the focused number.
         IsDataUnsaved = true;
      }

      private void SetVempTraceVisibility(UiVempTrace uiVempTrace, bool isVempTraceVisible)
      {
         if (uiVempTrace == null) { return; }

         uiVempTrace.IsVisible                               = isVempTraceVisible;

         #region Chart Series Update

         // A trace without a series still gets its flag, custom label and details row updated
         // below.
         if (uiVempTrace.VempTraceSeries != null)
         {
            uiVempTrace.VempTraceSeries.Enabled              = isVempTraceVisible;

            if (uiVempTrace.LabelAnnotation != null)
            {
               uiVempTrace.LabelAnnotation.Visible            = isVempTraceVisible;
            }
         }// Else，there is no trace series to hide

         CustomLabel label                                   = uiVempTrace.CustomLabel;

         if (isVempTraceVisible)
         {
            // add to list
            label?.Axis?.CustomLabels?.Add(label);
         }
         else
         {
            // remove from list
            int customLabelToRemoveIndex                     = int.MinValue;

            // Hiding removes the label found by its tag. Showing adds the label object back to its
            // axis collection.
            if (TryGetCustomLabelElementNumberByTag(label?.Axis?.CustomLabels, label?.Tag, out customLabelToRemoveIndex))
            {
               label?.Axis?.CustomLabels?.RemoveAt(customLabelToRemoveIndex);
            }
         }

         #endregion

         // Matches the details row by the plain trace number and takes the first one found.
         VempDetailsUiData uivempDetailsUiData               = UiDetailData?.FirstOrDefault(x => x.TraceNumber == uiVempTrace.TraceNumber);
         if (uivempDetailsUiData != null)
         {
            uivempDetailsUiData.IsVisible                   = isVempTraceVisible;
         }
      }

      /// <summary>
      /// Try to find a custom label element number by its tag.
      /// </summary>
      /// <param name="customLabels">A custom label collection to search.</param>
      /// <param name="customLabelTag">A custom label tag of the custom label to find.</param>
      /// <param name="customLabelElementNumber">The custom label element number of the specified custom label.</param>
      /// <returns><c>true</c> if the element was found.</returns>
      private bool TryGetCustomLabelElementNumberByTag(CustomLabelsCollection customLabels, object customLabelTag,
         out int customLabelElementNumber)
      {
         customLabelElementNumber = int.MinValue;

         if (customLabels == null || customLabels.Count == 0 || customLabelTag == null)
         {
            return false;
         }

         for (int index = 0; index < customLabels.Count; index++)
         {
            CustomLabel customLabel = customLabels[index];

            // Tags are matched by hash code, not by Equals, and the first label whose tag hash
            // matches is taken. The out value stays int.MinValue when nothing matches.
            if (customLabel.Tag != null && customLabel.Tag.GetHashCode() == customLabelTag.GetHashCode())
            {
               customLabelElementNumber = index;
               return true;
            }
         }

         return false;
      }

      /// <summary>
      /// Sets a label of a damped vemp trace
      /// </summary>
      private void SetVempTraceLabel(object obj)
      {
         string   vempTraceLabel   = obj as string;

         // Works on the focused trace, not the parameter. The focused number is split into ear and
         // trace the same way as in the other commands, and a missing trace leaves everything
         // unchanged.
         int?     vempTraceNumber  = FocusedVempTraceNumber;
         int      isRightEar       = (vempTraceNumber < 20 ? 0 : 1);

         vempTraceNumber           -= 20 * isRightEar;

         UiVempTrace uiVempTrace   = UiVempTraces[isRightEar]?.Values.FirstOrDefault(t => t.TraceNumber == vempTraceNumber);
         if (uiVempTrace == null) { return; }

         uiVempTrace.TraceLabel = vempTraceLabel;

         var labelAnnotation = uiVempTrace.LabelAnnotation;

         if (labelAnnotation != null)
         {
            labelAnnotation.Text = vempTraceLabel;
         }

         IsDataUnsaved = true;
      }
  
      private static bool IsSetVempTraceLabelAvailable(object obj)
      {
         return PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests);
      }

      /// <summary>
      /// Sets the style of a damped vemp trace
      /// </summary>
      private void SetVempTraceStyle(object obj)
      {
         // Only an int style is accepted. It is stored on the trace and applied to the existing
         // series, so no re-sort is needed.
         if (!(obj is int))
            return;

         int?   vempTraceNumber = FocusedVempTraceNumber;
         int    isRightEar      = (vempTraceNumber < 20 ? 0 : 1);

         vempTraceNumber        -= 20 * isRightEar;

         UiVempTrace uiVempTrace = UiVempTraces[isRightEar]?.Values.FirstOrDefault(t => t.TraceNumber == vempTraceNumber);
         if (uiVempTrace == null) { return; }

         int vempTraceStyle = (int)obj;

         uiVempTrace.TraceStyle = vempTraceStyle;

         var vempTraceSeries = uiVempTrace.VempTraceSeries;

         if (vempTraceSeries != null)
         {
            _vempChartDataProviderService.SetTraceStyle(vempTraceSeries, vempTraceStyle);
         }

         IsDataUnsaved = true;
      }

      private static bool IsSetVempTraceStyleAvailable(object obj)
      {
         return PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests);
      }

      private bool IsMoveVempTraceAvailable(object obj)
      {
         return PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests);
      }

      private void MoveVempTrace(object obj)
      {
         // This command only marks the data unsaved and changes no trace state itself.
         IsDataUnsaved = true;
      }

      private bool IsIncreaseScalingFactorAvailable(object obj)
      {
         return PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests) && _scalingFactorIndex > 0;
      }

      /// <summary>
      /// Moves one step toward the start of the active table, that is to a smaller value, for
      /// example 500 to 250 nV or 4 to 2 in EMG. Index 0 stays at 0.
      /// </summary>
      private void IncreaseScalingFactor(object obj)
      {
         if (_scalingFactorIndex > 0)
         {
            _scalingFactorIndex--;
         }

         ScalingFactor = IsEmgScalingSelected ? ScalingFactors10TimesEmgScaled[_scalingFactorIndex] : ScalingFactorsInNanoVolt[_scalingFactorIndex];
         
         ApplyScalingFactor();
         // Assigning the option to itself raises the sort flag changes, which makes the view
         // redraw with the rebuilt series.
         VempTraceSortOption = VempTraceSortOption;
      }

      private bool IsDecreaseScalingFactorAvailable(object obj)
      {
         return PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests) && _scalingFactorIndex < ScalingFactorsInNanoVolt.Length - 1;
      }

      private void DecreaseScalingFactor(object obj)
      {
         try
         {
            // Moves one step toward the end of the active table, for example 500 to 1000 nV. The
            // bound is checked against the active table's length, so the last entry stays put.
            if (_scalingFactorIndex < (IsEmgScalingSelected ? ScalingFactors10TimesEmgScaled.Length : ScalingFactorsInNanoVolt.Length) - 1)
            {
               _scalingFactorIndex++;
            }

            ScalingFactor = IsEmgScalingSelected ? ScalingFactors10TimesEmgScaled[_scalingFactorIndex] : ScalingFactorsInNanoVolt[_scalingFactorIndex];

            ApplyScalingFactor();
            VempTraceSortOption = VempTraceSortOption;
         }
         catch (System.Exception e)
         {
            Logger.Error(e, "Failure while decreasing scale factor");
         }
      }

      private void ApplyScalingFactor()
      {
         for (int index = 0; index < 2; index++)
         {
            // An ear is skipped unless both its single and weighted dictionaries exist, which is
            // the case only for ears loaded in LoadTest.
            if (UiVempTraces[index] != null && UiWeightedVempTraces[index] != null)
            {
               // Only the trace set the current mode displays is rebuilt, weighted or single. The
               // other set keeps series built with the old factor until a re-sort recreates them.
               if (_vempTraceSortOption == VempTraceSortOption.WeightedAverage || _vempTraceSortOption == VempTraceSortOption.CustomizedWeightedAverageTraces)
               {
                  // display of average traces
                  foreach (UiVempTrace uiWeightedVempTrace in UiWeightedVempTraces[index].Values)
                  {
                     WeightedUiVempTrace weightedUiVempTrace = uiWeightedVempTrace as WeightedUiVempTrace;

                     if (weightedUiVempTrace != null)
                     {
                        uiWeightedVempTrace.ZoomFactor      = ScalingFactor;
                        int                 plotStart       = _vempChartDataProviderService.GetVempTracePlotStart(_testEntities[index].PlotStart);
                        int                 plotEnd         = _vempChartDataProviderService.GetVempTracePlotEnd((_testEntities[index].PlotStart), (_testEntities[index])?.PlotEnd, weightedUiVempTrace?.WeightedData?.Length);
                        // Customized modes skip automatic placement, so GetYPosition receives the
                        // saved and temporary Y positions together with the computed one, and the
                        // last is 0 when missing.
                        bool                skipAutoScaling = _vempTraceSortOption == VempTraceSortOption.CustomizedVempTraces || _vempTraceSortOption == VempTraceSortOption.CustomizedWeightedAverageTraces;
                        double              yPosition       = _vempChartDataProviderService.GetYPosition(skipAutoScaling, weightedUiVempTrace.YPositionSaved, weightedUiVempTrace.YPositionTemporary, weightedUiVempTrace.YPositionAutomaticCalculation ?? 0);

                        // The series name combines stimulus level, frequency and ear index, so the
                        // same stimulus in the two ears gets distinct names.
                        Series              series          = _vempChartDataProviderService.GetWeightedVempTraceSeries($"vempWeightedTraceSeries{weightedUiVempTrace.StimulusLevel}_{weightedUiVempTrace.StimulusFrequency}_{index}",
                                                                                                                       weightedUiVempTrace.WeightedData, 
                                                                                                                       weightedUiVempTrace.AverageWeightSum, plotStart, plotEnd, yPosition, _scalingFactor, 
                                                                                                                       weightedUiVempTrace.MyogenicScaler, uiWeightedVempTrace.StimulusFrequency,
                                                                                                                       out TextAnnotation labelAnnotation);
                        
                        // Recomputed for every trace, with inputs that do not change inside the
                        // loop.
                        ScalingDataSeries[index]                     = _vempChartDataProviderService.CreateScaleBarSeries(AxisXMax - 1, IsEmgScalingSelected, ScalingFactor);

                        weightedUiVempTrace.VempTraceSeries = series;
                        weightedUiVempTrace.LabelAnnotation = labelAnnotation;
                     }
                  }
               }
               else
               {
                  // trace display
                  int axPeakMarkerXbasedMax                          = VempChartDataProviderService.MaxPeakMarkerXValue(new List<int>(UiVempTraces[index].Keys), UiVempTraces[index]);
                  foreach (UiVempTrace uiVempTrace in UiVempTraces[index].Values)
                  {
                     if (uiVempTrace != null)
                     {
                        uiVempTrace.ZoomFactor = ScalingFactor;
                        int    plotStart       = _vempChartDataProviderService.GetVempTracePlotStart(_testEntities[index].PlotStart);
                        int    plotEnd         = _vempChartDataProviderService.GetVempTracePlotEnd((_testEntities[index].PlotStart), (_testEntities[index])?.PlotEnd, uiVempTrace?.VempTraceRawData?.Length);
                        // The plot end is stretched to the largest peak-marker X of the ear, so
                        // markers beyond the data range stay on the chart.
                        plotEnd                = Math.Max(axPeakMarkerXbasedMax, plotEnd);
                        bool   skipAutoScaling = _vempTraceSortOption == VempTraceSortOption.CustomizedVempTraces || _vempTraceSortOption == VempTraceSortOption.CustomizedWeightedAverageTraces;
                        double yPosition       = _vempChartDataProviderService.GetYPosition(skipAutoScaling, uiVempTrace.YPositionSaved, uiVempTrace.YPositionTemporary, uiVempTrace.YPositionAutomaticCalculation ?? 0);

                        Series series          = _vempChartDataProviderService.GetVempTraceSeries(uiVempTrace, plotStart, plotEnd, yPosition,
                                                                                                 uiVempTrace.LabelAnnotation != null, _vempChartDataProviderService.GetSeriesColor(_testEntities[index].EEar, _testEntities[index].TestTypeCode, UiVempTraces[index].Values.Count),
                                                                                                 true, out int[] peakMarkerIndices, out TextAnnotation labelAnnotation);

                        // Copies visibility from the old series, so a hidden trace stays hidden
                        // after rebuilding. This reads the old series and expects one to exist
                        // from an earlier chart load.
                        series.Enabled = uiVempTrace.VempTraceSeries.Enabled;
                        ScalingDataSeries[index] = _vempChartDataProviderService.CreateScaleBarSeries(AxisXMax - 1, IsEmgScalingSelected, ScalingFactor);

                        uiVempTrace.VempTraceSeries  = series;
                        uiVempTrace.LabelAnnotation  = labelAnnotation;
                        uiVempTrace.PeakMarkerIndices = peakMarkerIndices;
                     }
                  }
               }
            }
         }

         HighlightedVempTraceNumber = _highlightedVempTraceNumber;
         IsDataUnsaved              = true;
      }

      private bool IsToggleEmgScalingForVempTraceAvailable(object obj)
      {
         return true;
      }

      private void ToggleEmgScalingForVempTrace(object obj)
      {
         // Swaps the current and the stored factor. For example, 500 nV becomes EMG 4, and the
         // next toggle brings 500 back. The ScalingFactor setter then finds the index in the new
         // table.
         int currentScalingFactor = ScalingFactor;
         ScalingFactor            = AnotherScalingFactor;
         AnotherScalingFactor     = currentScalingFactor;

         // Sets the new factor on every trace of both ears before the series are rebuilt,
         // re-averaged and re-sorted, so each step works with the new factor.
         ChangeScalingFactorsForAllVempTraces(ScalingFactor);
         ApplyScalingFactor();
         UpdateWeightedAverateVempTraces();
         ChangeVempTraceSorting(VempTraceSortOption);

         UiDetailData             = _vempDetailDataProviderService.Get(_testEntities, _uiVempTraces, HighlightedVempTraceNumber, false, false);

         NotifyPropertyChanged("UiVempTraces");
         NotifyPropertyChanged("IsEmgScalingSelected");
      }

      /// <summary>
      /// Updates the zoom factor on all single and weighted traces of both ears. Null slots and
      /// null entries are skipped.
      /// </summary>
      private void ChangeScalingFactorsForAllVempTraces(int zoomFactor)
      {
         for (int index = 0; index < 2; index++)
         {
            if (UiVempTraces[index] != null)
            {
               if (UiVempTraces[index]?.Any() == true)
               {
                  foreach (KeyValuePair<int, UiVempTrace> uiVempTrace in UiVempTraces[index])
                  {
                     if (uiVempTrace.Value != null)
                     {
                        uiVempTrace.Value.ZoomFactor = zoomFactor;
                     }
                  }
               }
            }

            if (UiWeightedVempTraces[index] != null)
            {
               if (UiWeightedVempTraces[index]?.Any() == true)
               {
                  foreach (KeyValuePair<int, UiVempTrace> weightedVempTrace in UiWeightedVempTraces[index])
                  {
                     if (weightedVempTrace.Value != null)
                     {
                        weightedVempTrace.Value.ZoomFactor = zoomFactor;
                     }
                  }
               }
            }
         }
      }

      private void UpdateWeightedAverateVempTraces()
      {
         for (int index = 0; index < 2; index++)
         {
            _uiVempTraceDataCreationService.CreateWeightedAverageVempTraces(TestEntities[index],  UiVempTraces[index]?.Values, AxisXMax, VempTraceSortOption == VempTraceSortOption.CustomizedWeightedAverageTraces);
         }
      }

      private bool IsToggleFrequencyModeAvailable(object obj)
      {
         return true;
      }

      /// <summary>
      /// Toggles sound field muting of building correction filters / digital filters mode
      /// </summary>
      private void ToggleFrequencyMode(object obj)
      {
         // The new state is computed from the current one, and the sort option self-assignment
         // raises the sort flags so the chart redraws.
         bool isFrequencyMode  = !IsFrequencyMode;
         ChangeFrequencyModeActivation(isFrequencyMode);

         IsFrequencyMode       = isFrequencyMode;

         VempTraceSortOption   = VempTraceSortOption;

         UiDetailData          = _vempDetailDataProviderService.Get(_testEntities, _uiVempTraces, HighlightedVempTraceNumber, false, false);

         NotifyPropertyChanged("UiVempTraces");
      }

      private void ChangeFrequencyModeActivation(bool isActive)
      {
      }

      private bool IsChangeNormAreaAvailable(object obj)
      {
         return true;
      }

      private void ChangeNormArea(object obj)
      {
         // The parameter must be a tuple of title and range, otherwise the cast throws. A title
         // containing lowercase "p1" sets the P1 range, one containing "n1" sets the N1 range, and
         // any other title changes nothing.
         string Title                  = ((Tuple<string, double[]>)obj).Item1;
         double[] Range                = ((Tuple<string, double[]>)obj).Item2;

         if (Title.Contains("p1"))
         {
            NormAreaP1Range = Range;
         }
         else if (Title.Contains("n1"))
         {
            NormAreaN1Range = Range;
         }

         // Raised so views bound to the traces redraw with the new norm area.
         NotifyPropertyChanged("UiVempTraces");
      }

      private bool IsToggleNormAreaAvailable(object obj)
      {
         return true;
      }

      private void ToggleNormArea(object obj)
      {
         string Title                  = ((Tuple<string, bool>)obj).Item1;
         bool isNorm                   = ((Tuple<string, bool>)obj).Item2;

         // The match is case-sensitive and looks for uppercase "P1" or "N1". A title with neither
         // leaves both flags unchanged.
         if (Title.Contains("P1"))
         {
            IsNormAreaP1 = isNorm;
         }
         else if (Title.Contains("N1"))
         {
            IsNormAreaN1 = isNorm;
         }

         NotifyPropertyChanged("UiVempTraces");
      }

      private bool IsChangeVempTraceSortingAvailable(object obj)
      {
         VempTraceSortOption vempTraceSortOption;

         // Parses the parameter's text as the enum. Both a member name such as "Overlapped" and
         // the enum value itself pass, and a null parameter makes the command unavailable.
         return Enum.TryParse(obj?.ToString(), out vempTraceSortOption);
      }

      /// <summary>
      /// Changes sorting to sort mode ordered by stimulus level, 
      /// ordered chronologically, weighted by stimulus level or 
      /// overlapped and ordered by stimulus level
      /// </summary>
      private void ChangeVempTraceSorting(object obj)
      {
         try
         {
            VempTraceSortOption              vempTraceSortOption;

            if (!Enum.TryParse(obj.ToString(), out vempTraceSortOption))
            {
               return;
            }

            var vempTraces                   = UiVempTraces;
            var weightedVempTraces           = UiWeightedVempTraces;

            #region Save Custom Y positions for Y positions on

            // When leaving a customized mode, the current trace positions are written into the
            // test entities first, so switching back later can restore them.
            if (_vempTraceSortOption == VempTraceSortOption.CustomizedVempTraces || _vempTraceSortOption == VempTraceSortOption.CustomizedWeightedAverageTraces)
            {
               // get a list of current displayed VempTraces before changing the sort order
               var vempTraceSettings         = _vempViewerSettingsProviderService.GetCurrentViewerBinauralSettings(this);
               for (int index = 0; index < 2; index++)
               {
                  if (TestEntities[index] != null)
                  {
                     _vempViewerSettingsProviderService.UpdateTestInformationSettings(TestEntities[index], vempTraceSettings[index]);
                  }
               }
            }

            #endregion

            for (int index = 0; index < 2; index++)
            {
               // Weighted modes rebuild the averages on every switch. AxisXMax is set from the
               // ear's PlotEnd, or 200 without one, before it is passed as the point count.
               // LoadVempChartData then recomputes the axis.
               if (vempTraceSortOption == VempTraceSortOption.WeightedAverage || vempTraceSortOption == VempTraceSortOption.CustomizedWeightedAverageTraces)
               {
                  AxisXMax                      = (TestEntities[index]?.PlotEnd) ?? 200;
                  weightedVempTraces[index]     = _uiVempTraceDataCreationService.CreateWeightedAverageVempTraces(TestEntities[index], vempTraces[index]?.Values, AxisXMax, vempTraceSortOption == VempTraceSortOption.CustomizedWeightedAverageTraces);
               }

               LoadVempChartData(_testEntities[index], vempTraces[index], weightedVempTraces[index], vempTraceSortOption);
               ScalingDataSeries[index]         = _vempChartDataProviderService.CreateScaleBarSeries(AxisXMax - 1, IsEmgScalingSelected, ScalingFactor);
            }

            // These are the same arrays that were read at the start, so the two trace setters
            // raise no change. The sort option setter always raises it and drives the redraw.
            UiVempTraces                        = vempTraces;
            UiWeightedVempTraces                = weightedVempTraces;
            VempTraceSortOption                 = vempTraceSortOption;

            // Re-applies the focus so the highlight is translated into the new mode, weighted or
            // single, for the same stimulus.
            if (IsChangeFocusedVempTraceNumberAvailable(_focusedVempTraceNumber))
            {
               ChangeFocusedVempTraceNumber(_focusedVempTraceNumber);
            }

            IsDataUnsaved = true;
         }
         catch (System.Exception e)
         {
            Logger.Error(e, "Failure while changing VEMP sorting");
         }
      }

      private bool IsCreateCustomizedViewAvailable(object obj)
      {
         if (!(PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests) ))
         {
            return false; // do nothing
         }
         if (_vempTraceSortOption == VempTraceSortOption.CustomizedVempTraces
             || _vempTraceSortOption == VempTraceSortOption.CustomizedWeightedAverageTraces)
         {
            return true; // create custom view
         }

         // The view passes an output flag array and an ear index. Without a tuple, a throwaway
         // flag and ear index 0 are used. The flag is set to true when an existing view would be
         // overwritten.
         Tuple<bool[], int> t = obj as Tuple<bool[], int> ?? new Tuple<bool[], int>(new bool[1], 0);
         bool[] mayOverwriteCustomView = t.Item1;
         mayOverwriteCustomView[0] = false;
         var earIndex = t.Item2;

         // Saved positions take priority over temporary ones, and each case shows its own warning.
         // Cancel makes the command unavailable. Availability therefore shows a dialog while it is
         // being checked.
         if (UiVempTraces[earIndex]?.Any(x => x.Value?.YPositionSaved != null) == true || UiWeightedVempTraces[earIndex]?.Any(wt => wt.Value?.YPositionSaved != null) == true)
         {
            mayOverwriteCustomView[0] = true;
            if (DialogService.ShowMessage(PathTestResources.VempViewer_CustomView_OverwriteWarning,
                                             PathTestResources.VempViewer_CustomView_OverwriteWarningWindowTitle, 
                                             DialogButton.OkCancel, DialogImage.Hand)
                == DialogResponse.Cancel)
            {
               return false; // do nothing
            }
         }
         else if (UiVempTraces[earIndex]?.Any(x => x.Value?.YPositionTemporary != null) == true || UiWeightedVempTraces[earIndex]?.Any(wt => wt.Value?.YPositionTemporary != null) == true)
         {
            mayOverwriteCustomView[0] = true;
            if (DialogService.ShowMessage(PathTestResources.VempViewer_CustomView_OverwriteTemporaryViewWarning,
                                             PathTestResources.VempViewer_CustomView_OverwriteWarningWindowTitle, 
                                             DialogButton.OkCancel, DialogImage.Hand)
                == DialogResponse.Cancel)
            {
               return false; // do nothing
            }
         }

         return true; // create new view
      }

      /// <summary>
      /// Create custom VemP trace positions => only applicable for earIndex in UI Chart (0,1)
      /// </summary>
      private void CreateCustomizedView(object obj)
      {
         // Already customized views are kept, so only a switch from a plain mode creates a new
         // custom view.
         if (_vempTraceSortOption == VempTraceSortOption.CustomizedVempTraces
             || _vempTraceSortOption == VempTraceSortOption.CustomizedWeightedAverageTraces)
         {
            return; // no custom view needed
         }

         var earIndex = ((Tuple<bool[], int>) obj).Item2;
         // Clears both single and weighted positions for the given ear, so the new view starts
         // from automatic placement.
         _uiVempTraceDataCreationService.ResetCustomAndSavedPostions(UiVempTraces[earIndex]?.Values); // for both
         _uiVempTraceDataCreationService.ResetCustomAndSavedPostions(UiWeightedVempTraces[earIndex]?.Values); // for both

         // WeightedAverage becomes the customized weighted mode, and every other plain mode
         // becomes CustomizedVempTraces.
         if (_vempTraceSortOption == VempTraceSortOption.WeightedAverage)
         {
            VempTraceSortOption = VempTraceSortOption.CustomizedWeightedAverageTraces;
         }
         else
         {
            VempTraceSortOption = VempTraceSortOption.CustomizedVempTraces;
         }
         IsDataUnsaved = true;
      }

      private bool IsSetPeaksAvailable(object obj)
      {
         // This check looks for the same four-item tuple with ear and trace number that SetPeaks
         // reads.
         return obj is Tuple<int, int, int[], PeakMarkerState[]>;
      }

      /// <summary>
      /// Sets the peak markers as an undoable command of the command manager, so that Revert Last
      /// sets the markers the trace had before again.
      /// </summary>
      private void SetPeaksUndoably(object obj)
      {
         Tuple<int, int, int[], PeakMarkerState[]> args = obj as Tuple<int, int, int[], PeakMarkerState[]>;
         UiVempTrace uiVempTrace;
         // Looks up the trace by dictionary key in the given ear. A missing tuple or key ends the
         // command without adding anything to the undo history.
         if (args == null || !_uiVempTraces[args.Item1].TryGetValue(args.Item2, out uiVempTrace)) { return; }

         // Captures the trace's current marker and flag arrays, so the undo action can pass them
         // back through SetPeaks.
         var previous = Tuple.Create(args.Item1, args.Item2, uiVempTrace.PeakMarkerIndices, uiVempTrace.VempTracePeakValidFlags);
         var command = new ActionCommand(SetPeaks, o => SetPeaks(previous));
         // Executed here first and then added to the command manager, so the history only gets
         // commands that have already run.
         command.Execute(obj);
         CommandManager.Add(command);
      }

      private void SetPeaks(object obj)
      {
         Tuple<int, int, int[], PeakMarkerState[]> args           = obj as Tuple<int, int, int[], PeakMarkerState[]>;
         if (args == null) { return; }

         int                                       earIndex       = args.Item1;
         int                                       traceNumber    = args.Item2;
         int[]                                     peakMarkers    = args.Item3;
         PeakMarkerState[]                         validFlags     = args.Item4;

         UiVempTrace                               uiVempTrace;
         // The trace number is a dictionary key within the ear slot, not the encoded number the
         // focus commands use.
         if (!_uiVempTraces[earIndex].TryGetValue(traceNumber, out uiVempTrace))
         { return; }

         uiVempTrace.VempTracePeakValidFlags                      = validFlags;
         uiVempTrace.PeakMarkerIndices                            = peakMarkers;

         int                                       plotStart      = uiVempTrace.PlotStart;
         int                                       peakMarkerCount= peakMarkers.Length;
         // Each marker's series index is converted to milliseconds relative to the trace's plot
         // start before being stored as a peak time.
         int[]                                     peakMarkerMs   = new int[peakMarkerCount];

         for (int j = 0; j < peakMarkerCount; j++)
         {
            peakMarkerMs[j] = VempTestHelper.ConvertSeriesIndexToPeakMs(peakMarkers[j], plotStart);
         }

         // Copies into the trace's existing peak array, which must hold at least as many entries
         // as there are markers, or Array.Copy throws.
         Array.Copy(peakMarkerMs, uiVempTrace.VempTracePeaks, peakMarkerCount);

         // Rebuilt so the details window shows the new peak values.
         UiDetailData                                             = _vempDetailDataProviderService.Get(_testEntities, _uiVempTraces, HighlightedVempTraceNumber, false, false);

         IsDataUnsaved                                            = true;

         NotifyPropertyChanged("UiVempTraces");
      }

      private bool IsTogglePeakAvailable(object obj)
      {
         Tuple<int, int, int> args = obj as Tuple<int, int, int>;
         // Trace and peak numbers must be non-negative. The ear index is not checked here.
         return args != null && args.Item2 >= 0 && args.Item3 >= 0;
      }

      private void TogglePeak(object obj)
      {
         Tuple<int, int, int>       args        = obj as Tuple<int, int, int>;
         if (args == null) { return; }

         int                        earIndex    = args.Item1;
         int                        traceNumber = args.Item2;
         int                        peakNumber  = args.Item3;

         UiVempTrace                uiVempTrace;
         if (!_uiVempTraces[earIndex].TryGetValue(traceNumber, out uiVempTrace))
         { return; }

         // The flag array is changed in place, so every holder of this array sees the new state.
         PeakMarkerState[]          validFlags  = uiVempTrace.VempTracePeakValidFlags;
         // Each call flips only between Active and Inactive. Any other state becomes Active.
         PeakMarkerState            newFlagState= validFlags[peakNumber] == PeakMarkerState.Active ? PeakMarkerState.Inactive : PeakMarkerState.Active;

         validFlags[peakNumber]                 = newFlagState;

         PeakMarkerMode             markerMode  = uiVempTrace.MarkerMode;
         // The marker index selects the chart point that gets the new marker appearance in the
         // current marker mode.
         int                        markerIndex = uiVempTrace.PeakMarkerIndices[peakNumber];


         VempChartDataProviderService.SetPeakMarker(uiVempTrace.VempTraceSeries.Points[markerIndex], peakNumber, newFlagState, true, markerMode);

         UiDetailData               = _vempDetailDataProviderService.Get(_testEntities, UiVempTraces, HighlightedVempTraceNumber, false, false);

         IsDataUnsaved              = true;

         NotifyPropertyChanged("UiVempTraces");
      }

      #endregion
   }
}
