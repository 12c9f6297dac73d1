using System.ComponentModel;

namespace QuareVel.UserInterface.Controls
{
    /// <summary>
    /// Defines contract for a control that eventually redefines System.Windows.Forms.Control
    /// </summary>
    public interface IControl
    {
        /// <summary>Gets or sets whether the end-user can modify the editor's value.</summary>
        /// <value>True if the editor can be changed by end-users; otherwise, false.</value>
        [Category("Behavior")]
        [Description("Gets or sets a value specifying whether the editor's value can be changed by end-users.")]
        [Localizable(false)]
        [DefaultValue(false)]
        [Browsable(true)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        bool IsReadOnly { get; set; }

        /// <summary>Gets or sets whether the control is active.</summary>
        /// <value>True if the editor is active; otherwise, false.</value>
        [Category("Behavior")]
        [Description("Defines if the field is active and will be displayed")]
        [Localizable(false)]
        [DefaultValue(true)]
        [Browsable(true)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        bool IsActive { get; set; }
    }
}
