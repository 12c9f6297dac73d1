using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace QuareVel.Tap
{
    /// <summary>
    /// Enables global command triggers
    /// </summary>
    public static class GlobalCommandManager
    {
        /// <summary>
        /// Occurs when [requery suggested].
        /// </summary>
        public static EventHandler RequerySuggested;

        private static readonly Dictionary<ICommand, Action<bool>> RegisteredCommands =
            new Dictionary<ICommand, Action<bool>>();

        /// <summary>
        /// Requeries the specified sender.
        /// </summary>
        /// <param name="sender">The sender.</param>
        public static void Requery(object sender)
        {
            // Handlers run synchronously on the calling thread with the given sender; nothing
            // happens when none are attached.
            if (RequerySuggested != null)
                RequerySuggested(sender, EventArgs.Empty);
        }
    }
}
