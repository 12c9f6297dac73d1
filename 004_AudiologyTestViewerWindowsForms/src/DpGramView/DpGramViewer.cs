/*
 * A Windows Forms user control that draws DPOAE results as a DP-gram: one response curve per
 * stimulus level, plus noise-floor and normative bands, with up to ten checkboxes that show or
 * hide single levels. UpdateDpGram rebuilds the chart from scratch, sets up axes and custom
 * labels, and turns the per-level result lists into series through CreateDpGramSeriesCache. It
 * then places those series through ApplyDpGramValues, adds status annotations, and finally either
 * binds the checkboxes or builds a legend. The resulting cache in _dpDataByStimulus is shared with
 * OnLevelVisibilityToggled, which adds and removes the cached series through ToggleSeries as boxes
 * change. _isUpdatingData keeps the event handlers idle while checkboxes and visibility are
 * changed from code, and _userHintMessage defers the too-many-levels warning until the control is
 * visible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using AudiologyTest.Viewer.WindowsForms.Properties;
using Resources = AudiologyTest.Viewer.WindowsForms.Properties.Resources;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using QuareVel.AudiologyTest;
using QuareVel.DpoaeDiagnostic;
using QuareVel.DpoaeThreshold;
using QuareVel.Extensions;
using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.Properties;
using QuareVel.SystemConfiguration;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;

namespace AudiologyTest.Viewer.WindowsForms.DpGramView
{
    /// <summary>
    /// This DP gram viewer is used inside a layout control.
    /// </summary>
    public class DpGramViewer : UserControl
    {
        // ReSharper disable once InconsistentNaming
        private static readonly ILogger Logger = LogFactory.Instance.Create("DpGramViewer");

        // indicates if the dpgram display is being updated
        private bool _isUpdatingData;

        // data cache used to keep the user selection if the viewer is hidden
        private Dictionary<int, DpGramStimulusData> _dpDataByStimulus;
        /// <summary>
        /// Set in the constructor from the checkbox count, so ten. It caps how many levels get
        /// series, checkboxes and legend entries.
        /// </summary>
        private readonly int _maximumNumberOfSupportedLevelsInViewer;
        /// <summary>
        /// Checkboxes in a fixed order. UpdateDbLevelCheckboxes binds the i-th box to the i-th
        /// lowest level and stores that level as a boxed int in its Tag, which the toggle handler
        /// reads back.
        /// </summary>
        private readonly List<CheckEdit> _levelCheckboxes;

        /// <summary>
        /// Shows hints to the user like: To many levels to display.
        /// Because the viewer is a dialog the messages are delayed until the viewer is visible.
        /// </summary>
        /// <seealso cref="OnVisibleChanged"/>
        private string _userHintMessage;

        /// <summary>
        /// The transparency value used for overlaying multiple DP-Grams over each other.
        /// </summary>
        private const int AlphaTransparency = 200;

        /// <summary>
        /// Min possible stimulus level.
        /// </summary>
        private const int MinStimulusLevel = -30; 
        
        /// <summary>
        /// Max possible stimulus level.
        /// </summary>
        private const int MaxStimulusLevel = 30;

        /// <summary>
        /// Step size between to level in the view.
        /// </summary>
        private const int StimulusLevelViewStepSize = 10;

        /// <summary>
        /// Holds the <see cref="DpGramStimulusData"/> for the series that is visible if the user chose to show only
        /// a single stimulus series.
        /// If this member is null, the user chose to overlay multiple DpGrams.
        /// </summary>
        private DpGramStimulusData _singleSelectionData;

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether to show the wider range of the horizontal display area. That is the default in the
        /// DP-gram diagnostics. The whole response range (0.5 - 12 kHz) would be shown when setting this property to true.
        /// </summary>
        /// <value>
        /// <c>true</c> if wider range of the horizontal display are should be shown; otherwise, <c>false</c>.
        /// </value>
        public bool ShowWideRange;

        #endregion

        /// <summary>
        /// Creates a new instance of the <see cref="DpGramViewer"/> type.
        /// </summary>
        public DpGramViewer()
        {
            // Must run before the list below is built, because the checkLevel fields are created
            // here and are null until then.
            InitializeComponent();

            // handle visibility changes of this viewer to display user hints
            VisibleChanged += OnVisibleChanged;
            #region Level checkbox initialization

            // The order here, not the designer order, decides which box shows which level:
            // checkLevel1 gets the lowest level.
            _levelCheckboxes = new List<CheckEdit>()
            {
                checkLevel1,
                checkLevel2,
                checkLevel3,
                checkLevel4,
                checkLevel5,
                checkLevel6,
                checkLevel7,
                checkLevel8,
                checkLevel9,
                checkLevel10
            };

            foreach (var levelCheckbox in _levelCheckboxes)
            {
                // Every box shares one handler, which tells the boxes apart by their Tag rather
                // than by the sender's identity.
                levelCheckbox.CheckedChanged += OnLevelVisibilityToggled;
            }
            // Ten, matching the number of checkboxes listed above.
            _maximumNumberOfSupportedLevelsInViewer = _levelCheckboxes.Count;
            #endregion
        }

        /// <summary>
        /// Updates the DP gram diagram with current measured values.
        /// </summary>
        /// <param name="testInformation">The test information related to the current DPOAE-series.</param>
        /// <param name="singleTestResultDictionary">The single measured results for each present level.</param>
        /// <param name="chart"> The chart to update. </param>
        /// <param name="isUiUpdate">"True" when the user changes the ear, "false" when a new level series is added</param>
        /// <returns>
        /// A <see cref="Dictionary{TKey,TValue}"/> holding the associated stimulus level and the data required to draw
        /// this stimulus series.
        /// </returns>
        // ReSharper disable once InconsistentNaming
        public Dictionary<int, DpGramStimulusData> UpdateDpGram(
            DpoaeThresholdTestInformation testInformation,
            Dictionary<int, List<DpSingleTestResult>> singleTestResultDictionary, Chart chart, bool isUiUpdate = true)
        {
            // A null chart is rejected by the contract precondition before any state is touched.
            Contract.Requires<ArgumentNullException>(chart != null, "chart != null");
            // With no area collection, an empty dictionary is returned and neither the cache nor
            // the update flag is changed.
            if (chart.ChartAreas == null) return new Dictionary<int, DpGramStimulusData>();
            try
            {
                // Raised before any chart or checkbox change so that the CheckedChanged and
                // VisibleChanged handlers fired by the code below return at once; the finally
                // block lowers it again, even when an exception is thrown.
                _isUpdatingData = true;
                Contract.Assume(levelFlowLayout != null);
                // Drops any hint still pending from an earlier call; CreateDpGramSeriesCache may
                // set a new one.
                _userHintMessage = string.Empty;
                // Areas, series, legends and annotations are all removed, so the area lookup below
                // finds nothing and a fresh area is built on every call.
                chart.ChartAreas.Clear();

                if (chart.Series != null) 
                    chart.Series.Clear();

                if (chart.Legends != null) 
                    chart.Legends.Clear();

                if (chart.Annotations != null) 
                    chart.Annotations.Clear();

                // The images are registered once per chart under these names; the noise-canceller
                // annotation further down refers to them only by name.
                if (chart.Images.FindByName("NcEffective") == null)
                    chart.Images.Add(new NamedImage("NcEffective", AppResources.NC_on));
                if (chart.Images.FindByName("NcNoEffect") == null)
                    chart.Images.Add(new NamedImage("NcNoEffect", AppResources.NC_off));

                // A null or empty dictionary takes the else branch, which shows a no-data callout
                // instead of curves.
                if (singleTestResultDictionary != null && singleTestResultDictionary.Any())
                {
                    #region Get test frequencies and update source dataset
                    // Only the last element of this array is used, to stretch the narrow display
                    // range.
                    var testedFrequencies = DpoaeHelper.GetTestedFrequencies(singleTestResultDictionary);
                    var chartArea = chart.ChartAreas.FindByName("dpGramChartArea");
                    if (chartArea == null)
                    {
                        chartArea = new ChartArea("dpGramChartArea");
                        var axisX = chartArea.AxisX;
                        var axisY = chartArea.AxisY;

                        axisX.Enabled = AxisEnabled.True;
                        axisX.LabelStyle.Enabled = true;
                        axisX.LabelStyle.Interval = 0;
                        // The X axis is logarithmic, so the custom label positions below are
                        // computed in log units.
                        axisX.IsLogarithmic = true;
                        axisX.IsLabelAutoFit = false;
                        axisX.MajorGrid.Enabled = false;
                        int minimumForDisplay;
                        int maximumForDisplay;
                        // Wide range is fixed at 500 to 12000 Hz. The narrow range is 800 Hz up to
                        // at least 10000 Hz. For example, if the last tested frequency is 12000,
                        // the maximum becomes 12000; if it is 8000, or there are no frequencies,
                        // it stays 10000.
                        if (ShowWideRange)
                        {
                            minimumForDisplay = 500;
                            maximumForDisplay = 12000;
                        }
                        else
                        {
                            minimumForDisplay = 800;

                            // calculate maximum for display range
                            var lastFreq = testedFrequencies.Length > 0
                                ? testedFrequencies[testedFrequencies.Length - 1]
                                : 0;
                            maximumForDisplay = Math.Max(10000, lastFreq);
                        }

                        axisX.Maximum = maximumForDisplay;
                        axisX.Minimum = minimumForDisplay;
                        axisX.Title = Resources.DpGramViewer_AxisX_Title; 
                        axisX.TitleAlignment = StringAlignment.Far;

                        // The Y title font is set here from the X axis font family and set again
                        // further down from its own family, both at 6 pt.
                        axisY.TitleFont = new Font(axisX.TitleFont.FontFamily, 6F);
                        axisY.Enabled = AxisEnabled.True; //Set vertical axis
                        axisY.IsLogarithmic = false;
                        axisY.IsMarginVisible = true;
                        axisY.MajorGrid.Enabled = false;
                        axisY.ScaleView.Zoomable = true;
                        // The Y range is fixed at -30 to 30, the same bounds used for the noise
                        // area's lower edge and the axis labels.
                        axisY.Maximum = MaxStimulusLevel;
                        axisY.Minimum = MinStimulusLevel;
                        axisY.Title = Resources.AxisTitle_Ldp_dB_SPL; //Vertical axis title
                        axisY.TitleAlignment = StringAlignment.Far;
                        axisY.TitleFont = new Font(axisY.TitleFont.FontFamily, 6F);
                        axisY.MajorTickMark.Enabled = true;
                        axisY.MajorTickMark.Interval = 10;
                        axisY.MinorTickMark.Enabled = false;

                        // The user can select a range on the Y axis, but the cursor itself is not
                        // user-movable.
                        chartArea.CursorY.IsUserSelectionEnabled = true;
                        chartArea.CursorY.IsUserEnabled = false; //Horisontal cursor on graph
                        axisY.LabelStyle.Enabled = true;
                        axisY.IsLabelAutoFit = false;
                        axisY.LabelStyle.IsEndLabelVisible = true;
                        axisY.LabelStyle.Interval = 10;

                        chart.ChartAreas.Add(chartArea);
                    }
                    // The base is read from the axis so that the label positions use the same
                    // logarithm as the axis scale.
                    var logarithmBase = chartArea.AxisX.LogarithmBase;
                    #region Create Custom labels
                    // formatting of x axis (frequency)
                    foreach (var freqLabel in DpoaeHelper.DpDiagFixedFrequencies)
                    {
                        // Each label spans f/1.5 to f*1.5 and so is centred on f in log space. For
                        // example, with f = 1000 and base 10, it spans about 2.824 to 3.176 around
                        // log10(1000) = 3.
                        var customLabel = new CustomLabel
                        {
                            FromPosition = Math.Log(freqLabel / 1.5, logarithmBase),
                            ToPosition = Math.Log(freqLabel * 1.5, logarithmBase),
                            LabelMark = LabelMarkStyle.SideMark,
                            GridTicks = GridTickTypes.TickMark,
                            Text = GetUserFriendlyFrequencyText(freqLabel)
                        };
                        // Labels are added to the freshly created area, so they do not pile up
                        // across calls.
                        chartArea.AxisX.CustomLabels.Add(customLabel);
                    }

                    // formatting of y axis (level)
                    for (var i = MinStimulusLevel; i <= MaxStimulusLevel; i += StimulusLevelViewStepSize)
                    {
                        // This yields seven labels, at -30, -20, up to 30, each spanning ±2 dB
                        // around its level. The two end labels get empty text.
                        var customLabel = new CustomLabel
                        {
                            FromPosition = i - 2,
                            ToPosition = i + 2,
                            Text = GetUserFriendlyLevelTextForAxis(i)
                        };
                        chartArea.AxisY.CustomLabels.Add(customLabel);
                    }
                    #endregion

                    // The ear is null when testInformation is null, which picks the non-left-ear
                    // styling. The cache is replaced as a whole, so any earlier checkbox selection
                    // is lost.
                    _dpDataByStimulus = CreateDpGramSeriesCache(testInformation?.EEar, singleTestResultDictionary);
                    // The isUiUpdate flag doubles as the transparency switch. This call clears
                    // annotations, so every annotation below must be added after it.
                    ApplyDpGramValues(chart, _dpDataByStimulus, isUiUpdate);

                    // The pressure note appears only for diagnostic test information with a
                    // non-zero pressure. It is placed in axis coordinates at 1000 Hz and 30 dB,
                    // the top of the Y range.
                    var testInfo = testInformation as DpoaeDiagnosticTestInformation;
                    if (testInfo != null)
                    {
                        if (testInfo.SettingsParsed.pressure != 0)
                        {
                            chart.Annotations.Add(new TextAnnotation()
                            {
                                AxisX = chartArea.AxisX,
                                AxisY = chartArea.AxisY,
                                IsSizeAlwaysRelative = false,
                                Y = 30,
                                X = 1000,
                                Text = $@"Pressurized OAE: {testInfo.SettingsParsed.pressure} daPa",
                                Alignment = System.Drawing.ContentAlignment.MiddleLeft
                            });
                        }
                    }

                    // The text is placed at the area's top-left corner (Y maximum, X minimum), and
                    // only when CalibrationResult equals exactly 0x1008.
                    if (testInformation != null && testInformation.CalibrationResult == 0x1008)
                    {
                        chart.Annotations.Add(new TextAnnotation()
                        {
                            AxisX = chartArea.AxisX,
                            AxisY = chartArea.AxisY,
                            IsSizeAlwaysRelative = false,
                            Y = chartArea.AxisY.Maximum,
                            X = chartArea.AxisX.Minimum,
                            Text = "CAL SKIP",
                            Alignment = System.Drawing.ContentAlignment.MiddleLeft
                        });
                    }

                    if (testInformation != null && testInformation.NoiseCancellerStatusBool)    // Noise Cancellation was used during test
                    {
                        // The effective icon is chosen only when NoiseCancellerDb is strictly
                        // greater than the threshold; an equal value shows the no-effect icon. X
                        // is 70% of the axis maximum, for example 7000 Hz with a maximum of 10000.
                        chart.Annotations.Add(new ImageAnnotation
                        {
                            AxisX = chartArea.AxisX,
                            AxisY = chartArea.AxisY,
                            IsSizeAlwaysRelative = false,
                            Y = 30,
                            X = chartArea.AxisX.Maximum * 0.7,
                            Image = (testInformation.NoiseCancellerDb > testInformation.NoiseCancellerIconThres) ? "NcEffective" : "NcNoEffect"
                        });
                    }

                    // UI updates bind the checkboxes, and all levels start checked. Other updates
                    // show a legend instead and leave the checkboxes as they were.
                    if (isUiUpdate)
                    {
                        UpdateDbLevelCheckboxes();
                    }
                    else
                    {
                        CreateChartLegend(chart, _dpDataByStimulus);
                    }
                    #endregion
                }
                else
                {
                    // create "No data to display" annotation
                    var chartArea = chart.ChartAreas.FindByName("dpGramChartArea");
                    // The chart areas were cleared above, so this branch also always builds a new
                    // area.
                    if (chartArea == null)
                    {
                        chartArea = new ChartArea("dpGramChartArea");
                        chart.ChartAreas.Add(chartArea);
                    }

                    // A linear 0 to 10 grid on both axes lets the callout be placed in plain
                    // units. Its box covers X 4 to 7 and Y 3 to 7.
                    chartArea.AxisX.IsLogarithmic = false;
                    chartArea.AxisX.Minimum = 0;
                    chartArea.AxisX.Maximum = 10;
                    chartArea.AxisY.Minimum = 0;
                    chartArea.AxisY.Maximum = 10;
                    var annotations = chart.Annotations;
                    if (annotations != null)
                    {
                        annotations.Add(new CalloutAnnotation
                        {
                            AxisX = chartArea.AxisX,
                            AxisY = chartArea.AxisY,
                            IsSizeAlwaysRelative = false,
                            CalloutStyle = CalloutStyle.Rectangle,
                            BackColor = Color.WhiteSmoke,
                            Y = 3,
                            X = 4,
                            Height = 4,
                            Width = 3,
                            Text = AppResources.Common_NoDataToDisplay,
                            Alignment = ContentAlignment.MiddleCenter
                        });
                    }

                    // Every checkbox is hidden and unchecked. The update flag keeps the toggle
                    // handler from reacting to these changes.
                    for (int i = 0; i < _levelCheckboxes.Count; i++)
                    {
                        var levelCheckbox = _levelCheckboxes.ElementAt(i);
                        levelCheckbox.Visible = false;
                        levelCheckbox.Checked = false;
                        DevExpressLayoutHelper.Instance.SetVisible(levelCheckbox, false);
                    }
                }

            }
            catch (Exception exception)
            {
                // The error is logged and rethrown unchanged. The finally block still resets the
                // update flag.
                Logger.Error(exception, "Failure while updating DP Gram");
                throw;
            }
            finally
            {
                _isUpdatingData = false;
            }
            // On the no-data branch this field is not reassigned, so the value returned is
            // whatever an earlier call stored, or null if there was none.
            return _dpDataByStimulus;
        }

        /// <summary>
        /// Occurs when level visibility is toggled.
        /// Shows or hides the data associated with the toggled level.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void OnLevelVisibilityToggled(object sender, EventArgs e)
        {
            // This ignores changes made by UpdateDpGram and any sender that is not a CheckEdit.
            if (_isUpdatingData || !(sender is CheckEdit))
            {
                return;
            }
            var checkEdit = sender as CheckEdit;
            Contract.Assume(checkEdit != null);
            // Only the level boxes are handled, and only after UpdateDpGram has stored a level in
            // their Tag.
            if (!checkEdit.Name.StartsWith("checkLevel") || checkEdit.Tag == null)
            {
                return;
            }
            // The Tag must be a boxed int; anything else makes the cast throw, and the event is
            // then ignored.
            var stimulusLevel = 0;
            try
            {
                // tag is always in the int data format
                stimulusLevel = (int)checkEdit.Tag;
            }
            catch (InvalidCastException)
            {
                return;
            }

            // if all checkboxes are unselected
            if (_levelCheckboxes.Count(cb => cb.Checked) == 0)
            {
                // When no box is checked, the chart is emptied and the X axis switched to linear.
                // The else branch turns log scaling back on as soon as any box is checked.
                DpGramChart.Series.Clear();
                DpGramChart.Annotations.Clear();
                DpGramChart.Legends.Clear();
                // This assumes UpdateDpGram has already added an area; index 0 is the only area it
                // creates.
                DpGramChart.ChartAreas[0]
                    .AxisX.IsLogarithmic = false;
            }
            else
            {
                DpGramChart.ChartAreas[0]
                    .AxisX.IsLogarithmic = true;
            }
            // check if the user selected more than one level
            var overlayDisplay = _levelCheckboxes.Count(cb => cb.Checked) > 1;
            // One checked box means single mode: that level gets its noise area and normative
            // band, and its dashed noise line is removed. More than one checked box means overlay
            // mode, with response and noise lines only.
            if (!overlayDisplay)
            {
                // display the single selection
                // this is performed to ensure that the display is still ok, if the user switches between single and multi level support
                var selectedCheckbox = _levelCheckboxes.FirstOrDefault(cb => cb.Checked);
                if (selectedCheckbox != null)
                {
                    // This cast is unguarded; it relies on every checked box having received an
                    // int Tag from UpdateDbLevelCheckboxes. _dpDataByStimulus must be non-null
                    // here.
                    var selectedStimulus = (int)selectedCheckbox.Tag;
                    DpGramStimulusData selectedData;
                    _dpDataByStimulus.TryGetValue(selectedStimulus, out selectedData);
                    if (selectedData != null)
                    {
                        if (selectedData.NoiseSeriesArea != null)
                        {
                            ToggleSeries(selectedData.NoiseSeriesArea, true, DpGramChart);
                        }
                        if (selectedData.NoiseSeries != null)
                        {
                            ToggleSeries(selectedData.NoiseSeries, false, DpGramChart);
                        }
                        if (selectedData.NormativeData != null)
                        {
                            ToggleSeries(selectedData.NormativeData, true, DpGramChart);
                        }
                        if (selectedData.ResponseSeries != null)
                        {
                            // since no series vertical offset is yet possible, display only the one series and hide all others
                            // toggle the response series to ensure the legend is properly synced (apparently a framework bug)
                            ToggleSeries(selectedData.ResponseSeries, false, DpGramChart);
                            // Removing and re-adding the series moves it to the end of the chart's
                            // series collection.
                            ToggleSeries(selectedData.ResponseSeries, true, DpGramChart);
                        }
                        // The single level is remembered so that its extra bands can be taken down
                        // when overlay mode returns.
                        _singleSelectionData = selectedData;
                    }
                }
            }
            else if (_singleSelectionData != null)
            {
                // single selection mode has been ended, ensure everything is displayed again
                if (_singleSelectionData.NormativeData != null)
                {
                    // Leaving single mode reverses what it added: the bands are removed and the
                    // noise line restored. The field is then cleared so this runs only once per
                    // switch.
                    ToggleSeries(_singleSelectionData.NormativeData, false, DpGramChart);
                }
                if (_singleSelectionData.NoiseSeriesArea != null)
                {
                    ToggleSeries(_singleSelectionData.NoiseSeriesArea, false, DpGramChart);
                }
                if (_singleSelectionData.NoiseSeries != null)
                {
                    ToggleSeries(_singleSelectionData.NoiseSeries, true, DpGramChart);
                }
                _singleSelectionData = null;
            }
            DpGramStimulusData data;
            // Last, the toggled level's response follows its checkbox, and its noise line is shown
            // only when it is checked and overlay mode is on. For example, unchecking one of two
            // boxes switches the remaining box to single mode, then removes the unchecked level's
            // response and noise line.
            if (_dpDataByStimulus.TryGetValue(stimulusLevel, out data))
            {
                if (data.ResponseSeries != null)
                {
                    ToggleSeries(data.ResponseSeries, checkEdit.Checked, DpGramChart);
                }
                if (data.NoiseSeries != null)
                {
                    ToggleSeries(data.NoiseSeries, checkEdit.Checked && overlayDisplay, DpGramChart);
                }
            }
            // Alpha 200 of 255 is applied again to every point of every series on the chart,
            // including series that were just re-added.
            ApplyChartTransparency(DpGramChart, AlphaTransparency);
        }

        /// <summary>
        /// Occurs when the visibility of this viewer is changed.
        /// </summary>
        /// <param name="sender"> The sender.</param>
        /// <param name="e"> The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnVisibleChanged(object sender, EventArgs e)
        {
            // Visibility changes caused during an update are ignored; the hint waits for the next
            // change.
            if (_isUpdatingData)
            {
                return;
            }

            // A deferred hint is shown once, when the control becomes visible, and is then cleared
            // so it does not show again.
            if (!string.IsNullOrEmpty(_userHintMessage) && Visible)
            {
                SystemConfigurationManager.Instance.UserInterfaceManager.ShowMessageBox(_userHintMessage, Resources.WarningDialogWindow_Title, AnswerOptionType.OK, MessageIcon.Warning);
                _userHintMessage = string.Empty;
            }
        }

        /// <summary>
        /// Builds one DpGramStimulusData per level, in the dictionary's enumeration order, and
        /// stops after ten levels. The series are only created here; they are not attached to any
        /// chart.
        /// </summary>
        private Dictionary<int, DpGramStimulusData> CreateDpGramSeriesCache(DeviceEarCode? ear,
            Dictionary<int, List<DpSingleTestResult>> singleTestResultDictionary)
        {
            Contract.Requires<ArgumentNullException>(singleTestResultDictionary != null, "singleTestResultDictionary != null");
            // Counts the levels already processed, for the ten-level cap.
            var i = 0;
            // Every level starts from this base colour. Left-ear data uses blue with cross
            // markers, and any other ear value, including null, uses red with circles.
            var seriesColor = ear == DeviceEarCode.LeftEar ? Color.Blue : Color.Red;
            // After each level, the colour for the next level is computed with Lerp toward black
            // using seriesCounter/totalNumSeries. For example, with four levels the factors are
            // 0.25, 0.5 and 0.75; the final 1.0 is computed after the last level and never used.
            var seriesCounter = 0;
            var totalNumSeries = singleTestResultDictionary.Keys.Count;
            var result = new Dictionary<int, DpGramStimulusData>();
            foreach (var singleTestResult in singleTestResultDictionary)
            {
                var stimulusLevel = singleTestResult.Key;
                var stimulusLevelUserFriendly = stimulusLevel;
                // From the eleventh level on, the loop stops, so only the first ten in enumeration
                // order are kept. The warning is shown now if the control is visible; otherwise it
                // is left in _userHintMessage for OnVisibleChanged.
                if (i >= _maximumNumberOfSupportedLevelsInViewer)
                {
                    var numberOfAvailableLevels = singleTestResultDictionary.Keys.Count;
                    _userHintMessage = string.Format(Resources.DpGramViewer_Error_TooManyLevelsInData, _maximumNumberOfSupportedLevelsInViewer, numberOfAvailableLevels);
                    // Breaking without clearing the message is what defers it to the next
                    // visibility change.
                    if (!Visible) break; // do not show user hint, since window is not yet visible

                    SystemConfigurationManager.Instance.UserInterfaceManager.ShowMessageBox(_userHintMessage, Resources.WarningDialogWindow_Title, AnswerOptionType.OK, MessageIcon.Warning);
                    _userHintMessage = string.Empty;
                    break;
                }

                var data = new DpGramStimulusData
                {
                    SeriesForeColor = seriesColor
                };
                // Keys cannot repeat because they come from the source dictionary's keys.
                result.Add(stimulusLevel, data);

                // Series names carry the level, so ToggleSeries can find a level's series on the
                // chart by name. Left-ear curves use size 12 crosses without a border; every other
                // ear, including null, uses size 7 circles with a border.
                data.ResponseSeries = new Series
                {
                    Name = $"Response_{stimulusLevel}",
                    ChartType = SeriesChartType.Line,
                    BorderWidth = 2,
                    ToolTip = string.Format(Resources.DpGramViewer_DpStimulusLevelSeries_Tooltip, stimulusLevelUserFriendly),
                    MarkerStyle = ear == DeviceEarCode.LeftEar ? MarkerStyle.Cross : MarkerStyle.Circle,
                    Color = seriesColor,
                    MarkerColor = seriesColor,
                    MarkerSize = ear == DeviceEarCode.LeftEar ? 12 : 7,
                    MarkerBorderWidth = ear == DeviceEarCode.LeftEar ? 0 : 1
                };
                // A range series, so each point holds a lower and upper Y value; this band is
                // filled below from mean minus sd to mean plus sd.
                data.NormativeData = new Series
                {
                    Name = $"Normative_{stimulusLevel}",
                    ChartType = SeriesChartType.Range,
                    BorderWidth = 1,
                    BorderColor = Color.DarkGray,
                    // use lighter color for now
                    Color = Color.PaleGreen,
                    // disable range series in legend since the representation is fatal
                    IsVisibleInLegend = false
                };

                data.NoiseSeries = new Series
                {
                    Name = $"Noise_{stimulusLevel}",
                    ChartType = SeriesChartType.Line,
                    BorderWidth = 1,
                    BorderDashStyle = ChartDashStyle.Dash,
                    Color = seriesColor,
                    ToolTip = string.Format(Resources.DpGramViewer_DpGramViewer_NoiseFloorSeries_Tooltip, stimulusLevelUserFriendly),
                    MarkerStyle = MarkerStyle.None,
                    IsVisibleInLegend = false
                };
                // A grey range from the bottom of the Y axis (-30) up to the measured noise,
                // filling the area under the noise floor.
                data.NoiseSeriesArea = new Series
                {
                    Name = $"NoiseArea_{stimulusLevel}",
                    ChartType = SeriesChartType.Range,
                    BorderWidth = 1,
                    Color = Color.LightGray,
                    // disable range series in legend since the representation is fatal
                    IsVisibleInLegend = false
                };
                // there may be a new point being below noise, this is indicated by coloring
                var markAsNextPoint = false;
                foreach (var singleResult in singleTestResult.Value)
                {
                    // X is the Frequency2 value in Hz and Y is the DPOAE level; the noise line and
                    // the noise area share the same X.
                    var point = new DataPoint(singleResult.Frequency2, singleResult.Dpoae);
                    var noisePoint = new DataPoint(singleResult.Frequency2, singleResult.Noise);
                    var noiseAreaPoint = new DataPoint(singleResult.Frequency2, new[] { MinStimulusLevel, singleResult.Noise });
                    // For example, a result at 2000 Hz with 5.27 dB gives " 2000 Hz: 5.3 dB",
                    // which is then inserted into the tooltip format.
                    var pointToolTip = $" {singleResult.Frequency2} Hz: {Math.Round(singleResult.Dpoae, 1)} dB";
                    point.ToolTip = string.Format(Resources.DpGramViewer_DpStimulusLevelSeries_Tooltip, pointToolTip);
                    // A non-pass result greys the point's colour and marker, and also greys the
                    // colour, but not the marker, of the point that follows. For example, with
                    // pass, fail, pass, the second point is fully grey and the third gets a grey
                    // colour only.
                    if (markAsNextPoint)
                    {
                        // last point was marked as now invalid
                        point.Color = Color.DarkGray;
                        markAsNextPoint = false;
                    }
                    // The result is compared as an int with the Pass value of
                    // T1077AudiologyTestResult; every other value counts as non-pass.
                    if (singleResult.TestResult != (int)T1077AudiologyTestResult.Pass)
                    {
                        point.Color = Color.DarkGray;
                        point.MarkerColor = Color.DarkGray;

                        markAsNextPoint = true;
                    }

                    data.ResponseSeries.Points.Add(point);
                    data.NoiseSeries.Points.Add(noisePoint);
                    data.NoiseSeriesArea.Points.Add(noiseAreaPoint);
                }

                // Norm points are added only where the helper returns true, so the band can cover
                // fewer frequencies than the response does. For example, mean 5 and sd 3 gives a
                // band from 2 to 8.
                foreach (var frequency in DpoaeHelper.NormativeDataFrequencies)
                {
                    double mean = 0;
                    double sd = 0;

                    if (DpoaeHelper.GetSmurzinskyNormAreaValues(frequency, stimulusLevel, out mean, out sd))
                    {
                        var normativePoint = new DataPoint(frequency, new[] { mean - sd, mean + sd });
                        data.NormativeData.Points.Add(normativePoint);
                    }
                }

                // The colour is darkened after the series are built, so the first level keeps the
                // unchanged base colour.
                seriesCounter++;
                var lerpFactor = (float)seriesCounter / (float)totalNumSeries;
                seriesColor = seriesColor.Lerp(Color.Black, lerpFactor);
                i++;
            }
            return result;
        }

        /// <summary>
        /// Puts the cached series on the chart. A null chart or null data leaves the chart
        /// untouched.
        /// </summary>
        private void ApplyDpGramValues(Chart chart, Dictionary<int, DpGramStimulusData> data, bool useAlphaTransparency)
        {
            if (chart == null || data == null)
            {
                return;
            }
            // clean chart
            chart.Series.Clear();
            chart.Annotations.Clear();
            chart.Legends.Clear();

            // One level shows its noise area and normative band but not its dashed noise line;
            // several levels show only response and noise lines. This matches the single and
            // overlay modes in the toggle handler.
            var replaceable = data.Count > 1;

            foreach (var ds in data)
            {
                if (ds.Value.NoiseSeriesArea != null)
                {
                    // Per level, the series are added in this order: noise area, normative band,
                    // response, noise line.
                    ToggleSeries(ds.Value.NoiseSeriesArea, !replaceable, chart);
                }
                if (ds.Value.NormativeData != null)
                {
                    ToggleSeries(ds.Value.NormativeData, !replaceable, chart);
                }
                if (ds.Value.ResponseSeries != null)
                {
                    ToggleSeries(ds.Value.ResponseSeries, true, chart);
                }
                if (ds.Value.NoiseSeries != null)
                {
                    ToggleSeries(ds.Value.NoiseSeries, replaceable, chart);
                }
            }

            // set opacity value
            if (useAlphaTransparency)
            {
                // This is reached only on UI updates, because UpdateDpGram passes isUiUpdate here.
                ApplyChartTransparency(chart, AlphaTransparency);
            }
        }

        /// <summary>
        /// Sets an opacity value for each color in each series.
        /// </summary>
        /// <param name="chart">The chart to modify.</param>
        /// <param name="alpha">The alpha transparency value to set for all data points.</param>
        private void ApplyChartTransparency(Chart chart, byte alpha)
        {
            // Each point's colour keeps its RGB values and gets the given alpha; marker colours
            // are left as they are. Running it again gives the same result, because the alpha is
            // set, not multiplied.
            foreach (var series in chart.Series)
            {
                foreach (var point in series.Points)
                {
                    point.Color = Color.FromArgb(alpha, point.Color);
                }
            }
        }

        private void UpdateDbLevelCheckboxes()
        {
            // _dpDataByStimulus must already be filled; this is called only from UpdateDpGram
            // after the cache is built and while the update flag is set.
            Contract.Requires<InvalidOperationException>(_dpDataByStimulus != null, "this._dpDataByStimulus != null");
            var i = 0;
            // Levels are bound in ascending order. For example, levels 65, 45 and 55 give
            // checkLevel1 = 45, checkLevel2 = 55 and checkLevel3 = 65, and boxes 4 to 10 are
            // hidden.
            foreach (var item in _dpDataByStimulus.OrderBy(d => d.Key))
            {
                if (i >= _maximumNumberOfSupportedLevelsInViewer)
                {
                    break;
                }
                var stimulusCheckbox = _levelCheckboxes.ElementAt(i);
                DevExpressLayoutHelper.Instance.SetVisible(stimulusCheckbox, true);
                stimulusCheckbox.Visible = true;
                var level = item.Key;
                stimulusCheckbox.Text = GetUserFriendlyLevelText(level);
                // The Tag is what the toggle handler casts back to int to find the level in the
                // cache.
                stimulusCheckbox.Tag = level;
                // Checking the box here does not trigger the handler, because _isUpdatingData is
                // still set.
                stimulusCheckbox.Checked = true;
                // The text colour matches the level's curve colour, so the box acts as its legend.
                stimulusCheckbox.ForeColor = item.Value.SeriesForeColor;
                i++;
            }
            // Boxes left without a level are hidden and unchecked, so the handler's count of
            // checked boxes sees only real levels.
            for (var j = i; j < _levelCheckboxes.Count; j++)
            {
                var levelCheckbox = _levelCheckboxes.ElementAt(j);
                levelCheckbox.Visible = false;
                levelCheckbox.Checked = false;
                DevExpressLayoutHelper.Instance.SetVisible(levelCheckbox, false);
            }
        }

        /// <summary>
        /// Creates a legend that lists the used level colors.
        /// </summary>
        /// <param name="chart"></param>
        /// <param name="dpDataByStimulus">
        /// The dp gram data used to create the legend from.
        /// The key is expected to contain the associated level the series is for.
        /// </param>
        private void CreateChartLegend(Chart chart, Dictionary<int, DpGramStimulusData> dpDataByStimulus)
        {
            // Levels are listed in ascending order and capped at ten. Only response series are
            // tied to the legend; the other series are kept out of it.
            var i = 0;
            var orderdData = dpDataByStimulus.OrderBy(d => d.Key);
            chart.Legends.Clear();
            var legend = chart.Legends.Add("dbLegend");
            legend.LegendStyle = LegendStyle.Table;
            // The legend sits on the right when the chart is wider than 350 px, and below the
            // chart otherwise.
            legend.Docking = chart.Width > 350 ? Docking.Right : Docking.Bottom;

            foreach (var pair in orderdData)
            {
                if (i >= _maximumNumberOfSupportedLevelsInViewer)
                {
                    return;
                }
                var level = pair.Key;
                pair.Value.ResponseSeries.Legend = "dbLegend";
                pair.Value.ResponseSeries.LegendText = GetUserFriendlyLevelText(level);
                i++;
            }
        }

        /// <summary>
        /// Turns visiblity of a series on or off.
        /// </summary>
        /// <param name="series">The series to update.</param>
        /// <param name="isVisible">Determines if the series should be visible.</param>
        /// <param name="chart">The chart the series belongs to.</param>
        private void ToggleSeries(Series series, bool isVisible, Chart chart)
        {
            // Lookup is by name, so a call is harmless when the series is already present (add) or
            // already absent (remove).
            if (series == null)
            {
                return;
            }
            if (isVisible)
            {
                // add series to display
                if (chart.Series.FindByName(series.Name) == null)
                {
                    chart.Series.Add(series);
                }
            }
            else
            {
                // remove series from display
                if (chart.Series.FindByName(series.Name) != null)
                {
                    chart.Series.Remove(series);
                }
            }
        }

        private static string GetUserFriendlyFrequencyText(int frequency)
        {
            // Values below 1000 are shown in Hz, others in kHz. For example, 500 gives "500", 1500
            // gives "1.5" and 2000 gives "2"; the decimal separator follows the current culture.
            var freqInKhz = frequency < 1000 ? frequency : (frequency / 1000.0);
            return $"{freqInKhz}";
        }

        private static string GetUserFriendlyLevelTextForAxis(int level)
        {
            // With the ±30 bounds, only -20, -10, 0, 10 and 20 get text on the axis.
            if (level >= MaxStimulusLevel || level <= MinStimulusLevel)
            {
                // remove level indicator for min and max level
                return string.Empty;
            }
            return $"{level}";
        }

        private static string GetUserFriendlyLevelText(int level)
        {
            // The level is inserted into a localized format string; the same text is used for
            // checkbox captions and legend entries.
            return string.Format(Resources.DpGramViewer_UserFriendlyStimulusLevelLevel, level);
        }

        #region Nested type: DpGramStimulusData

        /// <summary>
        /// Data type used to hold the graphical information for a single DpoaeThreshold level.
        /// </summary>
        public class DpGramStimulusData
        {
            /// <summary>
            /// Gets or sets the fore color of the series of this level.
            /// </summary>
            public Color SeriesForeColor { get; set; }

            /// <summary>
            /// Gets or sets the normative data area related to this DPOAE series.
            /// </summary>
            public Series NormativeData { get; set; }

            /// <summary>
            /// Gets or sets the dp-oae response series.
            /// </summary>
            public Series ResponseSeries { get; set; }

            /// <summary>
            /// Gets or sets the noise data series that indicates the noise floor of the dp-oae series.
            /// This noise data series has to be wrapped in a noise area series because the data has to be represented in a specific
            /// manner to match the desired representation.
            /// </summary>
            /// <seealso cref="NoiseSeriesArea"/>
            public Series NoiseSeries { get; set; }

            /// <summary>
            /// Gets or sets the noise series area that represents the noise floor of the dp-oae series.
            /// </summary>
            /// <seealso cref="NoiseSeries"/>
            public Series NoiseSeriesArea { get; set; }

            /// <summary>
            /// Gets or sets the legend for the response series.
            /// </summary>
            public Legend ResponseLegend { get; set; }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose, then the base
            // control disposes its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DpGramViewer));
            this.layoutDpGramRootControl = new DevExpress.XtraLayout.LayoutControl();
            this.levelFlowLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.checkLevel1 = new DevExpress.XtraEditors.CheckEdit();
            this.checkLevel2 = new DevExpress.XtraEditors.CheckEdit();
            this.checkLevel3 = new DevExpress.XtraEditors.CheckEdit();
            this.checkLevel4 = new DevExpress.XtraEditors.CheckEdit();
            this.checkLevel5 = new DevExpress.XtraEditors.CheckEdit();
            this.checkLevel6 = new DevExpress.XtraEditors.CheckEdit();
            this.checkLevel7 = new DevExpress.XtraEditors.CheckEdit();
            this.checkLevel8 = new DevExpress.XtraEditors.CheckEdit();
            this.checkLevel9 = new DevExpress.XtraEditors.CheckEdit();
            this.checkLevel10 = new DevExpress.XtraEditors.CheckEdit();
            this.DpGramChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutDpGramChart = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutLevelFlowLayout = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDpGramRootControl)).BeginInit();
            this.layoutDpGramRootControl.SuspendLayout();
            this.levelFlowLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel8.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel9.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel10.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DpGramChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDpGramChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLevelFlowLayout)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutDpGramRootControl
            // 
            this.layoutDpGramRootControl.AllowCustomizationMenu = false;
            this.layoutDpGramRootControl.Controls.Add(this.levelFlowLayout);
            this.layoutDpGramRootControl.Controls.Add(this.DpGramChart);
            resources.ApplyResources(this.layoutDpGramRootControl, "layoutDpGramRootControl");
            this.layoutDpGramRootControl.Name = "layoutDpGramRootControl";
            this.layoutDpGramRootControl.Root = this.layoutControlGroup1;
            // 
            // levelFlowLayout
            // 
            resources.ApplyResources(this.levelFlowLayout, "levelFlowLayout");
            this.levelFlowLayout.Controls.Add(this.checkLevel1);
            this.levelFlowLayout.Controls.Add(this.checkLevel2);
            this.levelFlowLayout.Controls.Add(this.checkLevel3);
            this.levelFlowLayout.Controls.Add(this.checkLevel4);
            this.levelFlowLayout.Controls.Add(this.checkLevel5);
            this.levelFlowLayout.Controls.Add(this.checkLevel6);
            this.levelFlowLayout.Controls.Add(this.checkLevel7);
            this.levelFlowLayout.Controls.Add(this.checkLevel8);
            this.levelFlowLayout.Controls.Add(this.checkLevel9);
            this.levelFlowLayout.Controls.Add(this.checkLevel10);
            this.levelFlowLayout.Name = "levelFlowLayout";
            // 
            // checkLevel1
            // 
            this.checkLevel1.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkLevel1, "checkLevel1");
            this.checkLevel1.Name = "checkLevel1";
            this.checkLevel1.Properties.AutoWidth = true;
            this.checkLevel1.Properties.Caption = resources.GetString("checkLevel1.Properties.Caption");
            // 
            // checkLevel2
            // 
            this.checkLevel2.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkLevel2, "checkLevel2");
            this.checkLevel2.Name = "checkLevel2";
            this.checkLevel2.Properties.AutoWidth = true;
            this.checkLevel2.Properties.Caption = resources.GetString("checkLevel2.Properties.Caption");
            // 
            // checkLevel3
            // 
            this.checkLevel3.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkLevel3, "checkLevel3");
            this.checkLevel3.Name = "checkLevel3";
            this.checkLevel3.Properties.AutoWidth = true;
            this.checkLevel3.Properties.Caption = resources.GetString("checkLevel3.Properties.Caption");
            // 
            // checkLevel4
            // 
            this.checkLevel4.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkLevel4, "checkLevel4");
            this.checkLevel4.Name = "checkLevel4";
            this.checkLevel4.Properties.AutoWidth = true;
            this.checkLevel4.Properties.Caption = resources.GetString("checkLevel4.Properties.Caption");
            // 
            // checkLevel5
            // 
            this.checkLevel5.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkLevel5, "checkLevel5");
            this.checkLevel5.Name = "checkLevel5";
            this.checkLevel5.Properties.AutoWidth = true;
            this.checkLevel5.Properties.Caption = resources.GetString("checkLevel5.Properties.Caption");
            // 
            // checkLevel6
            // 
            this.checkLevel6.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkLevel6, "checkLevel6");
            this.checkLevel6.Name = "checkLevel6";
            this.checkLevel6.Properties.AutoWidth = true;
            this.checkLevel6.Properties.Caption = resources.GetString("checkLevel6.Properties.Caption");
            // 
            // checkLevel7
            // 
            this.checkLevel7.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkLevel7, "checkLevel7");
            this.checkLevel7.Name = "checkLevel7";
            this.checkLevel7.Properties.AutoWidth = true;
            this.checkLevel7.Properties.Caption = resources.GetString("checkLevel7.Properties.Caption");
            // 
            // checkLevel8
            // 
            this.checkLevel8.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkLevel8, "checkLevel8");
            this.checkLevel8.Name = "checkLevel8";
            this.checkLevel8.Properties.AutoWidth = true;
            this.checkLevel8.Properties.Caption = resources.GetString("checkLevel8.Properties.Caption");
            // 
            // checkLevel9
            // 
            this.checkLevel9.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkLevel9, "checkLevel9");
            this.checkLevel9.Name = "checkLevel9";
            this.checkLevel9.Properties.AutoWidth = true;
            this.checkLevel9.Properties.Caption = resources.GetString("checkLevel9.Properties.Caption");
            // 
            // checkLevel10
            // 
            this.checkLevel10.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkLevel10, "checkLevel10");
            this.checkLevel10.Name = "checkLevel10";
            this.checkLevel10.Properties.AutoWidth = true;
            this.checkLevel10.Properties.Caption = resources.GetString("checkLevel10.Properties.Caption");
            // 
            // DpGramChart
            // 
            resources.ApplyResources(this.DpGramChart, "DpGramChart");
            this.DpGramChart.Name = "DpGramChart";
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutDpGramChart,
            this.layoutLevelFlowLayout});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(332, 447);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutDpGramChart
            // 
            this.layoutDpGramChart.Control = this.DpGramChart;
            resources.ApplyResources(this.layoutDpGramChart, "layoutDpGramChart");
            this.layoutDpGramChart.Location = new System.Drawing.Point(0, 0);
            this.layoutDpGramChart.Name = "layoutDpGramChart";
            this.layoutDpGramChart.Size = new System.Drawing.Size(332, 419);
            this.layoutDpGramChart.TextSize = new System.Drawing.Size(0, 0);
            this.layoutDpGramChart.TextToControlDistance = 0;
            this.layoutDpGramChart.TextVisible = false;
            // 
            // layoutLevelFlowLayout
            // 
            this.layoutLevelFlowLayout.Control = this.levelFlowLayout;
            resources.ApplyResources(this.layoutLevelFlowLayout, "layoutLevelFlowLayout");
            this.layoutLevelFlowLayout.Location = new System.Drawing.Point(0, 419);
            this.layoutLevelFlowLayout.Name = "layoutLevelFlowLayout";
            this.layoutLevelFlowLayout.Size = new System.Drawing.Size(332, 28);
            this.layoutLevelFlowLayout.TextSize = new System.Drawing.Size(0, 0);
            this.layoutLevelFlowLayout.TextToControlDistance = 0;
            this.layoutLevelFlowLayout.TextVisible = false;
            // 
            // DpGramViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutDpGramRootControl);
            this.Name = "DpGramViewer";
            ((System.ComponentModel.ISupportInitialize)(this.layoutDpGramRootControl)).EndInit();
            this.layoutDpGramRootControl.ResumeLayout(false);
            this.levelFlowLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel8.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel9.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkLevel10.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DpGramChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDpGramChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLevelFlowLayout)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Controls

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The root layout holds one borderless group: the chart fills the top 332 by 419 area, and
        /// the checkbox strip sits below it at Y 419 with a height of 28.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControl layoutDpGramRootControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutDpGramChart;
        /// <summary>
        /// These ten boxes are collected into _levelCheckboxes in the constructor; that list, not
        /// this field order, decides which level each box shows.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit checkLevel1;
        private DevExpress.XtraEditors.CheckEdit checkLevel2;
        private DevExpress.XtraEditors.CheckEdit checkLevel3;
        private DevExpress.XtraEditors.CheckEdit checkLevel4;
        private DevExpress.XtraEditors.CheckEdit checkLevel5;
        private DevExpress.XtraLayout.LayoutControlItem layoutLevelFlowLayout;
        private DevExpress.XtraEditors.CheckEdit checkLevel6;
        private DevExpress.XtraEditors.CheckEdit checkLevel7;
        private DevExpress.XtraEditors.CheckEdit checkLevel8;
        private DevExpress.XtraEditors.CheckEdit checkLevel9;
        private DevExpress.XtraEditors.CheckEdit checkLevel10;

        /// <summary>
        /// Defines the chart used to display a DP gram to the user.
        /// </summary>
        public System.Windows.Forms.DataVisualization.Charting.Chart DpGramChart;

        /// <summary>
        /// Flow layout container holding level indicators for available levels.
        /// </summary>
        public System.Windows.Forms.FlowLayoutPanel levelFlowLayout;
        #endregion
    }
}
