// Stand-in for DevExpress.XtraEditors.Controls.EditorButton, its collection and ButtonPressedEventArgs
// (DevExpress 13.2, not served): the buttons of a button edit (ellipsis, drop-down, close ...).
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>A button inside a button edit.</summary>
    public class EditorButton
    {
        /// <summary>Initializes a new instance of the <see cref="EditorButton"/> class: an ellipsis button.</summary>
        public EditorButton() : this(ButtonPredefines.Ellipsis)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="EditorButton"/> class.</summary>
        /// <param name="kind">What the button shows.</param>
        public EditorButton(ButtonPredefines kind) => this.Kind = kind;

        /// <summary>Initializes a new instance of the <see cref="EditorButton"/> class.</summary>
        /// <param name="kind">What the button shows.</param>
        /// <param name="caption">The text (for <see cref="ButtonPredefines.Glyph"/>).</param>
        /// <param name="width">The width (-1: default).</param>
        /// <param name="enabled">Whether it can be clicked.</param>
        /// <param name="visible">Whether it shows.</param>
        /// <param name="isLeft">Whether it sits on the left.</param>
        /// <param name="imageAlignment">Where its image sits.</param>
        /// <param name="image">The image (for <see cref="ButtonPredefines.Glyph"/>).</param>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, HorzAlignment imageAlignment, Image image)
        {
            this.Kind = kind;
            this.Caption = caption;
            this.Width = width;
            this.Enabled = enabled;
            this.Visible = visible;
            this.IsLeft = isLeft;
            this.ImageAlignment = imageAlignment;
            this.Image = image;
        }

        /// <summary>Gets or sets what the button shows.</summary>
        public ButtonPredefines Kind { get; set; }

        /// <summary>Gets or sets whether the button can be clicked.</summary>
        public bool Enabled
        {
            get => this.enabled;
            set
            {
                this.enabled = value;
                this.Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Gets or sets the text of a glyph button.</summary>
        public string Caption { get; set; }

        /// <summary>Gets or sets the width (-1: default).</summary>
        public int Width { get; set; } = -1;

        /// <summary>Gets or sets whether the button shows.</summary>
        public bool Visible { get; set; } = true;

        /// <summary>Gets or sets whether the button sits on the left.</summary>
        public bool IsLeft { get; set; }

        /// <summary>Gets or sets where the image sits.</summary>
        public HorzAlignment ImageAlignment { get; set; }

        /// <summary>Gets or sets the image of a glyph button.</summary>
        public Image Image { get; set; }

        /// <summary>Raised when <see cref="Enabled"/> changes.</summary>
        internal event EventHandler Changed;

        /// <summary>The text the stand-in shows on the button.</summary>
        internal string Text => this.Kind == ButtonPredefines.Close ? "x" : this.Kind == ButtonPredefines.Glyph ? (this.Image != null ? string.Empty : this.Caption) : this.Kind == ButtonPredefines.Ellipsis ? "..." : "v";

        private bool enabled = true;
    }

    /// <summary>The buttons of a button edit.</summary>
    public class EditorButtonCollection : Collection<EditorButton>
    {
        /// <summary>Raised when the buttons change.</summary>
        internal event EventHandler Changed;

        /// <summary>Adds buttons.</summary>
        /// <param name="buttons">The buttons.</param>
        public void AddRange(EditorButton[] buttons)
        {
            foreach (var button in buttons)
            {
                this.Add(button);
            }
        }

        /// <inheritdoc/>
        protected override void InsertItem(int index, EditorButton item)
        {
            base.InsertItem(index, item);
            item.Changed += (s, e) => this.Changed?.Invoke(this, EventArgs.Empty);
            this.Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <inheritdoc/>
        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            this.Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <inheritdoc/>
        protected override void ClearItems()
        {
            base.ClearItems();
            this.Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Which button of a button edit was pressed.</summary>
    public class ButtonPressedEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="ButtonPressedEventArgs"/> class.</summary>
        /// <param name="button">The button.</param>
        public ButtonPressedEventArgs(EditorButton button) => this.Button = button;

        /// <summary>Gets the button.</summary>
        public EditorButton Button { get; }
    }

    /// <summary>Handles a button press of a button edit.</summary>
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    /// <summary>A value about to change; the change can be cancelled.</summary>
    public class ChangingEventArgs : System.ComponentModel.CancelEventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="ChangingEventArgs"/> class.</summary>
        /// <param name="oldValue">The value now.</param>
        /// <param name="newValue">The value to be.</param>
        public ChangingEventArgs(object oldValue, object newValue)
        {
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

        /// <summary>Gets the value now.</summary>
        public object OldValue { get; }

        /// <summary>Gets or sets the value to be.</summary>
        public object NewValue { get; set; }
    }

    /// <summary>Handles a value about to change.</summary>
    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    /// <summary>When EditValueChanged is raised: at once, or after typing pauses for EditValueChangedDelay.</summary>
    public enum EditValueChangedFiringMode { Default, Buffered }
}
