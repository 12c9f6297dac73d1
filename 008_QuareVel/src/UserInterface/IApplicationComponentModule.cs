/*
 * Contract for an application module identified by a Guid. It carries localizable name, shortcut
 * and description texts, an MVC view as its content and an untyped image, and it is started with
 * trigger event arguments.
 */
using QuareVel.Automaton;
using QuareVel.UserInterface.ModelViewController;
using System;
using System.ComponentModel;

namespace QuareVel.UserInterface
{
    public interface IApplicationComponentModule
    {
        Guid Id { get; }

        [Localizable(true)]
        string Name { get; }
        
        [Localizable(true)]
        string ShortcutName { get; }

        [Localizable(true)]
        string Description { get; }
       
        IMvcView ContentControl { get; }
        object Image { get; }

        void Start(TriggerEventArgs triggerEventArgs);
        bool Suspend();
        bool AreModificationsHandled();
        /// <summary>
        /// Access is checked per Automaton Trigger, as in IController.IsAccessGranted.
        /// </summary>
        bool IsAccessGranted(Trigger trigger);
    }
}
