using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace QuareVel.Tap
{
    /// <summary>
    /// An TAP command
    /// </summary>
    public class AsyncRelayCommand : ICommand
    {
        /// <summary>
        /// The _current can execute
        /// </summary>
        private bool _currentCanExecute;

        /// <summary>
        /// The _can execute
        /// </summary>
        private readonly Predicate<object> _canExecute;

        /// <summary>
        /// The _TAP execution action
        /// </summary>
        private readonly Func<object, Task> _asyncExecutionAction;

        /// <summary>
        /// Occurs when [completed].
        /// </summary>
        public event EventHandler<EventArgs> Completed;

        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncRelayCommand" /> class.
        /// </summary>
        /// <param name="asyncExecutionAction">The Async Execution Action.</param>
        /// <param name="canExecute">The can execute.</param>
        /// <exception cref="System.ArgumentNullException">asyncExecutionAction != null</exception>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Objekte verwerfen, bevor Bereich verloren geht",
            Justification = "Wird durch GC eingesammelt")]
        [DebuggerStepThrough]
        public AsyncRelayCommand(Func<object, Task> asyncExecutionAction, Predicate<object> canExecute = null)
        {
            // The action is required; a null canExecute means the command can always execute.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(asyncExecutionAction != null);

            _asyncExecutionAction = asyncExecutionAction;
            _canExecute = canExecute;
        }

        #region Implementation of ICommand

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>
        /// true if this command can be executed; otherwise, false.
        /// </returns>
        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // Without a predicate CanExecute is always true and CanExecuteChanged is never raised
            // from here.
            if (_canExecute == null)
                return true;

            bool result = _canExecute(parameter);
            // CanExecuteChanged is raised whenever the result differs from the last call; the
            // stored value starts false, so the first true result raises it.
            if (_currentCanExecute != result)
            {
                _currentCanExecute = result;
                if (_canExecuteChanged != null)
                    _canExecuteChanged(this, EventArgs.Empty);
            }

            return result;
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        [DebuggerStepThrough]
        public async void Execute(object parameter)
        {
            if (_asyncExecutionAction != null)
                try
                {
                    // Execute does not consult CanExecute, and since it is async void the caller
                    // does not wait for the task.
                    await _asyncExecutionAction(parameter);
                }
                finally
                {
                    // Running in finally means requery and Completed happen even when the action
                    // throws; commands are requeried before Completed handlers run.
                    GlobalCommandManager.Requery(this);

                    if (Completed != null)
                        Completed(this, EventArgs.Empty);
                }
        }

        private event EventHandler _canExecuteChanged;

        /// <summary>
        /// The handler hooked to the static requery events (see <see cref="GlobalCommandManager.HookWeakly{TCommand}"/>).
        /// </summary>
        private EventHandler _requerySuggested;

        /// <summary>
        /// In order for CanExecute state to be evaluated and reflected in the UI even when no there is no user control available,
        /// assign a predicate to CanExecute. Hook into the global RequerySuggested event via the GlobalCommandManager.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Only when a predicate exists is the command hooked (once) to both requery events,
            // which raise its handlers.
            add
            {
                _canExecuteChanged += value;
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

        #endregion

        private CancellationTokenSource _cancellationTokenSource;
    }
}
