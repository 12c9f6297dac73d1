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
    /// A look-up editor bound through <see cref="Value"/> (the value member of the row chosen), with
    /// the editing states of this framework.
    /// </summary>
    [ToolboxItem(true)]
    public class DevExpressLookupEdit : global::DevExpress.XtraEditors.LookUpEdit, ISupportEditingValidation
    {
        #region Fields

        /// <summary>The shared editing behaviour.</summary>
        private readonly EditorBehavior behavior;

        #endregion

        #region Constructor

        /// <summary>Initializes a new instance of the <see cref="DevExpressLookupEdit"/> class.</summary>
        public DevExpressLookupEdit()
        {
            this.behavior = new EditorBehavior(this, readOnly => this.Properties.ReadOnly = readOnly);
            this.EditValueChanged += (s, e) =>
            {
                this.behavior.OnValueChanged(this.EditValue);
                this.ValueChanged?.Invoke(this, EventArgs.Empty);
            };
        }

        #endregion

        #region Events

        /// <summary>Raised when <see cref="Value"/> changes (data bindings listen to it).</summary>
        public event EventHandler ValueChanged;

        #endregion

        #region Properties

        /// <summary>Gets or sets the rows to pick from (the data source of the settings).</summary>
        [DefaultValue(null)]
        public new object DataSource
        {
            get { return this.Properties.DataSource; }
            set { this.Properties.DataSource = value; }
        }

        /// <summary>Gets or sets whether the choice can be emptied (Delete or Backspace clear the value).</summary>
        [DefaultValue(false)]
        public bool ShowEmptyElement { get; set; }

        /// <summary>Gets or sets the value: the value member of the row chosen.</summary>
        [Bindable(true)]
        [DefaultValue(null)]
        public object Value
        {
            get { return this.EditValue; }
            set { this.behavior.SetValue(value, v => this.EditValue = v); }
        }

        #endregion

        #region ISupportEditingValidation

        /// <summary>Gets or sets whether the value can't be changed.</summary>
        [DefaultValue(false)]
        public bool IsReadOnly { get { return this.behavior.IsReadOnly; } set { this.behavior.IsReadOnly = value; } }

        /// <summary>Gets or sets whether the editor is shown.</summary>
        [DefaultValue(true)]
        public bool IsActive { get { return this.behavior.IsActive; } set { this.behavior.IsActive = value; } }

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

        #region Overrides

        /// <inheritdoc/>
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (this.ShowEmptyElement && !this.Properties.ReadOnly && (e.KeyCode == System.Windows.Forms.Keys.Delete || e.KeyCode == System.Windows.Forms.Keys.Back))
            {
                this.EditValue = null;
                e.Handled = true;
            }
        }

        #endregion
    }
}
