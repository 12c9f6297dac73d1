// Stand-in for DevExpress.XtraBars.Docking (DevExpress 13.2, not served): dock panels are panels with a caption
// bar, docked to an edge of the manager's form (or floating in a form of their own); panels docked as tabs share a
// tab control; the layout (dock, size, visibility per panel ID) is saved to and restored from a stream.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010;

namespace DevExpress.XtraBars.Docking
{
    /// <summary>Where a panel docks.</summary>
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }

    /// <summary>Manages the dock panels of a form.</summary>
    public class DockManager : Component, ISupportInitialize
    {
        private ContainerControl form;

        /// <summary>Initializes a new instance of the <see cref="DockManager"/> class.</summary>
        public DockManager()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="DockManager"/> class in <paramref name="container"/>.</summary>
        /// <param name="container">The container.</param>
        public DockManager(IContainer container) => container?.Add(this);

        /// <summary>Gets or sets the form (or user control) the panels dock to.</summary>
        public ContainerControl Form
        {
            get => this.form;
            set
            {
                this.form = value;
                foreach (var panel in this.RootPanels.Where(p => p.Parent == null && p.Dock != DockingStyle.Float))
                {
                    value?.Controls.Add(panel);
                }
            }
        }

        /// <summary>Gets the docking options.</summary>
        public DockingOptions DockingOptions { get; } = new DockingOptions();

        /// <summary>Gets the serialization options.</summary>
        public SerializationOptions SerializationOptions { get; } = new SerializationOptions();

        /// <summary>Gets the type names of controls that stay above the panels (kept).</summary>
        public StringList TopZIndexControls { get; } = new StringList();

        /// <summary>Gets the panels docked to the form.</summary>
        public DockPanelCollection RootPanels { get; } = new DockPanelCollection();

        /// <summary>Gets all panels.</summary>
        public DockPanelCollection Panels { get; } = new DockPanelCollection();

        /// <summary>Adds a panel docked at <paramref name="dock"/>.</summary>
        /// <param name="dock">Where it docks.</param>
        /// <returns>The panel.</returns>
        public DockPanel AddPanel(DockingStyle dock)
        {
            var panel = new DockPanel { Manager = this };
            this.Panels.Add(panel);
            this.RootPanels.Add(panel);
            this.form?.Controls.Add(panel);
            panel.Dock = dock;
            panel.BringToFront();

            // The form's filling controls stay in front of the panels, so they take the room that the panels leave.
            foreach (var fill in this.form?.Controls.Cast<Control>().Where(c => c.Dock == System.Windows.Forms.DockStyle.Fill && !(c is DockPanel)).ToList() ?? new List<Control>())
            {
                fill.BringToFront();
            }

            return panel;
        }

        /// <summary>Writes the layout (per panel: ID, dock, size, visibility, caption) to <paramref name="stream"/>.</summary>
        /// <param name="stream">The stream.</param>
        public void SaveLayoutToStream(Stream stream)
        {
            var layout = new XElement(
                "DockLayout",
                this.AllPanels().Select(p => new XElement(
                    "Panel",
                    new XAttribute("ID", p.ID),
                    new XAttribute("Dock", p.Dock),
                    new XAttribute("Width", p.Width),
                    new XAttribute("Height", p.Height),
                    new XAttribute("Visible", p.PanelVisible),
                    new XAttribute("Text", p.Text ?? string.Empty))));
            layout.Save(stream);
        }

        /// <summary>Applies a layout written by <see cref="SaveLayoutToStream"/> to the panels with the same IDs.</summary>
        /// <param name="stream">The stream.</param>
        public void RestoreFromStream(Stream stream)
        {
            var layout = XElement.Load(stream);
            foreach (var element in layout.Elements("Panel"))
            {
                var panel = this.AllPanels().FirstOrDefault(p => p.ID == (Guid)element.Attribute("ID"));
                if (panel == null)
                {
                    continue;
                }

                panel.Dock = (DockingStyle)Enum.Parse(typeof(DockingStyle), (string)element.Attribute("Dock"));
                panel.Size = new Size((int)element.Attribute("Width"), (int)element.Attribute("Height"));
                panel.PanelVisible = (bool)element.Attribute("Visible");
                if (this.SerializationOptions.RestoreDockPanelsText)
                {
                    panel.Text = (string)element.Attribute("Text");
                }
            }
        }

        /// <summary>Starts initialization (designer).</summary>
        public void BeginInit()
        {
        }

        /// <summary>Ends initialization (designer).</summary>
        public void EndInit()
        {
            foreach (var panel in this.RootPanels)
            {
                panel.Manager = this;
                if (!this.Panels.Contains(panel))
                {
                    this.Panels.Add(panel);
                }
            }
        }

        private IEnumerable<DockPanel> AllPanels() => this.Panels.Union(this.RootPanels);
    }

    /// <summary>A panel that docks to an edge of a form.</summary>
    public class DockPanel : Panel
    {
        private readonly Panel header = new Panel { Dock = System.Windows.Forms.DockStyle.Top, Height = 22, BackColor = SystemColors.ActiveCaption };
        private readonly Label caption = new Label { Dock = System.Windows.Forms.DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, ForeColor = SystemColors.ActiveCaptionText };
        private readonly Button closeButton = new Button { Text = "x", Dock = System.Windows.Forms.DockStyle.Right, Width = 22, FlatStyle = FlatStyle.Flat };
        private DockingStyle dock = DockingStyle.Left;
        private TabControl tabs;

        /// <summary>Initializes a new instance of the <see cref="DockPanel"/> class.</summary>
        public DockPanel()
        {
            this.Size = new Size(200, 200);
            this.header.Controls.Add(this.caption);
            this.header.Controls.Add(this.closeButton);
            this.closeButton.Click += (s, e) => this.PanelVisible = false;
            this.Controls.Add(this.header);
            this.ControlContainer = new ControlContainer();
            this.Controls.Add(this.ControlContainer);
            this.Options.Changed += (s, e) => this.closeButton.Visible = this.Options.ShowCloseButton;
            this.CustomHeaderButtons.CollectionChanged += (s, e) => this.CreateHeaderButtons();
        }

        /// <summary>Raised when a custom header button is clicked.</summary>
        public event ButtonEventHandler CustomButtonClick;

        /// <summary>Gets or sets the ID (kept in a saved layout).</summary>
        public Guid ID { get; set; } = Guid.NewGuid();

        /// <summary>Gets or sets the caption.</summary>
        public override string Text
        {
            get => base.Text;
            set
            {
                base.Text = value;
                this.caption.Text = value;
                if (this.TabPage != null)
                {
                    this.TabPage.Text = value;
                }
            }
        }

        /// <summary>Gets or sets where the panel docks (<see cref="DockingStyle.Float"/>: in a form of its own).</summary>
        public new DockingStyle Dock
        {
            get => this.dock;
            set
            {
                var previous = this.dock;
                this.dock = value;
                this.ApplyDock(previous);
            }
        }

        /// <summary>Gets the panel options.</summary>
        public DockPanelOptions Options { get; } = new DockPanelOptions();

        /// <summary>Gets the container for the panel's content.</summary>
        public ControlContainer ControlContainer { get; private set; }

        /// <summary>Gets the form of a floating panel.</summary>
        public Form FloatForm { get; private set; }

        /// <summary>Gets or sets the size before docking (kept).</summary>
        public Size OriginalSize { get; set; }

        /// <summary>Gets or sets whether the panel is shown as a tabbed document (kept).</summary>
        public bool DockedAsTabbedDocument { get; set; }

        /// <summary>Gets or sets whether the panel's children show as tabs (kept).</summary>
        public bool Tabbed { get; set; }

        /// <summary>Gets or sets the position among the panels docked beside it (or among the tabs).</summary>
        public int Index
        {
            get => this.TabPage?.Parent is TabControl tabs ? tabs.TabPages.IndexOf(this.TabPage) : this.Parent?.Controls.GetChildIndex(this) ?? -1;
            set
            {
                if (this.TabPage?.Parent is TabControl tabs)
                {
                    tabs.TabPages.Remove(this.TabPage);
                    tabs.TabPages.Insert(Math.Max(0, Math.Min(value, tabs.TabPages.Count)), this.TabPage);
                }
                else
                {
                    this.Parent?.Controls.SetChildIndex(this, value);
                }
            }
        }

        /// <summary>Gets the buttons in the caption bar.</summary>
        public CustomHeaderButtonCollection CustomHeaderButtons { get; } = new CustomHeaderButtonCollection();

        /// <summary>Gets or sets the manager.</summary>
        internal DockManager Manager { get; set; }

        /// <summary>Gets or sets whether the panel shows (closed panels don't).</summary>
        internal bool PanelVisible
        {
            get => this.TabPage != null ? this.TabPage.Parent != null : this.Visible;
            set => this.Visible = value;
        }

        /// <summary>Gets or sets the tab that shows the panel's content when it is docked as a tab.</summary>
        internal TabPage TabPage { get; set; }

        /// <inheritdoc/>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is ControlContainer container && container != this.ControlContainer && this.ControlContainer != null)
            {
                var own = this.ControlContainer;
                this.ControlContainer = container;
                if (own.Controls.Count == 0)
                {
                    this.Controls.Remove(own);
                    own.Dispose();
                }
            }

            if (e.Control is ControlContainer || e.Control is TabControl)
            {
                e.Control.BringToFront();
            }
            else if (this.ControlContainer != null && e.Control != this.header && !(e.Control is DockPanel))
            {
                // Content added to the panel itself goes into its container (which may stand in a tab).
                this.ControlContainer.Controls.Add(e.Control);
            }
        }

        /// <summary>Shows this panel's content as a tab of <paramref name="panel"/>, at <paramref name="index"/>.</summary>
        /// <param name="panel">The panel that holds the tabs.</param>
        /// <param name="index">The tab position.</param>
        public void DockAsTab(DockPanel panel, int index)
        {
            panel.EnsureTabs();
            this.Parent?.Controls.Remove(this);
            var page = new TabPage(this.Text);
            this.ControlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            page.Controls.Add(this.ControlContainer);
            this.TabPage = page;
            panel.tabs.TabPages.Insert(Math.Max(0, Math.Min(index, panel.tabs.TabPages.Count)), page);
        }

        /// <summary>Docks this panel to <paramref name="panel"/>'s <paramref name="dock"/> side, inside it.</summary>
        /// <param name="panel">The panel.</param>
        /// <param name="dock">The side.</param>
        public void DockTo(DockPanel panel, DockingStyle dock)
        {
            this.Parent?.Controls.Remove(this);
            panel.Controls.Add(this);
            this.dock = dock;
            base.Dock = ToDockStyle(dock);
            this.SendToBack();
            panel.header.SendToBack();
        }

        /// <summary>Shows this panel's own content as the first tab of this panel's tabs.</summary>
        private void EnsureTabs()
        {
            if (this.tabs != null)
            {
                return;
            }

            this.tabs = new TabControl { Dock = System.Windows.Forms.DockStyle.Fill };
            this.Controls.Remove(this.ControlContainer);
            var own = new TabPage(this.Text);
            own.Controls.Add(this.ControlContainer);
            this.TabPage = null;
            this.tabs.TabPages.Add(own);
            this.Controls.Add(this.tabs);
            this.tabs.BringToFront();
        }

        private static System.Windows.Forms.DockStyle ToDockStyle(DockingStyle dock)
        {
            switch (dock)
            {
                case DockingStyle.Top: return System.Windows.Forms.DockStyle.Top;
                case DockingStyle.Bottom: return System.Windows.Forms.DockStyle.Bottom;
                case DockingStyle.Right: return System.Windows.Forms.DockStyle.Right;
                case DockingStyle.Fill: return System.Windows.Forms.DockStyle.Fill;
                default: return System.Windows.Forms.DockStyle.Left;
            }
        }

        private void ApplyDock(DockingStyle previous)
        {
            if (this.dock == DockingStyle.Float)
            {
                var host = this.Parent;
                var size = this.Size;
                host?.Controls.Remove(this);
                this.FloatForm = new Form { Text = this.Text, ClientSize = size, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterScreen };
                base.Dock = System.Windows.Forms.DockStyle.Fill;
                this.FloatForm.Controls.Add(this);
                this.FloatForm.FormClosing += (s, e) =>
                {
                    if (this.Dock == DockingStyle.Float)
                    {
                        e.Cancel = true;
                        this.Dock = previous == DockingStyle.Float ? DockingStyle.Left : previous;
                    }
                };
                this.FloatForm.Show(host?.FindForm());
                return;
            }

            if (this.FloatForm != null)
            {
                var floatForm = this.FloatForm;
                this.FloatForm = null;
                floatForm.Controls.Remove(this);
                floatForm.Close();
                floatForm.Dispose();
                this.Manager?.Form?.Controls.Add(this);
                this.BringToFront();
            }

            base.Dock = ToDockStyle(this.dock);
        }

        private void CreateHeaderButtons()
        {
            foreach (var old in this.header.Controls.OfType<Button>().Where(b => b != this.closeButton).ToList())
            {
                this.header.Controls.Remove(old);
                old.Dispose();
            }

            foreach (var headerButton in this.CustomHeaderButtons)
            {
                var pressed = headerButton;
                var button = new Button { Text = headerButton.Properties.Image == null ? headerButton.Properties.Caption : string.Empty, Image = headerButton.Properties.Image, Dock = System.Windows.Forms.DockStyle.Right, Width = 22, FlatStyle = FlatStyle.Flat, Visible = headerButton.Properties.Visible, Enabled = headerButton.Properties.Enabled };
                headerButton.Properties.Changed += (s, e) => button.Image = headerButton.Properties.Image;
                button.Click += (s, e) => this.CustomButtonClick?.Invoke(this, new ButtonEventArgs(pressed));
                this.header.Controls.Add(button);
            }

            this.caption.SendToBack();
        }
    }

    /// <summary>The container of a dock panel's content.</summary>
    public class ControlContainer : Panel
    {
        /// <summary>Initializes a new instance of the <see cref="ControlContainer"/> class.</summary>
        public ControlContainer()
        {
            this.Dock = System.Windows.Forms.DockStyle.Fill;
        }
    }

    /// <summary>The buttons of a dock panel (close, auto-hide, maximize); the stand-in shows close.</summary>
    public class DockPanelOptions
    {
        private bool showCloseButton = true;

        /// <summary>Gets or sets whether the close button shows.</summary>
        public bool ShowCloseButton { get => this.showCloseButton; set { this.showCloseButton = value; this.Changed?.Invoke(this, EventArgs.Empty); } }

        /// <summary>Gets or sets whether the auto-hide button shows (kept).</summary>
        public bool ShowAutoHideButton { get; set; } = true;

        /// <summary>Gets or sets whether the maximize button shows (kept).</summary>
        public bool ShowMaximizeButton { get; set; }

        internal event EventHandler Changed;
    }

    /// <summary>The docking options of a manager (kept).</summary>
    public class DockingOptions
    {
        /// <summary>Gets or sets whether panels show a close button.</summary>
        public bool ShowCloseButton { get; set; } = true;

        /// <summary>Gets or sets whether panels show an auto-hide button.</summary>
        public bool ShowAutoHideButton { get; set; } = true;

        /// <summary>Gets or sets whether panels show a maximize button.</summary>
        public bool ShowMaximizeButton { get; set; }

        /// <summary>Gets or sets whether auto-hidden panels hide at once.</summary>
        public bool HideImmediatelyOnAutoHide { get; set; }
    }

    /// <summary>What a restored layout applies.</summary>
    public class SerializationOptions
    {
        /// <summary>Gets or sets whether panel captions are restored.</summary>
        public bool RestoreDockPanelsText { get; set; } = true;
    }

    /// <summary>Dock panels.</summary>
    public class DockPanelCollection : Collection<DockPanel>
    {
        /// <summary>Adds panels.</summary>
        /// <param name="panels">The panels.</param>
        public void AddRange(DockPanel[] panels)
        {
            foreach (var panel in panels)
            {
                this.Add(panel);
            }
        }
    }

    /// <summary>A list of strings.</summary>
    public class StringList : Collection<string>
    {
        /// <summary>Adds strings.</summary>
        /// <param name="values">The strings.</param>
        public void AddRange(string[] values)
        {
            foreach (var value in values)
            {
                this.Add(value);
            }
        }
    }

    /// <summary>A button in a dock panel's caption bar.</summary>
    public class CustomHeaderButton
    {
        /// <summary>Initializes a new instance of the <see cref="CustomHeaderButton"/> class (the designer's full form).</summary>
        public CustomHeaderButton(string caption, Image image, int imageIndex, HorizontalImageLocation imageLocation, ButtonStyle style, string toolTip, bool useCaption, int visibleIndex, bool enabled, SuperToolTip superTip, bool visible, bool isChecked, bool isLeft, SerializableAppearanceObject appearance, object tag, object groupIndex, int width)
        {
            this.Properties.Caption = caption;
            this.Properties.Image = image;
            this.Properties.ToolTip = toolTip;
            this.Properties.Enabled = enabled;
            this.Properties.Visible = visible;
            this.Properties.Tag = tag;
        }

        /// <summary>Gets the button's properties.</summary>
        public ButtonProperties Properties { get; } = new ButtonProperties();
    }

    /// <summary>The properties of a header button.</summary>
    public class ButtonProperties
    {
        private Image image;

        /// <summary>Gets or sets the caption.</summary>
        public string Caption { get; set; }

        /// <summary>Gets or sets the image.</summary>
        public Image Image { get => this.image; set { this.image = value; this.Changed?.Invoke(this, EventArgs.Empty); } }

        /// <summary>Gets or sets the tooltip.</summary>
        public string ToolTip { get; set; }

        /// <summary>Gets or sets whether the button can be clicked.</summary>
        public bool Enabled { get; set; } = true;

        /// <summary>Gets or sets whether the button shows.</summary>
        public bool Visible { get; set; } = true;

        /// <summary>Gets or sets data of the caller.</summary>
        public object Tag { get; set; }

        internal event EventHandler Changed;
    }

    /// <summary>The header buttons of a dock panel.</summary>
    public class CustomHeaderButtonCollection : Collection<CustomHeaderButton>
    {
        internal event EventHandler CollectionChanged;

        /// <summary>Adds buttons.</summary>
        /// <param name="buttons">The buttons.</param>
        public void AddRange(CustomHeaderButton[] buttons)
        {
            foreach (var button in buttons)
            {
                this.Add(button);
            }
        }

        /// <inheritdoc/>
        protected override void InsertItem(int index, CustomHeaderButton item)
        {
            base.InsertItem(index, item);
            this.CollectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace DevExpress.XtraBars.Docking2010
{
    /// <summary>Where a button's image sits.</summary>
    public enum HorizontalImageLocation { Default, BeforeText, AfterText }

    /// <summary>How a button behaves.</summary>
    public enum ButtonStyle { PushButton, CheckButton }

    /// <summary>Which header button was clicked.</summary>
    public class ButtonEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="ButtonEventArgs"/> class.</summary>
        /// <param name="button">The button.</param>
        public ButtonEventArgs(object button) => this.Button = button;

        /// <summary>Gets the button.</summary>
        public object Button { get; }
    }

    /// <summary>Handles a header button click.</summary>
    public delegate void ButtonEventHandler(object sender, ButtonEventArgs e);
}
