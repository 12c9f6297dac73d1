// Stand-in for DevExpress.XtraGrid.Columns (DevExpress 13.2, not served): the columns of a grid view (a field of the
// rows, its caption, look, editor, format, sort and options) and their collection.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>A column of a grid view: one field of the rows.</summary>
    public class GridColumn : Component
    {
        private string caption;
        private string fieldName = string.Empty;
        private int visibleIndex = -1;
        private int width = 75;
        private RepositoryItem columnEdit;
        private ColumnSortOrder sortOrder;
        private int sortIndex = -1;

        /// <summary>Initializes a new instance of the <see cref="GridColumn"/> class.</summary>
        public GridColumn()
        {
            this.AppearanceCell.Changed += (s, e) => this.Changed();
            this.AppearanceHeader.Changed += (s, e) => this.Changed();
        }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the caption (the field name when empty).</summary>
        public string Caption { get => this.caption; set { this.caption = value; this.Changed(); } }

        /// <summary>Gets or sets the field of the rows shown (a property name or a path "A.B").</summary>
        public string FieldName { get => this.fieldName; set { this.fieldName = value ?? string.Empty; this.Changed(); } }

        /// <summary>Gets or sets the field that sorting uses instead (empty: <see cref="FieldName"/>).</summary>
        public string FieldNameSortGroup { get; set; } = string.Empty;

        /// <summary>Gets or sets whether the column shows.</summary>
        public bool Visible
        {
            get => this.visibleIndex >= 0;
            set
            {
                if (value == this.Visible)
                {
                    return;
                }

                this.visibleIndex = value ? (this.View?.Columns.Max(c => c.VisibleIndex) ?? -1) + 1 : -1;
                this.Changed();
            }
        }

        /// <summary>Gets or sets the position among the shown columns (-1: hidden).</summary>
        public int VisibleIndex { get => this.visibleIndex; set { this.visibleIndex = value; this.Changed(); } }

        /// <summary>Gets the position in the view's columns.</summary>
        public int AbsoluteIndex => this.View?.Columns.IndexOf(this) ?? -1;

        /// <summary>Gets or sets the width.</summary>
        public int Width { get => this.width; set { this.width = value; this.Changed(); } }

        /// <summary>Gets or sets the smallest width.</summary>
        public int MinWidth { get; set; } = 20;

        /// <summary>Gets or sets the largest width (0: no limit).</summary>
        public int MaxWidth { get; set; }

        /// <summary>Gets or sets the editor that shows and edits the cells (null: text).</summary>
        public RepositoryItem ColumnEdit { get => this.columnEdit; set { this.columnEdit = value; this.Changed(); } }

        /// <summary>Gets how the cell values are displayed.</summary>
        public FormatInfo DisplayFormat { get; } = new FormatInfo();

        /// <summary>Gets the look of the cells.</summary>
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();

        /// <summary>Gets the look of the header.</summary>
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();

        /// <summary>Gets the column options.</summary>
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();

        /// <summary>Gets the filter options.</summary>
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();

        /// <summary>Gets or sets the sort order.</summary>
        public ColumnSortOrder SortOrder { get => this.sortOrder; set { this.sortOrder = value; this.View?.RefreshData(); } }

        /// <summary>Gets or sets the position among the sorted columns (-1: by order of setting).</summary>
        public int SortIndex
        {
            get => this.sortOrder == ColumnSortOrder.None ? -1 : this.sortIndex;
            set
            {
                this.sortIndex = value;
                if (value >= 0 && this.sortOrder == ColumnSortOrder.None)
                {
                    this.sortOrder = ColumnSortOrder.Ascending;
                }

                this.View?.RefreshData();
            }
        }

        /// <summary>Gets or sets how the column sorts (by value or by display text).</summary>
        public ColumnSortMode SortMode { get; set; }

        /// <summary>Gets or sets the grouping position (-1: not grouped; the stand-in sorts by grouped columns first).</summary>
        public int GroupIndex { get; set; } = -1;

        /// <summary>Gets or sets the view that shows the column.</summary>
        internal ColumnView View { get; set; }

        /// <summary>Gets whether a header click sorts by the column: its own setting, else the view's.</summary>
        internal bool CanSort => this.OptionsColumn.AllowSort == DefaultBoolean.True || (this.OptionsColumn.AllowSort == DefaultBoolean.Default && (this.View as Views.Grid.GridView)?.OptionsCustomization.AllowSort != false);

        /// <summary>Gets the caption shown.</summary>
        internal string DisplayCaption => string.IsNullOrEmpty(this.caption) ? this.fieldName : this.caption;

        /// <summary>The value of this column's field in <paramref name="row"/>.</summary>
        internal object GetValue(object row, string field = null) => FieldAccess.GetValue(row, field ?? this.fieldName);

        /// <summary>The display text of <paramref name="value"/>.</summary>
        internal string GetDisplayText(object value) => this.columnEdit != null ? this.columnEdit.GetDisplayText(value) : this.DisplayFormat.GetDisplayText(value);

        /// <summary>Tells the view that the column changed.</summary>
        protected void Changed() => this.View?.ColumnsChanged();
    }

    /// <summary>The column options.</summary>
    public class OptionsColumn
    {
        /// <summary>Gets or sets whether the cells can be edited.</summary>
        public bool AllowEdit { get; set; } = true;

        /// <summary>Gets or sets whether the cells are read-only.</summary>
        public bool ReadOnly { get; set; }

        /// <summary>Gets or sets whether the column can be sorted by a click on its header (default: as the view).</summary>
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;

        /// <summary>Gets or sets whether the column can be grouped (kept).</summary>
        public DefaultBoolean AllowGroup { get; set; } = DefaultBoolean.Default;

        /// <summary>Gets or sets whether the column can be moved (kept).</summary>
        public bool AllowMove { get; set; } = true;

        /// <summary>Gets or sets whether the column can be hidden (kept).</summary>
        public bool AllowShowHide { get; set; } = true;

        /// <summary>Gets or sets whether the width stays when the view sizes its columns.</summary>
        public bool FixedWidth { get; set; }

        /// <summary>Gets or sets whether the header shows the caption.</summary>
        public bool ShowCaption { get; set; } = true;
    }

    /// <summary>The filter options of a column (kept; the stand-in has no filter row).</summary>
    public class OptionsColumnFilter
    {
        /// <summary>Gets or sets whether the column can be filtered.</summary>
        public bool AllowFilter { get; set; } = true;

        /// <summary>Gets or sets whether the auto-filter row filters the column.</summary>
        public bool AllowAutoFilter { get; set; } = true;

        /// <summary>Gets or sets whether the filter mode can be changed.</summary>
        public DefaultBoolean AllowFilterModeChanging { get; set; }
    }

    /// <summary>A column and its sort order.</summary>
    public class GridColumnSortInfo
    {
        /// <summary>Initializes a new instance of the <see cref="GridColumnSortInfo"/> class.</summary>
        /// <param name="column">The column.</param>
        /// <param name="sortOrder">The order.</param>
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            this.Column = column;
            this.SortOrder = sortOrder;
        }

        /// <summary>Gets the column.</summary>
        public GridColumn Column { get; }

        /// <summary>Gets the order.</summary>
        public ColumnSortOrder SortOrder { get; }
    }

    /// <summary>The sorted columns of a view.</summary>
    public class GridColumnSortInfoCollection
    {
        private readonly ColumnView view;

        internal GridColumnSortInfoCollection(ColumnView view) => this.view = view;

        /// <summary>Sorts by the given columns, in that order.</summary>
        /// <param name="sortInfos">The columns and orders.</param>
        public void AddRange(GridColumnSortInfo[] sortInfos)
        {
            int index = this.view.Columns.Count(c => c.SortOrder != ColumnSortOrder.None);
            foreach (var info in sortInfos)
            {
                info.Column.SortOrder = info.SortOrder;
                info.Column.SortIndex = index++;
            }
        }
    }

    /// <summary>The columns of a view.</summary>
    public class GridColumnCollection : Collection<GridColumn>
    {
        /// <summary>Initializes a new instance of the <see cref="GridColumnCollection"/> class.</summary>
        /// <param name="view">The view.</param>
        internal GridColumnCollection(ColumnView view) => this.View = view;

        /// <summary>Gets the view.</summary>
        internal ColumnView View { get; }

        /// <summary>Adds a new column.</summary>
        /// <returns>The column.</returns>
        public GridColumn Add()
        {
            var column = this.CreateColumn();
            this.Add(column);
            return column;
        }

        /// <summary>Adds columns.</summary>
        /// <param name="columns">The columns.</param>
        public void AddRange(GridColumn[] columns)
        {
            foreach (var column in columns)
            {
                this.Add(column);
            }
        }

        /// <summary>The column named <paramref name="name"/>, or null.</summary>
        /// <param name="name">The column's name.</param>
        /// <returns>The column.</returns>
        public GridColumn ColumnByName(string name) => this.FirstOrDefault(c => c.Name == name);

        /// <summary>Creates a column of the view's kind.</summary>
        /// <returns>The column.</returns>
        protected virtual GridColumn CreateColumn() => new GridColumn();

        /// <inheritdoc/>
        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            item.View = this.View;
            this.View.ColumnsChanged();
        }

        /// <inheritdoc/>
        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            item.View = null;
            this.View.ColumnsChanged();
        }

        /// <inheritdoc/>
        protected override void ClearItems()
        {
            foreach (var item in this)
            {
                item.View = null;
            }

            base.ClearItems();
            this.View.ColumnsChanged();
        }
    }
}
