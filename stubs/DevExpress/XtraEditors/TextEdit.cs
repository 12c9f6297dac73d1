// Stand-in for DevExpress.XtraEditors.TextEdit, MemoEdit and ButtonEdit (DevExpress 13.2, not served): a text box
// whose EditValue is its value, and whose buttons (ellipsis, drop-down ...) raise ButtonClick.
using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A text editor.</summary>
    public class TextEdit : TextBox, IEditValue
    {
        private readonly RepositoryItemTextEdit properties;
        private object editValue;
        private bool settingText;
        private bool editing;
        private ToolTipController toolTipController;
        private string lastValidText = string.Empty;
        private Timer bufferTimer;

        /// <summary>Initializes a new instance of the <see cref="TextEdit"/> class.</summary>
        public TextEdit() : this(null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="TextEdit"/> class that edits with <paramref name="properties"/>.</summary>
        internal TextEdit(RepositoryItemTextEdit properties)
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
        public RepositoryItemTextEdit Properties => this.properties;

        /// <summary>Gets or sets the value (the text typed, or the value set).</summary>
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
                this.settingText = true;
                this.Text = this.DisplayText(value);
                this.settingText = false;
                this.lastValidText = this.Text;
                this.OnEditValueChanged();
            }
        }

        /// <summary>Gets or sets the controller that gives the look.</summary>
        public IStyleController StyleController { get; set; }

        /// <summary>Gets or sets whether Enter moves to the next control.</summary>
        public bool EnterMoveNextControl { get; set; }

        /// <summary>Gets or sets the tooltip text.</summary>
        public string ToolTip { get; set; }

        /// <summary>Gets or sets the controller that shows the tooltip.</summary>
        public ToolTipController ToolTipController
        {
            get => this.toolTipController;
            set
            {
                this.toolTipController = value;
                value?.SetToolTip(this, this.ToolTip);
            }
        }

        /// <summary>Creates the settings of this kind of editor.</summary>
        /// <returns>The settings.</returns>
        protected virtual RepositoryItemTextEdit CreateProperties() => new RepositoryItemTextEdit();

        /// <summary>Applies the settings to the text box.</summary>
        protected virtual void ApplyProperties()
        {
            this.ReadOnly = this.properties.ReadOnly;
            this.MaxLength = this.properties.MaxLength > 0 ? this.properties.MaxLength : 32767;
            this.BorderStyle = this.properties.BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : this.properties.BorderStyle == BorderStyles.Simple ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.Fixed3D;
            var appearance = this.properties.Appearance;
            // A text box takes opaque colours only: a transparent editor keeps its own.
            if (appearance.Options.UseBackColor && !appearance.BackColor.IsEmpty && appearance.BackColor.A == 255)
            {
                this.BackColor = appearance.BackColor;
            }

            if (appearance.Options.UseForeColor && !appearance.ForeColor.IsEmpty)
            {
                this.ForeColor = appearance.ForeColor;
            }

            if (appearance.Font != null)
            {
                this.Font = appearance.Font;
            }

            if (appearance.Options.UseTextOptions)
            {
                this.TextAlign = appearance.TextOptions.HAlignment == HorzAlignment.Center ? HorizontalAlignment.Center : appearance.TextOptions.HAlignment == HorzAlignment.Far ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            }

            this.ShowEmptyValue();
        }

        /// <summary>Raises <see cref="EditValueChanged"/>.</summary>
        protected virtual void OnEditValueChanged()
        {
            this.EditValueChanged?.Invoke(this, EventArgs.Empty);
            this.properties.RaiseEditValueChanged(this, EventArgs.Empty);
        }

        /// <inheritdoc/>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (this.settingText || Equals(this.editValue, this.Text))
            {
                return;
            }

            var changing = new ChangingEventArgs(this.editValue, this.Text);
            this.properties.RaiseEditValueChanging(this, changing);
            if (changing.Cancel)
            {
                this.settingText = true;
                this.Text = this.DisplayText(this.editValue);
                this.settingText = false;
                return;
            }

            this.editValue = this.Text;
            if (this.properties.EditValueChangedFiringMode != EditValueChangedFiringMode.Buffered)
            {
                this.OnEditValueChanged();
                return;
            }

            if (this.bufferTimer == null)
            {
                this.bufferTimer = new Timer();
                this.bufferTimer.Tick += (s, a) =>
                {
                    this.bufferTimer.Stop();
                    this.OnEditValueChanged();
                };
            }

            this.bufferTimer.Stop();
            this.bufferTimer.Interval = Math.Max(1, this.properties.EditValueChangedDelay);
            this.bufferTimer.Start();
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.bufferTimer?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <inheritdoc/>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (this.EnterMoveNextControl && e.KeyCode == Keys.Enter && !this.Multiline)
            {
                this.Parent?.SelectNextControl(this, true, true, true, true);
                e.Handled = true;
            }
        }

        /// <inheritdoc/>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            this.properties.RaiseEnter(this, e);
        }

        /// <inheritdoc/>
        protected override void OnLeave(EventArgs e)
        {
            if (!this.properties.Mask.IsMatch(this.Text))
            {
                this.Text = this.lastValidText;
            }

            this.lastValidText = this.Text;
            base.OnLeave(e);
            this.properties.RaiseLeave(this, e);
        }

        /// <inheritdoc/>
        protected override void OnGotFocus(EventArgs e)
        {
            this.editing = true;
            this.ShowEmptyValue();
            this.lastValidText = this.Text;
            base.OnGotFocus(e);
        }

        /// <inheritdoc/>
        protected override void OnLostFocus(EventArgs e)
        {
            this.editing = false;
            base.OnLostFocus(e);
            this.ShowEmptyValue();
        }

        /// <summary>The text shown for <paramref name="value"/>: an empty value shows the NullText prompt only while the editor is not being edited.</summary>
        private string DisplayText(object value) => this.editing && (value == null || value == DBNull.Value) ? string.Empty : this.properties.GetDisplayText(value);

        /// <summary>Shows an empty value as the NullText prompt, or as no text while the editor is being edited (the prompt is never part of the text typed).</summary>
        private void ShowEmptyValue()
        {
            if (this.editValue == null || this.editValue == DBNull.Value)
            {
                this.settingText = true;
                this.Text = this.DisplayText(this.editValue);
                this.settingText = false;
            }
        }
    }

    /// <summary>A multi-line text editor.</summary>
    public class MemoEdit : TextEdit
    {
        /// <summary>Initializes a new instance of the <see cref="MemoEdit"/> class.</summary>
        public MemoEdit() : this(null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="MemoEdit"/> class that edits with <paramref name="properties"/>.</summary>
        internal MemoEdit(RepositoryItemMemoEdit properties) : base(properties)
        {
            this.Multiline = true;
            this.ScrollBars = ScrollBars.Vertical;
            this.AcceptsReturn = true;
        }

        /// <summary>Gets the settings.</summary>
        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;

        /// <summary>Gets or sets whether the stand-in draws in its optimized way (kept).</summary>
        public bool UseOptimizedRendering { get; set; }

        /// <inheritdoc/>
        protected override RepositoryItemTextEdit CreateProperties() => new RepositoryItemMemoEdit();
    }

    /// <summary>A text editor with buttons.</summary>
    public class ButtonEdit : TextEdit
    {
        /// <summary>Initializes a new instance of the <see cref="ButtonEdit"/> class.</summary>
        public ButtonEdit() : this(null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="ButtonEdit"/> class that edits with <paramref name="properties"/>.</summary>
        internal ButtonEdit(RepositoryItemButtonEdit properties) : base(properties)
        {
            this.Properties.Buttons.Changed += (s, e) => this.CreateButtons();
            this.CreateButtons();
        }

        /// <summary>Raised when a button is pressed.</summary>
        public event ButtonPressedEventHandler ButtonClick;

        /// <summary>Gets the settings.</summary>
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;

        /// <inheritdoc/>
        protected override RepositoryItemTextEdit CreateProperties() => new RepositoryItemButtonEdit();

        /// <inheritdoc/>
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (this.Properties.TextEditStyle != TextEditStyles.Standard)
            {
                this.ReadOnly = true;
            }
        }

        /// <summary>Raises <see cref="ButtonClick"/>.</summary>
        /// <param name="e">The pressed button.</param>
        protected virtual void OnButtonClick(ButtonPressedEventArgs e)
        {
            this.ButtonClick?.Invoke(this, e);
            this.Properties.RaiseButtonClick(this, e);
        }

        private void CreateButtons()
        {
            foreach (var old in this.Controls.OfType<Button>().ToArray())
            {
                this.Controls.Remove(old);
                old.Dispose();
            }

            foreach (var editorButton in this.Properties.Buttons.Where(b => b.Visible))
            {
                var pressed = editorButton;
                var button = new Button { Text = editorButton.Text, Image = editorButton.Image, Dock = editorButton.IsLeft ? DockStyle.Left : DockStyle.Right, Width = editorButton.Width > 0 ? editorButton.Width : 20, Enabled = editorButton.Enabled, Cursor = Cursors.Default };
                button.Click += (s, e) => this.OnButtonClick(new ButtonPressedEventArgs(pressed));
                this.Controls.Add(button);
            }
        }
    }
}
