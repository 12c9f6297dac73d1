using AudiologyTest.Viewer.WindowsForms;
using AudiologyTest.Viewer.WindowsForms.DpGramView;
using AudiologyTest.Viewer.WindowsForms.DpIoFunctionView;
using AudiologyTest.Viewer.WindowsForms.TestCommentViewer;
using QuareVel.DpoaeDiagnostic;
using QuareVel.DpoaeThreshold.PersistenceLayer;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.Properties;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Windows.Forms;

namespace QuareVel.DpoaeThreshold.Viewer.WindowsForms
{
    /// <summary>
    /// Viewer for DpoaeThreshold Test
    /// </summary>
    [ToolboxItem(false)]
    public sealed partial class DpoaeThresholdTestViewer : TestDetailViewerBase
    {
        #region Members

        private readonly TestViewModel<DpoaeThresholdTestInformation, IDpoaeThresholdContext> _viewModel = null;

        // controls
        private readonly TestCommentViewer _testCommentViewer = null;
        private readonly DpIoFunctionsViewer _dpIoFunctionsViewer = null;
        private readonly DpGramViewer _dpGramViewer = null;
        private readonly TestSettingViewer _testSettingViewer = null;

        #endregion

        #region Constructors


        /// <summary>
        /// Initializes a new instance of the <see cref="DpoaeThresholdTestViewer"/> class.
        /// </summary>
        public DpoaeThresholdTestViewer()
        {
            InitializeComponent();

            // add viewers to the tab control ...

            //dpGram
            _dpGramViewer = new DpGramViewer { Dock = DockStyle.Fill };
            tabDpGram.Controls.Add(_dpGramViewer);

            //dpIoFunctions
            _dpIoFunctionsViewer = new DpIoFunctionsViewer { Dock = DockStyle.Fill };
            tabDpIoFunctions.Controls.Add(_dpIoFunctionsViewer);

            //test settings
            _testSettingViewer = new TestSettingViewer { Dock = DockStyle.Fill };
            tabTestSettings.Controls.Add(_testSettingViewer);
                 
            // set control properties.
            Dock = DockStyle.Fill;
            // AutoScrollMinSize equal to MinimumSize makes scroll bars appear once the host
            // shrinks the viewer below its minimum size.
            AutoScroll = true;
            AutoScrollMinSize = MinimumSize;

            // ------------------- init ear images ---------------
            _rightEarImage.Image = AppResources.Right_Ear;
            _leftEarImage.Image = AppResources.Left_Ear;

            // disable context menu "Export Image"
            var contextMenu = new ContextMenu();
            // One empty menu is shared by both ear images and replaces the default image menu,
            // which removes the image export entry.
            _rightEarImage.Properties.ContextMenu = contextMenu;
            _leftEarImage.Properties.ContextMenu = contextMenu;

            // add images (frequency labels) to the chart
            DpoaeThresholdChartHelper.AddImagesToChart(chart1);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DpoaeThresholdTestViewer"/> class.
        /// </summary>
        /// <param name="viewModel">View model.</param>
        public DpoaeThresholdTestViewer(ITestViewModel viewModel) : this()
        {
            Contract.Requires<ArgumentNullException>(viewModel != null, @"viewModel != null");
            // The cast below relies on this contract; if contracts are not enforced at runtime, a
            // mismatched view model leaves _viewModel null and the guarded block is skipped.
            Contract.Requires<InvalidOperationException>(viewModel is TestViewModel<DpoaeThresholdTestInformation, IDpoaeThresholdContext>,
                                                         @"viewModel is TestViewModel<DpoaeThresholdTestInformation, IDpoaeThresholdContext>");

            // init test viewer.
            _viewModel = viewModel as TestViewModel<DpoaeThresholdTestInformation, IDpoaeThresholdContext>;

            if (_viewModel != null)
            {
                // The handler stays subscribed for the lifetime of the view model, so the view
                // model holds a reference to this viewer.
                _viewModel.PropertyChanged += OnTestViewModelPropertyChanged;

                // create and add the comment tab page
                _testCommentViewer = new TestCommentViewer(_viewModel) { Dock = DockStyle.Fill };
                // The comment tab is filled only here, because TestCommentViewer needs the view
                // model; the parameterless constructor leaves that tab empty.
                tabComments.Controls.Add(_testCommentViewer);
            }
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Callback of the ViewModel for every changed property - here
        /// we're interested in the TestEntity
        /// </summary>
        /// <param name="s">sending object</param>
        /// <param name="e">PropertyChangedEventArgs</param>
        private void OnTestViewModelPropertyChanged(object s, PropertyChangedEventArgs e)
        {
            if (e != null)
            {
                if (e.PropertyName == "TestEntity")
                {
                    if (_viewModel != null)
                    {
                        // TestEntity can be set by the worker thread that loads the test
                        // asynchronously, and controls may only be touched on the UI thread.
                        if (this.InvokeRequired)
                        {
                            // callback needed since the event is invoked by workerthread (load test information async)
                            var callback = new OnUpdateDataCallback(UpdateTestDetails);
                            // BeginInvoke queues the update and returns at once, so the entity
                            // passed is the one current at the time of the event, not at the time
                            // of drawing.
                            this.BeginInvoke(callback, new object[] { _viewModel.TestEntity });
                        }
                        else
                        {
                            UpdateTestDetails(_viewModel.TestEntity);
                        }

                    }
                }
            }
        }


        /// <summary>
        /// Callback used to update the test details on the UI thread.
        /// </summary>
        private delegate void OnUpdateDataCallback(DpoaeThresholdTestInformation testInformation);

        /// <summary>
        /// Updates the side marker, the threshold chart, the test settings, the DP-Gram and the DP-IO functions.
        /// </summary>
        /// <param name="dpoaeThresholdTestInformation">if null: no test selected</param>
        /// <seealso cref="OnUpdateDataCallback"/>
        /// <seealso cref="_viewModel"/>
        private void UpdateTestDetails(DpoaeThresholdTestInformation dpoaeThresholdTestInformation)
        {
            // update test information ... set side marker
            DevExpressLayoutHelper.Instance.SetVisible(_rightEarImage, TestHelper.IsRightSide(dpoaeThresholdTestInformation));
            // Both markers are set every time, so a null test or an unknown side hides the marker
            // left from the previous test.
            DevExpressLayoutHelper.Instance.SetVisible(_leftEarImage, TestHelper.IsLeftSide(dpoaeThresholdTestInformation));

            //update threshold chart
            DpoaeThresholdChartHelper.UpdateDpoaeThresholdChart(dpoaeThresholdTestInformation, chart1, false);

            //update testsettings page
            _testSettingViewer.ApplyTestInformation(dpoaeThresholdTestInformation);

            //update DP-Gram and DPIO-Functions according to test information
            if (dpoaeThresholdTestInformation == null || dpoaeThresholdTestInformation.NumberOfPoints == null
                                                      || dpoaeThresholdTestInformation.NumberOfPoints <= 0)
            {
                // Single element arrays holding zero stand in for empty data, so the IO functions
                // viewer gets arrays of length one rather than null.
                int[] intReference = { 0 };
                double[] doubleReference = { 0.0f };

                // ShowWideRange is set before UpdateDpGram in both branches, so the empty gram and
                // the filled gram use the same axis range.
                _dpGramViewer.ShowWideRange = true;
                _dpGramViewer.UpdateDpGram(null, null,
                    _dpGramViewer.DpGramChart, true);

                _dpIoFunctionsViewer.UpdateDpIoFunctions(intReference, intReference, doubleReference, doubleReference, intReference);
                // The early return skips building single level results, which need a test with a
                // positive number of points.
                return;
            }

            //create dictionary with sigle level results for all frequencies
            Dictionary<int, List<DpSingleTestResult>> singleLevelResults = DpoaeHelper.GetSingleLevelResults(dpoaeThresholdTestInformation);

            //prevent index out of range exception in dpGram viewer (x-axis-scaling)
            DpoaeHelper.GetTestedFrequencies(singleLevelResults);

            //update dpGram
            _dpGramViewer.ShowWideRange = true;
            // This call depends on GetTestedFrequencies having run on the same dictionary just
            // above; the order of these two calls must stay.
            _dpGramViewer.UpdateDpGram(dpoaeThresholdTestInformation, singleLevelResults,
                _dpGramViewer.DpGramChart, true);

            //update dpIoFunctions
            _dpIoFunctionsViewer.UpdateDpIoFunctions(dpoaeThresholdTestInformation.Frequency2Elements, dpoaeThresholdTestInformation.Frequency2NominalLevelElements, dpoaeThresholdTestInformation.DpoaeElements,
                dpoaeThresholdTestInformation.NoiseElements,dpoaeThresholdTestInformation.SingleResultElements);
        }

        #endregion
    }
}
