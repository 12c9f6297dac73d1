#region Using directives

using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using QuareVel.Automaton.Command;
using QuareVel.UserInterface.Fields;

#endregion

namespace QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress
{
    /// <summary>
    /// What the editors of this namespace share: the active and read-only states, the mandatory
    /// check and the validator, the format of the value, the mark of a value the user changed and
    /// the step in the undo history (<see cref="CommandManager"/>) that each such change of a bound
    /// value adds.
    /// Each editor holds one and hands its editing properties to it.
    /// </summary>
    internal sealed class EditorBehavior
    {
        #region Fields

        /// <summary>
        /// The editor.
        /// </summary>
        private readonly Control editor;

        /// <summary>
        /// Switches the read-only state of the editor.
        /// </summary>
        private readonly Action<bool> applyReadOnly;

        /// <summary>
        /// The font of the editor before a modification was marked.
        /// </summary>
        private Font unmodifiedFont;

        /// <summary>
        /// The value last set by the program (not typed by the user).
        /// </summary>
        private object setValue;

        /// <summary>
        /// The value before the last change.
        /// </summary>
        private object lastValue;

        private bool isActive = true;
        private bool isReadOnly;
        private bool isNavigationOnly;
        private bool isUndoing;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EditorBehavior"/> class.
        /// </summary>
        /// <param name="editor">The editor.</param>
        /// <param name="applyReadOnly">Switches the read-only state of the editor.</param>
        public EditorBehavior(Control editor, Action<bool> applyReadOnly)
        {
            this.editor = editor;
            this.applyReadOnly = applyReadOnly;
            // An inactive editor is hidden once it sits in its layout.
            this.editor.HandleCreated += (s, e) => this.ApplyActive();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether the editor is shown.
        /// </summary>
        public bool IsActive
        {
            get { return this.isActive; }
            set
            {
                this.isActive = value;
                if (this.editor.IsHandleCreated)
                {
                    this.ApplyActive();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the value can't be changed.
        /// </summary>
        public bool IsReadOnly
        {
            get { return this.isReadOnly; }
            set
            {
                this.isReadOnly = value;
                this.applyReadOnly?.Invoke(this.isReadOnly || this.isNavigationOnly);
            }
        }

        /// <summary>
        /// Gets or sets whether the editor only takes the focus on its way, its value can't be changed.
        /// </summary>
        public bool IsNavigationOnly
        {
            get { return this.isNavigationOnly; }
            set
            {
                this.isNavigationOnly = value;
                this.applyReadOnly?.Invoke(this.isReadOnly || this.isNavigationOnly);
            }
        }

        /// <summary>
        /// Gets or sets whether the editor undoes a change (set here or by an <see cref="UndoScope"/>).
        /// </summary>
        public bool IsUndoing
        {
            get { return this.isUndoing || UndoScope.IsUndoing(this.editor); }
            set { this.isUndoing = value; }
        }

        /// <summary>
        /// Gets or sets whether the editor's changes are left out of the undo history.
        /// </summary>
        public bool IsUndoDisabled { get; set; }

        /// <summary>
        /// Gets or sets whether a value must be entered.
        /// </summary>
        public bool IsMandatory { get; set; }

        /// <summary>
        /// Gets or sets the format of the value shown (a .NET format string such as "d").
        /// </summary>
        public string FormatString { get; set; }

        /// <summary>
        /// Gets or sets whether a value changed by the user is marked.
        /// </summary>
        public bool ShowModified { get; set; }

        /// <summary>
        /// Gets or sets the name of the model member that the editor shows.
        /// </summary>
        public string UniqueModelMemberIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the validator of the value.
        /// </summary>
        public ICustomValidator Validator { get; set; }

        /// <summary>
        /// Gets the message of the last validation that failed, or <c>null</c>.
        /// </summary>
        public string ValidationMessage { get; private set; }

        /// <summary>
        /// Gets whether the program is setting the value.
        /// </summary>
        public bool IsValueSetting { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the value through <paramref name="assign"/> as the program's value: the modified mark goes.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="assign">Hands the value to the editor.</param>
        public void SetValue(object value, Action<object> assign)
        {
            this.IsValueSetting = true;
            try
            {
                this.setValue = value;
                assign(value);
            }
            finally
            {
                this.IsValueSetting = false;
            }

            this.MarkModified(false);
        }

        /// <summary>
        /// Called when the value changed: a change by the user is marked when <see cref="ShowModified"/> is on.
        /// </summary>
        /// <param name="value">The value now.</param>
        public void OnValueChanged(object value)
        {
            var oldValue = this.lastValue;
            this.lastValue = value;
            if (!this.IsValueSetting)
            {
                this.MarkModified(this.ShowModified && !Equals(value ?? string.Empty, this.setValue ?? string.Empty));
                if (!this.IsUndoing && !this.IsUndoDisabled && this.editor.ContainsFocus && this.editor.DataBindings.Count > 0)
                {
                    // A change by the user (in the editor that has the focus) of a bound value goes
                    // into the undo history; undoing it sets the value before, which the binding
                    // writes back; the commands whose answer can change with it (those with a
                    // predicate) check again whether they can run.
                    CommandManager.Instance.Add(new ActionCommand(v => { }, v => this.Undo(oldValue)));
                    System.Windows.Input.CommandManager.InvalidateRequerySuggested();
                }
            }
        }

        /// <summary>
        /// Sets <paramref name="value"/> again as the user's value, without a new undo step.
        /// </summary>
        private void Undo(object value)
        {
            using (new UndoScope(this.editor))
            {
                this.editor.GetType().GetProperty("Value").SetValue(this.editor, value);
            }
        }

        /// <summary>
        /// The text of <paramref name="value"/> in <see cref="FormatString"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The text.</returns>
        public string Format(object value)
        {
            var formattable = value as IFormattable;
            if (formattable != null && !string.IsNullOrEmpty(this.FormatString))
            {
                return formattable.ToString(this.FormatString, CultureInfo.CurrentCulture);
            }

            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Checks <paramref name="value"/>: a mandatory editor needs a value, and the validator must accept it.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns><c>true</c> if the value is valid.</returns>
        public bool Validate(object value)
        {
            this.ValidationMessage = null;
            if (this.IsMandatory)
            {
                var mandatory = new MandatoryFieldValidator(value == null ? typeof(object) : value.GetType());
                if (value == null || !mandatory.Validate(value))
                {
                    this.ValidationMessage = mandatory.ErrorText ?? global::QuareVel.Properties.Resources.MandatoryFieldValidator_MandatoryFieldEmpty;
                    return false;
                }
            }

            if (this.Validator != null && !this.Validator.Validate(value))
            {
                this.ValidationMessage = this.Validator.ErrorText;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shows or hides the editor after <see cref="IsActive"/>.
        /// </summary>
        private void ApplyActive()
        {
            if (!this.isActive || !this.editor.Visible)
            {
                DevExpressLayoutHelper.Instance.SetVisible(this.editor, this.isActive);
            }
        }

        /// <summary>
        /// Marks the editor (bold text) as modified, or takes the mark away.
        /// </summary>
        private void MarkModified(bool modified)
        {
            if (modified && this.unmodifiedFont == null)
            {
                this.unmodifiedFont = this.editor.Font;
                this.editor.Font = new Font(this.unmodifiedFont, FontStyle.Bold);
            }
            else if (!modified && this.unmodifiedFont != null)
            {
                this.editor.Font = this.unmodifiedFont;
                this.unmodifiedFont = null;
            }
        }

        #endregion
    }
}
