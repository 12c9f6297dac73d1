/*
 * Disposable MVC view that requests controller actions and supplies UI manager elements. It also
 * registers sub-views, validates, copies UI values into the model, cleans up and switches view
 * mode.
 */
using QuareVel.UserInterface.Controls;
using System;

namespace QuareVel.UserInterface.ModelViewController
{
    public interface IMvcView : IDisposable, ISupportControllerAction, ISupportUserInterfaceManager
    {
        void RegisterSubView(IMvcView subMvcView);

        bool IsViewValid { get; }

        bool ValidateView();

        void CopyUIToModel();

        void CleanUpView();

        ViewModeType ViewMode { get; set; }

        void AddEditableControl(IControl control);

        /// <summary>
        /// A settable Action delegate, so whoever holds the view supplies the discard behaviour.
        /// </summary>
        Action DiscardChanges { get; set; }

        void HandleExternalTrigger(Automaton.Trigger trigger, Automaton.TriggerEventArgs tea);
    }
}
