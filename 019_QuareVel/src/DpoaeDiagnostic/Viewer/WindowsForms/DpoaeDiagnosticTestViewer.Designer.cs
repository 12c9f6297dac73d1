using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTab;
using QuareVel.Properties;

namespace QuareVel.DpoaeDiagnostic.Viewer.WindowsForms
{
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1633:FileMustHaveHeader", Justification = "Reviewed. Suppression is OK here.")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1101:PrefixLocalCallsWithThis", Justification = "Reviewed. Suppression is OK here.")]
    public sealed partial class DpoaeDiagnosticTestViewer
    {
        private System.ComponentModel.IContainer components;
        private PictureEdit _rightEarImage;
        private LabelControl testResultHeader;
        private PictureEdit _leftEarImage;
        private XtraTabControl testInformationTabControl;
        private XtraTabPage tabDpChart;
        private GridControl gridControl1;
        private GridView resultGridView;
        private RepositoryItemImageComboBox testResultImage;
        private XtraTabPage tabTestSettings;
        private XtraTabPage tabComments;
        private GridColumn gridColumnDbLevel;
        private GridColumn gridColumnFrequency1;
        private GridColumn gridColumnFrequency2;
        private GridColumn gridColumnFrequency3;
        private GridColumn gridColumnFrequency4;
        private GridColumn gridColumnFrequenc5;
        private GridColumn gridColumnFrequency6;
        private XtraTabPage tabDpIoFunctions;
        private XtraTabPage tabDpGram;
        private LayoutControl viewerLayoutControl;
        private LayoutControlGroup layoutViewerControl;
        private LayoutControlItem layoutViewerTitle;
        private LayoutControlItem layoutLeftEarIcon;
        private LayoutControlItem layoutRightEarIcon;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutTabControl;
        private SplitterItem splitterItem1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DpoaeDiagnosticTestViewer));
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.resultGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnDbLevel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFrequency1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.testResultImage = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumnFrequency2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFrequency3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFrequency4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFrequenc5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFrequency6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this._leftEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.viewerLayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this._rightEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.testInformationTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabDpChart = new DevExpress.XtraTab.XtraTabPage();
            this.tabDpGram = new DevExpress.XtraTab.XtraTabPage();
            this.tabDpIoFunctions = new DevExpress.XtraTab.XtraTabPage();
            this.tabTestSettings = new DevExpress.XtraTab.XtraTabPage();
            this.tabComments = new DevExpress.XtraTab.XtraTabPage();
            this.testResultHeader = new DevExpress.XtraEditors.LabelControl();
            this.layoutViewerControl = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutViewerTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutLeftEarIcon = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutRightEarIcon = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutTabControl = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testResultImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewerLayoutControl)).BeginInit();
            this.viewerLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testInformationTabControl)).BeginInit();
            this.testInformationTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewerControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewerTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLeftEarIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRightEarIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTabControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.resultGridView;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.testResultImage});
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.resultGridView});
            // 
            // resultGridView
            // 
            this.resultGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnDbLevel,
            this.gridColumnFrequency1,
            this.gridColumnFrequency2,
            this.gridColumnFrequency3,
            this.gridColumnFrequency4,
            this.gridColumnFrequenc5,
            this.gridColumnFrequency6});
            this.resultGridView.FixedLineWidth = 1;
            this.resultGridView.GridControl = this.gridControl1;
            this.resultGridView.Name = "resultGridView";
            this.resultGridView.OptionsBehavior.Editable = false;
            this.resultGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.resultGridView.OptionsView.ColumnAutoWidth = false;
            this.resultGridView.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumnDbLevel
            // 
            resources.ApplyResources(this.gridColumnDbLevel, "gridColumnDbLevel");
            this.gridColumnDbLevel.FieldName = "DbValue";
            this.gridColumnDbLevel.MinWidth = 73;
            this.gridColumnDbLevel.Name = "gridColumnDbLevel";
            this.gridColumnDbLevel.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnFrequency1
            // 
            this.gridColumnFrequency1.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnFrequency1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gridColumnFrequency1, "gridColumnFrequency1");
            this.gridColumnFrequency1.ColumnEdit = this.testResultImage;
            this.gridColumnFrequency1.FieldName = "Frequence1Value";
            this.gridColumnFrequency1.MinWidth = 43;
            this.gridColumnFrequency1.Name = "gridColumnFrequency1";
            this.gridColumnFrequency1.OptionsColumn.ReadOnly = true;
            // 
            // testResultImage
            // 
            resources.ApplyResources(this.testResultImage, "testResultImage");
            this.testResultImage.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("testResultImage.Buttons"))))});
            this.testResultImage.Name = "testResultImage";
            this.testResultImage.ReadOnly = true;
            // 
            // gridColumnFrequency2
            // 
            this.gridColumnFrequency2.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnFrequency2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gridColumnFrequency2, "gridColumnFrequency2");
            this.gridColumnFrequency2.ColumnEdit = this.testResultImage;
            this.gridColumnFrequency2.FieldName = "Frequence2Value";
            this.gridColumnFrequency2.MinWidth = 37;
            this.gridColumnFrequency2.Name = "gridColumnFrequency2";
            this.gridColumnFrequency2.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnFrequency3
            // 
            this.gridColumnFrequency3.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnFrequency3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gridColumnFrequency3, "gridColumnFrequency3");
            this.gridColumnFrequency3.ColumnEdit = this.testResultImage;
            this.gridColumnFrequency3.FieldName = "Frequence3Value";
            this.gridColumnFrequency3.MinWidth = 37;
            this.gridColumnFrequency3.Name = "gridColumnFrequency3";
            this.gridColumnFrequency3.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnFrequency4
            // 
            this.gridColumnFrequency4.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnFrequency4.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gridColumnFrequency4, "gridColumnFrequency4");
            this.gridColumnFrequency4.ColumnEdit = this.testResultImage;
            this.gridColumnFrequency4.FieldName = "Frequence4Value";
            this.gridColumnFrequency4.MinWidth = 37;
            this.gridColumnFrequency4.Name = "gridColumnFrequency4";
            this.gridColumnFrequency4.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnFrequenc5
            // 
            this.gridColumnFrequenc5.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnFrequenc5.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gridColumnFrequenc5, "gridColumnFrequenc5");
            this.gridColumnFrequenc5.ColumnEdit = this.testResultImage;
            this.gridColumnFrequenc5.FieldName = "Frequence5Value";
            this.gridColumnFrequenc5.MinWidth = 37;
            this.gridColumnFrequenc5.Name = "gridColumnFrequenc5";
            this.gridColumnFrequenc5.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnFrequency6
            // 
            this.gridColumnFrequency6.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnFrequency6.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gridColumnFrequency6, "gridColumnFrequency6");
            this.gridColumnFrequency6.ColumnEdit = this.testResultImage;
            this.gridColumnFrequency6.FieldName = "Frequence6Value";
            this.gridColumnFrequency6.MinWidth = 37;
            this.gridColumnFrequency6.Name = "gridColumnFrequency6";
            this.gridColumnFrequency6.OptionsColumn.ReadOnly = true;
            // 
            // _leftEarImage
            // 
            resources.ApplyResources(this._leftEarImage, "_leftEarImage");
            this._leftEarImage.Name = "_leftEarImage";
            this._leftEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_leftEarImage.Properties.Appearance.BackColor")));
            this._leftEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._leftEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._leftEarImage.StyleController = this.viewerLayoutControl;
            // 
            // viewerLayoutControl
            // 
            this.viewerLayoutControl.AllowCustomizationMenu = false;
            this.viewerLayoutControl.Controls.Add(this._rightEarImage);
            this.viewerLayoutControl.Controls.Add(this.testInformationTabControl);
            this.viewerLayoutControl.Controls.Add(this._leftEarImage);
            this.viewerLayoutControl.Controls.Add(this.gridControl1);
            this.viewerLayoutControl.Controls.Add(this.testResultHeader);
            resources.ApplyResources(this.viewerLayoutControl, "viewerLayoutControl");
            this.viewerLayoutControl.Name = "viewerLayoutControl";
            this.viewerLayoutControl.Root = this.layoutViewerControl;
            // 
            // _rightEarImage
            // 
            resources.ApplyResources(this._rightEarImage, "_rightEarImage");
            this._rightEarImage.Name = "_rightEarImage";
            this._rightEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_rightEarImage.Properties.Appearance.BackColor")));
            this._rightEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._rightEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._rightEarImage.StyleController = this.viewerLayoutControl;
            // 
            // testInformationTabControl
            // 
            resources.ApplyResources(this.testInformationTabControl, "testInformationTabControl");
            this.testInformationTabControl.Name = "testInformationTabControl";
            this.testInformationTabControl.SelectedTabPage = this.tabDpChart;
            this.testInformationTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabDpChart,
            this.tabDpGram,
            this.tabDpIoFunctions,
            this.tabTestSettings,
            this.tabComments});
            // 
            // tabDpChart
            // 
            this.tabDpChart.Name = "tabDpChart";
            resources.ApplyResources(this.tabDpChart, "tabDpChart");
            // 
            // tabDpGram
            // 
            resources.ApplyResources(this.tabDpGram, "tabDpGram");
            this.tabDpGram.Name = "tabDpGram";
            // 
            // tabDpIoFunctions
            // 
            this.tabDpIoFunctions.Name = "tabDpIoFunctions";
            resources.ApplyResources(this.tabDpIoFunctions, "tabDpIoFunctions");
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
            // testResultHeader
            // 
            this.testResultHeader.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("testResultHeader.Appearance.Font")));
            this.testResultHeader.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.testResultHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.testResultHeader, "testResultHeader");
            this.testResultHeader.Name = "testResultHeader";
            this.testResultHeader.StyleController = this.viewerLayoutControl;
            // 
            // layoutViewerControl
            // 
            resources.ApplyResources(this.layoutViewerControl, "layoutViewerControl");
            this.layoutViewerControl.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutViewerControl.GroupBordersVisible = false;
            this.layoutViewerControl.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutViewerTitle,
            this.layoutLeftEarIcon,
            this.layoutRightEarIcon,
            this.layoutControlItem1,
            this.layoutTabControl,
            this.splitterItem1});
            this.layoutViewerControl.Location = new System.Drawing.Point(0, 0);
            this.layoutViewerControl.Name = "Root";
            this.layoutViewerControl.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.layoutViewerControl.Size = new System.Drawing.Size(492, 683);
            this.layoutViewerControl.TextVisible = false;
            // 
            // layoutViewerTitle
            // 
            this.layoutViewerTitle.Control = this.testResultHeader;
            resources.ApplyResources(this.layoutViewerTitle, "layoutViewerTitle");
            this.layoutViewerTitle.Location = new System.Drawing.Point(37, 0);
            this.layoutViewerTitle.MaxSize = new System.Drawing.Size(0, 30);
            this.layoutViewerTitle.MinSize = new System.Drawing.Size(271, 30);
            this.layoutViewerTitle.Name = "layoutViewerTitle";
            this.layoutViewerTitle.Size = new System.Drawing.Size(412, 30);
            this.layoutViewerTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutViewerTitle.TextSize = new System.Drawing.Size(0, 0);
            this.layoutViewerTitle.TextToControlDistance = 0;
            this.layoutViewerTitle.TextVisible = false;
            // 
            // layoutLeftEarIcon
            // 
            this.layoutLeftEarIcon.Control = this._rightEarImage;
            resources.ApplyResources(this.layoutLeftEarIcon, "layoutLeftEarIcon");
            this.layoutLeftEarIcon.Location = new System.Drawing.Point(0, 0);
            this.layoutLeftEarIcon.Name = "layoutLeftEarIcon";
            this.layoutLeftEarIcon.Size = new System.Drawing.Size(37, 30);
            this.layoutLeftEarIcon.TextSize = new System.Drawing.Size(0, 0);
            this.layoutLeftEarIcon.TextToControlDistance = 0;
            this.layoutLeftEarIcon.TextVisible = false;
            // 
            // layoutRightEarIcon
            // 
            this.layoutRightEarIcon.Control = this._leftEarImage;
            resources.ApplyResources(this.layoutRightEarIcon, "layoutRightEarIcon");
            this.layoutRightEarIcon.Location = new System.Drawing.Point(449, 0);
            this.layoutRightEarIcon.Name = "layoutRightEarIcon";
            this.layoutRightEarIcon.Size = new System.Drawing.Size(37, 30);
            this.layoutRightEarIcon.TextSize = new System.Drawing.Size(0, 0);
            this.layoutRightEarIcon.TextToControlDistance = 0;
            this.layoutRightEarIcon.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gridControl1;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(486, 223);
            this.layoutControlItem1.Spacing = new DevExpress.XtraLayout.Utils.Padding(4, 4, 0, 0);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutTabControl
            // 
            this.layoutTabControl.Control = this.testInformationTabControl;
            resources.ApplyResources(this.layoutTabControl, "layoutTabControl");
            this.layoutTabControl.Location = new System.Drawing.Point(0, 258);
            this.layoutTabControl.Name = "layoutTabControl";
            this.layoutTabControl.Size = new System.Drawing.Size(486, 419);
            this.layoutTabControl.TextSize = new System.Drawing.Size(0, 0);
            this.layoutTabControl.TextToControlDistance = 0;
            this.layoutTabControl.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            resources.ApplyResources(this.splitterItem1, "splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(0, 253);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(486, 5);
            // 
            // DpoaeDiagnosticTestViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.viewerLayoutControl);
            this.DoubleBuffered = true;
            this.Name = "DpoaeDiagnosticTestViewer";
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testResultImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewerLayoutControl)).EndInit();
            this.viewerLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testInformationTabControl)).EndInit();
            this.testInformationTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewerControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewerTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLeftEarIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRightEarIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTabControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
