using System;

namespace QuareVel.UserInterface
{
    /// <summary>
    /// The EventArgs for information to which <see cref="UserInterfaceModule"/> the application changed to.
    /// </summary>
    public class ApplicationComponentModuleChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the currently active <see cref="UserInterfaceModule"/>.
        /// </summary>
        public IApplicationComponentModule Module { get; protected set; }

        /// <summary>
        /// Creates a new instance of the <see cref="ApplicationComponentModuleChangedEventArgs"/> class.
        /// </summary>
        /// <param name="module">The currently active <see cref="UserInterfaceModule"/>.</param>
        public ApplicationComponentModuleChangedEventArgs(IApplicationComponentModule module)
        {
            // The module is stored as passed, with no null check, so handlers should allow for a
            // null module.
            this.Module = module;
        }
    }
}
