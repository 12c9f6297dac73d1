using System;
using System.Diagnostics.Contracts;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGauges.Core.Base;
using DevExpress.XtraGauges.Core.Model;
using DevExpress.XtraGauges.Win;
using DevExpress.XtraGauges.Win.Gauges.State;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;

namespace QuareVel.Mire.Viewer.WindowsForms
{
    [System.ComponentModel.ToolboxItem(false)]
    public class MireTestViewer : global::AudiologyTest.Viewer.WindowsForms.TestDetailViewerBase
    {
        /// <summary> Delegate definition. </summary>
        /// <param name="testInformation">The test information.</param>
        private delegate void OnUpdateDataCallBack(MireTestInformation testInformation);

        #region Methods

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///   Yes, to dispose the resources.
        /// </param>
        /// <seealso cref="Control.Dispose(bool)" />
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MireTestViewer));
            IndicatorState stateIndicatorState3 = new IndicatorState();
            IndicatorState stateIndicatorState4 = new IndicatorState();
            TestLayout = new LayoutControl();
            gridControl1 = new GridControl();
            gridView1 = new GridView();
            noiseRms = new LabelControl();
            _leftEarImage = new PictureEdit();
            TestResultHeader = new LabelControl();
            _rightEarImage = new PictureEdit();
            layoutNoiseRms = new LayoutControlItem();
            layoutGroupTestResultViewer = new LayoutControlGroup();
            layoutItemLeftEar = new LayoutControlItem();
            layoutItemTestResultHeader = new LayoutControlItem();
            layoutItemRightEar = new LayoutControlItem();
            emptySpaceItem3 = new EmptySpaceItem();
            layoutControlItem3 = new LayoutControlItem();
            TestInformation = new DevExpress.XtraTab.XtraTabControl();
            tabTestResult = new DevExpress.XtraTab.XtraTabPage();
            tabDeviceInformation = new DevExpress.XtraTab.XtraTabPage();
            tabComments = new DevExpress.XtraTab.XtraTabPage();
            layoutDeviceSerial = new LayoutControlItem();
            layoutFirmwareBuild = new LayoutControlItem();
            layoutTestFacility = new LayoutControlItem();
            layoutLocation = new LayoutControlItem();
            layoutProbeSerial = new LayoutControlItem();
            layoutProbeCalibrationDate = new LayoutControlItem();
            layoutControlItem1 = new LayoutControlItem();
            layoutControlItem2 = new LayoutControlItem();
            level = new GridColumn();
            columnFrequency1 = new GridColumn();
            columnFrequency2 = new GridColumn();
            columnFrequency3 = new GridColumn();
            columnFrequency4 = new GridColumn();
            columnFrequency5 = new GridColumn();
            columnFrequency6 = new GridColumn();
            columnFrequency7 = new GridColumn();
            columnFrequency8 = new GridColumn();
            stateIndicatorComponent2 = new StateIndicatorComponent();
            ((System.ComponentModel.ISupportInitialize) (TestLayout)).BeginInit();
            TestLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (_leftEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (_rightEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (layoutNoiseRms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (layoutGroupTestResultViewer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (layoutItemLeftEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (layoutItemTestResultHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (layoutItemRightEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (TestInformation)).BeginInit();
            TestInformation.SuspendLayout();
            tabTestResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (layoutDeviceSerial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (layoutFirmwareBuild)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (layoutTestFacility)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (layoutLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (layoutProbeSerial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (layoutProbeCalibrationDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (stateIndicatorComponent2)).BeginInit();
            SuspendLayout();
            // 
            // TestLayout
            // 
            TestLayout.AllowCustomizationMenu = false;
            TestLayout.Controls.Add(gridControl1);
            TestLayout.Controls.Add(noiseRms);
            TestLayout.Controls.Add(_leftEarImage);
            TestLayout.Controls.Add(TestResultHeader);
            TestLayout.Controls.Add(_rightEarImage);
            resources.ApplyResources(TestLayout, "TestLayout");
            TestLayout.HiddenItems.AddRange(new BaseLayoutItem[] { layoutNoiseRms });
            TestLayout.Name = "TestLayout";
            TestLayout.Root = layoutGroupTestResultViewer;
            // 
            // gridControl1
            // 
            resources.ApplyResources(gridControl1, "gridControl1");
            gridControl1.MainView = gridView1;
            gridControl1.Name = "gridControl1";
            gridControl1.ViewCollection.AddRange(new BaseView[] { gridView1 });
            // 
            // gridView1
            // 
            gridView1.GridControl = gridControl1;
            gridView1.Name = "gridView1";
            gridView1.OptionsBehavior.Editable = false;
            gridView1.OptionsCustomization.AllowColumnMoving = false;
            gridView1.OptionsCustomization.AllowColumnResizing = false;
            gridView1.OptionsCustomization.AllowFilter = false;
            gridView1.OptionsCustomization.AllowGroup = false;
            gridView1.OptionsCustomization.AllowQuickHideColumns = false;
            gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // noiseRms
            // 
            resources.ApplyResources(noiseRms, "noiseRms");
            noiseRms.Name = "noiseRms";
            noiseRms.StyleController = TestLayout;
            // 
            // _leftEarImage
            // 
            resources.ApplyResources(_leftEarImage, "_leftEarImage");
            _leftEarImage.Name = "_leftEarImage";
            _leftEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color) (resources.GetObject("_leftEarImage.Properties.Appearance.BackColor")));
            _leftEarImage.Properties.Appearance.Options.UseBackColor = true;
            _leftEarImage.Properties.BorderStyle = BorderStyles.NoBorder;
            _leftEarImage.StyleController = TestLayout;
            // 
            // TestResultHeader
            // 
            TestResultHeader.Appearance.Font = ((System.Drawing.Font) (resources.GetObject("TestResultHeader.Appearance.Font")));
            TestResultHeader.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            TestResultHeader.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            resources.ApplyResources(TestResultHeader, "TestResultHeader");
            TestResultHeader.Name = "TestResultHeader";
            TestResultHeader.StyleController = TestLayout;
            // 
            // _rightEarImage
            // 
            resources.ApplyResources(_rightEarImage, "_rightEarImage");
            _rightEarImage.Name = "_rightEarImage";
            _rightEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color) (resources.GetObject("_rightEarImage.Properties.Appearance.BackColor")));
            _rightEarImage.Properties.Appearance.Options.UseBackColor = true;
            _rightEarImage.Properties.BorderStyle = BorderStyles.NoBorder;
            _rightEarImage.StyleController = TestLayout;
            // 
            // layoutNoiseRms
            // 
            layoutNoiseRms.Control = noiseRms;
            resources.ApplyResources(layoutNoiseRms, "layoutNoiseRms");
            layoutNoiseRms.Location = new System.Drawing.Point(0, 34);
            layoutNoiseRms.Name = "layoutNoiseRms";
            layoutNoiseRms.Size = new System.Drawing.Size(304, 17);
            layoutNoiseRms.TextSize = new System.Drawing.Size(54, 13);
            layoutNoiseRms.TextToControlDistance = 5;
            // 
            // layoutGroupTestResultViewer
            // 
            layoutGroupTestResultViewer.AppearanceGroup.BackColor = ((System.Drawing.Color) (resources.GetObject("layoutGroupTestResultViewer.AppearanceGroup.BackColor")));
            layoutGroupTestResultViewer.AppearanceGroup.BackColor2 = ((System.Drawing.Color) (resources.GetObject("layoutGroupTestResultViewer.AppearanceGroup.BackColor2")));
            layoutGroupTestResultViewer.AppearanceGroup.Options.UseBackColor = true;
            resources.ApplyResources(layoutGroupTestResultViewer, "layoutGroupTestResultViewer");
            layoutGroupTestResultViewer.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutGroupTestResultViewer.GroupBordersVisible = false;
            layoutGroupTestResultViewer.Items.AddRange(new BaseLayoutItem[] { layoutItemLeftEar, layoutItemTestResultHeader, layoutItemRightEar, emptySpaceItem3, layoutControlItem3 });
            layoutGroupTestResultViewer.Location = new System.Drawing.Point(0, 0);
            layoutGroupTestResultViewer.Name = "Root";
            layoutGroupTestResultViewer.Size = new System.Drawing.Size(480, 581);
            layoutGroupTestResultViewer.TextVisible = false;
            // 
            // layoutItemLeftEar
            // 
            layoutItemLeftEar.Control = _rightEarImage;
            resources.ApplyResources(layoutItemLeftEar, "layoutItemLeftEar");
            layoutItemLeftEar.Location = new System.Drawing.Point(0, 0);
            layoutItemLeftEar.Name = "layoutControlItem1";
            layoutItemLeftEar.Size = new System.Drawing.Size(45, 32);
            layoutItemLeftEar.TextSize = new System.Drawing.Size(0, 0);
            layoutItemLeftEar.TextToControlDistance = 0;
            layoutItemLeftEar.TextVisible = false;
            // 
            // layoutItemTestResultHeader
            // 
            layoutItemTestResultHeader.Control = TestResultHeader;
            resources.ApplyResources(layoutItemTestResultHeader, "layoutItemTestResultHeader");
            layoutItemTestResultHeader.Location = new System.Drawing.Point(45, 0);
            layoutItemTestResultHeader.MaxSize = new System.Drawing.Size(0, 30);
            layoutItemTestResultHeader.MinSize = new System.Drawing.Size(14, 30);
            layoutItemTestResultHeader.Name = "layoutControlItem2";
            layoutItemTestResultHeader.Size = new System.Drawing.Size(370, 32);
            layoutItemTestResultHeader.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutItemTestResultHeader.TextSize = new System.Drawing.Size(0, 0);
            layoutItemTestResultHeader.TextToControlDistance = 0;
            layoutItemTestResultHeader.TextVisible = false;
            // 
            // layoutItemRightEar
            // 
            layoutItemRightEar.Control = _leftEarImage;
            resources.ApplyResources(layoutItemRightEar, "layoutItemRightEar");
            layoutItemRightEar.Location = new System.Drawing.Point(415, 0);
            layoutItemRightEar.Name = "layoutControlItem3";
            layoutItemRightEar.Size = new System.Drawing.Size(45, 32);
            layoutItemRightEar.TextSize = new System.Drawing.Size(0, 0);
            layoutItemRightEar.TextToControlDistance = 0;
            layoutItemRightEar.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceItem3, "emptySpaceItem3");
            emptySpaceItem3.Location = new System.Drawing.Point(0, 328);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new System.Drawing.Size(460, 233);
            emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = gridControl1;
            resources.ApplyResources(layoutControlItem3, "layoutControlItem3");
            layoutControlItem3.Location = new System.Drawing.Point(0, 32);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(460, 296);
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextToControlDistance = 0;
            layoutControlItem3.TextVisible = false;
            // 
            // TestInformation
            // 
            resources.ApplyResources(TestInformation, "TestInformation");
            TestInformation.Name = "TestInformation";
            TestInformation.SelectedTabPage = tabTestResult;
            TestInformation.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { tabTestResult, tabDeviceInformation, tabComments });
            // 
            // tabTestResult
            // 
            tabTestResult.Controls.Add(TestLayout);
            tabTestResult.Name = "tabTestResult";
            resources.ApplyResources(tabTestResult, "tabTestResult");
            // 
            // tabDeviceInformation
            // 
            tabDeviceInformation.Name = "tabDeviceInformation";
            resources.ApplyResources(tabDeviceInformation, "tabDeviceInformation");
            // 
            // tabComments
            // 
            tabComments.Name = "tabComments";
            resources.ApplyResources(tabComments, "tabComments");
            // 
            // layoutDeviceSerial
            // 
            resources.ApplyResources(layoutDeviceSerial, "layoutDeviceSerial");
            layoutDeviceSerial.Location = new System.Drawing.Point(0, 30);
            layoutDeviceSerial.Name = "layoutDeviceSerial";
            layoutDeviceSerial.Size = new System.Drawing.Size(328, 17);
            layoutDeviceSerial.TextSize = new System.Drawing.Size(112, 13);
            layoutDeviceSerial.TextToControlDistance = 5;
            // 
            // layoutFirmwareBuild
            // 
            resources.ApplyResources(layoutFirmwareBuild, "layoutFirmwareBuild");
            layoutFirmwareBuild.Location = new System.Drawing.Point(0, 47);
            layoutFirmwareBuild.Name = "layoutFirmwareBuild";
            layoutFirmwareBuild.Size = new System.Drawing.Size(328, 17);
            layoutFirmwareBuild.TextSize = new System.Drawing.Size(112, 13);
            layoutFirmwareBuild.TextToControlDistance = 5;
            // 
            // layoutTestFacility
            // 
            resources.ApplyResources(layoutTestFacility, "layoutTestFacility");
            layoutTestFacility.Location = new System.Drawing.Point(0, 64);
            layoutTestFacility.Name = "layoutTestFacility";
            layoutTestFacility.Size = new System.Drawing.Size(328, 17);
            layoutTestFacility.TextSize = new System.Drawing.Size(112, 13);
            layoutTestFacility.TextToControlDistance = 5;
            // 
            // layoutLocation
            // 
            resources.ApplyResources(layoutLocation, "layoutLocation");
            layoutLocation.Location = new System.Drawing.Point(0, 81);
            layoutLocation.Name = "layoutLocation";
            layoutLocation.Size = new System.Drawing.Size(328, 17);
            layoutLocation.TextSize = new System.Drawing.Size(112, 13);
            layoutLocation.TextToControlDistance = 5;
            // 
            // layoutProbeSerial
            // 
            resources.ApplyResources(layoutProbeSerial, "layoutProbeSerial");
            layoutProbeSerial.Location = new System.Drawing.Point(0, 98);
            layoutProbeSerial.Name = "layoutProbeSerial";
            layoutProbeSerial.Size = new System.Drawing.Size(328, 17);
            layoutProbeSerial.TextSize = new System.Drawing.Size(112, 13);
            layoutProbeSerial.TextToControlDistance = 5;
            // 
            // layoutProbeCalibrationDate
            // 
            resources.ApplyResources(layoutProbeCalibrationDate, "layoutProbeCalibrationDate");
            layoutProbeCalibrationDate.Location = new System.Drawing.Point(0, 115);
            layoutProbeCalibrationDate.Name = "layoutProbeCalibrationDate";
            layoutProbeCalibrationDate.Size = new System.Drawing.Size(328, 17);
            layoutProbeCalibrationDate.TextSize = new System.Drawing.Size(112, 13);
            layoutProbeCalibrationDate.TextToControlDistance = 5;
            // 
            // layoutControlItem1
            // 
            resources.ApplyResources(layoutControlItem1, "layoutControlItem1");
            layoutControlItem1.Location = new System.Drawing.Point(0, 30);
            layoutControlItem1.Name = "layoutDeviceSerial";
            layoutControlItem1.Size = new System.Drawing.Size(328, 17);
            layoutControlItem1.TextSize = new System.Drawing.Size(112, 13);
            layoutControlItem1.TextToControlDistance = 5;
            // 
            // layoutControlItem2
            // 
            resources.ApplyResources(layoutControlItem2, "layoutControlItem2");
            layoutControlItem2.Location = new System.Drawing.Point(0, 30);
            layoutControlItem2.Name = "layoutDeviceSerial";
            layoutControlItem2.Size = new System.Drawing.Size(328, 17);
            layoutControlItem2.TextSize = new System.Drawing.Size(112, 13);
            layoutControlItem2.TextToControlDistance = 5;
            // 
            // level
            // 
            level.AppearanceCell.Options.UseTextOptions = true;
            level.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            resources.ApplyResources(level, "level");
            level.Name = "level";
            level.OptionsColumn.ReadOnly = true;
            // 
            // columnFrequency1
            // 
            columnFrequency1.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency1.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency1.Name = "columnFrequency1";
            columnFrequency1.OptionsColumn.FixedWidth = true;
            columnFrequency1.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency1, "columnFrequency1");
            // 
            // columnFrequency2
            // 
            columnFrequency2.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency2.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency2.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency2.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency2.Name = "columnFrequency2";
            columnFrequency2.OptionsColumn.FixedWidth = true;
            columnFrequency2.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency2, "columnFrequency2");
            // 
            // columnFrequency3
            // 
            columnFrequency3.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency3.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency3.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency3.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency3.Name = "columnFrequency3";
            columnFrequency3.OptionsColumn.FixedWidth = true;
            columnFrequency3.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency3, "columnFrequency3");
            // 
            // columnFrequency4
            // 
            columnFrequency4.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency4.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency4.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency4.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency4.Name = "columnFrequency4";
            columnFrequency4.OptionsColumn.FixedWidth = true;
            columnFrequency4.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency4, "columnFrequency4");
            // 
            // columnFrequency5
            // 
            columnFrequency5.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency5.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency5.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency5.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency5.Name = "columnFrequency5";
            columnFrequency5.OptionsColumn.FixedWidth = true;
            columnFrequency5.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency5, "columnFrequency5");
            // 
            // columnFrequency6
            // 
            columnFrequency6.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency6.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency6.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency6.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency6.Name = "columnFrequency6";
            columnFrequency6.OptionsColumn.FixedWidth = true;
            columnFrequency6.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency6, "columnFrequency6");
            // 
            // columnFrequency7
            // 
            columnFrequency7.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency7.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency7.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency7.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency7.Name = "columnFrequency7";
            columnFrequency7.OptionsColumn.FixedWidth = true;
            columnFrequency7.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency7, "columnFrequency7");
            // 
            // columnFrequency8
            // 
            columnFrequency8.AppearanceCell.Options.UseTextOptions = true;
            columnFrequency8.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency8.AppearanceHeader.Options.UseTextOptions = true;
            columnFrequency8.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            columnFrequency8.Name = "columnFrequency8";
            columnFrequency8.OptionsColumn.FixedWidth = true;
            columnFrequency8.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(columnFrequency8, "columnFrequency8");
            // 
            // stateIndicatorComponent2
            // 
            stateIndicatorComponent2.Center = new PointF2D(125F, 40F);
            stateIndicatorComponent2.Name = "responseIndicator_Indicator1";
            stateIndicatorComponent2.Size = new System.Drawing.SizeF(75F, 75F);
            stateIndicatorComponent2.StateIndex = 0;
            stateIndicatorState3.Name = "Off";
            stateIndicatorState3.ShapeType = StateIndicatorShapeType.ElectricLight1;
            stateIndicatorState4.Name = "On";
            stateIndicatorState4.ShapeType = StateIndicatorShapeType.ElectricLight4;
            stateIndicatorComponent2.States.AddRange(new IIndicatorState[] { stateIndicatorState3, stateIndicatorState4 });
            // 
            // MireTestViewer
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(TestInformation);
            DoubleBuffered = true;
            Name = "MireTestViewer";
            ((System.ComponentModel.ISupportInitialize) (TestLayout)).EndInit();
            TestLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (_leftEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (_rightEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (layoutNoiseRms)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (layoutGroupTestResultViewer)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (layoutItemLeftEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (layoutItemTestResultHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (layoutItemRightEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (TestInformation)).EndInit();
            TestInformation.ResumeLayout(false);
            tabTestResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (layoutDeviceSerial)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (layoutFirmwareBuild)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (layoutTestFacility)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (layoutLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (layoutProbeSerial)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (layoutProbeCalibrationDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (stateIndicatorComponent2)).EndInit();
            ResumeLayout(false);
        }

        #endregion Methods

        #region Fields

        private readonly PatientManagement.ViewModel.TestViewModel<MireTestInformation, PersistenceLayer.IMireContext> _viewModel;
        private readonly global::AudiologyTest.Viewer.WindowsForms.TestSettingViewer _testSettingViewer;
        private readonly global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer.TestCommentViewer _testCommentViewer;
        private System.ComponentModel.IContainer components;
        private LayoutControl TestLayout;
        private LayoutControlGroup layoutGroupTestResultViewer;
        private DevExpress.XtraTab.XtraTabPage tabTestResult;
        private PictureEdit _rightEarImage;
        private LayoutControlItem layoutItemLeftEar;
        private LabelControl TestResultHeader;
        private LayoutControlItem layoutItemTestResultHeader;
        private PictureEdit _leftEarImage;
        private LayoutControlItem layoutItemRightEar;
        private DevExpress.XtraTab.XtraTabControl TestInformation;
        private DevExpress.XtraTab.XtraTabPage tabDeviceInformation;
        private LayoutControlItem layoutDeviceSerial;
        private LayoutControlItem layoutFirmwareBuild;
        private LayoutControlItem layoutTestFacility;
        private LayoutControlItem layoutLocation;
        private LayoutControlItem layoutProbeSerial;
        private LayoutControlItem layoutProbeCalibrationDate;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private GridColumn level;
        private GridColumn columnFrequency1;
        private GridColumn columnFrequency2;
        private GridColumn columnFrequency3;
        private GridColumn columnFrequency4;
        private GridColumn columnFrequency5;
        private GridColumn columnFrequency6;
        private GridColumn columnFrequency7;
        private GridColumn columnFrequency8;
        private LabelControl noiseRms;
        private LayoutControlItem layoutNoiseRms;
        private StateIndicatorComponent stateIndicatorComponent2;
        private DevExpress.XtraTab.XtraTabPage tabComments;
        private EmptySpaceItem emptySpaceItem3;
        private GridControl gridControl1;
        private GridView gridView1;
        private LayoutControlItem layoutControlItem3;

        #endregion Fields

        #region Constructors and Destructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="MireTestViewer"/> class.
        /// </summary>
        public MireTestViewer()
        {
            InitializeComponent();
            _testSettingViewer = new global::AudiologyTest.Viewer.WindowsForms.TestSettingViewer
            {
                Dock = System.Windows.Forms.DockStyle.Fill
            };
            tabDeviceInformation.Controls.Add(_testSettingViewer);
            Dock = System.Windows.Forms.DockStyle.Fill;
            AutoScroll = true;
            AutoScrollMinSize = MinimumSize;
            _rightEarImage.Image = QuareVel.Properties.AppResources.Right_Ear as System.Drawing.Image;
            _leftEarImage.Image = QuareVel.Properties.AppResources.Left_Ear as System.Drawing.Image;

            var contextMenu = new System.Windows.Forms.ContextMenu();
            _rightEarImage.Properties.ContextMenu = contextMenu;
            _leftEarImage.Properties.ContextMenu = contextMenu;
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="MireTestViewer"/> class.
        /// </summary>
        /// <param name="viewModel">
        ///   The view model.
        /// </param>
        public MireTestViewer(PatientManagement.ViewModel.ITestViewModel viewModel)
            : this()
        {
            Contract.Requires<ArgumentNullException>(viewModel != null);
            Contract.Requires<System.InvalidOperationException>(viewModel is PatientManagement.ViewModel.TestViewModel<MireTestInformation, PersistenceLayer.IMireContext>);
            _viewModel = viewModel as PatientManagement.ViewModel.TestViewModel<MireTestInformation, PersistenceLayer.IMireContext>;
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += OnTestViewModelPropertyChanged;
                _testCommentViewer = new global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer.TestCommentViewer(_viewModel)
                {
                    Dock = System.Windows.Forms.DockStyle.Fill
                };
                tabComments.Controls.Add(_testCommentViewer);
            }
        }

        #endregion Constructors and Destructors

        #region Methods

        /// <summary>
        ///   Called when [test view model property changed].
        /// </summary>
        /// <param name="sender">
        ///   The sender.
        /// </param>
        /// <param name="e">
        ///   The <see cref="PropertyChangedEventArgs"/> instance containing the event data.
        /// </param>
        private void OnTestViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e != null
                && string.Equals("TestEntity", e.PropertyName)
                && (_viewModel != null))
            {
                UpdateTestDetails(_viewModel.TestEntity);
            }
        }

        /// <summary>
        ///   Updates the test details.
        /// </summary>
        /// <param name="testInformation">
        ///   The test information.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        ///   testInformation
        /// </exception>
        private void UpdateTestDetails(MireTestInformation testInformation)
        {
            Contract.Requires<ArgumentNullException>(testInformation != null);

            UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressLayoutHelper.Instance.SetVisible(_rightEarImage, PatientManagement.TestHelper.IsRightSide(testInformation));
            UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress.DevExpressLayoutHelper.Instance.SetVisible(_leftEarImage, PatientManagement.TestHelper.IsLeftSide(testInformation));

            var detailRows = new System.Collections.Generic.List<MireResultRow>();
            for (int index = 0; index < testInformation.Frequencies.Length; index++)
            {
                detailRows.Add(
                    new MireResultRow(
                        testInformation.Frequencies[index],
                        testInformation.MicValuesInner[index],
                        testInformation.MicValuesOuter[index],
                        testInformation.Residuals[index],
                        null));
            }

            detailRows.Add(
                new MireResultRow(
                    testInformation.Frequencies[0],
                    testInformation.MicValuesInner[0],
                    testInformation.MicValuesOuter[0],
                    null,
                    testInformation.SNR));

            detailRows.Add(
                new MireResultRow(
                    testInformation.Frequencies[0],
                    testInformation.MicValuesInner[0],
                    testInformation.MicValuesOuter[0],
                    testInformation.Residuals[0],
                    testInformation.SNR));

            gridControl1.DataSource = detailRows;

            _testSettingViewer.ApplyTestInformation(testInformation);
        }

        #endregion Methods
    }
}
