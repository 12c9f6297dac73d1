/*
 * Tests the state machine. Start registers one Idle-to-Editing transition on this test's machine,
 * with a guard and a composition of commands, and fires its trigger once. Each test then reads
 * back the execution state Fire returned, the machine's current state and the calls the model
 * noted. The undo test instead adds three transitions from Idle that share the CommandManager
 * singleton's history. The Collection attribute puts this class with the view-mode tests, which
 * use the same singleton, so xUnit never runs the two classes in parallel.
 */
using System;
using System.Collections.Generic;
using QuareVel.Automaton;
using QuareVel.Automaton.Command;
using QuareVel.Automaton.Guard;
using QuareVel.Automaton.Transition;
using QuareVel.UserInterface.ModelViewController;
using Xunit;

namespace QuareVel.Tests.Automaton
{
    /// <summary>
    /// The engine's jobs: fire a trigger through guards and commands into the follow-up state, and
    /// undo through the command history.
    /// </summary>
    [Collection("CommandManager")]
    public class StateMachineTests
    {
        /// <summary>
        /// A model that notes the calls it receives.
        /// </summary>
        internal class NotingModel : ISingleEditingModel
        {
            /// <summary>
            /// Each call is noted by name in arrival order, repeats included, so a test can compare
            /// the whole sequence with an expected array.
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            public event EventHandler<ModelChangedEventArgs> Changed;
            public void Refresh() { Calls.Add("Refresh"); }
            public void Store() { Calls.Add("Store"); }
            public void Delete() { Calls.Add("Delete"); }
            public void CancelNewItem() { Calls.Add("CancelNewItem"); }
            public void PrepareAddItem() { Calls.Add("PrepareAddItem"); }
            public void RevertModifications() { Calls.Add("RevertModifications"); }
        }

        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts with an empty call list
        /// and a machine in Idle.
        /// </summary>
        private readonly NotingModel model = new NotingModel();
        private readonly StateMachine stateMachine = new StateMachine("Test", States.Idle);

        /// <summary>
        /// The guard may be null, as the failing-step test shows, and the commands run in the order
        /// given. The value Fire returns is passed on, so callers can tell Executed from Aborted.
        /// </summary>
        private TriggerExecutionState Start(IGuard guard, params ICommand[] commands)
        {
            new TransitionDefinition()
                .AddFromTo(States.Idle, States.Editing)
                .SetTrigger(Triggers.StartModule)
                .SetGuard(guard)
                .SetCommand(new CommandComposition(commands))
                .ApplyTo(stateMachine);
            return stateMachine.Fire(new TriggerEventArgs(Triggers.StartModule));
        }

        [Fact]
        public void AFiredTriggerPassesItsGuardsRunsItsCommandsInOrderAndReachesTheFollowUpState()
        {
            // The true guard lets the transition run, and Refresh is noted before PrepareAddItem,
            // which shows the composition keeps the order of its arguments.
            var state = Start(new IsFuncTrueGuard(() => true), new RefreshModelCommand(model), new AddNewItemCommand(model));

            Assert.Equal(TriggerExecutionState.Executed, state);
            Assert.Same(States.Editing, stateMachine.CurrentState);
            Assert.Equal(new[] { "Refresh", "PrepareAddItem" }, model.Calls);
            // In Editing no StartModule transition starts from the current state, so Fire reports
            // Idle. That is how a trigger with no matching transition differs from one refused by
            // a guard, which reports Aborted.
            Assert.Equal(TriggerExecutionState.Idle, stateMachine.Fire(new TriggerEventArgs(Triggers.StartModule)));
        }

        [Fact]
        public void ARefusingGuardKeepsTheStateAndRunsNothing()
        {
            // IsNotGuard inverts the always-true guard, so the transition is refused before any
            // command runs.
            var state = Start(new IsNotGuard(new IsFuncTrueGuard(() => true)), new RefreshModelCommand(model));

            Assert.Equal(TriggerExecutionState.Aborted, state);
            Assert.Same(States.Idle, stateMachine.CurrentState);
            Assert.Empty(model.Calls);
        }

        [Fact]
        public void AComposedCommandStopsOnAFailingStep()
        {
            // With typeof(object), StartAssistantCommand throws NotSupportedException and the
            // exception leaves Fire. The Refresh before it has already run, the AddNewItemCommand
            // after it never runs, and the state does not change.
            Assert.Throws<NotSupportedException>(() => Start(null, new RefreshModelCommand(model), new StartAssistantCommand(typeof(object)), new AddNewItemCommand(model)));

            Assert.Equal(new[] { "Refresh" }, model.Calls);
            Assert.Same(States.Idle, stateMachine.CurrentState);
        }

        [Fact]
        public void AnUndoableCommandIsUndoneAndTheHistoryCleared()
        {
            var comments = new List<string>();
            // The singleton history is emptied first, because entries left by other tests would
            // change CanUndo and IsUnsaved.
            CommandManager.Instance.Reset();
            // A new ActionCommand is built on every fire: executing adds one comment and undoing
            // removes one. Two fires therefore give two entries that can be undone separately.
            var addComment = new TransitionDefinition().AddFromTo(States.Idle).SetTrigger(Triggers.Add)
                .SetCommand(new DynamicExecutionCommand(() => new ActionCommand(c => comments.Add("comment"), c => comments.Remove("comment"))))
                .ApplyTo(stateMachine);
            // IsUndoableGuard lets Undo through only while the history holds something to undo,
            // which is why the last Undo reports Aborted.
            new TransitionDefinition().AddFromTo(States.Idle).SetTrigger(Triggers.Undo).SetGuard(new IsUndoableGuard()).SetCommand(new UndoCommand()).ApplyTo(stateMachine);
            new TransitionDefinition().AddFromTo(States.Idle).SetTrigger(Triggers.GoBack).SetCommand(new ClearUndoHistoryCommand()).ApplyTo(stateMachine);

            stateMachine.Fire(new TriggerEventArgs(Triggers.Add));
            stateMachine.Fire(new TriggerEventArgs(Triggers.Add));
            Assert.True(CommandManager.Instance.IsUnsaved);
            // One Undo reverts only the latest addition, so two comments become one.
            stateMachine.Fire(new TriggerEventArgs(Triggers.Undo));
            Assert.Equal(new[] { "comment" }, comments);

            // GoBack empties the history, so the later Undo is refused and the remaining comment
            // stays.
            stateMachine.Fire(new TriggerEventArgs(Triggers.GoBack));
            Assert.False(CommandManager.Instance.CanUndo);
            Assert.False(CommandManager.Instance.IsUnsaved);
            Assert.Equal(TriggerExecutionState.Aborted, stateMachine.Fire(new TriggerEventArgs(Triggers.Undo)));
            Assert.Equal(new[] { "comment" }, comments);
        }
    }
}
