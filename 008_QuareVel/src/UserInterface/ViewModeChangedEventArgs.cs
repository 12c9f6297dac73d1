using System;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.UserInterface
{
    /// <summary>
    /// The EventArgs for information from which <see cref="ViewModeType"/> the <see cref="ViewModeType"/> to which the application switches.
    /// </summary>
    public class ViewModeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the old or former <see cref="ViewModeType"/>.
        /// </summary>
        public ViewModeType Old { get; protected set; }

        /// <summary>
        /// Gets the current or new <see cref="ViewModeType"/>.
        /// </summary>
        public ViewModeType New { get; protected set; }

        /// <summary>
        /// Creates a new instance of the <see cref="ViewModeChangedEventArgs"/> class.
        /// </summary>
        /// <param name="oldViewMode">The old or former <see cref="ViewModeType"/>.</param>
        /// <param name="newViewMode">The currently active <see cref="ViewModeType"/>.</param>
        public ViewModeChangedEventArgs(ViewModeType oldViewMode, ViewModeType newViewMode)
        {
            // The values are stored as given. Old and New can be equal, because nothing compares
            // them.
            this.Old = oldViewMode;
            this.New = newViewMode;
        }
    }
}
