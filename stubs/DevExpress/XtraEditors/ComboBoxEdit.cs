// Stand-in for DevExpress.XtraEditors.ComboBoxEdit and LookUpEdit (DevExpress 13.2, not served): a combo box whose
// items are its settings' items (ComboBoxEdit), or the rows of a data source showing one member and keeping another
// as EditValue (LookUpEdit).
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A combo box editor.</summary>
    public class ComboBoxEdit : ComboBox, IEditValue
    {
        private readonly RepositoryItemComboBox properties;
        private bool filling;
        private bool appliedReadOnly;

        /// <summary>Initializes a new instance of the <see cref="ComboBoxEdit"/> class.</summary>
        public ComboBoxEdit() : this(null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="ComboBoxEdit"/> class that edits with <paramref name="properties"/>.</summary>
        internal ComboBoxEdit(RepositoryItemComboBox properties)
        {
            this.properties = properties ?? this.CreateProperties();
            this.properties.PropertiesChanged += (s, e) => this.ApplyProperties();
            this.ApplyProperties();
        }

        /// <summary>Raised when a button is pressed.</summary>
        public event ButtonPressedEventHandler ButtonClick;

        /// <summary>Raised when the value changes.</summary>
        public event EventHandler EditValueChanged;

        /// <summary>Gets the settings.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemComboBox Properties => this.properties;

        /// <summary>Gets or sets the value: the selected item, or the text typed.</summary>
        public virtual object EditValue
        {
            get => this.SelectedIndex >= 0 ? this.properties.ValueOf(this.SelectedItem) : string.IsNullOrEmpty(this.Text) ? null : this.Text;
            set
            {
                var item = value == null ? null : this.properties.ItemOf(value);
                int index = item == null ? -1 : this.Items.IndexOf(item);
                if (index >= 0 || value == null)
                {
                    this.SelectedIndex = index;
                }

                if (index < 0 && this.DropDownStyle != ComboBoxStyle.DropDownList)
                {
                    this.Text = Convert.ToString(value);
                }
                else if (index < 0 && value != null)
                {
                    // A list without a text editor shows the text of a value that is none of its items (as the
                    // item of that text), which changes nothing chosen.
                    this.filling = true;
                    this.SelectedIndex = this.FindStringExact(Convert.ToString(value));
                    this.filling = false;
                }
            }
        }

        /// <summary>Gets or sets the item chosen; the text typed when it is none of the items.</summary>
        public new object SelectedItem
        {
            get => this.SelectedIndex >= 0 && this.GetItemText(base.SelectedItem) == this.Text ? base.SelectedItem : string.IsNullOrEmpty(this.Text) ? null : this.Text;
            set => base.SelectedItem = value;
        }

        /// <summary>Gets or sets the controller that gives the look.</summary>
        public IStyleController StyleController { get; set; }

        /// <summary>Gets or sets whether Enter moves to the next control.</summary>
        public bool EnterMoveNextControl { get; set; }

        /// <summary>Creates the settings of this kind of editor.</summary>
        /// <returns>The settings.</returns>
        protected virtual RepositoryItemComboBox CreateProperties() => new RepositoryItemComboBox();

        /// <summary>Applies the settings: the items, the text style and the look.</summary>
        protected virtual void ApplyProperties()
        {
            this.DropDownStyle = this.properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            if (this.properties.ReadOnly != this.appliedReadOnly)
            {
                this.appliedReadOnly = this.properties.ReadOnly;
                this.Enabled = !this.appliedReadOnly;
            }

            if (!this.properties.Appearance.BackColor.IsEmpty)
            {
                this.BackColor = this.properties.Appearance.BackColor;
            }

            this.CreateGlyphButtons();
            var items = this.properties.ListItems.ToArray();
            if (!items.SequenceEqual(this.Items.Cast<object>()))
            {
                var selected = this.SelectedItem;
                this.filling = true;
                this.Items.Clear();
                this.Items.AddRange(items);
                this.filling = false;
                this.SelectedIndex = selected == null ? -1 : this.Items.IndexOf(selected);
            }
        }

        /// <summary>Raises <see cref="EditValueChanged"/>.</summary>
        protected virtual void OnEditValueChanged()
        {
            this.EditValueChanged?.Invoke(this, EventArgs.Empty);
            this.properties.RaiseEditValueChanged(this, EventArgs.Empty);
        }

        /// <summary>Raises <see cref="ButtonClick"/>.</summary>
        /// <param name="e">The pressed button.</param>
        protected virtual void OnButtonClick(ButtonPressedEventArgs e)
        {
            this.ButtonClick?.Invoke(this, e);
            this.properties.RaiseButtonClick(this, e);
        }

        /// <summary>The buttons other than the drop-down (which the combo box draws itself at its right) show left of it.</summary>
        private void CreateGlyphButtons()
        {
            var buttons = this.properties.Buttons.Where(b => b.Visible && b.Kind != ButtonPredefines.Combo && b.Kind != ButtonPredefines.DropDown).ToArray();
            foreach (var old in this.Controls.OfType<Button>().ToArray())
            {
                this.Controls.Remove(old);
                old.Dispose();
            }

            foreach (var editorButton in buttons)
            {
                var pressed = editorButton;
                var button = new Button { Text = editorButton.Text, Image = editorButton.Image, Width = editorButton.Width > 0 ? editorButton.Width : 20, Enabled = editorButton.Enabled };
                button.Click += (s, e) => this.OnButtonClick(new ButtonPressedEventArgs(pressed));
                this.Controls.Add(button);
            }

            this.PlaceGlyphButtons();
        }

        /// <summary>Places the glyph buttons from the drop-down arrow (16 wide inside a border of 2) to the left; a combo box lays out no child when it is resized.</summary>
        private void PlaceGlyphButtons()
        {
            int right = this.ClientSize.Width - 18;
            foreach (var button in this.Controls.OfType<Button>())
            {
                right -= button.Width;
                button.SetBounds(right, 0, button.Width, this.ClientSize.Height);
            }
        }

        /// <inheritdoc/>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.PlaceGlyphButtons();
        }

        /// <inheritdoc/>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (this.filling)
            {
                return;
            }

            base.OnSelectedIndexChanged(e);
            this.OnEditValueChanged();
        }

        /// <inheritdoc/>
        protected override void OnSelectedValueChanged(EventArgs e)
        {
            if (this.filling)
            {
                return;
            }

            base.OnSelectedValueChanged(e);
            this.properties.RaiseSelectedValueChanged(this, e);
        }

        /// <inheritdoc/>
        protected override void OnTextUpdate(EventArgs e)
        {
            base.OnTextUpdate(e);
            this.OnEditValueChanged();
        }

        /// <inheritdoc/>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (this.EnterMoveNextControl && e.KeyCode == Keys.Enter)
            {
                this.Parent?.SelectNextControl(this, true, true, true, true);
            }
        }
    }

    /// <summary>A look-up editor: picks a row of a data source.</summary>
    public class LookUpEdit : ComboBox, IEditValue
    {
        private readonly RepositoryItemLookUpEdit properties;
        private object editValue;
        private bool binding;
        private bool appliedReadOnly;

        /// <summary>Initializes a new instance of the <see cref="LookUpEdit"/> class.</summary>
        public LookUpEdit() : this(null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="LookUpEdit"/> class that edits with <paramref name="properties"/>.</summary>
        internal LookUpEdit(RepositoryItemLookUpEdit properties)
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.properties = properties ?? new RepositoryItemLookUpEdit();
            this.properties.PropertiesChanged += (s, e) => this.ApplyProperties();
            this.ApplyProperties();
        }

        /// <summary>Raised when the value changes.</summary>
        public event EventHandler EditValueChanged;

        /// <summary>Gets the settings.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemLookUpEdit Properties => this.properties;

        /// <summary>Gets or sets the value: the value member of the selected row (the row itself without one).</summary>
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
                this.SelectValue();
                this.OnEditValueChanged();
            }
        }

        /// <summary>Gets or sets the controller that gives the look.</summary>
        public IStyleController StyleController { get; set; }

        /// <summary>Gets or sets whether Enter moves to the next control.</summary>
        public bool EnterMoveNextControl { get; set; }

        /// <summary>Raises <see cref="EditValueChanged"/>.</summary>
        protected virtual void OnEditValueChanged()
        {
            this.EditValueChanged?.Invoke(this, EventArgs.Empty);
            this.properties.RaiseEditValueChanged(this, EventArgs.Empty);
        }

        /// <inheritdoc/>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (this.binding || this.SelectedIndex < 0)
            {
                return;
            }

            var value = string.IsNullOrEmpty(this.properties.ValueMember) ? this.SelectedItem : this.SelectedValue;
            if (!Equals(value, this.editValue))
            {
                this.editValue = value;
                this.OnEditValueChanged();
            }
        }

        private void ApplyProperties()
        {
            if (this.properties.ReadOnly != this.appliedReadOnly)
            {
                this.appliedReadOnly = this.properties.ReadOnly;
                this.Enabled = !this.appliedReadOnly;
            }

            if (ReferenceEquals(this.DataSource, this.properties.DataSource) && this.DisplayMember == this.properties.DisplayMember && this.ValueMember == this.properties.ValueMember)
            {
                return;
            }

            this.binding = true;
            this.DataSource = null;
            this.DisplayMember = this.properties.DisplayMember;
            this.ValueMember = this.properties.ValueMember;
            this.DataSource = this.properties.DataSource is IList || this.properties.DataSource is IListSource ? this.properties.DataSource : (this.properties.DataSource as IEnumerable)?.Cast<object>().ToList();
            this.binding = false;
            this.SelectValue();
        }

        private void SelectValue()
        {
            this.binding = true;
            if (this.editValue == null || this.DataSource == null)
            {
                this.SelectedIndex = -1;
            }
            else if (string.IsNullOrEmpty(this.ValueMember))
            {
                this.SelectedItem = this.editValue;
            }
            else
            {
                this.SelectedValue = this.editValue;
            }

            this.binding = false;
        }
    }
}
