/*
 * Builds modules through StateMachineConfigurator, as the controllers do, with a stub view and a
 * stub user-interface manager. It then fires triggers and checks the state reached, the view mode
 * written to the view and the calls the model noted. A test that needs an answer installs the user
 * stub into the SystemConfigurationManager singleton first and sets it back to null at the end.
 * These tests share the CommandManager collection with the state machine tests, because the close
 * test depends on the unsaved flag of that shared history.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using QuareVel.Automaton;
using QuareVel.Automaton.Command;
using QuareVel.Automaton.Guard;
using QuareVel.Automaton.Transition;
using QuareVel.SystemConfiguration;
using QuareVel.UserInterface;
using QuareVel.UserInterface.Controls;
using QuareVel.UserInterface.ModelViewController;
using Xunit;

namespace QuareVel.Tests.Automaton
{
    /// <summary>
    /// View-mode changes of a module, configured as the controllers do it.
    /// </summary>
    [Collection("CommandManager")]
    public class ViewModeTests
    {
        /// <summary>
        /// A view that keeps its view mode and is always valid.
        /// </summary>
        private class View : IMvcView
        {
            /// <summary>
            /// The configurator writes the mode of the state being entered here, and the tests read
            /// it back to see which view mode was applied.
            /// </summary>
            public ViewModeType ViewMode { get; set; }
            public bool IsViewValid { get { return true; } }
            public bool ValidateView() { return true; }
            /// <summary>
            /// The configurator calls this when the user declines to save, as the discard count in
            /// the close test shows.
            /// </summary>
            public Action DiscardChanges { get; set; }
            public ObservableCollection<object> ContextPageCategories { get { return null; } }
            public ObservableCollection<object> ToolbarElements { get { return null; } }
            public List<object> ToolBarOptions { get { return null; } }
            public List<object> StatusBarElements { get { return null; } }
            public event EventHandler<TriggerEventArgs> ControllerActionRequesting;
            public event EventHandler<TriggerEventArgs> ControllerActionRequested;
            public void RequestControllerAction(object sender, TriggerEventArgs e) { }
            public void RegisterSubView(IMvcView subMvcView) { }
            public void CopyUIToModel() { }
            public void CleanUpView() { }
            public void AddEditableControl(IControl control) { }
            public void HandleExternalTrigger(Trigger trigger, TriggerEventArgs tea) { }
            public void Dispose() { }
        }

        /// <summary>
        /// The user, who gives one answer to every question.
        /// </summary>
        private class User : IUserInterfaceManager
        {
            /// <summary>
            /// ShowMessageBox returns this whatever is asked, so a test sets it before firing the
            /// trigger that raises the question.
            /// </summary>
            public AnswerType Answer;
            public string HelpUrl { get; set; }
            public SystemStartUpHelper SystemStartUpHelper { get; set; }
            public AnswerType ShowMessageBox(string text, string caption, AnswerOptionType answerOptions, MessageIcon icon) { return Answer; }
            public bool GoBack() { return true; }
            public void GetHelp(IMvcView view, string fieldId) { }
        }

        /// <summary>
        /// A model of records that can be deleted.
        /// </summary>
        private class Records : StateMachineTests.NotingModel, IEntityMaintenanceModel<object>
        {
            /// <summary>
            /// These entity overloads do nothing. Deletion goes through the command given to
            /// SupportDeleting, which calls the inherited Delete that notes itself.
            /// </summary>
            public void Save() { }
            public void Delete(object entity) { }
            public void Delete(IEnumerable<object> entities) { }
            public void Refresh(object entity) { }
            public void RevertEntityChanges(object entity) { }
        }

        [Fact]
        public void ADeletionPassesTheGuardItIsGivenAndTheQuestion()
        {
            var model = new Records();
            var stateMachine = new StateMachine("Test", States.Idle);
            var deletable = false;
            var configurator = new StateMachineConfigurator(stateMachine, model, new View());
            // Viewing is the only view mode configured here, so StartModule enters Viewing.
            configurator.SupportViewMode(new ViewModeOption(ViewModeType.Viewing, States.Viewing));
            // Deleting needs both the given guard and a confirmation answer. The stub answers Yes,
            // so only the deletable flag decides.
            configurator.SupportDeleting<object>(new ActionCommand(c => model.Delete()), "Delete?", new IsFuncTrueGuard(() => deletable));
            SystemConfigurationManager.Instance.UserInterfaceManager = new User { Answer = AnswerType.Yes };
            stateMachine.Fire(new TriggerEventArgs(Triggers.StartModule));

            // While deletable is false the guard refuses, and nothing is noted.
            Assert.Equal(TriggerExecutionState.Aborted, stateMachine.Fire(new TriggerEventArgs(Triggers.Delete)));
            deletable = true;
            Assert.Equal(TriggerExecutionState.Executed, stateMachine.Fire(new TriggerEventArgs(Triggers.Delete)));
            // The first Refresh comes from StartModule and the refused attempt adds nothing. The
            // successful deletion notes Delete and is followed by a further Refresh.
            Assert.Equal(new[] { "Refresh", "Delete", "Refresh" }, model.Calls);
            // Set back because the static singleton would otherwise hand this stub to later tests.
            SystemConfigurationManager.Instance.UserInterfaceManager = null;
        }

        [Fact]
        public void ViewModeChangesMoveThroughTheirTransitions()
        {
            var model = new StateMachineTests.NotingModel();
            var view = new View();
            var stateMachine = new StateMachine("Test", States.Idle);
            var editable = false;
            var configurator = new StateMachineConfigurator(stateMachine, model, view);
            // Viewing is prevented by Editing. While Editing's guard fails (editable false) the
            // module starts in Viewing, and once the guard passes it starts in Editing.
            configurator.SupportViewMode(new ViewModeOption(ViewModeType.Viewing, States.Viewing).PreventedByViewMode(ViewModeType.Editing));
            configurator.SupportViewMode(new ViewModeOption(ViewModeType.Editing, States.Editing)).SetGuard(new IsFuncTrueGuard(() => editable));
            configurator.SupportAdding();
            configurator.SupportValidationAndSaving();
            configurator.SupportSuspending();

            stateMachine.Fire(new TriggerEventArgs(Triggers.StartModule));
            Assert.Same(States.Viewing, stateMachine.CurrentState);
            Assert.Equal(ViewModeType.Viewing, view.ViewMode);
            // Closing returns to Idle, so StartModule can be fired again after the guard's flag
            // changes.
            stateMachine.Fire(new TriggerEventArgs(Triggers.CloseModule));
            Assert.Same(States.Idle, stateMachine.CurrentState);

            editable = true;
            stateMachine.Fire(new TriggerEventArgs(Triggers.StartModule));
            Assert.Same(States.Editing, stateMachine.CurrentState);
            // Add moves from Editing to Adding and prepares a new item. Save stores it and returns
            // to Editing, which also sets the view back to Editing.
            stateMachine.Fire(new TriggerEventArgs(Triggers.Add));
            Assert.Same(States.Adding, stateMachine.CurrentState);
            Assert.Equal(ViewModeType.Adding, view.ViewMode);
            stateMachine.Fire(new TriggerEventArgs(Triggers.Save));
            Assert.Same(States.Editing, stateMachine.CurrentState);
            Assert.Equal(ViewModeType.Editing, view.ViewMode);
            // Each of the two starts notes one Refresh, and closing from Viewing notes nothing.
            // Add then notes PrepareAddItem and Save notes Store.
            Assert.Equal(new[] { "Refresh", "Refresh", "PrepareAddItem", "Store" }, model.Calls);
        }
    
        [Fact]
        public void UnsavedModificationsAreStoredOrDiscardedOrKeepTheModuleOpen()
        {
            var model = new StateMachineTests.NotingModel();
            var view = new View();
            var discarded = 0;
            // Counts calls so the test can check that a No answer discards changes exactly once.
            view.DiscardChanges = () => discarded++;
            var stateMachine = new StateMachine("Test", States.Idle);
            var configurator = new StateMachineConfigurator(stateMachine, model, view);
            configurator.SupportViewMode(new ViewModeOption(ViewModeType.Editing, States.Editing));
            configurator.SupportValidationAndSaving();
            configurator.SupportSuspending();
            var user = new User();
            SystemConfigurationManager.Instance.UserInterfaceManager = user;
            // Each call starts the module, adds a SetSavedCommand to the shared history so there
            // are unsaved changes, sets the stub's answer and then fires CloseModule. When the
            // module is already in Editing, the repeated StartModule has no transition to take.
            Func<AnswerType, TriggerExecutionState> closeModifiedModule = answer =>
            {
                stateMachine.Fire(new TriggerEventArgs(Triggers.StartModule));
                CommandManager.Instance.Add(new SetSavedCommand());
                user.Answer = answer;
                return stateMachine.Fire(new TriggerEventArgs(Triggers.CloseModule));
            };

            // Cancel refuses the close, so the module stays in Editing.
            Assert.Equal(TriggerExecutionState.Aborted, closeModifiedModule(AnswerType.Cancel));
            Assert.Same(States.Editing, stateMachine.CurrentState);
            // No closes without storing the model and calls DiscardChanges once.
            Assert.Equal(TriggerExecutionState.Executed, closeModifiedModule(AnswerType.No));
            Assert.Equal(1, discarded);
            Assert.DoesNotContain("Store", model.Calls);
            // Yes stores the model before closing and marks the history as saved, so IsUnsaved
            // turns false.
            Assert.Equal(TriggerExecutionState.Executed, closeModifiedModule(AnswerType.Yes));
            Assert.Contains("Store", model.Calls);
            Assert.False(CommandManager.Instance.IsUnsaved);
            SystemConfigurationManager.Instance.UserInterfaceManager = null;
        }
    }
}
