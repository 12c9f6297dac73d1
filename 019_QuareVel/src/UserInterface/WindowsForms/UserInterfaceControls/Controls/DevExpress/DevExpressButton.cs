#region Using directives

using System.ComponentModel;
using QuareVel.UserInterface.Controls;

#endregion

namespace QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress
{
    /// <summary>
    /// A button with the active state of this framework: an inactive button is not shown.
    /// </summary>
    [ToolboxItem(true)]
    public class DevExpressButton : global::DevExpress.XtraEditors.SimpleButton, IControl
    {
        #region Fields

        /// <summary>The shared behaviour (a button edits no value, so read-only leaves it usable).</summary>
        private readonly EditorBehavior behavior;

        #endregion

        #region Constructor

        /// <summary>Initializes a new instance of the <see cref="DevExpressButton"/> class.</summary>
        public DevExpressButton()
        {
            this.behavior = new EditorBehavior(this, null);
        }

        #endregion

        #region IControl

        /// <summary>Gets or sets the read-only state (a button edits no value, so it stays usable).</summary>
        [DefaultValue(false)]
        public bool IsReadOnly { get { return this.behavior.IsReadOnly; } set { this.behavior.IsReadOnly = value; } }

        /// <summary>Gets or sets whether the button is shown.</summary>
        [DefaultValue(true)]
        public bool IsActive { get { return this.behavior.IsActive; } set { this.behavior.IsActive = value; } }

        #endregion
    }
}
