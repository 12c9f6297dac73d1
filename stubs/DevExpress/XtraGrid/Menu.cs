// Stand-in for DevExpress.XtraGrid.Menu (DevExpress 13.2, not served): the popup menus of a grid view; the column
// header menu sorts by the column.
using DevExpress.Data;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Menu
{
    /// <summary>A popup menu of a grid view.</summary>
    public class GridViewMenu : DXPopupMenu
    {
        /// <summary>Initializes a new instance of the <see cref="GridViewMenu"/> class.</summary>
        /// <param name="view">The view.</param>
        public GridViewMenu(GridView view) => this.View = view;

        /// <summary>Gets the view.</summary>
        public GridView View { get; }
    }

    /// <summary>The menu of a column header: sort ascending, descending, or not.</summary>
    public class GridViewColumnMenu : GridViewMenu
    {
        /// <summary>Initializes a new instance of the <see cref="GridViewColumnMenu"/> class.</summary>
        /// <param name="view">The view.</param>
        /// <param name="column">The column.</param>
        public GridViewColumnMenu(GridView view, GridColumn column) : base(view)
        {
            this.Column = column;
            if (column != null && column.CanSort)
            {
                this.Items.Add(new DXMenuItem("Sort Ascending", (s, e) => column.SortOrder = ColumnSortOrder.Ascending));
                this.Items.Add(new DXMenuItem("Sort Descending", (s, e) => column.SortOrder = ColumnSortOrder.Descending));
                this.Items.Add(new DXMenuItem("Clear Sorting", (s, e) => column.SortOrder = ColumnSortOrder.None));
            }
        }

        /// <summary>Gets the column.</summary>
        public GridColumn Column { get; }
    }
}
