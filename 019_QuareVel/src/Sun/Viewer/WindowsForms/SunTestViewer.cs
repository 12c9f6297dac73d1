/*
 * Shows one SUN test record in a tabbed Windows Forms viewer. The constructor that takes a view
 * model subscribes to its PropertyChanged event. Each time "TestEntity" changes, UpdateTestDetails
 * copies the record into labels, row visibility, a three-light state gauge and the embedded
 * settings viewer. Level mode 0 shows an averaged SNR threshold and hides the level and score
 * rows; any other mode shows the test level and the score. The lights come from a stored result if
 * one exists, otherwise from score thresholds picked by language id. The static Sum and Mean
 * helpers do not touch the viewer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AudiologyTest.Viewer.WindowsForms;
using DevExpress.XtraGauges.Core.Base;
using DevExpress.XtraGauges.Core.Drawing;
using DevExpress.XtraGauges.Core.Model;
using DevExpress.XtraGauges.Win;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.Properties;
using QuareVel.Sun.PersistenceLayer;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;

namespace QuareVel.Sun.Viewer.WindowsForms
{
    /// <summary>
    /// Hidden from the designer toolbox, since a usable instance needs the view-model constructor.
    /// </summary>
    [ToolboxItem(false)]
    public sealed class SunTestViewer : TestDetailViewerBase
    {
        #region Fields

        /// <summary>
        /// Assigned only by the view-model constructor, so it stays null after the parameterless
        /// constructor, and such an instance never updates.
        /// </summary>
        private readonly TestViewModel<SunTestInformation, ISunTestInformationContext> _viewModel;
        /// <summary>
        /// Hosted on the device information tab; UpdateTestDetails hands it every non-null record
        /// as its last step.
        /// </summary>
        private readonly TestSettingViewer _testSettingViewer;
        /// <summary>
        /// Created only when a view model of the expected type is present, and hosted on the
        /// comments tab.
        /// </summary>
        private readonly global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer.TestCommentViewer _testCommentViewer;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl TestLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupTestResultViewer;
        private DevExpress.XtraTab.XtraTabPage tabTestResult;
        private DevExpress.XtraEditors.PictureEdit _rightEarImage;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemLeftEar;
        private DevExpress.XtraEditors.LabelControl TestResultHeader;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemTestResultHeader;
        private DevExpress.XtraEditors.PictureEdit _leftEarImage;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemRightEar;
        private DevExpress.XtraTab.XtraTabControl TestInformation;
        private DevExpress.XtraTab.XtraTabPage tabDeviceInformation;
        private DevExpress.XtraLayout.LayoutControlItem layoutDeviceSerial;
        private DevExpress.XtraLayout.LayoutControlItem layoutFirmwareBuild;
        private DevExpress.XtraLayout.LayoutControlItem layoutTestFacility;
        private DevExpress.XtraLayout.LayoutControlItem layoutLocation;
        private DevExpress.XtraLayout.LayoutControlItem layoutProbeSerial;
        private DevExpress.XtraLayout.LayoutControlItem layoutProbeCalibrationDate;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraGrid.Columns.GridColumn level;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency1;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency2;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency3;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency4;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency5;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency6;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency7;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency8;
        private DevExpress.XtraEditors.LabelControl noiseRms;
        private DevExpress.XtraEditors.LabelControl result;
        private DevExpress.XtraEditors.LabelControl testLevel;
        private DevExpress.XtraLayout.LayoutControlItem layoutLevel;
        private DevExpress.XtraLayout.LayoutControlItem layoutResult;
        private DevExpress.XtraLayout.LayoutControlItem layoutNoiseRms;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupTestDetails;
        private DevExpress.XtraGauges.Win.GaugeControl gaugeControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutTestStateIndicator;
        private DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent stateIndicatorComponent2;
        /// <summary>
        /// Its Indicators collection is, in order, the top, middle and bottom lights
        /// (stateIndicatorComponent1, 3 and 4). UpdateTestDetails addresses them by index 0, 1 and
        /// 2, so reordering them in InitializeComponent changes which light means what.
        /// </summary>
        private DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorGauge testResultIndicator;
        private DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent stateIndicatorComponent1;
        private DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent stateIndicatorComponent3;
        private DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent stateIndicatorComponent4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraGauges.Win.Base.LabelComponent invalidResponseScore;
        private DevExpress.XtraGauges.Win.Base.LabelComponent unknownResponseScore;
        private DevExpress.XtraGauges.Win.Base.LabelComponent validResponseScore;
        private DevExpress.XtraTab.XtraTabPage tabComments;
        private DevExpress.XtraEditors.LabelControl langauge;
        private DevExpress.XtraLayout.LayoutControlItem layoutLanguage;
        private DevExpress.XtraEditors.LabelControl characterset;
        private DevExpress.XtraLayout.LayoutControlItem layoutCharacterset;
        private DevExpress.XtraEditors.LabelControl testThreshold;
        private DevExpress.XtraLayout.LayoutControlItem layoutThreshold;
        private DevExpress.XtraEditors.LabelControl testNoiseType;
        private DevExpress.XtraLayout.LayoutControlItem layoutNoise;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Builds the designer layout first, because every later step uses controls that
        /// InitializeComponent creates.
        /// </summary>
        public SunTestViewer()
        {
            InitializeComponent();

            _testSettingViewer = new TestSettingViewer
                {
                    Dock = DockStyle.Fill
                };

            tabDeviceInformation.Controls.Add(_testSettingViewer);

            Dock = DockStyle.Fill;
            AutoScroll = true;
            // Using MinimumSize as the scroll minimum shows scrollbars, rather than squeezing the
            // layout, once the control is made smaller than that size.
            AutoScrollMinSize = MinimumSize;

            // Set after InitializeComponent, so these application images replace whatever the
            // resource file put in the pictures.
            _rightEarImage.Image = AppResources.Right_Ear;
            _leftEarImage.Image = AppResources.Left_Ear;

            // Both ear pictures share one empty menu, so a right-click on them offers no entries.
            ContextMenu rightClickMenu = new ContextMenu();
            _rightEarImage.Properties.ContextMenu = rightClickMenu;
            _leftEarImage.Properties.ContextMenu = rightClickMenu;
        }

        /// <summary>
        /// Chains to this() so that every control exists before the event is wired up.
        /// </summary>
        public SunTestViewer(ITestViewModel viewModel)
            : this()
        {
            Contract.Requires<ArgumentNullException>(viewModel != null, "viewModel != null");
            Contract.Requires<InvalidOperationException>(viewModel is TestViewModel<SunTestInformation, ISunTestInformationContext>, "viewModel is TestViewModel<SunTestInformation, ISunTestInformationContext>");

            // The as-cast gives null for any other view-model type, and the check below then
            // leaves the viewer unwired instead of throwing.
            _viewModel = viewModel as TestViewModel<SunTestInformation, ISunTestInformationContext>;

            if (_viewModel != null)
            {
                // This subscription is the only thing that ever refreshes the display. Nothing
                // calls UpdateTestDetails here, so the designer defaults stay on screen until
                // TestEntity changes.
                _viewModel.PropertyChanged += OnTestViewModelPropertyChanged;

                _testCommentViewer = new global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer.TestCommentViewer(_viewModel) { Dock = DockStyle.Fill };
                tabComments.Controls.Add(_testCommentViewer);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reacts only to the "TestEntity" property; all other property notifications are ignored.
        /// </summary>
        private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e != null && e.PropertyName == "TestEntity")
            {
                UpdateTestDetails(_viewModel.TestEntity);
            }
        }

        private delegate void OnUpdateDataCallBack(SunTestInformation testInformation);

        /// <summary>
        /// Runs on each record change and fills every display field from that one record. Fields
        /// set only in one branch keep their old text while their rows are hidden.
        /// </summary>
        private void UpdateTestDetails(SunTestInformation testInformation)
        {
            // A null record leaves everything from the previous record on screen.
            if (null == testInformation)
            {
                return;
            }

            // Each ear picture is shown or hidden on its own, so both, one or neither may be
            // visible.
            DevExpressLayoutHelper.Instance.SetVisible(_rightEarImage, TestHelper.IsRightSide(testInformation));
            DevExpressLayoutHelper.Instance.SetVisible(_leftEarImage, TestHelper.IsLeftSide(testInformation));

            bool isPureToneSiTTest = false;

            // A null LevelMode takes the level branch, the same as any non-zero mode.
            if (testInformation.LevelMode != null && testInformation.LevelMode == 0)
            {
                isPureToneSiTTest = true;
                layoutLevel.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                layoutThreshold.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

                if (testInformation.SignalNoiseRatiosList != null && testInformation.SignalNoiseRatiosList.Any()
                    && testInformation.TotalNr != null && testInformation.TrainingItems != null)
                {
                    float sum = 0;
                    // Threshold mode averages the signal-to-noise list from index 6 through
                    // TotalNr + TrainingItems inclusive. The list must hold at least that many
                    // entries plus one.
                    var range = testInformation.TotalNr + testInformation.TrainingItems;
                    for (int i = 6; i <= range; i++)
                    {
                        sum += testInformation.SignalNoiseRatiosList[i];
                    }

                    // The divisor is the number of summed entries. For example, TotalNr 20 and
                    // TrainingItems 5 give range 25; indices 6 to 25 are 20 values, and 25 - 5 =
                    // 20. The mean is rounded to one decimal.
                    double average = Math.Round(sum / (range.Value - 5d), 1);
                    // Convert.ToString formats with the current culture, so the decimal separator
                    // follows the user's locale.
                    testThreshold.Text = string.Format("{0} dB SNR", Convert.ToString(average));
                }
                else
                {
                    // With no recorded ratios or counts the threshold row still appears, showing
                    // a placeholder instead of a number.
                    testThreshold.Text = string.Format("-- dB SNR");
                }
            }
            else
            {
                testLevel.Text = string.Format("{0} dB HL", Convert.ToString(testInformation.TestLevel));
                layoutThreshold.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                layoutLevel.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }

            // Filled in every time, but its layout item sits in TestLayout.HiddenItems, so the row
            // stays off screen unless the layout is customised.
            noiseRms.Text = Convert.ToString(testInformation.NoiseRms);

            if (testInformation.UseOldBroadBandNoise != null)
            {
                // 0 gives low-pass noise; any other non-null value gives broadband.
                testNoiseType.Text = testInformation.UseOldBroadBandNoise == 0 ? PriroVel.SunTestViewer_NoiseType_LowPassNoise : PriroVel.SunTestViewer_NoiseType_BroadBandNoise;
            }
            else
            {
                // A record without the noise flag is shown as broadband.
                testNoiseType.Text = PriroVel.SunTestViewer_NoiseType_BroadBandNoise;
            }

            // Threshold mode has no score row; every other mode shows it again, because an earlier
            // record may have hidden it.
            if (isPureToneSiTTest)
            {
                layoutResult.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
            else
            {
                layoutResult.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                var notUnderstood = testInformation.NotUnderstood ?? 0;
                // Shows score over total, e.g. Score 9 and TotalNr 12 give "9 / 12"; the format
                // string uses only argument indices 0 and 2.
                result.Text = string.Format("{0} / {2}", testInformation.Score, notUnderstood, testInformation.TotalNr);
            }

            langauge.Text = testInformation.Language;
            characterset.Text = testInformation.Characterset;

            // None (unknown) is the fallback whenever no rule below decides. That covers a failed cast
            // and any language outside the listed ones.
            SunTestResult testResult = SunTestResult.None;

            try
            {
                // A stored result takes priority; the score rules below apply only when none was
                // saved.
                if (testInformation.TestResult != null)
                {
                    testResult = (SunTestResult)testInformation.TestResult;
                }
                else if (testInformation.LanguageId == null || (testInformation.LanguageId == 0x6974 || testInformation.LanguageId == 0x6672)/*it or fr*/)
                {
                    // First language group, which also covers a missing LanguageId: 9 or more is
                    // valid, below 7 is invalid, and 7 or 8 stays unknown.
                    if (testInformation.Score >= 9)
                    {
                        testResult = SunTestResult.ValidResponse;
                    }
                    else if (testInformation.Score < 7)
                    {
                        testResult = SunTestResult.InvalidResponse;
                    }
                    else
                    {
                        testResult = SunTestResult.None;
                    }
                }
                else if (testInformation.LanguageId != null && (testInformation.LanguageId == 0x6465/*de*/ || testInformation.LanguageId == 0x616D/*am*/))
                {
                    // Second language group, with higher limits: 11 or more is valid, below 8 is
                    // invalid, and 8 to 10 stays unknown.
                    if (testInformation.Score >= 11)
                    {
                        testResult = SunTestResult.ValidResponse;
                    }
                    else if (testInformation.Score < 8)
                    {
                        testResult = SunTestResult.InvalidResponse;
                    }
                    else
                    {
                        testResult = SunTestResult.None;
                    }
                }
            }
            catch (InvalidCastException)
            {
            }

            // State index 0 is "Off" and 1 is "On", so exactly one light is lit: top for invalid,
            // middle for unknown, bottom for valid. The three gauge labels are cleared in every
            // case.
            switch (testResult)
            {
                case SunTestResult.ValidResponse:
                    validResponseScore.Text = string.Empty;
                    invalidResponseScore.Text = string.Empty;
                    unknownResponseScore.Text = string.Empty;
                    testResultIndicator.Indicators[0].StateIndex = 0;
                    testResultIndicator.Indicators[1].StateIndex = 0;
                    testResultIndicator.Indicators[2].StateIndex = 1;
                    break;
                case SunTestResult.InvalidResponse:
                    invalidResponseScore.Text = string.Empty;
                    validResponseScore.Text = string.Empty;
                    unknownResponseScore.Text = string.Empty;
                    testResultIndicator.Indicators[0].StateIndex = 1;
                    testResultIndicator.Indicators[1].StateIndex = 0;
                    testResultIndicator.Indicators[2].StateIndex = 0;
                    break;
                default:
                    invalidResponseScore.Text = string.Empty;
                    validResponseScore.Text = string.Empty;
                    unknownResponseScore.Text = string.Empty;
                    testResultIndicator.Indicators[0].StateIndex = 0;
                    testResultIndicator.Indicators[1].StateIndex = 1;
                    testResultIndicator.Indicators[2].StateIndex = 0;
                    break;
            }

            // Done last, so the settings tab gets the same record that the result tab now shows.
            _testSettingViewer.ApplyTestInformation(testInformation);
        }

        #endregion

        /// <summary>
        /// Adds every value. An empty array returns 0, and an explicitly passed null array throws
        /// when Length is read.
        /// </summary>
        public static double Sum(params double[] values)
        {
            if (values.Length == 0)
            {
                return 0;
            }

            double result = 0;
            foreach (double d in values)
            {
                result += d;
            }

            return result;
        }

        /// <summary>
        /// Integer sum with no overflow check, so in an unchecked build a total above int.MaxValue
        /// wraps to a negative number.
        /// </summary>
        public static int Sum(params int[] values)
        {
            if (values.Length == 0)
            {
                return 0;
            }

            int result = 0;
            foreach (int d in values)
            {
                result += d;
            }

            return result;
        }

        /// <summary>
        /// Uses the double Sum; for example, Mean(1, 2, 4) = 7 / 3 ≈ 2.33. An empty array gives 0.0
        /// / 0, which is NaN.
        /// </summary>
        public static double Mean(params double[] values)
        {
            return Sum(values) / values.Length;
        }

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer container only on an explicit Dispose, then lets the base class
        /// release the child controls.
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
        /// Builds a tab control with result, device and comment tabs; the result tab hosts
        /// TestLayout with the ear pictures, the traffic-light gauge and the detail rows. Texts,
        /// fonts and most sizes come from the resource file for each culture. The item named
        /// layoutItemLeftEar holds _rightEarImage and layoutItemRightEar holds _leftEarImage. Every
        /// component opened with BeginInit or SuspendLayout is closed again at the end, so a newly
        /// added component needs entries in both lists.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SunTestViewer));
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState1 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState2 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState3 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState4 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState5 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState6 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState7 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState8 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            TestLayout = new DevExpress.XtraLayout.LayoutControl();
            testNoiseType = new DevExpress.XtraEditors.LabelControl();
            testThreshold = new DevExpress.XtraEditors.LabelControl();
            characterset = new DevExpress.XtraEditors.LabelControl();
            langauge = new DevExpress.XtraEditors.LabelControl();
            noiseRms = new DevExpress.XtraEditors.LabelControl();
            result = new DevExpress.XtraEditors.LabelControl();
            testLevel = new DevExpress.XtraEditors.LabelControl();
            _leftEarImage = new DevExpress.XtraEditors.PictureEdit();
            gaugeControl1 = new DevExpress.XtraGauges.Win.GaugeControl();
            testResultIndicator = new DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorGauge();
            stateIndicatorComponent1 = new DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent();
            stateIndicatorComponent3 = new DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent();
            stateIndicatorComponent4 = new DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent();
            invalidResponseScore = new DevExpress.XtraGauges.Win.Base.LabelComponent();
            unknownResponseScore = new DevExpress.XtraGauges.Win.Base.LabelComponent();
            validResponseScore = new DevExpress.XtraGauges.Win.Base.LabelComponent();
            TestResultHeader = new DevExpress.XtraEditors.LabelControl();
            _rightEarImage = new DevExpress.XtraEditors.PictureEdit();
            layoutNoiseRms = new DevExpress.XtraLayout.LayoutControlItem();
            layoutGroupTestResultViewer = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutItemLeftEar = new DevExpress.XtraLayout.LayoutControlItem();
            layoutItemTestResultHeader = new DevExpress.XtraLayout.LayoutControlItem();
            layoutItemRightEar = new DevExpress.XtraLayout.LayoutControlItem();
            layoutGroupTestDetails = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutResult = new DevExpress.XtraLayout.LayoutControlItem();
            layoutLevel = new DevExpress.XtraLayout.LayoutControlItem();
            layoutLanguage = new DevExpress.XtraLayout.LayoutControlItem();
            layoutCharacterset = new DevExpress.XtraLayout.LayoutControlItem();
            layoutThreshold = new DevExpress.XtraLayout.LayoutControlItem();
            layoutNoise = new DevExpress.XtraLayout.LayoutControlItem();
            layoutTestStateIndicator = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            TestInformation = new DevExpress.XtraTab.XtraTabControl();
            tabTestResult = new DevExpress.XtraTab.XtraTabPage();
            tabDeviceInformation = new DevExpress.XtraTab.XtraTabPage();
            tabComments = new DevExpress.XtraTab.XtraTabPage();
            layoutDeviceSerial = new DevExpress.XtraLayout.LayoutControlItem();
            layoutFirmwareBuild = new DevExpress.XtraLayout.LayoutControlItem();
            layoutTestFacility = new DevExpress.XtraLayout.LayoutControlItem();
            layoutLocation = new DevExpress.XtraLayout.LayoutControlItem();
            layoutProbeSerial = new DevExpress.XtraLayout.LayoutControlItem();
            layoutProbeCalibrationDate = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            level = new DevExpress.XtraGrid.Columns.GridColumn();
            columnFrequency1 = new DevExpress.XtraGrid.Columns.GridColumn();
            columnFrequency2 = new DevExpress.XtraGrid.Columns.GridColumn();
            columnFrequency3 = new DevExpress.XtraGrid.Columns.GridColumn();
            columnFrequency4 = new DevExpress.XtraGrid.Columns.GridColumn();
            columnFrequency5 = new DevExpress.XtraGrid.Columns.GridColumn();
            columnFrequency6 = new DevExpress.XtraGrid.Columns.GridColumn();
            columnFrequency7 = new DevExpress.XtraGrid.Columns.GridColumn();
            columnFrequency8 = new DevExpress.XtraGrid.Columns.GridColumn();
            stateIndicatorComponent2 = new DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent();
            ((System.ComponentModel.ISupportInitialize)(TestLayout)).BeginInit();
            TestLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_leftEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(testResultIndicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stateIndicatorComponent1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stateIndicatorComponent3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stateIndicatorComponent4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(invalidResponseScore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(unknownResponseScore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(validResponseScore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_rightEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutNoiseRms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutGroupTestResultViewer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemLeftEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemTestResultHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemRightEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutGroupTestDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutLanguage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutCharacterset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutNoise)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutTestStateIndicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(TestInformation)).BeginInit();
            TestInformation.SuspendLayout();
            tabTestResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(layoutDeviceSerial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutFirmwareBuild)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutTestFacility)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutProbeSerial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutProbeCalibrationDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stateIndicatorComponent2)).BeginInit();
            SuspendLayout();

            // TestLayout
            TestLayout.AllowCustomizationMenu = false;
            TestLayout.Controls.Add(testNoiseType);
            TestLayout.Controls.Add(testThreshold);
            TestLayout.Controls.Add(characterset);
            TestLayout.Controls.Add(langauge);
            TestLayout.Controls.Add(noiseRms);
            TestLayout.Controls.Add(result);
            TestLayout.Controls.Add(testLevel);
            TestLayout.Controls.Add(_leftEarImage);
            TestLayout.Controls.Add(gaugeControl1);
            TestLayout.Controls.Add(TestResultHeader);
            TestLayout.Controls.Add(_rightEarImage);
            resources.ApplyResources(TestLayout, "TestLayout");
            TestLayout.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutNoiseRms });
            TestLayout.Name = "TestLayout";
            TestLayout.Root = layoutGroupTestResultViewer;

            // testNoiseType
            resources.ApplyResources(testNoiseType, "testNoiseType");
            testNoiseType.Name = "testNoiseType";
            testNoiseType.StyleController = TestLayout;

            // testThreshold
            resources.ApplyResources(testThreshold, "testThreshold");
            testThreshold.Name = "testThreshold";
            testThreshold.StyleController = TestLayout;

            // characterset
            resources.ApplyResources(characterset, "characterset");
            characterset.Name = "characterset";
            characterset.StyleController = TestLayout;

            // langauge
            resources.ApplyResources(langauge, "langauge");
            langauge.Name = "langauge";
            langauge.StyleController = TestLayout;

            // noiseRms
            resources.ApplyResources(noiseRms, "noiseRms");
            noiseRms.Name = "noiseRms";
            noiseRms.StyleController = TestLayout;

            // result
            resources.ApplyResources(result, "result");
            result.Name = "result";
            result.StyleController = TestLayout;

            // testLevel
            resources.ApplyResources(testLevel, "testLevel");
            testLevel.Name = "testLevel";
            testLevel.StyleController = TestLayout;

            // _leftEarImage
            resources.ApplyResources(_leftEarImage, "_leftEarImage");
            _leftEarImage.Name = "_leftEarImage";
            _leftEarImage.Properties.Appearance.BackColor = (System.Drawing.Color)resources.GetObject("_leftEarImage.Properties.Appearance.BackColor");
            _leftEarImage.Properties.Appearance.Options.UseBackColor = true;
            _leftEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            _leftEarImage.StyleController = TestLayout;

            // gaugeControl1
            gaugeControl1.BackColor = System.Drawing.Color.Transparent;
            gaugeControl1.BackgroundImage = PriroVel.TrafficLight;
            resources.ApplyResources(gaugeControl1, "gaugeControl1");
            gaugeControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            gaugeControl1.Gauges.AddRange(new DevExpress.XtraGauges.Base.IGauge[] { testResultIndicator });
            gaugeControl1.Name = "gaugeControl1";

            // testResultIndicator
            testResultIndicator.Bounds = new System.Drawing.Rectangle(6, 6, 88, 100);
            testResultIndicator.Indicators.AddRange(new DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent[] { stateIndicatorComponent1, stateIndicatorComponent3, stateIndicatorComponent4 });
            testResultIndicator.Labels.AddRange(new DevExpress.XtraGauges.Win.Base.LabelComponent[] { invalidResponseScore, unknownResponseScore, validResponseScore });
            testResultIndicator.Name = "testResultIndicator";

            // stateIndicatorComponent1
            stateIndicatorComponent1.Center = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 10F);
            stateIndicatorComponent1.Name = "responseIndicator_Indicator1";
            stateIndicatorComponent1.Size = new System.Drawing.SizeF(100F, 100F);
            stateIndicatorComponent1.StateIndex = 0;
            indicatorState1.Name = "Off";
            indicatorState1.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.ElectricLight1;
            indicatorState2.Name = "On";
            indicatorState2.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.ElectricLight2;
            stateIndicatorComponent1.States.AddRange(new DevExpress.XtraGauges.Core.Model.IIndicatorState[] { indicatorState1, indicatorState2 });

            // stateIndicatorComponent3
            stateIndicatorComponent3.Center = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 125F);
            stateIndicatorComponent3.Name = "responseIndicator_Indicator2";
            stateIndicatorComponent3.Size = new System.Drawing.SizeF(100F, 100F);
            stateIndicatorComponent3.StateIndex = 0;
            indicatorState3.Name = "Off";
            indicatorState3.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.ElectricLight1;
            indicatorState4.Name = "On";
            indicatorState4.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.ElectricLight3;
            stateIndicatorComponent3.States.AddRange(new DevExpress.XtraGauges.Core.Model.IIndicatorState[] { indicatorState3, indicatorState4 });

            // stateIndicatorComponent4
            stateIndicatorComponent4.Center = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 240F);
            stateIndicatorComponent4.Name = "responseIndicator_Indicator3";
            stateIndicatorComponent4.Size = new System.Drawing.SizeF(100F, 100F);
            stateIndicatorComponent4.StateIndex = 0;
            indicatorState5.Name = "Off";
            indicatorState5.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.ElectricLight1;
            indicatorState6.Name = "On";
            indicatorState6.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.ElectricLight4;
            stateIndicatorComponent4.States.AddRange(new DevExpress.XtraGauges.Core.Model.IIndicatorState[] { indicatorState5, indicatorState6 });

            // invalidResponseScore
            invalidResponseScore.AppearanceText.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            invalidResponseScore.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:Black");
            invalidResponseScore.Name = "testResultIndicator_Label1";
            invalidResponseScore.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 10F);
            invalidResponseScore.Size = new System.Drawing.SizeF(150F, 25F);
            resources.ApplyResources(invalidResponseScore, "invalidResponseScore");
            invalidResponseScore.ZOrder = -1001;

            // unknownResponseScore
            unknownResponseScore.AppearanceText.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            unknownResponseScore.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:Black");
            unknownResponseScore.Name = "testResultIndicator_Label2";
            unknownResponseScore.Size = new System.Drawing.SizeF(150F, 25F);
            resources.ApplyResources(unknownResponseScore, "unknownResponseScore");
            unknownResponseScore.ZOrder = -1001;

            // validResponseScore
            validResponseScore.AppearanceText.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            validResponseScore.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:Black");
            validResponseScore.Name = "testResultIndicator_Label3";
            validResponseScore.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 240F);
            validResponseScore.Size = new System.Drawing.SizeF(150F, 25F);
            resources.ApplyResources(validResponseScore, "validResponseScore");
            validResponseScore.ZOrder = -1001;

            // TestResultHeader
            TestResultHeader.Appearance.Font = (System.Drawing.Font)resources.GetObject("TestResultHeader.Appearance.Font");
            TestResultHeader.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            TestResultHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(TestResultHeader, "TestResultHeader");
            TestResultHeader.Name = "TestResultHeader";
            TestResultHeader.StyleController = TestLayout;

            // _rightEarImage
            resources.ApplyResources(_rightEarImage, "_rightEarImage");
            _rightEarImage.Name = "_rightEarImage";
            _rightEarImage.Properties.Appearance.BackColor = (System.Drawing.Color)resources.GetObject("_rightEarImage.Properties.Appearance.BackColor");
            _rightEarImage.Properties.Appearance.Options.UseBackColor = true;
            _rightEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            _rightEarImage.StyleController = TestLayout;

            // layoutNoiseRms
            layoutNoiseRms.Control = noiseRms;
            resources.ApplyResources(layoutNoiseRms, "layoutNoiseRms");
            layoutNoiseRms.Location = new System.Drawing.Point(0, 34);
            layoutNoiseRms.Name = "layoutNoiseRms";
            layoutNoiseRms.Size = new System.Drawing.Size(304, 17);
            layoutNoiseRms.TextSize = new System.Drawing.Size(54, 13);
            layoutNoiseRms.TextToControlDistance = 5;

            // layoutGroupTestResultViewer
            layoutGroupTestResultViewer.AppearanceGroup.BackColor = (System.Drawing.Color)resources.GetObject("layoutGroupTestResultViewer.AppearanceGroup.BackColor");
            layoutGroupTestResultViewer.AppearanceGroup.BackColor2 = (System.Drawing.Color)resources.GetObject("layoutGroupTestResultViewer.AppearanceGroup.BackColor2");
            layoutGroupTestResultViewer.AppearanceGroup.Options.UseBackColor = true;
            resources.ApplyResources(layoutGroupTestResultViewer, "layoutGroupTestResultViewer");
            layoutGroupTestResultViewer.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutGroupTestResultViewer.GroupBordersVisible = false;
            layoutGroupTestResultViewer.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutItemLeftEar, layoutItemTestResultHeader, layoutItemRightEar, layoutGroupTestDetails, layoutTestStateIndicator, emptySpaceItem1, emptySpaceItem2 });
            layoutGroupTestResultViewer.Location = new System.Drawing.Point(0, 0);
            layoutGroupTestResultViewer.Name = "Root";
            layoutGroupTestResultViewer.Size = new System.Drawing.Size(349, 313);
            layoutGroupTestResultViewer.TextVisible = false;

            // layoutItemLeftEar
            layoutItemLeftEar.Control = _rightEarImage;
            resources.ApplyResources(layoutItemLeftEar, "layoutItemLeftEar");
            layoutItemLeftEar.Location = new System.Drawing.Point(0, 0);
            layoutItemLeftEar.Name = "layoutControlItem1";
            layoutItemLeftEar.Size = new System.Drawing.Size(32, 32);
            layoutItemLeftEar.TextSize = new System.Drawing.Size(0, 0);
            layoutItemLeftEar.TextToControlDistance = 0;
            layoutItemLeftEar.TextVisible = false;

            // layoutItemTestResultHeader
            layoutItemTestResultHeader.Control = TestResultHeader;
            resources.ApplyResources(layoutItemTestResultHeader, "layoutItemTestResultHeader");
            layoutItemTestResultHeader.Location = new System.Drawing.Point(32, 0);
            layoutItemTestResultHeader.MaxSize = new System.Drawing.Size(0, 30);
            layoutItemTestResultHeader.MinSize = new System.Drawing.Size(14, 30);
            layoutItemTestResultHeader.Name = "layoutControlItem2";
            layoutItemTestResultHeader.Size = new System.Drawing.Size(265, 32);
            layoutItemTestResultHeader.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutItemTestResultHeader.TextSize = new System.Drawing.Size(0, 0);
            layoutItemTestResultHeader.TextToControlDistance = 0;
            layoutItemTestResultHeader.TextVisible = false;

            // layoutItemRightEar
            layoutItemRightEar.Control = _leftEarImage;
            resources.ApplyResources(layoutItemRightEar, "layoutItemRightEar");
            layoutItemRightEar.Location = new System.Drawing.Point(297, 0);
            layoutItemRightEar.Name = "layoutControlItem3";
            layoutItemRightEar.Size = new System.Drawing.Size(32, 32);
            layoutItemRightEar.TextSize = new System.Drawing.Size(0, 0);
            layoutItemRightEar.TextToControlDistance = 0;
            layoutItemRightEar.TextVisible = false;

            // layoutGroupTestDetails
            resources.ApplyResources(layoutGroupTestDetails, "layoutGroupTestDetails");
            layoutGroupTestDetails.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutResult, layoutLevel, layoutLanguage, layoutCharacterset, layoutThreshold, layoutNoise });
            layoutGroupTestDetails.Location = new System.Drawing.Point(0, 148);
            layoutGroupTestDetails.Name = "layoutGroupTestDetails";
            layoutGroupTestDetails.Size = new System.Drawing.Size(329, 145);

            // layoutResult
            layoutResult.AppearanceItemCaption.Options.UseTextOptions = true;
            layoutResult.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            layoutResult.Control = result;
            resources.ApplyResources(layoutResult, "layoutResult");
            layoutResult.Location = new System.Drawing.Point(0, 51);
            layoutResult.Name = "layoutResult";
            layoutResult.Size = new System.Drawing.Size(305, 17);
            layoutResult.TextSize = new System.Drawing.Size(70, 13);

            // layoutLevel
            layoutLevel.AppearanceItemCaption.Options.UseTextOptions = true;
            layoutLevel.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            layoutLevel.Control = testLevel;
            resources.ApplyResources(layoutLevel, "layoutLevel");
            layoutLevel.Location = new System.Drawing.Point(0, 0);
            layoutLevel.Name = "layoutLevel";
            layoutLevel.Size = new System.Drawing.Size(305, 17);
            layoutLevel.TextSize = new System.Drawing.Size(70, 13);

            // layoutLanguage
            layoutLanguage.AppearanceItemCaption.Options.UseTextOptions = true;
            layoutLanguage.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            layoutLanguage.Control = langauge;
            resources.ApplyResources(layoutLanguage, "layoutLanguage");
            layoutLanguage.Location = new System.Drawing.Point(0, 68);
            layoutLanguage.Name = "layoutLanguage";
            layoutLanguage.Size = new System.Drawing.Size(305, 17);
            layoutLanguage.TextSize = new System.Drawing.Size(70, 13);

            // layoutCharacterset
            layoutCharacterset.Control = characterset;
            resources.ApplyResources(layoutCharacterset, "layoutCharacterset");
            layoutCharacterset.Location = new System.Drawing.Point(0, 85);
            layoutCharacterset.Name = "layoutCharacterset";
            layoutCharacterset.Size = new System.Drawing.Size(305, 17);
            layoutCharacterset.TextSize = new System.Drawing.Size(70, 13);

            // layoutThreshold
            layoutThreshold.AppearanceItemCaption.Options.UseTextOptions = true;
            layoutThreshold.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            layoutThreshold.Control = testThreshold;
            resources.ApplyResources(layoutThreshold, "layoutThreshold");
            layoutThreshold.Location = new System.Drawing.Point(0, 17);
            layoutThreshold.Name = "layoutThreshold";
            layoutThreshold.Size = new System.Drawing.Size(305, 17);
            layoutThreshold.TextSize = new System.Drawing.Size(70, 13);

            // layoutNoise
            layoutNoise.AppearanceItemCaption.Options.UseTextOptions = true;
            layoutNoise.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            layoutNoise.Control = testNoiseType;
            resources.ApplyResources(layoutNoise, "layoutNoise");
            layoutNoise.Location = new System.Drawing.Point(0, 34);
            layoutNoise.Name = "layoutNoise";
            layoutNoise.Size = new System.Drawing.Size(305, 17);
            layoutNoise.TextSize = new System.Drawing.Size(70, 13);

            // layoutTestStateIndicator
            layoutTestStateIndicator.Control = gaugeControl1;
            resources.ApplyResources(layoutTestStateIndicator, "layoutTestStateIndicator");
            layoutTestStateIndicator.Location = new System.Drawing.Point(112, 32);
            layoutTestStateIndicator.Name = "layoutTestStateIndicator";
            layoutTestStateIndicator.Size = new System.Drawing.Size(104, 116);
            layoutTestStateIndicator.TextSize = new System.Drawing.Size(0, 0);
            layoutTestStateIndicator.TextToControlDistance = 0;
            layoutTestStateIndicator.TextVisible = false;

            // emptySpaceItem1
            emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceItem1, "emptySpaceItem1");
            emptySpaceItem1.Location = new System.Drawing.Point(216, 32);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(113, 116);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);

            // emptySpaceItem2
            emptySpaceItem2.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceItem2, "emptySpaceItem2");
            emptySpaceItem2.Location = new System.Drawing.Point(0, 32);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(112, 116);
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);

            // TestInformation
            resources.ApplyResources(TestInformation, "TestInformation");
            TestInformation.Name = "TestInformation";
            TestInformation.SelectedTabPage = tabTestResult;
            TestInformation.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { tabTestResult, tabDeviceInformation, tabComments });

            // tabTestResult
            tabTestResult.Controls.Add(TestLayout);
            tabTestResult.Name = "tabTestResult";
            resources.ApplyResources(tabTestResult, "tabTestResult");

            // tabDeviceInformation
            tabDeviceInformation.Name = "tabDeviceInformation";
            resources.ApplyResources(tabDeviceInformation, "tabDeviceInformation");

            // tabComments
            tabComments.Name = "tabComments";
            resources.ApplyResources(tabComments, "tabComments");

            // layoutDeviceSerial
            resources.ApplyResources(layoutDeviceSerial, "layoutDeviceSerial");
            layoutDeviceSerial.Location = new System.Drawing.Point(0, 30);
            layoutDeviceSerial.Name = "layoutDeviceSerial";
            layoutDeviceSerial.Size = new System.Drawing.Size(328, 17);
            layoutDeviceSerial.TextSize = new System.Drawing.Size(112, 13);
            layoutDeviceSerial.TextToControlDistance = 5;

            // layoutFirmwareBuild
            resources.ApplyResources(layoutFirmwareBuild, "layoutFirmwareBuild");
            layoutFirmwareBuild.Location = new System.Drawing.Point(0, 47);
            layoutFirmwareBuild.Name = "layoutFirmwareBuild";
            layoutFirmwareBuild.Size = new System.Drawing.Size(328, 17);
            layoutFirmwareBuild.TextSize = new System.Drawing.Size(112, 13);
            layoutFirmwareBuild.TextToControlDistance = 5;

            // layoutTestFacility
            resources.ApplyResources(layoutTestFacility, "layoutTestFacility");
            layoutTestFacility.Location = new System.Drawing.Point(0, 64);
            layoutTestFacility.Name = "layoutTestFacility";
            layoutTestFacility.Size = new System.Drawing.Size(328, 17);
            layoutTestFacility.TextSize = new System.Drawing.Size(112, 13);
            layoutTestFacility.TextToControlDistance = 5;

            // layoutLocation
            resources.ApplyResources(layoutLocation, "layoutLocation");
            layoutLocation.Location = new System.Drawing.Point(0, 81);
            layoutLocation.Name = "layoutLocation";
            layoutLocation.Size = new System.Drawing.Size(328, 17);
            layoutLocation.TextSize = new System.Drawing.Size(112, 13);
            layoutLocation.TextToControlDistance = 5;

            // layoutProbeSerial
            resources.ApplyResources(layoutProbeSerial, "layoutProbeSerial");
            layoutProbeSerial.Location = new System.Drawing.Point(0, 98);
            layoutProbeSerial.Name = "layoutProbeSerial";
            layoutProbeSerial.Size = new System.Drawing.Size(328, 17);
            layoutProbeSerial.TextSize = new System.Drawing.Size(112, 13);
            layoutProbeSerial.TextToControlDistance = 5;

            // layoutProbeCalibrationDate
            resources.ApplyResources(layoutProbeCalibrationDate, "layoutProbeCalibrationDate");
            layoutProbeCalibrationDate.Location = new System.Drawing.Point(0, 115);
            layoutProbeCalibrationDate.Name = "layoutProbeCalibrationDate";
            layoutProbeCalibrationDate.Size = new System.Drawing.Size(328, 17);
            layoutProbeCalibrationDate.TextSize = new System.Drawing.Size(112, 13);
            layoutProbeCalibrationDate.TextToControlDistance = 5;

            // layoutControlItem1
            resources.ApplyResources(layoutControlItem1, "layoutControlItem1");
            layoutControlItem1.Location = new System.Drawing.Point(0, 30);
            layoutControlItem1.Name = "layoutDeviceSerial";
            layoutControlItem1.Size = new System.Drawing.Size(328, 17);
            layoutControlItem1.TextSize = new System.Drawing.Size(112, 13);
            layoutControlItem1.TextToControlDistance = 5;

            // layoutControlItem2
            resources.ApplyResources(layoutControlItem2, "layoutControlItem2");
            layoutControlItem2.Location = new System.Drawing.Point(0, 30);
            layoutControlItem2.Name = "layoutDeviceSerial";
            layoutControlItem2.Size = new System.Drawing.Size(328, 17);
            layoutControlItem2.TextSize = new System.Drawing.Size(112, 13);
            layoutControlItem2.TextToControlDistance = 5;

            // level
            level.AppearanceCell.Options.UseTextOptions = true;
            level.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(level, "level");
            level.Name = "level";
            level.OptionsColumn.ReadOnly = true;

            // columnFrequency1
            columnFrequency1.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            columnFrequency1.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            columnFrequency1.Name = "columnFrequency1";
            columnFrequency1.OptionsColumn.FixedWidth = true;
            columnFrequency1.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency1, "columnFrequency1");

            // columnFrequency2
            columnFrequency2.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency2.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            columnFrequency2.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            columnFrequency2.Name = "columnFrequency2";
            columnFrequency2.OptionsColumn.FixedWidth = true;
            columnFrequency2.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency2, "columnFrequency2");

            // columnFrequency3
            columnFrequency3.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency3.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            columnFrequency3.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            columnFrequency3.Name = "columnFrequency3";
            columnFrequency3.OptionsColumn.FixedWidth = true;
            columnFrequency3.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency3, "columnFrequency3");

            // columnFrequency4
            columnFrequency4.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency4.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            columnFrequency4.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency4.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            columnFrequency4.Name = "columnFrequency4";
            columnFrequency4.OptionsColumn.FixedWidth = true;
            columnFrequency4.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency4, "columnFrequency4");

            // columnFrequency5
            columnFrequency5.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency5.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            columnFrequency5.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency5.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            columnFrequency5.Name = "columnFrequency5";
            columnFrequency5.OptionsColumn.FixedWidth = true;
            columnFrequency5.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency5, "columnFrequency5");

            // columnFrequency6
            columnFrequency6.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency6.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            columnFrequency6.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency6.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            columnFrequency6.Name = "columnFrequency6";
            columnFrequency6.OptionsColumn.FixedWidth = true;
            columnFrequency6.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency6, "columnFrequency6");

            // columnFrequency7
            columnFrequency7.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency7.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            columnFrequency7.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency7.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            columnFrequency7.Name = "columnFrequency7";
            columnFrequency7.OptionsColumn.FixedWidth = true;
            columnFrequency7.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency7, "columnFrequency7");

            // columnFrequency8
            columnFrequency8.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency8.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            columnFrequency8.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency8.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            columnFrequency8.Name = "columnFrequency8";
            columnFrequency8.OptionsColumn.FixedWidth = true;
            columnFrequency8.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency8, "columnFrequency8");

            // stateIndicatorComponent2
            stateIndicatorComponent2.Center = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 40F);
            stateIndicatorComponent2.Name = "responseIndicator_Indicator1";
            stateIndicatorComponent2.Size = new System.Drawing.SizeF(75F, 75F);
            stateIndicatorComponent2.StateIndex = 0;
            indicatorState7.Name = "Off";
            indicatorState7.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.ElectricLight1;
            indicatorState8.Name = "On";
            indicatorState8.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.ElectricLight4;
            stateIndicatorComponent2.States.AddRange(new DevExpress.XtraGauges.Core.Model.IIndicatorState[] { indicatorState7, indicatorState8 });

            // SunTestViewer
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(TestInformation);
            DoubleBuffered = true;
            Name = "SunTestViewer";
            ((System.ComponentModel.ISupportInitialize)(TestLayout)).EndInit();
            TestLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(_leftEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(testResultIndicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stateIndicatorComponent1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stateIndicatorComponent3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stateIndicatorComponent4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(invalidResponseScore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(unknownResponseScore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(validResponseScore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_rightEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutNoiseRms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutGroupTestResultViewer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemLeftEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemTestResultHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemRightEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutGroupTestDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutLanguage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutCharacterset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutNoise)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutTestStateIndicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(TestInformation)).EndInit();
            TestInformation.ResumeLayout(false);
            tabTestResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(layoutDeviceSerial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutFirmwareBuild)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutTestFacility)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutProbeSerial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutProbeCalibrationDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stateIndicatorComponent2)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
