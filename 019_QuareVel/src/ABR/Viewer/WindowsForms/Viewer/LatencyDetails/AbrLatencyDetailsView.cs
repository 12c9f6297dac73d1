/*
 * Shows the latencies of the ABR traces in a banded grid bound to the view model's detail rows,
 * and keeps the focused trace and trace visibility in step in both directions. When the view model
 * reports a new focused trace number or new detail data, the change is moved to the UI thread and
 * applied to the grid. While that happens, _processingViewModelChanges is set, so the focus and
 * checkbox events that the grid raises are not sent back as commands. Focus changes and checkbox
 * clicks made by the user become calls to the view model's commands. The parameterless constructor
 * builds and wires the grid, and the public constructor must chain to it before subscribing.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using QuareVel.Abr.Viewer.WindowsForms.Viewer.AbrDetailsViewer;
using QuareVel.UserInterface.WindowsForms;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.DevExpress;
using Resources = QuareVel.Properties.PriroVel;

namespace QuareVel.Abr.Viewer.WindowsForms.Viewer.LatencyDetails
{
    /// <summary>
    /// The latencies of the ABR traces, one row per trace: the Jewett waves I, III and V, the
    /// interpeak intervals and, where the other ear's test is known, the interaural differences.
    /// Focusing a row focuses its trace; the check box shows or hides it.
    /// </summary>
    [ToolboxItem(false)]
    public partial class AbrLatencyDetailsView : UserControl
    {
        #region Fields

        /// <summary>
        /// Null only when the internal parameterless constructor is used on its own, which is why
        /// every handler checks it before use.
        /// </summary>
        private readonly AbrViewModel _viewModel;
        /// <summary>
        /// Written only by OnViewModelPropertyChanged and read by OnFocusedRowChanged and
        /// OnAbrTraceVisibilityClicked to tell grid events caused by the view model from those
        /// caused by the user.
        /// </summary>
        private bool _processingViewModelChanges;

        private DevExpress.XtraGrid.GridControl gridControl1;
        private BandedGridView bandedGridView1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryCheckEditIsVisible;
        private BandedGridColumn isVisibleColumn;
        private GridBand levelBand;
        private GridBand latenciesBand;
        private GridBand interpeakBand;
        private GridBand interauralBand;

        #endregion

        #region Constructors

        internal AbrLatencyDetailsView()
        {
            InitializeComponent();

            DevExpressGridViewHelper.InitializeGridView(bandedGridView1);
            bandedGridView1.RowCellStyle += OnRowCellStyle;
            bandedGridView1.PopupMenuShowing += OnPopupMenuShowing;
            // With no focused cell appearance, only the row shows focus, matching the
            // one-focused-trace model.
            bandedGridView1.OptionsSelection.EnableAppearanceFocusedCell = false;

            // Every column is read-only and fixed in place except the visibility checkbox.
            foreach (var column in bandedGridView1.Columns.OfType<GridColumn>())
            {
                column.OptionsColumn.AllowMove = false;
                column.OptionsColumn.AllowShowHide = false;
                // This is a reference comparison against the field assigned in
                // InitializeComponent, so InitializeComponent must run before this loop or no
                // column would be editable.
                column.OptionsColumn.AllowEdit = column == isVisibleColumn;
            }

            // The first highlight waits for the grid to load, because the view model may already
            // have a focused trace before the control is shown.
            gridControl1.Load += OnGridControlLoaded;
            bandedGridView1.FocusedRowChanged += OnFocusedRowChanged;
            // The handler is on the repository editor, so its sender is the in-place CheckEdit of
            // whichever row is being edited.
            repositoryCheckEditIsVisible.EditValueChanged += OnAbrTraceVisibilityClicked;
        }

        /// <summary>
        /// Chains to the parameterless constructor so the grid exists before any view-model
        /// notification can reach UpdateLatencyData or HighlightRowByTraceNumber.
        /// </summary>
        public AbrLatencyDetailsView(AbrViewModel viewModel)
            : this()
        {
            Contract.Requires<ArgumentNullException>(viewModel != null);

            _viewModel = viewModel;
            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        #endregion

        #region Event Handling

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e == null || _viewModel == null)
            {
                return;
            }

            try
            {
                // While set, grid events raised by applying view-model changes are not sent back
                // to the view model as commands.
                _processingViewModelChanges = true;
                if (e.PropertyName == nameof(AbrViewModel.FocusedAbrTraceNumber))
                {
                    // Property notifications may come from another thread, so grid work goes
                    // through InvokeIfRequired.
                    this.InvokeIfRequired(() => HighlightRowByTraceNumber(_viewModel.FocusedAbrTraceNumber));
                }
                else if (e.PropertyName == nameof(AbrViewModel.UiDetailData))
                {
                    this.InvokeIfRequired(() => UpdateLatencyData(_viewModel.UiDetailData));
                }
            }
            finally
            {
                _processingViewModelChanges = false;
            }
        }

        private void OnGridControlLoaded(object sender, EventArgs e)
        {
            // With no view model the trace number passed is null.
            HighlightRowByTraceNumber(_viewModel?.FocusedAbrTraceNumber);
        }

        private void OnFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (e == null || _processingViewModelChanges || _viewModel == null)
            {
                return;
            }

            // A move from no valid previous row, such as the first focus after binding, sends no
            // command.
            if (bandedGridView1.IsValidRowHandle(e.FocusedRowHandle) &&
                bandedGridView1.IsValidRowHandle(e.PrevFocusedRowHandle) &&
                bandedGridView1.GetRow(e.FocusedRowHandle) is AbrDetailsUiData detailUiData &&
                _viewModel.ChangeFocusedAbrTraceNumberCommand.CanExecute(detailUiData.TraceNumber))
            {
                // Only rows of type AbrDetailsUiData are sent, and only when the command accepts
                // that trace number.
                _viewModel.ChangeFocusedAbrTraceNumberCommand.Execute(detailUiData.TraceNumber);
            }
        }

        private void OnAbrTraceVisibilityClicked(object sender, EventArgs e)
        {
            if (_processingViewModelChanges)
            {
                return;
            }

            // The command receives only the new checked state; the row it belongs to is not
            // passed.
            if (sender is CheckEdit checkEdit && _viewModel != null &&
                _viewModel.SetAbrTraceNumberVisibleCommand.CanExecute(checkEdit.Checked))
            {
                _viewModel.SetAbrTraceNumberVisibleCommand.Execute(checkEdit.Checked);
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Column indexes follow the order of the view's Columns collection: IsVisible is 0 and
        /// DbValue is 1, so colouring starts at Jewett1Value (2) and runs to InterAural5 (10). A
        /// cell whose value is not a string also gets Color.Empty, which keeps the default look.
        /// </summary>
        private void OnRowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // The visibility checkbox and the level are never coloured; a latency that is set is
            // shown green.
            e.Appearance.BackColor = e.Column.AbsoluteIndex > 1 && !string.IsNullOrEmpty(e.CellValue as string)
                ? Color.LawnGreen
                : Color.Empty;
        }

        private static void OnPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Clearing the column header menu removes its sort, group and hide entries.
            if (e.MenuType == GridMenuType.Column)
            {
                (e.Menu as GridViewColumnMenu)?.Items.Clear();
            }
        }

        /// <summary>
        /// A null collection leaves the grid empty and hides the interaural band.
        /// </summary>
        private void UpdateLatencyData(ObservableCollection<AbrDetailsUiData> uiAbrDetailData)
        {
            // A new BindingContext keeps the grid from reusing the position kept for the previous
            // list.
            gridControl1.BindingContext = new BindingContext();
            // An empty collection makes Any return false, so the interaural band is hidden as
            // well.
            gridControl1.DataSource = uiAbrDetailData;

            // The interaural differences show only when the other ear's test gave some.
            interauralBand.Visible = uiAbrDetailData != null && uiAbrDetailData.Any(d =>
                !string.IsNullOrEmpty(d.InterAural1) || !string.IsNullOrEmpty(d.InterAural3) || !string.IsNullOrEmpty(d.InterAural5));
        }

        private void HighlightRowByTraceNumber(int? traceNumber)
        {
            // If no row has the trace number, focus stays where it is.
            for (var index = 0; index < bandedGridView1.RowCount; index++)
            {
                // The first matching row wins, and the loop index is used as the row handle to
                // focus.
                if (bandedGridView1.GetRow(index) is AbrDetailsUiData detailUiData && detailUiData.TraceNumber == traceNumber)
                {
                    bandedGridView1.FocusedRowHandle = index;
                    break;
                }
            }
        }

        /// <summary>
        /// Builds a right-aligned, unsortable column named after its field, for example "DbValue"
        /// becomes "DbValueColumn", and appends it to the band. The column still has to be added to
        /// the view's Columns, which InitializeComponent does for all of them at once.
        /// </summary>
        private static BandedGridColumn CreateColumn(GridBand band, string fieldName, string caption)
        {
            var column = new BandedGridColumn { Name = fieldName + "Column", FieldName = fieldName, Caption = caption, Visible = true };
            column.AppearanceCell.Options.UseTextOptions = true;
            column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            column.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            band.Columns.Add(column);
            return column;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Columns are added to the view band by band, in the order they were created, and
        /// OnRowCellStyle relies on that order when it reads AbsoluteIndex.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.bandedGridView1 = new BandedGridView();
            this.repositoryCheckEditIsVisible = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.levelBand = new GridBand { Name = "levelBand", Caption = Resources.AbrLatencyDetailsView_LevelBand };
            this.latenciesBand = new GridBand { Name = "latenciesBand", Caption = Resources.AbrLatencyDetailsView_LatenciesBand };
            this.interpeakBand = new GridBand { Name = "interpeakBand", Caption = Resources.AbrLatencyDetailsView_InterpeakBand };
            this.interauralBand = new GridBand { Name = "interauralBand", Caption = Resources.AbrLatencyDetailsView_InterauralBand };
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bandedGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = DockStyle.Fill;
            this.gridControl1.MainView = this.bandedGridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.Add(this.repositoryCheckEditIsVisible);
            this.gridControl1.ViewCollection.Add(this.bandedGridView1);
            // 
            // bandedGridView1
            // 
            this.bandedGridView1.Bands.AddRange(new[] { this.levelBand, this.latenciesBand, this.interpeakBand, this.interauralBand });
            this.isVisibleColumn = CreateColumn(this.levelBand, "IsVisible", string.Empty);
            this.isVisibleColumn.ColumnEdit = this.repositoryCheckEditIsVisible;
            this.isVisibleColumn.OptionsColumn.ShowCaption = false;
            CreateColumn(this.levelBand, "DbValue", Resources.AbrLatencyDetailsView_Level);
            CreateColumn(this.latenciesBand, "Jewett1Value", "I");
            CreateColumn(this.latenciesBand, "Jewett3Value", "III");
            CreateColumn(this.latenciesBand, "Jewett5Value", "V");
            CreateColumn(this.interpeakBand, "Jewett3ToJewett1Value", "I-III");
            CreateColumn(this.interpeakBand, "Jewett5ToJewett1Value", "I-V");
            CreateColumn(this.interpeakBand, "Jewett5ToJewett3Value", "III-V");
            CreateColumn(this.interauralBand, "InterAural1", "I");
            CreateColumn(this.interauralBand, "InterAural3", "III");
            CreateColumn(this.interauralBand, "InterAural5", "V");
            this.bandedGridView1.Columns.AddRange(this.levelBand.Columns.Concat(this.latenciesBand.Columns).Concat(this.interpeakBand.Columns)
                .Concat(this.interauralBand.Columns).ToArray());
            this.bandedGridView1.GridControl = this.gridControl1;
            this.bandedGridView1.Name = "bandedGridView1";
            this.bandedGridView1.OptionsView.ShowGroupPanel = false;
            // 
            // repositoryCheckEditIsVisible
            // 
            this.repositoryCheckEditIsVisible.Name = "repositoryCheckEditIsVisible";
            // 
            // AbrLatencyDetailsView
            // 
            this.Controls.Add(this.gridControl1);
            this.Name = "AbrLatencyDetailsView";
            this.Size = new Size(600, 200);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bandedGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
