// Stand-in for DevExpress.XtraBars.Ribbon (DevExpress 13.2, not served): a ribbon as a tab control, one tab for each
// page (and each page of its page categories); a page shows its groups as group boxes of buttons and editors. Gallery
// drop-downs show their items as a menu.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>How an item shows in a ribbon.</summary>
    [Flags]
    public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }

    /// <summary>A ribbon: tabs of pages of groups of items.</summary>
    public class RibbonControl : TabControl
    {
        /// <summary>Initializes a new instance of the <see cref="RibbonControl"/> class.</summary>
        public RibbonControl()
        {
            this.Pages = new RibbonPageCollection(this);
            this.PageCategories = new RibbonPageCategoryCollection(this);
            this.Height = 110;
            this.Dock = DockStyle.Top;
        }

        /// <summary>Gets the pages.</summary>
        public RibbonPageCollection Pages { get; }

        /// <summary>Gets the page categories (context pages).</summary>
        public RibbonPageCategoryCollection PageCategories { get; }

        /// <summary>Gets the manager of the items.</summary>
        public BarManager Manager { get; } = new BarManager();

        /// <summary>Gets or sets the selected page.</summary>
        public RibbonPage SelectedPage
        {
            get => this.SelectedTab?.Tag as RibbonPage;
            set => this.SelectedTab = this.TabPages.Cast<TabPage>().FirstOrDefault(t => t.Tag == value);
        }

        /// <summary>Builds the tabs again from the pages.</summary>
        internal void Rebuild()
        {
            var selected = this.SelectedPage;
            this.SuspendLayout();
            foreach (TabPage tab in this.TabPages.Cast<TabPage>().ToList())
            {
                this.TabPages.Remove(tab);
                tab.Dispose();
            }

            foreach (var page in this.Pages.Concat(this.PageCategories.Where(c => c.Visible).SelectMany(c => c.Pages)).Where(p => p.Visible))
            {
                var tab = new TabPage(page.Text) { Tag = page };
                var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true };
                foreach (var group in page.Groups.Where(g => g.Visible))
                {
                    flow.Controls.Add(this.CreateGroupBox(group));
                }

                tab.Controls.Add(flow);
                this.TabPages.Add(tab);
            }

            this.SelectedPage = selected;
            this.ResumeLayout();
        }

        private Control CreateGroupBox(RibbonPageGroup group)
        {
            var box = new GroupBox { Text = group.Text, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Height = 80 };
            var items = new FlowLayoutPanel { Location = new Point(3, 16), AutoSize = true, WrapContents = false };
            foreach (var link in group.ItemLinks)
            {
                var current = link;
                if (link.Item is BarEditItem editItem && editItem.Edit != null)
                {
                    var editor = editItem.Edit.CreateEditor();
                    editor.Width = editItem.Width;
                    if (editor is IEditValue edit)
                    {
                        edit.EditValue = editItem.EditValue;
                        edit.EditValueChanged += (s, e) => editItem.EditValue = edit.EditValue;
                        // The editor of a rebuild before no longer follows the item (else it raises its events once more for each rebuild).
                        EventHandler follow = (s, e) => edit.EditValue = editItem.EditValue;
                        editItem.Changed += follow;
                        editor.Disposed += (s, e) => editItem.Changed -= follow;
                    }

                    editor.Enter += (s, e) => this.Manager.ActiveEditItemLink = current;
                    editor.Leave += (s, e) => this.Manager.ActiveEditItemLink = null;
                    link.Editor = editor;
                    items.Controls.Add(editor);
                    continue;
                }

                var item = link.Item;
                var image = (item.RibbonStyle & RibbonItemStyles.Large) != 0 ? item.LargeGlyph ?? item.Glyph : item.Glyph ?? item.LargeGlyph;
                var button = new Button { Text = item.Caption, Image = image, Enabled = item.Enabled, AutoSize = true, TextImageRelation = (item.RibbonStyle & RibbonItemStyles.Large) != 0 ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText };
                item.Changed += (s, e) =>
                {
                    button.Text = item.Caption;
                    button.Enabled = item.Enabled;
                };
                button.Click += (s, e) =>
                {
                    if (item is BarButtonItem buttonItem && buttonItem.DropDownControl != null && (buttonItem.ActAsDropDown || buttonItem.ButtonStyle == BarButtonStyle.DropDown))
                    {
                        buttonItem.DropDownControl.ShowPopup(button, new Point(0, button.Height));
                    }
                    else
                    {
                        item.PerformClick(current);
                    }
                };
                items.Controls.Add(button);
            }

            box.Controls.Add(items);
            return box;
        }
    }

    /// <summary>The status bar below a ribbon.</summary>
    public class RibbonStatusBar : StatusStrip
    {
    }

    /// <summary>A page of a ribbon.</summary>
    public class RibbonPage
    {
        private string text;
        private bool visible = true;

        /// <summary>Initializes a new instance of the <see cref="RibbonPage"/> class.</summary>
        public RibbonPage()
        {
            this.Groups = new RibbonPageGroupCollection(this);
        }

        /// <summary>Initializes a new instance of the <see cref="RibbonPage"/> class.</summary>
        /// <param name="text">The caption.</param>
        public RibbonPage(string text) : this() => this.text = text;

        /// <summary>Gets or sets the caption.</summary>
        public string Text { get => this.text; set { this.text = value; this.Ribbon?.Rebuild(); } }

        /// <summary>Gets or sets whether the page shows.</summary>
        public bool Visible { get => this.visible; set { if (this.visible != value) { this.visible = value; this.Ribbon?.Rebuild(); } } }

        /// <summary>Gets or sets data of the caller.</summary>
        public object Tag { get; set; }

        /// <summary>Gets the groups.</summary>
        public RibbonPageGroupCollection Groups { get; }

        /// <summary>Gets the ribbon that shows the page, or null.</summary>
        public RibbonControl Ribbon { get; internal set; }
    }

    /// <summary>A group of items on a ribbon page.</summary>
    public class RibbonPageGroup
    {
        private string text;
        private bool visible = true;

        /// <summary>Initializes a new instance of the <see cref="RibbonPageGroup"/> class.</summary>
        public RibbonPageGroup()
        {
            this.ItemLinks = new BarItemLinkCollection(this);
            this.ItemLinks.Changed += (s, e) => this.Page?.Ribbon?.Rebuild();
        }

        /// <summary>Initializes a new instance of the <see cref="RibbonPageGroup"/> class.</summary>
        /// <param name="text">The caption.</param>
        public RibbonPageGroup(string text) : this() => this.text = text;

        /// <summary>Gets or sets the caption.</summary>
        public string Text { get => this.text; set { this.text = value; this.Page?.Ribbon?.Rebuild(); } }

        /// <summary>Gets or sets whether the group shows.</summary>
        public bool Visible { get => this.visible; set { if (this.visible != value) { this.visible = value; this.Page?.Ribbon?.Rebuild(); } } }

        /// <summary>Gets or sets data of the caller.</summary>
        public object Tag { get; set; }

        /// <summary>Gets the links of the items.</summary>
        public BarItemLinkCollection ItemLinks { get; }

        /// <summary>Gets the page that holds the group, or null.</summary>
        public RibbonPage Page { get; internal set; }
    }

    /// <summary>A category of context pages.</summary>
    public class RibbonPageCategory
    {
        private bool visible = true;

        /// <summary>Initializes a new instance of the <see cref="RibbonPageCategory"/> class.</summary>
        public RibbonPageCategory()
        {
            this.Pages = new RibbonPageCollection(null) { Category = this };
        }

        /// <summary>Initializes a new instance of the <see cref="RibbonPageCategory"/> class.</summary>
        /// <param name="text">The caption.</param>
        /// <param name="color">The colour.</param>
        public RibbonPageCategory(string text, Color color) : this()
        {
            this.Text = text;
            this.Color = color;
        }

        /// <summary>Gets or sets the caption.</summary>
        public string Text { get; set; }

        /// <summary>Gets or sets the colour.</summary>
        public Color Color { get; set; }

        /// <summary>Gets or sets whether the pages show.</summary>
        public bool Visible { get => this.visible; set { if (this.visible != value) { this.visible = value; this.Ribbon?.Rebuild(); } } }

        /// <summary>Gets the pages.</summary>
        public RibbonPageCollection Pages { get; }

        /// <summary>Gets or sets the ribbon that shows the category.</summary>
        internal RibbonControl Ribbon { get; set; }
    }

    /// <summary>The pages of a ribbon or category.</summary>
    public class RibbonPageCollection : Collection<RibbonPage>
    {
        private readonly RibbonControl ribbon;

        internal RibbonPageCollection(RibbonControl ribbon) => this.ribbon = ribbon;

        /// <summary>Gets or sets the category that holds the pages.</summary>
        internal RibbonPageCategory Category { get; set; }

        private RibbonControl Ribbon => this.ribbon ?? this.Category?.Ribbon;

        /// <inheritdoc/>
        protected override void InsertItem(int index, RibbonPage item)
        {
            base.InsertItem(index, item);
            item.Ribbon = this.Ribbon;
            this.Ribbon?.Rebuild();
        }

        /// <inheritdoc/>
        protected override void RemoveItem(int index)
        {
            this[index].Ribbon = null;
            base.RemoveItem(index);
            this.Ribbon?.Rebuild();
        }
    }

    /// <summary>The page categories of a ribbon.</summary>
    public class RibbonPageCategoryCollection : Collection<RibbonPageCategory>
    {
        private readonly RibbonControl ribbon;

        internal RibbonPageCategoryCollection(RibbonControl ribbon) => this.ribbon = ribbon;

        /// <inheritdoc/>
        protected override void InsertItem(int index, RibbonPageCategory item)
        {
            base.InsertItem(index, item);
            item.Ribbon = this.ribbon;
            foreach (var page in item.Pages)
            {
                page.Ribbon = this.ribbon;
            }

            this.ribbon.Rebuild();
        }

        /// <inheritdoc/>
        protected override void RemoveItem(int index)
        {
            this[index].Ribbon = null;
            foreach (var page in this[index].Pages)
            {
                page.Ribbon = null;
            }

            base.RemoveItem(index);
            this.ribbon.Rebuild();
        }
    }

    /// <summary>The groups of a page.</summary>
    public class RibbonPageGroupCollection : Collection<RibbonPageGroup>
    {
        private readonly RibbonPage page;

        internal RibbonPageGroupCollection(RibbonPage page) => this.page = page;

        /// <inheritdoc/>
        protected override void InsertItem(int index, RibbonPageGroup item)
        {
            base.InsertItem(index, item);
            item.Page = this.page;
            this.page.Ribbon?.Rebuild();
        }

        /// <inheritdoc/>
        protected override void RemoveItem(int index)
        {
            this[index].Page = null;
            base.RemoveItem(index);
            this.page.Ribbon?.Rebuild();
        }
    }

    /// <summary>A drop-down that shows a gallery of items.</summary>
    public class GalleryDropDown : Component
    {
        /// <summary>Gets the gallery.</summary>
        public Gallery.InDropDownGallery Gallery { get; } = new Gallery.InDropDownGallery();

        /// <summary>Gets or sets the ribbon the drop-down belongs to.</summary>
        public RibbonControl Ribbon { get; set; }

        /// <summary>Shows the gallery's items as a menu; a click raises the item's ItemClick.</summary>
        internal void ShowPopup(Control control, Point location)
        {
            var menu = new ContextMenuStrip();
            foreach (var group in this.Gallery.Groups)
            {
                if (menu.Items.Count > 0)
                {
                    menu.Items.Add(new ToolStripSeparator());
                }

                foreach (var item in group.Items)
                {
                    var clicked = item;
                    menu.Items.Add(new ToolStripMenuItem(item.Caption, item.Image, (s, e) => clicked.PerformClick()) { ToolTipText = item.Description, Enabled = item.Enabled });
                }
            }

            menu.Closed += (s, e) => control.BeginInvoke(new Action(menu.Dispose));
            menu.Show(control, location);
        }
    }

    /// <summary>An item of a gallery.</summary>
    public class GalleryItem
    {
        /// <summary>Raised when the item is clicked.</summary>
        public event EventHandler ItemClick;

        /// <summary>Gets or sets the caption.</summary>
        public string Caption { get; set; }

        /// <summary>Gets or sets the description.</summary>
        public string Description { get; set; }

        /// <summary>Gets or sets the tooltip.</summary>
        public string Hint { get; set; }

        /// <summary>Gets or sets the image.</summary>
        public Image Image { get; set; }

        /// <summary>Gets or sets whether the item can be clicked.</summary>
        public bool Enabled { get; set; } = true;

        /// <summary>Gets or sets data of the caller.</summary>
        public object Tag { get; set; }

        internal void PerformClick() => this.ItemClick?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>A group of gallery items.</summary>
    public class GalleryItemGroup
    {
        /// <summary>Gets or sets the caption.</summary>
        public string Caption { get; set; }

        /// <summary>Gets the items.</summary>
        public GalleryItemCollection Items { get; } = new GalleryItemCollection();
    }

    /// <summary>The items of a gallery group.</summary>
    public class GalleryItemCollection : Collection<GalleryItem>
    {
        /// <summary>Adds items.</summary>
        /// <param name="items">The items.</param>
        public void AddRange(GalleryItem[] items)
        {
            foreach (var item in items)
            {
                this.Add(item);
            }
        }
    }

    /// <summary>The groups of a gallery.</summary>
    public class GalleryItemGroupCollection : Collection<GalleryItemGroup>
    {
        /// <summary>Adds groups.</summary>
        /// <param name="groups">The groups.</param>
        public void AddRange(GalleryItemGroup[] groups)
        {
            foreach (var group in groups)
            {
                this.Add(group);
            }
        }
    }
}

namespace DevExpress.XtraBars.Ribbon.Gallery
{
    /// <summary>The gallery of a drop-down.</summary>
    public class InDropDownGallery
    {
        /// <summary>Gets or sets the number of columns.</summary>
        public int ColumnCount { get; set; } = 1;

        /// <summary>Gets or sets the number of rows shown.</summary>
        public int RowCount { get; set; }

        /// <summary>Gets the item groups.</summary>
        public GalleryItemGroupCollection Groups { get; } = new GalleryItemGroupCollection();
    }
}
