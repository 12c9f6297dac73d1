#region Using directives

using System;
using System.Linq;
using QuareVel.Automaton;
using QuareVel.Automaton.Guard;
using QuareVel.DataPersistence;
using QuareVel.Logging;
using QuareVel.SystemConfiguration;
using QuareVel.UserInterface.ModelViewController;

#endregion

namespace QuareVel.UserInterface.WindowsForms.ModelViewController
{
    /// <summary>
    /// The base of the controllers of the model-view-controller modules: it holds the model, the
    /// view and the state machine, and fires the triggers of the view's actions in the state machine.
    /// </summary>
    /// <typeparam name="TModel">The type of the model.</typeparam>
    /// <typeparam name="TView">The type of the view.</typeparam>
    public class Controller<TModel, TView> : IController<TModel, TView>
        where TModel : class
        where TView : class, IMvcView
    {
        #region Fields

        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create("ControllerFlow");

        /// <summary>
        /// The view.
        /// </summary>
        private TView view;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Controller{TModel, TView}"/> class.
        /// </summary>
        /// <param name="applicationComponentModule">The module the controller works for.</param>
        protected Controller(IApplicationComponentModule applicationComponentModule)
        {
            this.ApplicationComponentModule = applicationComponentModule;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the module the controller works for.
        /// </summary>
        public IApplicationComponentModule ApplicationComponentModule { get; private set; }

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        public TModel Model { get; protected set; }

        /// <summary>
        /// Gets or sets the view; the controller follows the actions that it requests.
        /// </summary>
        public TView View
        {
            get
            {
                return this.view;
            }

            protected set
            {
                if (this.view != null)
                {
                    this.view.ControllerActionRequested -= this.OnViewRequestsControllerAction;
                }

                this.view = value;
                if (this.view != null)
                {
                    this.view.ControllerActionRequested += this.OnViewRequestsControllerAction;
                }
            }
        }

        /// <summary>
        /// Gets or sets the state machine.
        /// </summary>
        public StateMachine StateMachine { get; protected set; }

        /// <summary>
        /// Gets or sets the unit of work of the controller, if it has one of its own.
        /// </summary>
        public UnitOfWork Context { get; protected set; }

        #endregion

        #region Methods

        /// <summary>
        /// Fires the trigger of <paramref name="triggerEventArgs"/> in the state machine.
        /// </summary>
        /// <param name="triggerEventArgs">The trigger and its context.</param>
        /// <returns>Whether a transition was taken, refused by its guards, or there was none.</returns>
        public TriggerExecutionState Fire(TriggerEventArgs triggerEventArgs)
        {
            if (this.StateMachine == null || triggerEventArgs == null || triggerEventArgs.RequestedTrigger == null)
            {
                return TriggerExecutionState.Idle;
            }

            return this.StateMachine.Fire(triggerEventArgs);
        }

        /// <summary>
        /// Fires the trigger of an action of the view; a failure is logged and shown.
        /// </summary>
        /// <param name="sender">The view.</param>
        /// <param name="triggerEventArgs">The trigger and its context.</param>
        public virtual void OnViewRequestsControllerAction(object sender, TriggerEventArgs triggerEventArgs)
        {
            try
            {
                this.Fire(triggerEventArgs);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "{0} failed on {1}.", this.GetType().Name, triggerEventArgs != null ? triggerEventArgs.RequestedTrigger : null);
                var userInterfaceManager = SystemConfigurationManager.Instance.UserInterfaceManager;
                if (userInterfaceManager != null)
                {
                    userInterfaceManager.ShowMessageBox(ex.Message, Properties.Resources.Controller_ActionFailed, AnswerOptionType.OK, MessageIcon.Error);
                }
            }
        }

        /// <summary>
        /// Whether the user may fire <paramref name="trigger"/> now: a transition for it starts in
        /// the current state, and the permissions it needs are granted.
        /// </summary>
        /// <param name="trigger">The trigger.</param>
        /// <returns><c>true</c> if access is granted.</returns>
        public virtual bool IsAccessGranted(Trigger trigger)
        {
            if (this.StateMachine == null || trigger == null)
            {
                return false;
            }

            return this.StateMachine.GetAllowedTransitions<Automaton.Command.ICommand>()
                .Where(t => t.Trigger == trigger)
                .Any(t => t.Guards.GetGuards<PermissionGuard>().All(g => g.Execute(new TriggerEventArgs(trigger))));
        }

        /// <summary>
        /// Stops following the view and disposes it and the unit of work.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Stops following the view and disposes it and the unit of work.
        /// </summary>
        /// <param name="disposing"><c>true</c> when called by <see cref="Dispose()"/>.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                var disposedView = this.view;
                this.View = null;
                if (disposedView != null)
                {
                    disposedView.Dispose();
                }

                if (this.Context != null)
                {
                    this.Context.Dispose();
                    this.Context = null;
                }
            }
        }

        #endregion
    }
}
