using System;
using System.Diagnostics.Contracts;

namespace QuareVel.Automaton.Command
{
    /// <summary>
    ///     Command to enable the execution of simple methods with client notification.
    /// </summary>
    public class ActionCommand : CommandBase, IUndoableCommand
    {
        /// <summary>
        ///     Field that stores the execution action.
        /// </summary>
        private readonly Action<object> _executeAction;

        /// <summary>
        ///     Field that stores the undo action.
        /// </summary>
        private readonly Action<object> _undoAction;

        /// <summary>
        ///     This field stores the paramter to undo an action.
        /// </summary>
        private object _parameter;

        /// <summary>
        ///     Initializes a new instance of the ActionCommand class.
        /// </summary>
        /// <param name="executeAction">
        ///     The execute action.
        /// </param>
        public ActionCommand(Action<object> executeAction)
        {
            Contract.Requires<ArgumentNullException>(executeAction != null);

            // The name carries the execute delegate's method name, so commands built from
            // different methods differ by Name.
            Name = $"ActionCommand {executeAction.Method.Name}";
            _executeAction = executeAction;
        }

        /// <summary>
        ///     Initializes a new instance of the ActionCommand class.
        /// </summary>
        /// <param name="executeAction">
        ///     The execute action.
        /// </param>
        /// <param name="undoAction">
        ///     The undo action.
        /// </param>
        public ActionCommand(Action<object> executeAction, Action<object> undoAction)
            : this(executeAction)
        {
            Contract.Requires<ArgumentNullException>(undoAction != null);

            _undoAction = undoAction;
        }

        /// <summary>
        ///     Executes this instance.
        /// </summary>
        /// <exception cref="System.NotSupportedException">
        ///     Execution without a parameter is not supported.
        /// </exception>
        public override void Execute()
        {
            // Always throws; callers must use Execute(object), which this class overrides so it no
            // longer routes here.
            throw new NotSupportedException();
        }

        /// <summary>
        ///     Executes this instance.
        /// </summary>
        /// <param name="obj">An object that stores the actual parameter.</param>
        public override void Execute(object obj)
        {
            // Stored before the action runs so Undo gets the same argument, even when the action
            // throws.
            _parameter = obj;

            if (_executeAction != null)
            {
                _executeAction(obj);
            }
        }

        /// <summary>
        ///     Cancels last execution.
        /// </summary>
        public void Undo()
        {
            // With the one-argument constructor there is no undo action and Undo does nothing;
            // Undo before any Execute passes null.
            if (_undoAction != null)
            {
                _undoAction(_parameter);
            }
        }
    }
}
