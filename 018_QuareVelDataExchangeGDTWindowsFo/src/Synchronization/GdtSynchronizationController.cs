namespace QuareVel.DataExchange.GDT.WindowsForms.Synchronization {
    using QuareVel.Automaton;
    using QuareVel.Automaton.Transition;
    using QuareVel.SystemConfiguration;
    using QuareVel.UserInterface;
    using QuareVel.UserInterface.ModelViewController;
    using QuareVel.UserInterface.WindowsForms.ModelViewController;

    /// <summary>
    /// Controls the GDT synchronization view.
    /// </summary>
    internal class GdtSynchronizationController : Controller<GdtDataExchangeManager, GdtSynchronizationMvcView>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GdtSynchronizationController"/> class.
        /// </summary>
        /// <param name="applicationComponentModule">The application component module.</param>
        public GdtSynchronizationController(IApplicationComponentModule applicationComponentModule)
            : base(applicationComponentModule)
        {
            // Model must exist before the view, because the view subscribes to Model.Changed in
            // its constructor.
            Model = new GdtDataExchangeManager();
            View = new GdtSynchronizationMvcView(Model);
            // The state machine is named after this controller type and starts in Idle. It must be
            // assigned before SetupStateMachine uses it.
            StateMachine = new StateMachine(GetType().Name, States.Idle);

            SetupStateMachine();
        }

        /// <summary>
        /// Setups the state machine.
        /// </summary>
        private void SetupStateMachine()
        {
            // The configurator wires StateMachine, View and Model together, so all three must
            // already be set.
            MvcStateMachineConfigurator configurator =
                new MvcStateMachineConfigurator(StateMachine, View, Model);

            configurator.SupportRefreshing();
            // Entering Viewing requires either view or edit configuration permission. It is
            // blocked while the view is in Editing mode.
            configurator.SupportViewMode(
                new ViewModeOption(ViewModeType.Viewing, States.Viewing)
                        .NeedsAnyPermission(SystemConfigurationPermissions.ViewConfiguration,
                        SystemConfigurationPermissions.EditConfiguration)
                        .PreventedByViewMode(ViewModeType.Editing));
            configurator.SupportSuspending();
            configurator.SupportGettingHelp();
        }
    }
}
