/*
 * Navigation contract where each call returns a bool: go back, navigate to a UI module by
 * instance, or by name with constructor arguments, each with a trigger, or to a target with type
 * and parameters.
 */
using System;

using QuareVel.Automaton;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.Infrastructure
{
    public interface INavigationService
    {
        bool GoBack();

        bool Navigate(IProvideUserInterfaceModule userInterfaceModule, Trigger trigger);

        bool Navigate(string userInterfaceModule, Trigger trigger, params object[] constructorArguments);

        bool Navigate(NavigationTarget navigationTarget, Type type, object parameters);
    }
}
