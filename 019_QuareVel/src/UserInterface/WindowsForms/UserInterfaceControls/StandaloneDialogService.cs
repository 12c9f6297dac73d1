#region Using directives

using System.Windows.Forms;

#endregion

namespace QuareVel.UserInterface.WindowsForms.UserInterfaceControls
{
    /// <summary>
    /// The dialogs of a program that has no main window of this framework (the service file
    /// integrator): they are owned by the window that is active.
    /// </summary>
    public class StandaloneDialogService : DialogService
    {
        /// <summary>
        /// Gets the active window.
        /// </summary>
        protected override IWin32Window Owner
        {
            get { return Form.ActiveForm; }
        }
    }
}
