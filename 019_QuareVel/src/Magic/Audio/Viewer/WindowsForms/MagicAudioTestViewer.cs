/*
 * Shows one MagicAudio test in three tabs: a result tab with a header and the audiogram chart, a
 * device-information tab, and a comments tab. The parameterless constructor builds the tabs,
 * places the settings viewer and registers the marker images on the chart. The view-model
 * constructor chains to it, casts and subscribes to the view model, and adds the comment viewer,
 * which therefore exists only when a view model is given. Each new TestEntity then refreshes the
 * header, the chart and the settings viewer from that entity.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using AudiologyTest.Viewer.WindowsForms;
using QuareVel.Magic.Audio.PersistenceLayer;
using QuareVel.PatientManagement.ViewModel;

namespace QuareVel.Magic.Audio.Viewer.WindowsForms
{
    /// <summary>
    /// Viewer of a <see cref="MagicAudioTestInformation"/>: the audiogram of the test, the device
    /// information and the comments of the test.
    /// </summary>
    [ToolboxItem(false)]
    public sealed class MagicAudioTestViewer : TestDetailViewerBase
    {
        #region Fields

        /// <summary>
        /// The marker images that <see cref="MagicAudioChartHelper.AddMarker"/> can assign; each is
        /// both a resource key and a chart image name.
        /// </summary>
        private static readonly string[] MarkerImageNames =
        {
            "Left_Ear_Air_Threshold", "Left_Ear_Air_Mask", "Left_Ear_Air_Mask_Not_Heard", "Left_Ear_Air_Not_Heared",
            "Right_Ear_Air_Threshold", "Right_Ear_Air_Mask", "Right_Ear_Air_Mask_Not_Heard", "Right_Ear_Air_Not_Heared",
            "Bone_Forehead", "Bone_Forehead_Not_Heard", "Left_Ear_Bone_Forehead_Mask", "Left_Ear_Bone_Forehead_Mask_Not_Heard",
            "Left_Ear_Bone_Threshold", "Left_Ear_Bone_Mastoid_Mask", "Left_Ear_Bone_Mastoid_Mask_Not_Heard", "Left_Ear_Bone_Not_Heared",
            "Right_Ear_Bone_Forehead_Mask", "Right_Ear_Bone_Forehead_Mask_Not_Heard", "Right_Ear_Bone_Threshold", "Right_Ear_Bone_Mastoid_Mask",
            "Right_Ear_Bone_Mastoid_Mask_Not_Heard", "Right_Ear_Bone_Not_Heared", "Not_Heard", "Right_Ear_Not_Heard", "Left_Ear_Not_Heard",
            "pfeil_hoch_rot", "pfeil_hoch_blau", "pfeil_hoch_sw"
        };

        /// <summary>
        /// Null when only the parameterless constructor has run; the property-change handler is
        /// attached only when this is set.
        /// </summary>
        private readonly TestViewModel<MagicAudioTestInformation, IMagicAudioContext> _viewModel;
        private readonly TestSettingViewer _testSettingViewer;
        /// <summary>
        /// Built from the view model, so it is created in the view-model constructor rather than in
        /// the parameterless one.
        /// </summary>
        private readonly global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer.TestCommentViewer _testCommentViewer;

        private DevExpress.XtraTab.XtraTabControl testInformation;
        private DevExpress.XtraTab.XtraTabPage tabTestResult;
        private DevExpress.XtraTab.XtraTabPage tabDeviceInformation;
        private DevExpress.XtraTab.XtraTabPage tabComments;
        private DevExpress.XtraEditors.LabelControl testResultHeader;
        private Chart magicAudioChart;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MagicAudioTestViewer"/> class.
        /// </summary>
        public MagicAudioTestViewer()
        {
            InitializeComponent();

            // Created in the parameterless constructor so the device-information tab is filled
            // whether or not a view model follows.
            _testSettingViewer = new TestSettingViewer { Dock = DockStyle.Fill };
            tabDeviceInformation.Controls.Add(_testSettingViewer);
            Dock = DockStyle.Fill;
            // Images are registered once, before any chart update can assign a marker image by
            // name.
            AddImagesToChart(magicAudioChart);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MagicAudioTestViewer"/> class for the test
        /// of <paramref name="viewModel"/>, which must be a MagicAudio test view model.
        /// </summary>
        public MagicAudioTestViewer(ITestViewModel viewModel)
            : this()
        {
            Contract.Requires<ArgumentNullException>(viewModel != null);
            // This contract guarantees the exact generic type, so the direct cast below cannot
            // fail after it passes.
            Contract.Requires<InvalidOperationException>(viewModel is TestViewModel<MagicAudioTestInformation, IMagicAudioContext>);

            _viewModel = (TestViewModel<MagicAudioTestInformation, IMagicAudioContext>)viewModel;
            _viewModel.PropertyChanged += OnTestViewModelPropertyChanged;
            // The comment viewer is given the same view model and is left to follow its changes
            // itself.
            _testCommentViewer = new global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer.TestCommentViewer(_viewModel) { Dock = DockStyle.Fill };
            tabComments.Controls.Add(_testCommentViewer);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Registers the marker images of the audiogram on <paramref name="chart"/>.
        /// </summary>
        internal static void AddImagesToChart(Chart chart)
        {
            // Images are added in array order, one per name; each name is both the resource lookup
            // key and the chart image name.
            foreach (var name in MarkerImageNames)
            {
                chart.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource(name));
            }
        }

        /// <summary>
        /// The property name is compared as the literal "TestEntity", so renaming that property
        /// would stop all updates. A null entity leaves the last test on screen.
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
        private void UpdateTestDetails(MagicAudioTestInformation testDetail)
        {
            // The detail name from AudiologyTestInformation is preferred, and TestName is used
            // only when that object is null.
            testResultHeader.Text = testDetail.AudiologyTestInformation == null
                ? testDetail.TestName
                : testDetail.AudiologyTestInformation.TestDetailName;

            // The chart is redrawn from the whole entity; the header above is set first, but
            // neither step depends on the other.
            MagicAudioChartHelper.UpdateMagicAudioChart(testDetail, magicAudioChart, true);
            // The settings tab is refreshed from the same entity as the chart, so all tabs show
            // one test.
            _testSettingViewer.ApplyTestInformation(testDetail);
        }

        #endregion

        #region Initialization Code

        /// <summary>
        /// Creates the tabs: the result with its header and audiogram, the device information and
        /// the comments.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(MagicAudioTestViewer));
            this.testInformation = new DevExpress.XtraTab.XtraTabControl();
            this.tabTestResult = new DevExpress.XtraTab.XtraTabPage();
            this.tabDeviceInformation = new DevExpress.XtraTab.XtraTabPage();
            this.tabComments = new DevExpress.XtraTab.XtraTabPage();
            this.testResultHeader = new DevExpress.XtraEditors.LabelControl();
            this.magicAudioChart = new Chart();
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
            this.tabTestResult.Controls.Add(this.magicAudioChart);
            this.tabTestResult.Controls.Add(this.testResultHeader);
            resources.ApplyResources(this.tabTestResult, "tabTestResult");
            this.tabTestResult.Name = "tabTestResult";
            // 
            // testResultHeader
            // 
            resources.ApplyResources(this.testResultHeader, "testResultHeader");
            this.testResultHeader.Name = "testResultHeader";
            // 
            // magicAudioChart
            // 
            this.magicAudioChart.ChartAreas.Add(new ChartArea("magicAudioChartArea"));
            resources.ApplyResources(this.magicAudioChart, "magicAudioChart");
            this.magicAudioChart.Name = "magicAudioChart";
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
            // MagicAudioTestViewer
            // 
            this.Controls.Add(this.testInformation);
            resources.ApplyResources(this, "$this");
            this.Name = "MagicAudioTestViewer";
            this.testInformation.ResumeLayout(false);
            this.tabTestResult.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
