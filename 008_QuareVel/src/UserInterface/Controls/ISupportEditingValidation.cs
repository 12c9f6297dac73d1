using System;
using System.ComponentModel;
using QuareVel.UserInterface.Fields;

namespace QuareVel.UserInterface.Controls
{
    /// <summary>
    /// Modifies the value behavior of the basic <see cref="ISupportEditing"/> contract to support format and validations according the format string.
    /// </summary>
    public interface ISupportEditingValidation : ISupportEditing
    {
        /// <summary>
        /// Gets or sets the format string according to MSDN format string definition http://msdn.microsoft.com/en-us/library/26etazsy.aspx
        /// </summary>
        /// <value>The format string.</value>
        [Category("Appearance")]
        [Description("Defines if the field shall be formatted with this format string.")]
        [Localizable(false)]
        [Browsable(true)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [DefaultValue(null)]
        string FormatString { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ISupportEditingValidation"/> is mandatory.
        /// </summary>
        /// <value><c>true</c> if mandatory; otherwise, <c>false</c>.</value>
        [Category("Appearance")]
        [Description("Defines if the field must be entered.")]
        [Localizable(false)]
        [DefaultValue(false)]
        [Browsable(true)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        bool IsMandatory { get; set; }

        /// <summary>Gets the validation message of the current editing value.</summary>
        /// <value>Validation message of the current value.</value>
        [Description("The validation result of editing value")]
        [Localizable(true)]
        [Browsable(true)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        string ValidationMessage { get; }

        /// <summary>
        /// Gets or sets the <see cref="ICustomValidator"/> assigned to this <see cref="ISupportEditingValidation"/>.
        /// </summary>
        /// <value>The validator.</value>
        [Description("Defines if the validator.")]
        [Localizable(false)]
        [DefaultValue(null)]
        [Browsable(true)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        ICustomValidator Validator { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is in valid state.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        [DefaultValue(true)]
        bool CausesValidation { get; set; }

        /// <summary>
        /// Validates the editing value.
        /// </summary>
        /// <returns></returns>
        bool Validate();

        /// <summary>
        /// A control is being validated.
        /// </summary>
        event CancelEventHandler Validating;

        /// <summary>
        /// A control has been validated.
        /// </summary>
        event EventHandler Validated;
    }
}
