/*
 * A view exposes, read-only, the IViewModel it works with.
 */
using QuareVel.Contracts.ViewModels;

namespace QuareVel.Contracts.Views
{
    public interface IView
    {
        IViewModel ViewModel { get; }
    }
}
