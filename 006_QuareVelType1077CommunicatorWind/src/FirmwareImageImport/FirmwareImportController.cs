/*
 * Drives the firmware import assistant through a state machine bound to the shared firmware
 * manager instance. The constructor assigns Model and View first, starts the machine in Idle, and
 * then configures it. Setup hands Model and View to the configurator and the commands, so that
 * order matters.
 */
using QuareVel.Automaton;
using QuareVel.Automaton.Command;
using QuareVel.Automaton.Transition;
using QuareVel.Type1077.Automaton;
using QuareVel.Type1077.Firmware;
using QuareVel.UserInterface;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.UserInterface.WindowsForms.ModelViewController;

namespace QuareVel.Type1077.Communicator.WindowsForms.FirmwareImageImport
{
    internal class FirmwareImportController : Controller<FirmwareManager, FirmwareImportAssistant>
    {
        public FirmwareImportController(IApplicationComponentModule applicationComponentModule) :
            base(applicationComponentModule)
        {
            Model = FirmwareManager.Instance;
            // The view is built from Model, so Model must be assigned on the line above first.
            View = new FirmwareImportAssistant(Model);
            this.StateMachine = new StateMachine(this.GetType().Name, States.Idle);

            SetupStateMachine();
        }

        private void SetupStateMachine()
        {
            var stateMachineConfigurator = new StateMachineConfigurator(this.StateMachine, this.Model, this.View);
            // The configurator adds the standard suspend, viewing-mode and help behaviour before
            // the import-specific transitions are applied.
            stateMachineConfigurator.SupportSuspending();
            stateMachineConfigurator.SupportViewMode(new ViewModeOption(ViewModeType.Viewing, States.Viewing));
            stateMachineConfigurator.SupportGettingHelp();

            // Import runs StartFirmwareImportCommand from either Viewing or Editing.
            var transitionDefinition = new TransitionDefinition();
            transitionDefinition
                .AddFromTo(States.Viewing)
                .AddFromTo(States.Editing)
                .SetTrigger(Triggers.Import)
                .SetCommand(new StartFirmwareImportCommand(this.Model))
                .ApplyTo(this.StateMachine);

            // A new definition is created so the abort trigger's states and command are set up
            // separately from the import transition.
            transitionDefinition = new TransitionDefinition();
            transitionDefinition
                .AddFromTo(States.Viewing)
                .AddFromTo(States.Editing)
                .SetTrigger(Triggers.AbortAndClose)
                .SetCommand(new AbortFirmwareImportCommand(this.Model))
                .ApplyTo(this.StateMachine);
        }
    }
}
