/*
 * Shows a splash screen of a given type, updates its text and closes it.
 */
using System;

namespace QuareVel.Infrastructure
{
    public interface IProvideSplashScreenCommunication
    {
        void ShowSplashScreen(Type type);

        void UpdateSplashScreen(string text);

        void CloseSplashScreen();
    }
}
