/*
 * Navigation contract over a settable frame of type T, moving to a page given by Type, by type
 * name or by IView generic, optionally with a parameter.
 */
using System;

using QuareVel.Contracts.Views;

namespace QuareVel.Contracts.Services
{
    public interface INavigationService<T>
    {
        T Frame { get; set; }

        void Navigate(Type type);

        void Navigate(Type type, object parameter);

        void Navigate(string type);

        void Navigate(string type, object parameter);

        /// <summary>
        /// The parameter defaults to null.
        /// </summary>
        void Navigate<TView>(object parameter = null) where TView : IView;

        void GoBack();
    }
}
