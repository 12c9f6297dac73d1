/*
 * Shows one tinnitus test in three tabs: a result tab with a header, the tinnitus chart and a
 * result table, a device-information tab, and a comments tab. The parameterless constructor builds
 * the tabs, places the settings viewer and registers the tinnitus images on the chart. The
 * view-model constructor chains to it, casts and subscribes to the view model, and adds the
 * comment viewer. Each non-null TestEntity then refreshes the header, the chart, the table and the
 * settings tab from that one entity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using AudiologyTest.Viewer.WindowsForms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.Tinnitus.PersistenceLayer;

namespace QuareVel.Tinnitus.Viewer.WindowsForms
{
    /// <summary>
    /// Viewer of a <see cref="TinnitusTestInformation"/>: the tinnitus marks in the audiogram and
    /// their table, the device information and the comments of the test.
    /// </summary>
    [ToolboxItem(false)]
    public sealed class TinnitusTestViewer : TestDetailViewerBase
    {
        #region Fields

        /// <summary>
        /// Null when only the parameterless constructor has run; in that case nothing subscribes to
        /// changes and the tabs stay empty.
        /// </summary>
        private readonly TestViewModel<TinnitusTestInformation, ITinnitusTestInformationContext> _viewModel;
        private readonly TestSettingViewer _testSettingViewer;
        private readonly global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer.TestCommentViewer _testCommentViewer;

        private DevExpress.XtraTab.XtraTabControl testInformation;
        private DevExpress.XtraTab.XtraTabPage tabTestResult;
        private DevExpress.XtraTab.XtraTabPage tabDeviceInformation;
        private DevExpress.XtraTab.XtraTabPage tabComments;
        private DevExpress.XtraEditors.LabelControl testResultHeader;
        private System.Windows.Forms.DataVisualization.Charting.Chart tinnitusChart;
        private GridControl resultTable;
        private BandedGridView resultTableView;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TinnitusTestViewer"/> class.
        /// </summary>
        public TinnitusTestViewer()
        {
            InitializeComponent();

            // Created in the parameterless constructor so the device-information tab always has
            // its viewer.
            _testSettingViewer = new TestSettingViewer { Dock = DockStyle.Fill };
            tabDeviceInformation.Controls.Add(_testSettingViewer);
            Dock = DockStyle.Fill;
            // Images are registered before any entity arrives, so chart updates can refer to them.
            TinnitusViewerHelper.AddTinnitusImagesToChart(tinnitusChart);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TinnitusTestViewer"/> class for the test
        /// of <paramref name="viewModel"/>, which must be a tinnitus test view model.
        /// </summary>
        public TinnitusTestViewer(ITestViewModel viewModel)
            : this()
        {
            Contract.Requires<ArgumentNullException>(viewModel != null);
            // This contract guarantees the exact generic type, so the direct cast that follows
            // cannot fail once it passes.
            Contract.Requires<InvalidOperationException>(viewModel is TestViewModel<TinnitusTestInformation, ITinnitusTestInformationContext>);

            _viewModel = (TestViewModel<TinnitusTestInformation, ITinnitusTestInformationContext>)viewModel;
            _viewModel.PropertyChanged += OnTestViewModelPropertyChanged;
            // Needs the view model, so it exists only when the view-model constructor is used.
            _testCommentViewer = new global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer.TestCommentViewer(_viewModel) { Dock = DockStyle.Fill };
            tabComments.Controls.Add(_testCommentViewer);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The literal "TestEntity" must match the view model's property name; any other property
        /// is ignored.
        /// </summary>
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
        private void UpdateTestDetails(TinnitusTestInformation testDetail)
        {
            // The detail name is preferred, and TestName is used only when
            // AudiologyTestInformation is null.
            testResultHeader.Text = testDetail.AudiologyTestInformation == null
                ? testDetail.TestName
                : testDetail.AudiologyTestInformation.TestDetailName;

            TinnitusViewerHelper.UpdateTinnitusChart(testDetail, tinnitusChart);
            // The table helper takes a list, so the one entity is wrapped in a single-item list.
            TinnitusViewerHelper.UpdateAudioResultTable(resultTable, resultTableView, new List<TinnitusTestInformation> { testDetail });
            // The settings tab is filled last, from the same entity as the chart and the table.
            _testSettingViewer.ApplyTestInformation(testDetail);
        }

        #endregion

        #region Initialization Code

        /// <summary>
        /// Creates the tabs: the result with its header, chart and table, the device information
        /// and the comments.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(TinnitusTestViewer));
            this.testInformation = new DevExpress.XtraTab.XtraTabControl();
            this.tabTestResult = new DevExpress.XtraTab.XtraTabPage();
            this.tabDeviceInformation = new DevExpress.XtraTab.XtraTabPage();
            this.tabComments = new DevExpress.XtraTab.XtraTabPage();
            this.testResultHeader = new DevExpress.XtraEditors.LabelControl();
            this.tinnitusChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.resultTable = new GridControl();
            this.resultTableView = new BandedGridView();
            this.testInformation.SuspendLayout();
            this.tabTestResult.SuspendLayout();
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
            this.tabTestResult.Controls.Add(this.tinnitusChart);
            this.tabTestResult.Controls.Add(this.resultTable);
            this.tabTestResult.Controls.Add(this.testResultHeader);
            resources.ApplyResources(this.tabTestResult, "tabTestResult");
            this.tabTestResult.Name = "tabTestResult";
            // 
            // testResultHeader
            // 
            resources.ApplyResources(this.testResultHeader, "testResultHeader");
            this.testResultHeader.Name = "testResultHeader";
            // 
            // tinnitusChart
            // 
            resources.ApplyResources(this.tinnitusChart, "tinnitusChart");
            this.tinnitusChart.Name = "tinnitusChart";
            // 
            // resultTable
            // 
            resources.ApplyResources(this.resultTable, "resultTable");
            this.resultTable.MainView = this.resultTableView;
            this.resultTable.Name = "resultTable";
            this.resultTable.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.resultTableView });
            // 
            // resultTableView
            // 
            this.resultTableView.GridControl = this.resultTable;
            this.resultTableView.Name = "resultTableView";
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
            // TinnitusTestViewer
            // 
            this.Controls.Add(this.testInformation);
            resources.ApplyResources(this, "$this");
            this.Name = "TinnitusTestViewer";
            this.testInformation.ResumeLayout(false);
            this.tabTestResult.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
