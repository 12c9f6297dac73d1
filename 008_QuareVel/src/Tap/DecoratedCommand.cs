using System;
using System.Drawing;
using System.Windows.Input;

namespace QuareVel.Tap
{
    /// <summary>
    /// A decoraded command
    /// </summary>
    public class DecoratedCommand : ICommand
    {
        /// <summary>
        /// Wraps another command with display data; all command behaviour is delegated to it.
        /// </summary>
        private readonly ICommand _command;

        /// <summary>
        /// Gets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public string Caption { get; private set; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; private set; }

        /// <summary>
        /// Gets the button hint.
        /// </summary>
        /// <value>The button hint.</value>
        public string Hint { get; private set; }

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <value>The image.</value>
        public Bitmap Image { get; private set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="DecoratedCommand" /> class.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="description">The description.</param>
        /// <param name="hint">The hint.</param>
        /// <param name="image">The image.</param>
        /// <param name="command">The command.</param>
        /// <exception cref="System.ArgumentNullException">command != null</exception>
        public DecoratedCommand(string caption, string description,
            string hint, Bitmap image, ICommand command)
        {
            // Only the inner command is required; caption, description, hint and image may be
            // null.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(command != null);

            Caption = caption;
            Description = description;
            Hint = hint;
            // The bitmap reference is kept as passed and this class never disposes it.
            Image = image;
            _command = command;
        }

        #region Implementation of ICommand

        /// <summary>
        /// Delegiert an den dekorierten Befehl.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        public void Execute(object parameter)
        {
            // No CanExecute check is made here; the inner command decides what happens.
            _command.Execute(parameter);
        }

        /// <summary>
        /// Delegiert an den dekorierten Befehl.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>
        ///   <c>true</c> if [can execute] [the specified parameter]; otherwise, <c>false</c>.
        /// </returns>
        public bool CanExecute(object parameter)
        {
            return _command.CanExecute(parameter);
        }

        /// <summary>
        /// Delegiert an den dekorierten Befehl.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Handlers attach to the inner command, so the sender of a raised event is the inner
            // command, not this wrapper.
            add { _command.CanExecuteChanged += value; }
            remove { _command.CanExecuteChanged -= value; }
        }

        #endregion
    }
}
