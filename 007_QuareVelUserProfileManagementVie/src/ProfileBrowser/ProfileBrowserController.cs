using QuareVel.Automaton;
using QuareVel.Automaton.Command;
using QuareVel.Automaton.Guard;
using QuareVel.Automaton.Transition;
using QuareVel.UserInterface;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.UserInterface.WindowsForms.ModelViewController;
using QuareVel.UserProfileManagement.Command;

namespace QuareVel.UserProfileManagement.Viewer.WindowsForms.ProfileBrowser
{
    public class ProfileBrowserController : Controller<UserProfileManager, ProfileMasterDetailBrowser>
    {
        public ProfileBrowserController(IApplicationComponentModule applicationComponentModule) : base(applicationComponentModule)
        {
            Model = UserProfileManager.Instance;
            // The view is built on the same model instance the controller holds, so both observe
            // one shared manager; its buttons ask the controller whether their triggers are granted.
            View = new ProfileMasterDetailBrowser(Model, IsAccessGranted);

            // The machine is named after the controller type and starts in Idle; configuration
            // must follow because the configurator wraps this instance.
            StateMachine = new StateMachine(this.GetType().Name, States.Idle);
            SetupStateMachine();
        }

        private void SetupStateMachine()
        {
            StateMachineConfigurator configurator = new StateMachineConfigurator(StateMachine, Model, View);

            // Basic operations
            configurator.SupportAdding().NeedsAnyPermission(UserProfileManagementPermissions.AddAndEditProfiles);
            // Deleting a profile needs DeleteProfiles only; add or edit rights alone do not enable
            // it.
            configurator.SupportDeleting<UserProfile>().NeedsAnyPermission(UserProfileManagementPermissions.DeleteProfiles);
            // Viewing is allowed with either view or add/edit permission, but not while the Editing
            // mode is active.
            configurator.SupportViewMode(new ViewModeOption(ViewModeType.Viewing, States.Viewing).
                                         NeedsAnyPermission(UserProfileManagementPermissions.ViewProfiles,
                                                            UserProfileManagementPermissions.AddAndEditProfiles).
                                         PreventedByViewMode(ViewModeType.Editing));
            // Editing needs add/edit permission and also passes the guard built on the model.
            configurator.SupportViewMode(new ViewModeOption(ViewModeType.Editing, States.Editing).
                                         NeedsAnyPermission(UserProfileManagementPermissions.AddAndEditProfiles)).
                                         SetGuard(new IsOneItemAvailableGuard<UserProfile>(Model));

            // Usual behaviours
            configurator.SupportChangeSelection<UserProfile>();
            // Access permission selection uses its own trigger, so it runs apart from the profile
            // selection transitions.
            configurator.SupportChangeSelectionSimple<AccessPermission>(UserProfileManagementTriggers.ChangeSelectedAccessPermission);
            configurator.SupportSuspending();
            configurator.SupportRevertModification();
            configurator.SupportValidationAndSaving();
            configurator.SupportUndoing();
            configurator.SupportGettingHelp();

            // Adjusting the ViewModelChange transitions to perform an update according to the active permission right
            (new TransitionDefinition()).
                AddFromTo(States.Adding).
                AddFromTo(States.Editing).
                SetTrigger(Triggers.RefreshDataFromForm).
                SetCommand(new DynamicExecutionCommand(() => new ChangePermissionRightCommand(Model, View))).
                ApplyTo(StateMachine);
        }
    }
}
