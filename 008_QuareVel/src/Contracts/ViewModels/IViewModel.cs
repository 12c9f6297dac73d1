/*
 * View models receive their startup parameter through Initialize as an untyped object.
 */
namespace QuareVel.Contracts.ViewModels
{
    public interface IViewModel
    {
        void Initialize(object parameter);
    }
}
