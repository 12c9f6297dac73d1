namespace QuareVel.Vemp.Viewer.WindowsForms.Viewer.LatencyDetails
{
    partial class VempLatencyDetailsView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VempLatencyDetailsView));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.bandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.isVisibleColumn = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.repositoryCheckEditIsVisible = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.earColumn = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.levelColumn = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.frequencyColumn = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.peak1Column = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.peak2Column = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.p2ToP1Column = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.p1DifferenceColumn = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.n1DifferenceColumn = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.asymmetryRatioColumn = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.levelBand = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.latenciesBand = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.PeakToPeakAmplitude = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.interauralBand = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bandedGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryCheckEditIsVisible)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.gridControl1);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.bandedGridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryCheckEditIsVisible});
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.bandedGridView1});
            // 
            // bandedGridView1
            // 
            this.bandedGridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.levelBand,
            this.latenciesBand,
            this.PeakToPeakAmplitude,
            this.interauralBand});
            this.bandedGridView1.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.isVisibleColumn,
            this.earColumn,
            this.levelColumn,
            this.frequencyColumn,
            this.peak1Column,
            this.peak2Column,
            this.p2ToP1Column,
            this.p1DifferenceColumn,
            this.n1DifferenceColumn,
            this.asymmetryRatioColumn});
            this.bandedGridView1.GridControl = this.gridControl1;
            this.bandedGridView1.Name = "bandedGridView1";
            this.bandedGridView1.OptionsView.ShowGroupPanel = false;
            // 
            // isVisibleColumn
            // 
            resources.ApplyResources(this.isVisibleColumn, "isVisibleColumn");
            this.isVisibleColumn.ColumnEdit = this.repositoryCheckEditIsVisible;
            this.isVisibleColumn.FieldName = "IsVisible";
            this.isVisibleColumn.Name = "isVisibleColumn";
            this.isVisibleColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.isVisibleColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.isVisibleColumn.OptionsColumn.FixedWidth = true;
            this.isVisibleColumn.OptionsColumn.ShowCaption = false;
            this.isVisibleColumn.OptionsFilter.AllowAutoFilter = false;
            this.isVisibleColumn.OptionsFilter.AllowFilterModeChanging = DevExpress.Utils.DefaultBoolean.False;
            // 
            // repositoryCheckEditIsVisible
            // 
            resources.ApplyResources(this.repositoryCheckEditIsVisible, "repositoryCheckEditIsVisible");
            this.repositoryCheckEditIsVisible.Name = "repositoryCheckEditIsVisible";
            // 
            // earColumn
            // 
            this.earColumn.AppearanceCell.Options.UseTextOptions = true;
            this.earColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.earColumn.AppearanceHeader.Options.UseTextOptions = true;
            this.earColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.earColumn, "earColumn");
            this.earColumn.FieldName = "EarString";
            this.earColumn.MinWidth = 41;
            this.earColumn.Name = "earColumn";
            this.earColumn.OptionsColumn.AllowEdit = false;
            this.earColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.earColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.earColumn.OptionsFilter.AllowAutoFilter = false;
            this.earColumn.OptionsFilter.AllowFilter = false;
            // 
            // levelColumn
            // 
            this.levelColumn.AppearanceCell.Options.UseTextOptions = true;
            this.levelColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.levelColumn.AppearanceHeader.Options.UseTextOptions = true;
            this.levelColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.levelColumn, "levelColumn");
            this.levelColumn.FieldName = "DbValue";
            this.levelColumn.MinWidth = 41;
            this.levelColumn.Name = "levelColumn";
            this.levelColumn.OptionsColumn.AllowEdit = false;
            this.levelColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.levelColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.levelColumn.OptionsFilter.AllowAutoFilter = false;
            this.levelColumn.OptionsFilter.AllowFilter = false;
            // 
            // frequencyColumn
            // 
            this.frequencyColumn.AppearanceCell.Options.UseTextOptions = true;
            this.frequencyColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.frequencyColumn.AppearanceHeader.Options.UseTextOptions = true;
            this.frequencyColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.frequencyColumn, "frequencyColumn");
            this.frequencyColumn.FieldName = "FrequencyValue";
            this.frequencyColumn.MinWidth = 41;
            this.frequencyColumn.Name = "frequencyColumn";
            this.frequencyColumn.OptionsColumn.AllowEdit = false;
            this.frequencyColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.frequencyColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.frequencyColumn.OptionsFilter.AllowAutoFilter = false;
            this.frequencyColumn.OptionsFilter.AllowFilter = false;
            // 
            // peak1Column
            // 
            this.peak1Column.AppearanceCell.Options.UseTextOptions = true;
            this.peak1Column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.peak1Column.AppearanceHeader.Options.UseTextOptions = true;
            this.peak1Column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.peak1Column, "peak1Column");
            this.peak1Column.FieldName = "Peak1Value";
            this.peak1Column.MinWidth = 66;
            this.peak1Column.Name = "peak1Column";
            this.peak1Column.OptionsColumn.AllowEdit = false;
            this.peak1Column.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.peak1Column.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.peak1Column.OptionsFilter.AllowAutoFilter = false;
            this.peak1Column.OptionsFilter.AllowFilter = false;
            // 
            // peak2Column
            // 
            this.peak2Column.AppearanceCell.Options.UseTextOptions = true;
            this.peak2Column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.peak2Column.AppearanceHeader.Options.UseTextOptions = true;
            this.peak2Column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.peak2Column, "peak2Column");
            this.peak2Column.FieldName = "Peak2Value";
            this.peak2Column.MinWidth = 66;
            this.peak2Column.Name = "peak2Column";
            this.peak2Column.OptionsColumn.AllowEdit = false;
            this.peak2Column.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.peak2Column.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.peak2Column.OptionsFilter.AllowAutoFilter = false;
            this.peak2Column.OptionsFilter.AllowFilter = false;
            // 
            // p2ToP1Column
            // 
            this.p2ToP1Column.AppearanceCell.Options.UseTextOptions = true;
            this.p2ToP1Column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.p2ToP1Column.AppearanceHeader.Options.UseTextOptions = true;
            this.p2ToP1Column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.p2ToP1Column, "p2ToP1Column");
            this.p2ToP1Column.FieldName = "PeakToPeakAmplitudeValue";
            this.p2ToP1Column.MinWidth = 25;
            this.p2ToP1Column.Name = "p2ToP1Column";
            this.p2ToP1Column.OptionsColumn.AllowEdit = false;
            this.p2ToP1Column.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.p2ToP1Column.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.p2ToP1Column.OptionsFilter.AllowAutoFilter = false;
            this.p2ToP1Column.OptionsFilter.AllowFilter = false;
            // 
            // p1DifferenceColumn
            // 
            this.p1DifferenceColumn.AppearanceCell.Options.UseTextOptions = true;
            this.p1DifferenceColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.p1DifferenceColumn.AppearanceHeader.Options.UseTextOptions = true;
            this.p1DifferenceColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.p1DifferenceColumn, "p1DifferenceColumn");
            this.p1DifferenceColumn.FieldName = "InterAural1Value";
            this.p1DifferenceColumn.Name = "p1DifferenceColumn";
            this.p1DifferenceColumn.OptionsColumn.AllowEdit = false;
            this.p1DifferenceColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.p1DifferenceColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.p1DifferenceColumn.OptionsFilter.AllowAutoFilter = false;
            this.p1DifferenceColumn.OptionsFilter.AllowFilter = false;
            // 
            // n1DifferenceColumn
            // 
            this.n1DifferenceColumn.AppearanceCell.Options.UseTextOptions = true;
            this.n1DifferenceColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.n1DifferenceColumn.AppearanceHeader.Options.UseTextOptions = true;
            this.n1DifferenceColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.n1DifferenceColumn, "n1DifferenceColumn");
            this.n1DifferenceColumn.FieldName = "InterAural2Value";
            this.n1DifferenceColumn.Name = "n1DifferenceColumn";
            this.n1DifferenceColumn.OptionsColumn.AllowEdit = false;
            this.n1DifferenceColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.n1DifferenceColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.n1DifferenceColumn.OptionsFilter.AllowAutoFilter = false;
            this.n1DifferenceColumn.OptionsFilter.AllowFilter = false;
            // 
            // asymmetryRatioColumn
            // 
            this.asymmetryRatioColumn.AppearanceCell.Options.UseTextOptions = true;
            this.asymmetryRatioColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.asymmetryRatioColumn.AppearanceHeader.Options.UseTextOptions = true;
            this.asymmetryRatioColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.asymmetryRatioColumn, "asymmetryRatioColumn");
            this.asymmetryRatioColumn.FieldName = "AsymmetryRatioValue";
            this.asymmetryRatioColumn.Name = "asymmetryRatioColumn";
            this.asymmetryRatioColumn.OptionsColumn.AllowEdit = false;
            this.asymmetryRatioColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.asymmetryRatioColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.asymmetryRatioColumn.OptionsFilter.AllowAutoFilter = false;
            this.asymmetryRatioColumn.OptionsFilter.AllowFilter = false;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlGroup1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(568, 278);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gridControl1;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(568, 277);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 277);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(104, 1);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(568, 1);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // levelBand
            // 
            this.levelBand.Columns.Add(this.isVisibleColumn);
            this.levelBand.Columns.Add(this.earColumn);
            this.levelBand.Columns.Add(this.levelColumn);
            this.levelBand.Columns.Add(this.frequencyColumn);
            resources.ApplyResources(this.levelBand, "levelBand");
            this.levelBand.VisibleIndex = 0;
            // 
            // latenciesBand
            // 
            this.latenciesBand.AppearanceHeader.Options.UseTextOptions = true;
            this.latenciesBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.latenciesBand, "latenciesBand");
            this.latenciesBand.Columns.Add(this.peak1Column);
            this.latenciesBand.Columns.Add(this.peak2Column);
            this.latenciesBand.VisibleIndex = 1;
            // 
            // PeakToPeakAmplitude
            // 
            this.PeakToPeakAmplitude.AppearanceHeader.Options.UseTextOptions = true;
            this.PeakToPeakAmplitude.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.PeakToPeakAmplitude, "PeakToPeakAmplitude");
            this.PeakToPeakAmplitude.Columns.Add(this.p2ToP1Column);
            this.PeakToPeakAmplitude.VisibleIndex = 2;
            // 
            // interauralBand
            // 
            this.interauralBand.AppearanceHeader.Options.UseTextOptions = true;
            this.interauralBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.interauralBand, "interauralBand");
            this.interauralBand.Columns.Add(this.p1DifferenceColumn);
            this.interauralBand.Columns.Add(this.n1DifferenceColumn);
            this.interauralBand.Columns.Add(this.asymmetryRatioColumn);
            this.interauralBand.VisibleIndex = 3;
            // 
            // VempLatencyDetailsView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "VempLatencyDetailsView";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bandedGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryCheckEditIsVisible)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView bandedGridView1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn levelColumn;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn peak1Column;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn peak2Column;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn p2ToP1Column;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn isVisibleColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryCheckEditIsVisible;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn earColumn;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn frequencyColumn;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn p1DifferenceColumn;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn n1DifferenceColumn;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn asymmetryRatioColumn;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand levelBand;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand latenciesBand;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand PeakToPeakAmplitude;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand interauralBand;
    }
}
