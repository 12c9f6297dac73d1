/*
 * Wires the data upload screen. The constructor creates a unit of work, a Type1077Manager model
 * that shares it, an UploadAssistant view on that model and a state machine, then configures the
 * machine. Setup adds suspend, view mode, help and go-back support. It makes the start step load
 * its parameters into the model before the existing start command runs. It also adds three
 * Viewing-to-Viewing transitions for instrument search, data upload and configuration
 * synchronization.
 */
using QuareVel.Automaton;
using QuareVel.Automaton.Command;
using QuareVel.Automaton.Transition;
using QuareVel.DataPersistence;
using QuareVel.InstrumentManagement.Automaton;
using QuareVel.Tap;
using QuareVel.Type1077.Automaton;
using QuareVel.UserInterface;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.UserInterface.WindowsForms.ModelViewController;

namespace QuareVel.Type1077.Communicator.WindowsForms.DataUpload
{
    public class DataUploadController : Controller<Type1077Manager, UploadAssistant>
    {
        #region Methods/Interface

        public DataUploadController(IApplicationComponentModule applicationComponentModule)
            : base(applicationComponentModule)
        {
            // The same unit of work is kept on the controller and given to the model, so both use
            // one persistence context.
            Context = new UnitOfWork();
            Model = new Type1077Manager
            {
                Context = Context
            };
            View = new UploadAssistant(Model);
            // Machine starts in Idle; the view-mode option below maps the Viewing view mode to Viewing.
            StateMachine = new StateMachine(GetType().Name, States.Idle);
            // Must run last, because the configurator reads StateMachine, Model and View, so all
            // three have to be assigned first.
            SetupStateMachine();
        }

        #endregion

        #region Implementation

        private void SetupStateMachine()
        {
            var configurator = new StateMachineConfigurator(StateMachine, Model, View);

            configurator.SupportSuspending();
            // The returned start module is kept so that its command can be wrapped further down.
            var startModule = configurator.SupportViewMode(new ViewModeOption(ViewModeType.Viewing, States.Viewing));
            configurator.SupportGettingHelp();
            configurator.SupportGoBack();

            // The start hands the navigation's parameters (the patients to upload) to the model.
            startModule.SetCommand(new CommandComposition(new SetDataSourceCommand<CommandParameterSet>(Model), startModule.Command));

            // Each of these transitions leaves the machine in Viewing, so search, upload and
            // synchronization run as commands without a change of state.
            new TransitionDefinition()
                .AddFromTo(States.Viewing, States.Viewing)
                .SetTrigger(InstrumentManagementTriggers.StartInstrumentSearch)
                .SetCommand(new StartSearchInstrumentsCommand(Model))
                .ApplyTo(StateMachine);

            new TransitionDefinition()
                .AddFromTo(States.Viewing, States.Viewing)
                .SetTrigger(InstrumentManagementTriggers.StartDataUpload)
                .SetCommand(new StartInstrumentDataUploadCommand(Model))
                .ApplyTo(StateMachine);

            new TransitionDefinition()
                .AddFromTo(States.Viewing, States.Viewing)
                .SetTrigger(InstrumentManagementTriggers.StartConfigurationSynchronization)
                .SetCommand(new ConfigureInstrumentCommand(Model, false, null))
                .ApplyTo(StateMachine);
        }

        #endregion
    }
}
