// Stand-in for DevExpress.XtraGrid.Views.BandedGrid (DevExpress 13.2, not served): a grid view whose columns sit in
// bands (captioned groups of columns, which may hold child bands); the grid control draws the band captions above
// the column headers.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    /// <summary>A grid view with bands.</summary>
    public class BandedGridView : GridView
    {
        /// <summary>Initializes a new instance of the <see cref="BandedGridView"/> class.</summary>
        public BandedGridView()
        {
            this.Bands = new GridBandCollection(this, null);
        }

        /// <summary>Gets the top-level bands.</summary>
        public GridBandCollection Bands { get; }

        /// <summary>Gets the columns.</summary>
        public new BandedGridColumnCollection Columns => (BandedGridColumnCollection)base.Columns;

        /// <summary>Sizes the columns to their contents.</summary>
        public void BestFitColumns() => this.GridControl?.BestFit();

        /// <inheritdoc/>
        protected override GridColumnCollection CreateColumnCollection() => new BandedGridColumnCollection(this);

        /// <summary>The visible bands at the top level, in order.</summary>
        internal IEnumerable<GridBand> VisibleBands(GridBandCollection bands) => bands.Where(b => b.Visible).OrderBy(b => b.VisibleIndex < 0 ? int.MaxValue : b.VisibleIndex);

        /// <inheritdoc/>
        internal override IEnumerable<GridColumn> GetVisibleColumns()
        {
            var result = new List<GridColumn>();
            foreach (var band in this.VisibleBands(this.Bands))
            {
                this.CollectColumns(band, result);
            }

            return result;
        }

        private void CollectColumns(GridBand band, List<GridColumn> result)
        {
            result.AddRange(band.Columns.Where(c => c.Visible));
            foreach (var child in this.VisibleBands(band.Children))
            {
                this.CollectColumns(child, result);
            }
        }
    }

    /// <summary>A column of a banded view.</summary>
    public class BandedGridColumn : GridColumn
    {
        private GridBand ownerBand;

        /// <summary>Gets or sets the band that holds the column.</summary>
        public GridBand OwnerBand
        {
            get => this.ownerBand;
            set
            {
                if (this.ownerBand == value)
                {
                    return;
                }

                this.ownerBand?.Columns.Remove(this);
                this.ownerBand = value;
                if (value != null && !value.Columns.Contains(this))
                {
                    value.Columns.Add(this);
                }

                this.Changed();
            }
        }

        /// <summary>Sets the band without touching the bands' columns.</summary>
        internal void SetOwnerBand(GridBand band) => this.ownerBand = band;
    }

    /// <summary>The columns of a banded view.</summary>
    public class BandedGridColumnCollection : GridColumnCollection
    {
        internal BandedGridColumnCollection(BandedGridView view) : base(view)
        {
        }

        /// <summary>Gets the column at <paramref name="index"/>.</summary>
        /// <param name="index">The index.</param>
        /// <returns>The column.</returns>
        public new BandedGridColumn this[int index] => (BandedGridColumn)base[index];

        /// <summary>Adds a new column.</summary>
        /// <returns>The column.</returns>
        public new BandedGridColumn Add() => (BandedGridColumn)base.Add();

        /// <inheritdoc/>
        protected override GridColumn CreateColumn() => new BandedGridColumn();
    }

    /// <summary>A captioned group of columns.</summary>
    public class GridBand : Component
    {
        private string caption;
        private bool visible = true;

        /// <summary>Initializes a new instance of the <see cref="GridBand"/> class.</summary>
        public GridBand()
        {
            this.Columns = new GridBandColumnCollection(this);
            this.Children = new GridBandCollection(null, this);
        }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the caption.</summary>
        public string Caption { get => this.caption; set { this.caption = value; this.Changed(); } }

        /// <summary>Gets or sets whether the band shows.</summary>
        public bool Visible { get => this.visible; set { this.visible = value; this.Changed(); } }

        /// <summary>Gets or sets the position among the bands (-1: after the others).</summary>
        public int VisibleIndex { get; set; } = -1;

        /// <summary>Gets or sets the width (kept; the columns give the width).</summary>
        public int Width { get; set; }

        /// <summary>Gets the columns of the band.</summary>
        public GridBandColumnCollection Columns { get; }

        /// <summary>Gets the child bands.</summary>
        public GridBandCollection Children { get; }

        /// <summary>Gets the look of the caption.</summary>
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();

        /// <summary>Gets the band options.</summary>
        public OptionsBand OptionsBand { get; } = new OptionsBand();

        /// <summary>Gets or sets the band that holds this one.</summary>
        internal GridBand ParentBand { get; set; }

        /// <summary>Gets or sets the view (of a top-level band).</summary>
        internal BandedGridView OwnView { get; set; }

        /// <summary>Gets the view.</summary>
        internal BandedGridView View => this.OwnView ?? this.ParentBand?.View;

        /// <summary>Tells the view that the band changed.</summary>
        internal void Changed() => this.View?.ColumnsChanged();
    }

    /// <summary>The band options (kept).</summary>
    public class OptionsBand
    {
        /// <summary>Gets or sets whether the band can be moved.</summary>
        public bool AllowMove { get; set; } = true;
    }

    /// <summary>The bands of a view or of a band.</summary>
    public class GridBandCollection : Collection<GridBand>
    {
        private readonly BandedGridView view;
        private readonly GridBand parent;

        internal GridBandCollection(BandedGridView view, GridBand parent)
        {
            this.view = view;
            this.parent = parent;
        }

        /// <summary>Gets the band of that name, or <c>null</c>.</summary>
        /// <param name="name">The name of the band.</param>
        public GridBand this[string name] => this.FirstOrDefault(b => b.Name == name);

        /// <summary>Adds a new band.</summary>
        /// <returns>The band.</returns>
        public GridBand Add()
        {
            var band = new GridBand();
            this.Add(band);
            return band;
        }

        /// <summary>Adds bands.</summary>
        /// <param name="bands">The bands.</param>
        public void AddRange(GridBand[] bands)
        {
            foreach (var band in bands)
            {
                this.Add(band);
            }
        }

        /// <inheritdoc/>
        protected override void InsertItem(int index, GridBand item)
        {
            base.InsertItem(index, item);
            item.OwnView = this.view;
            item.ParentBand = this.parent;
            item.Changed();
        }

        /// <inheritdoc/>
        protected override void ClearItems()
        {
            var view = this.view ?? this.parent?.View;
            base.ClearItems();
            view?.ColumnsChanged();
        }
    }

    /// <summary>The columns of a band.</summary>
    public class GridBandColumnCollection : Collection<BandedGridColumn>
    {
        private readonly GridBand band;

        internal GridBandColumnCollection(GridBand band) => this.band = band;

        /// <inheritdoc/>
        protected override void InsertItem(int index, BandedGridColumn item)
        {
            base.InsertItem(index, item);
            item.SetOwnerBand(this.band);
            this.band.Changed();
        }

        /// <inheritdoc/>
        protected override void RemoveItem(int index)
        {
            this[index].SetOwnerBand(null);
            base.RemoveItem(index);
            this.band.Changed();
        }
    }
}
