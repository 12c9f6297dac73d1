// Stand-in for DevExpress.XtraEditors.PictureEdit, ProgressBarControl, MarqueeProgressBarControl and RadioGroup
// (DevExpress 13.2, not served): a picture box, a progress bar (also upright) and a group of radio buttons made
// from its items.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A picture editor.</summary>
    public class PictureEdit : PictureBox, IEditValue
    {
        private readonly RepositoryItemPictureEdit properties;

        /// <summary>Initializes a new instance of the <see cref="PictureEdit"/> class.</summary>
        public PictureEdit() : this(null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="PictureEdit"/> class that edits with <paramref name="properties"/>.</summary>
        internal PictureEdit(RepositoryItemPictureEdit properties)
        {
            this.properties = properties ?? new RepositoryItemPictureEdit();
            this.properties.PropertiesChanged += (s, e) => this.ApplyProperties();
            this.ApplyProperties();
        }

        /// <summary>Raised when the value changes.</summary>
        public event EventHandler EditValueChanged;

        /// <summary>Gets the settings.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemPictureEdit Properties => this.properties;

        /// <summary>Gets or sets the value: the image (an image's bytes are read as an image).</summary>
        public object EditValue
        {
            get => this.Image;
            set
            {
                this.Image = value is byte[] bytes ? Image.FromStream(new MemoryStream(bytes)) : value as Image;
                this.EditValueChanged?.Invoke(this, EventArgs.Empty);
                this.properties.RaiseEditValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>Gets or sets the controller that gives the look.</summary>
        public IStyleController StyleController { get; set; }

        private void ApplyProperties()
        {
            switch (this.properties.SizeMode)
            {
                case PictureSizeMode.Stretch:
                    this.SizeMode = PictureBoxSizeMode.StretchImage;
                    break;
                case PictureSizeMode.Zoom:
                case PictureSizeMode.Squeeze:
                case PictureSizeMode.StretchHorizontal:
                case PictureSizeMode.StretchVertical:
                    this.SizeMode = PictureBoxSizeMode.Zoom;
                    break;
                default:
                    this.SizeMode = this.properties.PictureAlignment == ContentAlignment.MiddleCenter ? PictureBoxSizeMode.CenterImage : PictureBoxSizeMode.Normal;
                    break;
            }

            if (this.properties.Appearance.Options.UseBackColor && !this.properties.Appearance.BackColor.IsEmpty)
            {
                this.BackColor = this.properties.Appearance.BackColor;
            }

            this.BorderStyle = this.properties.BorderStyle == BorderStyles.NoBorder ? BorderStyle.None : BorderStyle.FixedSingle;
            this.ContextMenu = this.properties.ContextMenu;
            this.InitialImage = this.properties.InitialImage;
            this.ErrorImage = this.properties.ErrorImage;
        }
    }

    /// <summary>A progress bar; upright when its settings say <see cref="ProgressKind.Vertical"/>.</summary>
    public class ProgressBarControl : ProgressBar
    {
        private readonly RepositoryItemProgressBar properties;

        /// <summary>Initializes a new instance of the <see cref="ProgressBarControl"/> class.</summary>
        public ProgressBarControl() : this(null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="ProgressBarControl"/> class that shows with <paramref name="properties"/>.</summary>
        internal ProgressBarControl(RepositoryItemProgressBar properties)
        {
            this.properties = properties ?? this.CreateProperties();
            this.properties.PropertiesChanged += (s, e) => this.ApplyProperties();
        }

        /// <summary>Gets the settings.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemProgressBar Properties => this.properties;

        /// <summary>Gets or sets the position.</summary>
        public int Position { get => this.Value; set => this.Value = Math.Max(this.Minimum, Math.Min(this.Maximum, value)); }

        /// <summary>Gets or sets the value: the position (a number, rounded and kept within the range).</summary>
        public object EditValue
        {
            get => this.Value;
            set => this.Position = value == null ? this.Minimum : (int)Math.Round(Convert.ToDouble(value));
        }

        /// <summary>Gets or sets the controller that gives the look.</summary>
        public IStyleController StyleController { get; set; }

        /// <summary>Creates the settings of this kind of bar.</summary>
        /// <returns>The settings.</returns>
        protected virtual RepositoryItemProgressBar CreateProperties() => new RepositoryItemProgressBar();

        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs e)
        {
            var bounds = this.ClientRectangle;
            e.Graphics.FillRectangle(SystemBrushes.Control, bounds);
            ControlPaint.DrawBorder(e.Graphics, bounds, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            double share = this.Maximum > this.Minimum ? (double)(this.Value - this.Minimum) / (this.Maximum - this.Minimum) : 0;
            var filled = this.properties.ProgressKind == ProgressKind.Vertical
                ? Rectangle.FromLTRB(bounds.Left + 1, bounds.Bottom - 1 - (int)((bounds.Height - 2) * share), bounds.Right - 1, bounds.Bottom - 1)
                : new Rectangle(bounds.Left + 1, bounds.Top + 1, (int)((bounds.Width - 2) * share), bounds.Height - 2);
            using (var brush = new SolidBrush(this.properties.Appearance.Options.UseBackColor && !this.properties.Appearance.BackColor.IsEmpty ? this.properties.Appearance.BackColor : SystemColors.Highlight))
            {
                e.Graphics.FillRectangle(brush, filled);
            }
        }

        /// <summary>Applies the settings.</summary>
        protected virtual void ApplyProperties()
        {
            this.Minimum = this.properties.Minimum;
            this.Maximum = this.properties.Maximum;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, this.properties.ProgressKind == ProgressKind.Vertical);
            this.Invalidate();
        }
    }

    /// <summary>A progress bar that runs without a position.</summary>
    public class MarqueeProgressBarControl : ProgressBarControl
    {
        /// <summary>Initializes a new instance of the <see cref="MarqueeProgressBarControl"/> class.</summary>
        public MarqueeProgressBarControl() : this(null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="MarqueeProgressBarControl"/> class that shows with <paramref name="properties"/>.</summary>
        internal MarqueeProgressBarControl(RepositoryItemMarqueeProgressBar properties) : base(properties)
        {
            this.Style = ProgressBarStyle.Marquee;
        }

        /// <summary>Gets the settings.</summary>
        public new RepositoryItemMarqueeProgressBar Properties => (RepositoryItemMarqueeProgressBar)base.Properties;

        /// <inheritdoc/>
        protected override RepositoryItemProgressBar CreateProperties() => new RepositoryItemMarqueeProgressBar();
    }

    /// <summary>A group of radio buttons, one for each item of its settings.</summary>
    public class RadioGroup : Panel, IEditValue
    {
        private readonly RepositoryItemRadioGroup properties;
        private int selectedIndex = -1;

        /// <summary>Initializes a new instance of the <see cref="RadioGroup"/> class.</summary>
        public RadioGroup() : this(null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="RadioGroup"/> class that edits with <paramref name="properties"/>.</summary>
        internal RadioGroup(RepositoryItemRadioGroup properties)
        {
            this.properties = properties ?? new RepositoryItemRadioGroup();
            this.properties.PropertiesChanged += (s, e) => this.CreateButtons();
            this.CreateButtons();
        }

        /// <summary>Raised when the selected item changes.</summary>
        public event EventHandler SelectedIndexChanged;

        /// <summary>Raised when the value changes.</summary>
        public event EventHandler EditValueChanged;

        /// <summary>Gets the settings.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemRadioGroup Properties => this.properties;

        /// <summary>Gets or sets the index of the selected item (-1: none).</summary>
        public int SelectedIndex
        {
            get => this.selectedIndex;
            set
            {
                if (value == this.selectedIndex)
                {
                    return;
                }

                this.selectedIndex = value;
                var buttons = this.Controls.OfType<RadioButton>().ToArray();
                for (int i = 0; i < buttons.Length; i++)
                {
                    buttons[i].Checked = (int)buttons[i].Tag == value;
                }

                this.SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
                this.EditValueChanged?.Invoke(this, EventArgs.Empty);
                this.properties.RaiseEditValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>Gets or sets the value of the selected item.</summary>
        public object EditValue
        {
            get => this.selectedIndex >= 0 && this.selectedIndex < this.properties.Items.Count ? this.properties.Items[this.selectedIndex].Value : null;
            set => this.SelectedIndex = this.properties.Items.ToList().FindIndex(i => Equals(i.Value, value));
        }

        /// <summary>Gets or sets the controller that gives the look.</summary>
        public IStyleController StyleController { get; set; }

        /// <inheritdoc/>
        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            this.PlaceButtons();
        }

        private void CreateButtons()
        {
            this.SuspendLayout();
            foreach (var old in this.Controls.OfType<RadioButton>().ToArray())
            {
                this.Controls.Remove(old);
                old.Dispose();
            }

            for (int i = 0; i < this.properties.Items.Count; i++)
            {
                var button = new RadioButton { Text = this.properties.Items[i].Description, Tag = i, Checked = i == this.selectedIndex, AutoCheck = !this.properties.ReadOnly };
                button.CheckedChanged += (s, e) =>
                {
                    var radio = (RadioButton)s;
                    if (radio.Checked)
                    {
                        this.SelectedIndex = (int)radio.Tag;
                    }
                };
                this.Controls.Add(button);
            }

            if (this.selectedIndex >= this.properties.Items.Count)
            {
                this.selectedIndex = -1;
            }

            this.PlaceButtons();
            this.ResumeLayout();
        }

        private void PlaceButtons()
        {
            var buttons = this.Controls.OfType<RadioButton>().ToArray();
            if (buttons.Length == 0)
            {
                return;
            }

            int height = Math.Max(this.Font.Height + 8, (this.ClientSize.Height - 4) / buttons.Length);
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].SetBounds(4, 2 + i * height, Math.Max(0, this.ClientSize.Width - 8), Math.Min(height, this.Font.Height + 8));
            }
        }
    }
}
