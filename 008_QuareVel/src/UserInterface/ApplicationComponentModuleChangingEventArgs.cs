using System.ComponentModel;

namespace QuareVel.UserInterface
{
    /// <summary>
    /// The EventArgs for information to which <see cref="UserInterfaceModule"/> the application should change to (and must). Normally, returning true is leaves to
    /// the navigation process.
    /// </summary>
    public class ApplicationComponentModuleChangingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Gets the currently active <see cref="UserInterfaceModule"/>.
        /// </summary>
        public IApplicationComponentModule Old { get; protected set; }

        /// <summary>
        /// Gets the <see cref="UserInterfaceModule"/> that is about to be the next active module. Returning true from an event handler discards the currently active module.
        /// </summary>
        public IApplicationComponentModule New { get; protected set; }

        /// <summary>
        /// Creates a new instance of the <see cref="ApplicationComponentModuleChangingEventArgs"/> class.
        /// </summary>
        /// <param name="oldApplicationComponentModule">The currently active <see cref="UserInterfaceModule"/>.</param>
        /// <param name="newApplicationCompnentModule">The <see cref="UserInterfaceModule"/> that is about to be the next active module. Returning true from an event handler discards the currently active module.</param>
        public ApplicationComponentModuleChangingEventArgs(IApplicationComponentModule oldApplicationComponentModule, IApplicationComponentModule newApplicationCompnentModule)
        {
            // This class derives from CancelEventArgs. A handler stops the change by setting
            // Cancel to true, not by returning a value.
            this.Old = oldApplicationComponentModule;
            // Either module may be null, because neither argument is checked. Old and New may also
            // be the same instance.
            this.New = newApplicationCompnentModule;
        }
    }
}
