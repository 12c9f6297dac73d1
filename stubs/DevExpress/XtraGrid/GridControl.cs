// Stand-in for DevExpress.XtraGrid.GridControl (DevExpress 13.2, not served): a DataGridView in virtual mode that
// shows the rows of its main view (the data source after the view's filter and sort) in the view's columns, with
// band captions above the headers of a banded view. It draws cells with the column's editor settings (display
// text, images of image combo boxes, check boxes), raises the view's focus, selection, cell style, cell click and
// popup menu events, sorts by a header click, edits a cell in place with the column's editor, and exports to a
// spreadsheet file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Security;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>How a column sorts: by value or by display text.</summary>
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }

    /// <summary>Shows the rows of a data source in the columns of its main view.</summary>
    public class GridControl : DataGridView, ISupportInitialize
    {
        private readonly RepositoryItemTextEdit defaultEdit = new RepositoryItemTextEdit();
        private object dataSource;
        private BaseView mainView;
        private IBindingList boundList;
        private INotifyCollectionChanged observedCollection;
        private int lastFocusedRow = int.MinValue;
        private object lastFocusedObject;
        private GridColumn lastFocusedColumn;
        private bool refreshing;
        private bool loaded;
        private int initializing;
        private Control activeEditor;

        /// <summary>Initializes a new instance of the <see cref="GridControl"/> class.</summary>
        public GridControl()
        {
            this.VirtualMode = true;
            this.ReadOnly = true;
            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            this.AllowUserToResizeRows = false;
            this.AutoGenerateColumns = false;
            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.MultiSelect = false;
            this.BackgroundColor = SystemColors.Window;
            this.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.RowHeadersWidth = 24;
            this.StandardTab = true;
        }

        /// <summary>Raised once when the grid is first shown.</summary>
        public event EventHandler Load;

        /// <summary>Gets or sets the data: a list, a list source (data table, binding source) or a sequence; a view without columns gets one for each field.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new object DataSource
        {
            get => this.dataSource;
            set
            {
                this.Unhook();
                this.dataSource = value;
                this.Hook();
                if (value != null && this.View?.Columns.Count == 0)
                {
                    this.View.PopulateColumns();
                }

                (this.mainView as ColumnView)?.RefreshData();
            }
        }

        /// <summary>Gets or sets the view the grid shows.</summary>
        public BaseView MainView
        {
            get => this.mainView;
            set
            {
                this.mainView = value;
                if (value != null && value.GridControl != this)
                {
                    value.GridControl = this;
                }

                this.ColumnsChanged();
            }
        }

        /// <summary>Gets the views of the grid.</summary>
        public ViewCollection ViewCollection { get; } = new ViewCollection();

        /// <summary>Gets the master-detail levels (kept; the stand-in shows the main view).</summary>
        public GridLevelNode LevelTree { get; } = new GridLevelNode();

        /// <summary>Gets the editor settings the columns use.</summary>
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        /// <summary>Gets the record navigator (kept; not shown).</summary>
        public ControlNavigator EmbeddedNavigator { get; } = new ControlNavigator();

        /// <summary>Gets or sets the look and feel (kept).</summary>
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();

        /// <summary>Gets the focused row index (<see cref="int.MinValue"/>: none).</summary>
        internal int FocusedRowIndex => this.CurrentCell?.RowIndex ?? int.MinValue;

        /// <summary>Gets the focused column.</summary>
        internal GridColumn FocusedGridColumn => this.CurrentCell?.OwningColumn?.Tag as GridColumn;

        private ColumnView View => this.mainView as ColumnView;

        private GridView GridView => this.mainView as GridView;

        /// <summary>Starts initialization (designer).</summary>
        public void BeginInit() => this.initializing++;

        /// <summary>Ends initialization (designer) and shows the data.</summary>
        public void EndInit()
        {
            this.initializing = Math.Max(0, this.initializing - 1);
            this.ColumnsChanged();
        }

        /// <summary>Writes the shown rows and columns as a spreadsheet (Excel XML) to <paramref name="filePath"/>.</summary>
        /// <param name="filePath">The file.</param>
        public void ExportToXls(string filePath)
        {
            // This writes Excel 2003 XML spreadsheet text in which every cell, the caption row
            // included, is a String holding the column's display text. DevExpress ExportToXls
            // writes a binary XLS workbook instead.
            var view = this.View;
            var columns = view?.GetVisibleColumns().ToList() ?? new List<GridColumn>();
            var xml = new StringBuilder();
            xml.AppendLine("<?xml version=\"1.0\"?>");
            xml.AppendLine("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">");
            xml.AppendLine(" <Worksheet ss:Name=\"Sheet1\">\n  <Table>");
            xml.Append("   <Row>");
            foreach (var column in columns)
            {
                xml.Append("<Cell><Data ss:Type=\"String\">").Append(SecurityElement.Escape(column.DisplayCaption)).Append("</Data></Cell>");
            }

            xml.AppendLine("</Row>");
            foreach (var row in view?.Rows ?? new List<object>())
            {
                xml.Append("   <Row>");
                foreach (var column in columns)
                {
                    xml.Append("<Cell><Data ss:Type=\"String\">").Append(SecurityElement.Escape(column.GetDisplayText(column.GetValue(row)))).Append("</Data></Cell>");
                }

                xml.AppendLine("</Row>");
            }

            xml.AppendLine("  </Table>\n </Worksheet>\n</Workbook>");
            System.IO.File.WriteAllText(filePath, xml.ToString(), Encoding.UTF8);
        }

        /// <summary>The rows of the data source.</summary>
        internal IList<object> GetDataRows()
        {
            object source = this.dataSource;
            if (source is IListSource listSource)
            {
                source = listSource.GetList();
            }

            return source is IEnumerable enumerable ? enumerable.Cast<object>().ToList() : new List<object>();
        }

        /// <summary>Builds the columns from the view's shown columns.</summary>
        internal void ColumnsChanged()
        {
            if (this.initializing > 0)
            {
                return;
            }

            this.EndCellEdit();
            var view = this.GridView;
            this.refreshing = true;
            try
            {
                this.Columns.Clear();
                if (view == null)
                {
                    return;
                }

                this.MultiSelect = view.OptionsSelection.MultiSelect;
                this.RowHeadersVisible = view.OptionsView.ShowIndicator;
                this.AllowUserToResizeColumns = view.OptionsCustomization.AllowColumnResizing;
                this.AutoSizeRowsMode = view.OptionsView.RowAutoHeight ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None;
                this.RowTemplate.Height = view.RowHeight > 0 ? view.RowHeight : this.Font.Height + 7;
                this.ScrollBars = view.HorzScrollVisibility == ScrollVisibility.Never ? ScrollBars.Vertical : ScrollBars.Both;
                // When EnableAppearanceEvenRow is on, alternate rows here always get one fixed
                // tint. DevExpress takes the even-row colors from the view's Appearance.EvenRow
                // settings.
                this.AlternatingRowsDefaultCellStyle.BackColor = view.OptionsView.EnableAppearanceEvenRow ? Color.FromArgb(245, 245, 250) : Color.Empty;
                if (!view.Appearance.FocusedRow.BackColor.IsEmpty)
                {
                    this.DefaultCellStyle.SelectionBackColor = view.Appearance.FocusedRow.BackColor;
                }

                foreach (var column in view.GetVisibleColumns())
                {
                    this.Columns.Add(this.CreateGridViewColumn(view, column));
                }

                int levels = view is BandedGridView banded ? BandDepth(banded, banded.Bands) : 0;
                this.ColumnHeadersHeight = (levels + 1) * (this.Font.Height + 9);
            }
            finally
            {
                this.refreshing = false;
            }

            view?.RefreshData();
        }

        /// <summary>Shows the view's rows again; the focus stays on <paramref name="keepFocused"/> when it is still there, and the view hears of the selection it now has.</summary>
        internal void RowsChanged(object keepFocused)
        {
            var view = this.View;
            if (view == null || this.Columns.Count == 0)
            {
                return;
            }

            this.EndCellEdit();
            this.refreshing = true;
            try
            {
                this.RowCount = 0;
                this.RowCount = view.RowCount;
                int focus = keepFocused == null ? -1 : view.Rows.IndexOf(keepFocused);
                this.FocusRow(focus >= 0 ? focus : view.RowCount > 0 ? 0 : int.MinValue);
                foreach (DataGridViewColumn gridColumn in this.Columns)
                {
                    var order = ((GridColumn)gridColumn.Tag).SortOrder;
                    gridColumn.HeaderCell.SortGlyphDirection = order == ColumnSortOrder.Ascending ? SortOrder.Ascending : order == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
                }
            }
            finally
            {
                this.refreshing = false;
            }

            this.RaiseFocusChanges();
            this.View?.RaiseSelectionChanged();
            this.Invalidate();
        }

        /// <summary>Moves the focus to the row of <paramref name="rowHandle"/> (an invalid handle: no focus).</summary>
        internal void FocusRow(int rowHandle)
        {
            if (rowHandle >= 0 && rowHandle < this.RowCount && this.Columns.Count > 0)
            {
                int column = this.CurrentCell?.ColumnIndex ?? 0;
                this.CurrentCell = this.Rows[rowHandle].Cells[Math.Min(column, this.Columns.Count - 1)];
            }
            else
            {
                this.CurrentCell = null;
            }
        }

        /// <summary>Moves the focus to <paramref name="column"/> in the focused row.</summary>
        internal void FocusColumn(GridColumn column)
        {
            var gridColumn = this.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Tag == column);
            if (gridColumn != null && this.CurrentCell != null)
            {
                this.CurrentCell = this.Rows[this.CurrentCell.RowIndex].Cells[gridColumn.Index];
            }
        }

        /// <summary>Sizes the columns to their contents.</summary>
        internal void BestFit() => this.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);

        /// <inheritdoc/>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (!this.loaded)
            {
                this.loaded = true;
                this.Load?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <inheritdoc/>
        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValueNeeded(e);
            var view = this.View;
            if (view == null || !view.IsValidRowHandle(e.RowIndex) || !(this.Columns[e.ColumnIndex].Tag is GridColumn column))
            {
                return;
            }

            var value = column.GetValue(view.Rows[e.RowIndex]);
            e.Value = this.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn ? (object)(value is bool b && b) : value;
        }

        /// <inheritdoc/>
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            var view = this.GridView;
            if (view == null || e.RowIndex < 0 || !(this.Columns[e.ColumnIndex].Tag is GridColumn column))
            {
                return;
            }

            object value = view.IsValidRowHandle(e.RowIndex) ? column.GetValue(view.Rows[e.RowIndex]) : null;
            if (!(this.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn))
            {
                e.Value = column.GetDisplayText(value);
                e.FormattingApplied = true;
            }

            var appearance = new AppearanceObject();
            Copy(column.AppearanceCell, appearance);
            view.RaiseRowCellStyle(new RowCellStyleEventArgs(e.RowIndex, column, value, appearance));
            if (!appearance.BackColor.IsEmpty)
            {
                e.CellStyle.BackColor = appearance.BackColor;
            }

            if (!appearance.ForeColor.IsEmpty)
            {
                e.CellStyle.ForeColor = appearance.ForeColor;
            }

            if (appearance.Font != null)
            {
                e.CellStyle.Font = appearance.Font;
            }
        }

        /// <inheritdoc/>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            if (e.ColumnIndex < 0 || !(this.Columns[e.ColumnIndex].Tag is GridColumn column))
            {
                return;
            }

            if (e.RowIndex < 0)
            {
                this.PaintColumnHeader(e, column);
                return;
            }

            var view = this.View;
            var image = column.ColumnEdit == null || view == null || !view.IsValidRowHandle(e.RowIndex) ? null : column.ColumnEdit.GetDisplayImage(column.GetValue(view.Rows[e.RowIndex]));
            if (image == null)
            {
                return;
            }

            e.PaintBackground(e.CellBounds, (e.State & DataGridViewElementStates.Selected) != 0);
            var size = (column.ColumnEdit as RepositoryItemImageComboBox)?.SmallImages?.ImageSize ?? Size.Empty;
            if (size.IsEmpty)
            {
                size = image.Size;
            }

            var bounds = Rectangle.Inflate(e.CellBounds, -2, -2);
            double scale = Math.Min(1.0, Math.Min((double)bounds.Width / size.Width, (double)bounds.Height / size.Height));
            var drawn = new Size((int)(size.Width * scale), (int)(size.Height * scale));
            var alignment = column.AppearanceCell.TextOptions.HAlignment;
            int left = alignment == HorzAlignment.Near ? bounds.Left : alignment == HorzAlignment.Far ? bounds.Right - drawn.Width : bounds.Left + (bounds.Width - drawn.Width) / 2;
            e.Graphics.DrawImage(image, new Rectangle(left, bounds.Top + (bounds.Height - drawn.Height) / 2, drawn.Width, drawn.Height));
            e.Handled = true;
        }

        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.GridView is BandedGridView banded && this.ColumnHeadersVisible)
            {
                int height = this.Font.Height + 9;
                int levels = BandDepth(banded, banded.Bands);
                foreach (var band in banded.VisibleBands(banded.Bands))
                {
                    this.PaintBand(e.Graphics, banded, band, 0, levels, height);
                }
            }
        }

        /// <inheritdoc/>
        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            if (!this.refreshing)
            {
                this.EndCellEdit();
                this.RaiseFocusChanges();
            }
        }

        /// <inheritdoc/>
        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            if (!this.refreshing)
            {
                this.View?.RaiseSelectionChanged();
            }
        }

        /// <inheritdoc/>
        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            var view = this.GridView;
            if (view == null || e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            var column = this.Columns[e.ColumnIndex].Tag as GridColumn;
            if (e.Button == MouseButtons.Right)
            {
                this.ShowMenu(view, GridMenuType.Row, null, e);
                return;
            }

            view.RaiseRowCellClick(new RowCellClickEventArgs(new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, 0), e.RowIndex, column));
            if (e.Button == MouseButtons.Left && column != null)
            {
                this.BeginCellEdit(view, column, e.RowIndex, e.ColumnIndex);
            }
        }

        /// <inheritdoc/>
        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            var view = this.GridView;
            var column = e.ColumnIndex >= 0 ? this.Columns[e.ColumnIndex].Tag as GridColumn : null;
            if (view == null || column == null)
            {
                return;
            }

            if (e.Button == MouseButtons.Right)
            {
                if (view.OptionsMenu.EnableColumnMenu)
                {
                    this.ShowMenu(view, GridMenuType.Column, new GridViewColumnMenu(view, column), e);
                }

                return;
            }

            if (e.Button != MouseButtons.Left || !column.CanSort)
            {
                return;
            }

            // A plain left click here always makes this column the only sort column, except that
            // grouped columns keep their sort, and flips its order between ascending and
            // descending. In DevExpress, Shift+click adds the column to the existing sort and
            // Ctrl+click clears its sort. This stub ignores both keys.
            var order = column.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            foreach (var other in view.Columns.Where(c => c != column && c.SortOrder != ColumnSortOrder.None && c.GroupIndex < 0).ToList())
            {
                other.SortOrder = ColumnSortOrder.None;
            }

            column.SortOrder = order;
        }

        /// <inheritdoc/>
        protected override void OnScroll(ScrollEventArgs e)
        {
            this.EndCellEdit();
            base.OnScroll(e);
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Unhook();
            }

            base.Dispose(disposing);
        }

        private static void Copy(AppearanceObject from, AppearanceObject to)
        {
            if (from.Options.UseBackColor)
            {
                to.BackColor = from.BackColor;
            }

            if (from.Options.UseForeColor)
            {
                to.ForeColor = from.ForeColor;
            }

            to.Font = from.Font;
        }

        private static DataGridViewContentAlignment ToAlignment(AppearanceObject appearance, DataGridViewContentAlignment fallback)
        {
            switch (appearance.TextOptions.HAlignment)
            {
                case HorzAlignment.Near: return DataGridViewContentAlignment.MiddleLeft;
                case HorzAlignment.Center: return DataGridViewContentAlignment.MiddleCenter;
                case HorzAlignment.Far: return DataGridViewContentAlignment.MiddleRight;
                default: return fallback;
            }
        }

        private static int BandDepth(BandedGridView view, GridBandCollection bands)
        {
            var visible = view.VisibleBands(bands).ToList();
            return visible.Count == 0 ? 0 : 1 + visible.Max(b => BandDepth(view, b.Children));
        }

        private DataGridViewColumn CreateGridViewColumn(GridView view, GridColumn column)
        {
            DataGridViewColumn result = column.ColumnEdit is RepositoryItemCheckEdit ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
            result.Tag = column;
            result.Name = column.Name;
            result.HeaderText = column.OptionsColumn.ShowCaption ? column.DisplayCaption : string.Empty;
            result.SortMode = DataGridViewColumnSortMode.Programmatic;
            result.MinimumWidth = Math.Max(2, column.MinWidth);
            result.Width = Math.Max(result.MinimumWidth, column.MaxWidth > 0 ? Math.Min(column.Width, column.MaxWidth) : column.Width);
            if (view.OptionsView.ColumnAutoWidth && !column.OptionsColumn.FixedWidth)
            {
                result.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                result.FillWeight = Math.Max(1, column.Width);
            }

            result.Resizable = column.OptionsColumn.FixedWidth ? DataGridViewTriState.False : DataGridViewTriState.NotSet;
            result.DefaultCellStyle.Alignment = ToAlignment(column.AppearanceCell, DataGridViewContentAlignment.MiddleLeft);
            result.HeaderCell.Style.Alignment = ToAlignment(column.AppearanceHeader, DataGridViewContentAlignment.MiddleLeft);
            if (column.AppearanceHeader.Font != null)
            {
                result.HeaderCell.Style.Font = column.AppearanceHeader.Font;
            }

            result.DefaultCellStyle.WrapMode = view.OptionsView.RowAutoHeight ? DataGridViewTriState.True : DataGridViewTriState.False;
            return result;
        }

        private void PaintColumnHeader(DataGridViewCellPaintingEventArgs e, GridColumn column)
        {
            if (!(this.GridView is BandedGridView))
            {
                return;
            }

            int height = this.Font.Height + 9;
            e.PaintBackground(e.CellBounds, false);
            var bounds = Rectangle.FromLTRB(e.CellBounds.Left + 2, e.CellBounds.Bottom - height, e.CellBounds.Right - 2, e.CellBounds.Bottom);
            using (var format = column.AppearanceHeader.GetStringFormat())
            using (var brush = new SolidBrush(this.ColumnHeadersDefaultCellStyle.ForeColor))
            {
                format.LineAlignment = StringAlignment.Center;
                e.Graphics.DrawString(this.Columns[e.ColumnIndex].HeaderText, column.AppearanceHeader.Font ?? this.ColumnHeadersDefaultCellStyle.Font ?? this.Font, brush, bounds, format);
            }

            e.Handled = true;
        }

        private void PaintBand(Graphics graphics, BandedGridView view, GridBand band, int level, int levels, int height)
        {
            var columns = new List<GridColumn>();
            this.CollectBandColumns(view, band, columns);
            var rectangles = this.Columns.Cast<DataGridViewColumn>().Where(c => columns.Contains(c.Tag as GridColumn) && c.Displayed)
                .Select(c => this.GetColumnDisplayRectangle(c.Index, false)).Where(r => !r.IsEmpty).ToList();
            if (rectangles.Count == 0)
            {
                return;
            }

            bool hasChildren = view.VisibleBands(band.Children).Any();
            int top = this.ColumnHeadersHeight - (levels + 1 - level) * height;
            int bottom = hasChildren ? top + height : this.ColumnHeadersHeight - height;
            var bounds = Rectangle.FromLTRB(rectangles.Min(r => r.Left), top, rectangles.Max(r => r.Right) - 1, bottom - 1);
            graphics.FillRectangle(SystemBrushes.Control, bounds);
            graphics.DrawRectangle(SystemPens.ControlDark, bounds);
            var appearance = band.AppearanceHeader;
            using (var format = appearance.GetStringFormat())
            using (var brush = new SolidBrush(this.ColumnHeadersDefaultCellStyle.ForeColor))
            {
                format.LineAlignment = StringAlignment.Center;
                graphics.DrawString(band.Caption ?? string.Empty, appearance.Font ?? this.Font, brush, bounds, format);
            }

            foreach (var child in view.VisibleBands(band.Children))
            {
                this.PaintBand(graphics, view, child, level + 1, levels, height);
            }
        }

        private void CollectBandColumns(BandedGridView view, GridBand band, List<GridColumn> columns)
        {
            columns.AddRange(band.Columns.Where(c => c.Visible));
            foreach (var child in view.VisibleBands(band.Children))
            {
                this.CollectBandColumns(view, child, columns);
            }
        }

        private void ShowMenu(GridView view, GridMenuType menuType, GridViewMenu menu, DataGridViewCellMouseEventArgs e)
        {
            var rectangle = this.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            var point = new Point(rectangle.Left + e.X, rectangle.Top + e.Y);
            var args = new PopupMenuShowingEventArgs(menuType, menu, point);
            view.RaisePopupMenuShowing(args);
            if (args.Allow)
            {
                args.Menu?.Show(this, point);
            }
        }

        private void RaiseFocusChanges()
        {
            var view = this.View;
            if (view == null)
            {
                return;
            }

            int focused = this.FocusedRowIndex;
            var row = view.GetRow(focused);
            if (focused != this.lastFocusedRow || !ReferenceEquals(row, this.lastFocusedObject))
            {
                int previous = this.lastFocusedRow;
                this.lastFocusedRow = focused;
                this.lastFocusedObject = row;
                view.RaiseFocusedRowChanged(previous, focused);
            }

            var column = this.FocusedGridColumn;
            if (column != this.lastFocusedColumn)
            {
                var previous = this.lastFocusedColumn;
                this.lastFocusedColumn = column;
                view.RaiseFocusedColumnChanged(previous, column);
            }
        }

        /// <summary>Shows the column's editor over the cell; its value changes go to the row.</summary>
        private void BeginCellEdit(GridView view, GridColumn column, int rowIndex, int columnIndex)
        {
            bool editable = view.OptionsBehavior.Editable && !view.OptionsBehavior.ReadOnly && column.OptionsColumn.AllowEdit && !column.OptionsColumn.ReadOnly;
            if (!editable || !view.IsValidRowHandle(rowIndex))
            {
                return;
            }

            this.EndCellEdit();
            var item = column.ColumnEdit ?? this.defaultEdit;
            var editor = item.CreateEditor();
            if (!(editor is IEditValue edit))
            {
                editor.Dispose();
                return;
            }

            var row = view.Rows[rowIndex];
            item.SuppressEvents = true;
            edit.EditValue = column.GetValue(row);
            item.SuppressEvents = false;
            edit.EditValueChanged += (s, e) =>
            {
                FieldAccess.SetValue(row, column.FieldName, edit.EditValue);
                this.InvalidateCell(columnIndex, rowIndex);
            };
            editor.Leave += (s, e) => this.BeginInvoke(new Action(this.EndCellEdit));
            editor.Bounds = this.GetCellDisplayRectangle(columnIndex, rowIndex, true);
            this.activeEditor = editor;
            this.Controls.Add(editor);
            editor.Focus();
            if (editor is CheckEdit check)
            {
                check.Checked = !check.Checked;
            }
        }

        private void EndCellEdit()
        {
            var editor = this.activeEditor;
            if (editor == null)
            {
                return;
            }

            this.activeEditor = null;
            this.Controls.Remove(editor);
            editor.Dispose();
            this.Invalidate();
        }

        private void Hook()
        {
            object source = this.dataSource is IListSource listSource && !(this.dataSource is IBindingList) ? listSource.GetList() : this.dataSource;
            this.boundList = source as IBindingList;
            if (this.boundList != null)
            {
                this.boundList.ListChanged += this.OnSourceListChanged;
            }
            else if (source is INotifyCollectionChanged collection)
            {
                this.observedCollection = collection;
                collection.CollectionChanged += this.OnSourceCollectionChanged;
            }
        }

        private void Unhook()
        {
            if (this.boundList != null)
            {
                this.boundList.ListChanged -= this.OnSourceListChanged;
                this.boundList = null;
            }

            if (this.observedCollection != null)
            {
                this.observedCollection.CollectionChanged -= this.OnSourceCollectionChanged;
                this.observedCollection = null;
            }
        }

        private void OnSourceListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                this.Invalidate();
                return;
            }

            this.View?.RefreshData();
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => this.View?.RefreshData();
    }

    /// <summary>The views of a grid control.</summary>
    public class ViewCollection : Collection<BaseView>
    {
        /// <summary>Adds views.</summary>
        /// <param name="views">The views.</param>
        public void AddRange(BaseView[] views)
        {
            foreach (var view in views)
            {
                this.Add(view);
            }
        }
    }

    /// <summary>The editor settings that a grid's columns use.</summary>
    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        /// <summary>Adds editor settings.</summary>
        /// <param name="items">The settings.</param>
        public void AddRange(RepositoryItem[] items)
        {
            foreach (var item in items)
            {
                this.Add(item);
            }
        }

        /// <summary>Gets the editor settings of the given name, or null.</summary>
        /// <param name="name">The name of the settings.</param>
        public RepositoryItem this[string name]
        {
            get { return this.FirstOrDefault(item => item.Name == name); }
        }
    }

    /// <summary>A master-detail level of a grid (kept).</summary>
    public class GridLevelNode
    {
        /// <summary>Gets or sets the relation that the level shows.</summary>
        public string RelationName { get; set; }

        /// <summary>Gets or sets the view of the level.</summary>
        public BaseView LevelTemplate { get; set; }

        /// <summary>Gets the child levels.</summary>
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
    }

    /// <summary>The child levels of a level.</summary>
    public class GridLevelNodeCollection : Collection<GridLevelNode>
    {
        /// <summary>Adds levels.</summary>
        /// <param name="nodes">The levels.</param>
        public void AddRange(GridLevelNode[] nodes)
        {
            foreach (var node in nodes)
            {
                this.Add(node);
            }
        }
    }
}
