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
    /// A text editor bound through <see cref="Value"/>, with the editing states of this framework.
    /// </summary>
    [ToolboxItem(true)]
    public class DevExpressTextEdit : global::DevExpress.XtraEditors.TextEdit, ISupportEditingValidation
    {
        #region Fields

        /// <summary>The shared editing behaviour.</summary>
        private readonly EditorBehavior behavior;

        #endregion

        #region Constructor

        /// <summary>Initializes a new instance of the <see cref="DevExpressTextEdit"/> class.</summary>
        public DevExpressTextEdit()
        {
            this.behavior = new EditorBehavior(this, readOnly => this.Properties.ReadOnly = readOnly);
        }

        #endregion

        #region Events

        /// <summary>Raised when <see cref="Value"/> changes (data bindings listen to it).</summary>
        public event EventHandler ValueChanged;

        #endregion

        #region Properties

        /// <summary>Gets or sets the value: the text, shown in <see cref="FormatString"/>.</summary>
        [Bindable(true)]
        [DefaultValue(null)]
        public object Value
        {
            get { return this.EditValue; }
            set { this.behavior.SetValue(value, v => this.EditValue = string.IsNullOrEmpty(this.FormatString) ? v : this.behavior.Format(v)); }
        }

        #endregion

        #region ISupportEditingValidation

        /// <summary>Gets or sets whether the value can't be changed.</summary>
        [DefaultValue(false)]
        public bool IsReadOnly { get { return this.behavior.IsReadOnly; } set { this.behavior.IsReadOnly = value; } }

        /// <summary>Gets or sets whether the editor is shown.</summary>
        [DefaultValue(true)]
        public bool IsActive { get { return this.behavior.IsActive; } set { this.behavior.IsActive = value; } }

        /// <summary>Gets or sets whether the editor only takes the focus on its way.</summary>
        [DefaultValue(false)]
        public bool IsNavigationOnly { get { return this.behavior.IsNavigationOnly; } set { this.behavior.IsNavigationOnly = value; } }

        /// <summary>Gets or sets whether the editor's changes are left out of the undo history.</summary>
        [DefaultValue(false)]
        public bool IsUndoDisabled { get { return this.behavior.IsUndoDisabled; } set { this.behavior.IsUndoDisabled = value; } }

        /// <summary>Gets or sets whether a value changed by the user is marked.</summary>
        [DefaultValue(false)]
        public bool ShowModified { get { return this.behavior.ShowModified; } set { this.behavior.ShowModified = value; } }

        /// <summary>Gets or sets the name of the model member that the editor shows.</summary>
        [DefaultValue(null)]
        public string UniqueModelMemberIdentifier { get { return this.behavior.UniqueModelMemberIdentifier; } set { this.behavior.UniqueModelMemberIdentifier = value; } }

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
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            this.behavior.OnValueChanged(this.Value);
            this.ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
