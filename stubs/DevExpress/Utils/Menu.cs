// Stand-in for DevExpress.Utils.Menu (DevExpress 13.2, not served): a popup menu and its items, shown as a Windows
// Forms context menu strip.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    /// <summary>A menu item.</summary>
    public class DXMenuItem
    {
        /// <summary>Initializes a new instance of the <see cref="DXMenuItem"/> class.</summary>
        /// <param name="caption">The text.</param>
        /// <param name="click">What a click does.</param>
        public DXMenuItem(string caption, EventHandler click)
        {
            this.Caption = caption;
            this.Click += click;
        }

        /// <summary>Raised when the item is clicked.</summary>
        public event EventHandler Click;

        /// <summary>Gets or sets the text.</summary>
        public string Caption { get; set; }

        /// <summary>Gets or sets whether the item can be clicked.</summary>
        public bool Enabled { get; set; } = true;

        internal void OnClick() => this.Click?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>The items of a menu.</summary>
    public class DXMenuItemCollection : Collection<DXMenuItem>
    {
    }

    /// <summary>A popup menu.</summary>
    public class DXPopupMenu
    {
        /// <summary>Gets the items.</summary>
        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();

        /// <summary>Shows the menu at <paramref name="location"/> of <paramref name="control"/> when it has items.</summary>
        internal void Show(Control control, Point location)
        {
            if (this.Items.Count == 0)
            {
                return;
            }

            var strip = new ContextMenuStrip();
            foreach (var item in this.Items)
            {
                var clicked = item;
                strip.Items.Add(new ToolStripMenuItem(item.Caption, null, (s, e) => clicked.OnClick()) { Enabled = item.Enabled });
            }

            strip.Closed += (s, e) => control.BeginInvoke(new Action(strip.Dispose));
            strip.Show(control, location);
        }
    }
}
