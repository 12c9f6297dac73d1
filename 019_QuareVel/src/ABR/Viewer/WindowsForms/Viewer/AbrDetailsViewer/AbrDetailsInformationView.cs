/*
 * A user control that shows ABR trace details in a DevExpress grid, one row per trace, and passes
 * the user's edits to commands on the view model. View model notifications go one of two ways: a
 * change of the focused trace number moves the grid focus through HighlightRowByTraceNumber, and a
 * change of the detail data rebinds and reconfigures the grid in UpdateDetailData. Edits of the
 * visibility, label and style cells, and changes of the focused row, each check CanExecute and
 * then Execute the matching command. The _processingViewModelChanges flag keeps focus and
 * visibility changes made while handling a notification from being sent back as commands. The
 * marker-style icons for the style combo are drawn once and shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using QuareVel.Abr.Viewer.WindowsForms.Services;
using QuareVel.AbrQuick;
using QuareVel.AudiologyTest;
using QuareVel.PatientManagement;
using QuareVel.TeoaeQuick;
using QuareVel.UserInterface.WindowsForms;
using Resources = QuareVel.Properties.PriroVel;
using TestResources = QuareVel.Properties.PathTestResources;
using AppResources = QuareVel.Properties.AppResources;

namespace QuareVel.Abr.Viewer.WindowsForms.Viewer.AbrDetailsViewer
{
  [ToolboxItem(false)]
  public partial class AbrDetailsInformationView : UserControl
  {
    /// <summary>
    /// Stays null when the parameterless constructor is used alone, which is why the edit handlers
    /// test it.
    /// </summary>
    private readonly AbrViewModel _viewModel;
    /// <summary>
    /// True only while OnViewModelPropertyChanged runs, so OnFocusedRowChanged and
    /// OnAbrTraceVisibilityChanged ignore events caused by that handling.
    /// </summary>
    private bool _processingViewModelChanges;
    /// <summary>
    /// Holds a label's text from the moment its editor gains focus, so OnTraceLabelLeave can skip
    /// sending a label that did not change.
    /// </summary>
    private string _textEditEnter;

    private System.ComponentModel.IContainer components = null;
    private DevExpress.XtraLayout.LayoutControl layoutControl1;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    private DevExpress.XtraGrid.GridControl gridControl1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
    private DevExpress.XtraGrid.Columns.GridColumn levelColumn;
    private DevExpress.XtraGrid.Columns.GridColumn impedanceWhiteColumn;
    private DevExpress.XtraGrid.Columns.GridColumn impedanceRedColumn;
    private DevExpress.XtraGrid.Columns.GridColumn averagesColumn;
    private DevExpress.XtraGrid.Columns.GridColumn noiseColumn;
    private DevExpress.XtraGrid.Columns.GridColumn maskColumn;
    private DevExpress.XtraGrid.Columns.GridColumn criterionColumn;
    private DevExpress.XtraEditors.LabelControl testResultLabel;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
    private DevExpress.XtraGrid.Columns.GridColumn isVisibleColumn;
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditIsVisisble;
    private DevExpress.XtraGrid.Columns.GridColumn labelColumn;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
    private DevExpress.XtraGrid.Columns.GridColumn traceStyleColumn;
    private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;

    /// <summary>
    /// Lazy builds the bitmaps on first use and then keeps them for every instance of the control.
    /// </summary>
    private static readonly Lazy<StyleBitmapMap> StyleBitmapMapper = new Lazy<StyleBitmapMap>(() => CreateStyleMapper());

    /// <summary>
    /// Draws a short horizontal black line with one large marker on its middle point, then renders
    /// the same chart once per MarkerMap entry. Only the middle point's MarkerStyle changes between
    /// renders, so each bitmap differs only in its marker.
    /// </summary>
    private static StyleBitmapMap CreateStyleMapper()
    {
      var map = new StyleBitmapMap();
      var chart = new Chart();

      var series = new Series
      {
        ChartType = SeriesChartType.Line,
        Color = Color.Black,
        BorderWidth = 6
      };

      series.Points.AddXY(0, 0);
      // Keeps a reference to the middle point so the loop can change its marker without rebuilding
      // the series.
      var m = new DataPoint(2, 0) {MarkerSize = 40};
      series.Points.Add(m);
      series.Points.AddXY(4, 0);

      var area = chart.ChartAreas.Add("test");
      area.Visible = true;

      var y = area.AxisY;
      // A y range of -10 to 10 centres the y=0 line vertically, and the x range of -0.2 to 4.2
      // keeps the points at 0 and 4 just inside the plot.
      y.Minimum = -10d;
      y.Maximum = 10d;
      // Hiding both axes leaves only the line and the marker in the picture.
      y.Enabled = AxisEnabled.False;

      var x = area.AxisX;
      x.Minimum = -0.2d;
      x.Maximum = 4.2d;
      x.Enabled = AxisEnabled.False;

      chart.Series.Add(series);

      var rect = new Rectangle(0, 0, 320, 80);

      foreach (var valuePair in AbrChartDataProviderService.MarkerMap.Value)
      {
        var t = valuePair.Key;
        var markerStyleValue = valuePair.Value;
        m.MarkerStyle = markerStyleValue;

        // Each key gets a new bitmap, because the map keeps every bitmap it is given.
        var bitmap = new Bitmap(320, 80);
        chart.Width = 320;
        chart.Height = 80;
        chart.DrawToBitmap(bitmap, rect);
        bitmap.MakeTransparent();

        map[t] = bitmap;
      }

      return map;
    }

    internal AbrDetailsInformationView()
    {
      InitializeComponent();
      gridView1.PopupMenuShowing += OnPopupMenuShowing;

      // Users can neither reorder nor hide columns; UpdateDetailData alone decides which columns
      // are visible.
      foreach (var column in this.gridView1.Columns.OfType<GridColumn>())
      {
        column.OptionsColumn.AllowMove = false;
        column.OptionsColumn.AllowShowHide = false;
      }

      // The ImageCollection shows each 320x80 bitmap at 60x20.
      var icons = new ImageCollection {ImageSize = new Size(60, 20)};
      var map = StyleBitmapMapper.Value;
      var items = repositoryItemImageComboBox1.Items;
      var j = 0;
      // Keys are sorted so that image index j follows the order of the items. For keys {3, 1, 2},
      // key 1 gets image 0, key 2 image 1 and key 3 image 2. Each item's value is the style key
      // itself, and that key is what ImageComboValueChanged sends.
      foreach (var i in map.Keys.OrderBy(i => i).ToList())
      {
        icons.AddImage(map[i]);
        items.Add(new ImageComboBoxItem(null, i, j++));
      }

      repositoryItemImageComboBox1.SmallImages = icons;

      // Without the focused-cell appearance, focus shows as a whole highlighted row.
      gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
      gridView1.FocusedRowChanged += OnFocusedRowChanged;

      gridControl1.Load += OnGridControlLoaded;

      // These are repository items, so the handlers fire for the in-place editor of whichever row
      // is being edited.
      repositoryItemCheckEditIsVisisble.EditValueChanged += OnAbrTraceVisibilityChanged;
      repositoryItemTextEdit1.Enter += OnTraceLabelEnter;
      repositoryItemTextEdit1.Leave += OnTraceLabelLeave;
      repositoryItemImageComboBox1.EditValueChanged += ImageComboValueChanged;
    }

    public AbrDetailsInformationView(AbrViewModel viewModel) : this()
    {
      Contract.Requires<ArgumentNullException>(viewModel != null);
      _viewModel = viewModel;
      // The subscription is made here, after this() has built the grid, so a notification can
      // never reach controls that do not exist yet.
      _viewModel.PropertyChanged += OnViewModelPropertyChanged;
    }

    private void OnGridControlLoaded(object sender, EventArgs e)
    {
      // Applies a focused trace number that the view model held before the grid had rows.
      HighlightRowByTraceNumber(_viewModel.FocusedAbrTraceNumber);
    }

    private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e == null) return;

      try
      {
        _processingViewModelChanges = true;

        // Notifications for any other property are ignored.
        if (e.PropertyName == nameof(_viewModel.FocusedAbrTraceNumber))
        {
          this.InvokeIfRequired(() =>
          {
            HighlightRowByTraceNumber(_viewModel.FocusedAbrTraceNumber);
          });
        }
        else if (e.PropertyName == nameof(_viewModel.UiDetailData))
        {
          this.InvokeIfRequired(UpdateDetailData);
        }
      }
      finally
      {
        _processingViewModelChanges = false;
      }
    }

    private void OnAbrTraceVisibilityChanged(object sender, EventArgs e)
    {
      if (_processingViewModelChanges) return;

      // The command receives only the new checked state, so which trace it affects is left to the
      // view model.
      var checkEdit = sender as CheckEdit;
      if (checkEdit != null && _viewModel != null && _viewModel.SetAbrTraceNumberVisibleCommand.CanExecute(checkEdit.Checked))
        _viewModel.SetAbrTraceNumberVisibleCommand.Execute(checkEdit.Checked);
    }

    private static string GetTextEditText(object sender)
    {
      return (sender as TextEdit)?.Text;
    }

    private void OnTraceLabelEnter(object sender, EventArgs e)
    {
      _textEditEnter = GetTextEditText(sender);
    }

    private void OnTraceLabelLeave(object sender, EventArgs e)
    {
      var text = GetTextEditText(sender);

      // The comparison is ordinal, so a case-only change such as "Left" to "left" still counts as
      // an edit and is sent.
      if (string.Equals(_textEditEnter, text, StringComparison.Ordinal))
        return;

      if (_viewModel == null) return;

      var command = _viewModel.SetAbrTraceLabelCommand;
      if (command.CanExecute(text))
        command.Execute(text);
    }

    private void ImageComboValueChanged(object sender, EventArgs e)
    {
      if (_viewModel == null) return;
      // Null when the sender is not a ComboBoxEdit or its EditValue is not an int, and in that
      // case nothing is sent.
      var v = GetComboValue(sender);
      if (!v.HasValue) return;

      var command = _viewModel.SetAbrTraceStyleCommand;
      if (command.CanExecute(v.Value))
        command.Execute(v.Value);
    }

    private void OnFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
    {
      if (e == null || _processingViewModelChanges) return;

      // Both handles must be valid, so the first focus after binding, where the previous handle is
      // invalid, is not sent as a command.
      if (gridView1.IsValidRowHandle(e.FocusedRowHandle) && gridView1.IsValidRowHandle(e.PrevFocusedRowHandle))
      {
        var rowData = gridView1.GetRow(e.FocusedRowHandle) as AbrDetailsUiData;

        if (rowData != null)
        {
          if (_viewModel.ChangeFocusedAbrTraceNumberCommand.CanExecute(rowData.TraceNumber))
            _viewModel.ChangeFocusedAbrTraceNumberCommand.Execute(rowData.TraceNumber);
        }
      }
    }

        /// <summary>
        /// The style value chosen in the image combo box that raised the event, or <c>null</c>.
        /// </summary>
        private static int? GetComboValue(object sender)
        {
          return (sender as ComboBoxEdit)?.EditValue as int?;
        }

    private static void OnPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
    {
      // Only the column header menu is emptied; every other grid menu is left as it is.
      if (e.MenuType != GridMenuType.Column) return;
      var menu = e.Menu as GridViewColumnMenu;
      menu?.Items.Clear();
    }

    private void UpdateDetailData()
    {
      var viewModel = _viewModel;
      if (viewModel == null) return;

      try
      {
        this.SuspendLayout();

        var dataSource = viewModel.UiDetailData;

        var tep = viewModel.TestEntity;

        var isQuickAbr = tep?.IsQuickAbr ?? false;
        var isEcoG = tep?.IsECochG ?? false;
        var testResult = tep?.TestResult;

        var sweeps = TestHelper.IsAbrOptionEnabled(tep?.Options, AbrOptions.RateMode);
        var showRejm = viewModel.TestEntity?.RejectedFrames != null;

        // A new BindingContext gives the grid its own currency manager for the new data source,
        // separate from the rest of the form.
        gridControl1.BindingContext = new BindingContext();
        gridControl1.DataSource = dataSource;

        // Captions and column visibility are only ever set in this direction here and are never
        // put back to their designer values.
        if (sweeps)
        {
          gridView1.Columns.ColumnByName(nameof(levelColumn)).Caption = Resources.AbrQuickViewer_Rate;
        }

        if (showRejm)
          gridView1.Columns.ColumnByName(nameof(averagesColumn)).Caption = TestResources.Abr_AveragesReject;

        if (isQuickAbr)
        {
          gridView1.Columns.ColumnByName(nameof(maskColumn)).Visible = false;
        }

        if (isQuickAbr || isEcoG)
        {
          gridView1.Columns.ColumnByName(nameof(labelColumn)).Visible = false;
          gridView1.Columns.ColumnByName(nameof(traceStyleColumn)).Visible = false;
        }

        // The label is cleared first, so it stays hidden for tests that are not Quick ABR and for
        // a null result.
        testResultLabel.Visible = false;
        testResultLabel.Text = null;
        testResultLabel.Appearance.Image = null;

        if (isQuickAbr && testResult != null)
        {
          // Any result other than Pass or Referred is shown as incomplete.
          switch (testResult)
          {
            case (int) T1077AudiologyTestResult.Pass:
              testResultLabel.Text = AppResources.QuareVel__AudiologyTest__AudiologyTestResult__DiagnosticValidResponse;
              testResultLabel.Appearance.Image = AppResources.PATH_TestPass;
              break;
            case (int) T1077AudiologyTestResult.Referred:
              testResultLabel.Text = AppResources.QuareVel__AudiologyTest__AudiologyTestResult__DiagnosticInvalidResponse;
              testResultLabel.Appearance.Image = AppResources.PATH_TestRefer;
              break;
            default:
              testResultLabel.Text = TestResources.QuareVel__TeoaeQuick__TeoaeQuickTestResult__IncompleteResponse;
              testResultLabel.Appearance.Image = AppResources.PATH_TestUnknownResult;
              break;
          }

          testResultLabel.Visible = true;
        }
      }
      finally
      {
        this.ResumeLayout();
      }
    }

    private void HighlightRowByTraceNumber(int? traceNumber)
    {
      if (!traceNumber.HasValue) return;

      // The first row whose TraceNumber matches gets the focus. Setting FocusedRowHandle raises
      // OnFocusedRowChanged, which the flag suppresses when the call comes from a view model
      // notification but not when it comes from grid Load.
      for (var i = 0; i < gridView1.RowCount; i++)
      {
        if (gridView1.IsValidRowHandle(i))
        {
          var row = gridView1.GetRow(i) as AbrDetailsUiData;
          if (row?.TraceNumber != null && row.TraceNumber == traceNumber)
          {
            gridView1.FocusedRowHandle = i;
            return;
          }
        }
      }
    }

    protected override void Dispose(bool disposing)
    {
      // The components container owns the designer-created components that need disposing.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout: the grid above the result label. Each column's FieldName binds to a
    /// property of the row object. Only the visibility, label and style columns are editable, and
    /// trace labels are limited to 32 characters.
    /// </summary>
    private void InitializeComponent()
    {
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(AbrDetailsInformationView));
      this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
      this.testResultLabel = new DevExpress.XtraEditors.LabelControl();
      this.gridControl1 = new DevExpress.XtraGrid.GridControl();
      this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.isVisibleColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.repositoryItemCheckEditIsVisisble = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
      this.levelColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.labelColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this.traceStyleColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
      this.maskColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.impedanceWhiteColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.impedanceRedColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.averagesColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.noiseColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.criterionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
      this.layoutControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditIsVisisble)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
      this.SuspendLayout();
      // 
      // layoutControl1
      // 
      this.layoutControl1.Controls.Add(this.testResultLabel);
      this.layoutControl1.Controls.Add(this.gridControl1);
      resources.ApplyResources(this.layoutControl1, "layoutControl1");
      this.layoutControl1.Name = "layoutControl1";
      this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1586, 402, 250, 350);
      this.layoutControl1.Root = this.layoutControlGroup1;
      // 
      // testResultLabel
      // 
      this.testResultLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("testResultLabel.Appearance.Font")));
      this.testResultLabel.Appearance.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
      this.testResultLabel.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftBottom;
      resources.ApplyResources(this.testResultLabel, "testResultLabel");
      this.testResultLabel.Name = "testResultLabel";
      this.testResultLabel.StyleController = this.layoutControl1;
      // 
      // gridControl1
      // 
      resources.ApplyResources(this.gridControl1, "gridControl1");
      this.gridControl1.MainView = this.gridView1;
      this.gridControl1.Name = "gridControl1";
      this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEditIsVisisble,
            this.repositoryItemTextEdit1,
            this.repositoryItemImageComboBox1});
      this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
      // 
      // gridView1
      // 
      this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.isVisibleColumn,
            this.levelColumn,
            this.labelColumn,
            this.traceStyleColumn,
            this.maskColumn,
            this.impedanceWhiteColumn,
            this.impedanceRedColumn,
            this.averagesColumn,
            this.noiseColumn,
            this.criterionColumn});
      this.gridView1.GridControl = this.gridControl1;
      this.gridView1.Name = "gridView1";
      this.gridView1.OptionsView.ShowGroupPanel = false;
      // 
      // isVisibleColumn
      // 
      resources.ApplyResources(this.isVisibleColumn, "isVisibleColumn");
      this.isVisibleColumn.ColumnEdit = this.repositoryItemCheckEditIsVisisble;
      this.isVisibleColumn.FieldName = "IsVisible";
      this.isVisibleColumn.Name = "isVisibleColumn";
      this.isVisibleColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      this.isVisibleColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.isVisibleColumn.OptionsColumn.ShowCaption = false;
      this.isVisibleColumn.OptionsFilter.AllowAutoFilter = false;
      this.isVisibleColumn.OptionsFilter.AllowFilter = false;
      // 
      // repositoryItemCheckEditIsVisisble
      // 
      resources.ApplyResources(this.repositoryItemCheckEditIsVisisble, "repositoryItemCheckEditIsVisisble");
      this.repositoryItemCheckEditIsVisisble.Name = "repositoryItemCheckEditIsVisisble";
      // 
      // levelColumn
      // 
      this.levelColumn.AppearanceCell.Options.UseTextOptions = true;
      this.levelColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.levelColumn.AppearanceHeader.Options.UseTextOptions = true;
      this.levelColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      resources.ApplyResources(this.levelColumn, "levelColumn");
      this.levelColumn.FieldName = "DbValue";
      this.levelColumn.Name = "levelColumn";
      this.levelColumn.OptionsColumn.AllowEdit = false;
      this.levelColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      this.levelColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.levelColumn.OptionsFilter.AllowAutoFilter = false;
      this.levelColumn.OptionsFilter.AllowFilter = false;
      // 
      // labelColumn
      // 
      resources.ApplyResources(this.labelColumn, "labelColumn");
      this.labelColumn.ColumnEdit = this.repositoryItemTextEdit1;
      this.labelColumn.FieldName = "TraceLabel";
      this.labelColumn.Name = "labelColumn";
      this.labelColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      this.labelColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.labelColumn.OptionsFilter.AllowAutoFilter = false;
      this.labelColumn.OptionsFilter.AllowFilter = false;
      // 
      // repositoryItemTextEdit1
      // 
      resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
      this.repositoryItemTextEdit1.MaxLength = 32;
      this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
      // 
      // traceStyleColumn
      // 
      resources.ApplyResources(this.traceStyleColumn, "traceStyleColumn");
      this.traceStyleColumn.ColumnEdit = this.repositoryItemImageComboBox1;
      this.traceStyleColumn.FieldName = "TraceStyle";
      this.traceStyleColumn.Name = "traceStyleColumn";
      this.traceStyleColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      this.traceStyleColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.traceStyleColumn.OptionsFilter.AllowAutoFilter = false;
      this.traceStyleColumn.OptionsFilter.AllowFilter = false;
      // 
      // repositoryItemImageComboBox1
      // 
      resources.ApplyResources(this.repositoryItemImageComboBox1, "repositoryItemImageComboBox1");
      this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox1.Buttons"))))});
      this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
      // 
      // maskColumn
      // 
      this.maskColumn.AppearanceCell.Options.UseTextOptions = true;
      this.maskColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.maskColumn.AppearanceHeader.Options.UseTextOptions = true;
      this.maskColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      resources.ApplyResources(this.maskColumn, "maskColumn");
      this.maskColumn.FieldName = "MaskValue";
      this.maskColumn.Name = "maskColumn";
      this.maskColumn.OptionsColumn.AllowEdit = false;
      this.maskColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      this.maskColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.maskColumn.OptionsFilter.AllowAutoFilter = false;
      this.maskColumn.OptionsFilter.AllowFilter = false;
      // 
      // impedanceWhiteColumn
      // 
      this.impedanceWhiteColumn.AppearanceCell.Options.UseTextOptions = true;
      this.impedanceWhiteColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.impedanceWhiteColumn.AppearanceHeader.Options.UseTextOptions = true;
      this.impedanceWhiteColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      resources.ApplyResources(this.impedanceWhiteColumn, "impedanceWhiteColumn");
      this.impedanceWhiteColumn.FieldName = "Electrode1Impedance";
      this.impedanceWhiteColumn.Name = "impedanceWhiteColumn";
      this.impedanceWhiteColumn.OptionsColumn.AllowEdit = false;
      this.impedanceWhiteColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      this.impedanceWhiteColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.impedanceWhiteColumn.OptionsFilter.AllowAutoFilter = false;
      this.impedanceWhiteColumn.OptionsFilter.AllowFilter = false;
      // 
      // impedanceRedColumn
      // 
      this.impedanceRedColumn.AppearanceCell.Options.UseTextOptions = true;
      this.impedanceRedColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.impedanceRedColumn.AppearanceHeader.Options.UseTextOptions = true;
      this.impedanceRedColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      resources.ApplyResources(this.impedanceRedColumn, "impedanceRedColumn");
      this.impedanceRedColumn.FieldName = "Electrode2Impedance";
      this.impedanceRedColumn.Name = "impedanceRedColumn";
      this.impedanceRedColumn.OptionsColumn.AllowEdit = false;
      this.impedanceRedColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      this.impedanceRedColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.impedanceRedColumn.OptionsFilter.AllowAutoFilter = false;
      this.impedanceRedColumn.OptionsFilter.AllowFilter = false;
      // 
      // averagesColumn
      // 
      this.averagesColumn.AppearanceCell.Options.UseTextOptions = true;
      this.averagesColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.averagesColumn.AppearanceHeader.Options.UseTextOptions = true;
      this.averagesColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      resources.ApplyResources(this.averagesColumn, "averagesColumn");
      this.averagesColumn.FieldName = "Averages";
      this.averagesColumn.Name = "averagesColumn";
      this.averagesColumn.OptionsColumn.AllowEdit = false;
      this.averagesColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      this.averagesColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.averagesColumn.OptionsFilter.AllowAutoFilter = false;
      this.averagesColumn.OptionsFilter.AllowFilter = false;
      // 
      // noiseColumn
      // 
      this.noiseColumn.AppearanceCell.Options.UseTextOptions = true;
      this.noiseColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.noiseColumn.AppearanceHeader.Options.UseTextOptions = true;
      this.noiseColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      resources.ApplyResources(this.noiseColumn, "noiseColumn");
      this.noiseColumn.FieldName = "ResidualNoise";
      this.noiseColumn.Name = "noiseColumn";
      this.noiseColumn.OptionsColumn.AllowEdit = false;
      this.noiseColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      this.noiseColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.noiseColumn.OptionsFilter.AllowAutoFilter = false;
      this.noiseColumn.OptionsFilter.AllowFilter = false;
      // 
      // criterionColumn
      // 
      this.criterionColumn.AppearanceCell.Options.UseTextOptions = true;
      this.criterionColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.criterionColumn.AppearanceHeader.Options.UseTextOptions = true;
      this.criterionColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      resources.ApplyResources(this.criterionColumn, "criterionColumn");
      this.criterionColumn.FieldName = "Criterion";
      this.criterionColumn.Name = "criterionColumn";
      this.criterionColumn.OptionsColumn.AllowEdit = false;
      this.criterionColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      this.criterionColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.criterionColumn.OptionsFilter.AllowAutoFilter = false;
      this.criterionColumn.OptionsFilter.AllowFilter = false;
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
            this.layoutControlItem12});
      this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
      this.layoutControlGroup1.Name = "Root";
      this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlGroup1.Size = new System.Drawing.Size(310, 278);
      this.layoutControlGroup1.TextVisible = false;
      // 
      // layoutControlItem1
      // 
      this.layoutControlItem1.Control = this.gridControl1;
      resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
      this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem1.Name = "layoutControlItem1";
      this.layoutControlItem1.Size = new System.Drawing.Size(310, 255);
      this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem1.TextToControlDistance = 0;
      this.layoutControlItem1.TextVisible = false;
      // 
      // layoutControlItem12
      // 
      this.layoutControlItem12.Control = this.testResultLabel;
      this.layoutControlItem12.ControlAlignment = System.Drawing.ContentAlignment.TopCenter;
      resources.ApplyResources(this.layoutControlItem12, "layoutControlItem12");
      this.layoutControlItem12.Location = new System.Drawing.Point(0, 255);
      this.layoutControlItem12.Name = "layoutControlItem12";
      this.layoutControlItem12.Size = new System.Drawing.Size(310, 23);
      this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem12.TextToControlDistance = 0;
      this.layoutControlItem12.TextVisible = false;
      // 
      // $this
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.layoutControl1);
      this.Name = "AbrDetailsInformationView";
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
      this.layoutControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditIsVisisble)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
      this.ResumeLayout(false);

    }
  }
}
