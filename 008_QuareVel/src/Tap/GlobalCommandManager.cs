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

        /// <summary>
        /// Hooks the command to the WPF and global requery events through a handler that holds it
        /// only weakly: each requery raises the handlers that <paramref name="canExecuteChanged"/>
        /// reads from the command, so those events keep neither the command nor the controls
        /// following it alive, and the handler unhooks itself once the command is gone.
        /// </summary>
        /// <returns>The handler hooked to the requery events.</returns>
        public static EventHandler HookWeakly<TCommand>(TCommand command, Func<TCommand, EventHandler> canExecuteChanged) where TCommand : class
        {
            var reference = new WeakReference<TCommand>(command);
            EventHandler handler = null;
            handler = (s, e) =>
            {
                TCommand target;
                if (reference.TryGetTarget(out target))
                {
                    canExecuteChanged(target)?.Invoke(s, e);
                }
                else
                {
                    CommandManager.RequerySuggested -= handler;
                    RequerySuggested -= handler;
                }
            };
            CommandManager.RequerySuggested += handler;
            RequerySuggested += handler;
            return handler;
        }
    }
}
