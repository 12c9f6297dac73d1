namespace QuareVel.Vemp.Viewer.WindowsForms.Viewer.VempChartViewer {
    partial class VempChartViewer {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            if (disposing && (_toolTip1 != null)) {
                _toolTip1.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VempChartViewer));
            this._layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this._vempChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this._toolTip1 = new System.Windows.Forms.ToolTip();
            this._labelStatusLine = new DevExpress.XtraEditors.LabelControl();
            this._pictureEditLeftEar = new DevExpress.XtraEditors.PictureEdit();
            this._picutureEditRightEar = new DevExpress.XtraEditors.PictureEdit();
            this._labelHeader = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this._layoutHeaderText = new DevExpress.XtraLayout.LayoutControlItem();
            this._layoutPicutreEditRightEar = new DevExpress.XtraLayout.LayoutControlItem();
            this._layoutPictureEditLeftEar = new DevExpress.XtraLayout.LayoutControlItem();
            this._layoutNormAreaInfo = new DevExpress.XtraLayout.LayoutControlItem();
            this._layoutVempChart = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this._layoutControl1)).BeginInit();
            this._layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._vempChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictureEditLeftEar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._picutureEditRightEar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutHeaderText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutPicutreEditRightEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutPictureEditLeftEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutNormAreaInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutVempChart)).BeginInit();
            this.SuspendLayout();
            // 
            // _layoutControl1
            // 
            this._layoutControl1.Controls.Add(this._vempChart);
            this._layoutControl1.Controls.Add(this._labelStatusLine);
            this._layoutControl1.Controls.Add(this._pictureEditLeftEar);
            this._layoutControl1.Controls.Add(this._picutureEditRightEar);
            this._layoutControl1.Controls.Add(this._labelHeader);
            resources.ApplyResources(this._layoutControl1, "_layoutControl1");
            this._layoutControl1.Name = "_layoutControl1";
            this._layoutControl1.OptionsView.UseDefaultDragAndDropRendering = false;
            this._layoutControl1.Root = this.layoutControlGroup1;
            // 
            // _vempChart
            // 
            resources.ApplyResources(this._vempChart, "_vempChart");
            this._vempChart.Name = "_vempChart";
            // 
            // _toolTip1
            // 
            this._toolTip1.AutoPopDelay = 32766;
            this._toolTip1.InitialDelay = 0;
            this._toolTip1.ReshowDelay = 0;
            this._toolTip1.AutomaticDelay = 0;
            this._toolTip1.ShowAlways = true;
            this._toolTip1.IsBalloon = false;
            this._toolTip1.BackColor = System.Drawing.Color.AliceBlue;
            this._toolTip1.SetToolTip(this._vempChart, "");
            // 
            // _labelStatusLine
            // 
            this._labelStatusLine.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_labelStatusLine.Appearance.Font")));
            resources.ApplyResources(this._labelStatusLine, "_labelStatusLine");
            this._labelStatusLine.Name = "_labelStatusLine";
            this._labelStatusLine.StyleController = this._layoutControl1;
            // 
            // _pictureEditLeftEar
            // 
            resources.ApplyResources(this._pictureEditLeftEar, "_pictureEditLeftEar");
            this._pictureEditLeftEar.Name = "_pictureEditLeftEar";
            this._pictureEditLeftEar.Properties.AllowFocused = false;
            this._pictureEditLeftEar.Properties.AllowScrollViaMouseDrag = false;
            this._pictureEditLeftEar.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_pictureEditLeftEar.Properties.Appearance.BackColor")));
            this._pictureEditLeftEar.Properties.Appearance.Options.UseBackColor = true;
            this._pictureEditLeftEar.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._pictureEditLeftEar.Properties.ReadOnly = true;
            this._pictureEditLeftEar.StyleController = this._layoutControl1;
            // 
            // _picutureEditRightEar
            // 
            resources.ApplyResources(this._picutureEditRightEar, "_picutureEditRightEar");
            this._picutureEditRightEar.Name = "_picutureEditRightEar";
            this._picutureEditRightEar.Properties.AllowFocused = false;
            this._picutureEditRightEar.Properties.AllowScrollViaMouseDrag = false;
            this._picutureEditRightEar.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_picutureEditRightEar.Properties.Appearance.BackColor")));
            this._picutureEditRightEar.Properties.Appearance.Options.UseBackColor = true;
            this._picutureEditRightEar.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._picutureEditRightEar.Properties.ReadOnly = true;
            this._picutureEditRightEar.StyleController = this._layoutControl1;
            // 
            // _labelHeader
            // 
            this._labelHeader.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_labelHeader.Appearance.Font")));
            this._labelHeader.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this._labelHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this._labelHeader, "_labelHeader");
            this._labelHeader.Name = "_labelHeader";
            this._labelHeader.StyleController = this._layoutControl1;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this._layoutHeaderText,
            this._layoutPicutreEditRightEar,
            this._layoutPictureEditLeftEar,
            this._layoutNormAreaInfo,
            this._layoutVempChart});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(380, 390);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // _layoutHeaderText
            // 
            this._layoutHeaderText.Control = this._labelHeader;
            resources.ApplyResources(this._layoutHeaderText, "_layoutHeaderText");
            this._layoutHeaderText.Location = new System.Drawing.Point(32, 0);
            this._layoutHeaderText.Name = "_layoutHeaderText";
            this._layoutHeaderText.ShowInCustomizationForm = false;
            this._layoutHeaderText.Size = new System.Drawing.Size(296, 30);
            this._layoutHeaderText.TextSize = new System.Drawing.Size(0, 0);
            this._layoutHeaderText.TextToControlDistance = 0;
            this._layoutHeaderText.TextVisible = false;
            // 
            // _layoutPicutreEditRightEar
            // 
            this._layoutPicutreEditRightEar.Control = this._picutureEditRightEar;
            resources.ApplyResources(this._layoutPicutreEditRightEar, "_layoutPicutreEditRightEar");
            this._layoutPicutreEditRightEar.Location = new System.Drawing.Point(0, 0);
            this._layoutPicutreEditRightEar.Name = "_layoutPicutreEditRightEar";
            this._layoutPicutreEditRightEar.Size = new System.Drawing.Size(32, 30);
            this._layoutPicutreEditRightEar.TextSize = new System.Drawing.Size(0, 0);
            this._layoutPicutreEditRightEar.TextToControlDistance = 0;
            this._layoutPicutreEditRightEar.TextVisible = false;
            // 
            // _layoutPictureEditLeftEar
            // 
            this._layoutPictureEditLeftEar.Control = this._pictureEditLeftEar;
            resources.ApplyResources(this._layoutPictureEditLeftEar, "_layoutPictureEditLeftEar");
            this._layoutPictureEditLeftEar.Location = new System.Drawing.Point(328, 0);
            this._layoutPictureEditLeftEar.Name = "_layoutPictureEditLeftEar";
            this._layoutPictureEditLeftEar.Size = new System.Drawing.Size(32, 30);
            this._layoutPictureEditLeftEar.TextSize = new System.Drawing.Size(0, 0);
            this._layoutPictureEditLeftEar.TextToControlDistance = 0;
            this._layoutPictureEditLeftEar.TextVisible = false;
            // 
            // _layoutNormAreaInfo
            // 
            this._layoutNormAreaInfo.Control = this._labelStatusLine;
            resources.ApplyResources(this._layoutNormAreaInfo, "_layoutNormAreaInfo");
            this._layoutNormAreaInfo.Image = ((System.Drawing.Image)(resources.GetObject("_layoutNormAreaInfo.Image")));
            this._layoutNormAreaInfo.Location = new System.Drawing.Point(0, 350);
            this._layoutNormAreaInfo.Name = "_layoutNormAreaInfo";
            this._layoutNormAreaInfo.Size = new System.Drawing.Size(360, 20);
            this._layoutNormAreaInfo.TextSize = new System.Drawing.Size(0, 0);
            this._layoutNormAreaInfo.TextToControlDistance = 0;
            this._layoutNormAreaInfo.TextVisible = false;
            // 
            // _layoutVempChart
            // 
            this._layoutVempChart.Control = this._vempChart;
            resources.ApplyResources(this._layoutVempChart, "_layoutVempChart");
            this._layoutVempChart.Location = new System.Drawing.Point(0, 30);
            this._layoutVempChart.Name = "_layoutVempChart";
            this._layoutVempChart.Size = new System.Drawing.Size(360, 320);
            this._layoutVempChart.TextSize = new System.Drawing.Size(0, 0);
            this._layoutVempChart.TextToControlDistance = 0;
            this._layoutVempChart.TextVisible = false;
            // 
            // VempChartViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._layoutControl1);
            this.Name = "VempChartViewer";
            ((System.ComponentModel.ISupportInitialize)(this._layoutControl1)).EndInit();
            this._layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._vempChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictureEditLeftEar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._picutureEditRightEar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutHeaderText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutPicutreEditRightEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutPictureEditLeftEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutNormAreaInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutVempChart)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl _layoutControl1;
        private System.Windows.Forms.DataVisualization.Charting.Chart _vempChart;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem _layoutVempChart;
        private DevExpress.XtraEditors.LabelControl _labelHeader;
        private DevExpress.XtraLayout.LayoutControlItem _layoutHeaderText;
        private DevExpress.XtraEditors.PictureEdit _picutureEditRightEar;
        private DevExpress.XtraLayout.LayoutControlItem _layoutPicutreEditRightEar;
        private DevExpress.XtraEditors.PictureEdit _pictureEditLeftEar;
        private DevExpress.XtraLayout.LayoutControlItem _layoutPictureEditLeftEar;
        private DevExpress.XtraEditors.LabelControl _labelStatusLine;
        private DevExpress.XtraLayout.LayoutControlItem _layoutNormAreaInfo;
        private System.Windows.Forms.ToolTip _toolTip1;
    }
}
