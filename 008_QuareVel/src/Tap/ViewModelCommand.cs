using System;
using System.Windows.Input;

namespace QuareVel.Tap
{
    /// <summary>
    /// Abstract base class for commands that are defined on the view model.
    /// This class helps to reduce implementation effort when implementing
    /// commands.
    /// </summary>
    public abstract class ViewModelCommand : ICommand
    {
        #region ICommand Members

        /// <summary>
        /// See <see cref="ICommand.Execute"/>.
        /// </summary>
        /// <param name="parameter">The parameter to send to the command.</param>
        public abstract void Execute(object parameter);

        /// <summary>
        /// See <see cref="ICommand.CanExecute"/>.
        /// </summary>
        /// <param name="parameter">If given, it is a value to test, for instance <c>null</c>.</param>
        /// <returns>Returns <c>true</c> if the command is enabled, else <c>false</c>.</returns>
        public abstract bool CanExecute(object parameter);

        /// <summary>
        /// See <see cref="ICommand.CanExecuteChanged"/>.
        /// </summary>
        public abstract event EventHandler CanExecuteChanged;

        #endregion ICommand Members
    }
}
