/*
 * Shows one ABR test record as a docked panel, with ear images, a scaling factor display,
 * norm-area wave check boxes, four trace-sort buttons, a norm-area lookup and tabs for settings,
 * latency, extra ABR details and comments. The AbrViewModel is the hub. The constructor binds
 * controls to its properties and routes button, check box and lookup events to its commands. Its
 * PropertyChanged events call back into the view: a new TestEntity runs FillFields on the UI
 * thread, and sort-flag changes restyle the buttons. Suspend asks to save or drop unsaved command
 * history before the view is left. The print-parameter methods pass the current scaling factor to
 * reports, limited to this test.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTab;
using QuareVel.Abr.Model;
using QuareVel.Abr.Model.NormArea;
using QuareVel.Abr.Service;
using QuareVel.Abr.Viewer.WindowsForms.Viewer;
using QuareVel.Abr.Viewer.WindowsForms.Viewer.AbrChartViewer;
using QuareVel.Abr.Viewer.WindowsForms.Viewer.AbrDetailsViewer;
using QuareVel.Abr.Viewer.WindowsForms.Viewer.LatencyDetails;
using QuareVel.AudiologyTest;
using QuareVel.Automaton.Command;
using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.Permission;
using QuareVel.Properties;
using QuareVel.Reporting;
using QuareVel.ResourceManager;
using QuareVel.Tap;
using QuareVel.UserInterface;
using QuareVel.UserInterface.Fields;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using CommandManager = QuareVel.Automaton.Command.CommandManager;
using AudiologyTest.Viewer.WindowsForms;

namespace QuareVel.AbrQuick.Viewer.WindowsForms.Viewer
{
    /// <summary>
    /// Kept out of the designer toolbox. Built in code as a test detail viewer that also supplies
    /// print parameters for reports.
    /// </summary>
    [ToolboxItem(false)]
    public sealed class AbrQuickTestViewer : TestDetailViewerBase, IProvidePrintParameters
    {
        /// <summary>
        /// Assigned only by the constructor that takes an AbrViewModel. The other two constructors
        /// leave it null.
        /// </summary>
        private readonly AbrViewModel _viewModel;
        /// <summary>
        /// Ribbon page built by CreateRibbonBarCommands, holding the Save and Revert command group.
        /// </summary>
        private RibbonPage _abrSaveOptionPage;
        /// <summary>
        /// Shows the save prompt in Suspend. It can be injected through the constructor so another
        /// dialog implementation can be used.
        /// </summary>
        private readonly IDialogService _dialogService;

        /// <summary>
        /// The three views below are created in the view-model constructor and docked into their
        /// tab pages.
        /// </summary>
        private readonly TestSettingViewer _testSettingsViewer;
        private readonly AbrDetailsInformationView _abrDetailsInformationView;
        private readonly AbrLatencyDetailsView _abrLatencyDetailsView;
        private readonly AbrChartViewer _abrChartViewer;

        /// <summary>
        /// Shared by all instances. SetNormAreaSelection writes to it when choosing a norm area
        /// fails.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        private static int _maximumNumberOfSupportedStimulusLevelsInViewer;
        public static int ExternalScalingFactor;
        private int _chartStyle;
        public static int ChartStyle;

        /// <summary>
        /// Last test handed to FillFields.
        /// </summary>
        private AbrQuickTestInformation _currentTestInformation;
        /// <summary>
        /// The Wave 1, 3 and 5 check boxes. SetNormAreaSelection hides them as a group for Quick
        /// ABR, eABR and ECochG tests.
        /// </summary>
        private readonly List<CheckEdit> _normAreaCheckBoxes;

        /// <summary>
        /// Resource names looked up for the sort button images. A name with no resource entry makes
        /// GetObject return null, and the `as Image` cast then leaves the button without an image.
        /// </summary>
        public const string ImageNameSortByLevel = "sort_by_intensity_icon_alpha_transparanet_20px_";
        public const string ImageNameSortByAverage = "sort_average_icon_alpha_22px";
        public const string ImageNameSortByOverlapping = "sort_merge_icon_alpha_22px";
        public const string ImageNameSortByTime = "sort_by_time_icon_alpha_22px";

        #region Constructors

        /// <summary>
        /// Uses the default DialogService for the save prompt.
        /// </summary>
        public AbrQuickTestViewer() : this(new DialogService())
        {
        }

        public AbrQuickTestViewer(IDialogService dialogService)
        {
            // Requires a dialog service, because Suspend calls it without a null check.
            Contract.Requires<ArgumentNullException>(dialogService != null, "dialogService != null");

            // Created before the check box handlers are attached below, so
            // OnToggleNormAreaVisibility always finds a lock object.
            _normAreaChangingLocker = new object();
            _dialogService = dialogService;
            InitializeComponent();
            Dock = DockStyle.Fill;
            AutoScroll = true;
            // Scroll bars appear once the control is shrunk below its minimum size.
            AutoScrollMinSize = MinimumSize;

            rightEarImage.Image = AppResources.Right_Ear;
            leftEarImage.Image = AppResources.Left_Ear;

            decreaseNvScaling.Image = AppResources.Zoom_In_22px;
            increaseNvScale.Image = AppResources.Zoom_Out_22px;

            // One empty menu, shared by both ear images, is shown in place of the editor's own
            // context menu.
            ContextMenu menu = new ContextMenu();
            leftEarImage.Properties.ContextMenu = menu;
            rightEarImage.Properties.ContextMenu = menu;

            // The Tag values 1, 3 and 5 are the wave numbers that OnToggleNormAreaVisibility
            // passes to the toggle command. When a view model is supplied, its bindings later
            // override these initial Checked states.
            checkNormAreaWave1.Tag = 1;
            checkNormAreaWave3.Checked = false;
            checkNormAreaWave3.Tag = 3;
            checkNormAreaWave5.Checked = true;
            checkNormAreaWave5.Tag = 5;

            _normAreaCheckBoxes = new List<CheckEdit> { checkNormAreaWave1, checkNormAreaWave3, checkNormAreaWave5 };

            // All three wave check boxes share one handler. The handler tells them apart by Tag.
            checkNormAreaWave1.EditValueChanged += OnToggleNormAreaVisibility;
            checkNormAreaWave3.EditValueChanged += OnToggleNormAreaVisibility;
            checkNormAreaWave5.EditValueChanged += OnToggleNormAreaVisibility;

            // The lookup lists norm areas by Name and stores their Id. SetNormAreaSelection
            // matches that Id against the test's NormAreaId.
            lookupNormAreaSelection.Properties.Columns.Add(new LookUpColumnInfo("Name", PriroVel.AbrQuickTestViewer_NormAreaLookUpEdit_NormArea));
            lookupNormAreaSelection.Properties.DisplayMember = "Name";
            lookupNormAreaSelection.Properties.ValueMember = "Id";
            // TextChanged can also fire when code sets the value, for example in
            // SetNormAreaSelection. In that case the change command runs as well.
            lookupNormAreaSelection.TextChanged += OnChangeNormAreaType;
            
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the designer controls, check box tags
        /// and lookup columns exist before the sub-views are added.
        /// </summary>
        public AbrQuickTestViewer(AbrViewModel viewModel)
            : this()
        {
            Contract.Requires<ArgumentNullException>(viewModel != null, "viewModel != null");

            _viewModel = viewModel;

            // Each sub-view fills its tab page. The details and latency views share this view
            // model.
            _testSettingsViewer = new TestSettingViewer { Dock = DockStyle.Fill };
            tabTestSettings.Controls.Add(_testSettingsViewer);

            _abrDetailsInformationView = new AbrDetailsInformationView(viewModel) { Dock = DockStyle.Fill };
            tabAdditonalAbrInformation.Controls.Add(_abrDetailsInformationView);

            _abrLatencyDetailsView = new AbrLatencyDetailsView(viewModel) { Dock = DockStyle.Fill };
            tabLatencyInformation.Controls.Add(_abrLatencyDetailsView);

            // The sort button images come from the resource manager by name, using the constants
            // above.
            _abrTraceOrderingByTime.Image = ComponentResourceManagementBase<AppResources>.Instance.ResourceManager.GetObject(ImageNameSortByTime) as Image;
            _abrTraceOrderingByStimulusLevel.Image = ComponentResourceManagementBase<AppResources>.Instance.ResourceManager.GetObject(ImageNameSortByLevel) as Image;
            _abrTraceOrderingOverlapping.Image = ComponentResourceManagementBase<AppResources>.Instance.ResourceManager.GetObject(ImageNameSortByOverlapping) as Image;
            _abrTraceOrderingByWeigthed.Image = ComponentResourceManagementBase<AppResources>.Instance.ResourceManager.GetObject(ImageNameSortByAverage) as Image;

            // Must come after _viewModel is assigned, because the ribbon commands are taken from
            // the view model.
            CreateRibbonBarCommands();

            increaseNvScale.Click += OnScalingFactorChangedUp;
            decreaseNvScaling.Click += OnScalingFactorChangedDown;

            // The four sort buttons share GroupIndex 1 in InitializeComponent, which groups them
            // as one choice. Each Checked change reaches the shared handler.
            _abrTraceOrderingByTime.CheckedChanged += OnAbrTraceOrderingChanged;
            _abrTraceOrderingByStimulusLevel.CheckedChanged += OnAbrTraceOrderingChanged;
            _abrTraceOrderingOverlapping.CheckedChanged += OnAbrTraceOrderingChanged;
            _abrTraceOrderingByWeigthed.CheckedChanged += OnAbrTraceOrderingChanged;

            if (_viewModel != null)
            {
                // Binds the scaling-factor label text and the Checked state of the wave check
                // boxes and sort buttons to the named view-model properties.
                var binder = new DataBindingHelper<AbrViewModel>();

                binder.AddText(scalingFactorValue, vm => vm.ScalingFactorText);
                binder.AddChecked(checkNormAreaWave1, vm => vm.IsNormAreaWave1Selected);
                binder.AddChecked(checkNormAreaWave3, vm => vm.IsNormAreaWave3Selected);
                binder.AddChecked(checkNormAreaWave5, vm => vm.IsNormAreaWave5Selected);
                binder.AddChecked(_abrTraceOrderingByTime, vm => vm.IsAbrTraceOrderingByTimeActive);
                binder.AddChecked(_abrTraceOrderingByStimulusLevel, vm => vm.IsAbrTraceOrderingByStimulusLevelActive);
                binder.AddChecked(_abrTraceOrderingOverlapping, vm => vm.IsAbrTraceOrderingOverlappedActive);
                binder.AddChecked(_abrTraceOrderingByWeigthed, vm => vm.IsAbrTraceOrderingWeightedActive);

                // The bindings go through a BindingSource wrapped around the view model, not the
                // view model itself.
                var bindingSource = new BindingSource { DataSource = _viewModel };
                binder.ApplyDataSource(bindingSource);

                // From here on, TestEntity changes refill the fields and sort-flag changes restyle
                // the buttons. See OnTestViewModelPropertyChanged.
                _viewModel.PropertyChanged += OnTestViewModelPropertyChanged;

                // The comments tab gets its own viewer bound to the same view model.
                var commentsViewer = new global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer.TestCommentViewer(_viewModel) { Dock = DockStyle.Fill };
                tabComments.Controls.Add(commentsViewer);
            }
        }

        #endregion

        #region EventHandler

        /// <summary>
        /// All four sort buttons share this handler. The sender decides the sort option, and Chronologically
        /// is kept as the default for any other sender.
        /// </summary>
        private void OnAbrTraceOrderingChanged(object sender, EventArgs e)
        {
            var traceSortOption = AbrTraceSortOption.Chronologically;
            if (sender == _abrTraceOrderingByTime)
                traceSortOption = AbrTraceSortOption.Chronologically;
            else if (sender == _abrTraceOrderingByStimulusLevel)
                traceSortOption = AbrTraceSortOption.ByStimulusLevel;
            else if (sender == _abrTraceOrderingByWeigthed)
                traceSortOption = AbrTraceSortOption.WeightedAverage;
            else if (sender == _abrTraceOrderingOverlapping)
                traceSortOption = AbrTraceSortOption.Overlapped;

            // With a null view model the null-conditional gives null, which is not true, so
            // nothing executes. Execute runs only when CanExecute allows the chosen option.
            if (_viewModel?.ChangeAbrTraceSortingCommand.CanExecute(traceSortOption) == true)
                _viewModel?.ChangeAbrTraceSortingCommand.Execute(traceSortOption);
        }

        /// <summary>
        /// Returns true when the view may be left. The base Suspend is consulted only when no
        /// command is unsaved, because &amp;&amp; short-circuits. If it returns false, the prompt
        /// is shown as well. With force the dialog offers only Yes and No, so the user cannot
        /// cancel. Yes saves and then resets the command history. No only resets it. Cancel, or any
        /// other answer, leaves the result false and the view stays.
        /// </summary>
        public override bool Suspend(bool force = false)
        {
            var isSuspended = !CommandManager.Instance.IsUnsaved && base.Suspend(force);

            if (!isSuspended)
            {
                var dialogButton = force ? DialogButton.YesNo : DialogButton.YesNoCancel;
                string message = force ? Resources.StoreUnsavedChangesQuestion : Resources.StoreUnsavedChanges;

                switch (_dialogService.ShowMessage(message, string.Empty, dialogButton, DialogImage.Question))
                {
                    case DialogResponse.Yes:
                        {
                            _viewModel.SaveCommand.Execute(null);
                            // Runs after either answer, so the command history is cleared whether
                            // the changes were saved or dropped.
                            CommandManager.Instance.Reset();
                            isSuspended = true;
                            break;
                        }
                    case DialogResponse.No:
                        {
                            CommandManager.Instance.Reset();
                            isSuspended = true;
                            break;
                        }
                }
            }

            return isSuspended;
        }

        /// <summary>
        /// Only two kinds of property change matter: TestEntity, and the four sort flags. A null
        /// event argument is ignored.
        /// </summary>
        private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e != null)
            {
                if ((_viewModel != null) && (e.PropertyName == "TestEntity"))
                {
                    // Off the UI thread, BeginInvoke queues FillFields and returns without
                    // waiting. The TestEntity passed is the one read at this moment.
                    if (InvokeRequired)
                    {
                        var d = new OnUpdateDataCallback(FillFields);
                        BeginInvoke(d, _viewModel.TestEntity);
                    }
                    else
                        FillFields(_viewModel.TestEntity);
                }
                else if (e.PropertyName == "IsAbrTraceOrderingByTimeActive")
                    ApplyAbrTraceSortAppearance(_abrTraceOrderingByTime);
                else if (e.PropertyName == "IsAbrTraceOrderingByStimulusLevelActive")
                    ApplyAbrTraceSortAppearance(_abrTraceOrderingByStimulusLevel);
                else if (e.PropertyName == "IsAbrTraceOrderingWeightedActive")
                    ApplyAbrTraceSortAppearance(_abrTraceOrderingByWeigthed);
                else if (e.PropertyName == "IsAbrTraceOrderingOverlappedActive")
                    ApplyAbrTraceSortAppearance(_abrTraceOrderingOverlapping);
            }
        }

        /// <summary>
        /// Builds a new Font from the button's current font, bold when the button is checked and
        /// regular otherwise.
        /// </summary>
        private void ApplyAbrTraceSortAppearance(CheckButton checkButton)
        {
            if (checkButton != null && checkButton.Checked)
                checkButton.Font = new System.Drawing.Font(checkButton.Font, System.Drawing.FontStyle.Bold);
            else
                checkButton.Font = new System.Drawing.Font(checkButton.Font, System.Drawing.FontStyle.Regular);
        }


        /// <summary>
        /// The lock object and flag keep OnToggleNormAreaVisibility from running its command again
        /// while a toggle is in progress. The command can change the bound Checked properties,
        /// which raises EditValueChanged again.
        /// </summary>
        private readonly object _normAreaChangingLocker;
        private bool _handleChangeNormAreaRequest;

        private void OnToggleNormAreaVisibility(object sender, EventArgs e)
        {

            try
            {
                // Quick exit without taking the lock when a toggle is already in progress.
                if (_handleChangeNormAreaRequest)
                {
                    return;
                }
                
                // Makes the check and the set of the flag one step, so only one caller gets past
                // this point.
                lock (_normAreaChangingLocker)
                {
                    if (_handleChangeNormAreaRequest) return;
                    _handleChangeNormAreaRequest = true;
                }

                _handleChangeNormAreaRequest = true;


                // The sender's Tag is the wave number, 1, 3 or 5. A sender that is not a CheckEdit
                // passes a null argument to the command.
                var checkEdit = sender as CheckEdit;

                if (_viewModel.ToggleNormAreaForAbrTracesCommand.CanExecute(checkEdit?.Tag))
                {
                    _viewModel.ToggleNormAreaForAbrTracesCommand.Execute(checkEdit?.Tag);
                }
            }
            finally
            {
                // Runs on every exit from the try block, including the early returns above.
                _handleChangeNormAreaRequest = false;

            }
        }

        /// <summary>
        /// Reacts only to events raised by a LookUpEdit. The change command is called without an
        /// argument.
        /// </summary>
        private void OnChangeNormAreaType(object sender, EventArgs e)
        {
            if (!(sender is LookUpEdit))
                return;

            if (_viewModel.ChangeNormAreaCommand.CanExecute(null))
            {
                _viewModel.ChangeNormAreaCommand.Execute(null);
            }
        }

        private void OnViewActiveChanged(object sender, EventArgs e)
        {
            var hasPermission = PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests);
        }


        /// <summary>
        /// Runs only if the command allows it. The label shows the new factor through its binding
        /// to ScalingFactorText.
        /// </summary>
        private void OnScalingFactorChangedUp(object sender, EventArgs e)
        {
            if (_viewModel.IncreaseScalingFactorCommand.CanExecute(null))
            {
                _viewModel.IncreaseScalingFactorCommand.Execute(null);
            }
        }

        /// <summary>
        /// Besides running the decrease command, this makes the scaling-factor label's layout item
        /// visible.
        /// </summary>
        private void OnScalingFactorChangedDown(object sender, EventArgs e)
        {
            if (_viewModel.DecreaseScalingFactorCommand.CanExecute(null))
            {
                _viewModel.DecreaseScalingFactorCommand.Execute(null);
            }

            layoutScalingFactorDisplay.Visibility = LayoutVisibility.Always;
        }
        #endregion

        #region Interface Implementation

        /// <summary>
        /// MasterSelectedDetails and SideBySide reports get their own parameter sets. Any other
        /// category gets an empty dictionary.
        /// </summary>
        public PrintParameterDictionary GetPrintParameters(ReportCategory reportCategory)
        {
            var printParameters = new PrintParameterDictionary();

            switch (reportCategory)
            {
                case ReportCategory.MasterSelectedDetails:
                    {
                        printParameters.AddRange(CreateMasterSelectedDetailsPrintParameters());
                        break;
                    }
                case ReportCategory.SideBySide:
                    {
                        printParameters.AddRange(CreateSideBySidePrintParameters());
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            return printParameters;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Both parameters carry a Condition that matches only an AbrQuickTestInformation whose Id
        /// equals the current TestEntity's Id, so the report applies them to this test alone. The
        /// lambda reads _viewModel.TestEntity when it is evaluated, not when it is built.
        /// </summary>
        private PrintParameterDictionary CreateMasterSelectedDetailsPrintParameters()
        {
            var printParameters = new PrintParameterDictionary();
            var selectedStimulusLevels = new List<CheckEdit>();
            
            Func<object, bool> selectedTestCondition = abrTest =>
                                                                                {
                                                                                    var abrQuickTestInformation = abrTest as AbrQuickTestInformation;
                                                                                    return abrQuickTestInformation != null && abrQuickTestInformation.Id == _viewModel.TestEntity.Id;
                                                                                };

            var printParameterStimulusLevels = PrintParameter.Create(Signatures.PrintParameterAbrStimulusLevels, selectedStimulusLevels);
            printParameterStimulusLevels.Condition = selectedTestCondition;
            printParameters.Add(printParameterStimulusLevels);

            // The scaling factor is read when the parameters are created.
            var printParameterNanoVoltScale = PrintParameter.Create(Signatures.PrintParameterAbrNanoVoltScale, _viewModel.ScalingFactor);
            printParameterNanoVoltScale.Condition = selectedTestCondition;
            printParameters.Add(printParameterNanoVoltScale);

            return printParameters;
        }

        /// <summary>
        /// Side-by-side reports get only the scaling factor, under the same condition that limits
        /// it to the current test.
        /// </summary>
        private PrintParameterDictionary CreateSideBySidePrintParameters()
        {
            var printParameters = new PrintParameterDictionary();

                Func<object, bool> selectedTestCondition = abrTest =>
                                                                                    {
                                                                                        var abrQuickTestInformation = abrTest as AbrQuickTestInformation;
                                                                                        return abrQuickTestInformation != null && abrQuickTestInformation.Id == _viewModel.TestEntity.Id;
                                                                                    };

                var printParameterNanoVoltScale = PrintParameter.Create(Signatures.PrintParameterAbrNanoVoltScale, _viewModel.ScalingFactor);
                printParameterNanoVoltScale.Condition = selectedTestCondition;
                printParameters.Add(printParameterNanoVoltScale);

            return printParameters;
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Signature used with BeginInvoke to call FillFields on the UI thread.
        /// </summary>
        private delegate void OnUpdateDataCallback(AbrQuickTestInformation testInformation);

        /// <summary>
        /// The first FillFields call creates this helper and adds the lookup's NormAreaId binding
        /// once. Later calls only point it at the new test.
        /// </summary>
        private DataBindingHelper<AbrQuickTestInformation> _testDataBindingHelper;
        private bool _isTestBindingInitialized;
        /// <summary>
        /// Its negation is passed to SetNormAreaSelection as isNewTest.
        /// </summary>
        private bool loadTestFromDatabase;
        /// <summary>
        /// Refreshes the view for one test in this order: ear images by side, norm area selection
        /// and binding, tab visibility by test type, then the level-latency tab title.
        /// </summary>
        private void FillFields(AbrQuickTestInformation abrTestInformation)
        {
            if (!_isTestBindingInitialized)
            {
                _testDataBindingHelper = new DataBindingHelper<AbrQuickTestInformation>();
                _testDataBindingHelper.AddValue(lookupNormAreaSelection, t => t.NormAreaId);
                _isTestBindingInitialized = true;
            }

            _currentTestInformation = abrTestInformation;

            // Each ear image is shown only when TestHelper reports that side for the test.
            DevExpressLayoutHelper.Instance.SetVisible(rightEarImage, TestHelper.IsRightSide(abrTestInformation));
            DevExpressLayoutHelper.Instance.SetVisible(leftEarImage, TestHelper.IsLeftSide(abrTestInformation));

            // The test type is found by comparing TestTypeCode with the record identifier codes.
            bool isQuickAbrTest = abrTestInformation.TestTypeCode == (int)Type1077.DataExchange.Column.RecordIdentifiers.QuickAbrRecord;
            bool isEAbrTest = abrTestInformation.TestTypeCode == (int)Type1077.DataExchange.Column.RecordIdentifiers.EAbrRecord;
            bool isECochGTest = abrTestInformation.TestTypeCode == (int)Type1077.DataExchange.Column.RecordIdentifiers.ECochGRecord;

            // The norm area is chosen among those offered for the test before the lookup is bound
            // to it.
            SetNormAreaSelection(abrTestInformation, isQuickAbrTest, isEAbrTest, isECochGTest, !loadTestFromDatabase, _normAreaCheckBoxes, lookupNormAreaSelection, labelWaveNormArea);
            _testDataBindingHelper.ApplyDataSource(abrTestInformation);

            // Worked cases: Quick ABR hides both latency tabs and selects the additional ABR tab.
            // eABR shows the latency tab and hides level-latency. ECochG hides both. Any other
            // type shows both.
            tabLatencyInformation.PageVisible = !(isQuickAbrTest | isECochGTest);
            tabLevelLatency.PageVisible = !(isQuickAbrTest | isEAbrTest | isECochGTest);
            this.testInformationTabControl.SelectedTabPage = isQuickAbrTest ? tabAdditonalAbrInformation : tabLatencyInformation;

            // With the rate mode option, the level-latency tab takes the rate-latency title. This
            // never happens for Quick ABR tests.
            if (!isQuickAbrTest && TestHelper.IsAbrOptionEnabled(abrTestInformation.Options, AbrOptions.RateMode))
                tabLevelLatency.Text = PriroVel.AbrViewer_RateLatencyDiagram;
        }

        /// <summary>
        /// Builds a ribbon group with Save, Revert All Changes and Revert. The group goes on a page
        /// tagged with the module signature, inside a category that is added to
        /// ContextPageCategories.
        /// </summary>
        private void CreateRibbonBarCommands()
        {
            // Only states for static checking that the view model is set. Callers must assign it
            // first.
            Contract.Assume(_viewModel != null);

            RibbonPageGroup newTestGroup = ToolbarHelper.CreateModificationGroup("ABR",
                            UiCommand.Create(_viewModel.SaveCommand), // "Save" 
                            UiCommand.Create(_viewModel.RevertAllChangesCommand),  // "Revert All Changes"
                            UiCommand.Create(_viewModel.RevertLastChangeCommand)); // "Revert" 


            _abrSaveOptionPage = ToolbarHelper.CreateRibbonPage(AppResources.Ribbon_TestPluginContextPage);
            _abrSaveOptionPage.Tag = Signatures.ModuleMiraPatientBrowser;
            _abrSaveOptionPage.Groups.Add(newTestGroup);

            RibbonPageCategory category = ToolbarHelper.CreateRibbonCategory("ABR Test Information");
            category.Pages.Add(_abrSaveOptionPage);

            ContextPageCategories.Add(category);
        }

        /// <summary>
        /// Static, so it works only with the controls and test passed in. For Quick ABR, eABR and
        /// ECochG tests it hides every norm-area control. For other tests it fills the lookup with
        /// the norm areas offered for the test's transducers and stimulus type, picks a value,
        /// shows that value and writes it back to testDetail.NormAreaId. Any exception is logged
        /// and swallowed.
        /// </summary>
        private static void SetNormAreaSelection(AbrQuickTestInformation testDetail, bool isQuickAbr, bool isEAbr, bool isECochG, bool isNewTest, List<CheckEdit> normAreaCheckEdits, LookUpEdit lookUpNormArea, LabelControl normAreaLabel)
        {

            try
            {
                // A null StimulusType is treated as enum value 0.
                var stimulusType = (AbrStimulusType)(testDetail.StimulusType ?? 0);

                if (isQuickAbr || isEAbr || isECochG)
                {
                    if (normAreaCheckEdits != null)
                    {
                        foreach (var checkEditControl in normAreaCheckEdits)
                        {
                            DevExpressLayoutHelper.Instance.SetVisible(checkEditControl, false);
                        }
                    }

                    DevExpressLayoutHelper.Instance.SetVisible(lookUpNormArea, false);

                    if (normAreaLabel != null)
                        DevExpressLayoutHelper.Instance.SetVisible(normAreaLabel, false);
                }
                else
                {
                    var normAreas = StandardNormAreasProviderService.Instance.GetNormAreas(testDetail.TransducerTypeList, stimulusType);
                    lookUpNormArea.Properties.DataSource = normAreas;

                    // FirstOrDefault gives Guid.Empty when the test's NormAreaId is null or not
                    // among the offered areas. For example, with offered ids {A, B} and NormAreaId
                    // B the result is B. With NormAreaId C it is Guid.Empty.
                    var selectedNormAreaGuid = normAreas.Select(na => na.Id).FirstOrDefault(id => id == testDetail.NormAreaId);

                    // Without a match, the first offered area is used. If nothing is offered, the
                    // result stays Guid.Empty.
                    if (selectedNormAreaGuid == Guid.Empty)
                        selectedNormAreaGuid = normAreas.Select(na => na.Id).FirstOrDefault();

                    // A value already in the lookup, for example one left over from an earlier
                    // test, takes priority over the computed choice.
                    var value = lookUpNormArea.EditValue ?? selectedNormAreaGuid;

                    // The age-group lookup is used only when neither the test nor the lookup has
                    // an area yet and an age group is known. Its result replaces the value chosen
                    // above.
                    if (testDetail.NormAreaId == null && lookUpNormArea.EditValue == null && testDetail.AgeGroup != null)
                    {
                        var normAreaGuid = StandardNormAreasProviderService.Instance.GetNormAreaId(normAreas, testDetail.AgeGroup.Value, testDetail.TransducerTypeList, stimulusType);
                        // If the service finds no area for the age group, this fixed id is used.
                        value = normAreaGuid ?? new Guid("04D00072-E88E-43A5-8626-00B1B4A52226");
                    }


                    // For a new test, the DevExpressLookupEdit Value setter is used. Otherwise
                    // EditValue is set directly.
                    var lookupEdit = lookUpNormArea as DevExpressLookupEdit;

                    if (isNewTest && lookupEdit != null)
                        lookupEdit.Value = value;
                    else
                        lookUpNormArea.EditValue = value;
                    // value is an object. A non-Guid value makes the cast throw, and the catch
                    // below logs it. Guid.Empty is written when no areas are offered.
                    if (value != null)
                    {
                        testDetail.NormAreaId = (Guid)value;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Logged and swallowed, so FillFields continues and binds the lookup anyway.
                Logger.Error(ex, "Failure while getting the valid norm area for an ABR test");
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer container. Dispose releases it when disposing.
        /// </summary>
        private IContainer components = null;

        private PictureEdit rightEarImage;
        private LabelControl testResultHeader;
        private PictureEdit leftEarImage;
        private XtraTabControl testInformationTabControl;
        private XtraTabPage tabTestSettings;
        private XtraTabPage tabComments;
        private XtraTabPage tabAdditonalAbrInformation;
        private LabelControl scalingFactorValue;
        private DevExpressButton decreaseNvScaling;
        private DevExpressButton increaseNvScale;
        private XtraTabPage tabLatencyInformation;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutAbrTestViewer;
        private LayoutControlItem layoutAdditionalTestInformationTab;
        private LayoutControlItem leftEarPictureItem;
        private LayoutControlItem layoutTestViewerTitle;
        private LayoutControlItem layoutRightEarPictureItem;
        private LayoutControlItem layoutIncreaseZoom;
        private LayoutControlItem layoutScalingFactorDisplay;
        private LayoutControlItem layoutDecreaseZoom;
        private EmptySpaceItem emptySpaceItem5;
        private EmptySpaceItem emptySpaceItem1;
        private CheckEdit checkNormAreaWave5;
        private CheckEdit checkNormAreaWave3;
        private CheckEdit checkNormAreaWave1;
        private LayoutControlItem layoutWave1;
        private LayoutControlItem layoutWave3;
        private LayoutControlItem layoutWave5;
        private LabelControl labelWaveNormArea;
        private LayoutControlItem layoutNormAreaWaveSelectionTitle;
        private SplitterItem splitterItem1;
        private EmptySpaceItem emptySpaceItem2;
        private DevExpressLookupEdit lookupNormAreaSelection;
        private XtraTabPage tabLevelLatency;
        private System.Windows.Forms.DataVisualization.Charting.Chart levelLatencyChart;
        private CheckButton _abrTraceOrderingByWeigthed;
        private CheckButton _abrTraceOrderingOverlapping;
        private CheckButton _abrTraceOrderingByStimulusLevel;
        private CheckButton _abrTraceOrderingByTime;
        private LayoutControlItem layoutControlItem16;
        private LayoutControlItem layoutControlItem17;
        private LayoutControlItem layoutControlItem18;
        private LayoutControlItem layoutControlItem19;
        private LayoutControlItem layoutControlItem1;
        private EmptySpaceItem emptySpaceItem3;
        private LayoutControlItem layoutControlItem2;

        /// <summary>
        /// Disposes the designer container, if one exists, before the base class cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The four sort buttons share GroupIndex 1, the tab pages are added in
        /// display order, and texts and sizes come from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AbrQuickTestViewer));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            layoutControl1 = new LayoutControl();
            lookupNormAreaSelection = new DevExpressLookupEdit();
            _abrTraceOrderingByWeigthed = new CheckButton();
            _abrTraceOrderingOverlapping = new CheckButton();
            _abrTraceOrderingByStimulusLevel = new CheckButton();
            _abrTraceOrderingByTime = new CheckButton();
            labelWaveNormArea = new LabelControl();
            checkNormAreaWave1 = new CheckEdit();
            scalingFactorValue = new LabelControl();
            testInformationTabControl = new XtraTabControl();
            tabLatencyInformation = new XtraTabPage();
            tabLevelLatency = new XtraTabPage();
            levelLatencyChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            tabAdditonalAbrInformation = new XtraTabPage();
            tabTestSettings = new XtraTabPage();
            tabComments = new XtraTabPage();
            checkNormAreaWave3 = new CheckEdit();
            decreaseNvScaling = new DevExpressButton();
            leftEarImage = new PictureEdit();
            increaseNvScale = new DevExpressButton();
            checkNormAreaWave5 = new CheckEdit();
            rightEarImage = new PictureEdit();
            testResultHeader = new LabelControl();
            layoutAbrTestViewer = new LayoutControlGroup();
            layoutAdditionalTestInformationTab = new LayoutControlItem();
            layoutTestViewerTitle = new LayoutControlItem();
            layoutRightEarPictureItem = new LayoutControlItem();
            layoutIncreaseZoom = new LayoutControlItem();
            layoutScalingFactorDisplay = new LayoutControlItem();
            layoutDecreaseZoom = new LayoutControlItem();
            emptySpaceItem5 = new EmptySpaceItem();
            emptySpaceItem1 = new EmptySpaceItem();
            layoutWave5 = new LayoutControlItem();
            layoutWave3 = new LayoutControlItem();
            layoutWave1 = new LayoutControlItem();
            layoutNormAreaWaveSelectionTitle = new LayoutControlItem();
            splitterItem1 = new SplitterItem();
            layoutControlItem16 = new LayoutControlItem();
            layoutControlItem17 = new LayoutControlItem();
            layoutControlItem18 = new LayoutControlItem();
            layoutControlItem19 = new LayoutControlItem();
            emptySpaceItem2 = new EmptySpaceItem();
            layoutControlItem1 = new LayoutControlItem();
            emptySpaceItem3 = new EmptySpaceItem();
            layoutControlItem2 = new LayoutControlItem();
            leftEarPictureItem = new LayoutControlItem();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)lookupNormAreaSelection.Properties).BeginInit();
            ((ISupportInitialize)checkNormAreaWave1.Properties).BeginInit();
            ((ISupportInitialize)testInformationTabControl).BeginInit();
            testInformationTabControl.SuspendLayout();
            tabLevelLatency.SuspendLayout();
            ((ISupportInitialize)levelLatencyChart).BeginInit();
            ((ISupportInitialize)checkNormAreaWave3.Properties).BeginInit();
            ((ISupportInitialize)leftEarImage.Properties).BeginInit();
            ((ISupportInitialize)checkNormAreaWave5.Properties).BeginInit();
            ((ISupportInitialize)rightEarImage.Properties).BeginInit();
            ((ISupportInitialize)layoutAbrTestViewer).BeginInit();
            ((ISupportInitialize)layoutAdditionalTestInformationTab).BeginInit();
            ((ISupportInitialize)layoutTestViewerTitle).BeginInit();
            ((ISupportInitialize)layoutRightEarPictureItem).BeginInit();
            ((ISupportInitialize)layoutIncreaseZoom).BeginInit();
            ((ISupportInitialize)layoutScalingFactorDisplay).BeginInit();
            ((ISupportInitialize)layoutDecreaseZoom).BeginInit();
            ((ISupportInitialize)emptySpaceItem5).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            ((ISupportInitialize)layoutWave5).BeginInit();
            ((ISupportInitialize)layoutWave3).BeginInit();
            ((ISupportInitialize)layoutWave1).BeginInit();
            ((ISupportInitialize)layoutNormAreaWaveSelectionTitle).BeginInit();
            ((ISupportInitialize)splitterItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem16).BeginInit();
            ((ISupportInitialize)layoutControlItem17).BeginInit();
            ((ISupportInitialize)layoutControlItem18).BeginInit();
            ((ISupportInitialize)layoutControlItem19).BeginInit();
            ((ISupportInitialize)emptySpaceItem2).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)emptySpaceItem3).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            ((ISupportInitialize)leftEarPictureItem).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomizationMenu = false;
            layoutControl1.Controls.Add(lookupNormAreaSelection);
            layoutControl1.Controls.Add(_abrTraceOrderingByWeigthed);
            layoutControl1.Controls.Add(_abrTraceOrderingOverlapping);
            layoutControl1.Controls.Add(_abrTraceOrderingByStimulusLevel);
            layoutControl1.Controls.Add(_abrTraceOrderingByTime);
            layoutControl1.Controls.Add(labelWaveNormArea);
            layoutControl1.Controls.Add(checkNormAreaWave1);
            layoutControl1.Controls.Add(scalingFactorValue);
            layoutControl1.Controls.Add(testInformationTabControl);
            layoutControl1.Controls.Add(checkNormAreaWave3);
            layoutControl1.Controls.Add(decreaseNvScaling);
            layoutControl1.Controls.Add(leftEarImage);
            layoutControl1.Controls.Add(increaseNvScale);
            layoutControl1.Controls.Add(checkNormAreaWave5);
            layoutControl1.Controls.Add(rightEarImage);
            layoutControl1.Controls.Add(testResultHeader);
            resources.ApplyResources(layoutControl1, "layoutControl1");
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(3490, -30, 250, 350);
            layoutControl1.Root = layoutAbrTestViewer;
            // 
            // lookupNormAreaSelection
            // 
            lookupNormAreaSelection.DataSource = null;
            lookupNormAreaSelection.EnterMoveNextControl = true;
            lookupNormAreaSelection.FormatString = null;
            lookupNormAreaSelection.IsActive = true;
            lookupNormAreaSelection.IsReadOnly = false;
            lookupNormAreaSelection.IsUndoing = false;
            resources.ApplyResources(lookupNormAreaSelection, "lookupNormAreaSelection");
            lookupNormAreaSelection.Name = "lookupNormAreaSelection";
            lookupNormAreaSelection.Properties.Appearance.BorderColor = (Color)resources.GetObject("lookupNormAreaSelection.Properties.Appearance.BorderColor");
            lookupNormAreaSelection.Properties.Appearance.Options.UseBorderColor = true;
            lookupNormAreaSelection.Properties.BorderStyle = BorderStyles.Simple;
            lookupNormAreaSelection.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton((ButtonPredefines)resources.GetObject("lookupNormAreaSelection.Properties.Buttons"))});
            lookupNormAreaSelection.ShowEmptyElement = true;
            lookupNormAreaSelection.StyleController = layoutControl1;
            lookupNormAreaSelection.Validator = null;
            lookupNormAreaSelection.Value = null;
            // 
            // _abrTraceOrderingByWeigthed
            // 
            _abrTraceOrderingByWeigthed.GroupIndex = 1;
            _abrTraceOrderingByWeigthed.ImageLocation = ImageLocation.MiddleCenter;
            resources.ApplyResources(_abrTraceOrderingByWeigthed, "_abrTraceOrderingByWeigthed");
            _abrTraceOrderingByWeigthed.Name = "_abrTraceOrderingByWeigthed";
            _abrTraceOrderingByWeigthed.StyleController = layoutControl1;
            _abrTraceOrderingByWeigthed.TabStop = false;
            // 
            // _abrTraceOrderingOverlapping
            // 
            _abrTraceOrderingOverlapping.GroupIndex = 1;
            _abrTraceOrderingOverlapping.ImageLocation = ImageLocation.MiddleCenter;
            resources.ApplyResources(_abrTraceOrderingOverlapping, "_abrTraceOrderingOverlapping");
            _abrTraceOrderingOverlapping.Name = "_abrTraceOrderingOverlapping";
            _abrTraceOrderingOverlapping.StyleController = layoutControl1;
            _abrTraceOrderingOverlapping.TabStop = false;
            // 
            // _abrTraceOrderingByStimulusLevel
            // 
            _abrTraceOrderingByStimulusLevel.GroupIndex = 1;
            _abrTraceOrderingByStimulusLevel.ImageLocation = ImageLocation.MiddleCenter;
            resources.ApplyResources(_abrTraceOrderingByStimulusLevel, "_abrTraceOrderingByStimulusLevel");
            _abrTraceOrderingByStimulusLevel.Name = "_abrTraceOrderingByStimulusLevel";
            _abrTraceOrderingByStimulusLevel.StyleController = layoutControl1;
            _abrTraceOrderingByStimulusLevel.TabStop = false;
            // 
            // _abrTraceOrderingByTime
            // 
            _abrTraceOrderingByTime.AllowGlyphSkinning = DefaultBoolean.False;
            _abrTraceOrderingByTime.GroupIndex = 1;
            _abrTraceOrderingByTime.ImageLocation = ImageLocation.MiddleCenter;
            resources.ApplyResources(_abrTraceOrderingByTime, "_abrTraceOrderingByTime");
            _abrTraceOrderingByTime.Name = "_abrTraceOrderingByTime";
            _abrTraceOrderingByTime.StyleController = layoutControl1;
            _abrTraceOrderingByTime.TabStop = false;
            // 
            // labelWaveNormArea
            // 
            resources.ApplyResources(labelWaveNormArea, "labelWaveNormArea");
            labelWaveNormArea.Name = "labelWaveNormArea";
            labelWaveNormArea.StyleController = layoutControl1;
            // 
            // checkNormAreaWave1
            // 
            checkNormAreaWave1.AutoSizeInLayoutControl = true;
            resources.ApplyResources(checkNormAreaWave1, "checkNormAreaWave1");
            checkNormAreaWave1.Name = "checkNormAreaWave1";
            checkNormAreaWave1.Properties.Caption = resources.GetString("checkNormAreaWave1.Properties.Caption");
            checkNormAreaWave1.StyleController = layoutControl1;
            // 
            // scalingFactorValue
            // 
            scalingFactorValue.Appearance.Font = (Font)resources.GetObject("scalingFactorValue.Appearance.Font");
            scalingFactorValue.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(scalingFactorValue, "scalingFactorValue");
            scalingFactorValue.Name = "scalingFactorValue";
            scalingFactorValue.StyleController = layoutControl1;
            // 
            // testInformationTabControl
            // 
            resources.ApplyResources(testInformationTabControl, "testInformationTabControl");
            testInformationTabControl.Name = "testInformationTabControl";
            testInformationTabControl.SelectedTabPage = tabLatencyInformation;
            testInformationTabControl.TabPages.AddRange(new XtraTabPage[] {
                tabLatencyInformation,
                tabLevelLatency,
                tabAdditonalAbrInformation,
                tabTestSettings,
                tabComments});
            // 
            // tabLatencyInformation
            // 
            tabLatencyInformation.Name = "tabLatencyInformation";
            resources.ApplyResources(tabLatencyInformation, "tabLatencyInformation");
            // 
            // tabLevelLatency
            // 
            tabLevelLatency.Controls.Add(levelLatencyChart);
            tabLevelLatency.Name = "tabLevelLatency";
            resources.ApplyResources(tabLevelLatency, "tabLevelLatency");
            // 
            // levelLatencyChart
            // 
            chartArea1.Name = "ChartArea1";
            levelLatencyChart.ChartAreas.Add(chartArea1);
            resources.ApplyResources(levelLatencyChart, "levelLatencyChart");
            legend1.Name = "Legend1";
            levelLatencyChart.Legends.Add(legend1);
            levelLatencyChart.Name = "levelLatencyChart";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            levelLatencyChart.Series.Add(series1);
            // 
            // tabAdditonalAbrInformation
            // 
            tabAdditonalAbrInformation.Name = "tabAdditonalAbrInformation";
            resources.ApplyResources(tabAdditonalAbrInformation, "tabAdditonalAbrInformation");
            // 
            // tabTestSettings
            // 
            tabTestSettings.Name = "tabTestSettings";
            resources.ApplyResources(tabTestSettings, "tabTestSettings");
            // 
            // tabComments
            // 
            tabComments.Name = "tabComments";
            resources.ApplyResources(tabComments, "tabComments");
            // 
            // checkNormAreaWave3
            // 
            checkNormAreaWave3.AutoSizeInLayoutControl = true;
            resources.ApplyResources(checkNormAreaWave3, "checkNormAreaWave3");
            checkNormAreaWave3.Name = "checkNormAreaWave3";
            checkNormAreaWave3.Properties.Caption = resources.GetString("checkNormAreaWave3.Properties.Caption");
            checkNormAreaWave3.StyleController = layoutControl1;
            // 
            // decreaseNvScaling
            // 
            decreaseNvScaling.ImageLocation = ImageLocation.MiddleLeft;
            decreaseNvScaling.IsActive = true;
            decreaseNvScaling.IsReadOnly = true;
            resources.ApplyResources(decreaseNvScaling, "decreaseNvScaling");
            decreaseNvScaling.Name = "decreaseNvScaling";
            decreaseNvScaling.StyleController = layoutControl1;
            // 
            // leftEarImage
            // 
            resources.ApplyResources(leftEarImage, "leftEarImage");
            leftEarImage.Name = "leftEarImage";
            leftEarImage.Properties.Appearance.BackColor = (Color)resources.GetObject("leftEarImage.Properties.Appearance.BackColor");
            leftEarImage.Properties.Appearance.Options.UseBackColor = true;
            leftEarImage.Properties.BorderStyle = BorderStyles.NoBorder;
            leftEarImage.StyleController = layoutControl1;
            // 
            // increaseNvScale
            // 
            increaseNvScale.ImageLocation = ImageLocation.MiddleLeft;
            increaseNvScale.IsActive = true;
            increaseNvScale.IsReadOnly = true;
            resources.ApplyResources(increaseNvScale, "increaseNvScale");
            increaseNvScale.Name = "increaseNvScale";
            increaseNvScale.StyleController = layoutControl1;
            // 
            // checkNormAreaWave5
            // 
            checkNormAreaWave5.AutoSizeInLayoutControl = true;
            resources.ApplyResources(checkNormAreaWave5, "checkNormAreaWave5");
            checkNormAreaWave5.Name = "checkNormAreaWave5";
            checkNormAreaWave5.Properties.Caption = resources.GetString("checkNormAreaWave5.Properties.Caption");
            checkNormAreaWave5.StyleController = layoutControl1;
            // 
            // rightEarImage
            // 
            resources.ApplyResources(rightEarImage, "rightEarImage");
            rightEarImage.Name = "rightEarImage";
            rightEarImage.Properties.Appearance.BackColor = (Color)resources.GetObject("rightEarImage.Properties.Appearance.BackColor");
            rightEarImage.Properties.Appearance.Options.UseBackColor = true;
            rightEarImage.Properties.BorderStyle = BorderStyles.NoBorder;
            rightEarImage.StyleController = layoutControl1;
            // 
            // testResultHeader
            // 
            testResultHeader.Appearance.Font = (Font)resources.GetObject("testResultHeader.Appearance.Font");
            testResultHeader.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            testResultHeader.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            resources.ApplyResources(testResultHeader, "testResultHeader");
            testResultHeader.Name = "testResultHeader";
            testResultHeader.StyleController = layoutControl1;
            // 
            // layoutAbrTestViewer
            // 
            resources.ApplyResources(layoutAbrTestViewer, "layoutAbrTestViewer");
            layoutAbrTestViewer.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutAbrTestViewer.GroupBordersVisible = false;
            layoutAbrTestViewer.Items.AddRange(new BaseLayoutItem[] {
                layoutAdditionalTestInformationTab,
                layoutTestViewerTitle,
                layoutRightEarPictureItem,
                layoutIncreaseZoom,
                layoutScalingFactorDisplay,
                layoutDecreaseZoom,
                emptySpaceItem5,
                emptySpaceItem1,
                layoutWave5,
                layoutWave3,
                layoutWave1,
                layoutNormAreaWaveSelectionTitle,
                splitterItem1,
                layoutControlItem16,
                layoutControlItem17,
                layoutControlItem18,
                layoutControlItem19,
                emptySpaceItem2,
                layoutControlItem1,
                emptySpaceItem3,
                layoutControlItem2,
                leftEarPictureItem});
            layoutAbrTestViewer.Location = new Point(0, 0);
            layoutAbrTestViewer.Name = "Root";
            layoutAbrTestViewer.OptionsItemText.TextToControlDistance = 5;
            layoutAbrTestViewer.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutAbrTestViewer.Size = new Size(546, 670);
            layoutAbrTestViewer.TextVisible = false;
            // 
            // layoutAdditionalTestInformationTab
            // 
            layoutAdditionalTestInformationTab.Control = testInformationTabControl;
            resources.ApplyResources(layoutAdditionalTestInformationTab, "layoutAdditionalTestInformationTab");
            layoutAdditionalTestInformationTab.Location = new Point(0, 318);
            layoutAdditionalTestInformationTab.Name = "layoutAdditionalTestInformationTab";
            layoutAdditionalTestInformationTab.Size = new Size(546, 352);
            layoutAdditionalTestInformationTab.TextSize = new Size(0, 0);
            layoutAdditionalTestInformationTab.TextToControlDistance = 0;
            layoutAdditionalTestInformationTab.TextVisible = false;
            // 
            // layoutTestViewerTitle
            // 
            layoutTestViewerTitle.Control = testResultHeader;
            resources.ApplyResources(layoutTestViewerTitle, "layoutTestViewerTitle");
            layoutTestViewerTitle.Location = new Point(32, 0);
            layoutTestViewerTitle.Name = "layoutTestViewerTitle";
            layoutTestViewerTitle.Size = new Size(404, 30);
            layoutTestViewerTitle.TextSize = new Size(0, 0);
            layoutTestViewerTitle.TextToControlDistance = 0;
            layoutTestViewerTitle.TextVisible = false;
            // 
            // layoutRightEarPictureItem
            // 
            layoutRightEarPictureItem.Control = leftEarImage;
            resources.ApplyResources(layoutRightEarPictureItem, "layoutRightEarPictureItem");
            layoutRightEarPictureItem.Location = new Point(436, 0);
            layoutRightEarPictureItem.Name = "layoutRightEarPictureItem";
            layoutRightEarPictureItem.Size = new Size(32, 289);
            layoutRightEarPictureItem.TextSize = new Size(0, 0);
            layoutRightEarPictureItem.TextToControlDistance = 0;
            layoutRightEarPictureItem.TextVisible = false;
            // 
            // layoutIncreaseZoom
            // 
            layoutIncreaseZoom.Control = increaseNvScale;
            resources.ApplyResources(layoutIncreaseZoom, "layoutIncreaseZoom");
            layoutIncreaseZoom.Location = new Point(468, 105);
            layoutIncreaseZoom.MaxSize = new Size(0, 54);
            layoutIncreaseZoom.MinSize = new Size(23, 26);
            layoutIncreaseZoom.Name = "layoutIncreaseZoom";
            layoutIncreaseZoom.Size = new Size(78, 26);
            layoutIncreaseZoom.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutIncreaseZoom.TextSize = new Size(0, 0);
            layoutIncreaseZoom.TextToControlDistance = 0;
            layoutIncreaseZoom.TextVisible = false;
            // 
            // layoutScalingFactorDisplay
            // 
            layoutScalingFactorDisplay.Control = scalingFactorValue;
            resources.ApplyResources(layoutScalingFactorDisplay, "layoutScalingFactorDisplay");
            layoutScalingFactorDisplay.Location = new Point(468, 88);
            layoutScalingFactorDisplay.MaxSize = new Size(0, 54);
            layoutScalingFactorDisplay.MinSize = new Size(43, 17);
            layoutScalingFactorDisplay.Name = "layoutScalingFactorDisplay";
            layoutScalingFactorDisplay.Size = new Size(78, 17);
            layoutScalingFactorDisplay.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutScalingFactorDisplay.TextSize = new Size(0, 0);
            layoutScalingFactorDisplay.TextToControlDistance = 0;
            layoutScalingFactorDisplay.TextVisible = false;
            // 
            // layoutDecreaseZoom
            // 
            layoutDecreaseZoom.Control = decreaseNvScaling;
            resources.ApplyResources(layoutDecreaseZoom, "layoutDecreaseZoom");
            layoutDecreaseZoom.Location = new Point(468, 36);
            layoutDecreaseZoom.MaxSize = new Size(0, 54);
            layoutDecreaseZoom.MinSize = new Size(20, 26);
            layoutDecreaseZoom.Name = "layoutDecreaseZoom";
            layoutDecreaseZoom.Size = new Size(78, 26);
            layoutDecreaseZoom.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutDecreaseZoom.TextSize = new Size(0, 0);
            layoutDecreaseZoom.TextToControlDistance = 0;
            layoutDecreaseZoom.TextVisible = false;
            // 
            // emptySpaceItem5
            // 
            emptySpaceItem5.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceItem5, "emptySpaceItem5");
            emptySpaceItem5.Location = new Point(468, 157);
            emptySpaceItem5.Name = "emptySpaceItem5";
            emptySpaceItem5.Size = new Size(78, 10);
            emptySpaceItem5.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceItem1, "emptySpaceItem1");
            emptySpaceItem1.Location = new Point(468, 0);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(78, 10);
            emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // layoutWave5
            // 
            layoutWave5.Control = checkNormAreaWave5;
            resources.ApplyResources(layoutWave5, "layoutWave5");
            layoutWave5.Location = new Point(468, 256);
            layoutWave5.MaxSize = new Size(0, 23);
            layoutWave5.MinSize = new Size(41, 23);
            layoutWave5.Name = "layoutWave5";
            layoutWave5.Size = new Size(78, 23);
            layoutWave5.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutWave5.TextSize = new Size(0, 0);
            layoutWave5.TextToControlDistance = 0;
            layoutWave5.TextVisible = false;
            // 
            // layoutWave3
            // 
            layoutWave3.Control = checkNormAreaWave3;
            resources.ApplyResources(layoutWave3, "layoutWave3");
            layoutWave3.Location = new Point(468, 233);
            layoutWave3.MaxSize = new Size(0, 23);
            layoutWave3.MinSize = new Size(41, 23);
            layoutWave3.Name = "layoutWave3";
            layoutWave3.Size = new Size(78, 23);
            layoutWave3.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutWave3.TextSize = new Size(0, 0);
            layoutWave3.TextToControlDistance = 0;
            layoutWave3.TextVisible = false;
            // 
            // layoutWave1
            // 
            layoutWave1.Control = checkNormAreaWave1;
            resources.ApplyResources(layoutWave1, "layoutWave1");
            layoutWave1.Location = new Point(468, 184);
            layoutWave1.MaxSize = new Size(0, 23);
            layoutWave1.MinSize = new Size(41, 23);
            layoutWave1.Name = "layoutWave1";
            layoutWave1.Size = new Size(78, 23);
            layoutWave1.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutWave1.TextSize = new Size(0, 0);
            layoutWave1.TextToControlDistance = 0;
            layoutWave1.TextVisible = false;
            // 
            // layoutNormAreaWaveSelectionTitle
            // 
            layoutNormAreaWaveSelectionTitle.Control = labelWaveNormArea;
            resources.ApplyResources(layoutNormAreaWaveSelectionTitle, "layoutNormAreaWaveSelectionTitle");
            layoutNormAreaWaveSelectionTitle.Location = new Point(468, 167);
            layoutNormAreaWaveSelectionTitle.MaxSize = new Size(0, 23);
            layoutNormAreaWaveSelectionTitle.MinSize = new Size(32, 17);
            layoutNormAreaWaveSelectionTitle.Name = "layoutNormAreaWaveSelectionTitle";
            layoutNormAreaWaveSelectionTitle.Size = new Size(78, 17);
            layoutNormAreaWaveSelectionTitle.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutNormAreaWaveSelectionTitle.TextSize = new Size(0, 0);
            layoutNormAreaWaveSelectionTitle.TextToControlDistance = 0;
            layoutNormAreaWaveSelectionTitle.TextVisible = false;
            // 
            // splitterItem1
            // 
            splitterItem1.AllowHotTrack = true;
            resources.ApplyResources(splitterItem1, "splitterItem1");
            splitterItem1.Location = new Point(32, 313);
            splitterItem1.Name = "splitterItem1";
            splitterItem1.Size = new Size(514, 5);
            // 
            // layoutControlItem16
            // 
            layoutControlItem16.Control = _abrTraceOrderingByTime;
            resources.ApplyResources(layoutControlItem16, "layoutControlItem16");
            layoutControlItem16.Location = new Point(468, 207);
            layoutControlItem16.Name = "layoutControlItem16";
            layoutControlItem16.Size = new Size(78, 26);
            layoutControlItem16.TextSize = new Size(0, 0);
            layoutControlItem16.TextToControlDistance = 0;
            layoutControlItem16.TextVisible = false;
            // 
            // layoutControlItem17
            // 
            layoutControlItem17.Control = _abrTraceOrderingByStimulusLevel;
            resources.ApplyResources(layoutControlItem17, "layoutControlItem17");
            layoutControlItem17.Location = new Point(468, 131);
            layoutControlItem17.Name = "layoutControlItem17";
            layoutControlItem17.Size = new Size(78, 26);
            layoutControlItem17.TextSize = new Size(0, 0);
            layoutControlItem17.TextToControlDistance = 0;
            layoutControlItem17.TextVisible = false;
            // 
            // layoutControlItem18
            // 
            layoutControlItem18.Control = _abrTraceOrderingOverlapping;
            resources.ApplyResources(layoutControlItem18, "layoutControlItem18");
            layoutControlItem18.Location = new Point(468, 10);
            layoutControlItem18.Name = "layoutControlItem18";
            layoutControlItem18.Size = new Size(78, 26);
            layoutControlItem18.TextSize = new Size(0, 0);
            layoutControlItem18.TextToControlDistance = 0;
            layoutControlItem18.TextVisible = false;
            // 
            // layoutControlItem19
            // 
            layoutControlItem19.Control = _abrTraceOrderingByWeigthed;
            resources.ApplyResources(layoutControlItem19, "layoutControlItem19");
            layoutControlItem19.Location = new Point(468, 62);
            layoutControlItem19.Name = "layoutControlItem19";
            layoutControlItem19.Size = new Size(78, 26);
            layoutControlItem19.TextSize = new Size(0, 0);
            layoutControlItem19.TextToControlDistance = 0;
            layoutControlItem19.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceItem2, "emptySpaceItem2");
            emptySpaceItem2.Location = new Point(468, 279);
            emptySpaceItem2.MaxSize = new Size(78, 0);
            emptySpaceItem2.MinSize = new Size(78, 10);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new Size(78, 10);
            emptySpaceItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem2.TextSize = new Size(0, 0);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = lookupNormAreaSelection;
            resources.ApplyResources(layoutControlItem1, "layoutControlItem1");
            layoutControlItem1.Location = new Point(32, 289);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(297, 24);
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextToControlDistance = 0;
            layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceItem3, "emptySpaceItem3");
            emptySpaceItem3.Location = new Point(329, 289);
            emptySpaceItem3.MinSize = new Size(104, 24);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new Size(217, 24);
            emptySpaceItem3.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem3.TextSize = new Size(0, 0);
            // 
            // layoutControlItem2
            // 
            resources.ApplyResources(layoutControlItem2, "layoutControlItem2");
            layoutControlItem2.Location = new Point(32, 30);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new Size(404, 259);
            layoutControlItem2.TextSize = new Size(0, 0);
            layoutControlItem2.TextToControlDistance = 0;
            layoutControlItem2.TextVisible = false;
            // 
            // leftEarPictureItem
            // 
            leftEarPictureItem.Control = rightEarImage;
            resources.ApplyResources(leftEarPictureItem, "leftEarPictureItem");
            leftEarPictureItem.Location = new Point(0, 0);
            leftEarPictureItem.Name = "leftEarPictureItem";
            leftEarPictureItem.Size = new Size(32, 318);
            leftEarPictureItem.TextSize = new Size(0, 0);
            leftEarPictureItem.TextToControlDistance = 0;
            leftEarPictureItem.TextVisible = false;
            // 
            // AbrQuickTestViewer
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(layoutControl1);
            DoubleBuffered = true;
            Name = "AbrQuickTestViewer";
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)lookupNormAreaSelection.Properties).EndInit();
            ((ISupportInitialize)checkNormAreaWave1.Properties).EndInit();
            ((ISupportInitialize)testInformationTabControl).EndInit();
            testInformationTabControl.ResumeLayout(false);
            tabLevelLatency.ResumeLayout(false);
            ((ISupportInitialize)levelLatencyChart).EndInit();
            ((ISupportInitialize)checkNormAreaWave3.Properties).EndInit();
            ((ISupportInitialize)leftEarImage.Properties).EndInit();
            ((ISupportInitialize)checkNormAreaWave5.Properties).EndInit();
            ((ISupportInitialize)rightEarImage.Properties).EndInit();
            ((ISupportInitialize)layoutAbrTestViewer).EndInit();
            ((ISupportInitialize)layoutAdditionalTestInformationTab).EndInit();
            ((ISupportInitialize)layoutTestViewerTitle).EndInit();
            ((ISupportInitialize)layoutRightEarPictureItem).EndInit();
            ((ISupportInitialize)layoutIncreaseZoom).EndInit();
            ((ISupportInitialize)layoutScalingFactorDisplay).EndInit();
            ((ISupportInitialize)layoutDecreaseZoom).EndInit();
            ((ISupportInitialize)emptySpaceItem5).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ((ISupportInitialize)layoutWave5).EndInit();
            ((ISupportInitialize)layoutWave3).EndInit();
            ((ISupportInitialize)layoutWave1).EndInit();
            ((ISupportInitialize)layoutNormAreaWaveSelectionTitle).EndInit();
            ((ISupportInitialize)splitterItem1).EndInit();
            ((ISupportInitialize)layoutControlItem16).EndInit();
            ((ISupportInitialize)layoutControlItem17).EndInit();
            ((ISupportInitialize)layoutControlItem18).EndInit();
            ((ISupportInitialize)layoutControlItem19).EndInit();
            ((ISupportInitialize)emptySpaceItem2).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)emptySpaceItem3).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ((ISupportInitialize)leftEarPictureItem).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
