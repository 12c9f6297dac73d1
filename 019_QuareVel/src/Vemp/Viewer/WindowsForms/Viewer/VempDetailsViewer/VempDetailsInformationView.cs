/*
 * A user control that lists per-trace detail rows in a DevExpress grid bound to a VempViewModel
 * and sends the user's edits back as view-model commands. View-model PropertyChanged notifications
 * rebind the grid or move the focused row. The grid's visibility check box, label text box, style
 * image combo and row focus changes each call a view-model command after CanExecute accepts the
 * value. A shared flag is raised while a view-model notification is handled, so that visibility
 * and focus events caused by it are not sent back as commands. The images in the style combo are
 * drawn lazily from an offscreen chart and shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Input;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraTabbedMdi;
using QuareVel.PatientManagement;
using QuareVel.Vemp.Viewer.WindowsForms.Services;
using QuareVel.Vemp.Viewer.WindowsForms.Viewer.VempDetailsViewer;
using QuareVel.UserInterface.WindowsForms;

namespace   QuareVel.Vemp.Viewer.WindowsForms.Viewer.VempDetailsViewer
{
  [ToolboxItem(false)]
  public partial class VempDetailsInformationView : UserControl
  {
    /// <summary>
    /// Built on first access by the instance constructor and then reused, so the chart rendering in
    /// CreateStyleMapper runs at most once for all views.
    /// </summary>
    static readonly Lazy<StyleBitmapMap>  StyleBitmapMapper = new Lazy<StyleBitmapMap>(() => CreateStyleMapper());
    
    readonly VempViewModel                _viewModel;
    /// <summary>
    /// True only while OnViewModelPropertyChanged runs. The visibility and focused-row handlers
    /// check it so that changes made by the view model are not echoed back to it.
    /// </summary>
    bool                                  _processingViewModelChanges;
    /// <summary>
    /// Label text captured when the editor gains focus, compared with the text on leaving to decide
    /// whether a label command is needed.
    /// </summary>
    string                                _textEditEnter;

    private IContainer                     components;
    private LayoutControl                  layoutControl1;
    private LayoutControlGroup             layoutControlGroup1;
    private DevExpress.XtraGrid.GridControl gridControl1;
    private LayoutControlItem              layoutControlItem1;
    private GridView                       gridView1;
    private GridColumn                     levelColumn;
    private GridColumn                     impedanceWhiteColumn;
    private GridColumn                     impedanceRedColumn;
    private GridColumn                     averagesColumn;
    private GridColumn                     noiseColumn;
    private GridColumn                     criterionColumn;
    private LabelControl                   testResultLabel;
    private LayoutControlItem              layoutControlItem12;
    private GridColumn                     isVisibleColumn;
    private RepositoryItemCheckEdit        repositoryItemCheckEditIsVisisble;
    private GridColumn                     labelColumn;
    private RepositoryItemTextEdit         repositoryItemTextEdit1;
    private GridColumn                     traceStyleColumn;
    private RepositoryItemImageComboBox    repositoryItemImageComboBox1;

    /// <summary>
    /// Draws a thick black line through x = 0, 2 and 4 with a size-40 marker on the middle point.
    /// The Y range -10..10 centres the line at y 0, and the X range -0.2..4.2 leaves a small margin
    /// at both ends. The same chart and DataPoint are reused for every MarkerMap entry, so between
    /// bitmaps only the marker style changes, and each 320x80 image is stored under the map's key.
    /// </summary>
    static StyleBitmapMap CreateStyleMapper()
    {
      var result = new StyleBitmapMap();
      var chart  = new Chart();

      var series = new Series { ChartType = SeriesChartType.Line, Color = Color.Black, BorderWidth = 6 };
      series.Points.AddXY( 0, 0 );
      
      var marker = new DataPoint( 2, 0 ){ MarkerSize = 40 };
      series.Points.Add( marker );

      series.Points.AddXY( 4, 0 );

      var chartArea = chart.ChartAreas.Add( "test" );
      chartArea.Visible = true;

      var chartAreaYAxis = chartArea.AxisY;
      chartAreaYAxis.Minimum = -10;
      chartAreaYAxis.Maximum = +10;
      chartAreaYAxis.Enabled = AxisEnabled.False;

      var chartAreaXAxis = chartArea.AxisX;
      chartAreaXAxis.Minimum = -0.2;
      chartAreaXAxis.Maximum = +4.2;
      chartAreaXAxis.Enabled = AxisEnabled.False;

      chart.Series.Add( series );

      var bounds = new Rectangle( 0, 0, 320, 80 );
      foreach( var pair in VempChartDataProviderService.MarkerMap.Value )
      {
        var n      = pair.Key;
        var marker1 = pair.Value;

        marker.MarkerStyle = marker1;

        var bitmap = new Bitmap( 320, 80 );
        chart.Width = 320;
        chart.Height = 80;
        chart.DrawToBitmap( bitmap, bounds );
        bitmap.MakeTransparent();
        result[n] = bitmap;
      }

      return result;
    }

    internal VempDetailsInformationView()
    {
      InitializeComponent();

      gridView1.PopupMenuShowing += OnPopupMenuShowing;

      // Fixes the designer column set so users cannot reorder or hide columns.
      foreach( var column in gridView1.Columns.OfType<GridColumn>() )
      {
        column.OptionsColumn.AllowMove     = false;
        column.OptionsColumn.AllowShowHide = false;
      }

      var images  = new ImageCollection { ImageSize = new Size( 60, 20 ) };
      var styleMap = StyleBitmapMapper.Value;
      var list     = repositoryItemImageComboBox1.Items;

      // Keys are sorted ascending and the running index n is both the image position and the
      // item's image index, so item and image stay paired. For example, keys {3, 1, 2} give item 1
      // with image 0, item 2 with image 1 and item 3 with image 2.
      var keys = styleMap.Keys.OrderBy( i => i ).ToList();
      var n    = 0;
      foreach( var key in keys )
      {
        images.AddImage( styleMap[key] );
        list.Add( new ImageComboBoxItem( null, key, n++ ) );
      }

      repositoryItemImageComboBox1.SmallImages = images;

      // Without a separate focused-cell appearance, focus shows as a whole highlighted row.
      gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;

      gridView1.FocusedRowChanged        += OnFocusedRowChanged;
      gridControl1.Load                  += OnGridControlLoaded;
      repositoryItemCheckEditIsVisisble.EditValueChanged += OnVempTraceVisibilityChanged;
      repositoryItemTextEdit1.Enter      += OnTraceLabelEnter;
      repositoryItemTextEdit1.Leave      += OnTraceLabelLeave;
      repositoryItemImageComboBox1.EditValueChanged += ImageComboValueChanged;
    }

    public VempDetailsInformationView( VempViewModel viewModel )
      : this() 
    {
      Contract.Requires<ArgumentNullException>( viewModel != null, "viewModel != null" );

      _viewModel             = viewModel;
      _viewModel.PropertyChanged += OnViewModelPropertyChanged;
    }
    
    /// <summary>
    /// Applies the view model's current focused trace once the grid has loaded.
    /// </summary>
    void OnGridControlLoaded( Object sender, EventArgs e )
    {
      HighlightRowByTraceNumber( _viewModel.FocusedVempTraceNumber );
    }

    /// <summary>
    /// Only FocusedVempTraceNumber and UiDetailData are handled, and other names are ignored. The
    /// finally block resets the flag even if an update throws.
    /// </summary>
    void OnViewModelPropertyChanged( Object sender, PropertyChangedEventArgs e )
    {
      if( e == null )
      {
        return;
      }

      try
      {
        _processingViewModelChanges = true;
        switch( e.PropertyName )
        {
          case nameof( VempViewModel.FocusedVempTraceNumber ):
            this.InvokeIfRequired( () =>
            {
              HighlightRowByTraceNumber( _viewModel.FocusedVempTraceNumber );
            } );
            break;
          case nameof( VempViewModel.UiDetailData ):
            this.InvokeIfRequired( UpdateDetailData );
            break;
        }
      }
      finally
      {
        _processingViewModelChanges = false;
      }
    }
    
    /// <summary>
    /// The checked state goes to SetVempTraceNumberVisibleCommand. Nothing is sent while a
    /// view-model change is being applied, when the sender is not a CheckEdit, or when CanExecute
    /// refuses.
    /// </summary>
    void OnVempTraceVisibilityChanged( Object sender, EventArgs e )
    {
      if( _processingViewModelChanges )
      {
        return;
      }

      var edit = sender as CheckEdit;
      if( edit != null && _viewModel != null && _viewModel.SetVempTraceNumberVisibleCommand.CanExecute( edit.Checked ) )
      {
        _viewModel.SetVempTraceNumberVisibleCommand.Execute( edit.Checked );
      }
    }

    static String GetTextEditText( Object sender )
    {
      return ( sender as TextEdit )?.Text;
    }

    void OnTraceLabelEnter( Object sender, EventArgs e )
    {
      _textEditEnter = GetTextEditText( sender );
    }

    /// <summary>
    /// Ordinal comparison means a change only in case still counts as an edit. If the text is the
    /// same on leaving, including both being null, no command runs.
    /// </summary>
    void OnTraceLabelLeave( Object sender, EventArgs e )
    {
      var text = GetTextEditText( sender );
      if( string.Equals( _textEditEnter, text, StringComparison.Ordinal ) )
      {
        return;
      }

      if( _viewModel != null )
      {
        var command = _viewModel.SetVempTraceLabelCommand;
        if( command.CanExecute( text ) )
        {
          command.Execute( text );
        }
      }
    }

    /// <summary>
    /// The style value chosen in the image combo box that raised the event, or <c>null</c>.
    /// </summary>
    static int? GetComboValue( Object sender )
    {
      // A sender that is not a ComboBoxEdit, or an EditValue that is not an int, both give null.
      return ( sender as ComboBoxEdit )?.EditValue as int?;
    }

    /// <summary>
    /// The value passed on is an item value set in the constructor, that is, a StyleBitmapMap key.
    /// </summary>
    void ImageComboValueChanged( Object sender, EventArgs e )
    {
      if( _viewModel == null )
      {
        return;
      }

      var value = GetComboValue( sender );
      if( value == null )
      {
        return;
      }

      var command = _viewModel.SetVempTraceStyleCommand;
      if( command.CanExecute( value.Value ) )
      {
        command.Execute( value.Value );
      }
    }

    void OnFocusedRowChanged( Object sender, FocusedRowChangedEventArgs e )
    {
      if( e == null || _processingViewModelChanges )
      {
        return;
      }

      // A focus move where either the new or the previous handle is invalid is not forwarded.
      if( gridView1.IsValidRowHandle( e.FocusedRowHandle ) && gridView1.IsValidRowHandle( e.PrevFocusedRowHandle ) )
      {
        if( gridView1.GetRow( e.FocusedRowHandle ) is VempDetailsUiData data && _viewModel.ChangeFocusedVempTraceNumberCommand.CanExecute( data.TraceNumber ) )
        {
          _viewModel.ChangeFocusedVempTraceNumberCommand.Execute( data.TraceNumber );
        }
      }
    }

    /// <summary>
    /// Empties only the column-header context menu, so columns cannot be customised from it. Other
    /// menu types are left unchanged.
    /// </summary>
    static void OnPopupMenuShowing( Object sender, PopupMenuShowingEventArgs e )
    {
      if( e.MenuType != GridMenuType.Column )
      {
        return;
      }

      ( e.Menu as GridViewColumnMenu )?.Items.Clear();
    }
    
    /// <summary>
    /// Rebinds the grid to the view model's UiDetailData and hides and clears the result label.
    /// Layout is suspended for the whole update and always resumed in finally.
    /// </summary>
    void UpdateDetailData()
    {
      if( _viewModel == null )
      {
        return;
      }

      try
      {
        SuspendLayout();
        var uiDetailData = _viewModel.UiDetailData;
        var test         = _viewModel.TestEntity;
        var result       = test?.TestResult;
        var options      = test?.Options;

        // A fresh BindingContext keeps the grid's binding position for the new list separate from
        // the one shared through the parent's context.
        gridControl1.BindingContext = new BindingContext();
        gridControl1.DataSource     = uiDetailData;

        testResultLabel.Visible = false;
        testResultLabel.Text    = null;
        testResultLabel.Appearance.Image = null;
      }
      finally
      {
        ResumeLayout();
      }
    }

    /// <summary>
    /// Scans the row handles from 0 to RowCount - 1 and focuses the first row whose TraceNumber
    /// matches. A null number or no match leaves focus where it is. Setting FocusedRowHandle raises
    /// FocusedRowChanged.
    /// </summary>
    void HighlightRowByTraceNumber( int? traceNumber )
    {
      if( traceNumber == null )
      {
        return;
      }

      for( var i = 0; i < gridView1.RowCount; ++i )
      {
        if( gridView1.IsValidRowHandle( i ) && gridView1.GetRow( i ) is VempDetailsUiData data && data.TraceNumber == traceNumber )
        {
          gridView1.FocusedRowHandle = i;
          break;
        }
      }
    }

    protected override void Dispose( Boolean disposing )
    {
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }

      base.Dispose( disposing );
    }

    /// <summary>
    /// The grid columns bind by FieldName to the row properties. Only IsVisible, TraceLabel and
    /// TraceStyle have AllowEdit left on, and labels are limited to 32 characters. Captions, fonts
    /// and most sizes come from the resource file.
    /// </summary>
    private void InitializeComponent()
    {
      var resources = new ComponentResourceManager( typeof(VempDetailsInformationView) );
      layoutControl1 = new LayoutControl();
      testResultLabel = new LabelControl();
      gridControl1 = new DevExpress.XtraGrid.GridControl();
      gridView1 = new GridView();
      isVisibleColumn = new GridColumn();
      repositoryItemCheckEditIsVisisble = new RepositoryItemCheckEdit();
      levelColumn = new GridColumn();
      labelColumn = new GridColumn();
      repositoryItemTextEdit1 = new RepositoryItemTextEdit();
      traceStyleColumn = new GridColumn();
      repositoryItemImageComboBox1 = new RepositoryItemImageComboBox();
      impedanceWhiteColumn = new GridColumn();
      impedanceRedColumn = new GridColumn();
      averagesColumn = new GridColumn();
      noiseColumn = new GridColumn();
      criterionColumn = new GridColumn();
      layoutControlGroup1 = new LayoutControlGroup();
      layoutControlItem1 = new LayoutControlItem();
      layoutControlItem12 = new LayoutControlItem();
      ( (ISupportInitialize) layoutControl1 ).BeginInit();
      layoutControl1.SuspendLayout();
      ( (ISupportInitialize) gridControl1 ).BeginInit();
      ( (ISupportInitialize) gridView1 ).BeginInit();
      ( (ISupportInitialize) repositoryItemCheckEditIsVisisble ).BeginInit();
      ( (ISupportInitialize) repositoryItemTextEdit1 ).BeginInit();
      ( (ISupportInitialize) repositoryItemImageComboBox1 ).BeginInit();
      ( (ISupportInitialize) layoutControlGroup1 ).BeginInit();
      ( (ISupportInitialize) layoutControlItem1 ).BeginInit();
      ( (ISupportInitialize) layoutControlItem12 ).BeginInit();
      SuspendLayout();
      // 
      // layoutControl1
      // 
      layoutControl1.Controls.Add( testResultLabel );
      layoutControl1.Controls.Add( gridControl1 );
      resources.ApplyResources( layoutControl1, "layoutControl1" );
      layoutControl1.Name = "layoutControl1";
      layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle( 1586, 402, 250, 350 );
      layoutControl1.Root = layoutControlGroup1;
      // 
      // testResultLabel
      // 
      testResultLabel.Appearance.Font = (System.Drawing.Font) resources.GetObject( "testResultLabel.Appearance.Font" );
      testResultLabel.Appearance.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
      testResultLabel.ImageAlignToText = ImageAlignToText.LeftBottom;
      resources.ApplyResources( testResultLabel, "testResultLabel" );
      testResultLabel.Name = "testResultLabel";
      testResultLabel.StyleController = layoutControl1;
      // 
      // gridControl1
      // 
      resources.ApplyResources( gridControl1, "gridControl1" );
      gridControl1.MainView = gridView1;
      gridControl1.Name = "gridControl1";
      gridControl1.RepositoryItems.AddRange( new RepositoryItem[] {
            repositoryItemCheckEditIsVisisble,
            repositoryItemTextEdit1,
            repositoryItemImageComboBox1} );
      gridControl1.ViewCollection.AddRange( new BaseView[] {
            gridView1} );
      // 
      // gridView1
      // 
      gridView1.Columns.AddRange( new GridColumn[] {
            isVisibleColumn,
            levelColumn,
            labelColumn,
            traceStyleColumn,
            impedanceWhiteColumn,
            impedanceRedColumn,
            averagesColumn,
            noiseColumn,
            criterionColumn} );
      gridView1.GridControl = gridControl1;
      gridView1.Name = "gridView1";
      gridView1.OptionsView.ShowGroupPanel = false;
      // 
      // isVisibleColumn
      // 
      resources.ApplyResources( isVisibleColumn, "isVisibleColumn" );
      isVisibleColumn.ColumnEdit = repositoryItemCheckEditIsVisisble;
      isVisibleColumn.FieldName = "IsVisible";
      isVisibleColumn.Name = "isVisibleColumn";
      isVisibleColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
      isVisibleColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
      isVisibleColumn.OptionsColumn.ShowCaption = false;
      isVisibleColumn.OptionsFilter.AllowAutoFilter = false;
      isVisibleColumn.OptionsFilter.AllowFilter = false;
      // 
      // repositoryItemCheckEditIsVisisble
      // 
      resources.ApplyResources( repositoryItemCheckEditIsVisisble, "repositoryItemCheckEditIsVisisble" );
      repositoryItemCheckEditIsVisisble.Name = "repositoryItemCheckEditIsVisisble";
      // 
      // levelColumn
      // 
      levelColumn.AppearanceCell.Options.UseTextOptions = true;
      levelColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
      levelColumn.AppearanceHeader.Options.UseTextOptions = true;
      levelColumn.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
      resources.ApplyResources( levelColumn, "levelColumn" );
      levelColumn.FieldName = "DbValue";
      levelColumn.Name = "levelColumn";
      levelColumn.OptionsColumn.AllowEdit = false;
      levelColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
      levelColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
      levelColumn.OptionsFilter.AllowAutoFilter = false;
      levelColumn.OptionsFilter.AllowFilter = false;
      // 
      // labelColumn
      // 
      resources.ApplyResources( labelColumn, "labelColumn" );
      labelColumn.ColumnEdit = repositoryItemTextEdit1;
      labelColumn.FieldName = "TraceLabel";
      labelColumn.Name = "labelColumn";
      labelColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
      labelColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
      labelColumn.OptionsFilter.AllowAutoFilter = false;
      labelColumn.OptionsFilter.AllowFilter = false;
      // 
      // repositoryItemTextEdit1
      // 
      resources.ApplyResources( repositoryItemTextEdit1, "repositoryItemTextEdit1" );
      repositoryItemTextEdit1.MaxLength = 32;
      repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
      // 
      // traceStyleColumn
      // 
      resources.ApplyResources( traceStyleColumn, "traceStyleColumn" );
      traceStyleColumn.ColumnEdit = repositoryItemImageComboBox1;
      traceStyleColumn.FieldName = "TraceStyle";
      traceStyleColumn.Name = "traceStyleColumn";
      traceStyleColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
      traceStyleColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
      traceStyleColumn.OptionsFilter.AllowAutoFilter = false;
      traceStyleColumn.OptionsFilter.AllowFilter = false;
      // 
      // repositoryItemImageComboBox1
      // 
      resources.ApplyResources( repositoryItemImageComboBox1, "repositoryItemImageComboBox1" );
      repositoryItemImageComboBox1.Buttons.AddRange( new EditorButton[] { new EditorButton( (ButtonPredefines)resources.GetObject( "repositoryItemImageComboBox1.Buttons" ) ) } );
      repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
      // 
      // impedanceWhiteColumn
      // 
      impedanceWhiteColumn.AppearanceCell.Options.UseTextOptions = true;
      impedanceWhiteColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
      impedanceWhiteColumn.AppearanceHeader.Options.UseTextOptions = true;
      impedanceWhiteColumn.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
      resources.ApplyResources( impedanceWhiteColumn, "impedanceWhiteColumn" );
      impedanceWhiteColumn.FieldName = "Electrode1Impedance";
      impedanceWhiteColumn.Name = "impedanceWhiteColumn";
      impedanceWhiteColumn.OptionsColumn.AllowEdit = false;
      impedanceWhiteColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
      impedanceWhiteColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
      impedanceWhiteColumn.OptionsFilter.AllowAutoFilter = false;
      impedanceWhiteColumn.OptionsFilter.AllowFilter = false;
      // 
      // impedanceRedColumn
      // 
      impedanceRedColumn.AppearanceCell.Options.UseTextOptions = true;
      impedanceRedColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
      impedanceRedColumn.AppearanceHeader.Options.UseTextOptions = true;
      impedanceRedColumn.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
      resources.ApplyResources( impedanceRedColumn, "impedanceRedColumn" );
      impedanceRedColumn.FieldName = "Electrode2Impedance";
      impedanceRedColumn.Name = "impedanceRedColumn";
      impedanceRedColumn.OptionsColumn.AllowEdit = false;
      impedanceRedColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
      impedanceRedColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
      impedanceRedColumn.OptionsFilter.AllowAutoFilter = false;
      impedanceRedColumn.OptionsFilter.AllowFilter = false;
      // 
      // averagesColumn
      // 
      averagesColumn.AppearanceCell.Options.UseTextOptions = true;
      averagesColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
      averagesColumn.AppearanceHeader.Options.UseTextOptions = true;
      averagesColumn.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
      resources.ApplyResources( averagesColumn, "averagesColumn" );
      averagesColumn.FieldName = "Averages";
      averagesColumn.Name = "averagesColumn";
      averagesColumn.OptionsColumn.AllowEdit = false;
      averagesColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
      averagesColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
      averagesColumn.OptionsFilter.AllowAutoFilter = false;
      averagesColumn.OptionsFilter.AllowFilter = false;
      // 
      // noiseColumn
      // 
      noiseColumn.AppearanceCell.Options.UseTextOptions = true;
      noiseColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
      noiseColumn.AppearanceHeader.Options.UseTextOptions = true;
      noiseColumn.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
      resources.ApplyResources( noiseColumn, "noiseColumn" );
      noiseColumn.FieldName = "ResidualNoise";
      noiseColumn.Name = "noiseColumn";
      noiseColumn.OptionsColumn.AllowEdit = false;
      noiseColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
      noiseColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
      noiseColumn.OptionsFilter.AllowAutoFilter = false;
      noiseColumn.OptionsFilter.AllowFilter = false;
      // 
      // criterionColumn
      // 
      criterionColumn.AppearanceCell.Options.UseTextOptions = true;
      criterionColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
      criterionColumn.AppearanceHeader.Options.UseTextOptions = true;
      criterionColumn.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
      resources.ApplyResources( criterionColumn, "criterionColumn" );
      criterionColumn.FieldName = "Criterion";
      criterionColumn.Name = "criterionColumn";
      criterionColumn.OptionsColumn.AllowEdit = false;
      criterionColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
      criterionColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
      criterionColumn.OptionsFilter.AllowAutoFilter = false;
      criterionColumn.OptionsFilter.AllowFilter = false;
      // 
      // layoutControlGroup1
      // 
      layoutControlGroup1.AppearanceItemCaption.Options.UseTextOptions = true;
      layoutControlGroup1.AppearanceItemCaption.TextOptions.HAlignment = HorzAlignment.Far;
      resources.ApplyResources( layoutControlGroup1, "layoutControlGroup1" );
      layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
      layoutControlGroup1.GroupBordersVisible = false;
      layoutControlGroup1.Items.AddRange( new BaseLayoutItem[] {
            layoutControlItem1,
            layoutControlItem12} );
      layoutControlGroup1.Location = new System.Drawing.Point( 0, 0 );
      layoutControlGroup1.Name = "Root";
      layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding( 0, 0, 0, 0 );
      layoutControlGroup1.Size = new System.Drawing.Size( 310, 278 );
      layoutControlGroup1.TextVisible = false;
      // 
      // layoutControlItem1
      // 
      layoutControlItem1.Control = gridControl1;
      resources.ApplyResources( layoutControlItem1, "layoutControlItem1" );
      layoutControlItem1.Location = new System.Drawing.Point( 0, 0 );
      layoutControlItem1.Name = "layoutControlItem1";
      layoutControlItem1.Size = new System.Drawing.Size( 310, 255 );
      layoutControlItem1.TextSize = new System.Drawing.Size( 0, 0 );
      layoutControlItem1.TextToControlDistance = 0;
      layoutControlItem1.TextVisible = false;
      // 
      // layoutControlItem12
      // 
      layoutControlItem12.Control = testResultLabel;
      layoutControlItem12.ControlAlignment = System.Drawing.ContentAlignment.TopCenter;
      resources.ApplyResources( layoutControlItem12, "layoutControlItem12" );
      layoutControlItem12.Location = new System.Drawing.Point( 0, 255 );
      layoutControlItem12.Name = "layoutControlItem12";
      layoutControlItem12.Size = new System.Drawing.Size( 310, 23 );
      layoutControlItem12.TextSize = new System.Drawing.Size( 0, 0 );
      layoutControlItem12.TextToControlDistance = 0;
      layoutControlItem12.TextVisible = false;
      // 
      // VempDetailsInformationView
      // 
      resources.ApplyResources( this, "$this" );
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add( layoutControl1 );
      Name = "VempDetailsInformationView";
      ( (ISupportInitialize) layoutControl1 ).EndInit();
      layoutControl1.ResumeLayout( false );
      ( (ISupportInitialize) gridControl1 ).EndInit();
      ( (ISupportInitialize) gridView1 ).EndInit();
      ( (ISupportInitialize) repositoryItemCheckEditIsVisisble ).EndInit();
      ( (ISupportInitialize) repositoryItemTextEdit1 ).EndInit();
      ( (ISupportInitialize) repositoryItemImageComboBox1 ).EndInit();
      ( (ISupportInitialize) layoutControlGroup1 ).EndInit();
      ( (ISupportInitialize) layoutControlItem1 ).EndInit();
      ( (ISupportInitialize) layoutControlItem12 ).EndInit();
      ResumeLayout( false );
    }
  }
}
