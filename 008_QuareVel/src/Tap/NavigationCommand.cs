/*
 * Wraps navigation as a WPF command: executing it asks the assigned navigation service to go to a
 * target for a module type, passing along its parameter set. It can execute only when a navigation
 * service is set, no navigation is running and the optional guard agrees. During Execute the
 * command turns itself off, which raises CanExecuteChanged, and it turns itself back on in a
 * finally block even if navigation throws. A copy constructor clones another command's settings
 * and merges in extra parameters.
 */
using System;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Input;
using QuareVel.Infrastructure;

namespace QuareVel.Tap
{
    /// <summary>
    /// A command that is used to navigate to another page of the modules ui. 
    /// </summary>
    public class NavigationCommand : ICommand
    {
        private readonly Type _moduleType;
        private readonly NavigationTarget _navigationTarget;

        private bool _canExecute;

        /// <summary>
        /// Passes null description and hint, which the full constructor turns into empty strings.
        /// </summary>
        public NavigationCommand(NavigationTarget navigationTarget, string name, Bitmap image, Type moduleType)
            : this(navigationTarget, name, null, null, image, moduleType)
        {
        }

        public NavigationCommand(NavigationTarget navigationTarget, string name, string description, string hint,
                                 Bitmap image, Type moduleType)
        {
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(name));
            Contract.Requires<ArgumentNullException>(image != null);
            Contract.Requires<ArgumentNullException>(moduleType != null);

            Name = name;
            Description = description ?? string.Empty;
            Hint = hint ?? string.Empty;
            Image = image;
            _moduleType = moduleType;
            _navigationTarget = navigationTarget;

            _canExecute = true;

            Parameters = new CommandParameterSet();
        }

        /// <summary>
        /// Copies the source's target, texts, image and module type, then starts from a copy of its
        /// parameters and adds the new ones. AddRange uses Dictionary.Add, so a name already in the
        /// source set throws ArgumentException.
        /// </summary>
        public NavigationCommand(NavigationCommand sourceCommand, CommandParameterSet parameters)
            :this(sourceCommand._navigationTarget,
                sourceCommand.Name,
                sourceCommand.Description,
                sourceCommand.Hint,
                sourceCommand.Image,
                sourceCommand._moduleType)
        {
            Parameters = new CommandParameterSet(sourceCommand.Parameters);
            Parameters.AddRange(parameters);
        }
        
        public string Name { get; private set; }

        public string Description { get; private set; }

        public string Hint { get; private set; }

        public Bitmap Image { get; private set; }

        public INavigationService NavigationService { get; set; }

        /// <summary>
        /// Gets or sets a function which determines whether navigation to this page is allowed.
        /// </summary>
        public Func<bool> NavigationGuard { get; set; }

        /// <summary>
        /// Gets a set of named parameters which are forwarded to the page navigated to.
        /// </summary>
        public CommandParameterSet Parameters { get; private set; }

        /// <summary>
        /// Setting this always raises CanExecuteChanged, even when the value does not change.
        /// </summary>
        protected bool CanExecuteState
        {
            get { return _canExecute; }
            set
            {
                _canExecute = value;

                if (CanExecuteChanged != null)
                {
                    CanExecuteChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// This is a public field, not an event, and it is raised only after Navigate returns
        /// without throwing.
        /// </summary>
        public EventHandler NavigationCompleted;

        public void Execute(object parameter)
        {
            try
            {
                CanExecuteState = false;

                // Regular navigation command
                NavigationService.Navigate(_navigationTarget, _moduleType, Parameters);

                if (NavigationCompleted != null)
                {
                    NavigationCompleted(this, EventArgs.Empty);
                }
            }
            finally
            {
                CanExecuteState = true;

                GlobalCommandManager.Requery(this);
            }
        }

        public bool CanExecute(object parameter)
        {
            // The guard is called only when a service is set and no navigation is running. For
            // example, with a service set and a guard returning false, the result is false; with
            // no guard it is true.
            return NavigationService != null && (CanExecuteState && (NavigationGuard == null || NavigationGuard()));
        }

        public event EventHandler CanExecuteChanged;
    }
}
