#region Using directives

using System;
using QuareVel.Automaton;
using QuareVel.Infrastructure;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;

#endregion

namespace QuareVel.UserInterface.WindowsForms.UserInterfaceControls
{
    /// <summary>
    /// Navigation between the modules of the main window, handed to the <see cref="UserInterfaceManager"/>.
    /// </summary>
    public class NavigationService : INavigationService
    {
        /// <summary>
        /// Goes back to the module shown before.
        /// </summary>
        /// <returns><c>true</c> if there was one.</returns>
        public bool GoBack()
        {
            return UserInterfaceManager.Instance.GoBack();
        }

        /// <summary>
        /// Opens a module in the main window, started with a trigger.
        /// </summary>
        /// <param name="userInterfaceModule">The module.</param>
        /// <param name="trigger">The trigger.</param>
        /// <returns><c>true</c> if it opened.</returns>
        public bool Navigate(IProvideUserInterfaceModule userInterfaceModule, Trigger trigger)
        {
            return UserInterfaceManager.Instance.Navigate(userInterfaceModule, trigger);
        }

        /// <summary>
        /// Opens the module registered under a name in the main window.
        /// </summary>
        /// <param name="userInterfaceModule">The full name of the module's type.</param>
        /// <param name="trigger">The trigger its start gets.</param>
        /// <param name="constructorArguments">The arguments of its constructor.</param>
        /// <returns><c>true</c> if it opened.</returns>
        public bool Navigate(string userInterfaceModule, Trigger trigger, params object[] constructorArguments)
        {
            return UserInterfaceManager.Instance.Navigate(userInterfaceModule, trigger, constructorArguments);
        }

        /// <summary>
        /// Opens a module of a type in the main window or as a wizard.
        /// </summary>
        /// <param name="navigationTarget">Where it opens.</param>
        /// <param name="type">The type of the module.</param>
        /// <param name="parameters">The parameters its start gets.</param>
        /// <returns><c>true</c> if it opened.</returns>
        public bool Navigate(NavigationTarget navigationTarget, Type type, object parameters)
        {
            return UserInterfaceManager.Instance.Navigate(navigationTarget, type, parameters);
        }
    }
}
