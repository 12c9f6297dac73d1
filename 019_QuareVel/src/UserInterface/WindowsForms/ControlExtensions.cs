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

        /// <summary>
        /// Whether <paramref name="buttons"/> hold the left mouse button.
        /// </summary>
        /// <param name="buttons">The buttons of a mouse event.</param>
        /// <returns><c>true</c> if the left button is pressed.</returns>
        public static bool IsLeft(this MouseButtons buttons)
        {
            return (buttons & MouseButtons.Left) == MouseButtons.Left;
        }

        /// <summary>
        /// Whether <paramref name="buttons"/> hold the right mouse button.
        /// </summary>
        /// <param name="buttons">The buttons of a mouse event.</param>
        /// <returns><c>true</c> if the right button is pressed.</returns>
        public static bool IsRight(this MouseButtons buttons)
        {
            return (buttons & MouseButtons.Right) == MouseButtons.Right;
        }
    }
}
