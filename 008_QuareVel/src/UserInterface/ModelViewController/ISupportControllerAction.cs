/*
 * Lets an object request controller actions through RequestControllerAction, with two events,
 * requesting and requested, that carry TriggerEventArgs.
 */
using QuareVel.Automaton;
using System;

namespace QuareVel.UserInterface.ModelViewController
{
    public interface ISupportControllerAction
    {
        event EventHandler<TriggerEventArgs> ControllerActionRequesting;

        event EventHandler<TriggerEventArgs> ControllerActionRequested;

        void RequestControllerAction(object sender, TriggerEventArgs e);
    }
}
