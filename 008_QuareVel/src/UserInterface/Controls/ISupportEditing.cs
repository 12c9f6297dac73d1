using System.ComponentModel;

namespace QuareVel.UserInterface.Controls
{
     /// <summary>
    /// Defines a Control that supports editing
    /// </summary>
    public interface ISupportEditing : IControl
    {
        /// <summary>Gets or sets value of the control.</summary>
        /// <value>Value of the control.</value>
        [Category("Data")]
        [Description("Defines the value of a field")]
        [Localizable(false)]
        [DefaultValue(null)]
        [Browsable(true)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        object Value { get; set; }
        
        /// <summary>
        /// Gets a value indicating whether [is value setting].
        /// </summary>
        /// <value>
        /// <c>true</c> if [is value setting]; otherwise, <c>false</c>.
        /// </value>
        [Localizable(false)]
        [DefaultValue(false)]
        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        bool IsValueSetting { get; }
    }
}
