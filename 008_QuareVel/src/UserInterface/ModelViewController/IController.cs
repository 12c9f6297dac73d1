/*
 * Disposable controller contract that owns a model and a reference-type view implementing
 * IMvcView. It reacts to actions a view requests via TriggerEventArgs and checks access per
 * Trigger, with every argument marked NotNull.
 */
using QuareVel.Automaton;
using QuareVel.Localization;
using System;


namespace QuareVel.UserInterface.ModelViewController
{
    public interface IController<TModel, TView> : IDisposable where TModel : class where TView : class, IMvcView
    {
        TModel Model { get; }
        TView View { get; }
        void OnViewRequestsControllerAction([NotNull]object sender, [NotNull]TriggerEventArgs triggerEventArgs);
        bool IsAccessGranted([NotNull]Trigger trigger);
    }
}
