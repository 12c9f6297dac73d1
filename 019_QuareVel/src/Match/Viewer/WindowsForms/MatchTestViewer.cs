using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using AudiologyTest.Viewer.WindowsForms;
using QuareVel.Match.PersistenceLayer;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.Properties;

namespace QuareVel.Match.Viewer.WindowsForms
{
    /// <summary>
    /// Viewer of a <see cref="MatchTestInformation"/> (the 'Match-The-Image-Test'): its result
    /// texts, the progress of the presentation levels, the psychometric function and the table of
    /// the items, the device information and the comments of the test. The charts, the table and
    /// the texts are made by static helpers that the detail reports call as well.
    /// </summary>
    [ToolboxItem(false)]
    public sealed class MatchTestViewer : TestDetailViewerBase
    {
        #region Nested types

        /// <summary>
        /// The texts of a Match result that <see cref="GenerateFormatedResultText"/> makes.
        /// </summary>
        public enum MatchTextMode
        {
            /// <summary>The language of the test material.</summary>
            language,

            /// <summary>The caption of the threshold value: the level of a fixed mode test, else the threshold.</summary>
            threshLabel,

            /// <summary>The level of a fixed mode test, else the threshold found.</summary>
            threshold,

            /// <summary>The intelligibility of a fixed mode test; empty for an adaptive one.</summary>
            intelligibility
        }

        #endregion

        #region Fields

        /// <summary>
        /// The level that <see cref="MatchTestInformation.LevelList"/> gives for an item without one.
        /// </summary>
        private const double NoLevel = -100;

        private readonly TestViewModel<MatchTestInformation, IMatchContext> _viewModel;
        private readonly TestSettingViewer _testSettingViewer;
        private readonly global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer.TestCommentViewer _testCommentViewer;

        private DevExpress.XtraTab.XtraTabControl testInformation;
        private DevExpress.XtraTab.XtraTabPage tabTestResult;
        private DevExpress.XtraTab.XtraTabPage tabDeviceInformation;
        private DevExpress.XtraTab.XtraTabPage tabComments;
        private DevExpress.XtraEditors.LabelControl testResultHeader;
        private System.Windows.Forms.Panel resultPanel;
        private DevExpress.XtraEditors.LabelControl languageLabel;
        private DevExpress.XtraEditors.LabelControl languageValue;
        private DevExpress.XtraEditors.LabelControl thresholdLabel;
        private DevExpress.XtraEditors.LabelControl thresholdValue;
        private DevExpress.XtraEditors.LabelControl intelligibilityLabel;
        private DevExpress.XtraEditors.LabelControl intelligibilityValue;
        private DevExpress.XtraEditors.LabelControl scoreLabel;
        private DevExpress.XtraEditors.LabelControl scoreValue;
        private Chart progressChart;
        private Chart psychometricChart;
        private DataGridView itemTable;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MatchTestViewer"/> class.
        /// </summary>
        public MatchTestViewer()
        {
            InitializeComponent();

            _testSettingViewer = new TestSettingViewer { Dock = DockStyle.Fill };
            tabDeviceInformation.Controls.Add(_testSettingViewer);
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MatchTestViewer"/> class for the test of
        /// <paramref name="viewModel"/>, which must be a Match test view model.
        /// </summary>
        public MatchTestViewer(ITestViewModel viewModel)
            : this()
        {
            Contract.Requires<ArgumentNullException>(viewModel != null);
            Contract.Requires<InvalidOperationException>(viewModel is TestViewModel<MatchTestInformation, IMatchContext>);

            _viewModel = (TestViewModel<MatchTestInformation, IMatchContext>)viewModel;
            _viewModel.PropertyChanged += OnTestViewModelPropertyChanged;
            _testCommentViewer = new global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer.TestCommentViewer(_viewModel) { Dock = DockStyle.Fill };
            tabComments.Controls.Add(_testCommentViewer);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Draws the presentation level of each item in the order of the test (the signal-to-noise
        /// ratio in a test with noise), green where the image clicked was the item, red where it
        /// was not, and the threshold found as a line.
        /// </summary>
        public static void GenerateProgressChart(MatchTestInformation info, Chart chart)
        {
            chart.Series.Clear();
            var items = GetItems(info);
            var area = chart.ChartAreas[0];
            area.AxisX.Title = PathTestResources.Common_ItemNumber;
            area.AxisY.Title = GetLevelTitle(info);
            area.AxisX.Minimum = 1;
            area.AxisX.Maximum = Math.Max(items.Length, 2);

            var progress = chart.Series.Add("Progress");
            progress.ChartType = SeriesChartType.Line;
            progress.Color = Color.Gray;
            progress.IsVisibleInLegend = false;
            foreach (var item in items.Where(i => i.Level != NoLevel))
            {
                var point = progress.Points[progress.Points.AddXY(item.Number, GetTestedLevel(info, item.Level))];
                point.MarkerStyle = MarkerStyle.Circle;
                point.MarkerSize = 7;
                point.MarkerColor = item.IsCorrect ? Color.Green : Color.Red;
            }

            // A fixed mode test has no threshold (NaN): no line.
            if (!double.IsNaN(info.TestedThreshold) && items.Length > 0)
            {
                AddThresholdLine(chart, 1, info.TestedThreshold, area.AxisX.Maximum, info.TestedThreshold);
            }
        }

        /// <summary>
        /// Draws the psychometric function: the intelligibility (the share of items answered
        /// with the right image) at each level presented, and the threshold found as a line.
        /// <paramref name="fontSize"/> is the size of the title and the axis texts.
        /// </summary>
        public static void GeneratePsychometricFunctionChart(MatchTestInformation info, Chart chart, float fontSize)
        {
            chart.Series.Clear();
            chart.Titles.Clear();
            var font = new Font("Microsoft Sans Serif", fontSize);
            chart.Titles.Add(PathTestResources.Common_PsychometricFunction).Font = font;
            var area = chart.ChartAreas[0];
            area.AxisX.Title = GetLevelTitle(info);
            area.AxisY.Title = PathTestResources.MatchTestVieweCommon_IntelligibilityInPercent;
            area.AxisX.TitleFont = area.AxisY.TitleFont = area.AxisX.LabelStyle.Font = area.AxisY.LabelStyle.Font = font;
            area.AxisY.Minimum = 0;
            area.AxisY.Maximum = 100;

            var function = chart.Series.Add("Intelligibility");
            function.ChartType = SeriesChartType.Line;
            function.Color = Color.Green;
            function.MarkerStyle = MarkerStyle.Circle;
            function.MarkerSize = 7;
            function.IsVisibleInLegend = false;
            foreach (var level in GetItems(info).Where(i => i.Level != NoLevel).GroupBy(i => GetTestedLevel(info, i.Level)).OrderBy(g => g.Key))
            {
                function.Points.AddXY(level.Key, 100.0 * level.Count(i => i.IsCorrect) / level.Count());
            }

            if (!double.IsNaN(info.TestedThreshold))
            {
                AddThresholdLine(chart, info.TestedThreshold, 0, info.TestedThreshold, 100);
            }
        }

        /// <summary>
        /// Fills <paramref name="table"/> with one row an item: its number, the image to find, the
        /// image clicked, the level and the response time.
        /// </summary>
        public static void GenerateInfoTable(MatchTestInformation info, DataGridView table)
        {
            table.AllowUserToAddRows = false;
            table.Rows.Clear();
            table.Columns.Clear();
            table.Columns.Add("number", PathTestResources.Common_ItemNumber);
            table.Columns.Add("testItem", PathTestResources.MatchTest_InfoTable_Test_item);
            table.Columns.Add("clickedItem", "Clicked Item");
            table.Columns.Add("level", GetLevelTitle(info));
            table.Columns.Add("responseTime", PathTestResources.Common_ResponseTimeInSeconds);
            var reactionTimes = info.ReactionTimeList ?? new uint[0];
            foreach (var item in GetItems(info))
            {
                // The reaction times are stored in milliseconds.
                table.Rows.Add(
                    item.Number,
                    item.TestItem,
                    item.ClickedItem,
                    item.Level == NoLevel ? "--" : GetTestedLevel(info, item.Level).ToString("0.#"),
                    item.Number <= reactionTimes.Length ? (reactionTimes[item.Number - 1] / 1000.0).ToString("0.00") : "--");
            }
        }

        /// <summary>
        /// The text of the result that <paramref name="mode"/> names.
        /// </summary>
        public static string GenerateFormatedResultText(MatchTestInformation info, MatchTextMode mode)
        {
            switch (mode)
            {
                case MatchTextMode.language:
                    return GetLanguage(info.LanguageId);
                case MatchTextMode.threshLabel:
                    return info.IsFixedModeTest ? PathTestResources.Common_Level_Caption : PathTestResources.Common_Threshold_Caption;
                case MatchTextMode.threshold:
                    // A fixed mode test presents all items at one level, that of its first item.
                    var levels = info.LevelList;
                    var value = !info.IsFixedModeTest ? info.TestedThreshold
                        : levels != null && levels.Length > 0 && levels[0] != NoLevel ? GetTestedLevel(info, levels[0]) : double.NaN;
                    return double.IsNaN(value) ? "--" : GlobalTestHelper.FormatUnit(Math.Round(value, 1), info.IsNoiseModeTest ? "dB SNR" : PathTestResources.Common_DbSpl);
                case MatchTextMode.intelligibility:
                    if (!info.IsFixedModeTest)
                    {
                        return string.Empty;
                    }

                    return info.TotalItems > 0 && info.CorrectItems != null
                        ? string.Format("{0:0} %", 100.0 * info.CorrectItems.Value / info.TotalItems.Value)
                        : "--";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The name of the language whose two-character code <paramref name="languageId"/> packs,
        /// as the instrument codes it for its speech tests (0x6465 is "de"); the code itself for a
        /// language not listed.
        /// </summary>
        private static string GetLanguage(int? languageId)
        {
            switch (languageId)
            {
                case null:
                    return "--";
                case 0x6465:
                    return PathTestResources.SunTestInformation_TestLanguage_German;
                case 0x6974:
                    return PathTestResources.SunTestInformation_TestLanguage_Italian;
                case 0x616D:
                    return PathTestResources.SunTestInformation_TestLanguage_English_US;
                case 0x6672:
                    return PathTestResources.SunTestInformation_TestLanguage_French;
                case 0x6573:
                    return PathTestResources.SunTestInformation_TestLanguage_Spanish;
                case 0x7275:
                    return PathTestResources.SunTestInformation_TestLanguage_Russian;
                case 0x6869:
                    return PathTestResources.SunTestInformation_TestLanguage_Hindi;
                default:
                    return new string(new[] { (char)((languageId.Value >> 8) & 0xFF), (char)(languageId.Value & 0xFF) });
            }
        }

        /// <summary>
        /// Adds the threshold found as a dashed blue line from (<paramref name="x1"/>, <paramref name="y1"/>)
        /// to (<paramref name="x2"/>, <paramref name="y2"/>).
        /// </summary>
        private static void AddThresholdLine(Chart chart, double x1, double y1, double x2, double y2)
        {
            var threshold = chart.Series.Add("Threshold");
            threshold.ChartType = SeriesChartType.Line;
            threshold.Color = Color.Blue;
            threshold.BorderDashStyle = ChartDashStyle.Dash;
            threshold.IsVisibleInLegend = false;
            threshold.Points.AddXY(x1, y1);
            threshold.Points.AddXY(x2, y2);
        }

        /// <summary>
        /// The level of a test with noise is shown as the signal-to-noise ratio to its noise of
        /// 65 dB, as <see cref="MatchTestInformation.TestedThreshold"/> shows the threshold.
        /// </summary>
        private static double GetTestedLevel(MatchTestInformation info, double level)
        {
            return info.IsNoiseModeTest ? level - 65.0 : level;
        }

        private static string GetLevelTitle(MatchTestInformation info)
        {
            return info.IsNoiseModeTest ? "SNR " + PathTestResources.Common_SnrDb_Brackets : PathTestResources.Common_Level;
        }

        /// <summary>
        /// The items of the test, as far as its lists of items, clicks and levels reach.
        /// </summary>
        private static MatchItem[] GetItems(MatchTestInformation info)
        {
            var testItems = info.TestItemList ?? new int[0];
            var clickedItems = info.ClickItemList2 ?? new int[0];
            var levels = info.LevelList ?? new double[0];
            return Enumerable.Range(0, Math.Min(testItems.Length, Math.Min(clickedItems.Length, levels.Length)))
                .Select(i => new MatchItem { Number = i + 1, TestItem = testItems[i], ClickedItem = clickedItems[i], Level = levels[i] })
                .ToArray();
        }

        private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a new test entity redraws the viewer.
            if (e != null && e.PropertyName == "TestEntity" && _viewModel.TestEntity != null)
            {
                UpdateTestDetails(_viewModel.TestEntity);
            }
        }

        /// <summary>
        /// Shows <paramref name="testDetail"/> in every tab.
        /// </summary>
        private void UpdateTestDetails(MatchTestInformation testDetail)
        {
            testResultHeader.Text = testDetail.AudiologyTestInformation == null
                ? testDetail.TestName
                : testDetail.AudiologyTestInformation.TestDetailName;

            languageValue.Text = GenerateFormatedResultText(testDetail, MatchTextMode.language);
            thresholdLabel.Text = GenerateFormatedResultText(testDetail, MatchTextMode.threshLabel);
            thresholdValue.Text = GenerateFormatedResultText(testDetail, MatchTextMode.threshold);
            intelligibilityLabel.Visible = intelligibilityValue.Visible = testDetail.IsFixedModeTest;
            intelligibilityValue.Text = GenerateFormatedResultText(testDetail, MatchTextMode.intelligibility);
            scoreValue.Text = string.Format("{0} / {1}", testDetail.CorrectItems, testDetail.TotalItems);

            GenerateProgressChart(testDetail, progressChart);
            GeneratePsychometricFunctionChart(testDetail, psychometricChart, 9);
            GenerateInfoTable(testDetail, itemTable);
            _testSettingViewer.ApplyTestInformation(testDetail);
        }

        #endregion

        #region Nested classes

        /// <summary>
        /// One item of a test: the image to find, the image clicked and the level presented.
        /// </summary>
        private sealed class MatchItem
        {
            public int Number { get; set; }

            public int TestItem { get; set; }

            public int ClickedItem { get; set; }

            public double Level { get; set; }

            public bool IsCorrect
            {
                get { return TestItem == ClickedItem; }
            }
        }

        #endregion

        #region Initialization Code

        /// <summary>
        /// Creates the tabs: the result with its header, texts, charts and table, the device
        /// information and the comments.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(MatchTestViewer));
            this.testInformation = new DevExpress.XtraTab.XtraTabControl();
            this.tabTestResult = new DevExpress.XtraTab.XtraTabPage();
            this.tabDeviceInformation = new DevExpress.XtraTab.XtraTabPage();
            this.tabComments = new DevExpress.XtraTab.XtraTabPage();
            this.testResultHeader = new DevExpress.XtraEditors.LabelControl();
            this.resultPanel = new System.Windows.Forms.Panel();
            this.languageLabel = new DevExpress.XtraEditors.LabelControl();
            this.languageValue = new DevExpress.XtraEditors.LabelControl();
            this.thresholdLabel = new DevExpress.XtraEditors.LabelControl();
            this.thresholdValue = new DevExpress.XtraEditors.LabelControl();
            this.intelligibilityLabel = new DevExpress.XtraEditors.LabelControl();
            this.intelligibilityValue = new DevExpress.XtraEditors.LabelControl();
            this.scoreLabel = new DevExpress.XtraEditors.LabelControl();
            this.scoreValue = new DevExpress.XtraEditors.LabelControl();
            this.progressChart = new Chart();
            this.psychometricChart = new Chart();
            this.itemTable = new DataGridView();
            ((ISupportInitialize)(this.progressChart)).BeginInit();
            ((ISupportInitialize)(this.psychometricChart)).BeginInit();
            ((ISupportInitialize)(this.itemTable)).BeginInit();
            this.testInformation.SuspendLayout();
            this.tabTestResult.SuspendLayout();
            this.resultPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // testInformation
            // 
            resources.ApplyResources(this.testInformation, "testInformation");
            this.testInformation.Name = "testInformation";
            this.testInformation.SelectedTabPage = this.tabTestResult;
            this.testInformation.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.tabTestResult, this.tabDeviceInformation, this.tabComments });
            // 
            // tabTestResult
            // 
            this.tabTestResult.Controls.Add(this.psychometricChart);
            this.tabTestResult.Controls.Add(this.progressChart);
            this.tabTestResult.Controls.Add(this.itemTable);
            this.tabTestResult.Controls.Add(this.resultPanel);
            this.tabTestResult.Controls.Add(this.testResultHeader);
            resources.ApplyResources(this.tabTestResult, "tabTestResult");
            this.tabTestResult.Name = "tabTestResult";
            // 
            // testResultHeader
            // 
            resources.ApplyResources(this.testResultHeader, "testResultHeader");
            this.testResultHeader.Name = "testResultHeader";
            // 
            // resultPanel
            // 
            this.resultPanel.Controls.AddRange(new Control[] { this.languageLabel, this.languageValue, this.thresholdLabel, this.thresholdValue, this.intelligibilityLabel, this.intelligibilityValue, this.scoreLabel, this.scoreValue });
            resources.ApplyResources(this.resultPanel, "resultPanel");
            this.resultPanel.Name = "resultPanel";
            // 
            // languageLabel
            // 
            resources.ApplyResources(this.languageLabel, "languageLabel");
            this.languageLabel.Name = "languageLabel";
            // 
            // languageValue
            // 
            resources.ApplyResources(this.languageValue, "languageValue");
            this.languageValue.Name = "languageValue";
            // 
            // thresholdLabel
            // 
            resources.ApplyResources(this.thresholdLabel, "thresholdLabel");
            this.thresholdLabel.Name = "thresholdLabel";
            // 
            // thresholdValue
            // 
            resources.ApplyResources(this.thresholdValue, "thresholdValue");
            this.thresholdValue.Name = "thresholdValue";
            // 
            // intelligibilityLabel
            // 
            resources.ApplyResources(this.intelligibilityLabel, "intelligibilityLabel");
            this.intelligibilityLabel.Name = "intelligibilityLabel";
            // 
            // intelligibilityValue
            // 
            resources.ApplyResources(this.intelligibilityValue, "intelligibilityValue");
            this.intelligibilityValue.Name = "intelligibilityValue";
            // 
            // scoreLabel
            // 
            resources.ApplyResources(this.scoreLabel, "scoreLabel");
            this.scoreLabel.Name = "scoreLabel";
            // 
            // scoreValue
            // 
            resources.ApplyResources(this.scoreValue, "scoreValue");
            this.scoreValue.Name = "scoreValue";
            // 
            // progressChart
            // 
            this.progressChart.ChartAreas.Add(new ChartArea("ChartArea1"));
            resources.ApplyResources(this.progressChart, "progressChart");
            this.progressChart.Name = "progressChart";
            // 
            // psychometricChart
            // 
            this.psychometricChart.ChartAreas.Add(new ChartArea("ChartArea1"));
            resources.ApplyResources(this.psychometricChart, "psychometricChart");
            this.psychometricChart.Name = "psychometricChart";
            // 
            // itemTable
            // 
            resources.ApplyResources(this.itemTable, "itemTable");
            this.itemTable.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.itemTable.BackgroundColor = SystemColors.Control;
            this.itemTable.Name = "itemTable";
            this.itemTable.ReadOnly = true;
            this.itemTable.RowHeadersVisible = false;
            // 
            // tabDeviceInformation
            // 
            resources.ApplyResources(this.tabDeviceInformation, "tabDeviceInformation");
            this.tabDeviceInformation.Name = "tabDeviceInformation";
            // 
            // tabComments
            // 
            resources.ApplyResources(this.tabComments, "tabComments");
            this.tabComments.Name = "tabComments";
            // 
            // MatchTestViewer
            // 
            this.Controls.Add(this.testInformation);
            resources.ApplyResources(this, "$this");
            this.Name = "MatchTestViewer";
            ((ISupportInitialize)(this.progressChart)).EndInit();
            ((ISupportInitialize)(this.psychometricChart)).EndInit();
            ((ISupportInitialize)(this.itemTable)).EndInit();
            this.testInformation.ResumeLayout(false);
            this.tabTestResult.ResumeLayout(false);
            this.resultPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
