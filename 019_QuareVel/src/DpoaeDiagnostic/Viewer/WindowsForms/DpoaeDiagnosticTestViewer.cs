/*
 * Shows one diagnostic test record in a docked, scrollable control. The constructor puts the
 * chart, DP-gram, I/O-function and settings viewers into their tab pages and sets up the grid's
 * result icons. The view-model constructor adds the comment viewer and subscribes to the view
 * model's PropertyChanged. Each TestEntity change then goes through UpdateTestDetails on the UI
 * thread, which shows or hides the ear icons, grid, splitter and tabs for the test's mode and
 * fills every viewer from the same test object.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using QuareVel.AudiologyTest;
using QuareVel.DpoaeDiagnostic.PersistenceLayer;
using QuareVel.DpoaeThreshold;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.Properties;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.DevExpress;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using AudiologyTest.Viewer.WindowsForms;
using AudiologyTest.Viewer.WindowsForms.DpChart;
using AudiologyTest.Viewer.WindowsForms.DpGramView;
using AudiologyTest.Viewer.WindowsForms.DpIoFunctionView;
using AudiologyTest.Viewer.WindowsForms.TestCommentViewer;

namespace QuareVel.DpoaeDiagnostic.Viewer.WindowsForms
{
    [ToolboxItem(false)]
    public sealed partial class DpoaeDiagnosticTestViewer : TestDetailViewerBase
    {
        /// <summary>
        /// Set only by the view-model constructor, so it stays null after the parameterless
        /// constructor; the handlers check it before use.
        /// </summary>
        private readonly TestViewModel<DpoaeDiagnosticTestInformation, IDpoaeDiagnosticTestInformationContext> _viewModel;
        private readonly TestCommentViewer _testCommentViewer;
        private readonly DpIoFunctionsViewer _dpIoFunctionsViewer;
        private readonly DpGramViewer _dpGramViewer;
        /// <summary>
        /// Each child viewer is created once here and reused for every test shown.
        /// </summary>
        private readonly DpChartViewer _dpBarChartViewer;
        private readonly TestSettingViewer _testSettingViewer;

        public DpoaeDiagnosticTestViewer()
        {
            // Must run first, because the tab pages and grid it creates are the containers and
            // editors filled below.
            InitializeComponent();
            _dpBarChartViewer = new DpChartViewer { Dock = DockStyle.Fill };
            tabDpChart.Controls.Add(_dpBarChartViewer);

            _dpGramViewer = new DpGramViewer { Dock = DockStyle.Fill };
            tabDpGram.Controls.Add(_dpGramViewer);

            _dpIoFunctionsViewer = new DpIoFunctionsViewer { Dock = DockStyle.Fill };
            tabDpIoFunctions.Controls.Add(_dpIoFunctionsViewer);

            _testSettingViewer = new TestSettingViewer { Dock = DockStyle.Fill };
            tabTestSettings.Controls.Add(_testSettingViewer);

            // Image indexes 0, 1 and 2 must match the order the images are added here, mapping
            // Pass, Refer and Empty cell values to their icons.
            var testResultImages = new ImageCollection();
            testResultImages.AddImage(AppResources.PATH_TestPass);
            testResultImages.AddImage(AppResources.PATH_TestRefer);
            testResultImages.AddImage(AppResources.PATH_TestUnknownResult);
            // Clearing the designer's items leaves exactly the three value-to-icon entries added
            // next.
            testResultImage.Items.Clear();
            testResultImage.Items.Add(new ImageComboBoxItem { ImageIndex = 0, Value = AudiologyTestResult.Pass });
            testResultImage.Items.Add(new ImageComboBoxItem { ImageIndex = 1, Value = AudiologyTestResult.Refer });
            testResultImage.Items.Add(new ImageComboBoxItem { ImageIndex = 2, Value = AudiologyTestResult.Empty });
            testResultImage.SmallImages = testResultImages;

            Dock = DockStyle.Fill;
            AutoScroll = true;
            // Scrollbars appear once the control is sized below its minimum size.
            AutoScrollMinSize = MinimumSize;

            _rightEarImage.Image = AppResources.Right_Ear;
            _leftEarImage.Image = AppResources.Left_Ear;

            // Both ear pictures share one menu that has no items, so right-clicking them shows
            // nothing.
            var menu = new ContextMenu();
            _rightEarImage.Properties.ContextMenu = menu;
            _leftEarImage.Properties.ContextMenu = menu;

            DevExpressGridViewHelper.InitializeGridView(resultGridView);
            DevExpressGridViewHelper.SetReadOnly(resultGridView);
            // Set after the helper calls, so these values win over anything the helpers set.
            resultGridView.OptionsView.ColumnAutoWidth = false;
            resultGridView.OptionsBehavior.ReadOnly = true;
            resultGridView.OptionsCustomization.AllowColumnMoving = false;
            resultGridView.OptionsCustomization.AllowGroup = false;
            resultGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so all tab viewers exist before the comment
        /// viewer is added and updates can arrive.
        /// </summary>
        public DpoaeDiagnosticTestViewer(ITestViewModel viewModel) : this()
        {
            Contract.Requires<ArgumentNullException>(viewModel != null, "viewModel != null");
            Contract.Requires<InvalidOperationException>(viewModel is TestViewModel<DpoaeDiagnosticTestInformation, IDpoaeDiagnosticTestInformationContext>,
                "viewModel is TestViewModel<DpoaeDiagnosticTestInformation, IDpoaeDiagnosticTestInformationContext>");

            // If the cast yields null, no handler is attached and no comment viewer is created, so
            // TestEntity changes never reach this control.
            _viewModel = viewModel as TestViewModel<DpoaeDiagnosticTestInformation, IDpoaeDiagnosticTestInformationContext>;
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += OnTestViewModelPropertyChanged;

                _testCommentViewer = new TestCommentViewer(_viewModel) { Dock = DockStyle.Fill };
                tabComments.Controls.Add(_testCommentViewer);
            }
        }

        /// <summary>
        /// Only a TestEntity change refreshes the view; other property names are ignored.
        /// </summary>
        private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e != null && e.PropertyName == "TestEntity")
            {
                if (_viewModel != null)
                {
                    // The event may be raised off the UI thread; BeginInvoke queues the update
                    // without waiting and passes the entity read at this moment.
                    if (InvokeRequired)
                    {
                        var cb = new OnUpdateDataCallBack(UpdateTestDetails);
                        BeginInvoke(cb, new object[] { _viewModel.TestEntity } );
                    }
                    else
                    {
                        UpdateTestDetails(_viewModel.TestEntity);
                    }
                }
            }
        }

        private delegate void OnUpdateDataCallBack(DpoaeDiagnosticTestInformation testInformation);

        private void UpdateTestDetails(DpoaeDiagnosticTestInformation dpoaeDiagnosticTestInformation)
        {
            // The ear icons are updated before the empty check, so they change even when there is
            // no data to show.
            DevExpressLayoutHelper.Instance.SetVisible(_rightEarImage, TestHelper.IsRightSide(dpoaeDiagnosticTestInformation));
            DevExpressLayoutHelper.Instance.SetVisible(_leftEarImage, TestHelper.IsLeftSide(dpoaeDiagnosticTestInformation));
            // A null test, or a NumberOfPoints of null or 0, clears the DP-gram and I/O functions,
            // applies the settings and returns before the header, grid and bar chart are touched.
            if (dpoaeDiagnosticTestInformation == null ||
               (dpoaeDiagnosticTestInformation.NumberOfPoints == null || dpoaeDiagnosticTestInformation.NumberOfPoints == 0))
            {
                _dpGramViewer.UpdateDpGram(null, null, _dpGramViewer.DpGramChart, true);
                // Each array holds one element with its default zero value.
                _dpIoFunctionsViewer.UpdateDpIoFunctions(new int[1], new int[1], new double[1], new double[1], new int[1]);
                _testSettingViewer.ApplyTestInformation(dpoaeDiagnosticTestInformation);
                return;
            }

            testResultHeader.Text = dpoaeDiagnosticTestInformation.TestName;
            // The same control is reused across tests, so both branches set every visibility
            // explicitly instead of relying on the previous test's state.
            if (dpoaeDiagnosticTestInformation.DpDiagnosticMode == DpoaeDiagnosticMode.OneLevelOneFrequency)
            {
                layoutControlItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                splitterItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                tabDpIoFunctions.PageVisible = false;
            }
            else
            {
                splitterItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                layoutControlItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                tabDpIoFunctions.PageVisible = true;
            }
            DpoaeDiagnosticUiHelper.PopulateResultGrid(resultGridView, gridControl1, dpoaeDiagnosticTestInformation, 45);

            // The bar chart's return value decides whether its tab shows, but OneLevelOneFrequency
            // mode always hides it.
            var showBarChart = _dpBarChartViewer.UpdateDpBarChart(dpoaeDiagnosticTestInformation, null, true);
            tabDpChart.PageVisible = showBarChart;
            if (dpoaeDiagnosticTestInformation.DpDiagnosticMode == DpoaeDiagnosticMode.OneLevelOneFrequency)
            {
                tabDpChart.PageVisible = false;
            }

            // The DP-gram below is drawn from these single-level results.
            var results = DpoaeHelper.GetSingleLevelResults(dpoaeDiagnosticTestInformation);
            DpoaeHelper.GetTestedFrequencies(results);
            _dpGramViewer.UpdateDpGram(dpoaeDiagnosticTestInformation, results, _dpGramViewer.DpGramChart, true);
            // Visibility was set above, so I/O functions are redrawn only outside
            // OneLevelOneFrequency mode.
            if (tabDpIoFunctions.PageVisible)
            {
                _dpIoFunctionsViewer.UpdateDpIoFunctions(dpoaeDiagnosticTestInformation.Frequency2Elements,
                    dpoaeDiagnosticTestInformation.Frequency2NominalLevelElements, dpoaeDiagnosticTestInformation.DpoaeElements,
                    dpoaeDiagnosticTestInformation.NoiseElements, dpoaeDiagnosticTestInformation.SingleResultElements);
            }
            // Both the empty path and the full path end by applying the test to the settings
            // viewer.
            _testSettingViewer.ApplyTestInformation(dpoaeDiagnosticTestInformation);
        }
    }
}
