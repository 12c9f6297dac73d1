/*
 * Navigation destinations: the main screen or a new wizard.
 */
using System.Windows;

namespace QuareVel.Infrastructure
{
    public enum NavigationTarget
    {
        MainScreen,
        NewWizard
    }
}
