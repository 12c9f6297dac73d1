// Stand-in for DevExpress.XtraLayout.LayoutControl (DevExpress 13.2, not served): a container that places the
// controls of its items at the items' bounds and draws their captions and the groups' frames. The designer bounds
// are kept; when the control is larger or smaller than its root group, the extra space goes to the items that may
// grow (not to group frames and items whose MaxSize holds them), and rows or columns of hidden items close up.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    /// <summary>Places controls in a layout of items and groups.</summary>
    public class LayoutControl : ContainerControl, IStyleController, ISupportInitialize
    {
        private readonly Dictionary<BaseLayoutItem, Rectangle> placed = new Dictionary<BaseLayoutItem, Rectangle>();
        private LayoutControlGroup root;
        private int initializing;
        private bool layingOut;

        /// <summary>Initializes a new instance of the <see cref="LayoutControl"/> class.</summary>
        public LayoutControl()
        {
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            this.HiddenItems = new HiddenItemCollection(this);
            this.Root = new LayoutControlGroup { Name = "Root", GroupBordersVisible = false, TextVisible = false };
        }

        /// <summary>Gets or sets the root group.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LayoutControlGroup Root
        {
            get => this.root;
            set
            {
                if (this.root != null)
                {
                    this.root.RootOwner = null;
                }

                this.root = value;
                if (value != null)
                {
                    value.RootOwner = this;
                }

                this.RequestLayout();
            }
        }

        /// <summary>Gets the items that are hidden (in the customization form).</summary>
        public HiddenItemCollection HiddenItems { get; }

        /// <summary>Gets or sets whether the customization menu shows (kept; the stand-in has none).</summary>
        public bool AllowCustomizationMenu { get; set; } = true;

        /// <summary>Gets the view options.</summary>
        public LayoutControlOptionsView OptionsView { get; } = new LayoutControlOptionsView();

        /// <summary>Gets the options of the customization form (kept; the stand-in has none).</summary>
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();

        /// <summary>Starts initialization: no layout until <see cref="EndInit"/>.</summary>
        public void BeginInit() => this.initializing++;

        /// <summary>Ends initialization and lays the items out.</summary>
        public void EndInit()
        {
            this.initializing = Math.Max(0, this.initializing - 1);
            this.RequestLayout();
        }

        /// <summary>Lays the items out again.</summary>
        internal void RequestLayout()
        {
            if (this.initializing > 0 || this.layingOut)
            {
                return;
            }

            this.PerformLayout();
            this.Invalidate();
        }

        /// <inheritdoc/>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (this.initializing > 0 || this.root == null || this.layingOut)
            {
                return;
            }

            this.layingOut = true;
            try
            {
                this.PlaceItems();
            }
            finally
            {
                this.layingOut = false;
            }
        }

        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (var pair in this.placed.Where(p => p.Key.IsVisible))
            {
                var item = pair.Key;
                var bounds = pair.Value;
                if (item is LayoutControlGroup group)
                {
                    this.PaintGroup(e.Graphics, group, bounds);
                }
                else if (item is SplitterItem)
                {
                    // The splitter is only drawn as a line down the middle of its bounds, and
                    // nothing handles the mouse, unlike DevExpress, where dragging a splitter item
                    // resizes the items beside it.
                    e.Graphics.DrawLine(SystemPens.ControlDark, bounds.Left + bounds.Width / 2, bounds.Top, bounds.Left + bounds.Width / 2, bounds.Bottom);
                }
                else if (item is LayoutControlItem controlItem && item.TextVisible)
                {
                    this.PaintCaption(e.Graphics, controlItem, bounds);
                }
            }
        }

        private static bool IsLeaf(BaseLayoutItem item) => !(item is LayoutControlGroup);

        private static IEnumerable<BaseLayoutItem> Descendants(LayoutControlGroup group)
        {
            foreach (var item in group.Items)
            {
                yield return item;
                if (item is LayoutControlGroup inner)
                {
                    foreach (var child in Descendants(inner))
                    {
                        yield return child;
                    }
                }
            }
        }

        /// <summary>The inner space of a group in design units: the group's size less the extent of its items.</summary>
        private static Rectangle ContentOf(LayoutControlGroup group, Rectangle groupBounds)
        {
            if (group.Items.Count == 0)
            {
                return new Rectangle(groupBounds.Location, Size.Empty);
            }

            int width = group.Items.Max(i => i.Location.X + i.Size.Width);
            int height = group.Items.Max(i => i.Location.Y + i.Size.Height);
            int horizontal = Math.Max(0, groupBounds.Width - width);
            int vertical = Math.Max(0, groupBounds.Height - height);
            int left = horizontal / 2;
            int bottom = group.ShowsFrame ? Math.Min(left, vertical) : vertical / 2;
            return new Rectangle(groupBounds.Left + left, groupBounds.Top + vertical - bottom, width, height);
        }

        private void PlaceItems()
        {
            var design = new Dictionary<BaseLayoutItem, Rectangle>();
            var insets = new List<(Rectangle Band, bool Visible)>();
            var rootSize = this.root.Size.IsEmpty ? this.ClientSize : this.root.Size;
            this.Measure(this.root, new Rectangle(Point.Empty, rootSize), design, insets);

            var leaves = design.Where(p => IsLeaf(p.Key)).ToList();
            var client = this.ClientRectangle;
            var mapX = MapAxis(rootSize.Width, client.Width, leaves.Select(p => (p.Value.Left, p.Value.Right, p.Key.IsVisible, IsFixed(p.Key, true))), insets.Select(b => (b.Band.Left, b.Band.Right, b.Visible)));
            var mapY = MapAxis(rootSize.Height, client.Height, leaves.Select(p => (p.Value.Top, p.Value.Bottom, p.Key.IsVisible, IsFixed(p.Key, false))), insets.Select(b => (b.Band.Top, b.Band.Bottom, b.Visible)));

            this.placed.Clear();
            foreach (var pair in design)
            {
                var r = pair.Value;
                var bounds = Rectangle.FromLTRB(mapX(r.Left), mapY(r.Top), mapX(r.Right), mapY(r.Bottom));
                this.placed[pair.Key] = bounds;
                if (pair.Key is LayoutControlItem item && item.Control != null)
                {
                    this.PlaceControl(item, bounds);
                }
            }

            foreach (var item in this.HiddenItems.SelectMany(h => h is LayoutControlGroup group ? Descendants(group) : new[] { h }).OfType<LayoutControlItem>().Where(i => i.Control != null))
            {
                item.Control.Visible = false;
            }
        }

        /// <summary>
        /// Only MaxSize is read, and only to keep an item's length when MaxSize is at or below its
        /// design size. MinSize is never checked, so a small client can squeeze an item below it,
        /// unlike DevExpress, which keeps an item with custom constraints at or above its MinSize.
        /// </summary>
        private static bool IsFixed(BaseLayoutItem item, bool horizontal)
        {
            if (item.SizeConstraintsType != SizeConstraintsType.Custom)
            {
                return false;
            }

            int max = horizontal ? item.MaxSize.Width : item.MaxSize.Height;
            int size = horizontal ? item.Size.Width : item.Size.Height;
            return max > 0 && max <= size;
        }

        /// <summary>
        /// Maps design coordinates of one axis to the control's: the edges of all items cut the axis into segments;
        /// segments that only hidden items cover close up, segments that a frame or a fixed item covers keep their
        /// length, the others share what is left.
        /// </summary>
        private static Func<int, int> MapAxis(int designLength, int clientLength, IEnumerable<(int From, int To, bool Visible, bool Fixed)> leaves, IEnumerable<(int From, int To, bool Visible)> bands)
        {
            var spans = leaves.Concat(bands.Select(b => (b.From, b.To, b.Visible, Fixed: true))).Where(s => s.To > s.From).ToList();
            var edges = spans.SelectMany(s => new[] { s.From, s.To }).Concat(new[] { 0, designLength }).Distinct().OrderBy(e => e).ToArray();
            int count = edges.Length - 1;
            var lengths = new double[count];
            var flexible = new bool[count];
            double fixedTotal = 0, flexibleTotal = 0;
            for (int i = 0; i < count; i++)
            {
                int from = edges[i], to = edges[i + 1];
                var covering = spans.Where(s => s.From <= from && s.To >= to).ToList();
                bool collapsed = covering.Count > 0 && covering.All(s => !s.Visible);
                flexible[i] = !collapsed && !covering.Any(s => s.Visible && s.Fixed);
                lengths[i] = collapsed ? 0 : to - from;
                if (flexible[i])
                {
                    flexibleTotal += lengths[i];
                }
                else
                {
                    fixedTotal += lengths[i];
                }
            }

            double factor = flexibleTotal > 0 ? Math.Max(0, clientLength - fixedTotal) / flexibleTotal : 0;
            double allFactor = fixedTotal > 0 && flexibleTotal <= 0 ? clientLength / fixedTotal : 1;
            var mapped = new Dictionary<int, int>();
            double position = 0;
            mapped[edges[0]] = 0;
            for (int i = 0; i < count; i++)
            {
                position += lengths[i] * (flexible[i] ? factor : flexibleTotal > 0 ? 1 : allFactor);
                mapped[edges[i + 1]] = (int)Math.Round(position);
            }

            return value => mapped.TryGetValue(value, out var result) ? result : value;
        }

        /// <summary>Finds the design bounds of the items of <paramref name="group"/> and the frames of the groups.</summary>
        private void Measure(LayoutControlGroup group, Rectangle bounds, Dictionary<BaseLayoutItem, Rectangle> design, List<(Rectangle Band, bool Visible)> insets)
        {
            design[group] = bounds;
            var content = ContentOf(group, bounds);
            bool visible = group.IsVisible;
            // A frame keeps its thickness across its side only: the left and right frames hold no height, the top
            // and bottom ones no width (else they would hold the whole group on the other axis).
            insets.Add((Rectangle.FromLTRB(bounds.Left, bounds.Top, content.Left, bounds.Top), visible));
            insets.Add((Rectangle.FromLTRB(content.Right, bounds.Top, bounds.Right, bounds.Top), visible));
            insets.Add((Rectangle.FromLTRB(bounds.Left, bounds.Top, bounds.Left, content.Top), visible));
            insets.Add((Rectangle.FromLTRB(bounds.Left, content.Bottom, bounds.Left, bounds.Bottom), visible));
            foreach (var item in group.Items)
            {
                var itemBounds = new Rectangle(content.Left + item.Location.X, content.Top + item.Location.Y, item.Size.Width, item.Size.Height);
                if (item is LayoutControlGroup inner)
                {
                    this.Measure(inner, itemBounds, design, insets);
                }
                else
                {
                    design[item] = itemBounds;
                }
            }
        }

        private void PlaceControl(LayoutControlItem item, Rectangle bounds)
        {
            var control = item.Control;
            if (control.Parent != this)
            {
                this.Controls.Add(control);
            }

            bool visible = item.IsVisible && item.ContentVisible;
            var inner = Inner(item, bounds);
            if (item.TextVisible)
            {
                var textSize = this.CaptionSize(item);
                int distance = item.TextToControlDistance;
                switch (item.TextLocation)
                {
                    case Locations.Top:
                        inner = Rectangle.FromLTRB(inner.Left, inner.Top + textSize.Height + distance, inner.Right, inner.Bottom);
                        break;
                    case Locations.Bottom:
                        inner = Rectangle.FromLTRB(inner.Left, inner.Top, inner.Right, inner.Bottom - textSize.Height - distance);
                        break;
                    case Locations.Right:
                        inner = Rectangle.FromLTRB(inner.Left, inner.Top, inner.Right - textSize.Width - distance, inner.Bottom);
                        break;
                    default:
                        inner = Rectangle.FromLTRB(inner.Left + textSize.Width + distance, inner.Top, inner.Right, inner.Bottom);
                        break;
                }
            }

            control.AutoSize = false;
            control.Bounds = new Rectangle(inner.Location, new Size(Math.Max(0, inner.Width), Math.Max(0, inner.Height)));
            control.Visible = visible;
        }

        /// <summary>The bounds of an item less its spacing and padding.</summary>
        private static Rectangle Inner(BaseLayoutItem item, Rectangle bounds)
        {
            var spacing = item.Spacing;
            var padding = item.Padding;
            return Rectangle.FromLTRB(bounds.Left + spacing.Left + padding.Left, bounds.Top + spacing.Top + padding.Top, bounds.Right - spacing.Right - padding.Right, bounds.Bottom - spacing.Bottom - padding.Bottom);
        }

        private Size CaptionSize(BaseLayoutItem item)
        {
            // TextAlignMode and the group's caption options are not read, so each caption gets its
            // own measured width. DevExpress instead by default gives captions a shared width so
            // the controls beside them line up.
            var measured = TextRenderer.MeasureText(item.Text ?? string.Empty, this.CaptionFont(item));
            return new Size(item.TextSize.Width > 0 ? item.TextSize.Width : string.IsNullOrEmpty(item.Text) ? 0 : measured.Width, item.TextSize.Height > 0 ? item.TextSize.Height : measured.Height);
        }

        private Font CaptionFont(BaseLayoutItem item) => item.AppearanceItemCaption.Font ?? this.Font;

        private void PaintCaption(Graphics graphics, LayoutControlItem item, Rectangle bounds)
        {
            if (string.IsNullOrEmpty(item.Text))
            {
                return;
            }

            var inner = Inner(item, bounds);
            var size = this.CaptionSize(item);
            Rectangle textBounds;
            switch (item.TextLocation)
            {
                case Locations.Top:
                    textBounds = new Rectangle(inner.Left, inner.Top, inner.Width, size.Height);
                    break;
                case Locations.Bottom:
                    textBounds = new Rectangle(inner.Left, inner.Bottom - size.Height, inner.Width, size.Height);
                    break;
                case Locations.Right:
                    textBounds = new Rectangle(inner.Right - size.Width, inner.Top, size.Width, inner.Height);
                    break;
                default:
                    textBounds = new Rectangle(inner.Left, inner.Top, size.Width, inner.Height);
                    break;
            }

            var appearance = item.AppearanceItemCaption.Options.UseTextOptions || item.Parent == null ? item.AppearanceItemCaption : item.Parent.AppearanceItemCaption;
            using (var format = appearance.GetStringFormat())
            using (var brush = new SolidBrush(item.AppearanceItemCaption.ForeColor.IsEmpty ? this.ForeColor : item.AppearanceItemCaption.ForeColor))
            {
                graphics.DrawString(item.Text, this.CaptionFont(item), brush, textBounds, format);
            }
        }

        private void PaintGroup(Graphics graphics, LayoutControlGroup group, Rectangle bounds)
        {
            if (group.AppearanceGroup.Options.UseBackColor && !group.AppearanceGroup.BackColor.IsEmpty)
            {
                using (var brush = new SolidBrush(group.AppearanceGroup.BackColor))
                {
                    graphics.FillRectangle(brush, bounds);
                }
            }

            if (!group.ShowsFrame)
            {
                return;
            }

            var frame = new Rectangle(bounds.Left + 2, bounds.Top + 2, bounds.Width - 5, bounds.Height - 5);
            // The group frame and caption band are drawn with plain system pens and brushes,
            // unlike DevExpress, which paints them with the current skin.
            graphics.DrawRectangle(SystemPens.ControlDark, frame);
            if (group.TextVisible && !string.IsNullOrEmpty(group.Text))
            {
                var font = group.AppearanceGroup.Font ?? this.Font;
                var captionHeight = font.Height + 4;
                graphics.FillRectangle(SystemBrushes.ControlLight, frame.Left + 1, frame.Top + 1, frame.Width - 1, captionHeight);
                using (var brush = new SolidBrush(this.ForeColor))
                {
                    graphics.DrawString(group.Text, font, brush, frame.Left + 4, frame.Top + 3);
                }
            }
        }
    }

    /// <summary>The view options of a layout control (kept).</summary>
    public class LayoutControlOptionsView
    {
        /// <summary>Gets or sets whether the default drag-and-drop painting is used (kept).</summary>
        public bool UseDefaultDragAndDropRendering { get; set; } = true;
    }

    /// <summary>The options of the customization form (kept).</summary>
    public class OptionsCustomizationForm
    {
        /// <summary>Gets or sets the form's place at design time (kept).</summary>
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }

    /// <summary>The hidden items of a layout control: they and their controls don't show.</summary>
    public class HiddenItemCollection : Collection<BaseLayoutItem>
    {
        private readonly LayoutControl owner;

        internal HiddenItemCollection(LayoutControl owner) => this.owner = owner;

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
            item.IsHidden = true;
            if (item is LayoutControlItem controlItem && controlItem.Control != null)
            {
                controlItem.Control.Visible = false;
            }

            this.owner.RequestLayout();
        }

        /// <inheritdoc/>
        protected override void RemoveItem(int index)
        {
            this[index].IsHidden = false;
            base.RemoveItem(index);
            this.owner.RequestLayout();
        }
    }
}

namespace DevExpress.XtraDataLayout
{
    /// <summary>A layout control bound to data; the stand-in lays out its items like a layout control.</summary>
    public class DataLayoutControl : DevExpress.XtraLayout.LayoutControl
    {
    }
}
