namespace QuareVel.Tymp.Viewer.WindowsForms
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using global::AudiologyTest.Viewer.WindowsForms;
    using TestCommentViewer = global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer;
    using DevExpress.XtraGrid.Columns;
    using QuareVel.PatientManagement;
    using QuareVel.PatientManagement.ViewModel;
    using QuareVel.Properties;
    using QuareVel.Tymp.PersistenceLayer;
    using QuareVel.UserInterface.WindowsForms;
    using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;

    /// <summary>
    /// Viewer for tymp test.
    /// </summary>
    [ToolboxItem(false), SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class TympTestViewer : TestDetailViewerBase
    {
        #region members

        /// <summary>
        /// viewmodel for test, contains test information for viewer.
        /// </summary>
        private readonly TestViewModel<TympTestInformation, ITympContext> _viewModel;

        /// <summary>
        /// viewer for edit test settings.
        /// </summary>
        private readonly TestSettingViewer _testSettingViewer;

        /// <summary>
        /// viewer for edit test comments.
        /// </summary>
        private readonly TestCommentViewer.TestCommentViewer _testCommentViewer;

        /// <summary>
        /// callback for update test data.
        /// </summary>
        /// <param name="testInformation">test information instance with data for view.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private delegate void OnUpdateDataCallBack(TympTestInformation testInformation);

        #endregion members

        #region construction

        /// <summary>
        /// Initializes a new <see cref="TympTestViewer"/> instance.
        /// </summary>
        public TympTestViewer()
        {
            this.InitializeComponent();

            // The settings viewer fills the device tab and is created once; every later test is
            // applied to this same instance.
            this._testSettingViewer = new TestSettingViewer { Dock = DockStyle.Fill };
            this.tabDeviceInformation.Controls.Add(this._testSettingViewer);

            this.Dock = DockStyle.Fill;
            this.AutoScroll = true;
            // Scrolling starts once the panel is shrunk below its designed minimum size, so the
            // layout is never squeezed smaller than that.
            this.AutoScrollMinSize = this.MinimumSize;

            this._rightEarImage.Image = AppResources.Right_Ear;
            this._leftEarImage.Image = AppResources.Left_Ear;
            // One shared empty context menu replaces the picture editors' default menu, so users
            // cannot load, cut or paste the ear images.
            var contextMenu = new ContextMenu();
            this._rightEarImage.Properties.ContextMenu = contextMenu;
            this._leftEarImage.Properties.ContextMenu = contextMenu;
        }

        /// <summary>
        /// Initializes a new <see cref="TympTestViewer"/>, contains initializing for event handling.
        /// </summary>
        /// <param name="viewModel">viewmodel for viewer,containing test data.</param>
        public TympTestViewer(ITestViewModel viewModel) : this()
        {
            Contract.Requires<ArgumentNullException>(viewModel != null, "viewModel != null");
            // Only the exact generic TestViewModel type is accepted; the cast below returns null
            // for anything else, so this check is what reports a wrong view model early.
            Contract.Requires<InvalidOperationException>(viewModel is TestViewModel<TympTestInformation, ITympContext>, "viewModel is TestViewModel<TympTestInformation, ITympContext>");

            // Cast with as keeps the field null instead of throwing when the contract check is not
            // compiled in.
            this._viewModel = viewModel as TestViewModel<TympTestInformation, ITympContext>;
            if (this._viewModel != null)
            {
                this._viewModel.PropertyChanged += this.OnTestViewModelPropertyChanged;
                // The comment viewer is only created for a view model of the expected type; with
                // any other type the Comments tab stays empty and no change events are received.
                this._testCommentViewer = new TestCommentViewer.TestCommentViewer(this._viewModel) { Dock = DockStyle.Fill };
                this.tabComments.Controls.Add(this._testCommentViewer);
            }
        }

        #endregion construction

        #region EventHandling

        /// <summary>
        /// Event handling method for testviewmodel event TestModelChanged. Updates the test details if property TestModel changed.
        /// </summary>
        /// <param name="sender">sender of event.</param>
        /// <param name="e">arguments of event.</param>
        private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of TestEntity refreshes the panel; other property changes of the view
            // model are ignored.
            if (e != null && e.PropertyName == "TestEntity")
            {
                if (this._viewModel != null)
                {
                    // The field is null when a view model of the wrong type was passed, so nothing
                    // is updated then.
                    this.UpdateTestDetails(this._viewModel.TestEntity);
                }
            }
        }

        #endregion EventHandling

        #region Updating

        /// <summary>
        /// Updates the contents of the viewer with the specified test data, contains validation of test data.
        /// </summary>
        /// <param name="testInformation">information instance of test, contains test data for viewer.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void UpdateTestDetails(TympTestInformation testInformation)
        {
            // Callers must pass a non-null test; TestEntity is passed straight through from the
            // view model without a null check.
            Contract.Requires<ArgumentNullException>(testInformation != null, "testInformation != null");

            // Right Ear's symbol
            DevExpressLayoutHelper.Instance.SetVisible(this._rightEarImage, TestHelper.IsRightSide(testInformation));

            // Left Ear's symbol
            DevExpressLayoutHelper.Instance.SetVisible(this._leftEarImage, TestHelper.IsLeftSide(testInformation));

            // Test result
            this.TestResultHeader.Text = testInformation.AudiologyTestInformation == null ? 
                testInformation.TestName : testInformation.AudiologyTestInformation.TestDetailName;
            this.labelPeak.Text = TympViewerHelper.GetPeakText(testInformation);
            this.labelECV.Text = TympViewerHelper.GetEcvText(testInformation);
            var tw = TympViewerHelper.GetTympTw(testInformation);
            if (!string.IsNullOrEmpty(tw))
            {
                // The tympanic width is appended to the ear-canal volume label rather than shown
                // in its own row, and only when the helper returns a non-empty text.
                this.labelECV.Text += string.Format(" | TW: {0}", tw);
            }
            this.labelProbetone.Text = TympViewerHelper.GetProbetoneText(testInformation);
            this.labelPressure.Text = TympViewerHelper.GetPressureText(testInformation);

            // Draw chart
            TympViewerHelper.DrawTympChart(this.chart1, testInformation);

            // The device settings tab is refreshed last, after the result tab, from the same test
            // instance.
            this._testSettingViewer.ApplyTestInformation(testInformation);
        }
        #endregion Updating
    }
}
