#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using QuareVel.UserInterface.Controls;
using QuareVel.UserInterface.Fields;

#endregion

namespace QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress
{
    /// <summary>
    /// A combo box whose items are <see cref="ComboBoxEditItemWrapper"/>s (name shown, value kept),
    /// bound through <see cref="Value"/>, with the editing states of this framework.
    /// </summary>
    [ToolboxItem(true)]
    public class DevExpressComboBoxEdit : global::DevExpress.XtraEditors.ComboBoxEdit, ISupportEditingValidation
    {
        #region Fields

        /// <summary>The shared editing behaviour.</summary>
        private readonly EditorBehavior behavior;

        /// <summary>The items given.</summary>
        private IEnumerable dataSource;

        /// <summary>Whether an empty item heads the list.</summary>
        private bool showEmptyElement;

        /// <summary>The value set that is none of the items (yet): kept as the edit value, chosen when the items bring it.</summary>
        private object unlistedValue;

        /// <summary>Whether <see cref="SelectValue"/> is choosing the item.</summary>
        private bool selecting;

        #endregion

        #region Constructor

        /// <summary>Initializes a new instance of the <see cref="DevExpressComboBoxEdit"/> class.</summary>
        public DevExpressComboBoxEdit()
        {
            this.behavior = new EditorBehavior(this, readOnly => this.Properties.ReadOnly = readOnly);
        }

        #endregion

        #region Events

        /// <summary>Raised when <see cref="Value"/> changes (data bindings listen to it).</summary>
        public event EventHandler ValueChanged;

        #endregion

        #region Properties

        /// <summary>Gets or sets the id of the editor.</summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the items: <see cref="ComboBoxEditItemWrapper"/>s, or values shown as they are.
        /// The value chosen, or set before the items held it, is chosen when it is among the new items.
        /// </summary>
        [DefaultValue(null)]
        public IEnumerable DataSource
        {
            get { return this.dataSource; }
            set
            {
                var chosen = this.Value;
                this.dataSource = value;
                this.FillItems();
                this.SelectValue(chosen);
            }
        }

        /// <summary>Gets or sets whether an empty item (no value) heads the list.</summary>
        [DefaultValue(false)]
        public bool ShowEmptyElement
        {
            get { return this.showEmptyElement; }
            set
            {
                this.showEmptyElement = value;
                this.FillItems();
            }
        }

        /// <summary>Gets or sets the value: that of the item chosen, else the value set that is none of the items (<c>null</c> for none).</summary>
        [Bindable(true)]
        [DefaultValue(null)]
        public object Value
        {
            get
            {
                var item = this.SelectedItem;
                if (item == null)
                {
                    return this.unlistedValue;
                }

                var wrapper = item as ComboBoxEditItemWrapper;
                return wrapper != null ? wrapper.Value : item;
            }
            set { this.behavior.SetValue(value, this.SelectValue); }
        }

        #endregion

        #region ISupportEditingValidation

        /// <summary>Gets or sets whether the value can't be changed.</summary>
        [DefaultValue(false)]
        public bool IsReadOnly { get { return this.behavior.IsReadOnly; } set { this.behavior.IsReadOnly = value; } }

        /// <summary>Gets or sets whether the editor is shown.</summary>
        [DefaultValue(true)]
        public bool IsActive { get { return this.behavior.IsActive; } set { this.behavior.IsActive = value; } }

        /// <summary>Gets or sets whether the editor's changes are left out of the undo history.</summary>
        [DefaultValue(false)]
        public bool IsUndoDisabled { get { return this.behavior.IsUndoDisabled; } set { this.behavior.IsUndoDisabled = value; } }

        /// <summary>Gets or sets whether the editor undoes a change.</summary>
        [DefaultValue(false)]
        public bool IsUndoing { get { return this.behavior.IsUndoing; } set { this.behavior.IsUndoing = value; } }

        /// <summary>Gets or sets the format of the value shown.</summary>
        [DefaultValue(null)]
        public string FormatString { get { return this.behavior.FormatString; } set { this.behavior.FormatString = value; } }

        /// <summary>Gets or sets whether a value must be entered.</summary>
        [DefaultValue(false)]
        public bool IsMandatory { get { return this.behavior.IsMandatory; } set { this.behavior.IsMandatory = value; } }

        /// <summary>Gets or sets the validator of the value.</summary>
        [DefaultValue(null)]
        public ICustomValidator Validator { get { return this.behavior.Validator; } set { this.behavior.Validator = value; } }

        /// <summary>Gets the message of the last validation that failed.</summary>
        [Browsable(false)]
        public string ValidationMessage { get { return this.behavior.ValidationMessage; } }

        /// <summary>Gets whether the program is setting the value.</summary>
        [Browsable(false)]
        public bool IsValueSetting { get { return this.behavior.IsValueSetting; } }

        /// <summary>Checks the value: a mandatory editor needs one, and the validator must accept it.</summary>
        /// <returns><c>true</c> if the value is valid.</returns>
        public bool Validate()
        {
            return this.behavior.Validate(this.Value);
        }

        #endregion

        #region Private Methods

        /// <summary>Fills the items from <see cref="DataSource"/>, behind an empty item if asked for.</summary>
        private void FillItems()
        {
            this.Properties.Items.BeginUpdate();
            try
            {
                this.Properties.Items.Clear();
                if (this.showEmptyElement)
                {
                    this.Properties.Items.Add(new ComboBoxEditItemWrapper(string.Empty, null));
                }

                if (this.dataSource != null)
                {
                    this.Properties.Items.AddRange(this.dataSource.Cast<object>().ToArray());
                }
            }
            finally
            {
                this.Properties.Items.EndUpdate();
            }
        }

        /// <summary>Chooses the item of <paramref name="value"/>, or none.</summary>
        private void SelectValue(object value)
        {
            object item = null;
            foreach (var candidate in this.Items)
            {
                var wrapper = candidate as ComboBoxEditItemWrapper;
                if (wrapper != null ? Equals(wrapper.Value, value) : Equals(candidate, value))
                {
                    item = candidate;
                    break;
                }
            }

            this.selecting = true;
            try
            {
                this.unlistedValue = item == null ? value : null;
                this.SelectedItem = item;
                if (item == null)
                {
                    this.SelectedIndex = -1;
                }
            }
            finally
            {
                this.selecting = false;
            }
        }

        #endregion

        #region Overrides

        /// <inheritdoc/>
        protected override void OnEditValueChanged()
        {
            if (!this.selecting)
            {
                this.unlistedValue = null;
            }

            base.OnEditValueChanged();
            this.behavior.OnValueChanged(this.Value);
            this.ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
