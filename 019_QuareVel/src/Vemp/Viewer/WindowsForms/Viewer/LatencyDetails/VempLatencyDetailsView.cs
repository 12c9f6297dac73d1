/*
 * Shows the view model's VEMP detail rows in a banded grid and keeps focus and trace visibility in
 * step in both directions. View model changes rebind the grid or move the focused row on the UI
 * thread. Focus changes and checkbox clicks from the user go back through view model commands. A
 * shared flag, set while a view model change is being handled, stops the grid's own events from
 * sending that change back as a command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuareVel.PatientManagement;
using QuareVel.UserInterface.WindowsForms;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.DevExpress;
using QuareVel.Vemp.Viewer.WindowsForms.Viewer.VempDetailsViewer;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Columns;

namespace QuareVel.Vemp.Viewer.WindowsForms.Viewer.LatencyDetails
{
    [ToolboxItem(false)]
    public partial class VempLatencyDetailsView : UserControl
    {
        #region Fields

        /// <summary>
        /// Stays null when only the parameterless constructor runs; the property-change and
        /// checkbox handlers check for that.
        /// </summary>
        private readonly VempViewModel _viewModel;
        /// <summary>
        /// True only while OnViewModelPropertyChanged runs. OnFocusedRowChanged and
        /// OnVempTraceVisibilityClicked return early while it is set, so a focus move made by
        /// HighlightRowByTraceNumber is not sent back to the view model as a command.
        /// </summary>
        private bool _processingViewModelChanges;

        #endregion

        #region Constructors

        internal VempLatencyDetailsView()
        {
            InitializeComponent();

            DevExpressGridViewHelper.InitializeGridView(bandedGridView1);
            bandedGridView1.RowCellStyle += OnRowCellStyle;

            bandedGridView1.PopupMenuShowing += OnPopupMenuShowing;
            // Every column is locked against moving, hiding and editing. The visibility checkbox
            // column then gets editing back, because that check edit is the only input in the
            // grid.
            foreach (var column in bandedGridView1.Columns)
            {
                if (column is GridColumn gridColumn)
                {
                    gridColumn.OptionsColumn.AllowMove = false;
                    gridColumn.OptionsColumn.AllowShowHide = false;
                    gridColumn.OptionsColumn.AllowEdit = false;

                    if (gridColumn == isVisibleColumn)
                    {
                        gridColumn.OptionsColumn.AllowEdit = true;
                    }
                }
            }

            // Bands are locked in place too, so the column groups keep the order set in the
            // designer.
            foreach (var band in bandedGridView1.Bands)
            {
                if (band is GridBand gridBand)
                {
                    gridBand.OptionsBand.AllowMove = false;
                }
            }

            gridControl1.Load += OnGridControlLoaded;
            bandedGridView1.FocusedRowChanged += OnFocusedRowChanged;
            repositoryCheckEditIsVisible.EditValueChanged += OnVempTraceVisibilityClicked;
        }

        public VempLatencyDetailsView(VempViewModel viewModel)
            : this()
        {
            Contract.Requires<ArgumentNullException>(viewModel != null);

            _viewModel = viewModel;

            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        #endregion

        #region Event Handling

        private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e == null || _viewModel == null)
            {
                return;
            }

            try
            {
                _processingViewModelChanges = true;
                // A focus change only moves the grid's focused row. A detail data change rebinds
                // the whole grid and resets which columns and bands are visible.
                if (e.PropertyName == "FocusedVempTraceNumber")
                {
                    this.InvokeIfRequired(() => HighlightRowByTraceNumber(_viewModel?.FocusedVempTraceNumber));
                }
                else if (e.PropertyName == nameof(VempViewModel.UiDetailData))
                {
                    this.InvokeIfRequired(() => UpdateLatencyData(_viewModel?.UiDetailData, _viewModel?.TestEntities));
                }
            }
            finally
            {
                _processingViewModelChanges = false;
            }
        }

        private void OnGridControlLoaded(object sender, System.EventArgs e)
        {
            // Applies the view model's focus once the grid has loaded, because focus can only move
            // to rows the grid already holds.
            HighlightRowByTraceNumber(_viewModel?.FocusedVempTraceNumber);
        }

        private void OnFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (e == null || _processingViewModelChanges)
            {
                return;
            }

            // Both handles must be valid. On a fresh grid, the previous handle is not a valid row
            // when the first row gets focus, so that first focus is not sent as a command.
            if (bandedGridView1.IsValidRowHandle(e.FocusedRowHandle) &&
                bandedGridView1.IsValidRowHandle(e.PrevFocusedRowHandle))
            {
                if (bandedGridView1.GetRow(e.FocusedRowHandle) is VempDetailsUiData detailUiData &&
                    _viewModel.ChangeFocusedVempTraceNumberCommand.CanExecute(detailUiData.TraceNumber))
                {
                    _viewModel.ChangeFocusedVempTraceNumberCommand.Execute(detailUiData.TraceNumber);
                    // Redraws the rows so the cells show the new focus.
                    bandedGridView1.RefreshData();
                }
            }
        }

        private void OnVempTraceVisibilityClicked(object sender, System.EventArgs e)
        {
            if (_processingViewModelChanges)
            {
                return;
            }

            // Passes the checkbox's new Checked value, and only when the command accepts it.
            if (sender is CheckEdit checkEdit
                && _viewModel != null
                && _viewModel.SetVempTraceNumberVisibleCommand.CanExecute(checkEdit.Checked))
            {
                _viewModel.SetVempTraceNumberVisibleCommand.Execute(checkEdit.Checked);
            }
        }

        #endregion

        #region Helper Methods

        private void OnRowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // AbsoluteIndex 0 and 1 are the visibility and ear columns, so only level and later
            // columns are tinted when their text is non-empty. The cast assumes each of those cell
            // values is a string or null.
            if (e.Column.AbsoluteIndex > 1 && !string.IsNullOrEmpty((string)e.CellValue))
            {
                e.Appearance.BackColor = Color.LawnGreen;
            }
            else
            {
                // Resets cells that don't qualify, so a tint from an earlier row is not carried
                // over.
                e.Appearance.BackColor = Color.Empty;
            }
        }

        private static void OnPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.MenuType != GridMenuType.Column)
            {
                return;
            }

            var menu = e.Menu as GridViewColumnMenu;

            // Empties only the column-header menu, which removes its sort, group and hide options.
            // Other menu types are left unchanged.
            menu?.Items.Clear();
        }

        private void UpdateLatencyData(System.Collections.ObjectModel.ObservableCollection<VempDetailsUiData> uiVempDetailData, List<VempTestInformation> entities)
        {
            // A fresh BindingContext gives the grid its own currency manager, so its position is
            // not shared with other controls bound through the parent's context.
            gridControl1.BindingContext = new BindingContext();
            gridControl1.DataSource = uiVempDetailData;

            var setWrittenWithFrequency = TestHelper.IsVempOptionEnabled(_viewModel?.TestEntity?.Options, AudiologyTest.VempOptions.AllowFrequencyChange);
            bandedGridView1.Columns.ColumnByName(nameof(frequencyColumn)).Visible = setWrittenWithFrequency;

            // If any entry in entities is null, the ear column and the interaural band are both
            // hidden. For example, [left, null] hides them and [left, right] shows them.
            var interauralBandVisibility = entities.Any(d => d == null);
            bandedGridView1.Columns.ColumnByName(nameof(earColumn)).Visible = !interauralBandVisibility;

            bandedGridView1.Bands["interauralBand"].Visible = !interauralBandVisibility;
        }

        private void HighlightRowByTraceNumber(int? traceNumber)
        {
            // A linear scan that focuses the first row whose trace number matches. If no row
            // matches, the current focus is left as it is.
            for (var index = 0; index < bandedGridView1.RowCount; index++)
            {
                if (bandedGridView1.GetRow(index) is VempDetailsUiData detailUiData
                    && detailUiData.TraceNumber == traceNumber)
                {
                    bandedGridView1.FocusedRowHandle = index;
                    break;
                }
            }
        }

        #endregion
    }
}
