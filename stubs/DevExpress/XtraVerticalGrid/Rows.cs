// Stand-in for DevExpress.XtraVerticalGrid.Rows (DevExpress 13.2, not served): the rows of a vertical grid: category
// rows (a caption over child rows), editor rows (a caption and a value, given or read from the grid's record by
// field name) and multi-editor rows (several caption/value pairs side by side).
using System.Collections.ObjectModel;
using DevExpress.Utils;

namespace DevExpress.XtraVerticalGrid.Rows
{
    /// <summary>A row of a vertical grid.</summary>
    public abstract class BaseRow
    {
        private bool visible = true;
        private int height = -1;
        private VGridControlBase grid;

        /// <summary>Initializes a new instance of the <see cref="BaseRow"/> class.</summary>
        protected BaseRow()
        {
            this.ChildRows = new VGridRows(this);
        }

        /// <summary>Gets the child rows.</summary>
        public VGridRows ChildRows { get; }

        /// <summary>Gets or sets whether the row shows.</summary>
        public bool Visible { get => this.visible; set { this.visible = value; this.Grid?.Invalidate(); } }

        /// <summary>Gets or sets the height (-1: from the font).</summary>
        public int Height { get => this.height; set { this.height = value; this.Grid?.Invalidate(); } }

        /// <summary>Gets or sets whether the child rows show.</summary>
        public bool Expanded { get; set; } = true;

        /// <summary>Gets the look of the row.</summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>Gets the properties of the row.</summary>
        public RowProperties Properties => this.PropertiesList[0];

        /// <summary>Gets the caption/value pairs of the row.</summary>
        internal abstract Collection<RowProperties> PropertiesList { get; }

        /// <summary>Gets or sets the grid that shows the row (through its parent rows).</summary>
        internal VGridControlBase Grid
        {
            get => this.grid ?? this.ParentRow?.Grid;
            set => this.grid = value;
        }

        /// <summary>Gets or sets the parent row.</summary>
        internal BaseRow ParentRow { get; set; }
    }

    /// <summary>A category: a caption over its child rows.</summary>
    public class CategoryRow : BaseRow
    {
        private readonly Collection<RowProperties> properties = new Collection<RowProperties> { new RowProperties() };

        /// <summary>Initializes a new instance of the <see cref="CategoryRow"/> class.</summary>
        public CategoryRow()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="CategoryRow"/> class.</summary>
        /// <param name="caption">The caption.</param>
        public CategoryRow(string caption) => this.Properties.Caption = caption;

        /// <inheritdoc/>
        internal override Collection<RowProperties> PropertiesList => this.properties;
    }

    /// <summary>A caption and a value.</summary>
    public class EditorRow : BaseRow
    {
        private readonly Collection<RowProperties> properties = new Collection<RowProperties> { new RowProperties() };

        /// <inheritdoc/>
        internal override Collection<RowProperties> PropertiesList => this.properties;
    }

    /// <summary>Several caption/value pairs side by side.</summary>
    public class MultiEditorRow : BaseRow
    {
        /// <summary>Gets the caption/value pairs.</summary>
        public MultiEditorRowPropertiesCollection PropertiesCollection { get; } = new MultiEditorRowPropertiesCollection();

        /// <inheritdoc/>
        internal override Collection<RowProperties> PropertiesList => this.PropertiesCollection.Count == 0 ? new Collection<RowProperties> { new RowProperties() } : this.PropertiesCollection.AsRowProperties();
    }

    /// <summary>A caption and a value of a row.</summary>
    public class RowProperties
    {
        /// <summary>Gets or sets the caption.</summary>
        public string Caption { get; set; }

        /// <summary>Gets or sets the field of the grid's record shown (when no value is given).</summary>
        public string FieldName { get; set; }

        /// <summary>Gets or sets the value.</summary>
        public object Value { get; set; }

        /// <summary>Gets or sets the tooltip.</summary>
        public string ToolTip { get; set; }

        /// <summary>Gets how the value is displayed.</summary>
        public FormatInfo Format { get; } = new FormatInfo();
    }

    /// <summary>A caption/value pair of a multi-editor row.</summary>
    public class MultiEditorRowProperties : RowProperties
    {
    }

    /// <summary>The caption/value pairs of a multi-editor row.</summary>
    public class MultiEditorRowPropertiesCollection : Collection<MultiEditorRowProperties>
    {
        /// <summary>Adds a new pair.</summary>
        /// <returns>The pair.</returns>
        public MultiEditorRowProperties Add()
        {
            var properties = new MultiEditorRowProperties();
            this.Add(properties);
            return properties;
        }

        internal Collection<RowProperties> AsRowProperties() => new Collection<RowProperties>(new System.Collections.Generic.List<RowProperties>(this));
    }

    /// <summary>The rows of a grid or the child rows of a row.</summary>
    public class VGridRows : Collection<BaseRow>
    {
        private readonly BaseRow parent;
        private readonly VGridControlBase grid;

        internal VGridRows(BaseRow parent) => this.parent = parent;

        internal VGridRows(VGridControlBase grid) => this.grid = grid;

        /// <summary>Adds rows.</summary>
        /// <param name="rows">The rows.</param>
        public void AddRange(BaseRow[] rows)
        {
            foreach (var row in rows)
            {
                this.Add(row);
            }
        }

        /// <inheritdoc/>
        protected override void InsertItem(int index, BaseRow item)
        {
            base.InsertItem(index, item);
            item.ParentRow = this.parent;
            if (this.grid != null)
            {
                item.Grid = this.grid;
            }

            (this.grid ?? this.parent?.Grid)?.Invalidate();
        }

        /// <inheritdoc/>
        protected override void ClearItems()
        {
            base.ClearItems();
            (this.grid ?? this.parent?.Grid)?.Invalidate();
        }
    }
}
