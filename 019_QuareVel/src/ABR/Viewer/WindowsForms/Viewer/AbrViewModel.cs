/*
 * Drives the ABR test viewer. LoadTest turns a stored test into two trace dictionaries: single
 * traces, and weighted averages grouped by stimulus level. It builds chart series for the active
 * sort option and attaches the chosen norm area set to the traces. Commands then change scaling,
 * visibility, focus and highlight, labels, styles, norm area waves and Jewett markers on those
 * shared dictionaries, and most of them set IsDataUnsaved. Save writes a settings snapshot into
 * the test entity before the base save. Several methods assign AbrTraceSortOption or
 * HighlightedAbrTraceNumber to their own value, because those setters always raise notifications
 * and that makes the view redraw.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Input;
using ICommand = System.Windows.Input.ICommand;
using QuareVel.Abr.Contracts.Service;
using QuareVel.Abr.Contracts.Service.Layout;
using QuareVel.Abr.Model;
using QuareVel.Abr.Model.NormArea;
using QuareVel.Abr.Service;
using QuareVel.Abr.Service.Layout;
using QuareVel.Abr.Viewer.WindowsForms.Services;
using QuareVel.Abr.Viewer.WindowsForms.Viewer.AbrDetailsViewer;
using QuareVel.AbrQuick;
using QuareVel.AbrQuick.PersistenceLayer;
using QuareVel.AbrQuick.Viewer.WindowsForms.Viewer;
using QuareVel.AudiologyTest;
using QuareVel.Automaton.Command;
using QuareVel.DataPersistence;
using QuareVel.Infrastructure.Model;
using QuareVel.Logging;
using QuareVel.Permission;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.Properties;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.Tap;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;

namespace QuareVel.Abr.Viewer.WindowsForms.Viewer
{
    /// <summary>
    /// Specialises the generic test view model for ABR quick test entities and their persistence
    /// context; the base class supplies Context, CommandManager, LoadTest and Save.
    /// </summary>
    public class AbrViewModel : TestViewModel<AbrQuickTestInformation, IAbrQuickTestInformationContext>
    {
        #region Fields

        /// <summary>
        /// The factory layout service supplies the default docking layout used by ResetLayout,
        /// while the layout service below reads and writes the stored per-test-type layout.
        /// </summary>
        private readonly IProvideAbrViewerDockLayoutFactoryDataService _factoryDockLayoutDataProviderService;
        private readonly IProvideAbrViewerDockLayoutService _dockLayoutDataProviderService;
        /// <summary>
        /// One chart data provider instance is shared: the constructor also hands it to
        /// _abrNormAreaInjectionService, so norm area series and trace series come from the same
        /// provider.
        /// </summary>
        private readonly AbrChartDataProviderService _abrChartDataProviderService;
        private readonly UiAbrTraceDataCreationService _uiAbrTraceDataCreationService;
        private readonly AbrDetailDataProviderService _abrDetailDataProviderService;
        private readonly IProvideAbrNormAreaService _normAreaProviderService;
        private readonly IProvideNormAreaPatientTypeService _normAreaPatientTypesProviderService;
        private readonly AbrViewerSettingsProviderService _abrViewerSettingsProviderService;
        /// <summary>
        /// Not injected: the constructor creates it around the injected chart data provider.
        /// </summary>
        private readonly AbrNormAreaInjectionService _abrNormAreaInjectionService;

        /// <summary>
        /// Filled in LoadTest only for tests that qualify for norm areas; otherwise it keeps
        /// whatever value it had.
        /// </summary>
        private ObservableCollection<NameValueObject<string, NormAreaPatientType>> _patientTypes;
        /// <summary>
        /// Maps a norm area series key (Item1) to an ABR wave number (Item2): key 0 is wave 1, key
        /// 1 is wave 3 and key 2 is wave 5. ChangeNormAreaVisibilityForAbrTrace uses it to find the
        /// series of a wave in a trace's NormAreaSeries.
        /// </summary>
        private readonly List<Tuple<int, int>> _waveNumbers;

        /// <summary>
        /// Gates SaveCommand; LoadTest and Save clear it, and the editing commands set it.
        /// </summary>
        private bool _isDataUnsaved;

        private AbrQuickTestInformation _testEntity;

        /// <summary>
        /// Lookups by key use the trace number passed in command tuples, and key 2 is treated as
        /// the ECochG trace; focus and highlight code searches the values by TraceNumber instead.
        /// </summary>
        private Dictionary<int, UiAbrTrace> _uiAbrTraces;
        /// <summary>
        /// Weighted traces; SetAbrTraceNumberVisible stores a rebuilt entry under its
        /// StimulusLevel.
        /// </summary>
        private Dictionary<int, UiAbrTrace> _uiWeightedAbrTraces;

        /// <summary>
        /// Rebuilt from AxisXMax - 1 and the current ScalingFactor whenever the chart is loaded,
        /// the sorting changes or the scaling factor changes.
        /// </summary>
        private IEnumerable<Series> _scalingDataSeries;

        /// <summary>
        /// In the weighted modes focus and highlight diverge: focus names a single trace, while
        /// highlight names the weighted trace with the same stimulus level.
        /// </summary>
        private int? _focusedAbrTraceNumber;
        private int? _highlightedAbrTraceNumber;

        private AbrTraceSortOption _chartStyle;
        /// <summary>
        /// Holds the nanovolt value shown; _scalingFactorIndex is its position in
        /// ScalingFactorsInNanoVolt, and the two stay in step only when the value appears in that
        /// array.
        /// </summary>
        private int _scalingFactor;
        private int _scalingFactorIndex;
        /// <summary>
        /// Ascending steps. IndexOf200nV (2) and IndexOf500nV (5) are positions in this array:
        /// element 2 is 200 and element 5 is 500.
        /// </summary>
        public readonly int[] ScalingFactorsInNanoVolt;
        public readonly int IndexOf200nV;
        public readonly int IndexOf500nV;

        private bool _isNormAreaWave1Selected;
        private bool _isNormAreaWave3Selected;
        private bool _isNormAreaWave5Selected;
        private NormAreaSet _selectedNormAreaSet;
        private NameValueObject<string, NormAreaPatientType> _selectedNormAreaPatientType;
        private AbrTraceSortOption _abrTraceSortOption;
        private ObservableCollection<AbrDetailsUiData> _uiDetailData;
        /// <summary>
        /// Raw docking layout bytes, passed in and out of the layout services unchanged.
        /// </summary>
        private byte[] _docKLayoutData;

        public IDialogService DialogService { get; private set; }

        #endregion

        #region Properties

        /// <summary>
        /// The equality guard stops a reload of the same entity instance from raising a second
        /// notification.
        /// </summary>
        public override AbrQuickTestInformation TestEntity
        {
            get { return _testEntity; }
            set
            {
                if (Equals(value, _testEntity)) return;
                _testEntity = value;
                NotifyPropertyChanged(nameof(TestEntity));
            }
        }

        public bool IsDataUnsaved
        {
            get { return _isDataUnsaved; }
            set
            {
                if (value == _isDataUnsaved) return;
                _isDataUnsaved = value;
                NotifyPropertyChanged(nameof(IsDataUnsaved));
            }
        }

        /// <summary>
        /// The four axis bounds are set only by LoadAbrChartData and raise no change notification
        /// of their own.
        /// </summary>
        public int AxisXMax { get; private set; }

        public int AxisXMin { get; private set; }

        public int AxisYMax { get; private set; }

        public int AxisYMin { get; private set; }

        /// <summary>
        /// The setter skips notification when the same dictionary instance is assigned, so code
        /// that edits the dictionary in place must raise the notification itself, as SetJewetts and
        /// ToggleJewett do.
        /// </summary>
        public Dictionary<int, UiAbrTrace> UiAbrTraces
        {
            get { return _uiAbrTraces; }
            set
            {
                if (Equals(value, _uiAbrTraces)) return;
                _uiAbrTraces = value;
                NotifyPropertyChanged(nameof(UiAbrTraces));
            }
        }

        public Dictionary<int, UiAbrTrace> UiWeightedAbrTraces
        {
            get { return _uiWeightedAbrTraces; }
            set
            {
                if (Equals(value, _uiWeightedAbrTraces)) return;
                _uiWeightedAbrTraces = value;
                NotifyPropertyChanged(nameof(UiWeightedAbrTraces));
            }
        }

        public IEnumerable<Series> ScalingDataSeries
        {
            get { return _scalingDataSeries; }
            set
            {
                if (Equals(value, _scalingDataSeries)) return;
                _scalingDataSeries = value;
                NotifyPropertyChanged(nameof(ScalingDataSeries));
            }
        }

        /// <summary>
        /// Unlike most setters here, this one has no equality guard, so assigning the current value
        /// still notifies the view.
        /// </summary>
        public int? FocusedAbrTraceNumber
        {
            get { return _focusedAbrTraceNumber; }
            set
            {
                _focusedAbrTraceNumber = value;
                NotifyPropertyChanged(nameof(FocusedAbrTraceNumber));
            }
        }

        /// <summary>
        /// Also unguarded; ApplyScalingFactor assigns the current value back to force the view to
        /// reapply the highlight to the newly built series.
        /// </summary>
        public int? HighlightedAbrTraceNumber
        {
            get { return _highlightedAbrTraceNumber; }
            set
            {
                _highlightedAbrTraceNumber = value;
                NotifyPropertyChanged(nameof(HighlightedAbrTraceNumber));
            }
        }

        public AbrTraceSortOption ChartStlye
        {
            get { return _chartStyle; }
            set
            {
                if (Equals(value, _chartStyle)) return;
                _chartStyle = value;
                NotifyPropertyChanged(nameof(ChartStlye));
            }
        }

        /// <summary>
        /// The value is stored even when it is not in ScalingFactorsInNanoVolt. In that case the
        /// index keeps its old position: setting 250 shows "250 nv", while the step commands move
        /// from the previous index.
        /// </summary>
        public int ScalingFactor
        {
            get { return _scalingFactor; }
            set
            {
                _scalingFactor = value;

                try
                {
                    int scalingFactorIndex = Array.FindIndex(ScalingFactorsInNanoVolt, i => i == _scalingFactor);
                    if (scalingFactorIndex >= 0)
                        _scalingFactorIndex = scalingFactorIndex;
                }
                catch (System.Exception exception)
                {
                    Logger.Error(exception, "Failure while setting ABR trace scaling factor.");
                }

                NotifyPropertyChanged(nameof(ScalingFactor));
                // ScalingFactorText is computed, so it needs its own notification to refresh
                // together with ScalingFactor.
                NotifyPropertyChanged(nameof(ScalingFactorText));
            }
        }

        /// <summary>
        /// For example, a factor of 500 gives "500 nv".
        /// </summary>
        public string ScalingFactorText => string.Format("{0} nv", _scalingFactor);

        /// <summary>
        /// The three wave flags have private setters: LoadTest seeds them from the viewer settings
        /// and ToggleNormAreaForAbrTrace flips them through SetNormAreaWaveSelected.
        /// </summary>
        public bool IsNormAreaWave1Selected
        {
            get { return _isNormAreaWave1Selected; }
            private set
            {
                if (value == _isNormAreaWave1Selected) return;
                _isNormAreaWave1Selected = value;
                NotifyPropertyChanged(nameof(IsNormAreaWave1Selected));
            }
        }

        public bool IsNormAreaWave3Selected
        {
            get { return _isNormAreaWave3Selected; }
            private set
            {
                if (value == _isNormAreaWave3Selected) return;
                _isNormAreaWave3Selected = value;
                NotifyPropertyChanged(nameof(IsNormAreaWave3Selected));
            }
        }

        public bool IsNormAreaWave5Selected
        {
            get { return _isNormAreaWave5Selected; }
            private set
            {
                if (value == _isNormAreaWave5Selected) return;
                _isNormAreaWave5Selected = value;
                NotifyPropertyChanged(nameof(IsNormAreaWave5Selected));
            }
        }

        public NormAreaSet SelectedNormAreaSet
        {
            get { return _selectedNormAreaSet; }
            private set
            {
                if (Equals(value, _selectedNormAreaSet)) return;
                _selectedNormAreaSet = value;
                NotifyPropertyChanged(nameof(SelectedNormAreaSet));
            }
        }

        /// <summary>
        /// Assigned in LoadTest and raises no notification, so the view reads it when PatientTypes
        /// or SelectedNormAreaSet change.
        /// </summary>
        public ObservableCollection<NormAreaSet> AvailableNormAreas { get; private set; }

        public ObservableCollection<NameValueObject<string, NormAreaPatientType>> PatientTypes
        {
            get { return _patientTypes; }
            private set
            {
                if (Equals(value, _patientTypes)) return;
                _patientTypes = value;
                NotifyPropertyChanged(nameof(PatientTypes));
            }
        }

        public NameValueObject<string, NormAreaPatientType> SelectedNormAreaPatientType
        {
            get { return _selectedNormAreaPatientType; }
            set
            {
                if (value == _selectedNormAreaPatientType) return;
                _selectedNormAreaPatientType = value;
                NotifyPropertyChanged(nameof(SelectedNormAreaPatientType));
            }
        }

        /// <summary>
        /// Reads _testEntity without a null check, so it expects a loaded test. The text is built
        /// only for ECochG tests that have a non-null trace under key 2; it is the SP, AP and SP/AP
        /// marker texts separated by two spaces, and every other case gives an empty string.
        /// </summary>
        public string EcgInfo
        {
            get
            {
                if (_testEntity.IsECochG && _uiAbrTraces != null && _uiAbrTraces.TryGetValue(2, out UiAbrTrace ecgTrace) && ecgTrace != null)
                {
                    var apAmp = ecgTrace.EcochgApMarkerAmplitude;
                    var spAmp = ecgTrace.EcochgSpMarkerAmplitude;
                    var spText = AbrQuickTestHelper.SpMarkerText(spAmp);
                    var apText = AbrQuickTestHelper.ApMarkerText(apAmp);
                    var spapText = AbrQuickTestHelper.SpApMarkerText(spAmp, apAmp);
                    return string.Format("{0}  {1}  {2}", spText, apText, spapText);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// The six Is...Active flags are derived from _abrTraceSortOption and are notified only
        /// through the AbrTraceSortOption setter.
        /// </summary>
        public bool IsAbrTraceOrderingByTimeActive => _abrTraceSortOption == AbrTraceSortOption.Chronologically;

        public bool IsAbrTraceOrderingByStimulusLevelActive => _abrTraceSortOption == AbrTraceSortOption.ByStimulusLevel;

        public bool IsAbrTraceOrderingOverlappedActive => _abrTraceSortOption == AbrTraceSortOption.Overlapped;

        public bool IsAbrTraceOrderingWeightedActive => _abrTraceSortOption == AbrTraceSortOption.WeightedAverage;

        public bool IsAbrTraceOrderingCustomizedAbrTraces => _abrTraceSortOption == AbrTraceSortOption.CustomizedAbrTraces;

        public bool IsAbrTraceOrderingCustomizedWeightedAverageTraces => _abrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces;

        /// <summary>
        /// The setter has no equality guard and notifies the option together with all six derived
        /// flags. Assigning the property to itself is the refresh signal that the scaling,
        /// visibility and customized view code rely on.
        /// </summary>
        public AbrTraceSortOption AbrTraceSortOption
        {
            get { return _abrTraceSortOption; }
            set
            {
                _abrTraceSortOption = value;

                NotifyPropertyChanged(nameof(AbrTraceSortOption));
                NotifyPropertyChanged(nameof(IsAbrTraceOrderingByTimeActive));
                NotifyPropertyChanged(nameof(IsAbrTraceOrderingByStimulusLevelActive));
                NotifyPropertyChanged(nameof(IsAbrTraceOrderingWeightedActive));
                NotifyPropertyChanged(nameof(IsAbrTraceOrderingOverlappedActive));
                NotifyPropertyChanged(nameof(IsAbrTraceOrderingCustomizedAbrTraces));
                NotifyPropertyChanged(nameof(IsAbrTraceOrderingCustomizedWeightedAverageTraces));
            }
        }

        public ObservableCollection<AbrDetailsUiData> UiDetailData
        {
            get { return _uiDetailData; }
            set
            {
                if (Equals(value, _uiDetailData)) return;
                _uiDetailData = value;
                NotifyPropertyChanged(nameof(UiDetailData));
            }
        }

        /// <summary>
        /// The guard compares array references, so a new array with the same bytes still notifies.
        /// </summary>
        public byte[] DockLayoutData
        {
            get { return _docKLayoutData; }
            private set
            {
                if (value == _docKLayoutData) return;
                _docKLayoutData = value;
                NotifyPropertyChanged(nameof(DockLayoutData));
            }
        }

        /// <summary>
        /// Each read builds a fresh settings snapshot from the current view model state through
        /// Store(this); it is null only when the provider field is null.
        /// </summary>
        public AbrViewerSettings ViewerSettings => _abrViewerSettingsProviderService?.Store(this);
        #endregion

        #region Commands

        private ICommand _changeFocusedAbrTraceNumberCommand;

        /// <summary>
        /// Every command is created on first access and cached, so the view always binds to the
        /// same instance.
        /// </summary>
        public ICommand ChangeFocusedAbrTraceNumberCommand => _changeFocusedAbrTraceNumberCommand ?? (_changeFocusedAbrTraceNumberCommand = new RelayCommand(ChangeFocusedAbrTraceNumber, IsChangeFocusedAbrTraceNumberAvailable));

        private ICommand _changeHighlightAbrTraceNumberCommand;

        public ICommand ChangeHighlightedAbrTraceNumberCommand => _changeHighlightAbrTraceNumberCommand ?? (_changeHighlightAbrTraceNumberCommand = new RelayCommand(ChangeHighlightedAbrTraceNumber, IsChangeHighlightedAbrTraceNumberAvailable));

        private ICommand _setAbrTraceNumberVisibleCommand;

        public ICommand SetAbrTraceNumberVisibleCommand => _setAbrTraceNumberVisibleCommand ?? (_setAbrTraceNumberVisibleCommand = new RelayCommand(SetAbrTraceNumberVisible, IsSetAbrTraceNumberVisibleAvailable));

        private ICommand _toggleNormAreaForAbrTracesCommand;

        public ICommand ToggleNormAreaForAbrTracesCommand => _toggleNormAreaForAbrTracesCommand ?? (_toggleNormAreaForAbrTracesCommand = new RelayCommand(ToggleNormAreaForAbrTrace, IsToggleNormAreaForAbrTraceAvailable));

        private ICommand _changeNormAreaCommand;

        public ICommand ChangeNormAreaCommand => _changeNormAreaCommand ?? (_changeNormAreaCommand = new RelayCommand(ChangeNormAreaSetByPatientType, IsChangeNormAreaSetByPatientTypeAvailable));

        private ICommand _increaseScalingFactorCommand;

        public ICommand IncreaseScalingFactorCommand => _increaseScalingFactorCommand ?? (_increaseScalingFactorCommand = new RelayCommand(IncreaseScalingFactor, IsIncreaseScalingFactorAvailable));

        private ICommand _decreaseScalingFactorCommand;

        public ICommand DecreaseScalingFactorCommand => _decreaseScalingFactorCommand ?? (_decreaseScalingFactorCommand = new RelayCommand(DecreaseScalingFactor, IsDecreaseScalingFactorAvailable));

        private ICommand _createNewCustomViewCommand;

        public ICommand CreateNewCustomViewCommand => _createNewCustomViewCommand ?? (_createNewCustomViewCommand = new RelayCommand(CreateCustomizedView, IsCreateCustomizedViewAvailable));

        private ICommand _changeAbrTraceSortingCommand;

        public ICommand ChangeAbrTraceSortingCommand => _changeAbrTraceSortingCommand ?? (_changeAbrTraceSortingCommand = new RelayCommand(ChangeAbrTraceSorting, IsChangeAbrTraceSortingAvailable));

        private ICommand _moveAbrTraceCommand;

        public ICommand MoveAbrTraceCommand => _moveAbrTraceCommand ?? (_moveAbrTraceCommand = new RelayCommand(MoveAbrTrace, IsMoveAbrTraceAvailable));

        private ICommand _setAbrTraceLabelCommand;

        public ICommand SetAbrTraceLabelCommand => _setAbrTraceLabelCommand ?? (_setAbrTraceLabelCommand = new RelayCommand(SetAbrTraceLabel, IsSetAbrTraceLabelAvailable));

        private ICommand _setAbrTraceStyleCommand;

        public ICommand SetAbrTraceStyleCommand => _setAbrTraceStyleCommand ?? (_setAbrTraceStyleCommand = new RelayCommand(SetAbrTraceStyle, IsSetAbrTraceStyleAvailable));

        private ICommand _setJewettsCommand;

        public ICommand SetJewettsCommand => _setJewettsCommand ?? (_setJewettsCommand = new RelayCommand(SetJewettsUndoably, IsSetJewettsAvailable));

        private ICommand _toggleJewettCommand;

        public ICommand ToggleJewettCommand => _toggleJewettCommand ?? (_toggleJewettCommand = new RelayCommand(ToggleJewett, IsToggleJewettAvailable));

        private ICommand _saveTestCommand;
        /// <summary>
        /// Overrides the base save command so that it runs this class's Save and the availability
        /// check that looks at unsaved data.
        /// </summary>
        public override ICommand SaveCommand => _saveTestCommand ?? (_saveTestCommand = new RelayCommand(Save, IsSaveCommandAvailable));

        private ICommand _saveLayoutCommand;

        public ICommand SaveLayoutCommand => _saveLayoutCommand ?? (_saveLayoutCommand = new RelayCommand(SaveLayout, IsSaveLayoutCommandAvailable));

        private ICommand _resetLayoutLayoutCommand;

        public ICommand ResetLayoutCommand => _resetLayoutLayoutCommand ?? (_resetLayoutLayoutCommand = new RelayCommand(ResetLayout, IsResetLayoutCommandAvailable));
        #endregion

        /// <summary>
        /// Parameterless constructor that wires the concrete persistence factories, services and
        /// the shared command manager singleton.
        /// </summary>
        public AbrViewModel()
            : this(new UnitOfWorkFactory<IAbrQuickTestInformationContext>(AbrQuickTestInformationContext.Create),
                   new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                   new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create),
                   new AbrDockingLayoutFactoryDataService(),
                   AbrViewerDockLayoutService.Create(),
                   new AbrChartDataProviderService(),
                   new UiAbrTraceDataCreationService(),
                   new AbrDetailDataProviderService(),
                   StandardNormAreasProviderService.Instance,
                   new NormAreaPatientTypeProviderService(),
                   new AbrViewerSettingsProviderService(),
                   new DialogService(),
                   QuareVel.Automaton.Command.CommandManager.Instance)
        {
        }

        public AbrViewModel(UnitOfWorkFactory<IAbrQuickTestInformationContext> testUnitOfWorkFactory,
                            UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory,
                            UnitOfWorkFactory<IResourceContext> resourceContextFactory,
                            IProvideAbrViewerDockLayoutFactoryDataService factoryDockLayoutDataProviderService,
                            IProvideAbrViewerDockLayoutService dockLayoutDataProviderService,
                            AbrChartDataProviderService abrChartDataProviderService,
                            UiAbrTraceDataCreationService abrTraceDataCreationService,
                            AbrDetailDataProviderService abrDetailDataProviderService,
                            IProvideAbrNormAreaService normAreaProviderService,
                            IProvideNormAreaPatientTypeService normAreaPatientTypesProviderService,
                            AbrViewerSettingsProviderService abrViewerSettingsProviderService,
                            IDialogService dialogService,
                            ICommandManager commandManager)
            : base(testUnitOfWorkFactory, applicationModelContextFactory, resourceContextFactory, commandManager)
        {
            // Only the services this class uses are checked here; the three unit-of-work factories
            // and the command manager go to the base constructor unchecked by this code.
            Contract.Requires<ArgumentNullException>(factoryDockLayoutDataProviderService != null);
            Contract.Requires<ArgumentNullException>(dockLayoutDataProviderService != null);
            Contract.Requires<ArgumentNullException>(abrChartDataProviderService != null);
            Contract.Requires<ArgumentNullException>(abrTraceDataCreationService != null);
            Contract.Requires<ArgumentNullException>(abrDetailDataProviderService != null);
            Contract.Requires<ArgumentNullException>(normAreaProviderService != null);
            Contract.Requires<ArgumentNullException>(normAreaPatientTypesProviderService != null);
            Contract.Requires<ArgumentNullException>(abrViewerSettingsProviderService != null);
            Contract.Requires<ArgumentNullException>(dialogService != null);

            _waveNumbers = new List<Tuple<int, int>>
            {
                new Tuple<int, int>(0, 1),
                new Tuple<int, int>(1, 3),
                new Tuple<int, int>(2, 5)
            };

            ScalingFactorsInNanoVolt = new[] { 100, 150, 200, 300, 400, 500, 750, 1000, 1500, 2000, 3000 };
            IndexOf200nV = 2;
            IndexOf500nV = 5;

            _factoryDockLayoutDataProviderService = factoryDockLayoutDataProviderService;
            _dockLayoutDataProviderService = dockLayoutDataProviderService;
            _abrChartDataProviderService = abrChartDataProviderService;
            _uiAbrTraceDataCreationService = abrTraceDataCreationService;
            _abrDetailDataProviderService = abrDetailDataProviderService;
            _normAreaProviderService = normAreaProviderService;
            _normAreaPatientTypesProviderService = normAreaPatientTypesProviderService;
            // Built here, not injected, so it always works on the same chart provider as the rest
            // of this view model.
            _abrNormAreaInjectionService = new AbrNormAreaInjectionService(_abrChartDataProviderService);
            _abrViewerSettingsProviderService = abrViewerSettingsProviderService;

            DialogService = dialogService;

            //load
            LoadCustomDockingLayoutOrDefault();

            // The layout load just above runs before any test is loaded, so TestEntity is null at
            // that point and the layout service is asked with a null test type code.
            IsDataUnsaved = false;
        }

        /// <summary>
        /// Builds the whole viewer state from a test. The steps run in this order: base load,
        /// layout, settings, norm area choice, Jewett marker check, trace creation, chart series,
        /// norm area injection, detail grid, focus and sort option. A failure in the base load is
        /// only logged, and the rest runs on whatever _testEntity then holds.
        /// </summary>
        protected override void LoadTest(object obj, Action<AbrQuickTestInformation> relationLoader = null)
        {
            try
            {
                base.LoadTest(obj, RefreshNavigationProperties); //overwrite unsaved data in session context
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while loading ABR test");
            }

            //update docking layout
            LoadCustomDockingLayoutOrDefault();

            // The settings come from data stored in the test entity, so a test saved earlier
            // restores its sorting, scaling, waves, norm area, labels and styles.
            var abrViewerSettings = _abrViewerSettingsProviderService.CreateSettingsFromTestInformation(_testEntity);

            // The stored sort option is cast straight to the enum without a range check.
            var abrTraceSortOption = (AbrTraceSortOption)abrViewerSettings.AbrTraceSortOption;

            // When no scaling factor is stored, it starts at 500 nV (IndexOf500nV is 5); the
            // setter also moves _scalingFactorIndex to 5.
            ScalingFactor = abrViewerSettings.ScalingFactor ?? ScalingFactorsInNanoVolt[IndexOf500nV];
            IsNormAreaWave1Selected = abrViewerSettings.IsNormAreaWaveSelected(1);
            IsNormAreaWave3Selected = abrViewerSettings.IsNormAreaWaveSelected(3);
            IsNormAreaWave5Selected = abrViewerSettings.IsNormAreaWaveSelected(5);


            NormAreaSet selectedNormArea = null;
            NameValueObject<string, NormAreaPatientType> selectedPatientType = null;
            // Norm areas apply only to tests that have a stimulus type and at least one transducer
            // type and are neither Quick ABR nor ECochG; for other tests, both selections stay
            // null.
            if (TestEntity.StimulusType != null &&
                TestEntity.TransducerTypeList?.Any() == true &&
                TestEntity.IsQuickAbr == false &&
                TestEntity.IsECochG == false)
            {
                PatientTypes = _normAreaPatientTypesProviderService.GetPatientTypes();
                AvailableNormAreas = _normAreaProviderService.GetNormAreas(TestEntity.TransducerTypeList, (AbrStimulusType)TestEntity.StimulusType.Value);

                if (AvailableNormAreas != null &&
                    PatientTypes != null)
                {
                    if (abrViewerSettings.NormAreaId != null)
                    {
                        // A stored norm area id is honoured only if that set is among the areas
                        // available for this transducer and stimulus combination and its patient
                        // type is in the list.
                        selectedNormArea = AvailableNormAreas.FirstOrDefault(n => n.Id == abrViewerSettings.NormAreaId);
                        if (selectedNormArea != null)
                            selectedPatientType =
                                PatientTypes.FirstOrDefault(pt => pt.Value == selectedNormArea.PatientType);
                    }

                    // When no norm area is saved, or the saved id or its patient type cannot be
                    // found, the choice falls back to the test's age group. Any age group outside
                    // the NewBorn..Adult range counts as NewBorn.
                    if (selectedNormArea == null || selectedPatientType == null)
                    {
                        // A null AgeGroup leaves NewBorn.
                        var testPatientType = NormAreaPatientType.NewBorn;

                        if (_testEntity.AgeGroup != null &&
                            _testEntity.AgeGroup >= (int)NormAreaPatientType.NewBorn &&
                            _testEntity.AgeGroup <= (int)NormAreaPatientType.Adult)
                            testPatientType = (NormAreaPatientType)_testEntity.AgeGroup.Value;

                        selectedPatientType = PatientTypes?.FirstOrDefault(pt => pt.Value == testPatientType);
                        // If no available area has the chosen patient type (including when the
                        // patient type itself was not found, so the comparison is against null),
                        // the area with the fixed id is taken; when that is missing too,
                        // selectedNormArea stays null.
                        selectedNormArea = AvailableNormAreas.FirstOrDefault(na => na.PatientType == selectedPatientType?.Value) ??
                                           AvailableNormAreas.FirstOrDefault(na => na.Id == new Guid("04D00072-E88E-43A5-8626-00B1B4A52226"));
                    }
                }
            }

            // The helper may rewrite the latest marker data in the entity; when it reports a
            // change, a warning logs the marker id and firmware version, with 0 when either is
            // unknown.
            var jewettMarker = AbrQuickTestHelper.GetLatestAbrQuickJewettMarker(_testEntity);
            if (AbrQuickTestHelper.FixJewetts(_testEntity, jewettMarker))
            {
                Logger.Warning("Fixed jewett markers {0}, firmware {1}.", jewettMarker?.Id, jewettMarker?.FirmwareVersion ?? 0);
            }

            // Stored per-trace labels and styles are applied while the UI traces are created from
            // the entity and the Jewett marker.
            var uiAbrTraces = _uiAbrTraceDataCreationService.Create(_testEntity, jewettMarker, abrViewerSettings.AbrTraceLabels, abrViewerSettings.AbrTraceStyles);
            // ReSharper disable once PossibleInvalidOperationException
            var maxTraceLength = uiAbrTraces.Values.Max(ut => ut?.AbrTraceRawData?.Length) ?? 0;
            // Weighted averages are always built here from all single traces;
            // ChangeAbrTraceSorting rebuilds them when switching into a weighted mode.
            var uiWeightedAbrTraces = _uiAbrTraceDataCreationService.CreateWeightedAverageAbrTraceData(_testEntity,
                                                                                                       uiAbrTraces.Values,
                                                                                                       maxTraceLength,
                                                                                                       true);

            // This must run before the scaling series below, because it sets AxisXMax, which
            // positions the scaling series.
            LoadAbrChartData(uiAbrTraces, uiWeightedAbrTraces, abrTraceSortOption);

            ScalingDataSeries = _abrChartDataProviderService.CreateScalingSeries(AxisXMax - 1, ScalingFactor);

            // The dictionaries are published only after their chart series exist, so bindings
            // never see traces without series.
            UiAbrTraces = uiAbrTraces;
            UiWeightedAbrTraces = uiWeightedAbrTraces;
            SelectedNormAreaPatientType = selectedPatientType;

            // The norm area is attached to the trace set the chosen mode draws: weighted traces
            // for both weighted modes and single traces for all others.
            switch (abrTraceSortOption)
            {
                case AbrTraceSortOption.WeightedAverage:
                case AbrTraceSortOption.CustomizedWeightedAverageTraces:
                    ChangeNormAreaByNormAreaSet(selectedNormArea, abrTraceSortOption, UiWeightedAbrTraces?.Values);
                    break;
                default:
                    ChangeNormAreaByNormAreaSet(selectedNormArea, abrTraceSortOption, UiAbrTraces?.Values);
                    break;
            }
            // Set after injection, so a view reacting to the change finds the norm area series
            // already attached.
            SelectedNormAreaSet = selectedNormArea;


            UiDetailData = _abrDetailDataProviderService.Get(_testEntity, uiAbrTraces, false, false);

            // Focus starts at trace number 0 when any trace exists and is cleared otherwise.
            FocusedAbrTraceNumber = _uiAbrTraces?.Count > 0 ? 0 : default(int?);

            // Assigned last, so its notifications fire once all traces, series and norm areas are
            // in place.
            AbrTraceSortOption = abrTraceSortOption;

            // Setters called during loading, such as ScalingFactor, leave the test marked as
            // saved.
            IsDataUnsaved = false;
        }

        /// <summary>
        /// Sets the default ranges (x from -24 to 256, y from 0 to 100), then lets the provider
        /// inject series for the chosen mode, widening the x range through the ref arguments. For
        /// example, a final smallest x of -24 gives AxisXMin -26. A sort option with no case keeps
        /// the defaults, so AxisXMin is -26 and AxisXMax is 256.
        /// </summary>
        private void LoadAbrChartData(Dictionary<int, UiAbrTrace> uiAbrTraces, Dictionary<int, UiAbrTrace> uiWeightedAbrTraces, AbrTraceSortOption abrTraceSortOption)
        {
            var smallestXValue = -24;
            var biggestXValue = 256;
            AxisYMin = 0;
            AxisYMax = 100;

            switch (abrTraceSortOption)
            {
                case AbrTraceSortOption.Chronologically:
                    _abrChartDataProviderService.InjectAbrTraceSeriesOrderedChronologically(_testEntity, uiAbrTraces,
                                                                                            _scalingFactor, true, AxisYMax,
                                                                                            ref smallestXValue,
                                                                                            ref biggestXValue);
                    break;
                case AbrTraceSortOption.ByStimulusLevel:
                    _abrChartDataProviderService.InjectAbrTraceSeriesOrderedByStimulusLevel(_testEntity, uiAbrTraces,
                                                                                            false, _scalingFactor, true,
                                                                                            AxisYMax, ref smallestXValue,
                                                                                            ref biggestXValue);
                    break;
                case AbrTraceSortOption.Overlapped:
                    _abrChartDataProviderService.InjectAbrTraceSeriesOverlappedAndOrderedByStimulusLevel(_testEntity, uiAbrTraces,
                                                                                                        _scalingFactor, true, AxisYMax,
                                                                                                        ref smallestXValue,
                                                                                                        ref biggestXValue);
                    break;
                case AbrTraceSortOption.WeightedAverage:
                    _abrChartDataProviderService.InjectAbrWeightedTraceSeriesByStimulusLevel(_testEntity, uiWeightedAbrTraces, false, _scalingFactor, AxisYMax,
                                                                                             ref smallestXValue,
                                                                                             ref biggestXValue);
                    break;
                case AbrTraceSortOption.CustomizedAbrTraces:
                    // The customized single-trace mode uses the same by-level injection as
                    // ByStimulusLevel, with the customized flag set to true.
                    _abrChartDataProviderService.InjectAbrTraceSeriesOrderedByStimulusLevel(_testEntity, uiAbrTraces, true,
                                                                                            _scalingFactor, true, AxisYMax,
                                                                                            ref smallestXValue,
                                                                                            ref biggestXValue);
                    break;
                case AbrTraceSortOption.CustomizedWeightedAverageTraces:
                    // The customized weighted mode passes true where WeightedAverage passes false.
                    _abrChartDataProviderService.InjectAbrWeightedTraceSeriesByStimulusLevel(_testEntity, uiWeightedAbrTraces, true, _scalingFactor, AxisYMax,
                                                                                             ref smallestXValue,
                                                                                             ref biggestXValue);
                    break;
            }

            // The minimum gets a two-unit margin; the maximum is used as provided.
            AxisXMin = smallestXValue - 2;
            AxisXMax = biggestXValue;
        }

        /// <summary>
        /// Passed to the base load as the relation loader: it reloads each Jewett marker entity
        /// from the context, so marker edits made earlier in the session are replaced by stored
        /// values. It does nothing without a context, an entity or markers.
        /// </summary>
        private void RefreshNavigationProperties(AbrQuickTestInformation abrQuickTestInformation)
        {
            if (Context != null &&
                abrQuickTestInformation != null)
            {
                var jewetts = abrQuickTestInformation.AbrQuickJewettMarkers?.Any();

                if (jewetts == true)
                    foreach (var abrQuickJewettMarker in abrQuickTestInformation.AbrQuickJewettMarkers)
                        Context.Refresh<IAbrQuickTestInformationContext, AbrQuickJewettMarker>(abrQuickJewettMarker);

            }
        }

        #region Save

        /// <summary>
        /// Saving needs unsaved changes, a loaded test and the ModifyTests permission.
        /// </summary>
        private bool IsSaveCommandAvailable(object obj)
        {
            return IsDataUnsaved && TestEntity != null &&
                   PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests);
        }

        /// <summary>
        /// The viewer state is written into the entity before the base save, so sorting, scaling,
        /// waves, norm area, labels and styles are persisted with the test.
        /// </summary>
        protected override void Save(object obj)
        {
            if (TestEntity == null) return;

            //get settings
            var abrViewerSettings = _abrViewerSettingsProviderService.Store(this);

            //store to test
            _abrViewerSettingsProviderService.Set(TestEntity, abrViewerSettings);

            base.Save(null);

            IsDataUnsaved = false;
        }

        #endregion

        #region layout

        /// <summary>
        /// The command parameter must be a non-empty byte array holding the layout; after that,
        /// only the permission decides.
        /// </summary>
        private bool IsSaveLayoutCommandAvailable(object obj)
        {
            var docKLayoutData = obj as byte[];
            if (docKLayoutData == null || docKLayoutData.Any() == false)
                return false;

            return PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests);
        }

        /// <summary>
        /// The layout is stored per test type code. DockLayoutData changes only after the service
        /// call succeeds; any exception, including one from a null TestEntity, is logged and the
        /// previous layout is kept.
        /// </summary>
        private void SaveLayout(object obj)
        {
            var docKLayoutData = obj as byte[];
            if (docKLayoutData == null || docKLayoutData.Any() == false)
                return;

            try
            {
                _dockLayoutDataProviderService.SetLayout(TestEntity.TestTypeCode, docKLayoutData);
                DockLayoutData = docKLayoutData;
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Failure while storing docking layout for test viewer");
            }
        }

        /// <summary>
        /// Reads the stored layout for the current test type, or for a null code before a test is
        /// loaded; failures are logged and DockLayoutData keeps its previous value.
        /// </summary>
        private void LoadCustomDockingLayoutOrDefault()
        {
            try
            {
                DockLayoutData = _dockLayoutDataProviderService.GetLayout(TestEntity?.TestTypeCode);
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Failure while restoring docking layout for test viewer");
            }
        }

        private bool IsResetLayoutCommandAvailable(object obj)
        {
            return PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests);
        }

        /// <summary>
        /// Replaces the shown layout with the factory default for the test type but writes nothing
        /// to the layout service; the stored layout changes only through SaveLayout.
        /// </summary>
        private void ResetLayout(object obj)
        {
            DockLayoutData = _factoryDockLayoutDataProviderService.GetLayout(TestEntity.TestTypeCode);
        }
        #endregion

        #region set high/focus

        private bool IsChangeHighlightedAbrTraceNumberAvailable(object obj)
        {
            return obj is int;
        }

        /// <summary>
        /// In the weighted modes the parameter is a weighted trace number: that trace is
        /// highlighted, and the first visible single trace of the same stimulus level gets focus.
        /// Focus stays unchanged when no single trace of that level is visible, and nothing changes
        /// when no weighted trace has the number. In the other modes, highlight and focus both take
        /// the number.
        /// </summary>
        private void ChangeHighlightedAbrTraceNumber(object obj)
        {
            var newAbrTraceNumber = obj as int?;

            if (_abrTraceSortOption == AbrTraceSortOption.WeightedAverage || _abrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces)
            {
                var weightedAbrTrace = UiWeightedAbrTraces.FirstOrDefault(t => t.Value.TraceNumber == newAbrTraceNumber).Value;

                if (weightedAbrTrace == null)
                    return;

                HighlightedAbrTraceNumber = weightedAbrTrace.TraceNumber;
                var singleAbrTrace = UiAbrTraces.Values.FirstOrDefault(uit => uit.StimulusLevel == weightedAbrTrace.StimulusLevel &&
                                                                              uit.IsVisible);


                if (singleAbrTrace != null)
                    FocusedAbrTraceNumber = singleAbrTrace.TraceNumber;
            }
            else
            {
                HighlightedAbrTraceNumber = newAbrTraceNumber;
                FocusedAbrTraceNumber = newAbrTraceNumber;
            }
        }

        private bool IsChangeFocusedAbrTraceNumberAvailable(object obj)
        {
            return obj is int;
        }

        /// <summary>
        /// The reverse of ChangeHighlightedAbrTraceNumber: the parameter is a single trace number.
        /// In the weighted modes the weighted trace with the same stimulus level is highlighted,
        /// and the highlight stays unchanged when there is none. Focus always takes the new number.
        /// </summary>
        private void ChangeFocusedAbrTraceNumber(object obj)
        {
            var newAbrTraceNumber = obj as int?;

            if (_abrTraceSortOption == AbrTraceSortOption.WeightedAverage || _abrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces)
            {
                var uiAbrTrace = UiAbrTraces.Values.FirstOrDefault(uit => uit.TraceNumber == newAbrTraceNumber);

                var weightedAbrTrace = UiWeightedAbrTraces.FirstOrDefault(t => t.Value.StimulusLevel == uiAbrTrace?.StimulusLevel).Value;

                if (weightedAbrTrace != null)
                    HighlightedAbrTraceNumber = weightedAbrTrace.TraceNumber;
                
            }
            else
                HighlightedAbrTraceNumber = newAbrTraceNumber;

            FocusedAbrTraceNumber = newAbrTraceNumber;
        }

        private bool IsSetAbrTraceNumberVisibleAvailable(object obj)
        {
            return FocusedAbrTraceNumber != null;
        }

        /// <summary>
        /// The parameter is cast directly to bool, so a non-bool parameter throws. In the weighted
        /// modes, the visibility of the focused single trace changes, and the weighted trace for
        /// its stimulus level is recomputed and redrawn. In the other modes, only the single trace
        /// is shown or hidden. The test is marked unsaved even when no focused trace is found.
        /// </summary>
        private void SetAbrTraceNumberVisible(object obj)
        {
            var isVisible = (bool)obj;

            if (_abrTraceSortOption == AbrTraceSortOption.WeightedAverage || _abrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces)
            {
                var uiAbrTraces = UiAbrTraces;
                var singleSelectedAbrTrace = uiAbrTraces.FirstOrDefault(t => t.Value.TraceNumber == FocusedAbrTraceNumber).Value;
                if (singleSelectedAbrTrace != null)
                {
                    singleSelectedAbrTrace.IsVisible = isVisible;
                    var correspondingAbrTrace = UiWeightedAbrTraces.Values.FirstOrDefault(wt => wt.StimulusLevel == singleSelectedAbrTrace.StimulusLevel);
                    if (correspondingAbrTrace != null)
                    {
                        // The adjustment receives all single traces along with the changed one,
                        // and AxisXMax is passed as the data length.
                        var weightedTrace = _uiAbrTraceDataCreationService.AdjustWeightedAbrTraceData(_testEntity, uiAbrTraces.Values, AxisXMax, singleSelectedAbrTrace, correspondingAbrTrace);
                        if (weightedTrace != null)
                        {
                            // Replaces the weighted entry for this stimulus level with the rebuilt
                            // trace, so later lookups see the new instance.
                            UiWeightedAbrTraces[weightedTrace.StimulusLevel] = weightedTrace;

                            var start = _abrChartDataProviderService.GetAbrTracePlotStart(_testEntity.PlotStart);
                            var end = _abrChartDataProviderService.GetAbrTracePlotEnd(_testEntity.PlotStart,
                                                                                      _testEntity?.PlotEnd,
                                                                                      weightedTrace.WeightedData?.Length);
                            // This branch is entered only in the weighted modes, so the flag is
                            // true here only for CustomizedWeightedAverageTraces.
                            var customizedAbrTrace = _abrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces ||
                                                     _abrTraceSortOption == AbrTraceSortOption.CustomizedAbrTraces;
                            var yPosition = _abrChartDataProviderService.GetYPosition(customizedAbrTrace,
                                                                                      weightedTrace.YPositionSaved,
                                                                                      weightedTrace.YPositionTemporary,
                                                                                      weightedTrace.YPositionAutomaticCalculation ?? 0);
                            var series = _abrChartDataProviderService.CreateWeightedAbrTraceSeries(
                                string.Format("abrWeightedTraceLevel_{0}", weightedTrace.StimulusLevel),
                                weightedTrace.WeightedData, weightedTrace?.AverageWeightSum ?? 0f, start, end,
                                yPosition, _scalingFactor);
                            // The new series replaces the old one on the rebuilt trace; the view
                            // picks it up through the sort option notification below.
                            weightedTrace.AbrTraceSeries = series;

                            // The axis label is carried over from the previous weighted trace, and
                            // its tag is pointed at the new trace so
                            // TryGetCustomLabelElementNumberByTag can find it later.
                            weightedTrace.CustomLabel = correspondingAbrTrace.CustomLabel;
                            if (weightedTrace.CustomLabel != null)
                                weightedTrace.CustomLabel.Tag = weightedTrace;

                            HighlightedAbrTraceNumber = weightedTrace.TraceNumber;


                            // Assigning the current value raises the sort option notifications,
                            // which make the view redraw the chart.
                            AbrTraceSortOption = AbrTraceSortOption;
                        }
                    }
                }
            }
            else
            {
                var singleSelectedAbrTrace = UiAbrTraces.FirstOrDefault(t => t.Value.TraceNumber == FocusedAbrTraceNumber).Value;

                if (singleSelectedAbrTrace != null)
                    SetAbrTraceVisibility(singleSelectedAbrTrace, isVisible);
            }

            IsDataUnsaved = true;
        }

        /// <summary>
        /// Applies one visibility value everywhere a single trace appears: its series, its label
        /// annotation (only when a series exists), its norm area series, its custom axis label and
        /// its detail grid row.
        /// </summary>
        private void SetAbrTraceVisibility(UiAbrTrace uiAbrTrace, bool isAbrTraceVisible)
        {
            if (uiAbrTrace == null)
                return;

            uiAbrTrace.IsVisible = isAbrTraceVisible;

            if (uiAbrTrace.AbrTraceSeries != null)
            {
                uiAbrTrace.AbrTraceSeries.Enabled = isAbrTraceVisible;
                if (uiAbrTrace.LabelAnnotation != null)
                    uiAbrTrace.LabelAnnotation.Visible = isAbrTraceVisible;
            }
            if (uiAbrTrace.NormAreaSeries?.Any() == true)
            {
                // A norm area wave is shown only when the trace is visible and that wave is
                // selected; for example, a hidden trace gets false for wave 3 even if wave 3 is
                // selected.
                ChangeNormAreaVisibilityForAbrTrace(uiAbrTrace, 1, (isAbrTraceVisible && _isNormAreaWave1Selected));
                ChangeNormAreaVisibilityForAbrTrace(uiAbrTrace, 3, (isAbrTraceVisible && _isNormAreaWave3Selected));
                ChangeNormAreaVisibilityForAbrTrace(uiAbrTrace, 5, (isAbrTraceVisible && _isNormAreaWave5Selected));
            }

            var customLabel = uiAbrTrace.CustomLabel;
            if (isAbrTraceVisible)
            {
                // Showing a trace adds its axis label back, and hiding it removes the label found
                // by its tag. A trace without a label (no stimulus level above 0) has none to add.
                customLabel?.Axis?.CustomLabels?.Add(customLabel);
            }
            else
            {
                int customLabelElementNumber;
                if (TryGetCustomLabelElementNumberByTag(customLabel?.Axis?.CustomLabels, customLabel?.Tag,
                                                        out customLabelElementNumber))
                    customLabel?.Axis?.CustomLabels?.RemoveAt(customLabelElementNumber);
            }

            var uiData = UiDetailData?.FirstOrDefault(x => x.TraceNumber == uiAbrTrace.TraceNumber);
            if (uiData != null)
                uiData.IsVisible = isAbrTraceVisible;
        }

        /// <summary>
        /// Finds the first label whose tag has the same hash code as the given tag and returns its
        /// index. For example, with labels tagged A and B, a search for B gives 1. On a null or
        /// empty collection, a null tag or no match, it returns false with the index set to
        /// int.MinValue.
        /// </summary>
        private bool TryGetCustomLabelElementNumberByTag(CustomLabelsCollection customLabels, object customLabelTag, out int customLabelElementNumber)
        {
            customLabelElementNumber = int.MinValue;

            if (customLabels == null || customLabels.Count == 0 || customLabelTag == null)
                return false;

            for (int currentCustomLabelIndex = 0; currentCustomLabelIndex < customLabels.Count; ++currentCustomLabelIndex)
            {
                var currentCustomLabel = customLabels[currentCustomLabelIndex];

                if (currentCustomLabel.Tag?.GetHashCode() == customLabelTag.GetHashCode())
                {
                    customLabelElementNumber = currentCustomLabelIndex;
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region Label/Style

        /// <summary>
        /// Labels only the focused single trace. A parameter that is not a string sets the label,
        /// and the annotation text if present, to null.
        /// </summary>
        private void SetAbrTraceLabel(object obj)
        {
            var text = obj as string;
            var singleSelectedUiAbrTrace = UiAbrTraces?.FirstOrDefault(t => t.Value.TraceNumber == FocusedAbrTraceNumber)
                                                      .Value;

            if (singleSelectedUiAbrTrace == null)
                return;

            singleSelectedUiAbrTrace.TraceLabel = text;
            if (singleSelectedUiAbrTrace.LabelAnnotation != null)
                singleSelectedUiAbrTrace.LabelAnnotation.Text = text;

            IsDataUnsaved = true;
        }

        private static bool IsSetAbrTraceLabelAvailable(object obj)
        {
            return PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests);
        }

        /// <summary>
        /// Non-int parameters are ignored. The style number is stored on the focused single trace
        /// and applied to its series when one exists.
        /// </summary>
        private void SetAbrTraceStyle(object obj)
        {
            if (!(obj is int)) return;

            var singleSelectedUiAbrTrace = UiAbrTraces?.FirstOrDefault(t => t.Value.TraceNumber == FocusedAbrTraceNumber)
                                                      .Value;

            if (singleSelectedUiAbrTrace == null)
                return;

            int style = (int)obj;

            singleSelectedUiAbrTrace.TraceStyle = style;
            if (singleSelectedUiAbrTrace.AbrTraceSeries != null)
                _abrChartDataProviderService.SetTraceStyle(singleSelectedUiAbrTrace.AbrTraceSeries, style);

            IsDataUnsaved = true;
        }

        private static bool IsSetAbrTraceStyleAvailable(object obj)
        {
            return PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests);
        }
        #endregion

        #region Move ABR Trace

        private bool IsMoveAbrTraceAvailable(object obj)
        {
            return PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests);
        }

        /// <summary>
        /// This command changes no trace data; it only marks the test unsaved.
        /// </summary>
        private void MoveAbrTrace(object obj)
        {
            IsDataUnsaved = true;
        }
        #endregion

        #region Scailing Factor
        /// <summary>
        /// "Increase" moves toward smaller nanovolt values, so it is available only while the index
        /// is above 0, where the first entry is 100 nV.
        /// </summary>
        private bool IsIncreaseScalingFactorAvailable(object obj)
        {
            return PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests) &&
                   _scalingFactorIndex > 0;
        }

        /// <summary>
        /// Steps one entry down the array; for example, index 5 (500 nV) becomes index 4 (400 nV).
        /// The series are then rebuilt, and the self-assignment of the sort option raises the
        /// redraw notifications.
        /// </summary>
        private void IncreaseScalingFactor(object obj)
        {
            if (_scalingFactorIndex > 0) _scalingFactorIndex--;
            ScalingFactor = ScalingFactorsInNanoVolt[_scalingFactorIndex];
            ApplyScalingFactor();
            AbrTraceSortOption = AbrTraceSortOption;
        }

        /// <summary>
        /// "Decrease" moves toward larger nanovolt values and stops at the last entry, index 10
        /// (3000 nV).
        /// </summary>
        private bool IsDecreaseScalingFactorAvailable(object obj)
        {
            return PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests) &&
                   _scalingFactorIndex < ScalingFactorsInNanoVolt.Length - 1;
        }

        /// <summary>
        /// Steps one entry up the array; for example, index 5 (500 nV) becomes index 6 (750 nV).
        /// Failures are logged and not rethrown.
        /// </summary>
        private void DecreaseScalingFactor(object obj)
        {
            try
            {
                if (_scalingFactorIndex < ScalingFactorsInNanoVolt.Length - 1) _scalingFactorIndex++;
                ScalingFactor = ScalingFactorsInNanoVolt[_scalingFactorIndex];
                ApplyScalingFactor();
                AbrTraceSortOption = AbrTraceSortOption;
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Failure while decreasing scale factor");
            }
        }

        /// <summary>
        /// Rebuilds the chart series of the active trace set with the new _scalingFactor; other
        /// trace data, such as Jewett markers and labels, is left unchanged. In the weighted modes
        /// only the dictionary values of type WeightedUiAbrTrace are rebuilt. In the other modes
        /// every non-null single trace gets a new series, label annotation and marker indices.
        /// </summary>
        private void ApplyScalingFactor()
        {
            if (_abrTraceSortOption == AbrTraceSortOption.WeightedAverage ||
                _abrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces)
            {
                foreach (var uiWeightedAbrTrace in UiWeightedAbrTraces.Values.OfType<WeightedUiAbrTrace>())
                {
                    var start = _abrChartDataProviderService.GetAbrTracePlotStart(_testEntity.PlotStart);
                    var end = _abrChartDataProviderService.GetAbrTracePlotEnd(_testEntity.PlotStart,
                                                                              _testEntity?.PlotEnd,
                                                                              uiWeightedAbrTrace?.WeightedData?.Length);
                    var isCustomizedAbrTrace = _abrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces || _abrTraceSortOption == AbrTraceSortOption.CustomizedAbrTraces;


                    var yPosition = _abrChartDataProviderService.GetYPosition(isCustomizedAbrTrace,
                                                                              uiWeightedAbrTrace.YPositionSaved,
                                                                              uiWeightedAbrTrace.YPositionTemporary,
                                                                              uiWeightedAbrTrace.YPositionAutomaticCalculation ?? 0);
                    var series = _abrChartDataProviderService.CreateWeightedAbrTraceSeries(string.Format("abrWeightedTraceLevel_{0}", (uiWeightedAbrTrace.StimulusLevel)),
                                                                                                      uiWeightedAbrTrace.WeightedData,
                                                                                                      uiWeightedAbrTrace.AverageWeightSum,
                                                                                                      start,
                                                                                                      end,
                                                                                                      yPosition,
                                                                                                     _scalingFactor);

                    // Set on every pass with the same arguments, so the result is one scaling
                    // series for the current factor.
                    ScalingDataSeries = _abrChartDataProviderService.CreateScalingSeries(AxisXMax - 1, ScalingFactor);

                    uiWeightedAbrTrace.AbrTraceSeries = series;
                }
            }
            else
            {
                // Computed once before the loop: the largest Jewett marker x value over all single
                // traces.
                var maxJewett = AbrChartDataProviderService.MaxJewettMarkerXValue(new List<int>(UiAbrTraces.Keys), UiAbrTraces);

                foreach (var abrTrace in UiAbrTraces.Values)
                {
                    if (abrTrace == null)
                        continue;

                    var start = _abrChartDataProviderService.GetAbrTracePlotStart(_testEntity.PlotStart);
                    var end = _abrChartDataProviderService.GetAbrTracePlotEnd(_testEntity.PlotStart,
                                                                              _testEntity?.PlotEnd,
                                                                              abrTrace?.AbrTraceRawData?.Length);
                    // The plot end is extended to the largest marker x, so no marker falls outside
                    // a redrawn series; for example, an end of 240 with a largest marker at 250
                    // gives 250.
                    end = Math.Max(maxJewett, end);

                    var isCustomizedAbrTrace = _abrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces ||
                                               _abrTraceSortOption == AbrTraceSortOption.CustomizedAbrTraces;

                    var yPosition = _abrChartDataProviderService.GetYPosition(isCustomizedAbrTrace,
                                                                              abrTrace.YPositionSaved,
                                                                              abrTrace.YPositionTemporary,
                                                                              abrTrace.YPositionAutomaticCalculation ?? 0);

                    int[] jewettMarkerIndices;
                    TextAnnotation labelAnnotation;
                    var series = _abrChartDataProviderService.CreateAbrTraceSeries(abrTrace,
                                                                                     start,
                                                                                     end,
                                                                                     yPosition,
                                                                                     _scalingFactor,
                                                                                     abrTrace.LabelAnnotation != null,
                                                                                     _abrChartDataProviderService.GetSeriesColor(_testEntity.EEar, _testEntity.TestTypeCode, UiAbrTraces.Values.Count),
                                                                                     true,
                                                                                     out jewettMarkerIndices,
                                                                                     out labelAnnotation);
                    // Copies the enabled state from the old series, so hidden traces stay hidden
                    // after rescaling; this reads the old series without a null check.
                    series.Enabled = abrTrace.AbrTraceSeries.Enabled;

                    ScalingDataSeries = _abrChartDataProviderService.CreateScalingSeries(AxisXMax - 1, ScalingFactor);

                    abrTrace.AbrTraceSeries = series;
                    abrTrace.LabelAnnotation = labelAnnotation;
                    abrTrace.JewettMarkerIndices = jewettMarkerIndices;
                }
            }
            // Assigns the current value back only to raise the notification, so the view reapplies
            // the highlight to the new series.
            HighlightedAbrTraceNumber = _highlightedAbrTraceNumber;


            IsDataUnsaved = true;
        }

        #endregion

        #region NormArea

        /// <summary>
        /// Only waves 1, 3 and 5 have norm areas; any other value, or a parameter that is not an
        /// int, disables the command.
        /// </summary>
        private bool IsToggleNormAreaForAbrTraceAvailable(object obj)
        {
            var abrWaveNumber = obj as int?;

            if (abrWaveNumber != 1 &&
                abrWaveNumber != 3 &&
                abrWaveNumber != 5)
                return false;

            return true;
        }

        /// <summary>
        /// Wave numbers other than 1, 3 and 5 are ignored.
        /// </summary>
        private void SetNormAreaWaveSelected(int abrWaveNumber, bool isSelected)
        {
            switch (abrWaveNumber)
            {
                case 1:
                    IsNormAreaWave1Selected = isSelected;
                    break;
                case 3:
                    IsNormAreaWave3Selected = isSelected;
                    break;
                case 5:
                    IsNormAreaWave5Selected = isSelected;
                    break;
            }
        }

        /// <summary>
        /// Flips the selection of one wave: visibility is applied to all single traces with the
        /// inverted value, and the flag is then stored. Weighted traces are not touched.
        /// </summary>
        private void ToggleNormAreaForAbrTrace(object obj)
        {
            var abrWaveNumber = obj as int?;

            if (abrWaveNumber == null) return;

            switch (abrWaveNumber.Value)
            {
                case 1:
                case 3:
                case 5:
                    {
                        var showNormArea = IsNormAreaWaveSelected(abrWaveNumber.Value) == false;

                        ChangeNormAreaVisibilityForAllAbrTraces(abrWaveNumber.Value, showNormArea);

                        SetNormAreaWaveSelected(abrWaveNumber.Value, showNormArea);

                        IsDataUnsaved = true;
                        break;
                    }
                default:
                    {
                        //invalid wave number
                        return;
                    }
            }
        }

        /// <summary>
        /// Works on single traces only and skips null entries; a null or empty dictionary does
        /// nothing.
        /// </summary>
        private void ChangeNormAreaVisibilityForAllAbrTraces(int normAreaWaveNumber, bool isVisible)
        {
            if (UiAbrTraces?.Any() != true) return;

            foreach (var uiAbrTraceItem in UiAbrTraces)
            {
                if (uiAbrTraceItem.Value == null)
                    continue;

                ChangeNormAreaVisibilityForAbrTrace(uiAbrTraceItem.Value, normAreaWaveNumber, isVisible);
            }
        }

        /// <summary>
        /// Stores the per-wave visibility flag on the trace and enables the matching norm area
        /// series. Both become true only when requested and the trace itself is visible. For
        /// example, wave 5 maps to series key 2; if the trace has no series under that key, only
        /// the flag changes.
        /// </summary>
        private void ChangeNormAreaVisibilityForAbrTrace(UiAbrTrace uiAbrTrace, int normAreaWaveNumber, bool isVisible)
        {
            switch (normAreaWaveNumber)
            {
                case 1:
                    uiAbrTrace.NormArea1Visible = isVisible && uiAbrTrace.IsVisible;
                    break;
                case 3:
                    uiAbrTrace.NormArea3Visible = isVisible && uiAbrTrace.IsVisible;
                    break;
                case 5:
                    uiAbrTrace.NormArea5Visible = isVisible && uiAbrTrace.IsVisible;
                    break;
            }

            var normAreaSeriesItem =
                _waveNumbers.FirstOrDefault(wn => wn.Item2 == normAreaWaveNumber)?.Item1;

            Series normAreaSeries = null;
            if (normAreaSeriesItem != null &&
                uiAbrTrace.NormAreaSeries.TryGetValue(normAreaSeriesItem.Value, out normAreaSeries))
                normAreaSeries.Enabled = isVisible && uiAbrTrace.IsVisible;
        }

        /// <summary>
        /// Also passed as a delegate to the norm area injection service, so newly injected norm
        /// areas start with the current wave selection.
        /// </summary>
        internal bool IsNormAreaWaveSelected(int abrWaveNumber)
        {
            switch (abrWaveNumber)
            {
                case 1:
                    return IsNormAreaWave1Selected;
                case 3:
                    return IsNormAreaWave3Selected;
                case 5:
                    return IsNormAreaWave5Selected;
                default:
                    return false;
            }
        }

        private bool IsChangeNormAreaSetByPatientTypeAvailable(object obj)
        {
            if (!PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests))
            {
                return false;
            }

            var selectedPatientType = obj as NameValueObject<string, NormAreaPatientType>;
            if (selectedPatientType == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Takes the first available norm area set for the chosen patient type, which may be null,
        /// and attaches it to the trace set of the current mode. Any exception, including the one
        /// FirstOrDefault throws when AvailableNormAreas is null, is logged and shown in an error
        /// dialog, and the selection and unsaved flag are left unchanged.
        /// </summary>
        private void ChangeNormAreaSetByPatientType(object obj)
        {
            var patientTypeSelection = obj as NameValueObject<string, NormAreaPatientType>;
            if (patientTypeSelection == null)
            {
                return;
            }

            try
            {
                var selectedNormArea = AvailableNormAreas.FirstOrDefault(ana => ana.PatientType == patientTypeSelection.Value);

                var uiTraces = _abrTraceSortOption == AbrTraceSortOption.WeightedAverage || _abrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces
                                   ? UiWeightedAbrTraces?.Values
                                   : UiAbrTraces?.Values;
                ChangeNormAreaByNormAreaSet(selectedNormArea, _abrTraceSortOption, uiTraces);



                SelectedNormAreaSet = selectedNormArea;

                IsDataUnsaved = true;
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Failure while getting the valid norm area for an ABR test");
                DialogService?.ShowException(PathTestResources.NormArea_Load_InvalidNormAreaForTest, exception,
                                             DialogImage.Error);
            }
        }

        /// <summary>
        /// The injection service reads the wave selection through IsNormAreaWaveSelected when it
        /// adds series to the given traces for the given sort option.
        /// </summary>
        private void ChangeNormAreaByNormAreaSet(NormAreaSet normAreaSet, AbrTraceSortOption abrTraceSortOption, IEnumerable<UiAbrTrace> uiAbrTraces)
        {
            _abrNormAreaInjectionService.InjectNormAreaSet(normAreaSet, uiAbrTraces, TestEntity, abrTraceSortOption, IsNormAreaWaveSelected);
        }
        #endregion

        /// <summary>
        /// Enum.TryParse accepts enum names and numeric strings alike, so any integer text such as
        /// "3" enables the command even without a matching named value.
        /// </summary>
        private bool IsChangeAbrTraceSortingAvailable(object obj)
        {
            AbrTraceSortOption abrTraceSortOption;
            return Enum.TryParse(obj != null ? obj.ToString() : null, out abrTraceSortOption);
        }

        /// <summary>
        /// Switches the chart to another sort option. A null parameter throws in ToString, and that
        /// exception ends in the catch and is logged. When the view is leaving a customized mode,
        /// its state is first written into the entity through the settings provider. Weighted
        /// traces are rebuilt only when entering a weighted mode, and single traces are reused as
        /// they are.
        /// </summary>
        private void ChangeAbrTraceSorting(object obj)
        {
            try
            {
                AbrTraceSortOption abrTraceSortOption;
                if (!Enum.TryParse(obj.ToString(), out abrTraceSortOption))
                    return;

                if (AbrTraceSortOption == abrTraceSortOption)
                    return;

                // Despite the names, these hold the current dictionaries; only the weighted one
                // may be replaced below.
                var oldUiAbrTraces = UiAbrTraces;
                var oldWeightedUiAbrTrace = UiWeightedAbrTraces;

                if(_abrTraceSortOption == AbrTraceSortOption.CustomizedAbrTraces || _abrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces)
                {
                    var abrViewerSettings = _abrViewerSettingsProviderService.Store(this);
                    _abrViewerSettingsProviderService.Set(TestEntity, abrViewerSettings);

                }
                    

                if (abrTraceSortOption == AbrTraceSortOption.WeightedAverage || abrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces)
                {
                    // The weighted data length is the current AxisXMax; the last argument is true
                    // only for the customized weighted mode.
                    oldWeightedUiAbrTrace = _uiAbrTraceDataCreationService.CreateWeightedAverageAbrTraceData(_testEntity, oldUiAbrTraces?.Values,
                                                                                          AxisXMax,
                                                                                          abrTraceSortOption ==
                                                                                            AbrTraceSortOption.CustomizedWeightedAverageTraces);
                }

                // Series for the new mode are built before the dictionaries and sort option are
                // published, matching the order used in LoadTest.
                LoadAbrChartData(oldUiAbrTraces, oldWeightedUiAbrTrace, abrTraceSortOption);

                ScalingDataSeries = _abrChartDataProviderService.CreateScalingSeries(AxisXMax - 1, ScalingFactor);

                var uiTraces = abrTraceSortOption == AbrTraceSortOption.WeightedAverage || abrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces
                                   ? oldWeightedUiAbrTrace?.Values
                                   : oldUiAbrTraces?.Values;
                // The current norm area selection is attached again to the trace set that the new
                // mode draws.
                ChangeNormAreaByNormAreaSet(_selectedNormAreaSet, abrTraceSortOption, uiTraces);

                SelectedNormAreaSet = _selectedNormAreaSet;

                UiAbrTraces = oldUiAbrTraces;
                UiWeightedAbrTraces = oldWeightedUiAbrTrace;
                AbrTraceSortOption = abrTraceSortOption;

                // Running the focus command again recomputes the highlight for the new mode; for
                // example, switching into a weighted mode highlights the weighted trace whose
                // stimulus level matches the focused single trace.
                if (IsChangeFocusedAbrTraceNumberAvailable(_focusedAbrTraceNumber))
                    ChangeFocusedAbrTraceNumber(_focusedAbrTraceNumber);

                IsDataUnsaved = true;
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Failure while changing ABR sorting");
            }
        }

        /// <summary>
        /// When a customized view is already active, the command is available without further
        /// checks. Otherwise, existing saved positions, or failing that temporary positions,
        /// trigger an OK/Cancel warning, and Cancel disables the command. When the parameter is a
        /// bool array, its first element reports whether a warning was shown; any other parameter
        /// gets a throwaway array.
        /// </summary>
        private bool IsCreateCustomizedViewAvailable(object obj)
        {
            if (!PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests))
                return false;
            //customized view already loaded
            if (_abrTraceSortOption == AbrTraceSortOption.CustomizedAbrTraces ||
                _abrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces)
                return true;

            var isPermittedObj = obj as bool[] ?? new[] { false };
            isPermittedObj[0] = false;


            if (UiAbrTraces?.Any(x => x.Value?.YPositionSaved != null) == true ||
                UiWeightedAbrTraces?.Any(x => x.Value?.YPositionSaved != null) == true)
            {
                //overwrite warning
                isPermittedObj[0] = true;
                if (DialogService.ShowMessage(PathTestResources.AbrViewer_CustomView_OverwriteWarning,
                                              PathTestResources.AbrViewer_CustomView_OverwriteWarningWindowTitle,
                                              DialogButton.OkCancel, DialogImage.Warning) == DialogResponse.Cancel)
                    return false;
            }
            else if (UiAbrTraces?.Any(x => x.Value?.YPositionTemporary != null) == true ||
                     UiWeightedAbrTraces?.Any(x => x.Value?.YPositionTemporary != null) == true)
            {
                //temporary customized

                //overwrite warning
                isPermittedObj[0] = true;
                if (DialogService.ShowMessage(PathTestResources.AbrViewer_CustomView_OverwriteTemporaryViewWarning,
                                              PathTestResources.AbrViewer_CustomView_OverwriteWarningWindowTitle,
                                              DialogButton.OkCancel, DialogImage.Warning) == DialogResponse.Cancel)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Does nothing in a customized mode. Otherwise, positions of both trace sets are reset
        /// through the data creation service, and the matching customized variant is chosen:
        /// WeightedAverage becomes CustomizedWeightedAverageTraces, and every other mode becomes
        /// CustomizedAbrTraces. The setter only raises notifications; no series are rebuilt here.
        /// </summary>
        private void CreateCustomizedView(object obj)
        {
            //customized view already loaded
            if (_abrTraceSortOption == AbrTraceSortOption.CustomizedAbrTraces ||
                _abrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces)
                return;

            //reset all uiTrace positions to saved ones (or default)
            _uiAbrTraceDataCreationService.ResetCustomAndSavedPostions(UiAbrTraces?.Values);
            _uiAbrTraceDataCreationService.ResetCustomAndSavedPostions(UiWeightedAbrTraces?.Values);

            if (_abrTraceSortOption == AbrTraceSortOption.WeightedAverage)
            {
                AbrTraceSortOption = AbrTraceSortOption.CustomizedWeightedAverageTraces;
            }
            else
            {
                AbrTraceSortOption = AbrTraceSortOption.CustomizedAbrTraces;
            }
            IsDataUnsaved = true;
        }

        private bool IsSetJewettsAvailable(object obj)
        {
            // The tuple holds the trace number, the marker series indices, the marker states, and
            // optional marker states for further traces keyed by trace number.
            return obj is Tuple<int, int[], JewettMarkerState[], Dictionary<int, JewettMarkerState[]>>;
        }

        /// <summary>
        /// Sets the markers as an undoable command of the command manager, so that Revert Last sets
        /// the markers the trace had before again.
        /// </summary>
        private void SetJewettsUndoably(object obj)
        {
            var tuple = obj as Tuple<int, int[], JewettMarkerState[], Dictionary<int, JewettMarkerState[]>>;
            UiAbrTrace abrTrace;
            if (tuple == null || !_uiAbrTraces.TryGetValue(tuple.Item1, out abrTrace))
                return;

            // The undo tuple captures the trace's current indices and states and, for each further
            // trace listed in the new tuple that exists in the dictionary, its current states;
            // unknown trace numbers are left out.
            var previous = Tuple.Create(tuple.Item1, abrTrace.JewettMarkerIndices, abrTrace.AbrTraceJewettValidFlags,
                tuple.Item4?.Keys.Where(_uiAbrTraces.ContainsKey).ToDictionary(k => k, k => _uiAbrTraces[k].AbrTraceJewettValidFlags));
            // The command runs at once with the new values and is then registered, so undoing it
            // calls SetJewetts with the captured tuple.
            var command = new ActionCommand(SetJewetts, o => SetJewetts(previous));
            command.Execute(obj);
            CommandManager.Add(command);
        }

        /// <summary>
        /// Applies marker positions and states to one trace, converting series indices to
        /// milliseconds from the trace's PlotStart. The same positions, with their own states, are
        /// copied to each further trace that is listed. The ECochG amplitudes and the detail grid
        /// are then recomputed. An unknown trace number or a wrong parameter type changes nothing.
        /// </summary>
        private void SetJewetts(object obj)
        {
            var tuple = obj as Tuple<int, int[], JewettMarkerState[], Dictionary<int, JewettMarkerState[]>>;

            if (tuple == null)
                return;

            var abrTraceNumber = tuple.Item1;
            var abrTraceJewettIndices = tuple.Item2;
            var abrTraceJewettValidFlags = tuple.Item3;
            var ecochgAbrTraceJewettValidFlags = tuple.Item4;

            UiAbrTrace abrTrace;
            if (!_uiAbrTraces.TryGetValue(abrTraceNumber, out abrTrace))
                return;

            //copy
            abrTrace.AbrTraceJewettValidFlags = abrTraceJewettValidFlags;
            abrTrace.JewettMarkerIndices = abrTraceJewettIndices;
            var start = abrTrace.PlotStart;
            var length = abrTraceJewettIndices.Length;
            var abrTraceJewettValidMs = new int[length];
            for (var i = 0; i < length; i++)
                abrTraceJewettValidMs[i] = AbrQuickTestHelper.ConvertSeriesIndexToJewettMs(abrTraceJewettIndices[i], start);
            // The milliseconds are copied into the trace's existing AbrTraceJewetts array, so that
            // array must hold at least as many elements as there are indices.
            Array.Copy(abrTraceJewettValidMs, abrTrace.AbrTraceJewetts, length);

            //Update all abrtraces
            if (ecochgAbrTraceJewettValidFlags != null)
            {
                foreach (var kvp in ecochgAbrTraceJewettValidFlags)
                {
                    var key = kvp.Key;
                    var value = kvp.Value;

                    UiAbrTrace ecochgTrace;

                    if (_uiAbrTraces.TryGetValue(key, out ecochgTrace))
                    {
                        // Each further trace gets its own copies of the arrays, so the in-place
                        // state changes made by ToggleJewett on one trace do not reach the others.
                        ecochgTrace.JewettMarkerIndices = (int[])abrTraceJewettIndices.Clone();
                        ecochgTrace.AbrTraceJewetts = (int[])abrTraceJewettValidMs.Clone();
                        ecochgTrace.AbrTraceJewettValidFlags = (JewettMarkerState[])value.Clone();
                    }
                }

                // Recomputed after all traces are updated, since the amplitudes depend on the
                // markers across the dictionary.
                UiAbrTraceHelper.ComputeEcgAmplitudes(_uiAbrTraces);
            }

            //update the whole data detail grid for ecochg-data
            UiDetailData = _abrDetailDataProviderService.Get(_testEntity, _uiAbrTraces, false, false);
            IsDataUnsaved = true;

            // The dictionary instance is unchanged, so the guarded setter would not notify; the
            // notification is raised directly.
            NotifyPropertyChanged(nameof(UiAbrTraces));
        }


        /// <summary>
        /// Both the trace number and the marker number must be non-negative.
        /// </summary>
        private bool IsToggleJewettAvailable(object obj)
        {
            var tuple = obj as Tuple<int, int>;

            return tuple != null &&
                   tuple.Item1 >= 0 &&
                   tuple.Item2 >= 0;
        }

        /// <summary>
        /// Flips one marker's state in place, redraws that marker on the series point at its index
        /// and rebuilds the detail grid. Traces missing from the dictionary are ignored.
        /// </summary>
        private void ToggleJewett(object obj)
        {
            var tuple = obj as Tuple<int, int>;

            if (tuple == null) return;

            var abrTraceNumber = tuple.Item1;
            var abrTraceJewettNumber = tuple.Item2;

            UiAbrTrace abrTrace;

            if (!_uiAbrTraces.TryGetValue(abrTraceNumber, out abrTrace))
                return;

            var flags = abrTrace.AbrTraceJewettValidFlags;
            // This flips the marker's state. An Active marker becomes Inactive, and any other state
            // becomes Active. The tuple check only rejects negative numbers, so a marker number
            // beyond the flags array still throws here.
            var validity = flags[abrTraceJewettNumber] == JewettMarkerState.Active
                               ? JewettMarkerState.Inactive
                               : JewettMarkerState.Active;
            flags[abrTraceJewettNumber] = validity;

            var markerMode = abrTrace.MarkerMode;
            // The marker's series point index selects the data point whose marker is redrawn.
            var pointIndex = abrTrace.JewettMarkerIndices[abrTraceJewettNumber];
            AbrChartDataProviderService.SetJewettMarker(abrTrace.AbrTraceSeries.Points[pointIndex],
                                                        abrTraceJewettNumber, validity, true, markerMode);

            // Amplitudes are recomputed only when the toggled trace is trace 2 in ECochG marker
            // mode, the trace that EcgInfo reads.
            if ((abrTraceNumber == 2) && (markerMode == JewettMarkerMode.ECochG))
            {
                //reset peak2peak amplitudes on ecochgTrace
                UiAbrTraceHelper.ComputeEcgAmplitudes(_uiAbrTraces);
            }

            //update the whole data detail grid for ecochg-data
            UiDetailData = _abrDetailDataProviderService.Get(_testEntity, _uiAbrTraces, false, false);
            // The grid is rebuilt for every toggle, not only for ECochG, so marker states in the
            // detail rows stay in step.
            IsDataUnsaved = true;

            NotifyPropertyChanged(nameof(UiAbrTraces));
        }
    }
}
