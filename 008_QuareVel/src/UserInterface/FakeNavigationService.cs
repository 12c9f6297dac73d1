/*
 * Answers every navigation request with success without changing any view, so callers always
 * continue as if navigation had happened.
 */
using System;
using QuareVel.Automaton;
using QuareVel.Infrastructure;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.UserInterface
{
    public class FakeNavigationService : INavigationService
    {
        /// <summary>
        /// Reports success even when there is no previous view to return to.
        /// </summary>
        public bool GoBack()
        {
            return true;
        }


        public bool Navigate(IProvideUserInterfaceModule userInterfaceModule, Trigger trigger)
        {
            return true;
        }

        public bool Navigate(string userInterfaceModule, Trigger trigger, params object[] constructorArguments)
        {
            return true;
        }

        public bool Navigate(NavigationTarget navigationTarget, Type type, object parameters)
        {
            return true;
        }
    }
}
