/*
 * Builds a read-only vertical grid that lists the settings of a recorded audiology test. The grid
 * holds a parameters category for the test type, an instrument category and a transducer category.
 * Each ApplyTestInformation overload takes one kind of test record and appends rows through shared
 * static row builders; none of them clears the grid. When a view model is supplied, its
 * property-change events clear the grid and rebuild it, but only for ABR entities and VEMP entity
 * arrays. The VEMP overload also adds a right or left ear marker to each category caption when
 * both ears are present.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using QuareVel;
using QuareVel.Abr;
using QuareVel.Abr.Viewer.WindowsForms.Viewer;
using QuareVel.AbrQuick;
using QuareVel.Assr;
using QuareVel.AudiologyTest;
using QuareVel.Basd;
using QuareVel.DpoaeDiagnostic;
using QuareVel.DpoaeThreshold;
using QuareVel.Etf;
using QuareVel.Magic.Audio;
using QuareVel.Magic.Screen;
using QuareVel.Maus;
using QuareVel.Match;
using QuareVel.Mire;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PTA;
using QuareVel.Reflex;
using QuareVel.Soae;
using QuareVel.Sun;
using QuareVel.Tinnitus;
using QuareVel.TeoaeDiagnostic;
using QuareVel.TeoaeQuick;
using QuareVel.Tymp;
using QuareVel.UserInterface.Formatter;
using QuareVel.Ust;
using QuareVel.Vemp;
using QuareVel.Vemp.Viewer.WindowsForms.Viewer;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using QuareVel.Properties;

namespace AudiologyTest.Viewer.WindowsForms
{
    /// <summary>
    /// The public static Add*Information helpers can fill any VGridControl; the instance overloads
    /// always write into this control's own grid.
    /// </summary>
    public class TestSettingViewer : UserControl
    {
        /// <summary>
        /// Days a test may be run after a transducer's next-calibration date before the warning
        /// appears. The test is strictly greater-than, so exactly 100 days shows no warning.
        /// </summary>
        private const int TransducerGracePeriod = 100;

        /// <summary>
        /// Row height for the parameter, instrument and per-transducer heading categories. The
        /// top-level transducer category keeps the grid's default height.
        /// </summary>
        private const int CategoryRowHeight = 30;

        /// <summary>
        /// Stays null when the parameterless constructor is used; the grid then changes only
        /// through direct ApplyTestInformation calls.
        /// </summary>
        private readonly ITestViewModel _viewModel;

        /// <summary>
        /// Designer container, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public TestSettingViewer()
        {
            InitializeComponent();
            _testSettingsGrid.Dock = DockStyle.Fill;
            // Re-running BestFit on each resize keeps the caption and value columns fitted to the
            // control's current width.
            _testSettingsGrid.SizeChanged += OnSizeChanged;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the grid exists before the property-change
        /// handler is attached and can first fire.
        /// </summary>
        public TestSettingViewer(ITestViewModel viewModel)
            : this()
        {
            // A null view model is rejected here, before any event subscription is made.
            Contract.Requires<ArgumentNullException>(viewModel != null);

            _viewModel = viewModel;
            // From now on, entity changes on the view model rebuild the grid through
            // OnViewModelPropertyChanged.
            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            // The null-conditional call allows for a resize event arriving when the grid is gone.
            _testSettingsGrid?.BestFit();
        }

        /// <summary>
        /// Rebuilds the grid from the view model's current entity. Each branch clears the rows
        /// first, because the overloads only append.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any sender may raise "TestEntity", but only an AbrViewModel sender leads to a
            // rebuild; other senders fall through with nothing done.
            if (e?.PropertyName == "TestEntity")
            {
                var viewModel = sender as AbrViewModel;
                if (viewModel != null)
                {
                    // Clearing first keeps the previous entity's categories from staying above the
                    // new ones.
                    _testSettingsGrid.Rows.Clear();
                    ApplyTestInformation(viewModel.TestEntity);
                }
            }
            else if (sender.GetType() == typeof(VempViewModel))
            {
                if (e?.PropertyName == "TestEntities")
                {
                    var viewModel = sender as VempViewModel;
                    if (viewModel != null)
                    {
                        _testSettingsGrid.Rows.Clear();
                        // The entities are copied into an array so the binaural overload can walk
                        // them per ear.
                        ApplyTestInformation(viewModel.TestEntities.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Every ApplyTestInformation overload only adds rows. The view-model handler above clears
        /// the grid first; a direct second call shows the categories twice.
        /// </summary>
        public void ApplyTestInformation(BasdTestInformation testInformation)
        {
            // Overloads like this one have no test-specific parameters and show only the
            // instrument and transducer categories.
            AddInstrumentAndTransducerInformation(testInformation, _testSettingsGrid);
            // BestFit runs after the rows are added so column widths take the new captions and
            // values into account.
            _testSettingsGrid.BestFit();
        }

        public void ApplyTestInformation(UstTestInformation testInformation)
        {
            AddInstrumentAndTransducerInformation(testInformation, _testSettingsGrid);
            _testSettingsGrid.BestFit();
        }

        public void ApplyTestInformation(TympTestInformation testInformation)
        {
            AddInstrumentAndTransducerInformation(testInformation, _testSettingsGrid);
            _testSettingsGrid.BestFit();
        }

        /// <summary>
        /// The parameter category is added to the grid before the shared categories, so it always
        /// appears above instrument and transducer.
        /// </summary>
        public void ApplyTestInformation(SunTestInformation testInformation)
        {
            if (testInformation != null)
            {
                var parameterCategory = AddParameterCategory();

                // AddSunMode adds no row for a null level mode, and the empty category is then
                // hidden.
                AddSunMode(testInformation.LevelMode, parameterCategory);

                MakeCategoryInvisibleIfEmpty(parameterCategory);
            }

            // Called even when testInformation is null; the shared helpers return at once on null.
            AddInstrumentAndTransducerInformation(testInformation, _testSettingsGrid);
            _testSettingsGrid.BestFit();
        }

        public void ApplyTestInformation(ReflexTestInformation testInformation)
        {
            AddInstrumentAndTransducerInformation(testInformation, _testSettingsGrid);
            _testSettingsGrid.BestFit();
        }

        public void ApplyTestInformation(PtaTestInformation testInformation)
        {
            AddInstrumentAndTransducerInformation(testInformation, _testSettingsGrid);
            _testSettingsGrid.BestFit();
        }

        public void ApplyTestInformation(MireTestInformation testInformation)
        {
            AddInstrumentAndTransducerInformation(testInformation, _testSettingsGrid);
            _testSettingsGrid.BestFit();
        }

        public void ApplyTestInformation(MausTestInformation testInformation)
        {
            AddInstrumentAndTransducerInformation(testInformation, _testSettingsGrid);
            _testSettingsGrid.BestFit();
        }

        /// <summary>
        /// Shows the match mode, the adaptive level range and the masking noise, each only when its
        /// value is present.
        /// </summary>
        public void ApplyTestInformation(MatchTestInformation testInformation)
        {
            if (testInformation != null)
            {
                var parameterCategory = AddParameterCategory();

                int? testMode = testInformation.TestMode;
                if (testMode != null)
                {
                    // Any test mode other than Fixed counts as adaptive.
                    var isFixedTestMode = testMode == (int) MatchTestMode.Fixed;
                    AddMatchMode(isFixedTestMode, parameterCategory);

                    // has min and max levels only for adaptive mode
                    if (!isFixedTestMode)
                    {
                        AddMatchMinMaxLevel(testInformation.AdaptiveMinLevel, testInformation.AdaptiveMaxLevel,
                            parameterCategory);
                    }
                }

                // The noise mode row does not depend on whether a test mode was recorded.
                AddMatchNoiseMode(testInformation.NoiseMode, parameterCategory);

                MakeCategoryInvisibleIfEmpty(parameterCategory);
            }

            AddInstrumentAndTransducerInformation(testInformation, _testSettingsGrid);

            _testSettingsGrid.BestFit();
        }

        public void ApplyTestInformation(MagicScreenTestInformation testInformation)
        {
            if (testInformation != null)
            {
                var parameterCategory = AddParameterCategory();

                AddMagicStimulusType(testInformation.BmStimulusType, parameterCategory);

                MakeCategoryInvisibleIfEmpty(parameterCategory);
            }

            AddInstrumentAndTransducerInformation(testInformation, _testSettingsGrid);

            _testSettingsGrid.BestFit();
        }

        public void ApplyTestInformation(MagicAudioTestInformation testInformation)
        {
            if (testInformation != null)
            {
                var parameterCategory = AddParameterCategory();

                AddMagicStimulusType(testInformation.BmStimulusType, parameterCategory);

                MakeCategoryInvisibleIfEmpty(parameterCategory);
            }

            AddInstrumentAndTransducerInformation(testInformation, _testSettingsGrid);

            _testSettingsGrid.BestFit();
        }

        public void ApplyTestInformation(EtfTestInformation testInformation)
        {
            AddInstrumentAndTransducerInformation(testInformation, _testSettingsGrid);

            _testSettingsGrid.BestFit();
        }

        /// <summary>
        /// Unlike the other overloads, a null record here adds nothing at all, not even the shared
        /// categories.
        /// </summary>
        public void ApplyTestInformation(AbrQuickTestInformation testInformation)
        {
            if (testInformation == null)
                return;

            var parameterCategory = AddParameterCategory();

            AddStimulusTypeOption(testInformation.StimulusType, parameterCategory);

            AddStimulusPolarityOption(testInformation.StimulusPolarity, parameterCategory);

            // In rate mode the rate-mode stimulus level is shown; otherwise the inter-stimulus
            // interval is shown. Only one of the two rows is ever added.
            if (TestHelper.IsAbrOptionEnabled(testInformation.Options, AbrOptions.RateMode))
            {
                AddStimulusLevelSetting(testInformation.RateModeLevel, parameterCategory);
            }
            else
            {
                AddInterStimulusIntervalOption(testInformation.InterStimulusInterval, parameterCategory);
            }

            AddMaxFramesPerTraceOption(testInformation.MaxFramesPerTrace, parameterCategory);

            // Without an options value none of the enabled/disabled rows appear, so a missing
            // value is not shown as "disabled".
            if (testInformation.Options.HasValue)
            {
                AddAutoStopSetting(TestHelper.IsAbrOptionEnabled(testInformation.Options, AbrOptions.AutoStop),
                    parameterCategory);
                AddAutoProceedSetting(TestHelper.IsAbrOptionEnabled(testInformation.Options, AbrOptions.AutoProceed),
                    parameterCategory);
                AddJitterSetting(TestHelper.IsAbrOptionEnabled(testInformation.Options, AbrOptions.Jitter),
                    parameterCategory);
                AddMaskingLevel(TestHelper.IsAbrOptionEnabled(testInformation.Options, AbrOptions.Masking),
                    parameterCategory);
                // Rate mode is listed as its own enabled row here, on top of choosing the level or
                // interval row above.
                AddEnableRowToParent(PathTestResources.AbrOptionParameter_RateMode,
                    TestHelper.IsAbrOptionEnabled(testInformation.Options, AbrOptions.RateMode), parameterCategory);
            }

            AddMinimumNoiseSetting(testInformation.NoiseStop, parameterCategory);

            // The artifact reject threshold is printed as the raw number followed by the microvolt
            // unit.
            if (testInformation.RejectThreshold.HasValue)
            {
                AddRowToParent(PathTestResources.AbrOptionParameter_ArtifactThreshold,
                    $"{testInformation.RejectThreshold} µV", parameterCategory);
            }

            // The category can end up empty, for example when every nullable field is null and
            // Options has no value; it is then hidden.
            MakeCategoryInvisibleIfEmpty(parameterCategory);

            AddInstrumentAndTransducerInformation(testInformation, _testSettingsGrid);

            _testSettingsGrid.BestFit();
        }

        public void ApplyTestInformation(AssrTestInformation testInformation)
        {
            if (testInformation != null)
            {
                var parameterCategory = AddParameterCategory();

                // Without an ASSR setting block the category stays empty and is hidden.
                if (testInformation.AssrSetting != null)
                {
                    AddAssrAverageSetting(testInformation.AssrSetting.Timeout, parameterCategory);
                    AddMinimumNoiseSetting(testInformation.AssrSetting.MinimumNoise, parameterCategory);
                    AddStimBandwidthSetting(testInformation.AssrSetting.AdaptiveMode, parameterCategory);
                }

                MakeCategoryInvisibleIfEmpty(parameterCategory);
            }

            AddInstrumentAndTransducerInformation(testInformation, _testSettingsGrid);

            _testSettingsGrid.BestFit();
        }

        /// <summary>
        /// Leak check and noise canceller rows are always added; the noise canceller row carries
        /// its dB value only when enabled.
        /// </summary>
        public void ApplyTestInformation(TeoaeQuickTestInformation testInformation)
        {
            if (testInformation != null)
            {
                var parameterCategory = AddParameterCategory();

                AddLeakCheckStatus(testInformation.LeakCheckStatusBool, parameterCategory);

                AddNoiseCancellerStatus(testInformation.NoiseCancellerStatusBool, parameterCategory, testInformation.NoiseCancellerDb);

                MakeCategoryInvisibleIfEmpty(parameterCategory);
            }

            AddInstrumentAndTransducerInformation(testInformation, _testSettingsGrid);

            _testSettingsGrid.BestFit();
        }

        public void ApplyTestInformation(TeoaeDiagnosticTestInformation testInformation)
        {
            if (testInformation != null)
            {
                var parameterCategory = AddParameterCategory();

                // Both of these rows are added even when their values are empty.
                AddRowToParent(PathTestResources.Settings_Parameter_OverallPassCriterion, testInformation.OverallCriteriumText, parameterCategory);
                // The level comes from StimulusLevelSpl() and is labelled with the peSPL unit.
                AddRowToParent(PathTestResources.Common_Level, $"{testInformation.StimulusLevelSpl()} dB peSPL", parameterCategory);

                AddLeakCheckStatus(testInformation.LeakCheckStatusBool, parameterCategory);

                AddNoiseCancellerStatus(testInformation.NoiseCancellerStatusBool, parameterCategory, testInformation.NoiseCancellerDb);

                MakeCategoryInvisibleIfEmpty(parameterCategory);
            }

            AddInstrumentAndTransducerInformation(testInformation, _testSettingsGrid);

            _testSettingsGrid.BestFit();
        }

        public void ApplyTestInformation(DpoaeDiagnosticTestInformation testInformation)
        {
            if (testInformation != null)
            {
                var parameterCategory = AddParameterCategory();

                // Diagnostic mode decides which rows appear. Overall pass criterion,
                // as-fast-as-possible and calibration retries appear only in diagnostic mode; the
                // measurement time mode appears only outside it.
                bool isDiagnosticMode = testInformation.DpDiagnosticMode == DpoaeDiagnosticMode.Diagnostic;
                if (isDiagnosticMode)
                {
                    AddOverallPassCriterion(testInformation.DpOverallCriterion, testInformation.NumberOfFrequncies,
                    parameterCategory);
                }

                // The single SNR criterion row is always added and falls back to 12 dB when the
                // value is null or unknown.
                AddSingleSnrCriterion(testInformation.DpSingleCriterion, parameterCategory);

                if (!isDiagnosticMode)
                {
                    AddMeasurementTimeModeTo(testInformation, parameterCategory);
                }

                if (isDiagnosticMode)
                {
                    AddEnableRowToParent(PathTestResources.Settings_Parameter_AsFastAsPossible,
                        testInformation.IsAsFastAsPossibleTest, parameterCategory);
                }

                AddMultiChannelStatus(testInformation.IsMultiFrequencyDpoae, parameterCategory);
                AddFmdpoaeStatus(testInformation.IsDpoaeFrequencyModulated, parameterCategory);

                AddLeakCheckStatus(testInformation.LeakCheckStatusBool, parameterCategory);

                AddNoiseCancellerStatus(testInformation.NoiseCancellerStatusBool, parameterCategory, 
                    testInformation.NoiseCancellerDb);

                if (isDiagnosticMode)
                {
                    AddCalibrationBound(testInformation.Recalibrations, parameterCategory);
                }
                // The calibration result row appears only for the two result codes that
                // AddCalibrationResult recognises.
                AddCalibrationResult(testInformation.CalibrationResult, parameterCategory);
                AddLdpMin(testInformation.LdpMin, parameterCategory);

                // A pressure of zero is treated as "not pressurized" and adds no row.
                if (testInformation.SettingsParsed.pressure != 0)
                {
                    AddRowToParent("Pressurized OAE",
                        $"{testInformation.SettingsParsed.pressure} daPa",
                        parameterCategory);
                }

                MakeCategoryInvisibleIfEmpty(parameterCategory);
            }

            AddInstrumentAndTransducerInformation(testInformation, _testSettingsGrid);

            _testSettingsGrid.BestFit();
        }

        /// <summary>
        /// The transducer section for this type can switch to right/left ear headings; see
        /// AddTransducerInformation.
        /// </summary>
        public void ApplyTestInformation(DpoaeThresholdTestInformation testInformation)
        {
            if (testInformation != null)
            {
                var parameterCategory = AddParameterCategory();

                AddMultiChannelStatus(testInformation.IsMultiFrequencyDpoae, parameterCategory);
                AddFmdpoaeStatus(testInformation.IsDpoaeFrequencyModulated, parameterCategory);

                AddLeakCheckStatus(testInformation.LeakCheckStatusBool, parameterCategory);

                AddNoiseCancellerStatus(testInformation.NoiseCancellerStatusBool, parameterCategory, 
                    testInformation.NoiseCancellerDb);

                AddCalibrationResult(testInformation.CalibrationResult, parameterCategory);

                MakeCategoryInvisibleIfEmpty(parameterCategory);
            }

            AddInstrumentAndTransducerInformation(testInformation, _testSettingsGrid);

            _testSettingsGrid.BestFit();
        }

        public void ApplyTestInformation(SoaeTestInformation testInformation)
        {
            if (testInformation != null)
            {
                // No parameter rows are defined for this test type, so the category is always
                // empty and hidden, though it stays in the grid.
                var parameterCategory = AddParameterCategory();

                MakeCategoryInvisibleIfEmpty(parameterCategory);
            }

            AddInstrumentAndTransducerInformation(testInformation, _testSettingsGrid);

            _testSettingsGrid.BestFit();
        }

        /// <summary>
        /// Takes the entries for the VEMP ears; null entries are skipped. Each non-null entry gets
        /// its own parameter, instrument and transducer categories, appended in array order.
        /// </summary>
        public void ApplyTestInformation(VempTestInformation[] binauralTestInformation)
        {
            // Both ears count as present only if every entry is non-null. Ear suffixes are added
            // only in that case, so a single-ear test keeps plain captions.
            var isBinaural = binauralTestInformation.All(d => d != null);
            // Number of top-level category rows seen after the previous ear was processed; later
            // categories belong to the current ear.
            var categoryCount = 0;

            foreach (var testInformation in binauralTestInformation)
            {
                if (testInformation != null)
                {
                    // Any ear code other than RightEar is captioned as left.
                    var side = testInformation.EEar == DeviceEarCode.RightEar ? 
                                                        PriroVel.VempViewer_Right : PriroVel.VempViewer_Left;
                    var parameterCategory = AddParameterCategory();

                    // The allow-frequency-change option chooses how the stimulus type text is
                    // built; see AddVempStimulusTypeOption.
                    AddVempStimulusTypeOption(testInformation.StimulusType,
                        TestHelper.IsVempOptionEnabled(testInformation.Options, VempOptions.AllowFrequencyChange),
                        parameterCategory);


                    AddVempStimulusPolarityOption(testInformation.StimulusPolarity, parameterCategory);

                    AddVempInterStimulusIntervalOption(testInformation.InterStimulusInterval, parameterCategory);

                    AddVempMaxFramesPerTraceOption(testInformation.MaxFramesPerTrace, parameterCategory);

                    if (testInformation.Options.HasValue)
                    {
                        AddAutoStopSetting(TestHelper.IsVempOptionEnabled(testInformation.Options, VempOptions.AutoStop),
                            parameterCategory);
                        AddAutoProceedSetting(
                            TestHelper.IsVempOptionEnabled(testInformation.Options, VempOptions.AutoProceed), parameterCategory);
                    }

                    // Reads entries 0 and 1 as the lower and upper EMG limits, so a non-null list
                    // needs at least two entries.
                    if (testInformation.EmgLimitVoltagesList != null)
                    {
                        AddRowToParent(PathTestResources.VempOptionParameter_EmgRange,
                            $"{testInformation.EmgLimitVoltagesList[0]} µV - {testInformation.EmgLimitVoltagesList[1]} µV",
                            parameterCategory);
                    }

                    MakeCategoryInvisibleIfEmpty(parameterCategory);

                    // Instrument and transducer categories are repeated for each ear, so the ear
                    // suffix below is needed to tell them apart.
                    AddInstrumentAndTransducerInformation(testInformation, _testSettingsGrid);

                    // add ear indicator
                    int categoryCheck = 0;
                    // Counts only top-level category rows, hidden ones included, and tags those
                    // beyond categoryCount. For example, the right ear adds parameter, instrument
                    // and transducer categories (1 to 3), so all three get the right-ear suffix;
                    // the left ear then brings the count to 6, and only rows 4 to 6 get the
                    // left-ear suffix.
                    foreach (var row in _testSettingsGrid.Rows)
                    {
                        if (row.GetType() == typeof (CategoryRow))
                        {
                            categoryCheck++;
                            if (categoryCount < categoryCheck && isBinaural)
                            {
                                (row as CategoryRow).Properties.Caption +=
                                    string.Format(" ({0})", side);
                            }
                        }
                    }
                    // Records how many categories now exist so the next ear tags only its own.
                    categoryCount = categoryCheck;
                    _testSettingsGrid.BestFit();
                }
            }
        }

        public void ApplyTestInformation(TinnitusTestInformation testInformation)
        {
            AddInstrumentAndTransducerInformation(testInformation, _testSettingsGrid);

            _testSettingsGrid.BestFit();
        }

        /// <summary>
        /// Instrument information is added before transducer information, so the instrument
        /// category always sits above the transducer category.
        /// </summary>
        public static void AddInstrumentAndTransducerInformation(TestInformationBase testInformation,
            VGridControl gridControl)
        {
            AddInstrumentInformation(testInformation, gridControl);
            AddTransducerInformation(testInformation, gridControl);
        }

        /// <summary>
        /// Adds the instrument category only if at least one of serial number, firmware version or
        /// version is present; a duration by itself does not create the category.
        /// </summary>
        public static void AddInstrumentInformation(TestInformationBase testInformation, VGridControl gridControl)
        {
            if (gridControl == null || testInformation == null
                || !(testInformation.InstrumentSerialNumber.HasValue 
                     || testInformation.FirmwareVersion.HasValue
                     || testInformation.Version.HasValue))
            {
                return;
            }

            var instrumentCategory = new CategoryRow(PathTestResources.Settings_Instrument_Category);
            instrumentCategory.Height = CategoryRowHeight;
            // The category joins the grid before its child rows are added; AddRowToParent just
            // attaches rows, so the order only affects when rows are attached.
            AddRowToParent(instrumentCategory, gridControl);

            if (testInformation.InstrumentSerialNumber.HasValue)
            {
                var text = string.Format(PathTestResources.Settings_Instrument_SerialNumberFormat,
                    testInformation.InstrumentSerialNumber);
                AddRowToParent(PathTestResources.Common_SerialNumberShort, text, instrumentCategory);
            }

            if (testInformation.FirmwareVersion.HasValue)
            {
                // Firmware and firmware module share one two-cell row. Interpolating a null
                // Version gives an empty string, so that cell is then blank.
                AddRowToParent(
                    CreateMultiEditorRow(PathTestResources.Common_Firmware, $"{testInformation.FirmwareVersion}",
                        PathTestResources.Common_FirmwareModule, $"{testInformation.Version}"), instrumentCategory);
            }

            if (testInformation.Duration.HasValue)
            {
                var testDurationCaption = PathTestResources.Settings_TestDuration;
                // Duration is in milliseconds and split into whole minutes and remaining seconds
                // for the format resource. For example, 125000 gives 125000/1000/60 = 2 minutes
                // and 125000/1000%60 = 5 seconds.
                var testDuration = string.Format(CultureInfo.CurrentCulture, testDurationCaption,
                    testInformation.Duration/1000/60,
                    testInformation.Duration/1000%60);
                AddRowToParent(PathTestResources.Common_TestDuration, testDuration, instrumentCategory);
            }
        }

        /// <summary>
        /// Adds one heading per transducer serial number, each with type/serial, last calibration
        /// and next calibration rows. Rows for transducers not tied to the test's ear are grayed.
        /// </summary>
        public static void AddTransducerInformation(TestInformationBase testInformation, VGridControl gridControl)
        {
            if (gridControl == null || testInformation == null)
            {
                return;
            }

            // The transducer category is added even when no serial numbers exist, leaving it
            // empty; it is not hidden the way parameter categories are.
            var transducerCategory = new CategoryRow(PathTestResources.Settings_Transducer_Category);
            AddRowToParent(transducerCategory, gridControl);

            if (testInformation.TransducerSerialNumberList != null &&
                testInformation.TransducerSerialNumberList.Any())
            {
                // Right/left ear headings are used only for DPOAE threshold records with exactly
                // two serial numbers. Index 0 is taken as the right ear and index 1 as the left
                // ear; any other case gets numbered headings.
                var isDpoaeThresholdTestInformation = testInformation is DpoaeThresholdTestInformation &&
                                                      testInformation.TransducerSerialNumberList.Count() == 2;

                for (var i = 0; i < testInformation.TransducerSerialNumberList.Length; i++)
                {
                    var isRelatedToEar = true;

                    string heading = string.Empty;
                    if (!isDpoaeThresholdTestInformation)
                    {
                        // Headings are numbered from 1, so index 0 is shown as transducer 1.
                        heading = string.Format(PathTestResources.Settings_Transducer_HeadingNumberFormat, i + 1);
                    }
                    else
                    {
                        if (i == 0)
                        {
                            heading = PathTestResources.Settings_Transducer_HeadingRightEar;
                            // The right-ear probe is grayed unless the test's ear is RightEar.
                            if (testInformation.EEar != DeviceEarCode.RightEar)
                            {
                                isRelatedToEar = false;
                            }
                        }
                        if (i == 1)
                        {
                            heading = PathTestResources.Settings_Transducer_HeadingLeftEar;
                            // The left-ear probe is grayed unless the test's ear is LeftEar.
                            if (testInformation.EEar != DeviceEarCode.LeftEar)
                            {
                                isRelatedToEar = false;
                            }
                        }
                    }
                    var headingText = string.Format(PathTestResources.Settings_Transducer_Heading, heading);
                    var transducerCategoryHeading = new CategoryRow(headingText);
                    // Starts from the heading's own color. Only when the transducer is not tied to
                    // the ear does this become gray and get applied to the heading and every child
                    // row below.
                    var foreColor = transducerCategoryHeading.Appearance.ForeColor;
                    if (!isRelatedToEar)
                    {
                        foreColor = Color.Gray;
                        SetForeColor(transducerCategoryHeading, foreColor);
                    }
                    // The height is set after the gray color so both apply to the same new heading
                    // row.
                    transducerCategoryHeading.Height = CategoryRowHeight;
                    AddRowToParent(transducerCategoryHeading, transducerCategory);

                    object transducerType = null;
                    // Type, last service and next service lists may be shorter than the serial
                    // list; a missing entry leaves that value empty instead of failing.
                    if (testInformation.TransducerTypeList != null && i < testInformation.TransducerTypeList.Length)
                    {
                        transducerType =
                            TransducerTypeHelper.GetProbeTypeName(testInformation.TransducerTypeList[i]);
                    }

                    var transducerTypeInSerialRow =
                        CreateMultiEditorRow(PathTestResources.Settings_Transducer_Type, transducerType,
                            PathTestResources.Settings_Transducer_SerialNumber,
                            string.Format(PathTestResources.Settings_Transducer_SerialNumberFormat,
                                testInformation.TransducerSerialNumberList[i]));
                    SetForeColor(transducerTypeInSerialRow, foreColor);

                    AddRowToParent(transducerTypeInSerialRow, transducerCategoryHeading);

                    object lastCalibration = null;
                    if (testInformation.TransducerLastServiceDateList != null &&
                        i < testInformation.TransducerLastServiceDateList.Length)
                    {
                        // A date before 2005 ends this transducer's rows here with continue. The
                        // heading and type/serial row stay, and no calibration rows follow for
                        // that transducer.
                        var lastCalibrationDate = testInformation.TransducerLastServiceDateList[i];
                        // date invalid if year below 2005
                        if (lastCalibrationDate.Year < 2005)
                            continue;

                        // The "d" short-date pattern is formatted with the current culture.
                        lastCalibration = string.Format("{0:d}", lastCalibrationDate);
                    }
                    var lastCalibrationRow = CreateEditorRow(PathTestResources.Settings_Transducer_LastCalibration,
                        lastCalibration);
                    SetForeColor(lastCalibrationRow, foreColor);

                    AddRowToParent(lastCalibrationRow, transducerCategoryHeading);

                    // Empty when no next-calibration date is recorded; the row is still added with
                    // a blank value.
                    var nextCalibration = string.Empty;
                    string nextCalibrationTooltip = null;
                    if (testInformation.TransducerNextServiceDateList != null &&
                        i < testInformation.TransducerNextServiceDateList.Length)
                    {
                        var nextCalibrationDate = testInformation.TransducerNextServiceDateList[i];
                        // date invalid if year below 2005
                        if (nextCalibrationDate.Year < 2005)
                            continue;

                        // The trailing space separates the date from the expiry text appended
                        // below.
                        nextCalibration = string.Format(CultureInfo.CurrentCulture, "{0:d} ", nextCalibrationDate);
                        // display warning when date expired and test time available
                        if (testInformation.TestTimeStamp != null)
                        {
                            DateTime testDate = testInformation.TestTimeStamp.Value;
                            // Whole days between the next-calibration date and the test, rounded.
                            // For example, a test 120 days after the due date gives 120, which is
                            // above the 100-day grace period, so both the text and the tooltip
                            // show 120. A test before the due date gives a negative value and no
                            // warning.
                            double calibrationExpiredDays =
                                Math.Round(testDate.Subtract(nextCalibrationDate).TotalDays, 0);
                            if (calibrationExpiredDays > TransducerGracePeriod)
                            {
                                nextCalibration +=
                                    string.Format(PathTestResources.Settings_Transducer_CalibrationExpired,
                                        calibrationExpiredDays);
                                nextCalibrationTooltip =
                                    string.Format(PathTestResources.Settings_Transducer_CalibrationExpiredTooltip,
                                        calibrationExpiredDays);
                            }
                        }
                    }

                    // The tooltip stays null unless calibration has expired, and SetTexts only
                    // sets a tooltip when one is given.
                    var nextCalibrationRow = CreateEditorRow(PathTestResources.Settings_Transducer_NextCalibration, nextCalibration, nextCalibrationTooltip);
                    SetForeColor(nextCalibrationRow, foreColor);

                    AddRowToParent(nextCalibrationRow, transducerCategoryHeading);
                }
            }
        }

        /// <summary>
        /// Shows the ASSR timeout, formatted with the seconds unit, under the averages caption; a
        /// null value adds no row.
        /// </summary>
        private static void AddAssrAverageSetting(int? average, BaseRow parentRow)
        {
            if (average == null)
            {
                return;
            }

            AddRowToParent(PathTestResources.AssrOptionParameter_Averages,
                GlobalTestHelper.FormatUnit(average, PathTestResources.Common_sec), parentRow);
        }

        /// <summary>
        /// The minimum noise value is formatted with the nanovolt unit; a null value adds no row.
        /// </summary>
        private static void AddMinimumNoiseSetting(int? minimumNoise, BaseRow parentRow)
        {
            if (minimumNoise == null)
            {
                return;
            }

            AddRowToParent(PathTestResources.Settings_Parameter_MinimumNoise,
                GlobalTestHelper.FormatUnit(minimumNoise, PathTestResources.Common_nv), parentRow);
        }

        /// <summary>
        /// Returns the bandwidth text for an ASSR mode value and, when a parent row is given, also
        /// adds it as a row. With a null mode it returns null and adds nothing.
        /// </summary>
        public static string AddStimBandwidthSetting(int? mode, BaseRow parentRow = null)
        {
            if (mode == null)
            {
                return null;
            }

            var bandwidthSetting = PathTestResources.Common_half_octave;
            // Masks the mode with the AmRateHalfOctave bits before comparing. A masked value that
            // matches no case keeps the half-octave default text.
            switch (mode & (int) AssrModes.AmRateHalfOctave)
            {
                case (int) AssrModes.AmHalfOctave:
                    bandwidthSetting = PathTestResources.Common_half_octave;
                    break;
                case (int) AssrModes.AmOctave:
                    bandwidthSetting = PathTestResources.Common_octave;
                    break;
                case (int) AssrModes.AmOneThrideOctave:
                    bandwidthSetting = PathTestResources.Common_3_band;
                    break;
                case (int) AssrModes.AmBroadband:
                    bandwidthSetting = PathTestResources.Common_Broadband;
                    break;
            }

            if (parentRow != null)
            {
                AddRowToParent(PathTestResources.Settings_Parameter_Bandwidth, bandwidthSetting, parentRow);
            }

            return bandwidthSetting;
        }

        /// <summary>
        /// These four wrappers show one ABR/VEMP option flag each as an enabled or disabled row.
        /// </summary>
        private static void AddAutoStopSetting(bool autoStop, BaseRow parentRow)
        {
            AddEnableRowToParent(PathTestResources.AbrOptionParameter_AutoStop, autoStop, parentRow);
        }

        private static void AddAutoProceedSetting(bool autoProceed, BaseRow parentRow)
        {
            AddEnableRowToParent(PathTestResources.AbrOptionParameter_AutoProceed, autoProceed, parentRow);
        }

        private static void AddJitterSetting(bool jitter, BaseRow parentRow)
        {
            AddEnableRowToParent(PathTestResources.AbrOptionParameter_Jitter, jitter, parentRow);
        }

        private static void AddMaskingLevel(bool maskingEnabled, BaseRow parentRow)
        {
            AddEnableRowToParent(PathTestResources.AbrOptionParameter_Masking, maskingEnabled, parentRow);
        }

        /// <summary>
        /// Stimulus type, polarity, interval, averages and level rows each add nothing for a null
        /// value; the text comes from TestHelper lookups.
        /// </summary>
        private static void AddStimulusTypeOption(int? stimulusType, BaseRow parentRow)
        {
            if (stimulusType == null)
            {
                return;
            }

            AddRowToParent(PathTestResources.AbrOptionParameter_StimulusType,
                TestHelper.GetStimulusTypeName(stimulusType), parentRow);
        }

        private void AddStimulusPolarityOption(int? stimulusPolarity, BaseRow parentRow)
        {
            if (stimulusPolarity == null)
            {
                return;
            }

            AddRowToParent(PathTestResources.AbrOptionParameter_StimulusPolarity,
                TestHelper.GetStimulusPolarityName(stimulusPolarity), parentRow);
        }

        private void AddInterStimulusIntervalOption(int? interStimulusInterval, BaseRow parentRow)
        {
            if (interStimulusInterval == null)
            {
                return;
            }

            // The click-rate caption is shown with the text TestHelper derives from the
            // inter-stimulus interval.
            AddRowToParent(PathTestResources.AbrOptionParameter_ClickRate,
                TestHelper.GetInterStimulusIntervall(interStimulusInterval), parentRow);
        }

        private void AddMaxFramesPerTraceOption(int? maxFramesPerTrace, BaseRow parentRow)
        {
            if (maxFramesPerTrace == null)
            {
                return;
            }

            // The frame count is shown as a plain number under the averages caption.
            AddRowToParent(PathTestResources.AbrOptionParameter_Averages, $"{maxFramesPerTrace}", parentRow);
        }

        private void AddStimulusLevelSetting(int? stimulusLevel, BaseRow parentRow)
        {
            if (stimulusLevel == null)
            {
                return;
            }

            // The level is inserted into the nHL format resource.
            AddRowToParent(PathTestResources.Common_Level,
                string.Format(PriroVel.AbrQuickViewer_DbValueNhl, stimulusLevel), parentRow);
        }

        /// <summary>
        /// Builds the VEMP stimulus text from the TestHelper name. When frequency change is
        /// allowed, a tone-burst name is reduced to the plain localized tone-burst label. Otherwise
        /// "ToneBurst" is replaced with the localized word and "Hz" is appended.
        /// </summary>
        private static void AddVempStimulusTypeOption(int? stimulusType, bool isFrequencyMode, BaseRow parentRow)
        {
            if (stimulusType == null)
            {
                return;
            }
            string stimulusTypeName = TestHelper.GetVempStimulusTypeName(stimulusType);
            // The non-short-circuit & still evaluates both operands; the result matches && here.
            if (stimulusTypeName.Contains("ToneBurst") & isFrequencyMode)
            {
                stimulusTypeName = PathTestResources.VempStimulusType_ToneBurst;
            }
            else
            {
                // "Hz" is appended to every name that reaches this branch, whether or not it
                // contained "ToneBurst".
                stimulusTypeName = stimulusTypeName.Replace("ToneBurst", PathTestResources.VempStimulusType_ToneBurst) + "Hz";
            }
            AddRowToParent(PathTestResources.AbrOptionParameter_StimulusType,
                stimulusTypeName, parentRow);
        }

        private void AddVempStimulusPolarityOption(int? stimulusPolarity, BaseRow parentRow)
        {
            if (stimulusPolarity == null)
            {
                return;
            }

            AddRowToParent(PathTestResources.VempOptionParameter_StimulusPolarity,
                TestHelper.GetStimulusPolarityName(stimulusPolarity), parentRow);
        }

        private void AddVempInterStimulusIntervalOption(int? interStimulusInterval, BaseRow parentRow)
        {
            if (interStimulusInterval == null)
            {
                return;
            }

            AddRowToParent(PathTestResources.VempOptionParameter_Rate,
                TestHelper.GetVempInterStimulusIntervall(interStimulusInterval), parentRow);
        }

        private void AddVempMaxFramesPerTraceOption(int? maxFramesPerTrace, BaseRow parentRow)
        {
            if (maxFramesPerTrace == null)
            {
                return;
            }

            AddRowToParent(PathTestResources.VempOptionParameter_Averages, $"{maxFramesPerTrace}", parentRow);
        }

        /// <summary>
        /// Level mode 0 is shown as adaptive and every other value as predefined.
        /// </summary>
        private static void AddSunMode(int? levelMode, BaseRow parentRow)
        {
            if (levelMode == null)
                return;

            var mode = levelMode == 0 ? PathTestResources.Common_Adaptive : PathTestResources.Common_Predefined;

            AddRowToParent(PathTestResources.Settings_Parameter_Mode, mode, parentRow);
        }

        /// <summary>
        /// EnumFormatter turns the numeric stimulus type into display text through
        /// MagicStimulusType.
        /// </summary>
        private static void AddMagicStimulusType(int? stimulusType, BaseRow parentRow)
        {
            if (stimulusType == null)
            {
                return;
            }

            AddRowToParent(
                PathTestResources.MagicParameter_StimulusType,
                EnumFormatter.Format<MagicStimulusType>(stimulusType), parentRow);
        }

        ////OverallCriterum only for diagnostic mode
        private static void AddOverallPassCriterion(int? dpOverallCriterion, int? numberOfFrequencies,
            BaseRow parentRow)
        {
            // Shown as passing frequencies out of the total, where the stored criterion is
            // subtracted from the frequency count. For example, criterion 2 with 6 frequencies
            // gives "4/6". If either value is null the row is still added, with an empty value.
            var overallCriterion = dpOverallCriterion != null && numberOfFrequencies != null
                ? string.Format("{0}/{1}", numberOfFrequencies - dpOverallCriterion, numberOfFrequencies)
                : string.Empty;

            AddRowToParent(PathTestResources.Settings_Parameter_OverallPassCriterion, overallCriterion, parentRow);
        }

        private static void AddSingleSnrCriterion(int? singleSnrCriterion, BaseRow parentRow)
        {
            int snrValue;

            // S9Db maps to 9 and S6Db to 6; null and every other value map to 12.
            switch (singleSnrCriterion)
            {
                case (int) SingleSnrCriterion.S9Db:
                    snrValue = 9;
                    break;
                case (int) SingleSnrCriterion.S6Db:
                    snrValue = 6;
                    break;
                default:
                    snrValue = 12;
                    break;
            }

            var criterionDbText = GlobalTestHelper.FormatUnit(snrValue, PathTestResources.Common_db);
            AddRowToParent(PathTestResources.Settings_Parameter_SingleSnrCriterion, criterionDbText, parentRow);
        }

        /// <summary>
        /// A preconfigured test time is labelled manual and anything else adaptive. Min/max times
        /// follow only for preconfigured tests.
        /// </summary>
        private static void AddMeasurementTimeModeTo(DpoaeThresholdTestInformation testInformation,
            BaseRow parentRow)
        {
            var measurementTimeMode = testInformation.IsPreconfiguredTestTime
                ? PathTestResources.Common_Manual
                : PathTestResources.Common_Adaptive;
            AddRowToParent(PathTestResources.Settings_Parameter_TimeMode, measurementTimeMode, parentRow);

            if (testInformation.IsPreconfiguredTestTime)
            {
                // The combined min/max row appears when at least one bound is present; the other
                // cell is formatted from its null value.
                if (testInformation.MinMeasurementTime.HasValue || testInformation.MaxMeasurementTime.HasValue)
                {
                    AddRowToParent(
                        CreateMultiEditorRow(PathTestResources.Settings_Parameter_MinMeasurementTime,
                            GlobalTestHelper.FormatUnit(testInformation.MinMeasurementTime,
                                PathTestResources.Common_sec, string.Empty),
                            PathTestResources.Settings_Parameter_MaxMeasurementTime,
                            GlobalTestHelper.FormatUnit(testInformation.MaxMeasurementTime,
                                PathTestResources.Common_sec, string.Empty)),
                        parentRow);
                }
            }
        }

        private static void AddFmdpoaeStatus(bool fmdpoaeStatus, BaseRow parentRow)
        {
            AddEnableRowToParent(PathTestResources.Common_Fmdpoae, fmdpoaeStatus, parentRow);
        }

        private static void AddMultiChannelStatus(bool multiChannel, BaseRow parentRow)
        {
            AddEnableRowToParent(PathTestResources.Settings_Parameter_Multichannel, multiChannel, parentRow);
        }

        /// <summary>
        /// The optional text is appended after the enabled/disabled word.
        /// </summary>
        private static void AddLeakCheckStatus(bool leakCheckStatus, BaseRow parentRow, string additionalText = "")
        {
            AddEnableRowToParent(PathTestResources.Common_LeakCheck, leakCheckStatus, parentRow, additionalText);
        }

        /// <summary>
        /// Only the two result codes listed produce text; any other code, or null, adds no row.
        /// </summary>
        private static void AddCalibrationResult(int? calibrationResult, BaseRow parentRow)
        {
            string result;
            switch (calibrationResult)
            {
                case 4099:
                    result = PathTestResources.Common_Ok;
                    break;
                case 4104:
                    result = PathTestResources.Common_Skipped;
                    break;
                default:
                    result = string.Empty;
                    break;
            }

            if (!string.IsNullOrEmpty(result))
            {
                AddRowToParent(PathTestResources.Settings_Parameter_CalibrationResult, result, parentRow);
            }
        }

        /// <summary>
        /// The dB value is added only when noise cancellation is on, formatted to one decimal in
        /// the current culture. For example, 12.34 gives " (12.3 dB)"; a null value formats as an
        /// empty field inside the parentheses.
        /// </summary>
        private static void AddNoiseCancellerStatus(bool noiseCancellerStatus, BaseRow parentRow, float? noiseCancellerDb)
        {
            string noiseCancellerText = "";
            if (noiseCancellerStatus)
            {
                noiseCancellerText += string.Format(" ({0:n1} dB)", noiseCancellerDb);
            }
            AddEnableRowToParent(PathTestResources.Common_NoiseCancellation, noiseCancellerStatus, parentRow, noiseCancellerText);
        }

        private static void AddCalibrationBound(int? recalibrations, BaseRow parentRow)
        {
            // Always adds the row; a null retry count shows an empty value.
            AddRowToParent(PathTestResources.Settings_Parameter_CalibrationRetries, $"{recalibrations}", parentRow);
        }

        /// <summary>
        /// Maps the stored LDP minimum index to its display value. 0 shows "--", 1 to 6 index the
        /// table, and any other value is shown in parentheses, for example 9 gives "(9)".
        /// </summary>
        private static void AddLdpMin(int? ldpMin, BaseRow parentRow)
        {
            if (ldpMin != null)
            {
                string ldpMinValue;
                switch (ldpMin)
                {
                    case 0:
                        ldpMinValue = "--";
                        break;
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                        // One-based lookup: index 3 reads table position 2, which is -10.
                        ldpMinValue = Convert.ToString(new[] {-20, -15, -10, -8, -5, 0}[ldpMin.Value - 1]);
                        break;
                    default:
                        ldpMinValue = string.Format("({0})", ldpMin);
                        break;
                }
                AddRowToParent(PathTestResources.Settings_Parameter_LdpMin, ldpMinValue, parentRow);
            }
        }

        private static void AddMatchMode(bool fixedMode, BaseRow parentRow)
        {
            // Fixed shows the fixed label; adaptive mode shows the adaptive label.
            var modeText = fixedMode ? PathTestResources.Common_Fixed : PathTestResources.Common_Adaptive;
            AddRowToParent(PathTestResources.Settings_Parameter_Mode, modeText, parentRow);
        }

        private static void AddMatchMinMaxLevel(int? minLevel, int? maxLevel, BaseRow parentRow)
        {
            // The level range row needs both bounds; with either one missing nothing is shown.
            if (minLevel != null && maxLevel != null)
            {
                AddRowToParent(
                    CreateMultiEditorRow(PathTestResources.Settings_Parameter_AdaptiveMinLevel,
                        GlobalTestHelper.FormatUnit(minLevel, PathTestResources.Common_DbSpl),
                        PathTestResources.Settings_Parameter_AdaptiveMaxLevel,
                        GlobalTestHelper.FormatUnit(maxLevel, PathTestResources.Common_DbSpl)), parentRow);
            }
        }

        private void AddMatchNoiseMode(short? noiseMode, BaseRow parentRow)
        {
            if (noiseMode != null)
            {
                // Any nonzero noise mode counts as masking enabled.
                AddEnableRowToParent(PathTestResources.Settings_Parameter_MaskingNoise, (int) noiseMode != 0,
                    parentRow);
            }
        }

        /// <summary>
        /// A null parent, a parent with no child collection, or a null row means nothing is added;
        /// no exception is raised.
        /// </summary>
        private static void AddRowToParent(BaseRow row, BaseRow parentRow)
        {
            if (parentRow != null && parentRow.ChildRows != null && row != null)
            {
                parentRow.ChildRows.Add(row);
            }
            return;
        }

        /// <summary>
        /// Wraps the caption and value in a single editor row before attaching it.
        /// </summary>
        private static void AddRowToParent(string caption, object content, BaseRow parentRow)
        {
            AddRowToParent(CreateEditorRow(caption, content), parentRow);
        }

        /// <summary>
        /// Grid-level counterpart of the parent-row overload; it adds top-level rows with the same
        /// null checks.
        /// </summary>
        private static void AddRowToParent(BaseRow row, VGridControlBase parentGrid)
        {
            if (parentGrid != null && parentGrid.Rows != null && row != null)
            {
                parentGrid.Rows.Add(row);
            }
            return;
        }

        /// <summary>
        /// Each call appends a new top-level parameter category to this control's grid; repeated
        /// calls create separate categories.
        /// </summary>
        private CategoryRow AddParameterCategory()
        {
            var categoryRow = new CategoryRow(PathTestResources.Settings_Parameter_Category);
            categoryRow.Height = CategoryRowHeight;
            AddRowToParent(categoryRow, _testSettingsGrid);

            return categoryRow;
        }

        /// <summary>
        /// The hidden category stays in the grid's Rows, so the VEMP ear-suffix count still
        /// includes it.
        /// </summary>
        private static void MakeCategoryInvisibleIfEmpty(CategoryRow categoryRow)
        {
            categoryRow.Visible = categoryRow.ChildRows.Count > 0;
        }

        /// <summary>
        /// true gives the enabled text, false the disabled text and null an empty value. The
        /// additional text is appended in every case, including after an empty value.
        /// </summary>
        private static void AddEnableRowToParent(string caption, bool? enabled, BaseRow parentRow,
            string additionalText = "")
        {
            var text = enabled == true
                ? PathTestResources.Option_Enabled
                : enabled == false
                    ? PathTestResources.Option_Disabled
                    : string.Empty;

            if (!string.IsNullOrEmpty(additionalText))
            {
                text += additionalText;
            }

            AddRowToParent(caption, text, parentRow);
        }

        /// <summary>
        /// Two caption/value cells side by side in one row; the first pair is added before the
        /// second, which sets the display order.
        /// </summary>
        private static MultiEditorRow CreateMultiEditorRow(string caption1, object value1, string caption2, object value2)
        {
            var multiEditorRow = new MultiEditorRow();
            var properties = multiEditorRow.PropertiesCollection;

            SetTexts(properties.Add(), caption1, value1);
            SetTexts(properties.Add(), caption2, value2);

            return multiEditorRow;
        }

        /// <summary>
        /// The tooltip is applied only when non-null; see SetTexts.
        /// </summary>
        private static EditorRow CreateEditorRow(string caption, object text, string tooltip = null)
        {
            var editorRow = new EditorRow();
            var properties = editorRow.Properties;
            SetTexts(properties, caption, text, tooltip);

            return editorRow;
        }

        /// <summary>
        /// Setting the tooltip only when given leaves any existing tooltip on the properties
        /// unchanged.
        /// </summary>
        private static void SetTexts(RowProperties properties, string caption, object val, string tooltip = null)
        {
            properties.Caption = caption;
            properties.Value = val;

            if (tooltip != null)
            {
                properties.ToolTip = tooltip;
            }
        }

        /// <summary>
        /// UseForeColor must be set, or the assigned ForeColor is ignored by the row's appearance.
        /// </summary>
        private static void SetForeColor(BaseRow row, Color foreColor)
        {
            row.Appearance.Options.UseForeColor = true;
            row.Appearance.ForeColor = foreColor;
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._testSettingsGrid = new DevExpress.XtraVerticalGrid.VGridControl();
            ((System.ComponentModel.ISupportInitialize)(this._testSettingsGrid)).BeginInit();
            this.SuspendLayout();
            //
            // _testSettingsGrid
            //
            this._testSettingsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._testSettingsGrid.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            this._testSettingsGrid.Location = new System.Drawing.Point(0, 0);
            this._testSettingsGrid.Name = "_testSettingsGrid";
            this._testSettingsGrid.OptionsBehavior.Editable = false;
            this._testSettingsGrid.ShowButtonMode = DevExpress.XtraVerticalGrid.ShowButtonModeEnum.ShowAlways;
            this._testSettingsGrid.Size = new System.Drawing.Size(400, 280);
            this._testSettingsGrid.TabIndex = 0;
            this._testSettingsGrid.TreeButtonStyle = DevExpress.XtraVerticalGrid.TreeButtonStyle.ExplorerBar;
            //
            // TestSettingViewer
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._testSettingsGrid);
            this.Name = "TestSettingViewer";
            this.Size = new System.Drawing.Size(400, 280);
            ((System.ComponentModel.ISupportInitialize)(this._testSettingsGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The single grid this control hosts; every category and row the instance overloads create
        /// is placed in it.
        /// </summary>
        private DevExpress.XtraVerticalGrid.VGridControl _testSettingsGrid;
    }
}
