namespace QuareVel.Vemp.Viewer.WindowsForms.Viewer.VempChartViewerSetting {
  partial class VempChartViewerSettingsView {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VempChartViewerSettingsView));
      this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
      this._labelTraceOrderHeader = new DevExpress.XtraEditors.LabelControl();
      this._labelNormAreaHeader = new DevExpress.XtraEditors.LabelControl();
      this._labelEmgScalingHeader = new DevExpress.XtraEditors.LabelControl();
      this._labelFrequencyModeHeader = new DevExpress.XtraEditors.LabelControl();
      this._n1NormToNumber = new System.Windows.Forms.NumericUpDown();
      this._labelN1NormBetween = new System.Windows.Forms.Label();
      this._n1NormFromNumber = new System.Windows.Forms.NumericUpDown();
      this._labelP1NormBetween = new System.Windows.Forms.Label();
      this._p1NormToNumber = new System.Windows.Forms.NumericUpDown();
      this._p1NormFromNumber = new System.Windows.Forms.NumericUpDown();
      this._toggleSwitchN1Norm = new DevExpress.XtraEditors.ToggleSwitch();
      this._toggleSwitchP1Norm = new DevExpress.XtraEditors.ToggleSwitch();
      this._buttonVempTraceCustomView = new DevExpress.XtraEditors.CheckButton();
      this._labelTraceScalingHeader = new DevExpress.XtraEditors.LabelControl();
      this._toggleSwitchEmgScaling = new DevExpress.XtraEditors.ToggleSwitch();
      this._buttonVempTraceOrderWeighted = new DevExpress.XtraEditors.CheckButton();
      this._buttonVempTraceOrderOverlapped = new DevExpress.XtraEditors.CheckButton();
      this._buttonVempTraceOrderByLevel = new DevExpress.XtraEditors.CheckButton();
      this._buttonVempTraceOrderChronologically = new DevExpress.XtraEditors.CheckButton();
      this._buttonZoomOut = new DevExpress.XtraEditors.SimpleButton();
      this._buttonZoomIn = new DevExpress.XtraEditors.SimpleButton();
      this._toggleSwitchFrequencyMode = new DevExpress.XtraEditors.ToggleSwitch();
      this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
      this._layoutButtonZoomIn = new DevExpress.XtraLayout.LayoutControlItem();
      this._layoutButtonZoomOut = new DevExpress.XtraLayout.LayoutControlItem();
      this._layoutButtonVempTraceOrderChronologically = new DevExpress.XtraLayout.LayoutControlItem();
      this._layoutButtonVempTraceOrderByLevel = new DevExpress.XtraLayout.LayoutControlItem();
      this._layoutButtonVempTraceOrderOverlapped = new DevExpress.XtraLayout.LayoutControlItem();
      this._layoutButtonVempTraceOrderWeighted = new DevExpress.XtraLayout.LayoutControlItem();
      this._layoutToggleSwitchEmgScaling = new DevExpress.XtraLayout.LayoutControlItem();
      this._layoutLabelTraceScaling = new DevExpress.XtraLayout.LayoutControlItem();
      this._layoutVempTraceCustomView = new DevExpress.XtraLayout.LayoutControlItem();
      this._layoutToggleP1 = new DevExpress.XtraLayout.LayoutControlItem();
      this._layoutToggleN1 = new DevExpress.XtraLayout.LayoutControlItem();
      this._layoutP1NormFromNumber = new DevExpress.XtraLayout.LayoutControlItem();
      this._layoutP1NormToNumber = new DevExpress.XtraLayout.LayoutControlItem();
      this._layoutLabelN1NormBetween = new DevExpress.XtraLayout.LayoutControlItem();
      this._layoutN1NormFromNumber = new DevExpress.XtraLayout.LayoutControlItem();
      this._layoutN1NormToNumber = new DevExpress.XtraLayout.LayoutControlItem();
      this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
      this._layoutLabelNormArea = new DevExpress.XtraLayout.LayoutControlItem();
      this._layoutLabelEmgScaling = new DevExpress.XtraLayout.LayoutControlItem();
      this._layoutLabelTraceOrder = new DevExpress.XtraLayout.LayoutControlItem();
      this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
      this._layoutLabelFrequencyMode = new DevExpress.XtraLayout.LayoutControlItem();
      this._layoutLabelP1NormBetween = new DevExpress.XtraLayout.LayoutControlItem();
      this._layoutToggleSwitchFrequencyMode = new DevExpress.XtraLayout.LayoutControlItem();
      this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
      this.layoutControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._n1NormToNumber)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._n1NormFromNumber)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1NormToNumber)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1NormFromNumber)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._toggleSwitchN1Norm.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._toggleSwitchP1Norm.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._toggleSwitchEmgScaling.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._toggleSwitchFrequencyMode.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutButtonZoomIn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutButtonZoomOut)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutButtonVempTraceOrderChronologically)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutButtonVempTraceOrderByLevel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutButtonVempTraceOrderOverlapped)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutButtonVempTraceOrderWeighted)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutToggleSwitchEmgScaling)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutLabelTraceScaling)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutVempTraceCustomView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutToggleP1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutToggleN1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutP1NormFromNumber)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutP1NormToNumber)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutLabelN1NormBetween)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutN1NormFromNumber)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutN1NormToNumber)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutLabelNormArea)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutLabelEmgScaling)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutLabelTraceOrder)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutLabelFrequencyMode)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutLabelP1NormBetween)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutToggleSwitchFrequencyMode)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).BeginInit();
      this.SuspendLayout();
      // 
      // layoutControl1
      // 
      this.layoutControl1.Controls.Add(this._labelTraceOrderHeader);
      this.layoutControl1.Controls.Add(this._labelNormAreaHeader);
      this.layoutControl1.Controls.Add(this._labelEmgScalingHeader);
      this.layoutControl1.Controls.Add(this._labelFrequencyModeHeader);
      this.layoutControl1.Controls.Add(this._n1NormToNumber);
      this.layoutControl1.Controls.Add(this._labelN1NormBetween);
      this.layoutControl1.Controls.Add(this._n1NormFromNumber);
      this.layoutControl1.Controls.Add(this._labelP1NormBetween);
      this.layoutControl1.Controls.Add(this._p1NormToNumber);
      this.layoutControl1.Controls.Add(this._p1NormFromNumber);
      this.layoutControl1.Controls.Add(this._toggleSwitchN1Norm);
      this.layoutControl1.Controls.Add(this._toggleSwitchP1Norm);
      this.layoutControl1.Controls.Add(this._buttonVempTraceCustomView);
      this.layoutControl1.Controls.Add(this._labelTraceScalingHeader);
      this.layoutControl1.Controls.Add(this._toggleSwitchEmgScaling);
      this.layoutControl1.Controls.Add(this._buttonVempTraceOrderWeighted);
      this.layoutControl1.Controls.Add(this._buttonVempTraceOrderOverlapped);
      this.layoutControl1.Controls.Add(this._buttonVempTraceOrderByLevel);
      this.layoutControl1.Controls.Add(this._buttonVempTraceOrderChronologically);
      this.layoutControl1.Controls.Add(this._buttonZoomOut);
      this.layoutControl1.Controls.Add(this._buttonZoomIn);
      this.layoutControl1.Controls.Add(this._toggleSwitchFrequencyMode);
      resources.ApplyResources(this.layoutControl1, "layoutControl1");
      this.layoutControl1.Name = "layoutControl1";
      this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(570, 131, 560, 591);
      this.layoutControl1.OptionsView.UseDefaultDragAndDropRendering = false;
      this.layoutControl1.Root = this.layoutControlGroup1;
      // 
      // _labelTraceOrderHeader
      // 
      resources.ApplyResources(this._labelTraceOrderHeader, "_labelTraceOrderHeader");
      this._labelTraceOrderHeader.Name = "_labelTraceOrderHeader";
      this._labelTraceOrderHeader.StyleController = this.layoutControl1;
      // 
      // _labelNormAreaHeader
      // 
      resources.ApplyResources(this._labelNormAreaHeader, "_labelNormAreaHeader");
      this._labelNormAreaHeader.Name = "_labelNormAreaHeader";
      this._labelNormAreaHeader.StyleController = this.layoutControl1;
      // 
      // _labelEmgScalingHeader
      // 
      resources.ApplyResources(this._labelEmgScalingHeader, "_labelEmgScalingHeader");
      this._labelEmgScalingHeader.Name = "_labelEmgScalingHeader";
      this._labelEmgScalingHeader.StyleController = this.layoutControl1;
      // 
      // _labelFrequencyModeHeader
      // 
      resources.ApplyResources(this._labelFrequencyModeHeader, "_labelFrequencyModeHeader");
      this._labelFrequencyModeHeader.Name = "_labelFrequencyModeHeader";
      this._labelFrequencyModeHeader.StyleController = this.layoutControl1;
      // 
      // _n1NormToNumber
      // 
      this._n1NormToNumber.DecimalPlaces = 1;
      this._n1NormToNumber.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
      resources.ApplyResources(this._n1NormToNumber, "_n1NormToNumber");
      this._n1NormToNumber.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
      this._n1NormToNumber.Name = "_n1NormToNumber";
      // 
      // _labelN1NormBetween
      // 
      resources.ApplyResources(this._labelN1NormBetween, "_labelN1NormBetween");
      this._labelN1NormBetween.Name = "_labelN1NormBetween";
      // 
      // _n1NormFromNumber
      // 
      this._n1NormFromNumber.DecimalPlaces = 1;
      this._n1NormFromNumber.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
      resources.ApplyResources(this._n1NormFromNumber, "_n1NormFromNumber");
      this._n1NormFromNumber.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
      this._n1NormFromNumber.Name = "_n1NormFromNumber";
      // 
      // _labelP1NormBetween
      // 
      resources.ApplyResources(this._labelP1NormBetween, "_labelP1NormBetween");
      this._labelP1NormBetween.Name = "_labelP1NormBetween";
      // 
      // _p1NormToNumber
      // 
      this._p1NormToNumber.DecimalPlaces = 1;
      this._p1NormToNumber.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
      resources.ApplyResources(this._p1NormToNumber, "_p1NormToNumber");
      this._p1NormToNumber.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
      this._p1NormToNumber.Name = "_p1NormToNumber";
      // 
      // _p1NormFromNumber
      // 
      this._p1NormFromNumber.DecimalPlaces = 1;
      this._p1NormFromNumber.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
      resources.ApplyResources(this._p1NormFromNumber, "_p1NormFromNumber");
      this._p1NormFromNumber.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
      this._p1NormFromNumber.Name = "_p1NormFromNumber";
      // 
      // _toggleSwitchN1Norm
      // 
      resources.ApplyResources(this._toggleSwitchN1Norm, "_toggleSwitchN1Norm");
      this._toggleSwitchN1Norm.Name = "_toggleSwitchN1Norm";
      this._toggleSwitchN1Norm.Properties.OffText = resources.GetString("_toggleSwitchN1Norm.Properties.OffText");
      this._toggleSwitchN1Norm.Properties.OnText = resources.GetString("_toggleSwitchN1Norm.Properties.OnText");
      this._toggleSwitchN1Norm.StyleController = this.layoutControl1;
      // 
      // _toggleSwitchP1Norm
      // 
      resources.ApplyResources(this._toggleSwitchP1Norm, "_toggleSwitchP1Norm");
      this._toggleSwitchP1Norm.Name = "_toggleSwitchP1Norm";
      this._toggleSwitchP1Norm.Properties.OffText = resources.GetString("_toggleSwitchP1Norm.Properties.OffText");
      this._toggleSwitchP1Norm.Properties.OnText = resources.GetString("_toggleSwitchP1Norm.Properties.OnText");
      this._toggleSwitchP1Norm.StyleController = this.layoutControl1;
      // 
      // _buttonVempTraceCustomView
      // 
      this._buttonVempTraceCustomView.Appearance.Options.UseTextOptions = true;
      this._buttonVempTraceCustomView.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this._buttonVempTraceCustomView.GroupIndex = 1;
      resources.ApplyResources(this._buttonVempTraceCustomView, "_buttonVempTraceCustomView");
      this._buttonVempTraceCustomView.Name = "_buttonVempTraceCustomView";
      this._buttonVempTraceCustomView.StyleController = this.layoutControl1;
      this._buttonVempTraceCustomView.TabStop = false;
      // 
      // _labelTraceScalingHeader
      // 
      resources.ApplyResources(this._labelTraceScalingHeader, "_labelTraceScalingHeader");
      this._labelTraceScalingHeader.Name = "_labelTraceScalingHeader";
      this._labelTraceScalingHeader.StyleController = this.layoutControl1;
      // 
      // _toggleSwitchEmgScaling
      // 
      resources.ApplyResources(this._toggleSwitchEmgScaling, "_toggleSwitchEmgScaling");
      this._toggleSwitchEmgScaling.Name = "_toggleSwitchEmgScaling";
      this._toggleSwitchEmgScaling.Properties.OffText = resources.GetString("_toggleSwitchEmgScaling.Properties.OffText");
      this._toggleSwitchEmgScaling.Properties.OnText = resources.GetString("_toggleSwitchEmgScaling.Properties.OnText");
      this._toggleSwitchEmgScaling.StyleController = this.layoutControl1;
      // 
      // _buttonVempTraceOrderWeighted
      // 
      this._buttonVempTraceOrderWeighted.Appearance.Options.UseTextOptions = true;
      this._buttonVempTraceOrderWeighted.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this._buttonVempTraceOrderWeighted.GroupIndex = 1;
      resources.ApplyResources(this._buttonVempTraceOrderWeighted, "_buttonVempTraceOrderWeighted");
      this._buttonVempTraceOrderWeighted.Name = "_buttonVempTraceOrderWeighted";
      this._buttonVempTraceOrderWeighted.StyleController = this.layoutControl1;
      this._buttonVempTraceOrderWeighted.TabStop = false;
      // 
      // _buttonVempTraceOrderOverlapped
      // 
      this._buttonVempTraceOrderOverlapped.Appearance.Options.UseTextOptions = true;
      this._buttonVempTraceOrderOverlapped.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this._buttonVempTraceOrderOverlapped.GroupIndex = 1;
      resources.ApplyResources(this._buttonVempTraceOrderOverlapped, "_buttonVempTraceOrderOverlapped");
      this._buttonVempTraceOrderOverlapped.Name = "_buttonVempTraceOrderOverlapped";
      this._buttonVempTraceOrderOverlapped.StyleController = this.layoutControl1;
      this._buttonVempTraceOrderOverlapped.TabStop = false;
      // 
      // _buttonVempTraceOrderByLevel
      // 
      this._buttonVempTraceOrderByLevel.Appearance.Options.UseTextOptions = true;
      this._buttonVempTraceOrderByLevel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this._buttonVempTraceOrderByLevel.GroupIndex = 1;
      resources.ApplyResources(this._buttonVempTraceOrderByLevel, "_buttonVempTraceOrderByLevel");
      this._buttonVempTraceOrderByLevel.Name = "_buttonVempTraceOrderByLevel";
      this._buttonVempTraceOrderByLevel.StyleController = this.layoutControl1;
      this._buttonVempTraceOrderByLevel.TabStop = false;
      // 
      // _buttonVempTraceOrderChronologically
      // 
      this._buttonVempTraceOrderChronologically.Appearance.Options.UseTextOptions = true;
      this._buttonVempTraceOrderChronologically.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this._buttonVempTraceOrderChronologically.GroupIndex = 1;
      resources.ApplyResources(this._buttonVempTraceOrderChronologically, "_buttonVempTraceOrderChronologically");
      this._buttonVempTraceOrderChronologically.Name = "_buttonVempTraceOrderChronologically";
      this._buttonVempTraceOrderChronologically.StyleController = this.layoutControl1;
      this._buttonVempTraceOrderChronologically.TabStop = false;
      // 
      // _buttonZoomOut
      // 
      resources.ApplyResources(this._buttonZoomOut, "_buttonZoomOut");
      this._buttonZoomOut.Name = "_buttonZoomOut";
      this._buttonZoomOut.StyleController = this.layoutControl1;
      // 
      // _buttonZoomIn
      // 
      resources.ApplyResources(this._buttonZoomIn, "_buttonZoomIn");
      this._buttonZoomIn.Name = "_buttonZoomIn";
      this._buttonZoomIn.StyleController = this.layoutControl1;
      // 
      // _toggleSwitchFrequencyMode
      // 
      resources.ApplyResources(this._toggleSwitchFrequencyMode, "_toggleSwitchFrequencyMode");
      this._toggleSwitchFrequencyMode.Name = "_toggleSwitchFrequencyMode";
      this._toggleSwitchFrequencyMode.Properties.OffText = resources.GetString("_toggleSwitchFrequencyMode.Properties.OffText");
      this._toggleSwitchFrequencyMode.Properties.OnText = resources.GetString("_toggleSwitchFrequencyMode.Properties.OnText");
      this._toggleSwitchFrequencyMode.StyleController = this.layoutControl1;
      // 
      // layoutControlGroup1
      // 
      resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
      this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlGroup1.GroupBordersVisible = false;
      this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this._layoutButtonZoomIn,
            this._layoutButtonZoomOut,
            this._layoutButtonVempTraceOrderChronologically,
            this._layoutButtonVempTraceOrderByLevel,
            this._layoutButtonVempTraceOrderOverlapped,
            this._layoutButtonVempTraceOrderWeighted,
            this._layoutToggleSwitchEmgScaling,
            this._layoutLabelTraceScaling,
            this._layoutVempTraceCustomView,
            this._layoutToggleP1,
            this._layoutToggleN1,
            this._layoutP1NormFromNumber,
            this._layoutP1NormToNumber,
            this._layoutLabelN1NormBetween,
            this._layoutN1NormFromNumber,
            this._layoutN1NormToNumber,
            this.emptySpaceItem3,
            this._layoutLabelNormArea,
            this._layoutLabelEmgScaling,
            this._layoutLabelTraceOrder,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this._layoutLabelFrequencyMode,
            this._layoutLabelP1NormBetween,
            this._layoutToggleSwitchFrequencyMode});
      this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
      this.layoutControlGroup1.Name = "Root";
      this.layoutControlGroup1.Size = new System.Drawing.Size(218, 521);
      this.layoutControlGroup1.TextVisible = false;
      // 
      // _layoutButtonZoomIn
      // 
      this._layoutButtonZoomIn.Control = this._buttonZoomIn;
      resources.ApplyResources(this._layoutButtonZoomIn, "_layoutButtonZoomIn");
      this._layoutButtonZoomIn.Location = new System.Drawing.Point(0, 17);
      this._layoutButtonZoomIn.Name = "_layoutButtonZoomIn";
      this._layoutButtonZoomIn.Size = new System.Drawing.Size(198, 24);
      this._layoutButtonZoomIn.TextSize = new System.Drawing.Size(0, 0);
      this._layoutButtonZoomIn.TextToControlDistance = 0;
      this._layoutButtonZoomIn.TextVisible = false;
      // 
      // _layoutButtonZoomOut
      // 
      this._layoutButtonZoomOut.Control = this._buttonZoomOut;
      resources.ApplyResources(this._layoutButtonZoomOut, "_layoutButtonZoomOut");
      this._layoutButtonZoomOut.Location = new System.Drawing.Point(0, 41);
      this._layoutButtonZoomOut.Name = "_layoutButtonZoomOut";
      this._layoutButtonZoomOut.Size = new System.Drawing.Size(198, 24);
      this._layoutButtonZoomOut.TextSize = new System.Drawing.Size(0, 0);
      this._layoutButtonZoomOut.TextToControlDistance = 0;
      this._layoutButtonZoomOut.TextVisible = false;
      // 
      // _layoutButtonVempTraceOrderChronologically
      // 
      this._layoutButtonVempTraceOrderChronologically.Control = this._buttonVempTraceOrderChronologically;
      resources.ApplyResources(this._layoutButtonVempTraceOrderChronologically, "_layoutButtonVempTraceOrderChronologically");
      this._layoutButtonVempTraceOrderChronologically.Location = new System.Drawing.Point(0, 312);
      this._layoutButtonVempTraceOrderChronologically.Name = "_layoutButtonVempTraceOrderChronologically";
      this._layoutButtonVempTraceOrderChronologically.Size = new System.Drawing.Size(198, 24);
      this._layoutButtonVempTraceOrderChronologically.TextSize = new System.Drawing.Size(0, 0);
      this._layoutButtonVempTraceOrderChronologically.TextToControlDistance = 0;
      this._layoutButtonVempTraceOrderChronologically.TextVisible = false;
      // 
      // _layoutButtonVempTraceOrderByLevel
      // 
      this._layoutButtonVempTraceOrderByLevel.Control = this._buttonVempTraceOrderByLevel;
      resources.ApplyResources(this._layoutButtonVempTraceOrderByLevel, "_layoutButtonVempTraceOrderByLevel");
      this._layoutButtonVempTraceOrderByLevel.Location = new System.Drawing.Point(0, 336);
      this._layoutButtonVempTraceOrderByLevel.Name = "_layoutButtonVempTraceOrderByLevel";
      this._layoutButtonVempTraceOrderByLevel.Size = new System.Drawing.Size(198, 24);
      this._layoutButtonVempTraceOrderByLevel.TextSize = new System.Drawing.Size(0, 0);
      this._layoutButtonVempTraceOrderByLevel.TextToControlDistance = 0;
      this._layoutButtonVempTraceOrderByLevel.TextVisible = false;
      // 
      // _layoutButtonVempTraceOrderOverlapped
      // 
      this._layoutButtonVempTraceOrderOverlapped.Control = this._buttonVempTraceOrderOverlapped;
      resources.ApplyResources(this._layoutButtonVempTraceOrderOverlapped, "_layoutButtonVempTraceOrderOverlapped");
      this._layoutButtonVempTraceOrderOverlapped.Location = new System.Drawing.Point(0, 360);
      this._layoutButtonVempTraceOrderOverlapped.Name = "_layoutButtonVempTraceOrderOverlapped";
      this._layoutButtonVempTraceOrderOverlapped.Size = new System.Drawing.Size(198, 24);
      this._layoutButtonVempTraceOrderOverlapped.TextSize = new System.Drawing.Size(0, 0);
      this._layoutButtonVempTraceOrderOverlapped.TextToControlDistance = 0;
      this._layoutButtonVempTraceOrderOverlapped.TextVisible = false;
      // 
      // _layoutButtonVempTraceOrderWeighted
      // 
      this._layoutButtonVempTraceOrderWeighted.Control = this._buttonVempTraceOrderWeighted;
      resources.ApplyResources(this._layoutButtonVempTraceOrderWeighted, "_layoutButtonVempTraceOrderWeighted");
      this._layoutButtonVempTraceOrderWeighted.Location = new System.Drawing.Point(0, 384);
      this._layoutButtonVempTraceOrderWeighted.Name = "_layoutButtonVempTraceOrderWeighted";
      this._layoutButtonVempTraceOrderWeighted.Size = new System.Drawing.Size(198, 24);
      this._layoutButtonVempTraceOrderWeighted.TextSize = new System.Drawing.Size(0, 0);
      this._layoutButtonVempTraceOrderWeighted.TextToControlDistance = 0;
      this._layoutButtonVempTraceOrderWeighted.TextVisible = false;
      // 
      // _layoutToggleSwitchEmgScaling
      // 
      this._layoutToggleSwitchEmgScaling.Control = this._toggleSwitchEmgScaling;
      resources.ApplyResources(this._layoutToggleSwitchEmgScaling, "_layoutToggleSwitchEmgScaling");
      this._layoutToggleSwitchEmgScaling.Location = new System.Drawing.Point(0, 105);
      this._layoutToggleSwitchEmgScaling.Name = "_layoutToggleSwitchEmgScaling";
      this._layoutToggleSwitchEmgScaling.Size = new System.Drawing.Size(198, 28);
      this._layoutToggleSwitchEmgScaling.TextSize = new System.Drawing.Size(0, 0);
      this._layoutToggleSwitchEmgScaling.TextToControlDistance = 0;
      this._layoutToggleSwitchEmgScaling.TextVisible = false;
      // 
      // _layoutLabelTraceScaling
      // 
      this._layoutLabelTraceScaling.Control = this._labelTraceScalingHeader;
      resources.ApplyResources(this._layoutLabelTraceScaling, "_layoutLabelTraceScaling");
      this._layoutLabelTraceScaling.Location = new System.Drawing.Point(0, 0);
      this._layoutLabelTraceScaling.Name = "_layoutLabelTraceScaling";
      this._layoutLabelTraceScaling.Size = new System.Drawing.Size(198, 17);
      this._layoutLabelTraceScaling.TextSize = new System.Drawing.Size(0, 0);
      this._layoutLabelTraceScaling.TextToControlDistance = 0;
      this._layoutLabelTraceScaling.TextVisible = false;
      // 
      // _layoutVempTraceCustomView
      // 
      this._layoutVempTraceCustomView.Control = this._buttonVempTraceCustomView;
      resources.ApplyResources(this._layoutVempTraceCustomView, "_layoutVempTraceCustomView");
      this._layoutVempTraceCustomView.Location = new System.Drawing.Point(0, 408);
      this._layoutVempTraceCustomView.Name = "_layoutVempTraceCustomView";
      this._layoutVempTraceCustomView.Size = new System.Drawing.Size(198, 24);
      this._layoutVempTraceCustomView.TextSize = new System.Drawing.Size(0, 0);
      this._layoutVempTraceCustomView.TextToControlDistance = 0;
      this._layoutVempTraceCustomView.TextVisible = false;
      // 
      // _layoutToggleP1
      // 
      this._layoutToggleP1.Control = this._toggleSwitchP1Norm;
      resources.ApplyResources(this._layoutToggleP1, "_layoutToggleP1");
      this._layoutToggleP1.Location = new System.Drawing.Point(0, 195);
      this._layoutToggleP1.Name = "_layoutToggleP1";
      this._layoutToggleP1.Size = new System.Drawing.Size(90, 28);
      this._layoutToggleP1.TextSize = new System.Drawing.Size(0, 0);
      this._layoutToggleP1.TextToControlDistance = 0;
      this._layoutToggleP1.TextVisible = false;
      // 
      // _layoutToggleN1
      // 
      this._layoutToggleN1.Control = this._toggleSwitchN1Norm;
      resources.ApplyResources(this._layoutToggleN1, "_layoutToggleN1");
      this._layoutToggleN1.Location = new System.Drawing.Point(0, 223);
      this._layoutToggleN1.Name = "_layoutToggleN1";
      this._layoutToggleN1.Size = new System.Drawing.Size(90, 28);
      this._layoutToggleN1.TextSize = new System.Drawing.Size(0, 0);
      this._layoutToggleN1.TextToControlDistance = 0;
      this._layoutToggleN1.TextVisible = false;
      // 
      // _layoutP1NormFromNumber
      // 
      this._layoutP1NormFromNumber.Control = this._p1NormFromNumber;
      resources.ApplyResources(this._layoutP1NormFromNumber, "_layoutP1NormFromNumber");
      this._layoutP1NormFromNumber.Location = new System.Drawing.Point(90, 195);
      this._layoutP1NormFromNumber.Name = "_layoutP1NormFromNumber";
      this._layoutP1NormFromNumber.Size = new System.Drawing.Size(46, 28);
      this._layoutP1NormFromNumber.TextSize = new System.Drawing.Size(0, 0);
      this._layoutP1NormFromNumber.TextToControlDistance = 0;
      this._layoutP1NormFromNumber.TextVisible = false;
      // 
      // _layoutP1NormToNumber
      // 
      this._layoutP1NormToNumber.Control = this._p1NormToNumber;
      resources.ApplyResources(this._layoutP1NormToNumber, "_layoutP1NormToNumber");
      this._layoutP1NormToNumber.Location = new System.Drawing.Point(152, 195);
      this._layoutP1NormToNumber.Name = "_layoutP1NormToNumber";
      this._layoutP1NormToNumber.Size = new System.Drawing.Size(46, 28);
      this._layoutP1NormToNumber.TextSize = new System.Drawing.Size(0, 0);
      this._layoutP1NormToNumber.TextToControlDistance = 0;
      this._layoutP1NormToNumber.TextVisible = false;
      // 
      // _layoutLabelN1NormBetween
      // 
      this._layoutLabelN1NormBetween.Control = this._labelN1NormBetween;
      resources.ApplyResources(this._layoutLabelN1NormBetween, "_layoutLabelN1NormBetween");
      this._layoutLabelN1NormBetween.Location = new System.Drawing.Point(136, 223);
      this._layoutLabelN1NormBetween.Name = "_layoutLabelN1NormBetween";
      this._layoutLabelN1NormBetween.Size = new System.Drawing.Size(16, 28);
      this._layoutLabelN1NormBetween.TextSize = new System.Drawing.Size(0, 0);
      this._layoutLabelN1NormBetween.TextToControlDistance = 0;
      this._layoutLabelN1NormBetween.TextVisible = false;
      // 
      // _layoutN1NormFromNumber
      // 
      this._layoutN1NormFromNumber.Control = this._n1NormFromNumber;
      resources.ApplyResources(this._layoutN1NormFromNumber, "_layoutN1NormFromNumber");
      this._layoutN1NormFromNumber.Location = new System.Drawing.Point(90, 223);
      this._layoutN1NormFromNumber.Name = "_layoutN1NormFromNumber";
      this._layoutN1NormFromNumber.Size = new System.Drawing.Size(46, 28);
      this._layoutN1NormFromNumber.TextSize = new System.Drawing.Size(0, 0);
      this._layoutN1NormFromNumber.TextToControlDistance = 0;
      this._layoutN1NormFromNumber.TextVisible = false;
      // 
      // _layoutN1NormToNumber
      // 
      this._layoutN1NormToNumber.Control = this._n1NormToNumber;
      resources.ApplyResources(this._layoutN1NormToNumber, "_layoutN1NormToNumber");
      this._layoutN1NormToNumber.Location = new System.Drawing.Point(152, 223);
      this._layoutN1NormToNumber.Name = "_layoutN1NormToNumber";
      this._layoutN1NormToNumber.Size = new System.Drawing.Size(46, 28);
      this._layoutN1NormToNumber.TextSize = new System.Drawing.Size(0, 0);
      this._layoutN1NormToNumber.TextToControlDistance = 0;
      this._layoutN1NormToNumber.TextVisible = false;
      // 
      // emptySpaceItem3
      // 
      this.emptySpaceItem3.AllowHotTrack = false;
      resources.ApplyResources(this.emptySpaceItem3, "emptySpaceItem3");
      this.emptySpaceItem3.Location = new System.Drawing.Point(0, 251);
      this.emptySpaceItem3.Name = "emptySpaceItem3";
      this.emptySpaceItem3.Size = new System.Drawing.Size(198, 44);
      this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
      // 
      // _layoutLabelNormArea
      // 
      this._layoutLabelNormArea.Control = this._labelNormAreaHeader;
      resources.ApplyResources(this._layoutLabelNormArea, "_layoutLabelNormArea");
      this._layoutLabelNormArea.Location = new System.Drawing.Point(0, 178);
      this._layoutLabelNormArea.Name = "_layoutLabelNormArea";
      this._layoutLabelNormArea.Size = new System.Drawing.Size(198, 17);
      this._layoutLabelNormArea.TextSize = new System.Drawing.Size(0, 0);
      this._layoutLabelNormArea.TextToControlDistance = 0;
      this._layoutLabelNormArea.TextVisible = false;
      // 
      // _layoutLabelEmgScaling
      // 
      this._layoutLabelEmgScaling.Control = this._labelEmgScalingHeader;
      resources.ApplyResources(this._layoutLabelEmgScaling, "_layoutLabelEmgScaling");
      this._layoutLabelEmgScaling.Location = new System.Drawing.Point(0, 88);
      this._layoutLabelEmgScaling.Name = "_layoutLabelEmgScaling";
      this._layoutLabelEmgScaling.Size = new System.Drawing.Size(198, 17);
      this._layoutLabelEmgScaling.TextSize = new System.Drawing.Size(0, 0);
      this._layoutLabelEmgScaling.TextToControlDistance = 0;
      this._layoutLabelEmgScaling.TextVisible = false;
      // 
      // _layoutLabelTraceOrder
      // 
      this._layoutLabelTraceOrder.Control = this._labelTraceOrderHeader;
      resources.ApplyResources(this._layoutLabelTraceOrder, "_layoutLabelTraceOrder");
      this._layoutLabelTraceOrder.Location = new System.Drawing.Point(0, 295);
      this._layoutLabelTraceOrder.Name = "_layoutLabelTraceOrder";
      this._layoutLabelTraceOrder.Size = new System.Drawing.Size(198, 17);
      this._layoutLabelTraceOrder.TextSize = new System.Drawing.Size(0, 0);
      this._layoutLabelTraceOrder.TextToControlDistance = 0;
      this._layoutLabelTraceOrder.TextVisible = false;
      // 
      // emptySpaceItem1
      // 
      this.emptySpaceItem1.AllowHotTrack = false;
      resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
      this.emptySpaceItem1.Location = new System.Drawing.Point(0, 432);
      this.emptySpaceItem1.Name = "emptySpaceItem1";
      this.emptySpaceItem1.Size = new System.Drawing.Size(198, 69);
      this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
      // 
      // emptySpaceItem2
      // 
      this.emptySpaceItem2.AllowHotTrack = false;
      resources.ApplyResources(this.emptySpaceItem2, "emptySpaceItem2");
      this.emptySpaceItem2.Location = new System.Drawing.Point(0, 65);
      this.emptySpaceItem2.Name = "emptySpaceItem2";
      this.emptySpaceItem2.Size = new System.Drawing.Size(198, 23);
      this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
      // 
      // _layoutLabelFrequencyMode
      // 
      this._layoutLabelFrequencyMode.Control = this._labelFrequencyModeHeader;
      resources.ApplyResources(this._layoutLabelFrequencyMode, "_layoutLabelFrequencyMode");
      this._layoutLabelFrequencyMode.Location = new System.Drawing.Point(0, 133);
      this._layoutLabelFrequencyMode.Name = "_layoutLabelFrequencyMode";
      this._layoutLabelFrequencyMode.Size = new System.Drawing.Size(198, 17);
      this._layoutLabelFrequencyMode.TextSize = new System.Drawing.Size(0, 0);
      this._layoutLabelFrequencyMode.TextToControlDistance = 0;
      this._layoutLabelFrequencyMode.TextVisible = false;
      // 
      // _layoutLabelP1NormBetween
      // 
      this._layoutLabelP1NormBetween.Control = this._labelP1NormBetween;
      resources.ApplyResources(this._layoutLabelP1NormBetween, "_layoutLabelP1NormBetween");
      this._layoutLabelP1NormBetween.Location = new System.Drawing.Point(136, 195);
      this._layoutLabelP1NormBetween.Name = "_layoutLabelP1NormBetween";
      this._layoutLabelP1NormBetween.Size = new System.Drawing.Size(16, 28);
      this._layoutLabelP1NormBetween.TextSize = new System.Drawing.Size(0, 0);
      this._layoutLabelP1NormBetween.TextToControlDistance = 0;
      this._layoutLabelP1NormBetween.TextVisible = false;
      // 
      // _layoutToggleSwitchFrequencyMode
      // 
      this._layoutToggleSwitchFrequencyMode.Control = this._toggleSwitchFrequencyMode;
      resources.ApplyResources(this._layoutToggleSwitchFrequencyMode, "_layoutToggleSwitchFrequencyMode");
      this._layoutToggleSwitchFrequencyMode.Location = new System.Drawing.Point(0, 150);
      this._layoutToggleSwitchFrequencyMode.Name = "_layoutToggleSwitchFrequencyMode";
      this._layoutToggleSwitchFrequencyMode.Size = new System.Drawing.Size(198, 28);
      this._layoutToggleSwitchFrequencyMode.TextSize = new System.Drawing.Size(0, 0);
      this._layoutToggleSwitchFrequencyMode.TextToControlDistance = 0;
      this._layoutToggleSwitchFrequencyMode.TextVisible = false;
      // 
      // emptySpaceItem4
      // 
      this.emptySpaceItem4.AllowHotTrack = false;
      resources.ApplyResources(this.emptySpaceItem4, "emptySpaceItem4");
      this.emptySpaceItem4.Location = new System.Drawing.Point(120, 188);
      this.emptySpaceItem4.Name = "emptySpaceItem3";
      this.emptySpaceItem4.Size = new System.Drawing.Size(10, 28);
      this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
      // 
      // emptySpaceItem5
      // 
      this.emptySpaceItem5.AllowHotTrack = false;
      resources.ApplyResources(this.emptySpaceItem5, "emptySpaceItem5");
      this.emptySpaceItem5.Location = new System.Drawing.Point(120, 188);
      this.emptySpaceItem5.Name = "emptySpaceItem3";
      this.emptySpaceItem5.Size = new System.Drawing.Size(10, 28);
      this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
      // 
      // emptySpaceItem6
      // 
      this.emptySpaceItem6.AllowHotTrack = false;
      resources.ApplyResources(this.emptySpaceItem6, "emptySpaceItem6");
      this.emptySpaceItem6.Location = new System.Drawing.Point(120, 188);
      this.emptySpaceItem6.Name = "emptySpaceItem3";
      this.emptySpaceItem6.Size = new System.Drawing.Size(10, 28);
      this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
      // 
      // emptySpaceItem7
      // 
      this.emptySpaceItem7.AllowHotTrack = false;
      resources.ApplyResources(this.emptySpaceItem7, "emptySpaceItem7");
      this.emptySpaceItem7.Location = new System.Drawing.Point(120, 188);
      this.emptySpaceItem7.Name = "emptySpaceItem3";
      this.emptySpaceItem7.Size = new System.Drawing.Size(10, 28);
      this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
      // 
      // emptySpaceItem8
      // 
      this.emptySpaceItem8.AllowHotTrack = false;
      resources.ApplyResources(this.emptySpaceItem8, "emptySpaceItem8");
      this.emptySpaceItem8.Location = new System.Drawing.Point(120, 188);
      this.emptySpaceItem8.Name = "emptySpaceItem3";
      this.emptySpaceItem8.Size = new System.Drawing.Size(10, 28);
      this.emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
      // 
      // VempChartViewerSettingsView
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.layoutControl1);
      this.Name = "VempChartViewerSettingsView";
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
      this.layoutControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this._n1NormToNumber)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._n1NormFromNumber)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1NormToNumber)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1NormFromNumber)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._toggleSwitchN1Norm.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._toggleSwitchP1Norm.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._toggleSwitchEmgScaling.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._toggleSwitchFrequencyMode.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutButtonZoomIn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutButtonZoomOut)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutButtonVempTraceOrderChronologically)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutButtonVempTraceOrderByLevel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutButtonVempTraceOrderOverlapped)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutButtonVempTraceOrderWeighted)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutToggleSwitchEmgScaling)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutLabelTraceScaling)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutVempTraceCustomView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutToggleP1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutToggleN1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutP1NormFromNumber)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutP1NormToNumber)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutLabelN1NormBetween)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutN1NormFromNumber)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutN1NormToNumber)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutLabelNormArea)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutLabelEmgScaling)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutLabelTraceOrder)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutLabelFrequencyMode)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutLabelP1NormBetween)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._layoutToggleSwitchFrequencyMode)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private DevExpress.XtraLayout.LayoutControl layoutControl1;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    private DevExpress.XtraEditors.CheckButton _buttonVempTraceOrderWeighted;
    private DevExpress.XtraEditors.CheckButton _buttonVempTraceOrderOverlapped;
    private DevExpress.XtraEditors.CheckButton _buttonVempTraceOrderByLevel;
    private DevExpress.XtraEditors.CheckButton _buttonVempTraceOrderChronologically;
    private DevExpress.XtraEditors.SimpleButton _buttonZoomOut;
    private DevExpress.XtraEditors.SimpleButton _buttonZoomIn;
    private DevExpress.XtraLayout.LayoutControlItem _layoutButtonZoomIn;
    private DevExpress.XtraLayout.LayoutControlItem _layoutButtonZoomOut;
    private DevExpress.XtraLayout.LayoutControlItem _layoutButtonVempTraceOrderChronologically;
    private DevExpress.XtraLayout.LayoutControlItem _layoutButtonVempTraceOrderByLevel;
    private DevExpress.XtraLayout.LayoutControlItem _layoutButtonVempTraceOrderOverlapped;
    private DevExpress.XtraLayout.LayoutControlItem _layoutButtonVempTraceOrderWeighted;
    private DevExpress.XtraEditors.ToggleSwitch _toggleSwitchEmgScaling;
    private DevExpress.XtraLayout.LayoutControlItem _layoutToggleSwitchEmgScaling;
    private DevExpress.XtraEditors.LabelControl _labelTraceScalingHeader;
    private DevExpress.XtraLayout.LayoutControlItem _layoutLabelTraceScaling;
    private DevExpress.XtraEditors.CheckButton _buttonVempTraceCustomView;
    private DevExpress.XtraLayout.LayoutControlItem _layoutVempTraceCustomView;
    private DevExpress.XtraEditors.ToggleSwitch _toggleSwitchFrequencyMode;
    private DevExpress.XtraLayout.LayoutControlItem _layoutToggleSwitchFrequencyMode;
    private DevExpress.XtraEditors.ToggleSwitch _toggleSwitchN1Norm;
    private DevExpress.XtraEditors.ToggleSwitch _toggleSwitchP1Norm;
    private DevExpress.XtraLayout.LayoutControlItem _layoutToggleP1;
    private DevExpress.XtraLayout.LayoutControlItem _layoutToggleN1;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
    private System.Windows.Forms.NumericUpDown _p1NormFromNumber;
    private DevExpress.XtraLayout.LayoutControlItem _layoutP1NormFromNumber;
    private DevExpress.XtraLayout.LayoutControlItem _layoutP1NormToNumber;
    private System.Windows.Forms.Label _labelP1NormBetween;
    private System.Windows.Forms.NumericUpDown _p1NormToNumber;
    private DevExpress.XtraLayout.LayoutControlItem _layoutLabelP1NormBetween;
    private System.Windows.Forms.NumericUpDown _n1NormToNumber;
    private System.Windows.Forms.Label _labelN1NormBetween;
    private System.Windows.Forms.NumericUpDown _n1NormFromNumber;
    private DevExpress.XtraLayout.LayoutControlItem _layoutLabelN1NormBetween;
    private DevExpress.XtraLayout.LayoutControlItem _layoutN1NormToNumber;
    private DevExpress.XtraLayout.LayoutControlItem _layoutN1NormFromNumber;
    private DevExpress.XtraEditors.LabelControl _labelEmgScalingHeader;
    private DevExpress.XtraEditors.LabelControl _labelFrequencyModeHeader;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
    private DevExpress.XtraEditors.LabelControl _labelNormAreaHeader;
    private DevExpress.XtraLayout.LayoutControlItem _layoutLabelNormArea;
    private DevExpress.XtraLayout.LayoutControlItem _layoutLabelEmgScaling;
    private DevExpress.XtraLayout.LayoutControlItem _layoutLabelFrequencyMode;
    private DevExpress.XtraEditors.LabelControl _labelTraceOrderHeader;
    private DevExpress.XtraLayout.LayoutControlItem _layoutLabelTraceOrder;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
  }
}
