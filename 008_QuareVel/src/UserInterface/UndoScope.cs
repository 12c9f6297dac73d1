#region Using directives

using System;
using System.Collections.Generic;

#endregion

namespace QuareVel.UserInterface
{
    /// <summary>
    /// This scope is used by controls to indicate that they are currently in an undo scope.
    /// </summary>
    public class UndoScope : IDisposable
    {
        /// <summary>
        /// Opens an undo scope for the given control.
        /// </summary>
        /// <param name="control">The control that is undoing.</param>
        public UndoScope(object control)
        {
            // Use the scope in a using block so that Dispose removes the control again. The list
            // is static and shared by every scope.
            this.control = control;
            // The list keeps duplicates. Nested scopes for one control add it twice, and each
            // Dispose removes a single entry, so IsUndoing stays true until the outermost scope is
            // disposed.
            controls.Add(control);
        }

        /// <summary>
        /// Returns whether the given control is currently in an undo scope.
        /// </summary>
        /// <param name="control">The control in question.</param>
        /// <returns>True if the control is undoing, false otherwise.</returns>
        public static bool IsUndoing(object control)
        {
            // Matching uses Equals.
            return controls.Contains(control);
        }

        /// <summary>
        /// Closes the undo scope of the control.
        /// </summary>
        public void Dispose()
        {
            controls.Remove(control);
        }

        #region Fields

        private static readonly List<object> controls = new List<object>();
        private readonly object control;

        #endregion
    }
}
