// Stand-in for the bar items of DevExpress.XtraBars (DevExpress 13.2, not served): buttons and edit items of
// ribbon groups, their links, and ItemClick. A ribbon shows a button item as a button that raises ItemClick, and an
// edit item as the editor of its settings.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    /// <summary>How a bar button behaves.</summary>
    public enum BarButtonStyle { Default, Check, DropDown }

    /// <summary>An item of a bar or ribbon group.</summary>
    public class BarItem : Component
    {
        private string caption = string.Empty;
        private bool enabled = true;

        /// <summary>Raised when the item is clicked.</summary>
        public event ItemClickEventHandler ItemClick;

        /// <summary>Raised when the caption, image or state changes.</summary>
        internal event EventHandler Changed;

        /// <summary>Gets or sets the caption.</summary>
        public string Caption { get => this.caption; set { this.caption = value ?? string.Empty; this.OnChanged(); } }

        /// <summary>Gets or sets the description shown below the caption (kept).</summary>
        public string Description { get; set; }

        /// <summary>Gets or sets the tooltip.</summary>
        public string Hint { get; set; }

        /// <summary>Gets or sets whether the item can be clicked.</summary>
        public bool Enabled { get => this.enabled; set { this.enabled = value; this.OnChanged(); } }

        /// <summary>Gets or sets the small image.</summary>
        public Image Glyph { get; set; }

        /// <summary>Gets or sets the large image.</summary>
        public Image LargeGlyph { get; set; }

        /// <summary>Gets or sets how the item shows in a ribbon.</summary>
        public RibbonItemStyles RibbonStyle { get; set; }

        /// <summary>Gets or sets data of the caller.</summary>
        public object Tag { get; set; }

        /// <summary>Gets the links of the item in the groups that hold it.</summary>
        public Collection<BarItemLink> Links { get; } = new Collection<BarItemLink>();

        /// <summary>Raises <see cref="ItemClick"/>.</summary>
        /// <param name="link">The link clicked.</param>
        internal void PerformClick(BarItemLink link) => this.ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));

        /// <summary>Raises <see cref="Changed"/>.</summary>
        protected void OnChanged() => this.Changed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>A button item.</summary>
    public class BarButtonItem : BarItem
    {
        /// <summary>Gets or sets how the button behaves.</summary>
        public BarButtonStyle ButtonStyle { get; set; }

        /// <summary>Gets or sets the drop-down shown by the button (a gallery drop-down).</summary>
        public GalleryDropDown DropDownControl { get; set; }

        /// <summary>Gets or sets whether a click shows the drop-down.</summary>
        public bool ActAsDropDown { get; set; }
    }

    /// <summary>An item that shows an editor.</summary>
    public class BarEditItem : BarItem
    {
        private object editValue;

        /// <summary>Raised when the value changes.</summary>
        public event EventHandler EditValueChanged;

        /// <summary>Gets or sets the settings of the editor.</summary>
        public RepositoryItem Edit { get; set; }

        /// <summary>Gets or sets the value.</summary>
        public object EditValue
        {
            get => this.editValue;
            set
            {
                if (Equals(this.editValue, value))
                {
                    return;
                }

                this.editValue = value;
                this.EditValueChanged?.Invoke(this, EventArgs.Empty);
                this.OnChanged();
            }
        }

        /// <summary>Gets or sets the width of the editor.</summary>
        public int Width { get; set; } = 100;

        /// <summary>Gets or sets the border of the editor.</summary>
        public BorderStyles Border { get; set; }
    }

    /// <summary>A link of an item in a bar or group.</summary>
    public class BarItemLink
    {
        internal BarItemLink(BarItem item) => this.Item = item;

        /// <summary>Gets the item.</summary>
        public BarItem Item { get; }

        /// <summary>Gets the group that holds the link.</summary>
        public RibbonPageGroup OwnerPageGroup { get; internal set; }

        /// <summary>Gets or sets the editor that shows an edit item's link.</summary>
        internal Control Editor { get; set; }

        /// <summary>Ends editing: the editor gives up the focus.</summary>
        public void CloseEditor()
        {
            if (this.Editor != null && this.Editor.ContainsFocus)
            {
                this.Editor.FindForm()?.ActiveControl?.Parent?.SelectNextControl(this.Editor, true, true, true, true);
            }
        }
    }

    /// <summary>The links of a group.</summary>
    public class BarItemLinkCollection : Collection<BarItemLink>
    {
        private readonly RibbonPageGroup group;

        internal BarItemLinkCollection(RibbonPageGroup group) => this.group = group;

        /// <summary>Raised when links are added or removed.</summary>
        internal event EventHandler Changed;

        /// <summary>Adds a link of <paramref name="item"/>.</summary>
        /// <param name="item">The item.</param>
        /// <returns>The link.</returns>
        public BarItemLink Add(BarItem item)
        {
            var link = new BarItemLink(item);
            this.Add(link);
            return link;
        }

        /// <summary>Adds links of <paramref name="items"/>.</summary>
        /// <param name="items">The items.</param>
        public void AddRange(BarItem[] items)
        {
            foreach (var item in items)
            {
                this.Add(item);
            }
        }

        /// <inheritdoc/>
        protected override void InsertItem(int index, BarItemLink item)
        {
            base.InsertItem(index, item);
            item.OwnerPageGroup = this.group;
            item.Item.Links.Add(item);
            this.Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <inheritdoc/>
        protected override void RemoveItem(int index)
        {
            this[index].Item.Links.Remove(this[index]);
            base.RemoveItem(index);
            this.Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <inheritdoc/>
        protected override void ClearItems()
        {
            foreach (var link in this)
            {
                link.Item.Links.Remove(link);
            }

            base.ClearItems();
            this.Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>The manager of a ribbon's items: knows the link being edited.</summary>
    public class BarManager : Component
    {
        /// <summary>Gets the link whose editor has the focus, or null.</summary>
        public BarItemLink ActiveEditItemLink { get; internal set; }
    }

    /// <summary>Which item was clicked.</summary>
    public class ItemClickEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="ItemClickEventArgs"/> class.</summary>
        /// <param name="item">The item.</param>
        /// <param name="link">The link.</param>
        public ItemClickEventArgs(BarItem item, BarItemLink link)
        {
            this.Item = item;
            this.Link = link;
        }

        /// <summary>Gets the item.</summary>
        public BarItem Item { get; }

        /// <summary>Gets the link.</summary>
        public BarItemLink Link { get; }
    }

    /// <summary>Handles an item click.</summary>
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
}
