/*
 * Has the same members as IMvcView, but sub-views register as IView. Neither interface inherits
 * the other, so an IMvcView is not usable where an IView is expected.
 */
using QuareVel.UserInterface.Controls;
using System;

namespace QuareVel.UserInterface.ModelViewController
{
    public interface IView : IDisposable, ISupportControllerAction, ISupportUserInterfaceManager
    {
        void RegisterSubView(IView subView);

        bool IsViewValid { get; }

        bool ValidateView();

        void CopyUIToModel();

        void CleanUpView();

        ViewModeType ViewMode { get; set; }

        void AddEditableControl(IControl control);

        Action DiscardChanges { get; set; }

        void HandleExternalTrigger(Automaton.Trigger trigger, Automaton.TriggerEventArgs tea);
    }
}
