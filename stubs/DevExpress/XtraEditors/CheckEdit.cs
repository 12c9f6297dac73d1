// Stand-in for DevExpress.XtraEditors.CheckEdit, ToggleSwitch and CheckButton (DevExpress 13.2, not served): check
// boxes and toggle buttons that toggle and raise their events. Check buttons that share a GroupIndex (0 or more)
// act as a group: checking one unchecks the others.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A check box editor.</summary>
    public class CheckEdit : CheckBox, IEditValue
    {
        private readonly RepositoryItemCheckEdit properties;

        /// <summary>Initializes a new instance of the <see cref="CheckEdit"/> class.</summary>
        public CheckEdit() : this(null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="CheckEdit"/> class that edits with <paramref name="properties"/>.</summary>
        internal CheckEdit(RepositoryItemCheckEdit properties)
        {
            this.properties = properties ?? this.CreateProperties();
            this.properties.PropertiesChanged += (s, e) => this.ApplyProperties();
            if (properties != null)
            {
                this.ApplyProperties();
            }
        }

        /// <summary>Raised when the value changes.</summary>
        public event EventHandler EditValueChanged;

        /// <summary>Gets the settings.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemCheckEdit Properties => this.properties;

        /// <summary>Gets or sets the value (whether checked).</summary>
        public object EditValue { get => this.Checked; set => this.Checked = value is bool b ? b : Convert.ToBoolean(value ?? false); }

        /// <summary>Gets or sets the controller that gives the look.</summary>
        public IStyleController StyleController { get; set; }

        /// <summary>Gets or sets whether a layout control sizes it to its caption.</summary>
        public bool AutoSizeInLayoutControl { get; set; }

        /// <summary>Gets or sets whether Enter moves to the next control.</summary>
        public bool EnterMoveNextControl { get; set; }

        /// <summary>Creates the settings of this kind of editor.</summary>
        /// <returns>The settings.</returns>
        protected virtual RepositoryItemCheckEdit CreateProperties() => new RepositoryItemCheckEdit();

        /// <summary>Applies the settings.</summary>
        protected virtual void ApplyProperties()
        {
            this.Text = this.properties.Caption;
            this.AutoCheck = !this.properties.ReadOnly;
            if (this.properties.Appearance.Options.UseBackColor && !this.properties.Appearance.BackColor.IsEmpty)
            {
                this.BackColor = this.properties.Appearance.BackColor;
            }

            if (this.properties.Appearance.Font != null)
            {
                this.Font = this.properties.Appearance.Font;
            }
        }

        /// <inheritdoc/>
        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            this.EditValueChanged?.Invoke(this, EventArgs.Empty);
            this.properties.RaiseEditValueChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>An on/off switch: a toggle button showing its on or off text.</summary>
    public class ToggleSwitch : CheckEdit
    {
        /// <summary>Initializes a new instance of the <see cref="ToggleSwitch"/> class.</summary>
        public ToggleSwitch() : this(null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="ToggleSwitch"/> class that edits with <paramref name="properties"/>.</summary>
        internal ToggleSwitch(RepositoryItemToggleSwitch properties) : base(properties)
        {
            this.Appearance = System.Windows.Forms.Appearance.Button;
            this.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ApplyProperties();
        }

        /// <summary>Raised when the switch is turned on or off.</summary>
        public event EventHandler Toggled;

        /// <summary>Gets the settings.</summary>
        public new RepositoryItemToggleSwitch Properties => (RepositoryItemToggleSwitch)base.Properties;

        /// <summary>Gets or sets whether the switch is on.</summary>
        public bool IsOn { get => this.Checked; set => this.Checked = value; }

        /// <inheritdoc/>
        protected override RepositoryItemCheckEdit CreateProperties() => new RepositoryItemToggleSwitch();

        /// <inheritdoc/>
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            this.Text = this.Checked ? this.Properties.OnText : this.Properties.OffText;
        }

        /// <inheritdoc/>
        protected override void OnCheckedChanged(EventArgs e)
        {
            this.Text = this.Checked ? this.Properties.OnText : this.Properties.OffText;
            base.OnCheckedChanged(e);
            this.Toggled?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A button that stays pressed (checked) until pressed again, or until another of its group is.</summary>
    public class CheckButton : CheckBox
    {
        /// <summary>Initializes a new instance of the <see cref="CheckButton"/> class.</summary>
        public CheckButton()
        {
            base.Appearance = System.Windows.Forms.Appearance.Button;
            this.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Appearance.Changed += (s, e) => this.ApplyAppearance();
        }

        /// <summary>Gets the look of the button.</summary>
        public new AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>Gets or sets the group (-1: none); of a group's buttons one at most is checked.</summary>
        public int GroupIndex { get; set; } = -1;

        /// <summary>Gets or sets where the image sits.</summary>
        public ImageLocation ImageLocation { get; set; }

        /// <summary>Gets or sets whether the image takes the text colour (kept).</summary>
        public DefaultBoolean AllowGlyphSkinning { get; set; }

        /// <summary>Gets or sets the controller that gives the look.</summary>
        public IStyleController StyleController { get; set; }

        /// <inheritdoc/>
        protected override void OnClick(EventArgs e)
        {
            if (this.GroupIndex >= 0 && this.Checked)
            {
                return;
            }

            base.OnClick(e);
        }

        /// <inheritdoc/>
        protected override void OnCheckedChanged(EventArgs e)
        {
            if (this.Checked && this.GroupIndex >= 0 && this.Parent != null)
            {
                foreach (var other in this.Parent.Controls.OfType<CheckButton>().Where(b => b != this && b.GroupIndex == this.GroupIndex))
                {
                    other.Checked = false;
                }
            }

            base.OnCheckedChanged(e);
        }

        private void ApplyAppearance()
        {
            if (this.Appearance.Options.UseBackColor && !this.Appearance.BackColor.IsEmpty)
            {
                this.BackColor = this.Appearance.BackColor;
            }

            if (this.Appearance.Options.UseForeColor && !this.Appearance.ForeColor.IsEmpty)
            {
                this.ForeColor = this.Appearance.ForeColor;
            }

            if (this.Appearance.Font != null)
            {
                this.Font = this.Appearance.Font;
            }

            if (this.Appearance.Image != null)
            {
                this.Image = this.Appearance.Image;
            }
        }
    }
}
