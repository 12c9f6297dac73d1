using System;

namespace QuareVel.Automaton.Command
{
    /// <summary>
    /// Keeps the command history behind Undo and Reset. Execute runs a command and records it for
    /// undo. Add records a command that cannot be undone. SetSaved marks the current point, and
    /// IsUnsaved reports whether anything changed since then.
    /// </summary>
    public interface ICommandManager
    {
        #region Interface

        /// <summary>
        /// Indicates if a command can be undone
        /// </summary>
        /// <value><c>true</c> if this instance can undo; otherwise, <c>false</c>.</value>
        bool CanUndo { get; }

        /// <summary>
        /// Flag if undo is enabled or disabled
        /// </summary>
        /// <value>
        ///   <c>true</c> if undo is enabled; otherwise, <c>false</c>.
        /// </value>
        bool IsUndoEnabled { get; set; }

        /// <summary>
        /// Flag if revert is enabled or disbaled
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is revert enabled; otherwise, <c>false</c>.
        /// </value>
        bool IsRevertEnabled { get; set; }

        /// <summary>
        /// Flag if there are unsaved changes
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has unsaved data; otherwise, <c>false</c>.
        /// </value>
        bool IsUnsaved { get; }

        /// <summary>
        /// Event fired when an operation is performed.
        /// </summary>
        event EventHandler OperationPerformed;

        /// <summary>
        /// Adds a non undoable command
        /// </summary>
        /// <param name="command">The command.</param>
        void Add(ICommand command);

        /// <summary>
        /// Executes the command and adds it to the list of possible commands to undo
        /// </summary>
        /// <param name="command">The command.</param>
        void Execute(ICommand command);

        /// <summary>
        /// Undo the last command added
        /// </summary>
        void Undo();

        /// <summary>
        /// Undo all commands that have been executed.
        /// </summary>
        void Reset();

        /// <summary>
        /// Mark the current state as saved
        /// </summary>
        void SetSaved();

        #endregion
    }
}
