/*
 * Displays one ASSR test in a user control whose layout comes from the designer code. It binds to
 * a typed test view model and waits for its "TestEntity" change, which rebuilds the fixed-mode
 * grid and detail grid and then refreshes the header, ear icons, tabs and settings. Clicking or
 * moving focus in the results grid maps the focused column's field name to one frequency's
 * AssrPoint on that row. That point is shown in the detail chart and vertical grid, or the detail
 * area falls back to a hint text when there is no point. Switching result tabs re-runs that focus
 * logic or resets to the hint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using AudiologyTest.Viewer.WindowsForms;
using DevExpress.Charts.Native;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraLayout.Utils;
using QuareVel.Assr.PersistenceLayer;
using QuareVel.Properties;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using QuareVel.AudiologyTest;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;

namespace QuareVel.Assr.Viewer.WindowsForms
{
    public partial class AssrTestViewer : TestDetailViewerBase
    {
        /// <summary>
        /// Set only by the view-model constructor; with the parameterless constructor it stays null
        /// and no "TestEntity" updates ever arrive.
        /// </summary>
        private readonly TestViewModel<AssrTestInformation, IAssrTestInformationContext> _viewModel;
        /// <summary>
        /// Created in every constructor, since the view-model constructor chains to the
        /// parameterless one, so UpdateTestDetails can use it without a null check.
        /// </summary>
        private readonly TestSettingViewer _testSettingViewer;
        /// <summary>
        /// Created only when the view model has the expected ASSR type; otherwise the comments tab
        /// stays empty.
        /// </summary>
        private readonly global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer.TestCommentViewer _testCommentViewer;

        public AssrTestViewer()
        {
            InitializeComponent();

            _gridViewAssr.RowCellClick += OnAssrGridViewRowCellClicked;
            _gridViewAssr.FocusedRowChanged += OnAssrGridFocusedRowChanged;
            _gridViewAssr.FocusedColumnChanged += OnAssrGridFocusedColumnChanged;

            // The vertical grid is re-fitted whenever its size changes, so columns keep matching
            // the space the layout gives it.
            _verticalGridAssrDetail.SizeChanged += OnAssrDetailGridSizeChanged;

            AssrViewHelper.InitializeAssrAdaptiveChart(_chartAssrThreshold);

            _tabControlAssrTest.SelectedPageChanging += OnAssrResultPageChanging;

            _testSettingViewer = new TestSettingViewer {Dock = DockStyle.Fill};
            _tabTestSettings.Controls.Add(_testSettingViewer);

            Dock = DockStyle.Fill;

            AutoScroll = true;

            // Makes scroll bars appear once the control is shrunk below its minimum size instead
            // of clipping the layout.
            AutoScrollMinSize = MinimumSize;

            _rightEarImage.Image = AppResources.Right_Ear;
            _leftEarImage.Image = AppResources.Left_Ear;
            // One empty context menu is shared by both ear pictures and replaces the picture
            // editor's own menu, so right-clicking the icons shows nothing to act on.
            var hiddenMenu = new ContextMenu();
            _rightEarImage.Properties.ContextMenu = hiddenMenu;
            _leftEarImage.Properties.ContextMenu = hiddenMenu;

            // For now we don't display test detail at page load. Giving to viewer a way to guide users.
            DisplayAssrDetailsHint();
        }

        public AssrTestViewer(ITestViewModel viewModel)
            : this()
        {
            // Preconditions: the view model is non-null and is the ASSR-typed TestViewModel; the
            // cast below relies on the second one.
            Contract.Requires<ArgumentNullException>(viewModel != null);
            Contract.Requires<InvalidOperationException>(viewModel is TestViewModel<AssrTestInformation, IAssrTestInformationContext>);

            _viewModel = viewModel as TestViewModel<AssrTestInformation, IAssrTestInformationContext>;
            if (_viewModel != null)
            {
                // All content loading is driven by this subscription; nothing is filled until the
                // view model raises "TestEntity".
                _viewModel.PropertyChanged += OnTestViewModelPropertyChanged;

                _testCommentViewer = new global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer.TestCommentViewer(_viewModel)
                {
                    Dock = DockStyle.Fill
                };
                _tabPageComments.Controls.Add(_testCommentViewer);
            }
        }

        private void OnAssrResultPageChanging(object sender, TabPageChangingEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Returning to the fixed-mode page re-shows details for whatever cell is still
            // focused; the focus handler reads the grid's state and ignores its arguments, so
            // nulls are passed. Any other page resets the detail area to the hint.
            if (e.Page == _pageFixedMode)
            {
                OnAssrGridFocusedColumnChanged(null, null);
            }
            else
            {
                DisplayAssrDetailsHint();
            }
        }

        private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e != null && e.PropertyName == "TestEntity")
            {
                // Grid columns and the detail grid rows are built from the entity first, then
                // UpdateTestDetails fills data and chooses tabs.
                AssrViewHelper.InitializeAssrFixedModeGrid(_gridControlAssrTest, _gridViewAssr, _viewModel.TestEntity);
                AssrViewHelper.InitializeAssrDetailGrid(_verticalGridAssrDetail, _viewModel.TestEntity);
                UpdateTestDetails(_viewModel.TestEntity);
            }
        }

        private void OnAssrGridViewRowCellClicked(object sender, RowCellClickEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // A click passes the clicked cell directly, which can differ from the focused cell at
            // the moment the event fires.
            DisplayAssrSingleTestDetails(e.RowHandle, e.Column);
        }

        private void OnAssrGridFocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
        {
            if (_gridViewAssr == null)
            {
                return;
            }

            // Both row and column are read from the view, because a column-change event carries no
            // row.
            var focusedRowHandle = _gridViewAssr.FocusedRowHandle;
            var focusedColumn = _gridViewAssr.FocusedColumn;

            DisplayAssrSingleTestDetails(focusedRowHandle, focusedColumn);
        }

        private void OnAssrGridFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (_gridViewAssr == null)
            {
                return;
            }

            // The row comes from the event, because it is the new focused row.
            var focusedRowHandle = e.FocusedRowHandle;
            var focusedColumn = _gridViewAssr.FocusedColumn;

            DisplayAssrSingleTestDetails(focusedRowHandle, focusedColumn);
        }

        private void DisplayAssrSingleTestDetails(int rowHandle, GridColumn column)
        {
            // int.MinValue is the grid's invalid row handle; with no row or no column there is
            // nothing to look up, and the current detail display is left as it is.
            if (rowHandle == int.MinValue || column == null)
            {
                return;
            }

            // Rows that are not AssrResultRow, such as group rows, give null here and also leave
            // the display unchanged.
            var assrResultRow = _gridViewAssr.GetRow(rowHandle) as AssrResultRow;
            if (assrResultRow != null && column != null)
            {
                AssrPoint assrPoint = null;

                // Column field names are matched case-insensitively to pick the AssrPoint property
                // of the same frequency; for example, focusing the "AssrTestResult1000Hz" column
                // shows AssrPoint1000Hz. Any other column, or an empty cell, leaves assrPoint null
                // and shows the hint.
                if (string.Compare(column.FieldName, "AssrTestResult250Hz", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    assrPoint = assrResultRow.AssrPoint250Hz;
                }
                else if (string.Compare(column.FieldName, "AssrTestResult500Hz", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    assrPoint = assrResultRow.AssrPoint500Hz;
                }
                else if (string.Compare(column.FieldName, "AssrTestResult1000Hz", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    assrPoint = assrResultRow.AssrPoint1000Hz;
                }
                else if (string.Compare(column.FieldName, "AssrTestResult1500Hz", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    assrPoint = assrResultRow.AssrPoint1500Hz;
                }
                else if (string.Compare(column.FieldName, "AssrTestResult2000Hz", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    assrPoint = assrResultRow.AssrPoint2000Hz;
                }
                else if (string.Compare(column.FieldName, "AssrTestResult3000Hz", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    assrPoint = assrResultRow.AssrPoint3000Hz;
                }
                else if (string.Compare(column.FieldName, "AssrTestResult4000Hz", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    assrPoint = assrResultRow.AssrPoint4000Hz;
                }
                else if (string.Compare(column.FieldName, "AssrTestResult6000Hz", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    assrPoint = assrResultRow.AssrPoint6000Hz;
                }
                else if (string.Compare(column.FieldName, "AssrTestResult8000Hz", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    assrPoint = assrResultRow.AssrPoint8000Hz;
                }

                if (assrPoint != null)
                {
                    ShowAssrDetails(assrResultRow.AssrTestInformation, assrPoint);
                }
                else
                {
                    DisplayAssrDetailsHint();
                }
            }
        }

        private void UpdateTestDetails(AssrTestInformation testInformation)
        {
            // A null entity is an unexpected state in debug builds; in release it is ignored and
            // the view keeps its previous content.
            Debug.Assert(testInformation != null, "Empty ASSR test");
            if (testInformation == null)
            {
                return;
            }

            try
            {
                // Layout is suspended while many visibility and text changes are made, and resumed
                // in finally so an exception cannot leave it suspended.
                SuspendLayout();

                // Each ear icon is shown only if the test covers that side, so a two-sided test
                // shows both.
                DevExpressLayoutHelper.Instance.SetVisible(_rightEarImage, TestHelper.IsRightSide(testInformation));
                DevExpressLayoutHelper.Instance.SetVisible(_leftEarImage, TestHelper.IsLeftSide(testInformation));

                // The header is reset to the bare test name and no icon first, so a result line
                // from an earlier test never remains.
                testResultHeader.Text = testInformation.TestName;
                testResultHeader.Appearance.Image = null;

                // Adaptive test chars
                _pageAssrThresholdChart.PageVisible = testInformation.IsAssrAdaptiveTest;

                // Quick ASSR
                bool isQuickAssr = testInformation?.IsQuickAssr ?? false;
                // For a quick ASSR with a result, a second header line is appended: Pass and Refer
                // get their own text and icon, and any other value is shown as incomplete.
                int? testResult = testInformation?.TestResult;

                if (isQuickAssr && testResult.HasValue)
                {
                    testResultHeader.Text += Environment.NewLine;

                    if (testResult.HasValue)
                    {
                        switch (testResult.Value)
                        {
                            case (int)AudiologyTestResult.Pass:
                                testResultHeader.Text += AppResources.QuareVel__AudiologyTest__AudiologyTestResult__DiagnosticValidResponse;
                                testResultHeader.Appearance.Image = AppResources.PATH_TestPass;
                                break;
                            case (int)AudiologyTestResult.Refer:
                                testResultHeader.Text += AppResources.QuareVel__AudiologyTest__AudiologyTestResult__DiagnosticInvalidResponse;
                                testResultHeader.Appearance.Image = AppResources.PATH_TestRefer;
                                break;
                            default:
                                testResultHeader.Text += PathTestResources.QuareVel__TeoaeQuick__TeoaeQuickTestResult__IncompleteResponse;
                                testResultHeader.Appearance.Image = AppResources.PATH_TestUnknownResult;
                                break;
                        }
                    }
                }

                // Test results
                AssrViewHelper.UpdateTestResultsGrid(_gridControlAssrTest, _gridViewAssr, testInformation);

                // Document Tab selection. Navigate user to a preferred results view.
                if (testInformation.IsAssrAdaptiveTest)
                {
                    // In adaptive mode the fixed-mode tab is renamed and the threshold chart is
                    // drawn for both ears. The chart page is then selected, because it is visible
                    // only for adaptive tests.
                    _pageFixedMode.Text = PathTestResources.Assr_AdaptiveMode;
                    AssrViewHelper.UpdateAssrThresholdChart(testInformation, _chartAssrThreshold, DeviceEarCode.BothEars);
                    _tabControlAssrTest.SelectedTabPage = _pageAssrThresholdChart;
                }
                else
                {
                    // Non-adaptive tests keep the threshold page hidden, so the fixed-mode page is
                    // selected explicitly.
                    _pageFixedMode.Text = PathTestResources.Assr_FixedMode;
                    _tabControlAssrTest.SelectedTabPage = _pageFixedMode;
                }

                // Test setting
                _testSettingViewer.ApplyTestInformation(testInformation);
            }
            finally
            {
                ResumeLayout();
            }
        }

        private void DisplayAssrDetailsHint()
        {
            // The hint hides both the chart and the grid and uses the title label for the guidance
            // text, so only the label remains in the detail tab.
            _labelAssrDetailTitle.Text = PathTestResources.AssrViewer_DisplayDetails;
            _layoutChartAssrDetail.Visibility = LayoutVisibility.Never;
            _layoutGridAssrDetails.Visibility = LayoutVisibility.Never;
        }

        private void ShowAssrDetails(AssrTestInformation assrTestInformation, AssrPoint assrPoint)
        {
            // Both items are made visible again, reversing DisplayAssrDetailsHint.
            _layoutChartAssrDetail.Visibility = LayoutVisibility.Always;
            _layoutGridAssrDetails.Visibility = LayoutVisibility.Always;

            // The point's Fmod is divided by 100 before it is formatted into the detail title.
            var fm = assrPoint.Fmod/100;
            _labelAssrDetailTitle.Text = string.Format(
                AppResources.AssrTestViewer_ShowAssrDetails_Title, fm);

            // Data grid

            _verticalGridAssrDetail.DataSource = new List<AssrPoint> {assrPoint};
            // The vertical grid is bound to a one-element list, so it shows exactly this point as
            // a single record, then fitted to its content.
            _verticalGridAssrDetail.BestFit();

            // Chart
            AssrViewHelper.UpdateAssrDetailChart(_chartAssrDetail, assrTestInformation.AssrSetting, assrPoint);
        }

        private void OnAssrDetailGridSizeChanged(object sender, EventArgs e)
        {
            // Reads the grid from sender, so this handler works for any VGridControl it is
            // attached to, not only _verticalGridAssrDetail.
            var vGrid = sender as DevExpress.XtraVerticalGrid.VGridControl;
            if (vGrid != null)
            {
                vGrid.BestFit();
            }
        }
    }
}
