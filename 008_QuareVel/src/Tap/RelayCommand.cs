using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Windows.Input;

namespace QuareVel.Tap
{
    /// <summary>
    /// Implementation of a simple <see cref="ICommand"/> which can provide
    /// a guard for execution <see cref="CanExecute"/>.
    /// </summary>
    public class RelayCommand : ICommand
    {
        /// <summary>
        /// Starts false, so the first true result from the predicate raises CanExecuteChanged once.
        /// </summary>
        private bool _currentCanExecute;
        private readonly Predicate<object> _canExecute;
        private readonly Action<object> _executionAction;

        /// <summary>
        /// Implementation of an <see cref="ICommand"/> as a relay command.
        /// </summary>
        /// <param name="executionAction">The Action to execute.</param>
        /// <param name="canExecute">A predicate which specifies whether it can be executed.</param>
        [DebuggerStepThrough]
        public RelayCommand(Action<object> executionAction, Predicate<object> canExecute = null)
        {
            Contract.Requires<ArgumentNullException>(executionAction != null);

            _executionAction = executionAction;
            _canExecute = canExecute;
        }

        /// <summary>
        /// See <see cref="ICommand.CanExecute"/>.
        /// </summary>
        /// <param name="parameter">May set a parameter for the predicate.</param>
        /// <returns>Returns <c>true</c> if executable, else <c>false</c>.</returns>
        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // Without a predicate the command is always executable and never raises
            // CanExecuteChanged.
            if (_canExecute == null)
            {
                return true;
            }

            var canExecute = _canExecute(parameter);
            // Raising only on a change keeps a handler that calls CanExecute again from looping,
            // as long as the predicate gives the same answer.
            if (_currentCanExecute != canExecute)
            {
                _currentCanExecute = canExecute;
                if (_canExecuteChanged != null)
                {
                    _canExecuteChanged(this, EventArgs.Empty);
                }
            }

            return canExecute;
        }

        /// <summary>
        /// See <see cref="ICommand.Execute"/>.
        /// </summary>
        /// <param name="parameter">May set a parameter for the action.</param>
        [DebuggerStepThrough]
        public void Execute(object parameter)
        {
            // CanExecute is not checked here; callers must check it themselves.
            ExecuteAction(parameter);
        }

        [DebuggerStepThrough]
        private void ExecuteAction(object obj)
        {
            try
            {
                _executionAction(obj);
            }
            finally
            {
                // Runs even when the action throws, so commands are requeried after every
                // execution.
                GlobalCommandManager.Requery(this);
            }
        }

        private event EventHandler _canExecuteChanged;

        /// <summary>
        /// The handler hooked to the static requery events (see <see cref="GlobalCommandManager.HookWeakly{TCommand}"/>).
        /// </summary>
        private EventHandler _requerySuggested;

        /// <summary>
        /// See <see cref="ICommand.CanExecuteChanged"/>.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                _canExecuteChanged += value;

                // Only a predicate can change the answer, so only then is the command also hooked
                // (once) to the WPF and global requery events, which raise its handlers.
                if (_canExecute != null && _requerySuggested == null)
                {
                    _requerySuggested = GlobalCommandManager.HookWeakly(this, c => c._canExecuteChanged);
                }
            }
            remove
            {
                _canExecuteChanged -= value;
            }
        }
    }
}
