/*
 * A Windows Forms control that shows one Etf test in three tabs. The result tab holds ear images,
 * a header and a chart, the settings tab holds a TestSettingViewer, and the comments tab holds a
 * comment viewer. The view-model constructor chains to the parameterless one, so the designer
 * layout always exists before the model is checked and subscribed. Afterwards, each "TestEntity"
 * change on the model flows through OnTestViewModelPropertyChanged into UpdateTestDetails, which
 * refreshes the ear visibility, the chart and the settings tab.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using AudiologyTest.Viewer.WindowsForms;
using DevExpress.XtraEditors;
using QuareVel.Etf.PersistenceLayer;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.Properties;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;

namespace QuareVel.Etf.Viewer.WindowsForms
{
	/// <summary>
	///   Test Detail Viewer for the Etf test. The Etf viewer provides the display of the Etf data.
	/// </summary>
	[ToolboxItem(false)]
	public class EtfTestViewer : TestDetailViewerBase
	{
		#region fields

		/// <summary>
		///   The <see cref="TestViewModel{TTestInformation, TContext}" /> containing the Etf test information.
		/// </summary>
		private readonly TestViewModel<EtfTestInformation, IEtfContext> _viewModel;

		/// <summary>
		/// Test setting viewer
		/// </summary>
		private readonly TestSettingViewer _testSettingViewer;

		/// <summary>
		/// Test comment viewer
		/// </summary>
		private readonly global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer.TestCommentViewer _testCommentViewer;

		#endregion


		#region ctors

		/// <summary>
		///   Default constructor to allow instantiation of the viewer in the UI designer.
		///   It is not intended to be used during regular run time application operation.
		/// </summary>
		public EtfTestViewer()
		{
			// Must run first: tabTestSettings and both ear images are created here, and the lines
			// below would dereference null without it.
			InitializeComponent();
			// Created in the parameterless constructor, so both constructors get a settings tab,
			// because the view-model constructor chains through this().
			_testSettingViewer = new TestSettingViewer { Dock = DockStyle.Fill };
			tabTestSettings.Controls.Add(_testSettingViewer);
		
			Dock = DockStyle.Fill;
			AutoScroll = true;
			// Scrollbars appear once the control is sized below its MinimumSize.
			AutoScrollMinSize = MinimumSize;
			_rightEarImage.Image = AppResources.Right_Ear;
			_leftEarImage.Image = AppResources.Left_Ear;
			// Both ear images share one empty ContextMenu, assigned as their context menu.
			var emptyContextMenu = new ContextMenu();
			_rightEarImage.Properties.ContextMenu = emptyContextMenu;
			_leftEarImage.Properties.ContextMenu = emptyContextMenu;
		}

		/// <summary>
		///   Creates a new instance of the <see cref="EtfTestViewer" />
		///   based on the <see cref="TestViewModel{ITestInformation}" /> containing the test information.
		/// </summary>
		/// <remarks>Changes to the <paramref name="viewModel" /> are reflected in the control.</remarks>
		/// <param name="viewModel">
		///   An instance of <see cref="TestViewModel{TTestInformation}" /> containing an instance of
		///   <see cref="EtfTestInformation" />, where TTestInformation is <see cref="EtfTestInformation" />
		/// </param>
		/// <exception cref="ArgumentNullException">if viewModel is <c>null</c>.</exception>
		/// <exception cref="InvalidOperationException">
		///   if viewModel is not a valid instance of
		///   <see
		///     cref="TestViewModel{TTestInformation}" />
		///   where TTestInformation is <see cref="EtfTestInformation" /> .
		/// </exception>
		public EtfTestViewer(ITestViewModel viewModel)
			: this()
		{
			// A null model is rejected before any cast or subscription happens.
			Contract.Requires<ArgumentNullException>(viewModel != null, "viewModel != null");
			// Any other ITestViewModel, including a TestViewModel with different type arguments,
			// raises InvalidOperationException here.
			Contract.Requires<InvalidOperationException>(
				viewModel is TestViewModel<EtfTestInformation, IEtfContext>, "viewModel is TestViewModel<EtfTestInformation, IEtfContext>");

			// The null test below stops the subscription and the comment tab from being set up if
			// the cast yields null.
			_viewModel = viewModel as TestViewModel<EtfTestInformation, IEtfContext>;
			if (_viewModel != null)
			{
				// No initial UpdateTestDetails call is made here, so the result and settings tabs
				// stay unfilled until the model raises a "TestEntity" change.
				_viewModel.PropertyChanged += OnTestViewModelPropertyChanged;
				// The comment viewer is built only in this constructor and shares the same view
				// model, so a designer-created instance has an empty Comments tab.
				_testCommentViewer = new global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer.TestCommentViewer(_viewModel)
				{
					Dock = DockStyle.Fill
				};

				tabComments.Controls.Add(_testCommentViewer);
			}
		}

		#endregion

		#region View

		/// <summary>handles changes to the test view model</summary>
		private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only an exact "TestEntity" property name triggers a redraw, and other property
			// changes are ignored.
			if (e != null && (e.PropertyName == "TestEntity" && _viewModel != null))
			{
				// Reads TestEntity from the stored model, not from sender. A null entity fails the
				// contract in UpdateTestDetails with ArgumentNullException.
				UpdateTestDetails(_viewModel.TestEntity);
			}
		}

		/// <summary>
		/// Updates the test details.
		/// </summary>
		/// <param name="testInformation">The test information.</param>
		/// <exception cref="ArgumentNullException"><paramref name="testInformation" /> is <c>null</c>.</exception>
		private void UpdateTestDetails(EtfTestInformation testInformation)
		{
			Contract.Requires<ArgumentNullException>(testInformation != null, "testInformation != null");
			//update header
			DevExpressLayoutHelper.Instance.SetVisible(_rightEarImage, TestHelper.IsRightSide(testInformation));

			// Each image is shown or hidden independently, so a test can show both, one or
			// neither, depending on what TestHelper reports for each side.
			DevExpressLayoutHelper.Instance.SetVisible(_leftEarImage, TestHelper.IsLeftSide(testInformation));

			// The chart is drawn from the same test information by EtfViewerHelper.
			EtfViewerHelper.DrawEtfChart(chart1, testInformation);

			// The settings tab is refreshed last, after the result tab.
			_testSettingViewer.ApplyTestInformation(testInformation);
		}

		#endregion

		#region Disposal

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components is disposed only when non-null. base.Dispose then handles the rest of the
			// control's disposal.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		#region UI

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EtfTestViewer));
			DevExpress.XtraGauges.Core.Model.IndicatorState responseIndicator_stateIndicator1 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
			DevExpress.XtraGauges.Core.Model.IndicatorState responseIndicator_stateIndicator2 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
			this.TestLayout = new DevExpress.XtraLayout.LayoutControl();
			this._leftEarImage = new DevExpress.XtraEditors.PictureEdit();
			this.TestResultHeader = new DevExpress.XtraEditors.LabelControl();
			this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this._rightEarImage = new DevExpress.XtraEditors.PictureEdit();
			this.layoutGroupTestResultViewer = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutItemLeftEar = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutItemTestResultHeader = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutItemRightEar = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			this.TestInformation = new DevExpress.XtraTab.XtraTabControl();
			this.tabTestResult = new DevExpress.XtraTab.XtraTabPage();
			this.tabTestSettings = new DevExpress.XtraTab.XtraTabPage();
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
			((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestResultViewer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemLeftEar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemTestResultHeader)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemRightEar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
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
			this.TestLayout.Controls.Add(this._leftEarImage);
			this.TestLayout.Controls.Add(this.TestResultHeader);
			this.TestLayout.Controls.Add(this.chart1);
			this.TestLayout.Controls.Add(this._rightEarImage);
			resources.ApplyResources(this.TestLayout, "TestLayout");
			this.TestLayout.Name = "TestLayout";
			this.TestLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(392, 101, 250, 350);
			this.TestLayout.OptionsView.UseDefaultDragAndDropRendering = false;
			this.TestLayout.Root = this.layoutGroupTestResultViewer;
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
			// chart1
			// 
			resources.ApplyResources(this.chart1, "chart1");
			this.chart1.Name = "chart1";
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
            this.layoutControlItem4});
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
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.chart1;
			resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
			this.layoutControlItem4.Location = new System.Drawing.Point(0, 30);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Size = new System.Drawing.Size(329, 263);
			this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem4.TextToControlDistance = 0;
			this.layoutControlItem4.TextVisible = false;
			// 
			// TestInformation
			// 
			resources.ApplyResources(this.TestInformation, "TestInformation");
			this.TestInformation.Name = "TestInformation";
			this.TestInformation.SelectedTabPage = this.tabTestResult;
			this.TestInformation.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabTestResult,
            this.tabTestSettings,
            this.tabComments});
			// 
			// tabTestResult
			// 
			this.tabTestResult.Controls.Add(this.TestLayout);
			this.tabTestResult.Name = "tabTestResult";
			resources.ApplyResources(this.tabTestResult, "tabTestResult");
			// 
			// tabTestSettings
			// 
			this.tabTestSettings.Name = "tabTestSettings";
			resources.ApplyResources(this.tabTestSettings, "tabTestSettings");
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
			responseIndicator_stateIndicator1.Name = "Off";
			responseIndicator_stateIndicator1.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.ElectricLight1;
			responseIndicator_stateIndicator2.Name = "On";
			responseIndicator_stateIndicator2.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.ElectricLight4;
			this.stateIndicatorComponent2.States.AddRange(new DevExpress.XtraGauges.Core.Model.IIndicatorState[] {
            responseIndicator_stateIndicator1,
            responseIndicator_stateIndicator2});
			// 
			// EtfTestViewer
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.TestInformation);
			this.DoubleBuffered = true;
			this.Name = "EtfTestViewer";
			((System.ComponentModel.ISupportInitialize)(this.TestLayout)).EndInit();
			this.TestLayout.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestResultViewer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemLeftEar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemTestResultHeader)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemRightEar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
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
		#region events and delegates

		/// <summary>
		/// Delegate for updating the test details.
		/// </summary>
		private delegate void OnUpdateDataCallBack(EtfTestInformation testInformation);

		#endregion
		#region fields

		private DevExpress.XtraLayout.LayoutControl TestLayout;
		private DevExpress.XtraLayout.LayoutControlGroup layoutGroupTestResultViewer;
		private DevExpress.XtraTab.XtraTabPage tabTestResult;
		private PictureEdit _rightEarImage;
		/// <summary>
		/// This item hosts _rightEarImage at the left edge (x 0), while layoutItemRightEar hosts
		/// _leftEarImage at x 297, right after the header that starts at x 32 and is 265 wide (32 +
		/// 265 = 297).
		/// </summary>
		private DevExpress.XtraLayout.LayoutControlItem layoutItemLeftEar;
		private LabelControl TestResultHeader;
		private DevExpress.XtraLayout.LayoutControlItem layoutItemTestResultHeader;
		private PictureEdit _leftEarImage;
		private DevExpress.XtraLayout.LayoutControlItem layoutItemRightEar;
		private DevExpress.XtraTab.XtraTabControl TestInformation;
		private DevExpress.XtraTab.XtraTabPage tabTestSettings;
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
		private DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent stateIndicatorComponent2;
		private DevExpress.XtraTab.XtraTabPage tabComments;
		/// <summary>
		/// Hosted by layoutControlItem4 below the 30-pixel header row: at y 30, sized 329 by 263
		/// within the 349 by 313 root group.
		/// </summary>
		private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		/// <summary>
		/// Disposed in Dispose only when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion

		#endregion
	}
}
