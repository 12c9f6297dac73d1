// Stand-in for DevExpress.XtraGrid.Views.Grid (DevExpress 13.2, not served): GridView, the table view of a grid
// control, with its options, appearances and the events that the parts handle (cell style, cell click, popup menu).
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>How rows are selected.</summary>
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }

    /// <summary>How the view scrolls.</summary>
    [Flags]
    public enum ScrollStyleFlags { None = 0, LiveVertScroll = 1, LiveHorzScroll = 2 }

    /// <summary>The kind of a popup menu.</summary>
    public enum GridMenuType { User, Summary, Column, Group, Row }

    /// <summary>A table view: rows and columns.</summary>
    public class GridView : ColumnView
    {
        private int rowHeight = -1;

        /// <summary>Initializes a new instance of the <see cref="GridView"/> class.</summary>
        public GridView()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="GridView"/> class shown by <paramref name="gridControl"/>.</summary>
        /// <param name="gridControl">The grid control.</param>
        public GridView(GridControl gridControl)
        {
            this.GridControl = gridControl;
        }

        /// <summary>Raised for each cell drawn: the handler may change its look.</summary>
        public event RowCellStyleEventHandler RowCellStyle;

        /// <summary>Raised when a cell is clicked.</summary>
        public event RowCellClickEventHandler RowCellClick;

        /// <summary>Raised before a popup menu shows: the handler may change or empty it.</summary>
        public event PopupMenuShowingEventHandler PopupMenuShowing;

        /// <summary>Gets the view options.</summary>
        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        /// <summary>Gets the customization options.</summary>
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();

        /// <summary>Gets the master-detail options (kept).</summary>
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();

        /// <summary>Gets the menu options.</summary>
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();

        /// <summary>Gets the print options (kept).</summary>
        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();

        /// <summary>Gets the selection options.</summary>
        public new GridOptionsSelection OptionsSelection => (GridOptionsSelection)base.OptionsSelection;

        /// <summary>Gets the appearances of the view.</summary>
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();

        /// <summary>Gets the appearances when printed (kept).</summary>
        public GridViewPrintAppearances AppearancePrint { get; } = new GridViewPrintAppearances();

        /// <summary>Gets or sets the row height (-1: from the font).</summary>
        public int RowHeight
        {
            get => this.rowHeight;
            set
            {
                this.rowHeight = value;
                this.ColumnsChanged();
            }
        }

        /// <summary>Gets or sets the width of the line beside fixed columns (kept).</summary>
        public int FixedLineWidth { get; set; } = 2;

        /// <summary>Gets or sets whether the horizontal scroll bar shows.</summary>
        public ScrollVisibility HorzScrollVisibility { get; set; }

        /// <summary>Gets or sets how the view scrolls (kept).</summary>
        public ScrollStyleFlags ScrollStyle { get; set; }

        /// <summary>Shows all group rows expanded (the stand-in shows grouped rows flat, sorted by the grouped columns).</summary>
        public void ExpandAllGroups() => this.RefreshData();

        /// <inheritdoc/>
        protected override ColumnViewOptionsSelection CreateOptionsSelection() => new GridOptionsSelection();

        internal void RaiseRowCellStyle(RowCellStyleEventArgs e) => this.RowCellStyle?.Invoke(this, e);

        internal void RaiseRowCellClick(RowCellClickEventArgs e) => this.RowCellClick?.Invoke(this, e);

        internal void RaisePopupMenuShowing(PopupMenuShowingEventArgs e) => this.PopupMenuShowing?.Invoke(this, e);
    }

    /// <summary>The view options of a grid view.</summary>
    public class GridOptionsView
    {
        /// <summary>Gets or sets whether the group panel shows (the stand-in has none).</summary>
        public bool ShowGroupPanel { get; set; } = true;

        /// <summary>Gets or sets whether the row indicator shows.</summary>
        public bool ShowIndicator { get; set; } = true;

        /// <summary>Gets or sets whether the columns share the view's width.</summary>
        public bool ColumnAutoWidth { get; set; } = true;

        /// <summary>Gets or sets whether rows grow to their text.</summary>
        public bool RowAutoHeight { get; set; }

        /// <summary>Gets or sets whether even rows are drawn apart.</summary>
        public bool EnableAppearanceEvenRow { get; set; }

        /// <summary>Gets or sets whether detail buttons show (kept).</summary>
        public bool ShowDetailButtons { get; set; } = true;

        /// <summary>Gets or sets whether the filter panel shows (kept).</summary>
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }

        /// <summary>Gets or sets how many rows best fit measures (0: all).</summary>
        public int BestFitMaxRowCount { get; set; }
    }

    /// <summary>The customization options of a grid view.</summary>
    public class GridOptionsCustomization
    {
        /// <summary>Gets or sets whether columns can be moved (kept).</summary>
        public bool AllowColumnMoving { get; set; } = true;

        /// <summary>Gets or sets whether columns can be resized.</summary>
        public bool AllowColumnResizing { get; set; } = true;

        /// <summary>Gets or sets whether the view can be filtered (kept).</summary>
        public bool AllowFilter { get; set; } = true;

        /// <summary>Gets or sets whether the view can be grouped (kept).</summary>
        public bool AllowGroup { get; set; } = true;

        /// <summary>Gets or sets whether columns can be hidden by dragging (kept).</summary>
        public bool AllowQuickHideColumns { get; set; } = true;

        /// <summary>Gets or sets whether the view can be sorted by a click on a header.</summary>
        public bool AllowSort { get; set; } = true;
    }

    /// <summary>The master-detail options (kept).</summary>
    public class GridOptionsDetail
    {
        /// <summary>Gets or sets whether a detail can be zoomed.</summary>
        public bool AllowZoomDetail { get; set; } = true;

        /// <summary>Gets or sets whether the master view shows details.</summary>
        public bool EnableMasterViewMode { get; set; } = true;

        /// <summary>Gets or sets whether detail tabs show.</summary>
        public bool ShowDetailTabs { get; set; } = true;

        /// <summary>Gets or sets whether details expand smartly.</summary>
        public bool SmartDetailExpand { get; set; } = true;
    }

    /// <summary>The menu options of a grid view.</summary>
    public class GridOptionsMenu
    {
        /// <summary>Gets or sets whether the column header menu shows.</summary>
        public bool EnableColumnMenu { get; set; } = true;
    }

    /// <summary>The print options (kept).</summary>
    public class GridOptionsPrint
    {
        /// <summary>Gets or sets whether printed columns share the page width.</summary>
        public bool AutoWidth { get; set; } = true;
    }

    /// <summary>The selection options of a grid view.</summary>
    public class GridOptionsSelection : ColumnViewOptionsSelection
    {
        /// <summary>Gets or sets how rows are selected.</summary>
        public GridMultiSelectMode MultiSelectMode { get; set; }

        /// <summary>Gets or sets the width of the check box column (kept).</summary>
        public int CheckBoxSelectorColumnWidth { get; set; }
    }

    /// <summary>The appearances of a grid view.</summary>
    public class GridViewAppearances
    {
        /// <summary>Gets the look of the focused row.</summary>
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();

        /// <summary>Gets the look of selected rows while the grid has no focus.</summary>
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
    }

    /// <summary>The appearances when printed (kept).</summary>
    public class GridViewPrintAppearances
    {
        /// <summary>Gets the look of the printed column headers.</summary>
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    }

    /// <summary>A cell about to be drawn; its look can be changed.</summary>
    public class RowCellStyleEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="RowCellStyleEventArgs"/> class.</summary>
        /// <param name="rowHandle">The row.</param>
        /// <param name="column">The column.</param>
        /// <param name="cellValue">The value.</param>
        /// <param name="appearance">The look.</param>
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, object cellValue, AppearanceObject appearance)
        {
            this.RowHandle = rowHandle;
            this.Column = column;
            this.CellValue = cellValue;
            this.Appearance = appearance;
        }

        /// <summary>Gets the row.</summary>
        public int RowHandle { get; }

        /// <summary>Gets the column.</summary>
        public GridColumn Column { get; }

        /// <summary>Gets the value.</summary>
        public object CellValue { get; }

        /// <summary>Gets the look.</summary>
        public AppearanceObject Appearance { get; }
    }

    /// <summary>Handles a cell about to be drawn.</summary>
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    /// <summary>A cell was clicked.</summary>
    public class RowCellClickEventArgs : System.Windows.Forms.MouseEventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="RowCellClickEventArgs"/> class.</summary>
        /// <param name="mouse">The mouse click.</param>
        /// <param name="rowHandle">The row.</param>
        /// <param name="column">The column.</param>
        public RowCellClickEventArgs(System.Windows.Forms.MouseEventArgs mouse, int rowHandle, GridColumn column) : base(mouse.Button, mouse.Clicks, mouse.X, mouse.Y, mouse.Delta)
        {
            this.RowHandle = rowHandle;
            this.Column = column;
        }

        /// <summary>Gets the row.</summary>
        public int RowHandle { get; }

        /// <summary>Gets the column.</summary>
        public GridColumn Column { get; }
    }

    /// <summary>Handles a cell click.</summary>
    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);

    /// <summary>A popup menu about to show.</summary>
    public class PopupMenuShowingEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="PopupMenuShowingEventArgs"/> class.</summary>
        /// <param name="menuType">The kind of menu.</param>
        /// <param name="menu">The menu.</param>
        /// <param name="point">Where it shows.</param>
        public PopupMenuShowingEventArgs(GridMenuType menuType, GridViewMenu menu, Point point)
        {
            this.MenuType = menuType;
            this.Menu = menu;
            this.Point = point;
        }

        /// <summary>Gets the kind of menu.</summary>
        public GridMenuType MenuType { get; }

        /// <summary>Gets or sets the menu.</summary>
        public GridViewMenu Menu { get; set; }

        /// <summary>Gets where the menu shows.</summary>
        public Point Point { get; }

        /// <summary>Gets or sets whether the menu shows.</summary>
        public bool Allow { get; set; } = true;
    }

    /// <summary>Handles a popup menu about to show.</summary>
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
}
