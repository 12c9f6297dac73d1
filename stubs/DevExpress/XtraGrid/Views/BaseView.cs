// Stand-in for DevExpress.XtraGrid.Views.Base (DevExpress 13.2, not served): BaseView and ColumnView, the views a
// GridControl shows. A column view keeps its columns and the rows of the grid's data source after its filter (the
// active filter string "[Field] op value [And ...]" and the find text) and its sort; row handles are the positions
// in that list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>Whether a scroll bar shows.</summary>
    public enum ScrollVisibility { Auto, Never, Always }

    /// <summary>Whether the filter panel shows.</summary>
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    /// <summary>A view of a grid control.</summary>
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl gridControl;

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the grid control that shows the view.</summary>
        public GridControl GridControl
        {
            get => this.gridControl;
            set
            {
                this.gridControl = value;
                this.RefreshData();
            }
        }

        /// <summary>Gets or sets whether the view is being initialized (no refresh until EndInit).</summary>
        internal bool Initializing { get; private set; }

        /// <summary>Starts initialization (designer).</summary>
        public void BeginInit() => this.Initializing = true;

        /// <summary>Ends initialization (designer) and shows the data.</summary>
        public void EndInit()
        {
            this.Initializing = false;
            this.ColumnsChanged();
        }

        /// <summary>Reads the rows again and shows them.</summary>
        public abstract void RefreshData();

        /// <summary>The columns changed: the grid builds them again.</summary>
        internal abstract void ColumnsChanged();
    }

    /// <summary>A view with columns and rows.</summary>
    public abstract class ColumnView : BaseView
    {
        private List<object> rows = new List<object>();
        private string activeFilterString = string.Empty;
        private string findFilterText;

        /// <summary>Initializes a new instance of the <see cref="ColumnView"/> class.</summary>
        protected ColumnView()
        {
            this.Columns = this.CreateColumnCollection();
            this.OptionsSelection = this.CreateOptionsSelection();
            this.SortInfo = new GridColumnSortInfoCollection(this);
        }

        /// <summary>Raised when another row gets the focus.</summary>
        public event FocusedRowChangedEventHandler FocusedRowChanged;

        /// <summary>Raised when another row object gets the focus.</summary>
        public event FocusedRowObjectChangedEventHandler FocusedRowObjectChanged;

        /// <summary>Raised when another column gets the focus.</summary>
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;

        /// <summary>Raised when the selected rows change.</summary>
        public event SelectionChangedEventHandler SelectionChanged;

        /// <summary>Gets the columns.</summary>
        public GridColumnCollection Columns { get; }

        /// <summary>Gets the sorted columns.</summary>
        public GridColumnSortInfoCollection SortInfo { get; }

        /// <summary>Gets the behaviour options.</summary>
        public ColumnViewOptionsBehavior OptionsBehavior { get; } = new ColumnViewOptionsBehavior();

        /// <summary>Gets the selection options.</summary>
        public ColumnViewOptionsSelection OptionsSelection { get; }

        /// <summary>Gets the filter options.</summary>
        public ColumnViewOptionsFilter OptionsFilter { get; } = new ColumnViewOptionsFilter();

        /// <summary>Gets the find panel options (the stand-in filters by <see cref="FindFilterText"/>).</summary>
        public ColumnViewOptionsFind OptionsFind { get; } = new ColumnViewOptionsFind();

        /// <summary>Gets or sets the filter: conditions "[Field] op value" joined by And (op: = &lt;&gt; &lt; &lt;= &gt; &gt;=).</summary>
        public string ActiveFilterString
        {
            get => this.activeFilterString;
            set
            {
                this.activeFilterString = value ?? string.Empty;
                this.RefreshData();
            }
        }

        /// <summary>Gets or sets the find text: only rows with a cell whose text holds it show.</summary>
        public string FindFilterText
        {
            get => this.findFilterText;
            set
            {
                this.findFilterText = value;
                this.RefreshData();
            }
        }

        /// <summary>Gets the number of rows.</summary>
        public int RowCount => this.rows.Count;

        /// <summary>Gets or sets the handle of the focused row (<see cref="int.MinValue"/>: none).</summary>
        public int FocusedRowHandle
        {
            get => this.GridControl?.FocusedRowIndex ?? int.MinValue;
            set => this.GridControl?.FocusRow(value);
        }

        /// <summary>Gets or sets the focused column.</summary>
        public GridColumn FocusedColumn
        {
            get => this.GridControl?.FocusedGridColumn;
            set => this.GridControl?.FocusColumn(value);
        }

        /// <summary>Gets the rows after filter and sort.</summary>
        internal IList<object> Rows => this.rows;

        /// <summary>The row object of <paramref name="rowHandle"/>, or null.</summary>
        /// <param name="rowHandle">The row handle.</param>
        /// <returns>The row.</returns>
        public object GetRow(int rowHandle) => this.IsValidRowHandle(rowHandle) ? this.rows[rowHandle] : null;

        /// <summary>Whether <paramref name="rowHandle"/> is the handle of a row.</summary>
        /// <param name="rowHandle">The row handle.</param>
        /// <returns>Whether it is valid.</returns>
        public bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < this.rows.Count;

        /// <summary>Unselects all rows.</summary>
        public void ClearSelection() => this.GridControl?.ClearSelection();

        /// <summary>Selects the row of <paramref name="rowHandle"/>.</summary>
        /// <param name="rowHandle">The row handle.</param>
        public void SelectRow(int rowHandle)
        {
            if (this.GridControl != null && this.IsValidRowHandle(rowHandle) && rowHandle < this.GridControl.RowCount)
            {
                this.GridControl.Rows[rowHandle].Selected = true;
            }
        }

        /// <summary>The handles of the selected rows, in order.</summary>
        /// <returns>The handles.</returns>
        public int[] GetSelectedRows() => this.GridControl == null ? new int[0] : this.GridControl.SelectedRows.Cast<System.Windows.Forms.DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();

        /// <inheritdoc/>
        public override void RefreshData()
        {
            if (this.Initializing || this.GridControl == null)
            {
                return;
            }

            var focused = this.GetRow(this.FocusedRowHandle);
            var source = this.GridControl.GetDataRows();
            IEnumerable<object> result = source.Where(this.Matches);
            var sorted = this.Columns.Where(c => c.SortOrder != ColumnSortOrder.None || c.GroupIndex >= 0)
                .OrderBy(c => c.GroupIndex >= 0 ? c.GroupIndex - 1000 : c.SortIndex < 0 ? int.MaxValue : c.SortIndex).ToList();
            if (sorted.Count > 0)
            {
                var list = result.ToList();
                var positions = list.Select((row, index) => (row, index)).ToList();
                positions.Sort((a, b) =>
                {
                    foreach (var column in sorted)
                    {
                        int order = CompareValues(this.SortKey(column, a.row), this.SortKey(column, b.row));
                        if (order != 0)
                        {
                            return column.SortOrder == ColumnSortOrder.Descending ? -order : order;
                        }
                    }

                    return a.index.CompareTo(b.index);
                });
                result = positions.Select(p => p.row);
            }

            this.rows = result.ToList();
            this.GridControl.RowsChanged(this.OptionsBehavior.KeepFocusedRowOnUpdate ? focused : null);
        }

        /// <summary>Creates a shown column for each field of the grid's rows, captioned by the field name split into words.</summary>
        public void PopulateColumns()
        {
            foreach (PropertyDescriptor property in System.Windows.Forms.ListBindingHelper.GetListItemProperties(this.GridControl?.DataSource))
            {
                var column = this.Columns.Add();
                column.FieldName = property.Name;
                column.Caption = System.Text.RegularExpressions.Regex.Replace(property.Name, "(?<=[a-z])(?=[A-Z])", " ");
                column.Visible = true;
            }
        }

        /// <summary>Creates the column collection of this kind of view.</summary>
        /// <returns>The collection.</returns>
        protected virtual GridColumnCollection CreateColumnCollection() => new GridColumnCollection(this);

        /// <summary>Creates the selection options of this kind of view.</summary>
        /// <returns>The options.</returns>
        protected virtual ColumnViewOptionsSelection CreateOptionsSelection() => new ColumnViewOptionsSelection();

        /// <inheritdoc/>
        internal override void ColumnsChanged()
        {
            if (!this.Initializing)
            {
                this.GridControl?.ColumnsChanged();
            }
        }

        /// <summary>The columns shown, in order.</summary>
        internal virtual IEnumerable<GridColumn> GetVisibleColumns() => this.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex);

        internal void RaiseFocusedRowChanged(int previous, int focused)
        {
            this.FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, focused));
            this.FocusedRowObjectChanged?.Invoke(this, new FocusedRowObjectChangedEventArgs(focused, this.GetRow(focused)));
        }

        internal void RaiseFocusedColumnChanged(GridColumn previous, GridColumn focused) => this.FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(previous, focused));

        internal void RaiseSelectionChanged() => this.SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());

        private static int CompareValues(object a, object b)
        {
            if (a == null || a == DBNull.Value)
            {
                return b == null || b == DBNull.Value ? 0 : -1;
            }

            if (b == null || b == DBNull.Value)
            {
                return 1;
            }

            if (a is IComparable comparable && a.GetType() == b.GetType())
            {
                return comparable.CompareTo(b);
            }

            return string.Compare(Convert.ToString(a, CultureInfo.CurrentCulture), Convert.ToString(b, CultureInfo.CurrentCulture), StringComparison.CurrentCulture);
        }

        private object SortKey(GridColumn column, object row)
        {
            var value = column.GetValue(row, string.IsNullOrEmpty(column.FieldNameSortGroup) ? null : column.FieldNameSortGroup);
            return column.SortMode == ColumnSortMode.DisplayText ? column.GetDisplayText(value) : value;
        }

        private bool Matches(object row)
        {
            if (!string.IsNullOrEmpty(this.findFilterText))
            {
                var text = this.findFilterText;
                if (!this.GetVisibleColumns().Any(c => c.GetDisplayText(c.GetValue(row)).IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0))
                {
                    return false;
                }
            }

            return Criteria.Evaluate(this.activeFilterString, row) != false;
        }
    }

    /// <summary>The behaviour options of a view.</summary>
    public class ColumnViewOptionsBehavior
    {
        /// <summary>Gets or sets whether cells can be edited.</summary>
        public bool Editable { get; set; } = true;

        /// <summary>Gets or sets whether the view is read-only.</summary>
        public bool ReadOnly { get; set; }

        /// <summary>Gets or sets whether rows can be added (kept).</summary>
        public DevExpress.Utils.DefaultBoolean AllowAddRows { get; set; }

        /// <summary>Gets or sets whether rows can be deleted (kept).</summary>
        public DevExpress.Utils.DefaultBoolean AllowDeleteRows { get; set; }

        /// <summary>Gets or sets whether the focused row object keeps the focus when the rows change.</summary>
        public bool KeepFocusedRowOnUpdate { get; set; } = true;
    }

    /// <summary>The selection options of a view.</summary>
    public class ColumnViewOptionsSelection
    {
        /// <summary>Gets or sets whether more than one row can be selected.</summary>
        public bool MultiSelect { get; set; }

        /// <summary>Gets or sets whether the focused cell is drawn apart.</summary>
        public bool EnableAppearanceFocusedCell { get; set; } = true;

        /// <summary>Gets or sets whether the focused row is drawn highlighted.</summary>
        public bool EnableAppearanceFocusedRow { get; set; } = true;
    }

    /// <summary>The filter options of a view (kept).</summary>
    public class ColumnViewOptionsFilter
    {
        /// <summary>Gets or sets whether the filter editor can open.</summary>
        public bool AllowFilterEditor { get; set; } = true;
    }

    /// <summary>The find panel options (kept; the stand-in has no find panel).</summary>
    public class ColumnViewOptionsFind
    {
        /// <summary>Gets or sets whether the find panel can show.</summary>
        public bool AllowFindPanel { get; set; } = true;
    }

    /// <summary>Which row had and which has the focus.</summary>
    public class FocusedRowChangedEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="FocusedRowChangedEventArgs"/> class.</summary>
        /// <param name="prevFocusedRowHandle">The row that had the focus.</param>
        /// <param name="focusedRowHandle">The row that has it.</param>
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            this.PrevFocusedRowHandle = prevFocusedRowHandle;
            this.FocusedRowHandle = focusedRowHandle;
        }

        /// <summary>Gets the row that had the focus.</summary>
        public int PrevFocusedRowHandle { get; }

        /// <summary>Gets the row that has the focus.</summary>
        public int FocusedRowHandle { get; }
    }

    /// <summary>Handles a focus change of rows.</summary>
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    /// <summary>Which row object has the focus.</summary>
    public class FocusedRowObjectChangedEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="FocusedRowObjectChangedEventArgs"/> class.</summary>
        /// <param name="focusedRowHandle">The row handle.</param>
        /// <param name="row">The row object.</param>
        public FocusedRowObjectChangedEventArgs(int focusedRowHandle, object row)
        {
            this.FocusedRowHandle = focusedRowHandle;
            this.Row = row;
        }

        /// <summary>Gets the row handle.</summary>
        public int FocusedRowHandle { get; }

        /// <summary>Gets the row object.</summary>
        public object Row { get; }
    }

    /// <summary>Handles a focus change of row objects.</summary>
    public delegate void FocusedRowObjectChangedEventHandler(object sender, FocusedRowObjectChangedEventArgs e);

    /// <summary>Which column had and which has the focus.</summary>
    public class FocusedColumnChangedEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="FocusedColumnChangedEventArgs"/> class.</summary>
        /// <param name="prevFocusedColumn">The column that had the focus.</param>
        /// <param name="focusedColumn">The column that has it.</param>
        public FocusedColumnChangedEventArgs(GridColumn prevFocusedColumn, GridColumn focusedColumn)
        {
            this.PrevFocusedColumn = prevFocusedColumn;
            this.FocusedColumn = focusedColumn;
        }

        /// <summary>Gets the column that had the focus.</summary>
        public GridColumn PrevFocusedColumn { get; }

        /// <summary>Gets the column that has the focus.</summary>
        public GridColumn FocusedColumn { get; }
    }

    /// <summary>Handles a focus change of columns.</summary>
    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);
}
