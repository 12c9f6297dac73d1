/*
 * Builds this viewer's control tree. A tab control holds three pages: the result page, an empty
 * additional-information page and an empty comments page, which the constructors fill. The result
 * page holds a layout control with the two ear images, a header, the spectrum chart, three value
 * labels and the peak candidate table, each positioned by a layout item. The chart gets one area
 * named "soaeSpectrum", which UpdateSpectrumChart looks up by that name. Texts and sizes come from
 * the resource manager.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace QuareVel.Soae.Viewer.WindowsForms
{
    partial class SoaeTestViewer
    {




        /// <summary>
        /// Container for designer components; Dispose releases it when managed resources are
        /// disposed.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private GridView gridView1;
        private GridView gridView2;

        private XtraTabPage tabTestResult;
        private DevExpress.XtraLayout.LayoutControl testLayout;
        private PictureEdit _leftEarImage;
        private LabelControl testResultHeader;
        private PictureEdit _rightEarImage;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutLeftEarIcon;
        private DevExpress.XtraLayout.LayoutControlItem layoutTestResultHeader;
        private DevExpress.XtraLayout.LayoutControlItem layoutRightEarIcon;
        private XtraTabControl testInformation;
        private XtraTabPage tabAdditionalTestInformation;
        private Chart spectrumChart;
        private DevExpress.XtraLayout.LayoutControlItem layoutSpectrumChart;
        private LabelControl dataPointLabel;
        private LabelControl sampRateLabel;
        private LabelControl dbALabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutSampRateLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutDataPointLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutDbALabel;
        private XtraTabPage tabComments;
        private TableLayoutPanel peakCandidateTable;
        private DevExpress.XtraLayout.LayoutControlItem layoutPeakCandidateTable;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;

        #region Component Designer generated code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SoaeTestViewer));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabTestResult = new DevExpress.XtraTab.XtraTabPage();
            this.testLayout = new DevExpress.XtraLayout.LayoutControl();
            this.peakCandidateTable = new System.Windows.Forms.TableLayoutPanel();
            this.dbALabel = new DevExpress.XtraEditors.LabelControl();
            this.dataPointLabel = new DevExpress.XtraEditors.LabelControl();
            this.sampRateLabel = new DevExpress.XtraEditors.LabelControl();
            this._rightEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.spectrumChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this._leftEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.testResultHeader = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutSpectrumChart = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutRightEarIcon = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutTestResultHeader = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutLeftEarIcon = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutPeakCandidateTable = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutSampRateLabel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDataPointLabel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDbALabel = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.testInformation = new DevExpress.XtraTab.XtraTabControl();
            this.tabAdditionalTestInformation = new DevExpress.XtraTab.XtraTabPage();
            this.tabComments = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.tabTestResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.testLayout)).BeginInit();
            this.testLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spectrumChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutSpectrumChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRightEarIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTestResultHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLeftEarIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutPeakCandidateTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutSampRateLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDataPointLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDbALabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testInformation)).BeginInit();
            this.testInformation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridView1
            // 
            this.gridView1.Name = "gridView1";
            // 
            // gridView2
            // 
            this.gridView2.Name = "gridView2";
            // 
            // tabTestResult
            // 
            this.tabTestResult.Controls.Add(this.testLayout);
            this.tabTestResult.Name = "tabTestResult";
            resources.ApplyResources(this.tabTestResult, "tabTestResult");
            // 
            // testLayout
            // 
            this.testLayout.AllowCustomizationMenu = false;
            this.testLayout.Controls.Add(this.peakCandidateTable);
            this.testLayout.Controls.Add(this.dbALabel);
            this.testLayout.Controls.Add(this.dataPointLabel);
            this.testLayout.Controls.Add(this.sampRateLabel);
            this.testLayout.Controls.Add(this._rightEarImage);
            this.testLayout.Controls.Add(this.spectrumChart);
            this.testLayout.Controls.Add(this._leftEarImage);
            this.testLayout.Controls.Add(this.testResultHeader);
            resources.ApplyResources(this.testLayout, "testLayout");
            this.testLayout.Name = "testLayout";
            this.testLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(718, 123, 407, 551);
            this.testLayout.OptionsView.UseDefaultDragAndDropRendering = false;
            this.testLayout.Root = this.layoutControlGroup1;
            // 
            // peakCandidateTable
            // 
            resources.ApplyResources(this.peakCandidateTable, "peakCandidateTable");
            this.peakCandidateTable.Name = "peakCandidateTable";
            // 
            // dbALabel
            // 
            resources.ApplyResources(this.dbALabel, "dbALabel");
            this.dbALabel.Name = "dbALabel";
            this.dbALabel.StyleController = this.testLayout;
            // 
            // dataPointLabel
            // 
            resources.ApplyResources(this.dataPointLabel, "dataPointLabel");
            this.dataPointLabel.Name = "dataPointLabel";
            this.dataPointLabel.StyleController = this.testLayout;
            // 
            // sampRateLabel
            // 
            resources.ApplyResources(this.sampRateLabel, "sampRateLabel");
            this.sampRateLabel.Name = "sampRateLabel";
            this.sampRateLabel.StyleController = this.testLayout;
            // 
            // _rightEarImage
            // 
            resources.ApplyResources(this._rightEarImage, "_rightEarImage");
            this._rightEarImage.Name = "_rightEarImage";
            this._rightEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_rightEarImage.Properties.Appearance.BackColor")));
            this._rightEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._rightEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._rightEarImage.StyleController = this.testLayout;
            // 
            // spectrumChart
            // 
            chartArea2.AxisX.IsLogarithmic = true;
            chartArea2.AxisX.IsStartedFromZero = false;
            chartArea2.AxisX.LabelStyle.Format = "{0:d}";
            chartArea2.AxisX.MajorGrid.Enabled = false;
            chartArea2.AxisX.MajorTickMark.Enabled = false;
            chartArea2.AxisX.Minimum = 500D;
            chartArea2.AxisX.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Horizontal;
            chartArea2.AxisX.TitleAlignment = System.Drawing.StringAlignment.Far;
            chartArea2.AxisX.Title = "kHz";
            chartArea2.AxisY.LabelStyle.Enabled = false;
            chartArea2.AxisY.MajorGrid.Enabled = false;
            chartArea2.AxisY.MajorTickMark.Enabled = false;
            chartArea2.AxisY.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Horizontal;
            chartArea2.AxisY.Title = "dB";
            chartArea2.AxisY.TitleAlignment = System.Drawing.StringAlignment.Far;
            chartArea2.Name = "soaeSpectrum";
            this.spectrumChart.ChartAreas.Add(chartArea2);
            resources.ApplyResources(this.spectrumChart, "spectrumChart");
            this.spectrumChart.Name = "spectrumChart";
            // 
            // _leftEarImage
            // 
            resources.ApplyResources(this._leftEarImage, "_leftEarImage");
            this._leftEarImage.Name = "_leftEarImage";
            this._leftEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_leftEarImage.Properties.Appearance.BackColor")));
            this._leftEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._leftEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._leftEarImage.StyleController = this.testLayout;
            // 
            // testResultHeader
            // 
            this.testResultHeader.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("testResultHeader.Appearance.Font")));
            this.testResultHeader.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.testResultHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.testResultHeader, "testResultHeader");
            this.testResultHeader.Name = "testResultHeader";
            this.testResultHeader.StyleController = this.testLayout;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.AppearanceGroup.BackColor = ((System.Drawing.Color)(resources.GetObject("layoutControlGroup1.AppearanceGroup.BackColor")));
            this.layoutControlGroup1.AppearanceGroup.BackColor2 = ((System.Drawing.Color)(resources.GetObject("layoutControlGroup1.AppearanceGroup.BackColor2")));
            this.layoutControlGroup1.AppearanceGroup.Options.UseBackColor = true;
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutSpectrumChart,
            this.layoutRightEarIcon,
            this.layoutTestResultHeader,
            this.layoutLeftEarIcon,
            this.layoutPeakCandidateTable,
            this.layoutSampRateLabel,
            this.layoutDataPointLabel,
            this.layoutDbALabel,
            this.emptySpaceItem1,
            this.emptySpaceItem2});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(639, 300);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutSpectrumChart
            // 
            this.layoutSpectrumChart.Control = this.spectrumChart;
            resources.ApplyResources(this.layoutSpectrumChart, "layoutSpectrumChart");
            this.layoutSpectrumChart.Location = new System.Drawing.Point(0, 32);
            this.layoutSpectrumChart.MinSize = new System.Drawing.Size(104, 24);
            this.layoutSpectrumChart.Name = "layoutSpectrumChart";
            this.layoutSpectrumChart.Size = new System.Drawing.Size(619, 24);
            this.layoutSpectrumChart.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutSpectrumChart.TextSize = new System.Drawing.Size(0, 0);
            this.layoutSpectrumChart.TextToControlDistance = 0;
            this.layoutSpectrumChart.TextVisible = false;
            // 
            // layoutRightEarIcon
            // 
            this.layoutRightEarIcon.Control = this._leftEarImage;
            resources.ApplyResources(this.layoutRightEarIcon, "layoutRightEarIcon");
            this.layoutRightEarIcon.Location = new System.Drawing.Point(581, 0);
            this.layoutRightEarIcon.Name = "layoutRightEarIcon";
            this.layoutRightEarIcon.Size = new System.Drawing.Size(38, 32);
            this.layoutRightEarIcon.TextSize = new System.Drawing.Size(0, 0);
            this.layoutRightEarIcon.TextToControlDistance = 0;
            this.layoutRightEarIcon.TextVisible = false;
            // 
            // layoutTestResultHeader
            // 
            this.layoutTestResultHeader.Control = this.testResultHeader;
            resources.ApplyResources(this.layoutTestResultHeader, "layoutTestResultHeader");
            this.layoutTestResultHeader.Location = new System.Drawing.Point(38, 0);
            this.layoutTestResultHeader.MaxSize = new System.Drawing.Size(0, 30);
            this.layoutTestResultHeader.MinSize = new System.Drawing.Size(14, 30);
            this.layoutTestResultHeader.Name = "layoutTestResultHeader";
            this.layoutTestResultHeader.Size = new System.Drawing.Size(543, 32);
            this.layoutTestResultHeader.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutTestResultHeader.TextSize = new System.Drawing.Size(0, 0);
            this.layoutTestResultHeader.TextToControlDistance = 0;
            this.layoutTestResultHeader.TextVisible = false;
            // 
            // layoutLeftEarIcon
            // 
            this.layoutLeftEarIcon.Control = this._rightEarImage;
            resources.ApplyResources(this.layoutLeftEarIcon, "layoutLeftEarIcon");
            this.layoutLeftEarIcon.Location = new System.Drawing.Point(0, 0);
            this.layoutLeftEarIcon.Name = "layoutLeftEarIcon";
            this.layoutLeftEarIcon.Size = new System.Drawing.Size(38, 32);
            this.layoutLeftEarIcon.TextSize = new System.Drawing.Size(0, 0);
            this.layoutLeftEarIcon.TextToControlDistance = 0;
            this.layoutLeftEarIcon.TextVisible = false;
            // 
            // layoutPeakCandidateTable
            // 
            this.layoutPeakCandidateTable.Control = this.peakCandidateTable;
            resources.ApplyResources(this.layoutPeakCandidateTable, "layoutPeakCandidateTable");
            this.layoutPeakCandidateTable.Location = new System.Drawing.Point(119, 56);
            this.layoutPeakCandidateTable.MaxSize = new System.Drawing.Size(500, 204);
            this.layoutPeakCandidateTable.MinSize = new System.Drawing.Size(500, 204);
            this.layoutPeakCandidateTable.Name = "layoutPeakCandidateTable";
            this.layoutPeakCandidateTable.Size = new System.Drawing.Size(500, 204);
            this.layoutPeakCandidateTable.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutPeakCandidateTable.TextSize = new System.Drawing.Size(72, 13);
            // 
            // layoutSampRateLabel
            // 
            this.layoutSampRateLabel.Control = this.sampRateLabel;
            resources.ApplyResources(this.layoutSampRateLabel, "layoutSampRateLabel");
            this.layoutSampRateLabel.Location = new System.Drawing.Point(40, 56);
            this.layoutSampRateLabel.Name = "layoutSampRateLabel";
            this.layoutSampRateLabel.Size = new System.Drawing.Size(79, 17);
            this.layoutSampRateLabel.TextSize = new System.Drawing.Size(72, 13);
            // 
            // layoutDataPointLabel
            // 
            this.layoutDataPointLabel.Control = this.dataPointLabel;
            resources.ApplyResources(this.layoutDataPointLabel, "layoutDataPointLabel");
            this.layoutDataPointLabel.Location = new System.Drawing.Point(40, 73);
            this.layoutDataPointLabel.Name = "layoutDataPointLabel";
            this.layoutDataPointLabel.Size = new System.Drawing.Size(79, 17);
            this.layoutDataPointLabel.TextSize = new System.Drawing.Size(72, 13);
            // 
            // layoutDbALabel
            // 
            this.layoutDbALabel.Control = this.dbALabel;
            resources.ApplyResources(this.layoutDbALabel, "layoutDbALabel");
            this.layoutDbALabel.Location = new System.Drawing.Point(40, 90);
            this.layoutDbALabel.Name = "layoutDbALabel";
            this.layoutDbALabel.Size = new System.Drawing.Size(79, 170);
            this.layoutDbALabel.TextSize = new System.Drawing.Size(72, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 260);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(519, 20);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(519, 20);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(619, 20);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem2, "emptySpaceItem2");
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 56);
            this.emptySpaceItem2.MaxSize = new System.Drawing.Size(40, 200);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(40, 200);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(40, 204);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // testInformation
            // 
            resources.ApplyResources(this.testInformation, "testInformation");
            this.testInformation.Name = "testInformation";
            this.testInformation.SelectedTabPage = this.tabTestResult;
            this.testInformation.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabTestResult,
            this.tabAdditionalTestInformation,
            this.tabComments});
            // 
            // tabAdditionalTestInformation
            // 
            this.tabAdditionalTestInformation.Name = "tabAdditionalTestInformation";
            resources.ApplyResources(this.tabAdditionalTestInformation, "tabAdditionalTestInformation");
            // 
            // tabComments
            // 
            this.tabComments.Name = "tabComments";
            resources.ApplyResources(this.tabComments, "tabComments");
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.sampRateLabel;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(40, 56);
            this.layoutControlItem1.Name = "layoutSampRateLabel";
            this.layoutControlItem1.Size = new System.Drawing.Size(79, 17);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(72, 13);
            this.layoutControlItem1.TextToControlDistance = 5;
            // 
            // SoaeTestViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.testInformation);
            this.DoubleBuffered = true;
            this.Name = "SoaeTestViewer";
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.tabTestResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.testLayout)).EndInit();
            this.testLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spectrumChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutSpectrumChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRightEarIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTestResultHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLeftEarIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutPeakCandidateTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutSampRateLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDataPointLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDbALabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testInformation)).EndInit();
            this.testInformation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Räumt alle verwendeten Ressourcen auf.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit dispose, not from a finalizer.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
