// Stand-in for the items of DevExpress.XtraLayout (DevExpress 13.2, not served): BaseLayoutItem, LayoutControlItem
// (a control with its caption), EmptySpaceItem, SplitterItem and LayoutControlGroup (items, with an optional frame
// and caption). An item keeps its designer bounds (Location and Size within its group); the LayoutControl places
// the controls at them.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    /// <summary>An item of a layout.</summary>
    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        private Point location;
        private Size size;
        private string text = string.Empty;
        private bool textVisible = true;
        private LayoutVisibility visibility;

        /// <summary>Initializes a new instance of the <see cref="BaseLayoutItem"/> class.</summary>
        protected BaseLayoutItem()
        {
            this.AppearanceItemCaption.Changed += (s, e) => this.Invalidate();
        }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the caption.</summary>
        public string Text { get => this.text; set { this.text = value ?? string.Empty; this.Invalidate(); } }

        /// <summary>Gets or sets the caption in the customization form.</summary>
        public string CustomizationFormText { get; set; }

        /// <summary>Gets or sets whether the caption shows.</summary>
        public bool TextVisible { get => this.textVisible; set { this.textVisible = value; this.Invalidate(); } }

        /// <summary>Gets or sets the position within the group.</summary>
        public Point Location { get => this.location; set { this.location = value; this.Invalidate(); } }

        /// <summary>Gets or sets the size.</summary>
        public Size Size { get => this.size; set { this.size = value; this.Invalidate(); } }

        /// <summary>Gets or sets the smallest size (with <see cref="SizeConstraintsType.Custom"/>).</summary>
        public Size MinSize { get; set; }

        /// <summary>Gets or sets the largest size (with <see cref="SizeConstraintsType.Custom"/>; 0: no limit).</summary>
        public Size MaxSize { get; set; }

        /// <summary>Gets or sets whether MinSize and MaxSize are the item's own.</summary>
        public SizeConstraintsType SizeConstraintsType { get; set; }

        /// <summary>Gets or sets when the item shows.</summary>
        public LayoutVisibility Visibility { get => this.visibility; set { this.visibility = value; this.Invalidate(); } }

        /// <summary>Gets or sets the size of the caption area.</summary>
        public Size TextSize { get; set; }

        /// <summary>Gets or sets the space between caption and control.</summary>
        public int TextToControlDistance { get; set; } = 5;

        /// <summary>Gets or sets where the caption sits.</summary>
        public Locations TextLocation { get; set; }

        /// <summary>Gets or sets how the caption width is found.</summary>
        public TextAlignModeItem TextAlignMode { get; set; }

        /// <summary>Gets or sets whether the item lights up under the mouse (kept).</summary>
        public bool AllowHotTrack { get; set; }

        /// <summary>Gets or sets whether the item shows in the customization form (kept).</summary>
        public bool ShowInCustomizationForm { get; set; } = true;

        /// <summary>Gets the look of the caption.</summary>
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();

        /// <summary>Gets or sets the inner space (null: the default of 2 on each side).</summary>
        public Utils.Padding Padding { get => this.padding ?? new Utils.Padding(2); set { this.padding = value; this.Invalidate(); } }

        /// <summary>Gets or sets the outer space.</summary>
        public Utils.Padding Spacing { get; set; }

        /// <summary>Gets or sets the image beside the caption.</summary>
        public Image Image { get; set; }

        /// <summary>Gets or sets the group that holds the item.</summary>
        internal LayoutControlGroup Parent { get; set; }

        /// <summary>Gets whether the item shows at run time.</summary>
        internal bool IsVisible => (this.visibility == LayoutVisibility.Always || this.visibility == LayoutVisibility.OnlyInRuntime) && (this.Parent == null || this.Parent.IsVisible) && !this.IsHidden;

        /// <summary>Gets or sets whether the item is in the layout control's hidden items.</summary>
        internal bool IsHidden { get; set; }

        /// <summary>Gets the layout control that shows the item.</summary>
        internal virtual LayoutControl Owner => this.Parent?.Owner;

        private Utils.Padding? padding;

        /// <summary>Starts initialization (designer).</summary>
        public void BeginInit()
        {
        }

        /// <summary>Ends initialization (designer).</summary>
        public void EndInit() => this.Invalidate();

        /// <summary>Lays the owning layout control out again.</summary>
        protected void Invalidate() => this.Owner?.RequestLayout();
    }

    /// <summary>An item that shows a control with its caption.</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        private Control control;
        private bool contentVisible = true;

        /// <summary>Gets or sets the control.</summary>
        public Control Control { get => this.control; set { this.control = value; this.Invalidate(); } }

        /// <summary>Gets or sets where the control sits when smaller than the item.</summary>
        public ContentAlignment ControlAlignment { get; set; } = ContentAlignment.MiddleCenter;

        /// <summary>Gets or sets whether the control shows (the caption stays).</summary>
        public bool ContentVisible { get => this.contentVisible; set { this.contentVisible = value; this.Invalidate(); } }

        /// <summary>Gets or sets the weight of the item in best fit (kept).</summary>
        public double BestFitWeight { get; set; } = 100;

        /// <summary>Gets or sets whether the client area is trimmed to the control (kept).</summary>
        public bool TrimClientAreaToControl { get; set; } = true;
    }

    /// <summary>An empty space in a layout.</summary>
    public class EmptySpaceItem : BaseLayoutItem
    {
    }

    /// <summary>A splitter between items; the stand-in shows it as a line.</summary>
    public class SplitterItem : EmptySpaceItem
    {
    }

    /// <summary>A group of items, with an optional frame and caption.</summary>
    public class LayoutControlGroup : BaseLayoutItem
    {
        private bool groupBordersVisible = true;

        /// <summary>Initializes a new instance of the <see cref="LayoutControlGroup"/> class.</summary>
        public LayoutControlGroup()
        {
            this.Items = new LayoutGroupItemCollection(this);
        }

        /// <summary>Gets the items.</summary>
        public LayoutGroupItemCollection Items { get; }

        /// <summary>Gets or sets whether the frame and caption show.</summary>
        public bool GroupBordersVisible { get => this.groupBordersVisible; set { this.groupBordersVisible = value; this.Invalidate(); } }

        /// <summary>Gets or sets whether the group keeps its inner space without a frame.</summary>
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }

        /// <summary>Gets the look of the group.</summary>
        public AppearanceObject AppearanceGroup { get; } = new AppearanceObject();

        /// <summary>Gets the caption options of the items.</summary>
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();

        /// <summary>Gets or sets the layout control whose root this group is.</summary>
        internal LayoutControl RootOwner { get; set; }

        /// <inheritdoc/>
        internal override LayoutControl Owner => this.RootOwner ?? base.Owner;

        /// <summary>Gets whether the frame and caption show.</summary>
        internal bool ShowsFrame => this.groupBordersVisible && this.Parent != null;

        /// <summary>Adds an item.</summary>
        /// <param name="item">The item.</param>
        /// <returns>The item.</returns>
        public BaseLayoutItem AddItem(BaseLayoutItem item)
        {
            this.Items.Add(item);
            return item;
        }

        /// <summary>Lays the owner out again (an item was added or removed).</summary>
        internal void ItemsChanged() => this.Invalidate();
    }

    /// <summary>The caption options of a group's items.</summary>
    public class OptionsItemText
    {
        /// <summary>Gets or sets the space between caption and control.</summary>
        public int TextToControlDistance { get; set; } = 5;
    }

    /// <summary>The items of a group.</summary>
    public class LayoutGroupItemCollection : Collection<BaseLayoutItem>
    {
        private readonly LayoutControlGroup group;

        internal LayoutGroupItemCollection(LayoutControlGroup group) => this.group = group;

        /// <summary>Adds items.</summary>
        /// <param name="items">The items.</param>
        public void AddRange(BaseLayoutItem[] items)
        {
            foreach (var item in items)
            {
                this.Add(item);
            }
        }

        /// <inheritdoc/>
        protected override void InsertItem(int index, BaseLayoutItem item)
        {
            base.InsertItem(index, item);
            item.Parent = this.group;
            this.group.ItemsChanged();
        }

        /// <inheritdoc/>
        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
            this.group.ItemsChanged();
        }
    }
}
