#region Using Statements

using System.ComponentModel;
using System.Windows.Forms.DataVisualization.Charting;

using AudiologyTest.Viewer.WindowsForms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;

using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;

#endregion


namespace QuareVel.TeoaeQuick.Viewer.WindowsForms {
    public sealed partial class TeoaeQuickTestViewer {
        private readonly TestSettingViewer _testSettingViewer;
        private readonly global::AudiologyTest.Viewer.WindowsForms.TeoaeCalibrationViewer.TeoaeCalibrationViewer _calibrationViewer;


        private void InitializeComponent() {
            var resources =
                new global::System.ComponentModel.ComponentResourceManager(typeof (TeoaeQuickTestViewer));
            var waveFormChartArea = new ChartArea();
            var teoaeSpectrumChartArea = new ChartArea();
            gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            tabTestResult = new global::DevExpress.XtraTab.XtraTabPage();
            testLayout = new LayoutControl();
            teoaeProgress = new global::DevExpress.XtraEditors.ProgressBarControl();
            stabilityLabel = new LabelControl();
            artefactLabel = new LabelControl();
            waveForm = new global::System.Windows.Forms.DataVisualization.Charting.Chart();
            testResultLabel = new LabelControl();
            _rightEarImage = new PictureEdit();
            spectrumChart = new global::System.Windows.Forms.DataVisualization.Charting.Chart();
            _leftEarImage = new PictureEdit();
            testResultHeader = new LabelControl();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutLeftEarIcon = new LayoutControlItem();
            layoutSpectrumChart = new LayoutControlItem();
            layoutWaveForm = new LayoutControlItem();
            layoutArtefactLabel = new LayoutControlItem();
            layoutStabilityLabel = new LayoutControlItem();
            emptySpaceItem1 = new EmptySpaceItem();
            layoutTestResultLabel = new LayoutControlItem();
            layoutTeoaeProgress = new LayoutControlItem();
            layoutRightEarIcon = new LayoutControlItem();
            layoutTestResultHeader = new LayoutControlItem();
            testInformation = new XtraTabControl();
            tabCalibration = new XtraTabPage();
            tabAdditionalTestInformation = new global::DevExpress.XtraTab.XtraTabPage();
            tabComments = new global::DevExpress.XtraTab.XtraTabPage();
            ((global::System.ComponentModel.ISupportInitialize) (gridView1)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize) (gridView2)).BeginInit();
            tabTestResult.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize) (testLayout)).BeginInit();
            testLayout.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize) (teoaeProgress.Properties)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize) (waveForm)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize) (_rightEarImage.Properties)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize) (spectrumChart)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize) (_leftEarImage.Properties)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize) (layoutControlGroup1)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize) (layoutLeftEarIcon)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize) (layoutSpectrumChart)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize) (layoutWaveForm)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize) (layoutArtefactLabel)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize) (layoutStabilityLabel)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize) (emptySpaceItem1)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize) (layoutTestResultLabel)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize) (layoutTeoaeProgress)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize) (layoutRightEarIcon)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize) (layoutTestResultHeader)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize) (testInformation)).BeginInit();
            testInformation.SuspendLayout();
            SuspendLayout();
            // 
            // gridView1
            // 
            gridView1.Name = "gridView1";
            // 
            // gridView2
            // 
            gridView2.Name = "gridView2";
            // 
            // tabTestResult
            // 
            tabTestResult.Controls.Add(testLayout);
            tabTestResult.Name = "tabTestResult";
            resources.ApplyResources(tabTestResult, "tabTestResult");
            // 
            // testLayout
            // 
            testLayout.AllowCustomizationMenu = false;
            testLayout.Controls.Add(teoaeProgress);
            testLayout.Controls.Add(stabilityLabel);
            testLayout.Controls.Add(artefactLabel);
            testLayout.Controls.Add(waveForm);
            testLayout.Controls.Add(testResultLabel);
            testLayout.Controls.Add(_rightEarImage);
            testLayout.Controls.Add(spectrumChart);
            testLayout.Controls.Add(_leftEarImage);
            testLayout.Controls.Add(testResultHeader);
            resources.ApplyResources(testLayout, "testLayout");
            testLayout.Name = "testLayout";
            testLayout.OptionsView.UseDefaultDragAndDropRendering = false;
            testLayout.Root = layoutControlGroup1;
            // 
            // teoaeProgress
            // 
            resources.ApplyResources(teoaeProgress, "teoaeProgress");
            teoaeProgress.Name = "teoaeProgress";
            teoaeProgress.Properties.ProgressKind = global::DevExpress.XtraEditors.Controls.ProgressKind.Vertical;
            teoaeProgress.StyleController = testLayout;
            // 
            // stabilityLabel
            // 
            resources.ApplyResources(stabilityLabel, "stabilityLabel");
            stabilityLabel.Name = "stabilityLabel";
            stabilityLabel.StyleController = testLayout;
            // 
            // artefactLabel
            // 
            resources.ApplyResources(artefactLabel, "artefactLabel");
            artefactLabel.Name = "artefactLabel";
            artefactLabel.StyleController = testLayout;
            // 
            // waveForm
            // 
            waveFormChartArea.Name = "waveFormChartArea";
            waveForm.ChartAreas.Add(waveFormChartArea);
            resources.ApplyResources(waveForm, "waveForm");
            waveForm.Name = "waveForm";
            // 
            // testResultLabel
            // 
            testResultLabel.Appearance.Font = ((global::System.Drawing.Font) (resources.GetObject("testResultLabel.Appearance.Font")));
            testResultLabel.Appearance.ImageAlign = global::System.Drawing.ContentAlignment.BottomLeft;
            testResultLabel.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftBottom;
            resources.ApplyResources(testResultLabel, "testResultLabel");
            testResultLabel.Name = "testResultLabel";
            testResultLabel.StyleController = testLayout;
            // 
            // _rightEarImage
            // 
            resources.ApplyResources(_rightEarImage, "_rightEarImage");
            _rightEarImage.Name = "_rightEarImage";
            _rightEarImage.Properties.Appearance.BackColor = ((global::System.Drawing.Color) (resources.GetObject("_rightEarImage.Properties.Appearance.BackColor")));
            _rightEarImage.Properties.Appearance.Options.UseBackColor = true;
            _rightEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            _rightEarImage.StyleController = testLayout;
            // 
            // spectrumChart
            // 
            teoaeSpectrumChartArea.AxisX.IsLogarithmic = true;
            teoaeSpectrumChartArea.AxisX.IsStartedFromZero = false;
            teoaeSpectrumChartArea.AxisX.LabelStyle.Format = "{0:d}";
            teoaeSpectrumChartArea.AxisX.MajorGrid.Enabled = false;
            teoaeSpectrumChartArea.AxisX.MajorTickMark.Enabled = false;
            teoaeSpectrumChartArea.AxisX.Minimum = 500D;
            teoaeSpectrumChartArea.AxisX.TextOrientation = global::System.Windows.Forms.DataVisualization.Charting.TextOrientation.Horizontal;
            teoaeSpectrumChartArea.AxisX.Title = "kHz";
            teoaeSpectrumChartArea.AxisX.TitleAlignment = global::System.Drawing.StringAlignment.Far;
            teoaeSpectrumChartArea.AxisY.LabelStyle.Enabled = false;
            teoaeSpectrumChartArea.AxisY.MajorGrid.Enabled = false;
            teoaeSpectrumChartArea.AxisY.MajorTickMark.Enabled = false;
            teoaeSpectrumChartArea.Name = "teoaeSpectrum";
            spectrumChart.ChartAreas.Add(teoaeSpectrumChartArea);
            resources.ApplyResources(spectrumChart, "spectrumChart");
            spectrumChart.Name = "spectrumChart";
            // 
            // _leftEarImage
            // 
            resources.ApplyResources(_leftEarImage, "_leftEarImage");
            _leftEarImage.Name = "_leftEarImage";
            _leftEarImage.Properties.Appearance.BackColor = ((global::System.Drawing.Color) (resources.GetObject("_leftEarImage.Properties.Appearance.BackColor")));
            _leftEarImage.Properties.Appearance.Options.UseBackColor = true;
            _leftEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            _leftEarImage.StyleController = testLayout;
            // 
            // testResultHeader
            // 
            testResultHeader.Appearance.Font = ((global::System.Drawing.Font) (resources.GetObject("testResultHeader.Appearance.Font")));
            testResultHeader.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            testResultHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(testResultHeader, "testResultHeader");
            testResultHeader.Name = "testResultHeader";
            testResultHeader.StyleController = testLayout;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.AppearanceGroup.BackColor = ((global::System.Drawing.Color) (resources.GetObject("layoutControlGroup1.AppearanceGroup.BackColor")));
            layoutControlGroup1.AppearanceGroup.BackColor2 = ((global::System.Drawing.Color) (resources.GetObject("layoutControlGroup1.AppearanceGroup.BackColor2")));
            layoutControlGroup1.AppearanceGroup.Options.UseBackColor = true;
            resources.ApplyResources(layoutControlGroup1, "layoutControlGroup1");
            layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
                layoutLeftEarIcon,
                layoutSpectrumChart,
                layoutWaveForm,
                layoutArtefactLabel,
                layoutStabilityLabel,
                emptySpaceItem1,
                layoutTestResultLabel,
                layoutTeoaeProgress,
                layoutRightEarIcon,
                layoutTestResultHeader
            });
            layoutControlGroup1.Location = new global::System.Drawing.Point(0, 0);
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new global::System.Drawing.Size(349, 313);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutLeftEarIcon
            // 
            layoutLeftEarIcon.Control = _rightEarImage;
            resources.ApplyResources(layoutLeftEarIcon, "layoutLeftEarIcon");
            layoutLeftEarIcon.Location = new global::System.Drawing.Point(0, 0);
            layoutLeftEarIcon.Name = "layoutLeftEarIcon";
            layoutLeftEarIcon.Size = new global::System.Drawing.Size(32, 32);
            layoutLeftEarIcon.TextSize = new global::System.Drawing.Size(0, 0);
            layoutLeftEarIcon.TextToControlDistance = 0;
            layoutLeftEarIcon.TextVisible = false;
            // 
            // layoutSpectrumChart
            // 
            layoutSpectrumChart.Control = spectrumChart;
            resources.ApplyResources(layoutSpectrumChart, "layoutSpectrumChart");
            layoutSpectrumChart.Location = new global::System.Drawing.Point(0, 49);
            layoutSpectrumChart.MinSize = new global::System.Drawing.Size(104, 24);
            layoutSpectrumChart.Name = "layoutSpectrumChart";
            layoutSpectrumChart.Size = new global::System.Drawing.Size(291, 90);
            layoutSpectrumChart.SizeConstraintsType = global::DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutSpectrumChart.TextSize = new global::System.Drawing.Size(0, 0);
            layoutSpectrumChart.TextToControlDistance = 0;
            layoutSpectrumChart.TextVisible = false;
            // 
            // layoutWaveForm
            // 
            layoutWaveForm.Control = waveForm;
            resources.ApplyResources(layoutWaveForm, "layoutWaveForm");
            layoutWaveForm.Location = new global::System.Drawing.Point(0, 139);
            layoutWaveForm.MinSize = new global::System.Drawing.Size(104, 24);
            layoutWaveForm.Name = "layoutWaveForm";
            layoutWaveForm.Size = new global::System.Drawing.Size(329, 131);
            layoutWaveForm.SizeConstraintsType = global::DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutWaveForm.TextSize = new global::System.Drawing.Size(0, 0);
            layoutWaveForm.TextToControlDistance = 0;
            layoutWaveForm.TextVisible = false;
            // 
            // layoutArtefactLabel
            // 
            layoutArtefactLabel.Control = artefactLabel;
            resources.ApplyResources(layoutArtefactLabel, "layoutArtefactLabel");
            layoutArtefactLabel.Location = new global::System.Drawing.Point(0, 32);
            layoutArtefactLabel.Name = "layoutArtefactLabel";
            layoutArtefactLabel.Size = new global::System.Drawing.Size(88, 17);
            layoutArtefactLabel.TextSize = new global::System.Drawing.Size(44, 13);
            // 
            // layoutStabilityLabel
            // 
            layoutStabilityLabel.Control = stabilityLabel;
            resources.ApplyResources(layoutStabilityLabel, "layoutStabilityLabel");
            layoutStabilityLabel.Location = new global::System.Drawing.Point(238, 32);
            layoutStabilityLabel.Name = "layoutStabilityLabel";
            layoutStabilityLabel.Size = new global::System.Drawing.Size(91, 17);
            layoutStabilityLabel.TextSize = new global::System.Drawing.Size(44, 13);
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceItem1, "emptySpaceItem1");
            emptySpaceItem1.Location = new global::System.Drawing.Point(88, 32);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new global::System.Drawing.Size(150, 17);
            emptySpaceItem1.TextSize = new global::System.Drawing.Size(0, 0);
            // 
            // layoutTestResultLabel
            // 
            layoutTestResultLabel.Control = testResultLabel;
            layoutTestResultLabel.ControlAlignment = System.Drawing.ContentAlignment.TopCenter;
            resources.ApplyResources(layoutTestResultLabel, "layoutTestResultLabel");
            layoutTestResultLabel.Location = new global::System.Drawing.Point(0, 270);
            layoutTestResultLabel.Name = "layoutTestResultLabel";
            layoutTestResultLabel.Size = new global::System.Drawing.Size(329, 23);
            layoutTestResultLabel.TextSize = new global::System.Drawing.Size(0, 0);
            layoutTestResultLabel.TextToControlDistance = 0;
            layoutTestResultLabel.TextVisible = false;
            // 
            // layoutTeoaeProgress
            // 
            layoutTeoaeProgress.AppearanceItemCaption.Options.UseTextOptions = true;
            layoutTeoaeProgress.AppearanceItemCaption.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
            layoutTeoaeProgress.Control = teoaeProgress;
            layoutTeoaeProgress.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            resources.ApplyResources(layoutTeoaeProgress, "layoutTeoaeProgress");
            layoutTeoaeProgress.Location = new global::System.Drawing.Point(291, 49);
            layoutTeoaeProgress.MinSize = new global::System.Drawing.Size(37, 42);
            layoutTeoaeProgress.Name = "layoutTeoaeProgress";
            layoutTeoaeProgress.Size = new global::System.Drawing.Size(38, 90);
            layoutTeoaeProgress.SizeConstraintsType = global::DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutTeoaeProgress.TextAlignMode = global::DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            layoutTeoaeProgress.TextLocation = global::DevExpress.Utils.Locations.Bottom;
            layoutTeoaeProgress.TextSize = new global::System.Drawing.Size(33, 13);
            layoutTeoaeProgress.TextToControlDistance = 5;
            // 
            // layoutRightEarIcon
            // 
            layoutRightEarIcon.Control = _leftEarImage;
            resources.ApplyResources(layoutRightEarIcon, "layoutRightEarIcon");
            layoutRightEarIcon.Location = new global::System.Drawing.Point(297, 0);
            layoutRightEarIcon.Name = "layoutRightEarIcon";
            layoutRightEarIcon.Size = new global::System.Drawing.Size(32, 32);
            layoutRightEarIcon.TextSize = new global::System.Drawing.Size(0, 0);
            layoutRightEarIcon.TextToControlDistance = 0;
            layoutRightEarIcon.TextVisible = false;
            // 
            // layoutTestResultHeader
            // 
            layoutTestResultHeader.Control = testResultHeader;
            resources.ApplyResources(layoutTestResultHeader, "layoutTestResultHeader");
            layoutTestResultHeader.Location = new global::System.Drawing.Point(32, 0);
            layoutTestResultHeader.MaxSize = new global::System.Drawing.Size(0, 30);
            layoutTestResultHeader.MinSize = new global::System.Drawing.Size(14, 30);
            layoutTestResultHeader.Name = "layoutTestResultHeader";
            layoutTestResultHeader.Size = new global::System.Drawing.Size(265, 32);
            layoutTestResultHeader.SizeConstraintsType = global::DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutTestResultHeader.TextSize = new global::System.Drawing.Size(0, 0);
            layoutTestResultHeader.TextToControlDistance = 0;
            layoutTestResultHeader.TextVisible = false;
            // 
            // testInformation
            // 
            resources.ApplyResources(testInformation, "testInformation");
            testInformation.Name = "testInformation";
            testInformation.SelectedTabPage = tabTestResult;
            testInformation.TabPages.AddRange(new XtraTabPage[] {
                tabTestResult,
                tabCalibration,
                tabAdditionalTestInformation,
                tabComments
            });
            // 
            // tabCalibration
            // 
            tabCalibration.Name = "tabCalibration";
            resources.ApplyResources(tabCalibration, "tabCalibration");
            // 
            // tabAdditionalTestInformation
            // 
            tabAdditionalTestInformation.Name = "tabAdditionalTestInformation";
            resources.ApplyResources(tabAdditionalTestInformation, "tabAdditionalTestInformation");
            // 
            // tabComments
            // 
            tabComments.Name = "tabComments";
            resources.ApplyResources(tabComments, "tabComments");
            // 
            // TeoaeQuickTestViewer
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(testInformation);
            DoubleBuffered = true;
            Name = "TeoaeQuickTestViewer";
            ((global::System.ComponentModel.ISupportInitialize) (gridView1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize) (gridView2)).EndInit();
            tabTestResult.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize) (testLayout)).EndInit();
            testLayout.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize) (teoaeProgress.Properties)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize) (waveForm)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize) (_rightEarImage.Properties)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize) (spectrumChart)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize) (_leftEarImage.Properties)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize) (layoutControlGroup1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize) (layoutLeftEarIcon)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize) (layoutSpectrumChart)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize) (layoutWaveForm)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize) (layoutArtefactLabel)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize) (layoutStabilityLabel)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize) (emptySpaceItem1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize) (layoutTestResultLabel)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize) (layoutTeoaeProgress)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize) (layoutRightEarIcon)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize) (layoutTestResultHeader)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize) (testInformation)).EndInit();
            testInformation.ResumeLayout(false);
            ResumeLayout(false);
        }
        #region Fields
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraTab.XtraTabPage tabTestResult;
        private DevExpress.XtraLayout.LayoutControl testLayout;
        private PictureEdit _leftEarImage;
        private DevExpress.XtraEditors.LabelControl testResultHeader;
        private PictureEdit _rightEarImage;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutLeftEarIcon;
        private DevExpress.XtraLayout.LayoutControlItem layoutTestResultHeader;
        private DevExpress.XtraLayout.LayoutControlItem layoutRightEarIcon;
        private DevExpress.XtraTab.XtraTabControl testInformation;
        private DevExpress.XtraTab.XtraTabPage tabAdditionalTestInformation;
        private System.Windows.Forms.DataVisualization.Charting.Chart spectrumChart;
        private DevExpress.XtraLayout.LayoutControlItem layoutSpectrumChart;
        private System.Windows.Forms.DataVisualization.Charting.Chart waveForm;
        private DevExpress.XtraLayout.LayoutControlItem layoutWaveForm;
        private DevExpress.XtraEditors.LabelControl testResultLabel;
        private DevExpress.XtraEditors.LabelControl stabilityLabel;
        private DevExpress.XtraEditors.LabelControl artefactLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutArtefactLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutStabilityLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutTestResultLabel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.ProgressBarControl teoaeProgress;
        private DevExpress.XtraLayout.LayoutControlItem layoutTeoaeProgress;
        private XtraTabPage tabCalibration;
        private XtraTabPage tabComments;
        #endregion
    }
}
