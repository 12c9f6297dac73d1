using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.Singleton;

namespace QuareVel.Automaton.Command
{
    /// <summary>
    /// The undo history of the application. Every command executed or added is recorded; the last
    /// one can be undone while it is an <see cref="IUndoableCommand"/>. The history is unsaved while
    /// its last command differs from the one it had at the last SetSaved.
    /// </summary>
    public class CommandManager : ICommandManager
    {
        /// <summary>
        /// Gets the one instance, created by Singleton&lt;T&gt; through the private constructor.
        /// </summary>
        public static CommandManager Instance
        {
            get { return Singleton<CommandManager>.Instance; }
        }

        private readonly List<ICommand> history = new List<ICommand>();

        /// <summary>
        /// The last command of the history when it was marked saved, or null.
        /// </summary>
        private ICommand lastSavedCommand;

        private CommandManager()
        {
            IsUndoEnabled = true;
            IsRevertEnabled = true;
        }

        #region ICommandManager

        public bool CanUndo
        {
            get { return this.history.LastOrDefault() is IUndoableCommand; }
        }

        public bool IsUndoEnabled { get; set; }

        public bool IsRevertEnabled { get; set; }

        public bool IsUnsaved
        {
            get { return this.history.LastOrDefault() != this.lastSavedCommand; }
        }

        public event EventHandler OperationPerformed;

        public void Add(ICommand command)
        {
            this.history.Add(command);
            OnOperationPerformed();
        }

        public void Execute(ICommand command)
        {
            command.Execute(command.TriggerEventArgs != null ? command.TriggerEventArgs.TriggerContext : null);
            this.Add(command);
        }

        public void Undo()
        {
            if (!this.CanUndo)
            {
                return;
            }

            var command = (IUndoableCommand)this.history.Last();
            this.history.RemoveAt(this.history.Count - 1);
            command.Undo();
            OnOperationPerformed();
        }

        /// <summary>
        /// Forgets the whole history, which leaves nothing to undo and nothing unsaved.
        /// </summary>
        public void Reset()
        {
            this.history.Clear();
            this.lastSavedCommand = null;
            OnOperationPerformed();
        }

        public void SetSaved()
        {
            this.lastSavedCommand = this.history.LastOrDefault();
        }

        #endregion

        private void OnOperationPerformed()
        {
            this.OperationPerformed?.Invoke(this, EventArgs.Empty);
        }
    }
}
