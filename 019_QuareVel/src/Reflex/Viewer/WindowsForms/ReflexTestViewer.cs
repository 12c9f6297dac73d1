/*
 * Shows one Reflex test result in a DevExpress tabbed control, with a result tab, a
 * device-settings tab and a comments tab. The view-model constructor subscribes to the view
 * model's PropertyChanged event. When "TestEntity" changes, UpdateTestDetails refreshes the ear
 * pictures, the header, the pressure label, both trace charts and the trace tab selection, then
 * passes the test to the setting viewer. Dispose removes the subscription, and _viewModel is the
 * only state the handler and Dispose share.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows.Forms;
using AudiologyTest.Viewer.WindowsForms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.Properties;
using QuareVel.Reflex.PersistenceLayer;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;

namespace QuareVel.Reflex.Viewer.WindowsForms
{
    /// <summary>
    ///   Represents a viewer control for Reflex test.
    /// </summary>
    [ToolboxItem(false)]
    public class ReflexTestViewer : TestDetailViewerBase
    {
        private delegate void OnUpdateDataCallBack(ReflexTestInformation testInformation);

        #region Components

        /// <summary>
        /// Null when the parameterless constructor is used alone, so the control then never
        /// refreshes and has no comment viewer.
        /// </summary>
        private readonly TestViewModel<ReflexTestInformation, IReflexTestInformationContext> _viewModel;
        /// <summary>
        /// Created on every construction path; it fills the device-information tab and is handed
        /// the test at the end of each update.
        /// </summary>
        private readonly TestSettingViewer _testSettingViewer;
        /// <summary>
        /// Only created when the view model has the expected generic type, and null otherwise.
        /// </summary>
        private readonly global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer.TestCommentViewer _testCommentViewer;

        #endregion Components



        /// <summary>
        ///   Initializes a new instance of the <see cref="ReflexTestViewer" /> class.
        /// </summary>
        public ReflexTestViewer()
        {
            // Must run first, because the following lines use the tab pages, ear pictures and
            // charts that InitializeComponent creates.
            InitializeComponent();
            _testSettingViewer = new TestSettingViewer { Dock = DockStyle.Fill };
            tabDeviceInformation.Controls.Add(_testSettingViewer);

            // Prepare layout
            Dock = DockStyle.Fill;
            AutoScroll = true;
            // Scroll bars appear once the control is sized below its minimum size.
            AutoScrollMinSize = MinimumSize;

            _rightEarImage.Image = QuareVel.Properties.AppResources.Right_Ear;
            _leftEarImage.Image = QuareVel.Properties.AppResources.Left_Ear;

            // One empty menu is shared by both pictures and replaces the picture editor's own
            // context menu, so right-clicking offers no items.
            var newEmptyContextMenu = new ContextMenu();
            _rightEarImage.Properties.ContextMenu = newEmptyContextMenu;
            _leftEarImage.Properties.ContextMenu = newEmptyContextMenu;
            // Both charts are prepared once here, before any test data is drawn into them.
            ReflexViewerHelper.AddImagesToChart(chartContra);
            ReflexViewerHelper.AddImagesToChart(chartIpsi);
        }

        /// <summary>
        /// Chains to the parameterless constructor so every designer control exists before the
        /// subscription and the comment tab are set up.
        /// </summary>
        public ReflexTestViewer(ITestViewModel viewModel) : this()
        {
            Contract.Requires<ArgumentNullException>(viewModel != null);
            // Any other view model type breaks this contract; the null check below keeps an
            // unmatched type from causing a subscription.
            Contract.Requires<InvalidOperationException>(viewModel is TestViewModel<ReflexTestInformation, IReflexTestInformationContext>);

            _viewModel = viewModel as TestViewModel<ReflexTestInformation, IReflexTestInformationContext>;
            if (_viewModel != null)
            {
                // The subscription is removed in Dispose, so the view model does not keep a
                // reference to this control once it is disposed.
                _viewModel.PropertyChanged += OnTestViewModelPropertyChanged;

                _testCommentViewer = new global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer.TestCommentViewer(_viewModel) {Dock = DockStyle.Fill};
                tabComments.Controls.Add(_testCommentViewer);
            }
        }


        /// <summary>
        /// Reacts only to "TestEntity" and ignores null arguments, other property names and a
        /// missing view model.
        /// </summary>
        private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e != null && e.PropertyName == "TestEntity")
            {
                if (_viewModel != null)
                {
                    UpdateTestDetails(_viewModel.TestEntity);
                }
            }
        }

        /// <summary>
        /// Requires a non-null test, and every call overwrites all displayed fields, so calling it
        /// twice with the same test is harmless.
        /// </summary>
        private void UpdateTestDetails(ReflexTestInformation testInformation)
        {
            Contract.Requires<ArgumentNullException>(testInformation != null);

            // Select ear lateralization picture
            DevExpressLayoutHelper.Instance.SetVisible(_rightEarImage, testInformation.IsRightSide());
            DevExpressLayoutHelper.Instance.SetVisible(_leftEarImage, testInformation.IsLeftSide());

            // Display test result header
            TestResultHeader.Text = testInformation.AudiologyTestInformation == null
                ? testInformation.TestName
                : testInformation.AudiologyTestInformation.TestDetailName;

            //Update Labels
            labelPressure.Text = ReflexViewerHelper.GetPressureText(testInformation);
              

            // The same test is drawn into both charts; only the third argument differs, false for
            // the ipsilateral chart and true for the contralateral one.
            ReflexViewerHelper.DrawChartsSubplots(testInformation, chartIpsi, false, false);
            ReflexViewerHelper.DrawChartsSubplots(testInformation, chartContra, true, false);

            // Tab selection (show the only available tab)
            var contraTraces = testInformation.ReflexTraceList.Count(reflexTrace => reflexTrace.isContralateral);
            // Every trace not flagged contralateral counts as ipsilateral. For example, 5 traces
            // with 3 contralateral give contra 3 and ipsi 2, so the contra tab is selected. A 2
            // and 2 tie selects the ipsi tab.
            var ipsiTraces = testInformation.ReflexTraceList.Count - contraTraces;
            tracesTab.SelectedTabPage = contraTraces > ipsiTraces ? tabContra : tabIpsi;

            // A page with no traces is hidden. With an empty trace list both counts are 0, so both
            // pages are hidden and the ipsi tab is left selected.
            tabIpsi.PageVisible = ipsiTraces > 0;
            tabContra.PageVisible = contraTraces > 0;

            //Put test setting information in the setting viewer
            _testSettingViewer.ApplyTestInformation(testInformation);
        }

        /// <summary>
        /// Unsubscribing first means a view model that outlives this control no longer calls into
        /// it after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _viewModel != null)
            {
                _viewModel.PropertyChanged -= OnTestViewModelPropertyChanged;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Initialization Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuareVel.Reflex.Viewer.WindowsForms.ReflexTestViewer));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState1 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState2 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            this.TestLayout = new DevExpress.XtraLayout.LayoutControl();
            this.tracesTab = new DevExpress.XtraTab.XtraTabControl();
            this.tabIpsi = new DevExpress.XtraTab.XtraTabPage();
            this.chartIpsi = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabContra = new DevExpress.XtraTab.XtraTabPage();
            this.chartContra = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.labelPressure = new DevExpress.XtraEditors.LabelControl();
            this._leftEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.TestResultHeader = new DevExpress.XtraEditors.LabelControl();
            this._rightEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.layoutGroupTestResultViewer = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemLeftEar = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemTestResultHeader = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemRightEar = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupTestDetails = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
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
            this.level = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnFrequency8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.stateIndicatorComponent2 = new DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent();
            ((System.ComponentModel.ISupportInitialize)(this.TestLayout)).BeginInit();
            this.TestLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tracesTab)).BeginInit();
            this.tracesTab.SuspendLayout();
            this.tabIpsi.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartIpsi)).BeginInit();
            this.tabContra.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartContra)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestResultViewer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemLeftEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTestResultHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRightEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TestInformation)).BeginInit();
            this.TestInformation.SuspendLayout();
            this.tabTestResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDeviceSerial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFirmwareBuild)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTestFacility)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeSerial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeCalibrationDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateIndicatorComponent2)).BeginInit();
            this.SuspendLayout();
            // 
            // TestLayout
            // 
            this.TestLayout.AllowCustomizationMenu = false;
            this.TestLayout.Controls.Add(this.tracesTab);
            this.TestLayout.Controls.Add(this.labelPressure);
            this.TestLayout.Controls.Add(this._leftEarImage);
            this.TestLayout.Controls.Add(this.TestResultHeader);
            this.TestLayout.Controls.Add(this._rightEarImage);
            resources.ApplyResources(this.TestLayout, "TestLayout");
            this.TestLayout.Name = "TestLayout";
            this.TestLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(392, 101, 250, 350);
            this.TestLayout.OptionsView.UseDefaultDragAndDropRendering = false;
            this.TestLayout.Root = this.layoutGroupTestResultViewer;
            // 
            // tracesTab
            // 
            resources.ApplyResources(this.tracesTab, "tracesTab");
            this.tracesTab.Name = "tracesTab";
            this.tracesTab.SelectedTabPage = this.tabIpsi;
            this.tracesTab.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabIpsi,
            this.tabContra});
            // 
            // tabIpsi
            // 
            this.tabIpsi.Controls.Add(this.chartIpsi);
            resources.ApplyResources(this.tabIpsi, "tabIpsi");
            this.tabIpsi.Name = "tabIpsi";
            // 
            // chartIpsi
            // 
            chartArea1.Name = "ChartArea1";
            this.chartIpsi.ChartAreas.Add(chartArea1);
            resources.ApplyResources(this.chartIpsi, "chartIpsi");
            this.chartIpsi.Name = "chartIpsi";
            // 
            // tabContra
            // 
            this.tabContra.Controls.Add(this.chartContra);
            this.tabContra.Name = "tabContra";
            resources.ApplyResources(this.tabContra, "tabContra");
            // 
            // chartContra
            // 
            chartArea2.Name = "ChartArea1";
            this.chartContra.ChartAreas.Add(chartArea2);
            resources.ApplyResources(this.chartContra, "chartContra");
            this.chartContra.Name = "chartContra";
            // 
            // labelPressure
            // 
            resources.ApplyResources(this.labelPressure, "labelPressure");
            this.labelPressure.Name = "labelPressure";
            this.labelPressure.StyleController = this.TestLayout;
            // 
            // _leftEarImage
            // 
            resources.ApplyResources(this._leftEarImage, "_leftEarImage");
            this._leftEarImage.Name = "_leftEarImage";
            this._leftEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_leftEarImage.Properties.Appearance.BackColor")));
            this._leftEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._leftEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._leftEarImage.StyleController = this.TestLayout;
            // 
            // TestResultHeader
            // 
            this.TestResultHeader.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("TestResultHeader.Appearance.Font")));
            this.TestResultHeader.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.TestResultHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.TestResultHeader, "TestResultHeader");
            this.TestResultHeader.Name = "TestResultHeader";
            this.TestResultHeader.StyleController = this.TestLayout;
            // 
            // _rightEarImage
            // 
            resources.ApplyResources(this._rightEarImage, "_rightEarImage");
            this._rightEarImage.Name = "_rightEarImage";
            this._rightEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_rightEarImage.Properties.Appearance.BackColor")));
            this._rightEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._rightEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._rightEarImage.StyleController = this.TestLayout;
            // 
            // layoutGroupTestResultViewer
            // 
            this.layoutGroupTestResultViewer.AppearanceGroup.BackColor = ((System.Drawing.Color)(resources.GetObject("layoutGroupTestResultViewer.AppearanceGroup.BackColor")));
            this.layoutGroupTestResultViewer.AppearanceGroup.BackColor2 = ((System.Drawing.Color)(resources.GetObject("layoutGroupTestResultViewer.AppearanceGroup.BackColor2")));
            this.layoutGroupTestResultViewer.AppearanceGroup.Options.UseBackColor = true;
            resources.ApplyResources(this.layoutGroupTestResultViewer, "layoutGroupTestResultViewer");
            this.layoutGroupTestResultViewer.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutGroupTestResultViewer.GroupBordersVisible = false;
            this.layoutGroupTestResultViewer.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemLeftEar,
            this.layoutItemTestResultHeader,
            this.layoutItemRightEar,
            this.layoutGroupTestDetails,
            this.layoutControlItem15});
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
            this.layoutItemLeftEar.Size = new System.Drawing.Size(32, 30);
            this.layoutItemLeftEar.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemLeftEar.TextToControlDistance = 0;
            this.layoutItemLeftEar.TextVisible = false;
            // 
            // layoutItemTestResultHeader
            // 
            this.layoutItemTestResultHeader.Control = this.TestResultHeader;
            resources.ApplyResources(this.layoutItemTestResultHeader, "layoutItemTestResultHeader");
            this.layoutItemTestResultHeader.Location = new System.Drawing.Point(32, 0);
            this.layoutItemTestResultHeader.MaxSize = new System.Drawing.Size(0, 30);
            this.layoutItemTestResultHeader.MinSize = new System.Drawing.Size(14, 30);
            this.layoutItemTestResultHeader.Name = "layoutControlItem2";
            this.layoutItemTestResultHeader.Size = new System.Drawing.Size(265, 30);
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
            this.layoutItemRightEar.Size = new System.Drawing.Size(32, 30);
            this.layoutItemRightEar.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemRightEar.TextToControlDistance = 0;
            this.layoutItemRightEar.TextVisible = false;
            // 
            // layoutGroupTestDetails
            // 
            resources.ApplyResources(this.layoutGroupTestDetails, "layoutGroupTestDetails");
            this.layoutGroupTestDetails.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem14});
            this.layoutGroupTestDetails.Location = new System.Drawing.Point(0, 233);
            this.layoutGroupTestDetails.Name = "layoutGroupTestDetails";
            this.layoutGroupTestDetails.Size = new System.Drawing.Size(329, 60);
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem14.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem14.Control = this.labelPressure;
            resources.ApplyResources(this.layoutControlItem14, "layoutControlItem14");
            this.layoutControlItem14.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Size = new System.Drawing.Size(305, 17);
            this.layoutControlItem14.TextSize = new System.Drawing.Size(46, 13);
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.tracesTab;
            resources.ApplyResources(this.layoutControlItem15, "layoutControlItem15");
            this.layoutControlItem15.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Size = new System.Drawing.Size(329, 203);
            this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem15.TextToControlDistance = 0;
            this.layoutControlItem15.TextVisible = false;
            // 
            // TestInformation
            // 
            resources.ApplyResources(this.TestInformation, "TestInformation");
            this.TestInformation.Name = "TestInformation";
            this.TestInformation.SelectedTabPage = this.tabTestResult;
            this.TestInformation.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabTestResult,
            this.tabDeviceInformation,
            this.tabComments});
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
            // level
            // 
            this.level.AppearanceCell.Options.UseTextOptions = true;
            this.level.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.level, "level");
            this.level.Name = "level";
            this.level.OptionsColumn.ReadOnly = true;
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
            this.stateIndicatorComponent2.States.AddRange(new DevExpress.XtraGauges.Core.Model.IIndicatorState[] {
            indicatorState1,
            indicatorState2});
            // 
            // ReflexTestViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TestInformation);
            this.DoubleBuffered = true;
            this.Name = "ReflexTestViewer";
            ((System.ComponentModel.ISupportInitialize)(this.TestLayout)).EndInit();
            this.TestLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tracesTab)).EndInit();
            this.tracesTab.ResumeLayout(false);
            this.tabIpsi.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartIpsi)).EndInit();
            this.tabContra.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartContra)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestResultViewer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemLeftEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTestResultHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRightEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TestInformation)).EndInit();
            this.TestInformation.ResumeLayout(false);
            this.tabTestResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutDeviceSerial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFirmwareBuild)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTestFacility)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeSerial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeCalibrationDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateIndicatorComponent2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Components

        #region Graphical Component

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl TestLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupTestResultViewer;
        private DevExpress.XtraTab.XtraTabPage tabTestResult;
        private DevExpress.XtraEditors.PictureEdit _rightEarImage;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemLeftEar;
        private DevExpress.XtraEditors.LabelControl TestResultHeader;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemTestResultHeader;
        private DevExpress.XtraEditors.PictureEdit _leftEarImage;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemRightEar;
        /// <summary>
        /// The top-level tab control added to this control. TestLayout sits inside its
        /// tabTestResult page, and the setting and comment viewers are added to its other two pages
        /// at construction.
        /// </summary>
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
        private DevExpress.XtraGrid.Columns.GridColumn level;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency1;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency2;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency3;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency4;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency5;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency6;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency7;
        private DevExpress.XtraGrid.Columns.GridColumn columnFrequency8;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupTestDetails;
        private DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent stateIndicatorComponent2;
        private DevExpress.XtraTab.XtraTabPage tabComments;
        /// <summary>
        /// Its text comes from ReflexViewerHelper.GetPressureText on each update.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl labelPressure;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        /// <summary>
        /// Holds tabIpsi and tabContra, which UpdateTestDetails selects and shows or hides
        /// according to the trace counts.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl tracesTab;
        private DevExpress.XtraTab.XtraTabPage tabIpsi;
        private DevExpress.XtraTab.XtraTabPage tabContra;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartIpsi;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartContra;
        #endregion
        #endregion
    }
}
