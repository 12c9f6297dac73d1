// Stand-in for System.Windows.Input.CommandManager of WPF's PresentationCore (not available under
// Mono): holds the RequerySuggested handlers and raises them when a requery is asked for.
using System;

namespace System.Windows.Input
{
    /// <summary>
    /// Tells commands to check again whether they can execute.
    /// </summary>
    public static class CommandManager
    {
        private static EventHandler requerySuggested;

        /// <summary>
        /// Raised when the commands should check again whether they can execute.
        /// </summary>
        public static event EventHandler RequerySuggested
        {
            add { requerySuggested += value; }
            remove { requerySuggested -= value; }
        }

        /// <summary>
        /// Raises <see cref="RequerySuggested"/>.
        /// </summary>
        public static void InvalidateRequerySuggested()
        {
            requerySuggested?.Invoke(null, EventArgs.Empty);
        }
    }
}
