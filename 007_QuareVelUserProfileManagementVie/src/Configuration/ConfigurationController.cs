using QuareVel.Automaton;
using QuareVel.Automaton.Transition;
using QuareVel.UserInterface;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.UserInterface.WindowsForms.ModelViewController;

namespace QuareVel.UserProfileManagement.Viewer.WindowsForms.Configuration
{
  /// <summary>
  /// Provides the controller for the configuration editor.
  /// </summary>
  public class ConfigurationController : Controller<ConfigurationManager, ConfigurationEditor>
  {
    #region Construction and Destruction

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigurationController"/> class.
    /// </summary>
    public ConfigurationController(IApplicationComponentModule applicationComponentModule)
      : base(applicationComponentModule)
    {
      // The model is the shared singleton, so every controller built here edits the same
      // configuration data.
      Model = ConfigurationManager.Instance;
      View = new ConfigurationEditor(Model);

      // The machine starts in Idle and is named after the runtime type, so a derived controller
      // gets its own name.
      StateMachine = new StateMachine(GetType().Name, States.Idle);
      SetupStateMachine();
    }

    #endregion Construction and Destruction

    #region Private Methods

    /// <summary>
    /// Sets up the state machine.
    /// </summary>
    private void SetupStateMachine()
    {
      StateMachineConfigurator configurator = new StateMachineConfigurator(StateMachine, Model, View);

      // decide in which state editing is allowed
      configurator.SupportViewMode(new ViewModeOption(ViewModeType.Viewing, States.Viewing)
        .NeedsAnyPermission(UserProfileManagementPermissions.ConfigureUserProfileManagement)
        .PreventedByViewMode(ViewModeType.Editing));
      // Editing needs the same permission as browsing, and browsing is blocked while editing
      // is active.
      configurator.SupportViewMode(new ViewModeOption(ViewModeType.Editing, States.Editing)
        .NeedsAnyPermission(UserProfileManagementPermissions.ConfigureUserProfileManagement));

      // Each call adds one capability to the state machine configured above, so all of them must
      // come after the view modes are registered.
      configurator.SupportGoBack();
      configurator.SupportSuspending();
      configurator.SupportValidationAndSaving();
      configurator.SupportUndoing();
      configurator.SupportRevertModification();
      configurator.SupportGettingHelp();
    }

    #endregion Private Methods
  }
}
