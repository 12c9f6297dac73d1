#region Using directives

using System;
using System.Windows.Forms;

#endregion

namespace QuareVel.UserInterface.WindowsForms
{
    /// <summary>
    /// Extensions of Windows Forms controls.
    /// </summary>
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs <paramref name="action"/> on the thread of <paramref name="control"/>: at once when
        /// the caller is on that thread (or the control has no handle yet), else through
        /// <see cref="Control.Invoke(Delegate)"/>.
        /// </summary>
        /// <param name="control">The control whose thread runs the action.</param>
        /// <param name="action">The action.</param>
        public static void InvokeIfRequired(this Control control, Action action)
        {
            if (control == null || action == null)
            {
                return;
            }

            if (control.InvokeRequired)
            {
                // A disposed control has no thread left to run on.
                if (!control.IsDisposed)
                {
                    control.Invoke(action);
                }
            }
            else
            {
                action();
            }
        }
    }
}
