using System;
using System.Diagnostics.Contracts;
using System.Windows.Input;

namespace QuareVel.Tap
{
    /// <summary>
    /// This class is a predefined version of <see cref="ICommand"/> which supports
    /// additional enabled checks and parameter providers (a delegate that dynamically
    /// creates a parameter object).
    /// </summary>
    public class UiCommand : ICommand
    {
        private bool _canExecute;

        /// <summary>
        /// Implements a guarded and parametrized and enabled command..
        /// </summary>
        /// <param name="command">The command to execute when invoking <see cref="Execute"/>.</param>
        /// <param name="parameterProvider">The parameter provider which provides the parameter for Command.Execute(obj)</param>
        /// <param name="guard">An additional guard to allow executing the command (can be null)</param>
        /// <param name="isAlwaysEnabled">
        /// Indicates whether Execute can be invoked regardless of <see cref="Guard"/> being true or false (see also <see cref="IsEnabled"/>).
        /// <example>
        /// Sometimes a condition (such as a logged in user) requires a command to be disabled 
        /// while the actual UI triggering the action need to be visible (not disabled for instance).
        /// </example>
        /// </param>
        /// <param name="commandName">The name of the command (test name). This is used by <see cref="ToString"/>.</param>
        public UiCommand(ICommand command, Func<object> parameterProvider, Func<bool> guard = null,
            string commandName = null, bool isAlwaysEnabled = false)
        {
            // Only command is required; parameterProvider and guard may be null and are checked at
            // each use.
            Contract.Requires<ArgumentNullException>(command != null);

            Command = command;
            ParameterProvider = parameterProvider;

            Guard = guard;
            CommandName = commandName;
            IsAlwaysEnabled = isAlwaysEnabled;

            _canExecute = true;
        }

        /// <summary>
        /// Delegate that provides parameter objects to be passed to the command execution (<see cref="Command"/>).
        /// </summary>
        public Func<object> ParameterProvider { get; private set; }

        /// <summary>
        /// An optional additional guard to allow command execution.
        /// </summary>
        public Func<bool> Guard { get; private set; }

        /// <summary>
        /// Instance of the command that is invoked by this command.
        /// </summary>
        public ICommand Command { get; private set; }

        /// <summary>
        /// Name of the command (used by <see cref="ToString"/>).
        /// </summary>
        public string CommandName { get; private set; }

        /// <summary>
        /// Flag to indicate whether the command <see cref="Execute"/>
        /// can be invoked regardless of <see cref="Guard"/> being true (the default)
        /// or false.
        /// <example>
        /// Might be used to direct UI interaction (button click) while executing a command might have less
        /// restrictive requirements (being logged in is sufficient while the button is disabled due to lack
        /// of access levels).
        /// </example>
        /// </summary>
        public bool IsAlwaysEnabled { get; set; }

        /// <summary>
        /// Updates the enabled status if <see cref="Guard"/> or <see cref="Command"/> enabled status has changed.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Determines whether this command can be enabled (i.e. active state)
        /// or disabled when used by a UI element such as a button.
        /// </summary>
        /// <param name="obj">[not supported]</param>
        /// <returns>Returns true if the command can be invoked (aka enabled).</returns>
        /// <remarks>Parameter as stated on <see cref="ICommand.CanExecute"/></remarks>
        public bool IsEnabled(object obj = null)
        {
            // IsAlwaysEnabled is read only here. Execute goes through CanExecute, so Guard and the
            // wrapped command still decide whether it runs.
            if (IsAlwaysEnabled)
            {
                return true;
            }

            return CanExecute();
        }

        /// <summary>
        /// Method that determines whether the command is invokable (aka in enabled state).
        /// </summary>
        /// <param name="obj">[not supported]</param>
        /// <returns>Returns true to indicate invokability - false otherwise.</returns>
        /// <remarks>Parameter as stated on <see cref="ICommand.CanExecute"/></remarks>
        public bool CanExecute(object obj = null)
        {
            // The obj argument is ignored. The wrapped command only ever sees null or the result
            // of ParameterProvider.
            var canExecute = false;

            // A false guard returns false at once, without asking the wrapped command or calling
            // the parameter provider.
            if (Guard != null)
            {
                canExecute = Guard();

                if (canExecute == false)
                {
                    if (_canExecute != canExecute)
                    {
                        _canExecute = canExecute;

                        if (CanExecuteChanged != null)
                        {
                            CanExecuteChanged(this, EventArgs.Empty);
                        }
                    }

                    return _canExecute;
                }
            }

            // The provider runs on every CanExecute call and again in Execute. It may therefore
            // run twice per execution and should give the same value each time without side
            // effects.
            if (ParameterProvider != null)
            {
                var parameters = ParameterProvider();

                canExecute = Command.CanExecute(parameters);

                if (_canExecute != canExecute)
                {
                    _canExecute = canExecute;

                    if (CanExecuteChanged != null)
                    {
                        CanExecuteChanged(this, EventArgs.Empty);
                    }
                }

                return _canExecute;
            }

            canExecute = Command.CanExecute(null);
            if (_canExecute != canExecute)
            {
                _canExecute = canExecute;

                if (CanExecuteChanged != null)
                {
                    CanExecuteChanged(this, EventArgs.Empty);
                }
            }

            return _canExecute;
        }

        /// <summary>
        /// Executes the provided command (using parameters if provided by <see cref="ParameterProvider"/>).
        /// </summary>
        /// <param name="obj">The parameter to provide to the UnderlyingCommand [not supported - use <see cref="ParameterProvider"/>]</param>
        public void Execute(object obj = null)
        {
            // Returns silently when not executable, so callers get no signal that nothing ran.
            // CanExecute is evaluated again here even if the UI has just done so.
            if (Command == null || !CanExecute())
            {
                return;
            }

            if (ParameterProvider != null)
            {
                // A fresh value is fetched instead of reusing the one CanExecute obtained, so the
                // command receives the latest result of the provider.
                var parameters = ParameterProvider();

                Command.Execute(parameters);
            }
            else
            {
                Command.Execute(null);
            }
        }

        /// <summary>
        /// Factory method to create a UI-command (stateful wrapper for <see cref="ICommand"/>).
        /// </summary>
        /// <param name="command">The command to be invoked by <see cref="Execute"/>.</param>
        /// <param name="parameterProvider">A delegate which provides the parameter object which is passed to the <see cref="Command"/>.</param>
        /// <param name="guard">An optional function which determines whether this command can be invoked.</param>
        /// <param name="commandText">The name of the command.</param>
        /// <param name="isAlwaysEnabled">
        /// Indicates whether Execute can be invoked regardless of <see cref="Guard"/> being true or false (see also <see cref="IsEnabled"/>).
        /// <example>
        /// Sometimes a condition (such as a logged in user) requires a command to be disabled 
        /// while the actual UI triggering the action need to be visible (not disabled for instance).
        /// </example>
        /// </param>
        /// <returns>Returns an instance of a UI-command.</returns>
        public static UiCommand Create(ICommand command, Func<object> parameterProvider = null,
            Func<bool> guard = null, string commandText = null, bool isAlwaysEnabled = false)
        {
            // commandText becomes CommandName. Unlike the constructor, parameterProvider may be
            // omitted here and defaults to null.
            return new UiCommand(command, parameterProvider, guard, commandText, isAlwaysEnabled);
        }
    }
}
