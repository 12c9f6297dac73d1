/*
 * A WinForms user control shows one test record in three tabs: test results, device settings and
 * comments. The constructor that takes a view model subscribes to its PropertyChanged event. Each
 * "TestEntity" change runs UpdateTestDetails, which sets the ear images, the header and the detail
 * labels from BasdHelper.PrepareResult, redraws the progress chart and passes the record to the
 * settings viewer. GenerateProgressChart is public and static, so it can draw into any Chart that
 * has at least one chart area.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using AudiologyTest.Viewer.WindowsForms;
using TestCommentViewer = AudiologyTest.Viewer.WindowsForms.TestCommentViewer;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGauges.Core.Base;
using DevExpress.XtraGauges.Core.Model;
using DevExpress.XtraLayout;
using QuareVel.AudiologyTest;
using QuareVel.Basd.PersistenceLayer;
using QuareVel.Extensions;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.Properties;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using System.Diagnostics.Contracts;
using System.Configuration;

namespace QuareVel.Basd.Viewer.WindowsForms
{
    /// <summary>
    /// Keeps the control out of the designer toolbox; it is meant to be created in code with a view
    /// model.
    /// </summary>
    [ToolboxItem(false)]
    public class BasdTestViewer : TestDetailViewerBase
    {
        /// <summary>
        /// Set only by the view-model constructor and null after the parameterless one, which is
        /// why the change handler checks it before use.
        /// </summary>
        private readonly TestViewModel<BasdTestInformation, IBasdContext> _viewModel;
        /// <summary>
        /// Created in the parameterless constructor, which every instance runs, so
        /// UpdateTestDetails can call it without a null check.
        /// </summary>
        private readonly TestSettingViewer _testSettingViewer;
        /// <summary>
        /// Created only when the view model passed in is the expected generic type; otherwise the
        /// comments tab stays empty.
        /// </summary>
        private readonly TestCommentViewer.TestCommentViewer _testCommentViewer;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl TestLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupTestResultViewer;
        private DevExpress.XtraTab.XtraTabPage tabTestResult;
        /// <summary>
        /// This image sits in layoutItemLeftEar at x=0, and _leftEarImage sits in
        /// layoutItemRightEar at x=297, whatever the item names say.
        /// </summary>
        private DevExpress.XtraEditors.PictureEdit _rightEarImage;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemLeftEar;
        private DevExpress.XtraEditors.LabelControl testResultHeader;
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
        private DevExpress.XtraGrid.Columns.GridColumn columnLevel;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency1;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency2;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency3;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency4;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency5;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency6;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency7;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency8;
        private DevExpress.XtraEditors.LabelControl noiseRms;
        private DevExpress.XtraLayout.LayoutControlItem layoutNoiseRms;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupTestDetails;
        private DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent stateIndicatorComponent2;
        private DevExpress.XtraTab.XtraTabPage tabComments;
        private DevExpress.XtraEditors.LabelControl labelTestMode;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlTestMode;
        private DevExpress.XtraEditors.LabelControl labelPresentation;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlPresentation;
        private DevExpress.XtraEditors.LabelControl labelReversals;
        private DevExpress.XtraEditors.LabelControl labelTrials;
        private DevExpress.XtraEditors.LabelControl labelFrequency;
        private DevExpress.XtraEditors.LabelControl labelLevel;
        private DevExpress.XtraEditors.LabelControl labelResult;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlResult;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlLevel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlFrequency;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlTrials;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlReversals;
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        /// <summary>
        /// Hosted in layoutControl2 inside TestLayout; it is fully rebuilt by GenerateProgressChart
        /// on each record change.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart progressChart;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;

        /// <summary>
        /// Builds the designer layout first, because every later step uses controls that
        /// InitializeComponent creates.
        /// </summary>
        public BasdTestViewer()
        {
            InitializeComponent();

            _testSettingViewer = new TestSettingViewer
            {
                Dock = DockStyle.Fill
            };

            tabDeviceInformation.Controls.Add(_testSettingViewer);

            Dock = DockStyle.Fill;
            AutoScroll = true;
            // MinimumSize comes from the resources applied in InitializeComponent, so this copy
            // must run after that call; scroll bars then appear once the control is smaller than
            // that size.
            AutoScrollMinSize = MinimumSize;

            _rightEarImage.Image = AppResources.Right_Ear;
            _leftEarImage.Image = AppResources.Left_Ear;

            // Both images share one ContextMenu that has no items, so right-clicking them offers
            // no commands.
            var contextMenu = new ContextMenu();
            _rightEarImage.Properties.ContextMenu = contextMenu;
            _leftEarImage.Properties.ContextMenu = contextMenu;
        }

        /// <summary>
        /// Chains to the parameterless constructor so tabComments exists before the comment viewer
        /// is added to it. If the view model has any other type, the as-cast yields null and no
        /// handler or comment viewer is set up.
        /// </summary>
        public BasdTestViewer(ITestViewModel viewModel)
            : this()
        {
            Contract.Requires<ArgumentNullException>(viewModel != null);
            Contract.Requires<InvalidOperationException>(viewModel is TestViewModel<BasdTestInformation, IBasdContext>);
            _viewModel = viewModel as TestViewModel<BasdTestInformation, IBasdContext>;
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += OnTestViewModelPropertyChanged;

                _testCommentViewer = new TestCommentViewer.TestCommentViewer(_viewModel)
                {
                    Dock = DockStyle.Fill
                };

                tabComments.Controls.Add(_testCommentViewer);
            }
        }

        /// <summary>
        /// Every other property name and a null argument are ignored, so only a new TestEntity
        /// refreshes the display.
        /// </summary>
        private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ((e != null) && (e.PropertyName == "TestEntity") && (_viewModel != null))
            {
                UpdateTestDetails(_viewModel.TestEntity);
            }
        }

        /// <summary>
        /// Runs in this order: ear visibility, header, detail labels, chart, settings tab. The
        /// first four labels have no layout item passed, so a null value only blanks their text and
        /// the row stays visible.
        /// </summary>
        private void UpdateTestDetails(BasdTestInformation testInformation)
        {
            Contract.Requires<ArgumentNullException>(testInformation != null);

            DevExpressLayoutHelper.Instance.SetVisible(_rightEarImage, TestHelper.IsRightSide(testInformation));
            DevExpressLayoutHelper.Instance.SetVisible(_leftEarImage, TestHelper.IsLeftSide(testInformation));
            testResultHeader.Text = testInformation.TestName;

            // The result fields arrive as ready-made strings; a null field means there is nothing
            // to show for it.
            BasdHelper.BasdResult testresult = BasdHelper.PrepareResult(testInformation);

            SetTextOrHide(labelTestMode, testresult.TestMode);
            SetTextOrHide(labelPresentation, testresult.Presentation);
            SetTextOrHide(labelLevel, testresult.Level);
            SetTextOrHide(labelResult, testresult.Result);

            // These three rows are hidden on null and shown again on the next non-null value, so
            // switching between records restores them.
            SetTextOrHide(labelFrequency, testresult.Frequency, layoutControlFrequency);
            SetTextOrHide(labelTrials, testresult.Trials, layoutControlTrials);
            SetTextOrHide(labelReversals, testresult.Reversals, layoutControlReversals);

            GenerateProgressChart(testInformation, progressChart);

            _testSettingViewer.ApplyTestInformation(testInformation);
        }

        /// <summary>
        /// A null value hides the row only when a layout item is passed. A later non-null value
        /// shows that row again.
        /// </summary>
        private static void SetTextOrHide(LabelControl labelControl, string value, LayoutControlItem control = null)
        {
            labelControl.Text = value;
            if ((value == null) && (control != null))
            {
                control.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
            else if (control != null)
            {
                control.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
        }

        /// <summary>
        /// Works only on chart.ChartAreas[0]. Progress must hold at least one value, because Min()
        /// on an empty array throws InvalidOperationException.
        /// </summary>
        public static void GenerateProgressChart(BasdTestInformation testInformation, Chart chart)
        {
            // This early exit clears only the series, so titles and axis settings from the
            // previous record stay on the chart.
            if (((testInformation.TestMode >= 34)) || (testInformation.Progress == null))
            {
                chart.Series.Clear();
                return;
            }

            // Defaults used by every mode the switch does not name: a dB axis from the smallest
            // progress value up to 10, with major ticks every 5 and minor ticks every 1. For
            // Progress {3, -2, 5} the axis runs from -2 to 10.
            var labelFont = new Font("Microsoft Sans Serif", 9.0f);
            bool useLogarythmic = false;
            string axisTitle = "dB";
            double yMin = testInformation.Progress.Min();
            double yMax = 10;
            double yInterval = 5;
            double yMinorTickMark = 1;

            // Dt uses a 0-based ms axis with headroom of 0.2, so a largest value of 180 gives a
            // maximum of 180.2 with ticks every 50 and 10. Dl uses headroom of 1.2. Df and DSam
            // switch to a log Hz axis.
            switch (testInformation.ETestMode)
            {
                case LippTestMode.Dt:
                    yMin = 0;
                    yMax = testInformation.Progress.Max() + 0.2;
                    yInterval = 50;
                    yMinorTickMark = 10;
                    axisTitle = "ms";
                    break;

                case LippTestMode.Dl:
                    yMin = 0;
                    yMax = testInformation.Progress.Max() + 1.2;
                    yInterval = 5;
                    yMinorTickMark = 1;
                    break;

                case LippTestMode.Df:
                case LippTestMode.DSam:
                    useLogarythmic = true;
                    axisTitle = "Hz";
                    break;
            }

            chart.Titles.Clear();
            chart.Titles.Add(PathTestResources.Common_Summary);
            chart.Titles.Last().Font = new Font("Microsoft Sans Serif", 10f);
            chart.ChartAreas[0].AxisX.Minimum = 1;
            // A null Trials returns before the series are cleared, so the previous record's lines
            // stay drawn under the new title.
            if (testInformation.Trials == null)
            {
                return;
            }

            chart.ChartAreas[0].AxisX.Maximum = (double) testInformation.Trials;
            // With the minimum at 1, an offset of 4 places the first major label at 5 and the next
            // ones at 10, 15 and so on, while minor ticks mark every trial.
            chart.ChartAreas[0].AxisX.Interval = 5;
            chart.ChartAreas[0].AxisX.IntervalOffset = 4;
            chart.ChartAreas[0].AxisX.MinorTickMark = new TickMark { Interval = 1, Enabled = true };

            chart.ChartAreas[0].AxisX.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont;

            // Resets the log mode and custom labels on each call, because a previous Df or DSam
            // record may have set them on this reused chart.
            chart.ChartAreas[0].AxisY.IsLogarithmic = false;
            chart.ChartAreas[0].AxisY.CustomLabels.Clear();
            chart.ChartAreas[0].AxisY.Minimum = yMin;
            chart.ChartAreas[0].AxisY.Maximum = yMax;
            chart.ChartAreas[0].AxisY.Interval = yInterval;
            chart.ChartAreas[0].AxisY.MinorTickMark = new TickMark { Interval = yMinorTickMark, Enabled = true };

            chart.ChartAreas[0].AxisY.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont;

            chart.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.LightGray;
            chart.ChartAreas[0].AxisY.MajorGrid.LineColor = Color.LightGray;

            chart.ChartAreas[0].AxisX.Title = PathTestResources.Common_ItemNumber;
            chart.ChartAreas[0].AxisY.Title = axisTitle;

            chart.ChartAreas[0].AxisX.TitleFont = labelFont;
            chart.ChartAreas[0].AxisY.TitleFont = labelFont;

            chart.ChartAreas[0].AxisX.LabelStyle.Font = labelFont;
            chart.ChartAreas[0].AxisY.LabelStyle.Font = labelFont;
            chart.ChartAreas[0].AxisY.LabelStyle.ForeColor = Color.Blue;

            if (useLogarythmic)
            {
                chart.ChartAreas[0].AxisY.IsLogarithmic = true;
                // A log axis cannot show zero or negative values, so the minimum is raised to at
                // least 0.2.
                chart.ChartAreas[0].AxisY.Minimum = yMin < 0.2 ? 0.2 : yMin;
                double maxValue = testInformation.Progress.Max();

                var standards = new[] {0.1, 0.2, 0.5};
                // Starting at j=1 produces labels 0.2, 0.5, 1, 2, 5, 10 and so on, stopping at the
                // first one that reaches the largest progress value. For a largest value of 3 the
                // labels are 0.2, 0.5, 1, 2 and 5, and the axis maximum becomes 5.2. A largest
                // value of 0 or less adds no labels.
                int i = 0;
                int j = 1;
                double currentValue = 0;
                while (currentValue < maxValue)
                {
                    currentValue = standards[j] * Math.Pow(10, i);
                    chart.ChartAreas[0].AxisY.CustomLabels.Add(CreateLogarithmicLabel(currentValue));
                    j++;
                    if (j == 3)
                    {
                        j = 0;
                        i++;
                    }
                }
                chart.ChartAreas[0].AxisY.Maximum = currentValue + 0.2;
            }

            // Also removes the Series1 that the designer added, so only the series built below are
            // left.
            chart.Series.Clear();

            Series series1 = null;
            {
                // The mean and deviation band is drawn only when this app setting is exactly
                // "true"; the comparison is case-sensitive.
                string enableMeanString = ConfigurationManager.AppSettings["BasdShowMeanSd"];
                bool enableMean = false;
                if (!string.IsNullOrEmpty(enableMeanString))
                {
                    enableMean = enableMeanString == "true";
                }
                if (enableMean)
                {
                    double mean = 0;
                    double sd = 0;
                    // The statistics cover values from index 9 onward and need at least two of
                    // them, that is 11 or more progress values; with fewer, the mean and sd stay
                    // 0.
                    int startIndex = 9;
                    int itemsCount = testInformation.Progress.Length - startIndex;
                    if (itemsCount > 1)
                    {
                        var vn = testInformation.Progress.Skip(startIndex).ToArray();
                        mean = vn.Average();
                        // Welford's running update gives the sample variance in one pass. For {4,
                        // 6}: the first step gives m=4 and sum2x=0, the second gives delta=2, m=5
                        // and sum2x=2, so sd = sqrt(2/1) ≈ 1.414 and the mean is 5.
                        double m = 0;
                        double sum2x = 0;
                        int vn_Count = 0;
                        foreach (var value in vn)
                        {
                            vn_Count++;
                            double delta = value - m;
                            m += (delta)/vn_Count;
                            sum2x += delta*(value - m);
                        }
                        if (vn_Count > 1)
                        {
                            sd = Math.Sqrt(sum2x/(vn_Count - 1));
                        }
                    }

                    // A Range series takes a high and a low Y value per point. Two points at x=1
                    // and x=Trials draw a flat grey band from mean+sd down to mean-sd, and the low
                    // edge is raised to at least 0.4. With mean 5 and sd 1.414 the band runs from
                    // 6.414 to 3.586.
                    series1 = chart.Series.Add("");
                    series1.ChartType = SeriesChartType.Range;
                    series1.Color = Color.LightGray;
                    series1.IsVisibleInLegend = false;
                    {
                        double delta = mean - sd;
                        delta = delta < 0.4 ? 0.4 : delta;
                        object[] xytriple = new object[]
                        {
                            mean + sd, delta
                        };
                        series1.Points.AddXY(1, xytriple);
                        series1.Points.AddXY(testInformation.Trials, xytriple);
                    }
                    
                    // A flat red line at the mean spans the same x range as the band.
                    series1 = chart.Series.Add("");
                    series1.ChartType = SeriesChartType.FastLine;
                    series1.Color = Color.Red;
                    series1.BorderWidth = 2;
                    series1.IsVisibleInLegend = false;
                    series1.Points.AddXY(1, mean);
                    series1.Points.AddXY(testInformation.Trials, new object[] {mean});
                }
            }
            // One point is drawn per progress value, at x=i+1 and 0.2 above the stored value,
            // while the band and the mean use the raw values. Progress {3, 1.5} plots (1, 3.2) and
            // (2, 1.7). The markers are hollow blue circles.
            series1 = chart.Series.Add("");
            series1.ChartType = SeriesChartType.Line;
            series1.Color = Color.Blue;
            series1.BorderWidth = 2;
            series1.IsVisibleInLegend = false;
            series1.MarkerStep = 1;
            series1.MarkerStyle = MarkerStyle.Circle;
            series1.MarkerColor = Color.Transparent;
            series1.MarkerBorderColor = Color.Blue;
            series1.MarkerBorderWidth = 2;
            series1.MarkerSize = 9;

            for (int i = 0; i < testInformation.Progress.Length; i++)
            {
                series1.Points.AddXY(i+1, testInformation.Progress[i]+0.2);
            }
        }

        /// <summary>
        /// Custom label positions on a log axis are given in log10 units. The range value/1.25 to
        /// value*1.25 centres the label on log10(value): for 2 it spans log10(1.6)≈0.204 to
        /// log10(2.5)≈0.398 around 0.301. ToString uses the current culture, so the decimal
        /// separator follows the user's settings.
        /// </summary>
        private static CustomLabel CreateLogarithmicLabel(double value)
        {
            var EPS = 1.25;
            return
                new CustomLabel(
                    Math.Log10(value / EPS),
                    Math.Log10(value *EPS),
                    value.ToString(),
                    0,
                    LabelMarkStyle.LineSideMark,
                    GridTickTypes.All);
        }

        /// <summary>
        /// Disposes the designer container when one exists, then lets the base class release the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            var resources = new ComponentResourceManager(typeof (BasdTestViewer));
            var indicatorState1 = new IndicatorState();
            var indicatorState2 = new IndicatorState();
            var chartArea1 = new ChartArea();
            var legend1 = new Legend();
            var series1 = new Series();
            this.TestLayout = new DevExpress.XtraLayout.LayoutControl();
            this.labelReversals = new DevExpress.XtraEditors.LabelControl();
            this.labelTrials = new DevExpress.XtraEditors.LabelControl();
            this.labelFrequency = new DevExpress.XtraEditors.LabelControl();
            this.labelLevel = new DevExpress.XtraEditors.LabelControl();
            this.labelResult = new DevExpress.XtraEditors.LabelControl();
            this.labelPresentation = new DevExpress.XtraEditors.LabelControl();
            this.labelTestMode = new DevExpress.XtraEditors.LabelControl();
            this.noiseRms = new DevExpress.XtraEditors.LabelControl();
            this._leftEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.testResultHeader = new DevExpress.XtraEditors.LabelControl();
            this._rightEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.layoutNoiseRms = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupTestResultViewer = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemLeftEar = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemTestResultHeader = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemRightEar = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupTestDetails = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlTestMode = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlPresentation = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlResult = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlLevel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlFrequency = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlTrials = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlReversals = new DevExpress.XtraLayout.LayoutControlItem();
            this.TestInformation = new DevExpress.XtraTab.XtraTabControl();
            this.tabTestResult = new DevExpress.XtraTab.XtraTabPage();
            this.tabDeviceInformation = new DevExpress.XtraTab.XtraTabPage();
            this.tabComments = new DevExpress.XtraTab.XtraTabPage();
            this.layoutDeviceSerial = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutFirmwareBuild = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutTestFacility = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutLocation = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutProbeSerial = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutProbeCalibrationDate = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.columnLevel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.stateIndicatorComponent2 =
                new DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            this.progressChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize) (this.TestLayout)).BeginInit();
            this.TestLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this._leftEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this._rightEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutNoiseRms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutGroupTestResultViewer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutItemLeftEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutItemTestResultHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutItemRightEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutGroupTestDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlTestMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlPresentation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlFrequency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlTrials)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlReversals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.TestInformation)).BeginInit();
            this.TestInformation.SuspendLayout();
            this.tabTestResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.layoutDeviceSerial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutFirmwareBuild)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutTestFacility)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutProbeSerial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutProbeCalibrationDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.stateIndicatorComponent2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControl2)).BeginInit();
            this.layoutControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.progressChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // TestLayout
            // 
            this.TestLayout.AllowCustomizationMenu = false;
            this.TestLayout.Controls.Add(this.labelReversals);
            this.TestLayout.Controls.Add(this.labelTrials);
            this.TestLayout.Controls.Add(this.labelFrequency);
            this.TestLayout.Controls.Add(this.labelLevel);
            this.TestLayout.Controls.Add(this.labelResult);
            this.TestLayout.Controls.Add(this.labelPresentation);
            this.TestLayout.Controls.Add(this.labelTestMode);
            this.TestLayout.Controls.Add(this.layoutControl2);
            this.TestLayout.Controls.Add(this.noiseRms);
            this.TestLayout.Controls.Add(this._leftEarImage);
            this.TestLayout.Controls.Add(this.testResultHeader);
            this.TestLayout.Controls.Add(this._rightEarImage);
            resources.ApplyResources(this.TestLayout, "TestLayout");
            this.TestLayout.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
            {
                this.layoutNoiseRms
            });
            this.TestLayout.Name = "TestLayout";
            this.TestLayout.Root = this.layoutGroupTestResultViewer;
            // 
            // labelReversals
            // 
            resources.ApplyResources(this.labelReversals, "labelReversals");
            this.labelReversals.Name = "labelReversals";
            this.labelReversals.StyleController = this.TestLayout;
            // 
            // labelTrials
            // 
            resources.ApplyResources(this.labelTrials, "labelTrials");
            this.labelTrials.Name = "labelTrials";
            this.labelTrials.StyleController = this.TestLayout;
            // 
            // labelFrequency
            // 
            resources.ApplyResources(this.labelFrequency, "labelFrequency");
            this.labelFrequency.Name = "labelFrequency";
            this.labelFrequency.StyleController = this.TestLayout;
            // 
            // labelLevel
            // 
            resources.ApplyResources(this.labelLevel, "labelLevel");
            this.labelLevel.Name = "labelLevel";
            this.labelLevel.StyleController = this.TestLayout;
            // 
            // labelResult
            // 
            resources.ApplyResources(this.labelResult, "labelResult");
            this.labelResult.Name = "labelResult";
            this.labelResult.StyleController = this.TestLayout;
            // 
            // labelPresentation
            // 
            resources.ApplyResources(this.labelPresentation, "labelPresentation");
            this.labelPresentation.Name = "labelPresentation";
            this.labelPresentation.StyleController = this.TestLayout;
            // 
            // labelTestMode
            // 
            resources.ApplyResources(this.labelTestMode, "labelTestMode");
            this.labelTestMode.Name = "labelTestMode";
            this.labelTestMode.StyleController = this.TestLayout;
            // 
            // noiseRms
            // 
            resources.ApplyResources(this.noiseRms, "noiseRms");
            this.noiseRms.Name = "noiseRms";
            this.noiseRms.StyleController = this.TestLayout;
            // 
            // _leftEarImage
            // 
            resources.ApplyResources(this._leftEarImage, "_leftEarImage");
            this._leftEarImage.Name = "_leftEarImage";
            this._leftEarImage.Properties.Appearance.BackColor =
                ((System.Drawing.Color) (resources.GetObject("_leftEarImage.Properties.Appearance.BackColor")));
            this._leftEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._leftEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._leftEarImage.StyleController = this.TestLayout;
            // 
            // testResultHeader
            // 
            this.testResultHeader.Appearance.Font =
                ((System.Drawing.Font) (resources.GetObject("testResultHeader.Appearance.Font")));
            this.testResultHeader.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.testResultHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.testResultHeader, "testResultHeader");
            this.testResultHeader.Name = "testResultHeader";
            this.testResultHeader.StyleController = this.TestLayout;
            // 
            // _rightEarImage
            // 
            resources.ApplyResources(this._rightEarImage, "_rightEarImage");
            this._rightEarImage.Name = "_rightEarImage";
            this._rightEarImage.Properties.Appearance.BackColor =
                ((System.Drawing.Color) (resources.GetObject("_rightEarImage.Properties.Appearance.BackColor")));
            this._rightEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._rightEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._rightEarImage.StyleController = this.TestLayout;
            // 
            // layoutNoiseRms
            // 
            this.layoutNoiseRms.Control = this.noiseRms;
            resources.ApplyResources(this.layoutNoiseRms, "layoutNoiseRms");
            this.layoutNoiseRms.Location = new System.Drawing.Point(0, 34);
            this.layoutNoiseRms.Name = "layoutNoiseRms";
            this.layoutNoiseRms.Size = new System.Drawing.Size(304, 17);
            this.layoutNoiseRms.TextSize = new System.Drawing.Size(54, 13);
            this.layoutNoiseRms.TextToControlDistance = 5;
            // 
            // layoutGroupTestResultViewer
            // 
            this.layoutGroupTestResultViewer.AppearanceGroup.BackColor =
                ((System.Drawing.Color) (resources.GetObject("layoutGroupTestResultViewer.AppearanceGroup.BackColor")));
            this.layoutGroupTestResultViewer.AppearanceGroup.BackColor2 =
                ((System.Drawing.Color) (resources.GetObject("layoutGroupTestResultViewer.AppearanceGroup.BackColor2")));
            this.layoutGroupTestResultViewer.AppearanceGroup.Options.UseBackColor = true;
            resources.ApplyResources(this.layoutGroupTestResultViewer, "layoutGroupTestResultViewer");
            this.layoutGroupTestResultViewer.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutGroupTestResultViewer.GroupBordersVisible = false;
            this.layoutGroupTestResultViewer.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
            {
                this.layoutItemLeftEar,
                this.layoutItemTestResultHeader,
                this.layoutItemRightEar,
                this.layoutGroupTestDetails,
                this.layoutControlItem5
            });
            this.layoutGroupTestResultViewer.Location = new System.Drawing.Point(0, 0);
            this.layoutGroupTestResultViewer.Name = "Root";
            this.layoutGroupTestResultViewer.Size = new System.Drawing.Size(349, 313);
            this.layoutGroupTestResultViewer.TextVisible = false;
            // 
            // layoutItemLeftEar
            // 
            this.layoutItemLeftEar.Control = this._rightEarImage;
            resources.ApplyResources(this.layoutItemLeftEar, "layoutItemLeftEar");
            this.layoutItemLeftEar.Location = new System.Drawing.Point(0, 0);
            this.layoutItemLeftEar.Name = "layoutControlItem1";
            this.layoutItemLeftEar.Size = new System.Drawing.Size(32, 32);
            this.layoutItemLeftEar.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemLeftEar.TextToControlDistance = 0;
            this.layoutItemLeftEar.TextVisible = false;
            // 
            // layoutItemTestResultHeader
            // 
            this.layoutItemTestResultHeader.Control = this.testResultHeader;
            resources.ApplyResources(this.layoutItemTestResultHeader, "layoutItemTestResultHeader");
            this.layoutItemTestResultHeader.Location = new System.Drawing.Point(32, 0);
            this.layoutItemTestResultHeader.MaxSize = new System.Drawing.Size(0, 30);
            this.layoutItemTestResultHeader.MinSize = new System.Drawing.Size(14, 30);
            this.layoutItemTestResultHeader.Name = "layoutControlItem2";
            this.layoutItemTestResultHeader.Size = new System.Drawing.Size(265, 32);
            this.layoutItemTestResultHeader.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemTestResultHeader.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemTestResultHeader.TextToControlDistance = 0;
            this.layoutItemTestResultHeader.TextVisible = false;
            // 
            // layoutItemRightEar
            // 
            this.layoutItemRightEar.Control = this._leftEarImage;
            resources.ApplyResources(this.layoutItemRightEar, "layoutItemRightEar");
            this.layoutItemRightEar.Location = new System.Drawing.Point(297, 0);
            this.layoutItemRightEar.Name = "layoutControlItem3";
            this.layoutItemRightEar.Size = new System.Drawing.Size(32, 32);
            this.layoutItemRightEar.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemRightEar.TextToControlDistance = 0;
            this.layoutItemRightEar.TextVisible = false;
            // 
            // layoutGroupTestDetails
            // 
            resources.ApplyResources(this.layoutGroupTestDetails, "layoutGroupTestDetails");
            this.layoutGroupTestDetails.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
            {
                this.layoutControlTestMode,
                this.layoutControlPresentation,
                this.layoutControlResult,
                this.layoutControlLevel,
                this.layoutControlFrequency,
                this.layoutControlTrials,
                this.layoutControlReversals
            });
            this.layoutGroupTestDetails.Location = new System.Drawing.Point(0, 32);
            this.layoutGroupTestDetails.Name = "layoutGroupTestDetails";
            this.layoutGroupTestDetails.Size = new System.Drawing.Size(329, 162);
            // 
            // layoutControlTestMode
            // 
            this.layoutControlTestMode.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlTestMode.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlTestMode.Control = this.labelTestMode;
            resources.ApplyResources(this.layoutControlTestMode, "layoutControlTestMode");
            this.layoutControlTestMode.Location = new System.Drawing.Point(0, 0);
            this.layoutControlTestMode.Name = "layoutControlTestMode";
            this.layoutControlTestMode.Size = new System.Drawing.Size(305, 17);
            this.layoutControlTestMode.TextSize = new System.Drawing.Size(82, 13);
            // 
            // layoutControlPresentation
            // 
            this.layoutControlPresentation.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlPresentation.AppearanceItemCaption.TextOptions.HAlignment =
                DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlPresentation.Control = this.labelPresentation;
            resources.ApplyResources(this.layoutControlPresentation, "layoutControlPresentation");
            this.layoutControlPresentation.Location = new System.Drawing.Point(0, 17);
            this.layoutControlPresentation.Name = "layoutControlPresentation";
            this.layoutControlPresentation.Size = new System.Drawing.Size(305, 17);
            this.layoutControlPresentation.TextSize = new System.Drawing.Size(82, 13);
            // 
            // layoutControlResult
            // 
            this.layoutControlResult.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlResult.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlResult.Control = this.labelResult;
            resources.ApplyResources(this.layoutControlResult, "layoutControlResult");
            this.layoutControlResult.Location = new System.Drawing.Point(0, 102);
            this.layoutControlResult.Name = "layoutControlResult";
            this.layoutControlResult.Size = new System.Drawing.Size(305, 17);
            this.layoutControlResult.TextSize = new System.Drawing.Size(82, 13);
            // 
            // layoutControlLevel
            // 
            this.layoutControlLevel.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlLevel.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlLevel.Control = this.labelLevel;
            resources.ApplyResources(this.layoutControlLevel, "layoutControlLevel");
            this.layoutControlLevel.Location = new System.Drawing.Point(0, 34);
            this.layoutControlLevel.Name = "layoutControlLevel";
            this.layoutControlLevel.Size = new System.Drawing.Size(305, 17);
            this.layoutControlLevel.TextSize = new System.Drawing.Size(82, 13);
            // 
            // layoutControlFrequency
            // 
            this.layoutControlFrequency.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlFrequency.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlFrequency.Control = this.labelFrequency;
            resources.ApplyResources(this.layoutControlFrequency, "layoutControlFrequency");
            this.layoutControlFrequency.Location = new System.Drawing.Point(0, 51);
            this.layoutControlFrequency.Name = "layoutControlFrequency";
            this.layoutControlFrequency.Size = new System.Drawing.Size(305, 17);
            this.layoutControlFrequency.TextSize = new System.Drawing.Size(82, 13);
            // 
            // layoutControlTrials
            // 
            this.layoutControlTrials.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlTrials.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlTrials.Control = this.labelTrials;
            resources.ApplyResources(this.layoutControlTrials, "layoutControlTrials");
            this.layoutControlTrials.Location = new System.Drawing.Point(0, 68);
            this.layoutControlTrials.Name = "layoutControlTrials";
            this.layoutControlTrials.Size = new System.Drawing.Size(305, 17);
            this.layoutControlTrials.TextSize = new System.Drawing.Size(82, 13);
            // 
            // layoutControlReversals
            // 
            this.layoutControlReversals.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlReversals.AppearanceItemCaption.TextOptions.HAlignment =
                DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlReversals.Control = this.labelReversals;
            resources.ApplyResources(this.layoutControlReversals, "layoutControlReversals");
            this.layoutControlReversals.Location = new System.Drawing.Point(0, 85);
            this.layoutControlReversals.Name = "layoutControlReversals";
            this.layoutControlReversals.Size = new System.Drawing.Size(305, 17);
            this.layoutControlReversals.TextSize = new System.Drawing.Size(82, 13);
            // 
            // TestInformation
            // 
            resources.ApplyResources(this.TestInformation, "TestInformation");
            this.TestInformation.Name = "TestInformation";
            this.TestInformation.SelectedTabPage = this.tabTestResult;
            this.TestInformation.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[]
            {
                this.tabTestResult,
                this.tabDeviceInformation,
                this.tabComments
            });
            // 
            // tabTestResult
            // 
            this.tabTestResult.Controls.Add(this.TestLayout);
            this.tabTestResult.Name = "tabTestResult";
            resources.ApplyResources(this.tabTestResult, "tabTestResult");
            // 
            // tabDeviceInformation
            // 
            this.tabDeviceInformation.Name = "tabDeviceInformation";
            resources.ApplyResources(this.tabDeviceInformation, "tabDeviceInformation");
            // 
            // tabComments
            // 
            this.tabComments.Name = "tabComments";
            resources.ApplyResources(this.tabComments, "tabComments");
            // 
            // layoutDeviceSerial
            // 
            resources.ApplyResources(this.layoutDeviceSerial, "layoutDeviceSerial");
            this.layoutDeviceSerial.Location = new System.Drawing.Point(0, 30);
            this.layoutDeviceSerial.Name = "layoutDeviceSerial";
            this.layoutDeviceSerial.Size = new System.Drawing.Size(328, 17);
            this.layoutDeviceSerial.TextSize = new System.Drawing.Size(112, 13);
            this.layoutDeviceSerial.TextToControlDistance = 5;
            // 
            // layoutFirmwareBuild
            // 
            resources.ApplyResources(this.layoutFirmwareBuild, "layoutFirmwareBuild");
            this.layoutFirmwareBuild.Location = new System.Drawing.Point(0, 47);
            this.layoutFirmwareBuild.Name = "layoutFirmwareBuild";
            this.layoutFirmwareBuild.Size = new System.Drawing.Size(328, 17);
            this.layoutFirmwareBuild.TextSize = new System.Drawing.Size(112, 13);
            this.layoutFirmwareBuild.TextToControlDistance = 5;
            // 
            // layoutTestFacility
            // 
            resources.ApplyResources(this.layoutTestFacility, "layoutTestFacility");
            this.layoutTestFacility.Location = new System.Drawing.Point(0, 64);
            this.layoutTestFacility.Name = "layoutTestFacility";
            this.layoutTestFacility.Size = new System.Drawing.Size(328, 17);
            this.layoutTestFacility.TextSize = new System.Drawing.Size(112, 13);
            this.layoutTestFacility.TextToControlDistance = 5;
            // 
            // layoutLocation
            // 
            resources.ApplyResources(this.layoutLocation, "layoutLocation");
            this.layoutLocation.Location = new System.Drawing.Point(0, 81);
            this.layoutLocation.Name = "layoutLocation";
            this.layoutLocation.Size = new System.Drawing.Size(328, 17);
            this.layoutLocation.TextSize = new System.Drawing.Size(112, 13);
            this.layoutLocation.TextToControlDistance = 5;
            // 
            // layoutProbeSerial
            // 
            resources.ApplyResources(this.layoutProbeSerial, "layoutProbeSerial");
            this.layoutProbeSerial.Location = new System.Drawing.Point(0, 98);
            this.layoutProbeSerial.Name = "layoutProbeSerial";
            this.layoutProbeSerial.Size = new System.Drawing.Size(328, 17);
            this.layoutProbeSerial.TextSize = new System.Drawing.Size(112, 13);
            this.layoutProbeSerial.TextToControlDistance = 5;
            // 
            // layoutProbeCalibrationDate
            // 
            resources.ApplyResources(this.layoutProbeCalibrationDate, "layoutProbeCalibrationDate");
            this.layoutProbeCalibrationDate.Location = new System.Drawing.Point(0, 115);
            this.layoutProbeCalibrationDate.Name = "layoutProbeCalibrationDate";
            this.layoutProbeCalibrationDate.Size = new System.Drawing.Size(328, 17);
            this.layoutProbeCalibrationDate.TextSize = new System.Drawing.Size(112, 13);
            this.layoutProbeCalibrationDate.TextToControlDistance = 5;
            // 
            // layoutControlItem1
            // 
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItem1.Name = "layoutDeviceSerial";
            this.layoutControlItem1.Size = new System.Drawing.Size(328, 17);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(112, 13);
            this.layoutControlItem1.TextToControlDistance = 5;
            // 
            // layoutControlItem2
            // 
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItem2.Name = "layoutDeviceSerial";
            this.layoutControlItem2.Size = new System.Drawing.Size(328, 17);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(112, 13);
            this.layoutControlItem2.TextToControlDistance = 5;
            // 
            // columnLevel
            // 
            this.columnLevel.AppearanceCell.Options.UseTextOptions = true;
            this.columnLevel.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.columnLevel, "columnLevel");
            this.columnLevel.Name = "columnLevel";
            this.columnLevel.OptionsColumn.ReadOnly = true;
            // 
            // columnFrequency1
            // 
            this.columnFrequency1.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency1.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency1.Name = "columnFrequency1";
            this.columnFrequency1.OptionsColumn.FixedWidth = true;
            this.columnFrequency1.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency1, "columnFrequency1");
            // 
            // columnFrequency2
            // 
            this.columnFrequency2.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency2.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency2.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency2.Name = "columnFrequency2";
            this.columnFrequency2.OptionsColumn.FixedWidth = true;
            this.columnFrequency2.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency2, "columnFrequency2");
            // 
            // columnFrequency3
            // 
            this.columnFrequency3.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency3.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency3.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency3.Name = "columnFrequency3";
            this.columnFrequency3.OptionsColumn.FixedWidth = true;
            this.columnFrequency3.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency3, "columnFrequency3");
            // 
            // columnFrequency4
            // 
            this.columnFrequency4.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency4.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency4.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency4.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency4.Name = "columnFrequency4";
            this.columnFrequency4.OptionsColumn.FixedWidth = true;
            this.columnFrequency4.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency4, "columnFrequency4");
            // 
            // columnFrequency5
            // 
            this.columnFrequency5.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency5.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency5.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency5.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency5.Name = "columnFrequency5";
            this.columnFrequency5.OptionsColumn.FixedWidth = true;
            this.columnFrequency5.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency5, "columnFrequency5");
            // 
            // columnFrequency6
            // 
            this.columnFrequency6.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency6.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency6.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency6.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency6.Name = "columnFrequency6";
            this.columnFrequency6.OptionsColumn.FixedWidth = true;
            this.columnFrequency6.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency6, "columnFrequency6");
            // 
            // columnFrequency7
            // 
            this.columnFrequency7.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency7.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency7.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency7.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency7.Name = "columnFrequency7";
            this.columnFrequency7.OptionsColumn.FixedWidth = true;
            this.columnFrequency7.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency7, "columnFrequency7");
            // 
            // columnFrequency8
            // 
            this.columnFrequency8.AppearanceCell.Options.UseTextOptions = true;
            this.columnFrequency8.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency8.AppearanceHeader.Options.UseTextOptions = true;
            this.columnFrequency8.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.columnFrequency8.Name = "columnFrequency8";
            this.columnFrequency8.OptionsColumn.FixedWidth = true;
            this.columnFrequency8.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.columnFrequency8, "columnFrequency8");
            // 
            // stateIndicatorComponent2
            // 
            this.stateIndicatorComponent2.Center = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 40F);
            this.stateIndicatorComponent2.Name = "responseIndicator_Indicator1";
            this.stateIndicatorComponent2.Size = new System.Drawing.SizeF(75F, 75F);
            this.stateIndicatorComponent2.StateIndex = 0;
            indicatorState1.Name = "Off";
            indicatorState1.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.ElectricLight1;
            indicatorState2.Name = "On";
            indicatorState2.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.ElectricLight4;
            this.stateIndicatorComponent2.States.AddRange(new DevExpress.XtraGauges.Core.Model.IIndicatorState[]
            {
                indicatorState1,
                indicatorState2
            });
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.layoutControl2;
            resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 194);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(329, 99);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextToControlDistance = 0;
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
            {
                this.layoutControlItem3
            });
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(325, 95);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControl2
            // 
            this.layoutControl2.Controls.Add(this.progressChart);
            resources.ApplyResources(this.layoutControl2, "layoutControl2");
            this.layoutControl2.Name = "layoutControl2";
            this.layoutControl2.Root = this.layoutControlGroup1;
            // 
            // progressChart
            // 
            resources.ApplyResources(this.progressChart, "progressChart");
            chartArea1.Name = "ChartArea1";
            this.progressChart.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.progressChart.Legends.Add(legend1);
            this.progressChart.Name = "progressChart";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.progressChart.Series.Add(series1);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.progressChart;
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(305, 75);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(3, 13);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TestInformation);
            this.DoubleBuffered = true;
            this.Name = "BasdTestViewer";
            ((System.ComponentModel.ISupportInitialize) (this.TestLayout)).EndInit();
            this.TestLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this._leftEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this._rightEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutNoiseRms)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutGroupTestResultViewer)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutItemLeftEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutItemTestResultHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutItemRightEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutGroupTestDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlTestMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlPresentation)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlFrequency)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlTrials)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlReversals)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.TestInformation)).EndInit();
            this.TestInformation.ResumeLayout(false);
            this.tabTestResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.layoutDeviceSerial)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutFirmwareBuild)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutTestFacility)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutProbeSerial)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutProbeCalibrationDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.stateIndicatorComponent2)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControl2)).EndInit();
            this.layoutControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.progressChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlItem3)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private delegate void OnUpdateDataCallBack(BasdTestInformation testInformation);
    }
}
