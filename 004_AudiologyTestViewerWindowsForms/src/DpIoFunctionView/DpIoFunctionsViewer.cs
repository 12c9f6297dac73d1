/*
 * Plots DPOAE input/output functions: for each stimulus frequency, the response and the noise
 * level are drawn against the stimulus level, with one checkbox per frequency to show or hide its
 * curves. UpdateDpIoFunctions is the entry point; it filters the raw parallel arrays into
 * _ioFunctionValues, builds the chart area, then calls CreateIoFunctionSeries to fill four
 * per-frequency series caches and UpdateFrequencyCheckboxes to bind the checkboxes to those
 * caches. OnFrequencyVisibilityToggled later reads the caches by the frequency stored in each
 * checkbox Tag and adds or removes series. The _isUpdatingData flag keeps checkbox events from
 * acting while an update rewrites checkbox states, and _userHintMessage holds a warning until the
 * control is visible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using AudiologyTest.Viewer.WindowsForms.Properties;
using DevExpress.XtraEditors;
using QuareVel.DpoaeDiagnostic;
using QuareVel.Logging;
using QuareVel.SystemConfiguration;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using AppResources = QuareVel.Properties.AppResources;

namespace AudiologyTest.Viewer.WindowsForms.DpIoFunctionView
{
    [ToolboxItem(false)]
    public partial class DpIoFunctionsViewer : UserControl
    {
        /// <summary>
        /// Shared by all instances; used only to record failures during a data update before the
        /// exception is rethrown.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create("DpIoFunctionsViewer");

        /// <summary>
        /// True for the duration of UpdateDpIoFunctions; both event handlers return early while it
        /// is set, so programmatic checkbox and visibility changes are not treated as user actions.
        /// </summary>
        private bool _isUpdatingData;
        /// <summary>
        /// Filtered measurement points from the latest update; CreateIoFunctionSeries requires it
        /// to be non-null.
        /// </summary>
        private List<DpSingleTestResult> _ioFunctionValues;
        /// <summary>
        /// Equals the number of checkboxes (8), so no more frequencies are plotted than can be
        /// toggled.
        /// </summary>
        private readonly int _maximumNumberOfSupportedFrequenciesInViewer;
        /// <summary>
        /// These four caches map a frequency in Hz to its series and are rebuilt together by
        /// CreateIoFunctionSeries; they stay null until the first update that has data.
        /// </summary>
        private Dictionary<int, Series> _validDpStimulusLevelSeriesCache;
        private Dictionary<int, Series> _invalidDpStimulusLevelSeriesCache;
        private Dictionary<int, Series> _validNoiseFloorSeriesCache;
        private Dictionary<int, Series> _invalidNoiseFloorSeriesCache;
        /// <summary>
        /// Fixed order of checkboxes; the n-th distinct frequency (ascending) is bound to the n-th
        /// checkbox.
        /// </summary>
        private readonly List<CheckEdit> _frequencyCheckboxes;
        private readonly Dictionary<int, Color> _frequencyColors;
        /// <summary>
        /// Warning text prepared during an update while the control is hidden; OnVisibleChanged
        /// shows it once and clears it.
        /// </summary>
        private string _userHintMessage;

        /// <summary>
        /// Y-axis range in dB, also used as the range of the custom Y labels; the step of 10 serves
        /// both axes.
        /// </summary>
        private const int MinStimulusLevel = -30;
        private const int MaxStimulusLevel = 30;
        private const int StimulusLevelViewStepSize = 10;

        /// <summary>
        /// Initializes a new instance of the <see cref="DpIoFunctionsViewer"/> class.
        /// </summary>
        public DpIoFunctionsViewer()
        {
            this.InitializeComponent();
            // Lets a warning prepared while hidden appear as soon as the control is shown.
            this.VisibleChanged += this.OnVisibleChanged;

            // Known frequencies get a fixed color; any other frequency falls back to yellow in
            // CreateIoFunctionSeries.
            this._frequencyColors = new Dictionary<int, Color>
            {
                { 1000, Color.DarkRed },
                { 1500, Color.DarkOrange },
                { 2000, Color.DarkViolet },
                { 3000, Color.Red },
                { 4000, Color.Blue },
                { 5000, Color.DarkOliveGreen },
                { 6000, Color.Black },
                { 8000, Color.DarkCyan }
            };

            this._frequencyCheckboxes = new List<CheckEdit>
            {
                this.checkFrequency1,
                this.checkFrequency2,
                this.checkFrequency3,
                this.checkFrequency4,
                this.checkFrequency5,
                this.checkFrequency6,
                this.checkFrequency7,
                this.checkFrequency8
            };
            // Every checkbox shares one handler, which tells the frequencies apart by the Tag set
            // in UpdateFrequencyCheckboxes.
            foreach (var c in this._frequencyCheckboxes)
            {
                c.CheckedChanged += this.OnFrequencyVisibilityToggled;
            }
            this._maximumNumberOfSupportedFrequenciesInViewer = this._frequencyCheckboxes.Count;
        }

        #region DP plot

        /// <summary>
        /// Updates the current display.
        /// </summary>
        public void UpdateDpIoFunctions(int[] frequencies, int[] levels, double[] responseLevels, double[] noiseLevels, int[] singleResults)
        {
            // The loop below reads levels, responseLevels, noiseLevels and singleResults at each
            // index of frequencies, so all arrays are expected to be at least as long as
            // frequencies.
            Contract.Requires<ArgumentOutOfRangeException>(responseLevels.Length >= levels.Length);
            Contract.Requires<ArgumentOutOfRangeException>(noiseLevels.Length >= levels.Length);
            Contract.Requires<ArgumentOutOfRangeException>(noiseLevels.Length >= singleResults.Length);

            // With no chart or chart areas there is nothing to draw into, so the call is silently
            // ignored.
            if (this.chartIoFunctions == null || this.chartIoFunctions.ChartAreas == null)
            {
                return;
            }

            try
            {
                // Set before any checkbox is touched so the CheckedChanged events raised below are
                // ignored by OnFrequencyVisibilityToggled.
                this._isUpdatingData = true;
                this._userHintMessage = string.Empty;

                // Everything is cleared, so each call fully replaces the previous plot rather than
                // merging with it.
                this.chartIoFunctions.ChartAreas.Clear();

                if (this.chartIoFunctions.Series != null)
                {
                    this.chartIoFunctions.Series.Clear();
                }

                if (this.chartIoFunctions.Legends != null)
                {
                    this.chartIoFunctions.Legends.Clear();
                }

                if (this.chartIoFunctions.Annotations != null)
                {
                    this.chartIoFunctions.Annotations.Clear();
                }

                this._ioFunctionValues = new List<DpSingleTestResult>();
                // An entry is dropped when its frequency is 0 or its response or noise level is
                // NaN or infinite; a dropped entry creates no point and no checkbox.
                for (var i = 0; i < frequencies.Length; i++)
                {
                    if (frequencies[i] == 0)
                    {
                        continue;
                    }

                    if (double.IsInfinity(responseLevels[i]) || double.IsNaN(responseLevels[i]))
                    {
                        continue;
                    }
                    if (double.IsInfinity(noiseLevels[i]) || double.IsNaN(noiseLevels[i]))
                    {
                        continue;
                    }
                    // Both the response and the noise level are shifted by the same constant of
                    // 44.5 before plotting, so their difference is unchanged.
                    this._ioFunctionValues.Add(new DpSingleTestResult
                    {
                        Frequency2 = frequencies[i],
                        StimulusLevel2 = levels[i],
                        Dpoae = responseLevels[i] - 44.5,
                        Noise = noiseLevels[i] - 44.5,
                        TestResult = singleResults[i]
                    });
                }

                // With at least one usable point a full chart is built; otherwise an empty area
                // with a "no data" callout is shown.
                if (this._ioFunctionValues.Any())
                {
                    // Create the basic plotting area

                    // Primary axis
                    var chartArea = this.chartIoFunctions.ChartAreas.FindByName("dpIoFunctionChartArea");
                    // Since the chart areas were cleared above, this lookup finds nothing and a
                    // fresh area is configured on every call.
                    if (chartArea == null)
                    {
                        chartArea = new ChartArea("dpIoFunctionChartArea");

                        // X-Axis: Stimulus Levels, up to 65
                        chartArea.AxisX.LabelStyle.Enabled = true;
                        chartArea.AxisX.LabelStyle.Interval = StimulusLevelViewStepSize;
                        chartArea.AxisX.MajorTickMark.Interval = StimulusLevelViewStepSize;
                        chartArea.AxisX.IsLogarithmic = false;
                        chartArea.AxisX.MajorGrid.Enabled = false;
                        chartArea.AxisX.Enabled = AxisEnabled.True;
                        // The X range ends at a fixed 65 regardless of the data.
                        chartArea.AxisX.Maximum = 65;
                        // The lower X bound comes from all input levels, including entries skipped
                        // above: a minimum of 35 gives 20, while a minimum of 15 gives 10 (five
                        // below it).
                        var xAxisMin = levels.Min();
                        if (xAxisMin > 20)
                        {
                            xAxisMin = 20;
                        }
                        else
                        {
                            xAxisMin -= 5;
                        }
                        chartArea.AxisX.Minimum = xAxisMin;
                        chartArea.AxisX.Title = Resources.DpIoFunctionsViewer_AxisX_Title;
                        chartArea.AxisX.TitleAlignment = StringAlignment.Far;
                        // Y-Axis: DP values, range: '-30...30'
                        chartArea.AxisY.LabelStyle.Enabled = true;
                        // Y cursor movement is disabled but range selection and zoom are enabled
                        // on the Y axis only.
                        chartArea.CursorY.IsUserEnabled = false;
                        chartArea.AxisY.LabelStyle.Interval = StimulusLevelViewStepSize;
                        chartArea.AxisY.MajorTickMark.Interval = StimulusLevelViewStepSize;
                        chartArea.AxisY.IsLogarithmic = false;
                        chartArea.AxisY.MajorGrid.Enabled = false;
                        chartArea.AxisY.Enabled = AxisEnabled.True;
                        chartArea.AxisY.Maximum = MaxStimulusLevel;
                        chartArea.AxisY.Minimum = MinStimulusLevel;
                        chartArea.AxisY.Title = Resources.AxisTitle_Ldp_dB_SPL;
                        chartArea.AxisY.TitleAlignment = StringAlignment.Far;
                        chartArea.AxisY.LabelAutoFitMinFontSize = 7;
                        chartArea.CursorY.IsUserSelectionEnabled = true;
                        chartArea.AxisY.ScaleView.Zoomable = true;
                        this.chartIoFunctions.ChartAreas.Add(chartArea);
                    }

                    // Create labels for the Y-Axis
                    for (var i = MinStimulusLevel; i <= MaxStimulusLevel; i += StimulusLevelViewStepSize)
                    {
                        // Labels are placed at -30, -20, ..., 30, each covering a band of plus or
                        // minus 2 around its value; the two outer ones get empty text from
                        // GetUserFriendlyLevelTextForAxis, so only -20 through 20 are printed.
                        var customLabel = new CustomLabel
                        {
                            FromPosition = i - 2,
                            ToPosition = i + 2,
                            Text = GetUserFriendlyLevelTextForAxis(i)
                        };
                        chartArea.AxisY.CustomLabels.Add(customLabel);
                    }

                    // Series must exist before the checkboxes, because UpdateFrequencyCheckboxes
                    // reads the frequencies and colors from the valid DP series cache.
                    this.CreateIoFunctionSeries();
                    this.UpdateFrequencyCheckboxes();
                }
                else
                {
                    // Create the basic plotting area

                    // Primary axis
                    var chartArea = this.chartIoFunctions.ChartAreas.FindByName("dpIoFunctionChartArea");
                    if (chartArea == null)
                    {
                        chartArea = new ChartArea("dpIoFunctionChartArea");
                        this.chartIoFunctions.ChartAreas.Add(chartArea);
                    }
                    // X-Axis: Stimulus Levels, range: '0...10'
                    chartArea.AxisX.IsLogarithmic = false;
                    // A dummy 0..10 range on both axes gives the callout below a fixed coordinate
                    // system.
                    chartArea.AxisX.Minimum = 0;
                    chartArea.AxisX.Maximum = 10;
                    // Y-Axis: DP values, range: '0...10'
                    chartArea.AxisY.Minimum = 0;
                    chartArea.AxisY.Maximum = 10;

                    // Add an annotation
                    if (this.chartIoFunctions.Annotations != null)
                    {
                        // With IsSizeAlwaysRelative false, X, Y, Width and Height are in axis
                        // units, so the box spans 4 to 7 horizontally within the 0..10 range.
                        this.chartIoFunctions.Annotations.Add(new CalloutAnnotation
                        {
                            AxisX = chartArea.AxisX,
                            AxisY = chartArea.AxisY,
                            IsSizeAlwaysRelative = false,
                            CalloutStyle = CalloutStyle.Rectangle,
                            BackColor = Color.WhiteSmoke,
                            Y = 3,
                            X = 4,
                            Height = 4.0,
                            Width = 3.0,
                            Text = AppResources.Common_NoDataToDisplay,
                            Alignment = ContentAlignment.MiddleCenter
                        });
                    }
                    // Every checkbox is hidden and unchecked when there is no data; the four
                    // series caches are left as they were.
                    for (var i = 0; i < this._frequencyCheckboxes.Count; i++)
                    {
                        var c = this._frequencyCheckboxes.ElementAt(i);
                        c.Visible = false;
                        c.Checked = false;
                        DevExpressLayoutHelper.Instance.SetVisible(c, false);
                    }
                }
            }
            catch (Exception e)
            {
                // The failure is logged and the original exception rethrown; the finally block
                // still resets the update flag.
                Logger.Error(e, Resources.DpIoFunctionsViewer_UpdateDataFailure);
                throw;
            }
            finally
            {
                this._isUpdatingData = false;
            }
        }

        #endregion

        #region Event callbacks

        /// <summary>
        /// Adds or removes all four series of the checkbox's frequency according to its new checked
        /// state.
        /// </summary>
        private void OnFrequencyVisibilityToggled(object sender, EventArgs e)
        {
            if (this._isUpdatingData || !(sender is CheckEdit))
            {
                return;
            }

            var cbx = sender as CheckEdit;
            // Only checkboxes that have been bound to a frequency carry a Tag; unbound ones are
            // ignored.
            if (!cbx.Name.StartsWith("checkFrequency") || cbx.Tag == null)
            {
                return;
            }

            var frequency = 0;
            try
            {
                // The Tag holds a boxed int set by UpdateFrequencyCheckboxes; any other type makes
                // the handler do nothing.
                frequency = (int)cbx.Tag;
            }
            catch (InvalidCastException)
            {
                return;
            }

            // A frequency may be missing from a cache, in which case that series is simply
            // skipped.
            Series validDpSeries = null;
            if (this._validDpStimulusLevelSeriesCache.TryGetValue(frequency, out validDpSeries))
            {
                this.ToggleSeries(validDpSeries, cbx.Checked);
            }
            Series invalidDpSeries = null;
            if (this._invalidDpStimulusLevelSeriesCache.TryGetValue(frequency, out invalidDpSeries))
            {
                this.ToggleSeries(invalidDpSeries, cbx.Checked);
            }
            Series validNoiseSeries = null;
            if (this._validNoiseFloorSeriesCache.TryGetValue(frequency, out validNoiseSeries))
            {
                this.ToggleSeries(validNoiseSeries, cbx.Checked);
            }
            Series invalidNoiseSeries = null;
            if (this._invalidNoiseFloorSeriesCache.TryGetValue(frequency, out invalidNoiseSeries))
            {
                this.ToggleSeries(invalidNoiseSeries, cbx.Checked);
            }
        }

        /// <summary>
        /// Shows a warning deferred by CreateIoFunctionSeries once the control becomes visible.
        /// </summary>
        private void OnVisibleChanged(object sender, EventArgs e)
        {
            if (this._isUpdatingData)
            {
                return;
            }

            // Check if there is a user hint to display that was declared when the result data were updated
            if (!string.IsNullOrEmpty(this._userHintMessage) && this.Visible)
            {
                SystemConfigurationManager.Instance.UserInterfaceManager.ShowMessageBox(
                    this._userHintMessage,
                    Resources.WarningDialogWindow_Title,
                    AnswerOptionType.OK,
                    MessageIcon.Warning);
                // Cleared after showing so the same warning does not reappear on the next
                // visibility change.
                this._userHintMessage = string.Empty;
            }
        }

        #endregion

        #region Private helper method

        /// <summary>
        /// Groups the filtered points by frequency and builds four series per frequency: passing
        /// responses as a line, failing responses as small cross points, passing noise as a dashed
        /// line and failing noise as circle points.
        /// </summary>
        private void CreateIoFunctionSeries()
        {
            Contract.Requires<InvalidOperationException>(this._ioFunctionValues != null);
            this._validDpStimulusLevelSeriesCache = new Dictionary<int, Series>();
            this._invalidDpStimulusLevelSeriesCache = new Dictionary<int, Series>();
            this._validNoiseFloorSeriesCache = new Dictionary<int, Series>();
            this._invalidNoiseFloorSeriesCache = new Dictionary<int, Series>();
            // Groups come out in order of first appearance in the data, not sorted by frequency.
            var ioGroups = this._ioFunctionValues.GroupBy(io => io.Frequency2);
            var index = 0;
            foreach (var ioGroup in ioGroups)
            {
                var frequency = ioGroup.Key;
                var frequencyText = GetUserFriendlyFrequencyText(frequency);
                // At the ninth distinct frequency the loop stops, so only the first eight groups
                // in data order are plotted.
                if (index >= this._maximumNumberOfSupportedFrequenciesInViewer)
                {
                    // There are more curves in the data that can be shown in the viewer
                    var numberOfFrequencies = this._ioFunctionValues.Select(io => io.Frequency2).Distinct().Count();
                    this._userHintMessage = string.Format(Resources.DpIoFunctionsViewer_Error_TooManyFrequenciesInData, this._maximumNumberOfSupportedFrequenciesInViewer, numberOfFrequencies);
                    // If visible, the warning is shown at once and cleared; if hidden, it stays in
                    // _userHintMessage for OnVisibleChanged.
                    if (this.Visible)
                    {
                        SystemConfigurationManager.Instance.UserInterfaceManager.ShowMessageBox(
                            this._userHintMessage,
                            Resources.WarningDialogWindow_Title,
                            AnswerOptionType.OK,
                            MessageIcon.Warning);
                        this._userHintMessage = string.Empty;
                    }
                    break;
                }
                Color color;
                if (!this._frequencyColors.TryGetValue(frequency, out color))
                {
                    color = Color.Yellow;
                }
                // Passing DP points joined by a line with large cross markers.
                var series = new Series
                {
                    ChartType = SeriesChartType.Line,
                    BorderWidth = 2,
                    ToolTip = string.Format(Resources.DpIoFunctionsViewer_DpStimulusLevelSeries_Tooltip, frequencyText),
                    Color = color,
                    MarkerStyle = MarkerStyle.Cross,
                    MarkerColor = color,
                    MarkerSize = 15,
                    MarkerBorderWidth = 1
                };
                // Failing DP points are shown unconnected with smaller crosses.
                var invalidSeries = new Series
                {
                    ChartType = SeriesChartType.Point,
                    BorderWidth = 2,
                    Color = color,
                    MarkerStyle = MarkerStyle.Cross,
                    MarkerColor = color,
                    MarkerSize = 7,
                    MarkerBorderWidth = 1
                };
                // Passing noise floor drawn as a dashed line in the same color, without markers.
                var noiseSeries = new Series
                {
                    ChartType = SeriesChartType.Line,
                    BorderWidth = 2,
                    BorderDashStyle = ChartDashStyle.Dash,
                    Color = color
                };
                var invalidNoiseSeries = new Series
                {
                    ChartType = SeriesChartType.Point,
                    BorderWidth = 2,
                    Color = color,
                    MarkerStyle = MarkerStyle.Circle,
                    MarkerColor = color,
                    MarkerSize = 7,
                    MarkerBorderWidth = 1
                };
                this._validDpStimulusLevelSeriesCache.Add(frequency, series);
                this._invalidDpStimulusLevelSeriesCache.Add(frequency, invalidSeries);
                this._validNoiseFloorSeriesCache.Add(frequency, noiseSeries);
                this._invalidNoiseFloorSeriesCache.Add(frequency, invalidNoiseSeries);
                // Points are sorted by stimulus level so each line runs from left to right.
                foreach (var trial in ioGroup.OrderBy(tr => tr.StimulusLevel2))
                {
                    var p = new DataPoint(trial.StimulusLevel2, trial.Dpoae);
                    var n = new DataPoint(trial.StimulusLevel2, trial.Noise);
                    // Only a Pass result goes to the line series; every other result code is
                    // plotted as a separate point with a per-point tooltip.
                    if (trial.TestResult == (int)QuareVel.AudiologyTest.T1077AudiologyTestResult.Pass)
                    {
                        // All good
                        series.Points.Add(p);
                        noiseSeries.Points.Add(n);
                    }
                    else
                    {
                        p.ToolTip = string.Format(Resources.DpIoFunctionsViewer_InvalidDpStimulusLevel_MarkerTooltip, trial.StimulusLevel2, frequencyText);
                        n.ToolTip = string.Format(Resources.DpIoFunctionsViewer_InvalidNoiseFloor_MarkerTooltip, trial.StimulusLevel2, frequencyText);
                        invalidSeries.Points.Add(p);
                        invalidNoiseSeries.Points.Add(n);
                    }
                }
                if (this.chartIoFunctions.Series != null)
                {
                    // Noise series are added before DP series, so the DP curves are drawn over the
                    // noise curves.
                    this.chartIoFunctions.Series.Add(invalidNoiseSeries);
                    this.chartIoFunctions.Series.Add(noiseSeries);
                    this.chartIoFunctions.Series.Add(invalidSeries);
                    this.chartIoFunctions.Series.Add(series);
                }
                index++;
            }
        }

        /// <summary>
        /// Binds the checkboxes to the plotted frequencies in ascending order, shows and checks
        /// each bound one and hides the rest.
        /// </summary>
        private void UpdateFrequencyCheckboxes()
        {
            Contract.Requires<InvalidOperationException>(this._validDpStimulusLevelSeriesCache != null);
            var index = 0;
            // Sorting by frequency means checkbox order can differ from the data order used when
            // the series were created.
            foreach (var item in this._validDpStimulusLevelSeriesCache.OrderBy(d => d.Key))
            {
                if (index >= this._maximumNumberOfSupportedFrequenciesInViewer)
                {
                    break;
                }
                var checkFrequency = this._frequencyCheckboxes.ElementAt(index);
                DevExpressLayoutHelper.Instance.SetVisible(checkFrequency, true);
                checkFrequency.Visible = true;
                var frequency = item.Key;
                var series = item.Value;
                checkFrequency.Text = GetUserFriendlyFrequencyText(frequency);
                // The frequency in Tag is the key OnFrequencyVisibilityToggled uses to find the
                // series.
                checkFrequency.Tag = frequency;
                // Checking happens while _isUpdatingData is set, so no series are added here; they
                // were already added by CreateIoFunctionSeries.
                checkFrequency.Checked = true;
                // Caption color matches the series color so each checkbox identifies its curves.
                checkFrequency.ForeColor = series.Color;
                index++;
            }
            // Hide extra frequencies we are not using
            for (var i = index; i < this._frequencyCheckboxes.Count; i++)
            {
                var c = this._frequencyCheckboxes.ElementAt(i);
                c.Visible = false;
                c.Checked = false;
                DevExpressLayoutHelper.Instance.SetVisible(c, false);
            }
        }

        /// <summary>
        /// Lookups by name keep repeated toggles from adding a series twice or removing one that is
        /// not on the chart.
        /// </summary>
        private void ToggleSeries(Series series, bool isVisible)
        {
            if (series == null)
            {
                return;
            }
            if (isVisible)
            {
                if (this.chartIoFunctions.Series.FindByName(series.Name) == null)
                {
                    this.chartIoFunctions.Series.Add(series);
                }
            }
            else
            {
                if (this.chartIoFunctions.Series.FindByName(series.Name) != null)
                {
                    this.chartIoFunctions.Series.Remove(series);
                }
            }
        }

        /// <summary>
        /// Returns an empty label at or beyond the ends of the -30..30 range, so the axis limits
        /// stay unlabeled.
        /// </summary>
        private static string GetUserFriendlyLevelTextForAxis(int level)
        {
            if (level >= MaxStimulusLevel || level <= MinStimulusLevel)
            {
                return string.Empty;
            }
            return string.Format("{0}", level);
        }

        /// <summary>
        /// Frequencies of 1000 Hz or more are shown in kHz rounded to one decimal (1500 gives 1.5,
        /// 2000 gives 2); lower ones are shown in Hz unchanged.
        /// </summary>
        private static string GetUserFriendlyFrequencyText(int frequency)
        {
            var sb = new StringBuilder();
            if (frequency >= 1000)
            {
                var khzValue = Math.Round(frequency / 1000.0f, 1);
                sb.AppendFormat(Resources.DpIoFunctionsViewer_FrequencyDisplay_Khz, khzValue);
            }
            else
            {
                sb.AppendFormat(Resources.DpIoFunctionsViewer_FrequencyDisplay_Hz, frequency);
            }
            return sb.ToString();
        }

        #endregion
    }
}
