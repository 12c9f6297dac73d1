#region Using directives

using System;
using QuareVel.Automaton;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.UserInterface.WindowsForms.ModelViewController;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;

#endregion

namespace QuareVel.UserInterface
{
    /// <summary>
    /// The base of the model-view-controller modules: a module names itself, and shows the view
    /// of its controller in the main window when it is started with a trigger.
    /// </summary>
    /// <typeparam name="TModel">The type of the model.</typeparam>
    /// <typeparam name="TView">The type of the view.</typeparam>
    public class ApplicationComponentModuleBase<TModel, TView> : IApplicationComponentModule
        where TModel : class
        where TView : class, IMvcView
    {
        #region Properties

        /// <summary>
        /// Gets or sets the id of the module.
        /// </summary>
        public Guid Id { get; protected set; }

        /// <summary>
        /// Gets or sets the name of the module.
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// Gets or sets the short name of the module.
        /// </summary>
        public string ShortcutName { get; protected set; }

        /// <summary>
        /// Gets or sets the description of the module.
        /// </summary>
        public string Description { get; protected set; }

        /// <summary>
        /// Gets or sets the image of the module.
        /// </summary>
        public object Image { get; protected set; }

        /// <summary>
        /// Gets or sets the controller of the module.
        /// </summary>
        public Controller<TModel, TView> Controller { get; protected set; }

        /// <summary>
        /// Gets the view of the controller.
        /// </summary>
        public IMvcView ContentControl
        {
            get { return this.Controller != null ? this.Controller.View : null; }
        }

        #endregion

        #region IApplicationComponentModule

        /// <summary>
        /// Shows the view in the main window and fires the trigger in the controller's state machine.
        /// </summary>
        /// <param name="triggerEventArgs">The trigger that starts the module (<see cref="Triggers.StartModule"/> when null).</param>
        public virtual void Start(TriggerEventArgs triggerEventArgs)
        {
            if (this.Controller == null)
            {
                return;
            }

            UserInterfaceManager.Instance.ShowApplicationComponentModule(this);
            var args = triggerEventArgs != null && triggerEventArgs.RequestedTrigger != null ? triggerEventArgs : new TriggerEventArgs(Triggers.StartModule);
            if (args.RequestedTrigger != Triggers.StartModule && this.Controller.StateMachine != null && this.Controller.StateMachine.CurrentState == States.Idle)
            {
                // A module started for another action is started first.
                this.Controller.Fire(new TriggerEventArgs(Triggers.StartModule, args.TriggerContext));
            }

            this.Controller.Fire(args);
        }

        /// <summary>
        /// Closes the module; its controller may refuse (unsaved changes kept).
        /// </summary>
        /// <returns><c>true</c> if the module closed.</returns>
        public virtual bool Suspend()
        {
            return this.Controller == null || this.Controller.Fire(new TriggerEventArgs(Triggers.CloseModule)) != TriggerExecutionState.Aborted;
        }

        /// <summary>
        /// Lets the user store or discard the changes of the module.
        /// </summary>
        /// <returns><c>true</c> unless the user cancelled.</returns>
        public virtual bool AreModificationsHandled()
        {
            return this.Controller == null || this.Controller.Fire(new TriggerEventArgs(Triggers.HandleModifications)) != TriggerExecutionState.Aborted;
        }

        /// <summary>
        /// Whether the user may fire <paramref name="trigger"/> in the module now.
        /// </summary>
        /// <param name="trigger">The trigger.</param>
        /// <returns><c>true</c> if access is granted.</returns>
        public virtual bool IsAccessGranted(Trigger trigger)
        {
            return this.Controller != null && this.Controller.IsAccessGranted(trigger);
        }

        #endregion
    }
}
