/*
 * Draws a DP bar chart from a DPOAE diagnostic test result, with one set of bars per stimulus
 * level and a row of check buttons to switch between the levels. UpdateDpBarChart clears the chart
 * and groups the results by level into _stimulusDataDictionary. It builds each level's DP and
 * noise series and icon annotations once and keeps them in that dictionary. It then puts only the
 * lowest level on the chart and labels the buttons. After that, OnStimulusLevelSelectionClicked
 * swaps series and annotations in and out of dpBarChart using the level held in each button's Tag.
 * The _isUpdatingData flag blocks these clicks while a rebuild is running, and the click path
 * works only on the designer chart, not on a chart passed in by the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QuareVel.AudiologyTest;
using QuareVel.DpoaeDiagnostic;
using QuareVel.DpoaeThreshold;
using QuareVel.Logging;
using QuareVel.Properties;
using QuareVel.SystemConfiguration;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using AudiologyTest.Viewer.WindowsForms.Properties;
using Resources = AudiologyTest.Viewer.WindowsForms.Properties.Resources;
using QuareVel.UserInterface.ModelViewController;
using System.Windows.Forms.DataVisualization.Charting;

namespace AudiologyTest.Viewer.WindowsForms.DpChart
{
    using Series = System.Windows.Forms.DataVisualization.Charting.Series;

    /// <summary>
    /// DP-Viewer
    /// <para />As there was one instance of Dpoae that has been specified in a combined test run instead of a seperate run,
    /// the chart supports multiple different stimulus-levels and uses DevExpress's ChechtButton-Control.
    /// </summary>
    public class DpChartViewer : UserControl
    {
        #region Members

        /// <summary>
        /// Shared static logger; the two catch blocks use it to record a failure before rethrowing.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        /// <summary>
        /// Set for the whole of UpdateDpBarChart so that button clicks fired while buttons are
        /// being relabeled or hidden are ignored by OnStimulusLevelSelectionClicked.
        /// </summary>
        private bool _isUpdatingData;

        /// <summary>
        /// Dictionary definition
        /// <para />Key:   Stimulus level.
        /// <para />Value: <c>DpStimulusData</c>.
        /// </summary>
        private Dictionary<int, DpStimulusData> _stimulusDataDictionary;

        /// <summary>
        /// The ten designer check buttons in fixed order; index i receives the i-th lowest stimulus
        /// level, so this order decides which button shows which level.
        /// </summary>
        private readonly List<CheckButton> _levelButtons;

        /// <summary>
        /// Bar and text colors for the current ear, chosen on each update; the click handler reuses
        /// the bar color for the selected button's text.
        /// </summary>
        private Color _activeDpBarChartColor;
        private Color _activeNoiseChartColor;

        /// <summary>
        /// Primary and gradient-secondary colors for right-ear DP bars; any ear code other than
        /// LeftEar uses this pair.
        /// </summary>
        private static readonly Color RightEarBarColor1 = Color.Red;
        private static readonly Color RightEarBarColor2 = Color.DarkRed;

        /// <summary>
        /// Primary and gradient-secondary colors for left-ear DP bars.
        /// </summary>
        private static readonly Color LeftEarBarColor1 = Color.Blue;
        private static readonly Color LeftEarBarColor2 = Color.DarkBlue;

        /// <summary>
        /// Noise-floor bars use these gray shades regardless of ear.
        /// </summary>
        private static readonly Color NoiseBarColor1 = Color.LightGray;
        private static readonly Color NoiseBarColor2 = Color.SlateGray;

        /// <summary>
        /// Number of supported frequencies, fixed at construction; the x axis runs from 0 to this
        /// value plus one so each frequency gets a whole-number slot.
        /// </summary>
        private readonly int _defaultXAxisMaximum;
        /// <summary>
        /// Equal to the number of level buttons (ten); levels beyond this get no button, and
        /// reaching this count triggers the warning hint.
        /// </summary>
        private readonly int _maximumNumberOfStimulusLevelsSupportedByViewer;

        /// <summary>
        /// Lower and upper ends of the y-axis label range; MinStimulusLevel is also the bottom of
        /// every range column, so bars grow upward from -30.
        /// </summary>
        private const int MinStimulusLevel = -30;
        private const int MaxStimulusLevel = 30;

        /// <summary>
        /// Spacing between y-axis labels; with -30 to 30 this yields seven label positions.
        /// </summary>
        private const int StimulusLevelViewStepSize = 10;

        /// <summary>
        /// Recomputed on every update; when true the update returns early and no bars are drawn.
        /// </summary>
        private bool _isFineStructure;
        /// <summary>
        /// Holds the too-many-levels warning; cleared once the message box is shown, so it keeps
        /// its text only when the control was not visible.
        /// </summary>
        private string _userHintMessage;
        /// <summary>
        /// Frequencies in display order; slot n on the x axis (starting at 1) belongs to element
        /// n-1 of this array.
        /// </summary>
        private readonly int[] _supportedFrequencies;

        /// <summary>
        /// Fixed area name used both to look up and to create the chart area.
        /// </summary>
        private const string ChartAreaName = "dpBarChartArea";

        #endregion

        #region Design related members

        private const GradientStyle BarGradient = GradientStyle.LeftRight;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public DpChartViewer() : this(DpoaeHelper.DpDiagFixedFrequencies)
        {
        }

        /// <summary>
        /// Constructor with support for different sets of fixed frequencies
        /// </summary>
        public DpChartViewer(int[] frequencies)
        {
            // Must run first because it creates the check buttons and chart that the following
            // lines reference.
            InitializeComponent();

            // The array is kept as given; its length and order set the x-axis slots for every
            // later update.
            _supportedFrequencies = frequencies;
            // Noise bars are shown unless a caller turns this property off.
            IsNoiseFloorEnabled = true;

            // For example, eight frequencies give 8 here and an x-axis maximum of 9 later.
            _defaultXAxisMaximum = _supportedFrequencies.Count();

            // Collected so that hiding, labeling and looking up buttons by level can be done in
            // loops instead of per field.
            _levelButtons = new List<CheckButton>
			    {
				    checkButtonStimulusLevel1,
				    checkButtonStimulusLevel2,
                    checkButtonStimulusLevel3,
                    checkButtonStimulusLevel4,
                    checkButtonStimulusLevel5,
                    checkButtonStimulusLevel6,
                    checkButtonStimulusLevel7,
                    checkButtonStimulusLevel8,
                    checkButtonStimulusLevel9,
                    checkButtonStimulusLevel10
			    };

            // Setup listeners
            foreach (CheckButton levelButton in _levelButtons)
            {
                // Every level button shares one handler, which reads the level from the sender's
                // Tag.
                levelButton.Click += OnStimulusLevelSelectionClicked;
            }

            // Hide level buttons
            HideCheckButtons(_levelButtons);

            // Calc and save maximum number of supported stimulus levels. As this is used here in different places,
            // we determine the value only once at initialisation time and save it in a membervariable.
            _maximumNumberOfStimulusLevelsSupportedByViewer = _levelButtons.Count;
        }

        #endregion
        #region Properties

        /// <summary>
        /// When false, noise points are left out of the noise series, but the series itself is
        /// still created and added to the chart.
        /// </summary>
        public bool IsNoiseFloorEnabled { get; set; }
        
        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the whole chart from one test result and returns false when the chart is null,
        /// when the data is fine structure, or when there are no nominal levels; it returns true
        /// otherwise, including when only the no-data placeholder is drawn. With updateFrequencies
        /// false the level buttons stay hidden after the reset. Exceptions are logged and rethrown.
        /// </summary>
        public bool UpdateDpBarChart(DpoaeDiagnosticTestInformation dpoaeTestInformation, Chart chart = null, bool updateFrequencies = true)
        {
            // Each level's DP and noise values are matched by index with the nominal level
            // entries, so those arrays must be at least as long as the level array.
            Contract.Requires<ArgumentOutOfRangeException>(dpoaeTestInformation.DpoaeElements.Length >= dpoaeTestInformation.Frequency2NominalLevelElements.Length);
            Contract.Requires<ArgumentOutOfRangeException>(dpoaeTestInformation.NoiseElements.Length >= dpoaeTestInformation.Frequency2NominalLevelElements.Length);
            Contract.Requires<ArgumentOutOfRangeException>(dpoaeTestInformation.NoiseElements.Length >= dpoaeTestInformation.SingleResultElements.Length);

            // A caller may pass another chart to draw into; otherwise the designer chart is used.
            Chart theChart = chart ?? dpBarChart;
            if (theChart == null)
            {
                // Nothing has been cleared or changed at this point, so a false result leaves the
                // previous chart untouched.
                return false;
            }

            int d;
            // d receives a value from the fine-structure check; the rest of the method uses it
            // only when sizing the x axis.
            _isFineStructure = DpoaeHelper.IsDpoaeFineStructure(dpoaeTestInformation.Frequency2Elements, out d);
            try
            {
                // Set inside try so the finally block always clears it, even when a step below
                // throws.
                _isUpdatingData = true;
                _userHintMessage = string.Empty;

                // Any ear other than LeftEar is drawn in the right-ear red shades.
                _activeDpBarChartColor = dpoaeTestInformation.EEar == DeviceEarCode.LeftEar ? LeftEarBarColor1 : RightEarBarColor1;
                // A left-ear test gives a blue and dark-blue pair; every other ear code gives red
                // and dark red.
                _activeNoiseChartColor = dpoaeTestInformation.EEar == DeviceEarCode.LeftEar ? LeftEarBarColor2 : RightEarBarColor2;

                // Reset members and UI widgets
                theChart.ChartAreas.Clear();

                // Series, legends and annotations are removed so no bars or icons from an earlier
                // test remain.
                if (theChart.Series != null)
                {
                    theChart.Series.Clear();
                }
                if (theChart.Legends != null)
                {
                    theChart.Legends.Clear();
                }
                if (theChart.Annotations != null)
                {
                    theChart.Annotations.Clear();
                }

                // Initially hide buttons for changing the stimulus
                HideCheckButtons(_levelButtons);

                // Returning here leaves an empty chart with hidden buttons, and
                // _stimulusDataDictionary still holds the previous test's levels.
                if (_isFineStructure)
                {
                    return false;
                }

                // Setup image mapping to named images
                theChart.Images.Clear();
                // These names are the keys that the result and noise-canceller annotations use in
                // their Image property, so they must match those strings exactly.
                theChart.Images.Add(new NamedImage("Pass", AppResources.TestResultPass));
                theChart.Images.Add(new NamedImage("Refer", AppResources.TestResultRefer));
                theChart.Images.Add(new NamedImage("Skipped", AppResources.TestResultSkipped));
                theChart.Images.Add(new NamedImage("NcEffective", AppResources.NC_on));
                theChart.Images.Add(new NamedImage("NcNoEffect", AppResources.NC_off));

                // Avoid exception for devices that don't last-received level etc.
                _stimulusDataDictionary = new Dictionary<int, DpStimulusData>();
                // An empty nominal-level array ends the update with an empty dictionary, so later
                // button clicks find no levels to show.
                if (!dpoaeTestInformation.Frequency2NominalLevelElements.Distinct().ToList().Any())
                {
                    return false;
                }

                // Cache taken test data for chart creation
                _stimulusDataDictionary = DpSingleResultSet.CreateDpStimulusData(dpoaeTestInformation.Frequency2Elements,
                                                                                            dpoaeTestInformation.Frequency2NominalLevelElements,
                                                                                            dpoaeTestInformation.DpoaeElements,
                                                                                            dpoaeTestInformation.NoiseElements,
                                                                                            dpoaeTestInformation.SingleResultElements);

                // Add a custom chart area to hold the chart, i.e.:
                // All sub-elements like axis will automatically be created by the chart control on-the-fly
                ChartArea area = theChart.ChartAreas.FindByName(ChartAreaName);
                // At least one level has data: build the axes and bars. Otherwise the else branch
                // draws a placeholder area with a no-data callout.
                if (_stimulusDataDictionary.Count > 0)
                {
                    // All chart areas were cleared at the top, so this lookup finds nothing and
                    // the area is built fresh on each update.
                    if (area == null)
                    {
                        area = new ChartArea(ChartAreaName);
                        Axis xAxis = area.AxisX;
                        Axis yAxis = area.AxisY;

                        xAxis.Enabled = AxisEnabled.True;
                        yAxis.IsMarginVisible = true;
                        xAxis.IsLogarithmic = false;

                        xAxis.MajorGrid.Enabled = false;

                        // Let the area grow, if fine-structure is on, e.g. some more than default 8.
                        int xAxisMaximum = _defaultXAxisMaximum;
                        if (_isFineStructure)
                        {
                            xAxisMaximum = Math.Max(xAxisMaximum, d);
                        }

                        // One slot of padding on the right; eight frequencies give an axis from 0
                        // to 9 with bars in slots 1 to 8.
                        xAxis.Maximum = xAxisMaximum + 1;
                        xAxis.Minimum = 0;
                        xAxis.Title = Resources.DpGramViewer_AxisX_Title;
                        xAxis.TitleAlignment = StringAlignment.Far;

                        yAxis.Enabled = AxisEnabled.True;
                        yAxis.IsLogarithmic = false;
                        yAxis.IsMarginVisible = true;
                        yAxis.MajorGrid.Enabled = false;
                        yAxis.ScaleView.Zoomable = false;

                        // The dB range is fixed at -30 to 30 so charts from different tests share
                        // one scale.
                        yAxis.Maximum = 30;
                        yAxis.Minimum = -30;
                        yAxis.Title = Resources.AxisTitle_Ldp_dB_SPL;
                        yAxis.TitleAlignment = StringAlignment.Far;

                        yAxis.MajorTickMark.Enabled = true;
                        // Tick spacing matches StimulusLevelViewStepSize so every tick lines up
                        // with a custom label position.
                        yAxis.MajorTickMark.Interval = 10;
                        yAxis.MinorTickMark.Enabled = false;

                        yAxis.IsStartedFromZero = true;

                        yAxis.LabelAutoFitMinFontSize = 7;

                        // Disable user interaction with the axises
                        area.CursorY.IsUserSelectionEnabled = false;
                        area.CursorY.IsUserEnabled = false;

                        // Show labels and setup size of any gaps
                        yAxis.LabelStyle.Enabled = true;
                        yAxis.LabelStyle.IntervalType = DateTimeIntervalType.Number;
                        yAxis.LabelStyle.IntervalOffsetType = DateTimeIntervalType.Number;
                        yAxis.LabelStyle.IsEndLabelVisible = true;
                        yAxis.LabelStyle.Interval = 10;

                        theChart.ChartAreas.Add(area);
                    }

                    // Taken again outside the creation block so labels are added to the area that
                    // FindByName or the block returned.
                    Axis xAxis2 = area.AxisX;
                    Axis yAxis2 = area.AxisY;

                    // Setup custom labels with associated frequencies for x-axis
                    int count = 1;
                    // Labels follow _supportedFrequencies order: the first frequency covers 0.5 to
                    // 1.5 around slot 1, and so on; for example 1500 shows as 1.5 and 500 stays
                    // 500.
                    foreach (int supportedFrequency in _supportedFrequencies)
                    {
                        var customLabelXAxis = new CustomLabel
                        {
                            FromPosition = count - 0.5,
                            ToPosition = count + 0.5,
                            // Variant 1: GridTickTypes.GridLine
                            // Variant 2: GridTickTypes.TickMark, LabelMarkStyle.SideMark -> changed from HedgehogLine
                            // The latter variant makes the Tick mark pointing to the left bottom
                            // corner of the bars
                            LabelMark = LabelMarkStyle.SideMark,
                            GridTicks = GridTickTypes.TickMark,
                            Text = GetUserFriendlyFrequencyText(supportedFrequency)
                        };
                        // Custom labels replace the numeric slot values on the x axis.
                        xAxis2.CustomLabels.Add(customLabelXAxis);
                        // count advances for every frequency, matching the counter used when bars
                        // are placed.
                        ++count;
                    }

                    // Setup custom labels with associated level for y-axis
                    for (int level = MinStimulusLevel; level <= MaxStimulusLevel; level += StimulusLevelViewStepSize)
                    {
                        // Each label covers plus and minus 2 around its level; the end levels -30
                        // and 30 get empty text, so only -20 to 20 appear.
                        var customLabelYAxis = new CustomLabel
                        {
                            FromPosition = level - 2,
                            ToPosition = level + 2,
                            Text = GetUserFriendlyLevelTextForAxis(level)
                        };
                        // Custom labels are used for the y axis as well, so the labels are drawn
                        // from these entries.
                        yAxis2.CustomLabels.Add(customLabelYAxis);
                    }

                    // Check whether too many are supported and show hint to user
                    int localDataKeysCount = _stimulusDataDictionary.Keys.Count;
                    // With ten buttons, ten or more distinct levels produce the hint; only the ten
                    // lowest levels get buttons.
                    if (localDataKeysCount >= _maximumNumberOfStimulusLevelsSupportedByViewer)
                    {
                        _userHintMessage = string.Format(Resources.DpGramViewer_Error_TooManyLevelsInData,
                            _maximumNumberOfStimulusLevelsSupportedByViewer,
                            localDataKeysCount);
                        // The message box is shown only while the control is visible; otherwise
                        // the text stays in _userHintMessage.
                        if (Visible)
                        {
                            SystemConfigurationManager.Instance.UserInterfaceManager.ShowMessageBox(_userHintMessage, Resources.WarningDialogWindow_Title,
                                AnswerOptionType.OK,
                                MessageIcon.Warning);
                            // Cleared after showing so the same warning is not held for later.
                            _userHintMessage = string.Empty;
                        }
                    }

                    // Fill data for each bar-chart, i.e. 1 bar-chart per level
                    foreach (KeyValuePair<int, DpStimulusData> kv in _stimulusDataDictionary)
                    {
                        // One bar- per stimulus-level
                        DpStimulusData dpStimulusData = kv.Value;

                        // Create series for chart
                        Series dpSeries;
                        // Series and annotations are stored per level rather than added to the
                        // chart; ToggleTestRun and the click handler decide which level is on the
                        // chart.
                        Series noiseSeries;
                        List<Annotation> annotations;
                        // The series colors use the ear colors picked above; noise bars always use
                        // the gray pair inside CreateDpBarChartSeries.
                        CreateDpBarChartSeries(dpStimulusData.SingleTestResults, _activeDpBarChartColor, _activeNoiseChartColor, IsNoiseFloorEnabled, 
                            _supportedFrequencies, out dpSeries, out noiseSeries, out annotations);
                        // Each level's list holds its DP series first and its noise series second.
                        dpStimulusData.Series.Add(dpSeries);
                        dpStimulusData.Series.Add(noiseSeries);
                        dpStimulusData.Annotations.AddRange(annotations);
                    }

                    // Activate trace for minimum stimulus level
                    int stimulusSelection = _stimulusDataDictionary.Min(s => s.Key);

                    // Show relevant series depending on selected stimulus level
                    ToggleTestRun(theChart, stimulusSelection);

                    // Setup check buttons for displaying the desired stimulus level
                    if (updateFrequencies)
                    {
                        // Buttons are labeled and shown only when asked; the first (lowest) level
                        // button is checked, matching the minimum level that was just displayed.
                        CreateDbLevelCheckButtons(_stimulusDataDictionary.Keys.ToList(),
                                                    _levelButtons, _activeDpBarChartColor,
                                                    _maximumNumberOfStimulusLevelsSupportedByViewer);
                    }
                    // Also, pressurized OAE
                    if (dpoaeTestInformation.SettingsParsed.pressure != 0) {
                        // The pressure note is placed in axis units at slot 1, at the top of the
                        // dB range (30).
                        theChart.Annotations.Add(new TextAnnotation {
                            AxisX = area.AxisX,
                            AxisY = area.AxisY,
                            IsSizeAlwaysRelative = false,
                            Y = 30,
                            X = 1,
                            Text = string.Format("Pressurized OAE: {0} daPa", dpoaeTestInformation.SettingsParsed.pressure),
                            Alignment = ContentAlignment.MiddleLeft
                        });
                    }
                    // The CAL SKIP text is placed at the top-left corner of the axis range, x = 0
                    // and y = 30.
                    if (dpoaeTestInformation.CalibrationResult == 0x1008) {
                        // This and the other chart-level annotations go straight into the chart,
                        // not into a level's list, so switching levels leaves them in place.
                        theChart.Annotations.Add(new TextAnnotation {
                            AxisX = area.AxisX,
                            AxisY = area.AxisY,
                            IsSizeAlwaysRelative = false,
                            Y = area.AxisY.Maximum,
                            X = area.AxisX.Minimum,
                            Text = "CAL SKIP",
                            Alignment = ContentAlignment.MiddleLeft
                        });
                    }
                    // The noise-canceller icon is drawn only when its status flag is set.
                    if (dpoaeTestInformation.NoiseCancellerStatusBool) {
                        // For example, an x maximum of 9 places the icon at 7.8. The effective
                        // icon is chosen only when the measured dB is strictly above the
                        // threshold.
                        theChart.Annotations.Add(new ImageAnnotation {
                            AxisX = area.AxisX,
                            AxisY = area.AxisY,
                            IsSizeAlwaysRelative = false,
                            Y = 30,
                            X = area.AxisX.Maximum - 1.2,
                            Image = dpoaeTestInformation.NoiseCancellerDb > dpoaeTestInformation.NoiseCancellerIconThres ? "NcEffective" : "NcNoEffect"
                        });
                    }
                }
                else
                {
                    // Create empty chart area no data is available
                    ChartArea placeholderArea = theChart.ChartAreas.FindByName(ChartAreaName);
                    // The area was cleared earlier, so it is normally created here with a plain
                    // 0-to-10 scale on both axes.
                    if (placeholderArea == null)
                    {
                        placeholderArea = new ChartArea(ChartAreaName);
                        theChart.ChartAreas.Add(placeholderArea);
                    }
                    // A fixed 0-to-10 grid gives the callout below a known coordinate space.
                    placeholderArea.AxisX.IsLogarithmic = false;
                    placeholderArea.AxisX.Minimum = 0;
                    placeholderArea.AxisX.Maximum = 10;
                    placeholderArea.AxisY.Minimum = 0;
                    placeholderArea.AxisY.Maximum = 10;

                    // Annotation if no data available
                    if (theChart.Annotations != null)
                    {
                        // Because IsSizeAlwaysRelative is false, X, Y, Width and Height are in
                        // axis units: a 3 by 4 box anchored at (4, 3).
                        theChart.Annotations.Add(new CalloutAnnotation
                        {
                            AxisX = placeholderArea.AxisX,
                            AxisY = placeholderArea.AxisY,
                            IsSizeAlwaysRelative = false,
                            CalloutStyle = CalloutStyle.Rectangle,
                            BackColor = Color.WhiteSmoke,
                            Y = 3,
                            X = 4,
                            Height = 4,
                            Width = 3,
                            Text = _isFineStructure ? AppResources.Common_NotSupported : AppResources.Common_NoDataToDisplay,
                            Alignment = ContentAlignment.MiddleCenter
                        });
                    }
                    // Hide all stimulus level buttons
                    for (int i = 0; i < _levelButtons.Count; ++i)
                    {
                        // Besides hiding and unchecking, buttons are also disabled here, which
                        // HideCheckButtons does not do.
                        CheckButton button = _levelButtons.ElementAt(i);
                        button.Visible = false;
                        button.Enabled = false;

                        // The layout helper hides the hosting layout item too, so the button row
                        // takes no space.
                        DevExpressLayoutHelper.Instance.SetVisible(button, false);
                    }
                }
            }
            catch (Exception e)
            {
                // The error is logged and rethrown; the finally block still clears
                // _isUpdatingData.
                Logger.Error(e, "Failure while updating DP bar chart");
                throw;
            }
            finally
            {
                // Always reset so that later clicks on level buttons are handled again.
                _isUpdatingData = false;
            }

            // Reached both when bars were drawn and when the no-data placeholder was drawn.
            return true;
        }

        /// <summary>
        /// Replaces the chart's series with the stored series of one level and adds that level's
        /// annotations. Annotations already on the chart are not removed here; the caller has
        /// cleared them beforehand.
        /// </summary>
        private void ToggleTestRun(Chart chart, int stimulusSelection)
        {
            // Requires a chart; the contract throws ArgumentNullException when it is null.
            Contract.Requires<ArgumentNullException>(chart != null);

            // Disable-and-clear all currently active series
            if (chart.Series != null && chart.Series.Any())
            {
                // Disable 
                chart.Series.Select(s => s.Enabled = false);
                // After this clear the chart holds no series until the selected level's series are
                // added below.
                chart.Series.Clear();
            }

            // Enable only series and annotations for specified stimulus level and add them accordingly
            DpStimulusData dpStimulusData;
            // If the level is not a key, the chart is left with no series.
            if (_stimulusDataDictionary.TryGetValue(stimulusSelection, out dpStimulusData))
            {
                if (chart.Series != null)
                {
                    // Clears again before adding, so the chart holds only this level's series.
                    chart.Series.Clear();

                    if (dpStimulusData != null && dpStimulusData.Series.Any())
                    {
                        foreach (Series dpSeries in dpStimulusData.Series)
                        {
                            // Series are enabled again on the way in in case they were disabled
                            // earlier.
                            dpSeries.Enabled = true;
                            chart.Series.Add(dpSeries);
                        }
                    }

                    if (dpStimulusData != null && dpStimulusData.Annotations.Any())
                    {
                        foreach (Annotation annotation in dpStimulusData.Annotations)
                        {
                            // Result icons are added next to the bars they are anchored to.
                            chart.Annotations.Add(annotation);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create bars for a single chart, i.e. a single stimulus level
        /// </summary>
        public static void CreateDpBarChartSeries(List<DpSingleTestResult> testRun, Color dpSeriesColor, Color noiseSeriesColor, bool enableNoiseFloor,
            int[] supportedFrequencies, out Series dpSeries, out Series noiseSeries, out List<Annotation> annotations)
        {
            // Requires a test-run list; the contract throws InvalidOperationException when it is
            // null.
            Contract.Requires<InvalidOperationException>(testRun != null);

            // The out values are set to null first so callers get null series on an empty run.
            dpSeries = null;
            noiseSeries = null;
            annotations = null;

            // A null or empty run yields no series; the caller still adds the null values to the
            // level's lists.
            if (testRun == null || !testRun.Any())
            {
                return;
            }

            DpSingleTestResult firstElement = testRun.FirstOrDefault();
            // A null first entry also leaves all three outputs null.
            if (firstElement == null)
            {
                return;
            }
            try
            {
                // The level for names and tooltips comes from the first result only; for example,
                // level 10 gives the series names Dp10 and Noise10.
                int level = firstElement.StimulusLevel2;
                int id = level;

                // The name must be unique per level because ToggleSeries finds series on the chart
                // by name.
                dpSeries = new Series
                {
                    Name = string.Format("Dp{0}", level),
                    ChartType = SeriesChartType.RangeColumn,
                    BorderWidth = 2,
                    ToolTip = string.Format(Resources.DpGramViewer_DpStimulusLevelSeries_Tooltip, id),
                    Color = dpSeriesColor,
                    BackSecondaryColor = noiseSeriesColor, // Not intuitive, but otherwise chart would appear in grayscale
                    BackGradientStyle = GradientStyle.LeftRight // Width of horizonally bar
                };
                // The noise series is hidden from any legend and always uses the gray gradient.
                noiseSeries = new Series
                {
                    Name = string.Format("Noise{0}", level),
                    ChartType = SeriesChartType.RangeColumn,
                    BorderWidth = 2,
                    Color = NoiseBarColor1,
                    ToolTip = string.Format(Resources.DpGramViewer_DpGramViewer_NoiseFloorSeries_Tooltip, id),
                    BackSecondaryColor = NoiseBarColor2, // Not intuitive, but otherwise chart would appear in grayscale
                    BackGradientStyle = GradientStyle.LeftRight, // Width of horizonally bar
                    IsVisibleInLegend = false
                };

                // One icon per plotted frequency, kept with the level so it is shown and hidden
                // together with the bars.
                annotations = new List<Annotation>();

                // Iterate over fixed array of frequencies as defined by DP-Gram requirement
                int counter = 1;
                // Walking the fixed frequency list, not the results, keeps each bar in the slot
                // that matches its x-axis label.
                foreach (int supportedFrequency in supportedFrequencies)
                {
                    // Only the first result for a frequency is used; results at frequencies not in
                    // the list are never drawn.
                    DpSingleTestResult testResult = testRun.FirstOrDefault(t => t.Frequency2 == supportedFrequency);
                    if (testResult == null)
                    {
                        // The counter still advances so later frequencies keep their slots; the
                        // missing frequency leaves a gap.
                        ++counter;
                        continue;
                    }
                    // Range columns run from -30 up to the measured value. The DP bar sits 0.1
                    // right of the slot and the noise bar 0.1 left; slot 3 gives 3.1 and 2.9.
                    var dataPoint1 = new DataPoint(counter + 0.1f, new double[] { MinStimulusLevel, testResult.Dpoae });
                    var dataPoint2 = new DataPoint(counter - 0.1f, new double[] { MinStimulusLevel, testResult.Noise });
                    // The switch compares the stored result code with the Pass and Referred codes;
                    // any other value takes the default branch.
                    switch (testResult.TestResult)
                    {
                        // The icon is anchored to the higher bar: DP when its value is above
                        // noise, otherwise the noise bar, including on a tie.
                        case (int)T1077AudiologyTestResult.Pass:
                            var annotationPass = new ImageAnnotation
                            {
                                Image = "Pass",
                                AnchorDataPoint = (testResult.Dpoae > testResult.Noise) ? dataPoint1 : dataPoint2
                            };
                            annotations.Add(annotationPass);

                            // Passing results keep the series tooltip; only referred and other
                            // results get per-point tooltips.
                            dpSeries.Points.Add(dataPoint1);
                            if (enableNoiseFloor)
                            {
                                // With the noise floor off, only the DP bar is drawn for this
                                // frequency.
                                noiseSeries.Points.Add(dataPoint2);
                            }
                            break;
                        // A referred result uses the Refer icon and per-point tooltips naming the
                        // level and the frequency.
                        case (int)T1077AudiologyTestResult.Referred:
                            var annotationRefer = new ImageAnnotation
                            {
                                Image = "Refer",
                                AnchorDataPoint = (testResult.Dpoae > testResult.Noise) ? dataPoint1 : dataPoint2
                            };
                            annotations.Add(annotationRefer);

                            dataPoint1.ToolTip =
                                string.Format(
                                    Resources.DpGramViewer_InvalidDpStimulusLevelSeries_Tooltip,
                                    id, testResult.Frequency2);
                            dpSeries.Points.Add(dataPoint1);
                            if (enableNoiseFloor)
                            {
                                noiseSeries.Points.Add(dataPoint2);

                                // The noise tooltip is set only when the noise point is drawn.
                                dataPoint2.ToolTip =
                                    string.Format(
                                        Resources.DpGramViewer_InvalidNoiselSeries_Tooltip,
                                        id, testResult.Frequency2);
                            }
                            break;
                        // Every other result code, for example a skipped frequency, shows the
                        // Skipped icon with the same tooltips as a referred result.
                        default:
                            var annotationSkipped = new ImageAnnotation
                            {
                                Image = "Skipped",
                                AnchorDataPoint = (testResult.Dpoae > testResult.Noise) ? dataPoint1 : dataPoint2
                            };
                            annotations.Add(annotationSkipped);

                            dataPoint1.ToolTip = string.Format(Resources.DpGramViewer_InvalidDpStimulusLevelSeries_Tooltip,
                                                                id, testResult.Frequency2);
                            dpSeries.Points.Add(dataPoint1);
                            if (enableNoiseFloor)
                            {
                                noiseSeries.Points.Add(dataPoint2);

                                dataPoint2.ToolTip = string.Format(Resources.DpGramViewer_InvalidNoiselSeries_Tooltip,
                                                                    id, testResult.Frequency2);
                            }
                            break;
                    }
                    // Advanced after each plotted frequency so the next one moves to the next
                    // slot.
                    ++counter;
                }
            }
            catch (Exception e)
            {
                // Logged here and rethrown, so UpdateDpBarChart logs it a second time before its
                // own rethrow.
                Logger.Error(e, "Failure while creating series");
                throw;
            }
        }

        /// <summary>
        /// Sorts the levels ascending and assigns them to buttons in order. For example, levels 10,
        /// -10 and 0 become buttons 1 to 3 labeled -10, 0 and 10, with the first one checked in the
        /// ear color.
        /// </summary>
        private static void CreateDbLevelCheckButtons(IEnumerable<int> stimulusLevels,
                                                    List<CheckButton> stimulusLevelButtons,
                                                    Color levelColor1, int numberOfSupportedStimulusLevels)
        {
            // Requires a level sequence; the contract throws InvalidOperationException when it is
            // null.
            Contract.Requires<InvalidOperationException>(stimulusLevels != null);

            // Sort levels ascending
            List<int> levels = stimulusLevels.OrderBy(l => l).ToList();

            // Button creation
            for (int i = 0; i < levels.Count(); i++)
            {
                // Levels past the button count are dropped; the warning was raised earlier in
                // UpdateDpBarChart.
                if (i >= numberOfSupportedStimulusLevels)
                {
                    break;
                }
                // Buttons are filled from the start of the list, so unused buttons at the end stay
                // hidden.
                CheckButton button = stimulusLevelButtons.ElementAt(i);

                int level = levels[i];
                button.Text = GetUserFriendlyLevelText(level);
                // The boxed int in Tag is what the click handler reads back and uses as the
                // dictionary key.
                button.Tag = level; // Volume as Volume in Firmware

                if (i == 0)
                {
                    // Layout definition for selected button
                    button.Checked = true;
                    // The checked button's text uses the bar color, and the others are black, the
                    // same scheme the click handler applies.
                    button.ForeColor = levelColor1;
                }
                else
                {
                    // Default layout definition
                    button.Checked = false;
                    button.ForeColor = Color.Black;
                }

                // Shown through the layout helper so the hosting layout item appears along with
                // the button.
                DevExpressLayoutHelper.Instance.SetVisible(button, true);
            }
        }

        /// <summary>
        /// Hides and unchecks the buttons but keeps their Text and Tag, so a later relabel
        /// overwrites them.
        /// </summary>
        private void HideCheckButtons(List<CheckButton> checkButtons)
        {
            // A null or empty list is ignored.
            if (checkButtons == null || !checkButtons.Any())
            {
                return;
            }
            for (int i = 0; i < _levelButtons.Count; i++)
            {
                CheckButton button = checkButtons.ElementAt(i);
                button.Visible = false;
                button.Checked = false;

                // Hides the layout item as well so hidden buttons leave no gap.
                DevExpressLayoutHelper.Instance.SetVisible(button, false);
            }
        }

        /// <summary>
        /// Switches the designer chart to the clicked level. Series of the selected level are added
        /// and those of every other level removed, icons likewise, and button check state and text
        /// color are updated to match.
        /// </summary>
        private void OnStimulusLevelSelectionClicked(object sender, EventArgs e)
        {
            // Clicks that arrive during a rebuild, or from a sender that is not a check button,
            // are ignored.
            if (_isUpdatingData || !(sender is CheckButton))
            {
                return;
            }

            // Verify that the original sender of the click-event is a level checkbutton
            var button = sender as CheckButton;
            // Only the designer's level buttons carry this name prefix; a button without a Tag has
            // not been given a level yet.
            if (!button.Name.StartsWith("checkButtonStimulusLevel") || button.Tag == null)
            {
                return;
            }

            // Cast Tag-object into int
            int level;
            try
            {
                // Unboxing works only if the Tag holds a boxed int; anything else throws
                // InvalidCastException, which is caught and the click ignored.
                level = (int)button.Tag;
            }
            catch (InvalidCastException)
            {
                return;
            }

            // Clearing first and then adding only the checked level's series leaves exactly one
            // level's bars on the chart.
            dpBarChart.Series.Clear();

            // Every level is visited: the matching one is switched on and all others off.
            foreach (KeyValuePair<int, DpStimulusData> dpStimulusData in _stimulusDataDictionary)
            {
                bool isChecked = (dpStimulusData.Key == level);
                // The button is found by its Tag, not by its position, so it works whatever order
                // the levels were assigned in.
                CheckButton checkedButton = _levelButtons.FirstOrDefault(b => b.Tag != null && (int)b.Tag == dpStimulusData.Key);
                if (checkedButton != null)
                {
                    checkedButton.Checked = isChecked;
                    // The same color scheme as at button creation: ear color for the selected
                    // level, black for the others.
                    checkedButton.ForeColor = isChecked ? _activeDpBarChartColor : Color.Black;
                }

                // Toggle series
                foreach (Series series in dpStimulusData.Value.Series)
                {
                    // Only the DP and noise series of the matching level are added back.
                    ToggleSeries(series, isChecked, dpBarChart);
                }

                // Toggle annotations
                foreach (Annotation annotation in dpStimulusData.Value.Annotations)
                {
                    // Icons of other levels are removed and those of the selected level added;
                    // chart-level notes such as pressure or CAL SKIP are untouched.
                    ToggleAnnotation(annotation, isChecked, dpBarChart);
                }
            }
        }

        /// <summary>
        /// Adds the series when isChecked and no series of that name is on the chart, and removes
        /// it when one is. The name check keeps repeated clicks from adding duplicates.
        /// </summary>
        private static void ToggleSeries(Series series, bool isChecked, Chart chart)
        {
            // A null series or null chart does nothing.
            if (series == null || chart == null)
            {
                return;
            }

            if (isChecked)
            {
                if (chart.Series.FindByName(series.Name) == null)
                {
                    chart.Series.Add(series);
                }
            }
            else
            {
                if (chart.Series.FindByName(series.Name) != null)
                {
                    // The removal is by object reference; the check before it used the name.
                    chart.Series.Remove(series);
                }
            }
        }

        /// <summary>
        /// The same add-or-remove logic as ToggleSeries, applied to the chart's annotation
        /// collection.
        /// </summary>
        private static void ToggleAnnotation(Annotation annotation, bool isChecked, Chart chart)
        {
            // A null annotation or null chart does nothing.
            if (annotation == null || chart == null)
            {
                return;
            }

            if (isChecked)
            {
                if (chart.Annotations.FindByName(annotation.Name) == null)
                {
                    chart.Annotations.Add(annotation);
                }
            }
            else
            {
                if (chart.Annotations.FindByName(annotation.Name) != null)
                {
                    // The removal is by object reference once the name lookup has found one.
                    chart.Annotations.Remove(annotation);
                }
            }
        }

        /// <summary>
        /// Convert an integer, i.e. 3000 or 3 digit number, i.e. 300 into a float-string-value
        /// </summary>
        private static string GetUserFriendlyFrequencyText(int frequency)
        {
            // Values below 1000 are shown as they are; others are divided by 1000. For example,
            // 2000 gives 2 and 1500 gives 1.5, using the current culture's decimal separator.
            double frequencyText = (frequency < 1000) ? frequency : frequency / 1000.0;
            // Plain formatting with no fixed number of decimals, so 6000 shows as 6 and not 6.0.
            return string.Format("{0}", frequencyText);
        }

        private static string GetUserFriendlyLevelTextForAxis(int level)
        {
            // The two outermost levels get an empty label, so the axis ends carry no number while
            // the tick remains.
            if (level >= MaxStimulusLevel || level <= MinStimulusLevel)
            {
                return string.Empty;
            }
            // Levels strictly between the bounds are shown as plain integers, such as -20 or 10.
            return string.Format("{0}", level);
        }

        private static string GetUserFriendlyLevelText(int level)
        {
            // The level is formatted into a localized resource string used as the button caption.
            return string.Format(Resources.DpGramViewer_UserFriendlyStimulusLevelLevel, level);
        }

#endregion

#region Overrides

        /// <summary>
        /// Designer dispose pattern: components are released only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

#endregion

#region Visual Studio generated code

        /// <summary>
        /// Designer container for components; released in Dispose.
        /// </summary>
        private IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControlRoot;
        /// <summary>
        /// The chart that the click handler switches between levels; UpdateDpBarChart draws here
        /// unless given another chart.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart dpBarChart;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupRoot;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDpChart;
        /// <summary>
        /// The ten level buttons are collected into _levelButtons by the constructor in order 1 to
        /// 10; their shared name prefix is what the click handler checks.
        /// </summary>
        private DevExpress.XtraEditors.CheckButton checkButtonStimulusLevel10;
        private DevExpress.XtraEditors.CheckButton checkButtonStimulusLevel9;
        private DevExpress.XtraEditors.CheckButton checkButtonStimulusLevel8;
        private DevExpress.XtraEditors.CheckButton checkButtonStimulusLevel7;
        private DevExpress.XtraEditors.CheckButton checkButtonStimulusLevel6;
        private DevExpress.XtraEditors.CheckButton checkButtonStimulusLevel5;
        private DevExpress.XtraEditors.CheckButton checkButtonStimulusLevel4;
        private DevExpress.XtraEditors.CheckButton checkButtonStimulusLevel3;
        private DevExpress.XtraEditors.CheckButton checkButtonStimulusLevel2;
        private DevExpress.XtraEditors.CheckButton checkButtonStimulusLevel1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemLevel1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        /// <summary>
        /// Another layout item that also points at checkButtonStimulusLevel1; it is not among the
        /// items added to the root group.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControlRoot = new DevExpress.XtraLayout.LayoutControl();
            this.checkButtonStimulusLevel10 = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonStimulusLevel9 = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonStimulusLevel8 = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonStimulusLevel7 = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonStimulusLevel6 = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonStimulusLevel5 = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonStimulusLevel4 = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonStimulusLevel3 = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonStimulusLevel2 = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonStimulusLevel1 = new DevExpress.XtraEditors.CheckButton();
            this.dpBarChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.layoutControlGroupRoot = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemDpChart = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemLevel1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlRoot)).BeginInit();
            this.layoutControlRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dpBarChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupRoot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDpChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLevel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControlRoot
            // 
            this.layoutControlRoot.Controls.Add(this.checkButtonStimulusLevel10);
            this.layoutControlRoot.Controls.Add(this.checkButtonStimulusLevel9);
            this.layoutControlRoot.Controls.Add(this.checkButtonStimulusLevel8);
            this.layoutControlRoot.Controls.Add(this.checkButtonStimulusLevel7);
            this.layoutControlRoot.Controls.Add(this.checkButtonStimulusLevel6);
            this.layoutControlRoot.Controls.Add(this.checkButtonStimulusLevel5);
            this.layoutControlRoot.Controls.Add(this.checkButtonStimulusLevel4);
            this.layoutControlRoot.Controls.Add(this.checkButtonStimulusLevel3);
            this.layoutControlRoot.Controls.Add(this.checkButtonStimulusLevel2);
            this.layoutControlRoot.Controls.Add(this.checkButtonStimulusLevel1);
            this.layoutControlRoot.Controls.Add(this.dpBarChart);
            this.layoutControlRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControlRoot.Location = new System.Drawing.Point(0, 0);
            this.layoutControlRoot.Name = "layoutControlRoot";
            this.layoutControlRoot.Root = this.layoutControlGroupRoot;
            this.layoutControlRoot.Size = new System.Drawing.Size(327, 436);
            this.layoutControlRoot.TabIndex = 0;
            this.layoutControlRoot.Text = "layoutControl1";
            // 
            // checkButtonStimulusLevel10
            // 
            this.checkButtonStimulusLevel10.Location = new System.Drawing.Point(228, 402);
            this.checkButtonStimulusLevel10.Name = "checkButtonStimulusLevel10";
            this.checkButtonStimulusLevel10.Size = new System.Drawing.Size(20, 22);
            this.checkButtonStimulusLevel10.StyleController = this.layoutControlRoot;
            this.checkButtonStimulusLevel10.TabIndex = 23;
            this.checkButtonStimulusLevel10.Text = "1";
            // 
            // checkButtonStimulusLevel9
            // 
            this.checkButtonStimulusLevel9.Location = new System.Drawing.Point(204, 402);
            this.checkButtonStimulusLevel9.Name = "checkButtonStimulusLevel9";
            this.checkButtonStimulusLevel9.Size = new System.Drawing.Size(20, 22);
            this.checkButtonStimulusLevel9.StyleController = this.layoutControlRoot;
            this.checkButtonStimulusLevel9.TabIndex = 22;
            this.checkButtonStimulusLevel9.Text = "1";
            // 
            // checkButtonStimulusLevel8
            // 
            this.checkButtonStimulusLevel8.Location = new System.Drawing.Point(180, 402);
            this.checkButtonStimulusLevel8.Name = "checkButtonStimulusLevel8";
            this.checkButtonStimulusLevel8.Size = new System.Drawing.Size(20, 22);
            this.checkButtonStimulusLevel8.StyleController = this.layoutControlRoot;
            this.checkButtonStimulusLevel8.TabIndex = 21;
            this.checkButtonStimulusLevel8.Text = "1";
            // 
            // checkButtonStimulusLevel7
            // 
            this.checkButtonStimulusLevel7.Location = new System.Drawing.Point(156, 402);
            this.checkButtonStimulusLevel7.Name = "checkButtonStimulusLevel7";
            this.checkButtonStimulusLevel7.Size = new System.Drawing.Size(20, 22);
            this.checkButtonStimulusLevel7.StyleController = this.layoutControlRoot;
            this.checkButtonStimulusLevel7.TabIndex = 20;
            this.checkButtonStimulusLevel7.Text = "1";
            // 
            // checkButtonStimulusLevel6
            // 
            this.checkButtonStimulusLevel6.Location = new System.Drawing.Point(132, 402);
            this.checkButtonStimulusLevel6.Name = "checkButtonStimulusLevel6";
            this.checkButtonStimulusLevel6.Size = new System.Drawing.Size(20, 22);
            this.checkButtonStimulusLevel6.StyleController = this.layoutControlRoot;
            this.checkButtonStimulusLevel6.TabIndex = 19;
            this.checkButtonStimulusLevel6.Text = "1";
            // 
            // checkButtonStimulusLevel5
            // 
            this.checkButtonStimulusLevel5.Location = new System.Drawing.Point(108, 402);
            this.checkButtonStimulusLevel5.Name = "checkButtonStimulusLevel5";
            this.checkButtonStimulusLevel5.Size = new System.Drawing.Size(20, 22);
            this.checkButtonStimulusLevel5.StyleController = this.layoutControlRoot;
            this.checkButtonStimulusLevel5.TabIndex = 18;
            this.checkButtonStimulusLevel5.Text = "1";
            // 
            // checkButtonStimulusLevel4
            // 
            this.checkButtonStimulusLevel4.Location = new System.Drawing.Point(84, 402);
            this.checkButtonStimulusLevel4.Name = "checkButtonStimulusLevel4";
            this.checkButtonStimulusLevel4.Size = new System.Drawing.Size(20, 22);
            this.checkButtonStimulusLevel4.StyleController = this.layoutControlRoot;
            this.checkButtonStimulusLevel4.TabIndex = 17;
            this.checkButtonStimulusLevel4.Text = "1";
            // 
            // checkButtonStimulusLevel3
            // 
            this.checkButtonStimulusLevel3.Location = new System.Drawing.Point(60, 402);
            this.checkButtonStimulusLevel3.Name = "checkButtonStimulusLevel3";
            this.checkButtonStimulusLevel3.Size = new System.Drawing.Size(20, 22);
            this.checkButtonStimulusLevel3.StyleController = this.layoutControlRoot;
            this.checkButtonStimulusLevel3.TabIndex = 16;
            this.checkButtonStimulusLevel3.Text = "1";
            // 
            // checkButtonStimulusLevel2
            // 
            this.checkButtonStimulusLevel2.Location = new System.Drawing.Point(36, 402);
            this.checkButtonStimulusLevel2.Name = "checkButtonStimulusLevel2";
            this.checkButtonStimulusLevel2.Size = new System.Drawing.Size(20, 22);
            this.checkButtonStimulusLevel2.StyleController = this.layoutControlRoot;
            this.checkButtonStimulusLevel2.TabIndex = 15;
            this.checkButtonStimulusLevel2.Text = "1";
            // 
            // checkButtonStimulusLevel1
            // 
            this.checkButtonStimulusLevel1.Location = new System.Drawing.Point(12, 402);
            this.checkButtonStimulusLevel1.Name = "checkButtonStimulusLevel1";
            this.checkButtonStimulusLevel1.Size = new System.Drawing.Size(20, 22);
            this.checkButtonStimulusLevel1.StyleController = this.layoutControlRoot;
            this.checkButtonStimulusLevel1.TabIndex = 5;
            this.checkButtonStimulusLevel1.Text = "1";
            // 
            // dpBarChart
            // 
            this.dpBarChart.Location = new System.Drawing.Point(12, 12);
            this.dpBarChart.Name = "dpBarChart";
            this.dpBarChart.Size = new System.Drawing.Size(303, 386);
            this.dpBarChart.TabIndex = 4;
            this.dpBarChart.Text = "chart1";
            // 
            // layoutControlGroupRoot
            // 
            this.layoutControlGroupRoot.CustomizationFormText = "layoutControlGroupRoot";
            this.layoutControlGroupRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroupRoot.GroupBordersVisible = false;
            this.layoutControlGroupRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemDpChart,
            this.emptySpaceItem1,
            this.layoutControlItemLevel1,
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.layoutControlItem11,
            this.layoutControlItem12,
            this.layoutControlItem13,
            this.layoutControlItem14,
            this.layoutControlItem15,
            this.layoutControlItem16,
            this.layoutControlItem17});
            this.layoutControlGroupRoot.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupRoot.Name = "Root";
            this.layoutControlGroupRoot.Size = new System.Drawing.Size(327, 436);
            this.layoutControlGroupRoot.Text = "Root";
            this.layoutControlGroupRoot.TextVisible = false;
            // 
            // layoutControlItemDpChart
            // 
            this.layoutControlItemDpChart.Control = this.dpBarChart;
            this.layoutControlItemDpChart.CustomizationFormText = "DP Bar Chart";
            this.layoutControlItemDpChart.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemDpChart.Name = "layoutControlItemDpChart";
            this.layoutControlItemDpChart.Size = new System.Drawing.Size(307, 390);
            this.layoutControlItemDpChart.Text = "DP Bar Chart";
            this.layoutControlItemDpChart.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemDpChart.TextToControlDistance = 0;
            this.layoutControlItemDpChart.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new System.Drawing.Point(240, 390);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(67, 26);
            this.emptySpaceItem1.Text = "emptySpaceItem1";
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemLevel1
            // 
            this.layoutControlItemLevel1.Control = this.checkButtonStimulusLevel1;
            this.layoutControlItemLevel1.CustomizationFormText = "layoutControlItemLevel1";
            this.layoutControlItemLevel1.Location = new System.Drawing.Point(0, 390);
            this.layoutControlItemLevel1.Name = "layoutControlItemLevel1";
            this.layoutControlItemLevel1.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItemLevel1.Text = "layoutControlItemLevel1";
            this.layoutControlItemLevel1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemLevel1.TextToControlDistance = 0;
            this.layoutControlItemLevel1.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.checkButtonStimulusLevel2;
            this.layoutControlItem9.CustomizationFormText = "layoutControlItem9";
            this.layoutControlItem9.Location = new System.Drawing.Point(24, 390);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItem9.Text = "layoutControlItem9";
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextToControlDistance = 0;
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.checkButtonStimulusLevel3;
            this.layoutControlItem10.CustomizationFormText = "layoutControlItem10";
            this.layoutControlItem10.Location = new System.Drawing.Point(48, 390);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItem10.Text = "layoutControlItem10";
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextToControlDistance = 0;
            this.layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.checkButtonStimulusLevel4;
            this.layoutControlItem11.CustomizationFormText = "layoutControlItem11";
            this.layoutControlItem11.Location = new System.Drawing.Point(72, 390);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItem11.Text = "layoutControlItem11";
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextToControlDistance = 0;
            this.layoutControlItem11.TextVisible = false;
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.checkButtonStimulusLevel5;
            this.layoutControlItem12.CustomizationFormText = "layoutControlItem12";
            this.layoutControlItem12.Location = new System.Drawing.Point(96, 390);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItem12.Text = "layoutControlItem12";
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextToControlDistance = 0;
            this.layoutControlItem12.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.checkButtonStimulusLevel6;
            this.layoutControlItem13.CustomizationFormText = "layoutControlItem13";
            this.layoutControlItem13.Location = new System.Drawing.Point(120, 390);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItem13.Text = "layoutControlItem13";
            this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem13.TextToControlDistance = 0;
            this.layoutControlItem13.TextVisible = false;
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.checkButtonStimulusLevel7;
            this.layoutControlItem14.CustomizationFormText = "layoutControlItem14";
            this.layoutControlItem14.Location = new System.Drawing.Point(144, 390);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItem14.Text = "layoutControlItem14";
            this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem14.TextToControlDistance = 0;
            this.layoutControlItem14.TextVisible = false;
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.checkButtonStimulusLevel8;
            this.layoutControlItem15.CustomizationFormText = "layoutControlItem15";
            this.layoutControlItem15.Location = new System.Drawing.Point(168, 390);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItem15.Text = "layoutControlItem15";
            this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem15.TextToControlDistance = 0;
            this.layoutControlItem15.TextVisible = false;
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.checkButtonStimulusLevel9;
            this.layoutControlItem16.CustomizationFormText = "layoutControlItem16";
            this.layoutControlItem16.Location = new System.Drawing.Point(192, 390);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItem16.Text = "layoutControlItem16";
            this.layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem16.TextToControlDistance = 0;
            this.layoutControlItem16.TextVisible = false;
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.Control = this.checkButtonStimulusLevel10;
            this.layoutControlItem17.CustomizationFormText = "layoutControlItem17";
            this.layoutControlItem17.Location = new System.Drawing.Point(216, 390);
            this.layoutControlItem17.Name = "layoutControlItem17";
            this.layoutControlItem17.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItem17.Text = "layoutControlItem17";
            this.layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem17.TextToControlDistance = 0;
            this.layoutControlItem17.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.checkButtonStimulusLevel1;
            this.layoutControlItem8.CustomizationFormText = "layoutControlItemLevel1";
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 390);
            this.layoutControlItem8.Name = "layoutControlItemLevel1";
            this.layoutControlItem8.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItem8.Text = "layoutControlItemLevel1";
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextToControlDistance = 0;
            this.layoutControlItem8.TextVisible = false;
            // 
            // DpChartViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControlRoot);
            this.Name = "DpChartViewer";
            this.Size = new System.Drawing.Size(327, 436);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlRoot)).EndInit();
            this.layoutControlRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dpBarChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupRoot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDpChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLevel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            this.ResumeLayout(false);

        }

#endregion
    }
}
