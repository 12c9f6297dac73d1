using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.Automaton.Command;
using QuareVel.Automaton.Transition;
using QuareVel.Logging;

namespace QuareVel.Automaton
{
    /// <summary>
    /// The state machine of a controller. Firing a trigger takes the first transition that starts in
    /// the current state and whose guards pass, runs its command and then moves to its target state.
    /// </summary>
    [DebuggerDisplay("{Name}: {CurrentState}")]
    public class StateMachine
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create("ControllerFlow");

        /// <summary>
        /// The transitions in the order they were applied, which is the order they are tried in.
        /// </summary>
        private readonly List<TransitionBase> transitions = new List<TransitionBase>();

        #region propertys

        /// <summary>
        /// Gets the name of this state machine.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the current state.
        /// </summary>
        public State CurrentState { get; private set; }

        #endregion

        #region events

        /// <summary>
        /// Raised after a transition was taken.
        /// </summary>
        public event EventHandler<StateMachineChangedEventArgs> StateMachineChanged;

        #endregion

        #region construction and finalization

        public StateMachine(string name, State initialState)
        {
            Contract.Requires<ArgumentNullException>(initialState != null);

            this.Name = name;
            this.CurrentState = initialState;
        }

        #endregion

        #region implementation

        public void AddTransition(TransitionBase transition)
        {
            Contract.Requires<ArgumentNullException>(transition != null);

            this.transitions.Add(transition);
        }

        /// <summary>
        /// Gets the transitions that start in the current state and run a command of the given type,
        /// alone or within a composition.
        /// </summary>
        public IEnumerable<TransitionBase> GetAllowedTransitions<TCommand>() where TCommand : ICommand
        {
            return this.transitions.Where(t => t.GetTargetState(this.CurrentState) != null
                                               && (t.Command is TCommand
                                                   || (t.Command is CommandComposition && (t.Command as CommandComposition).Commands.Any(c => c is TCommand))))
                                   .ToList();
        }

        /// <summary>
        /// Fires the requested trigger of the arguments. A command that fails leaves the state
        /// unchanged and its exception goes to the caller.
        /// </summary>
        /// <returns>Idle if no transition starts in the current state with this trigger, Aborted if
        /// the guards of all of them refused, Executed if one was taken.</returns>
        public TriggerExecutionState Fire(TriggerEventArgs e)
        {
            Contract.Requires<ArgumentNullException>(e != null && e.RequestedTrigger != null);

            var candidates = this.transitions.Where(t => t.Trigger == e.RequestedTrigger && t.GetTargetState(this.CurrentState) != null).ToList();
            if (candidates.Count == 0)
            {
                Logger.Debug("{0}: no transition for {1} in state {2}.", this.Name, e.RequestedTrigger, this.CurrentState);
                return TriggerExecutionState.Idle;
            }

            var transition = candidates.FirstOrDefault(t => t.Guards.Execute(e));
            if (transition == null)
            {
                Logger.Debug("{0}: guards refused {1} in state {2}.", this.Name, e.RequestedTrigger, this.CurrentState);
                return TriggerExecutionState.Aborted;
            }

            var oldState = this.CurrentState;
            var newState = transition.GetTargetState(oldState);
            if (transition.Command != null)
            {
                transition.Command.TriggerEventArgs = e;
                transition.Command.Execute(e.TriggerContext);
            }

            this.CurrentState = newState;
            Logger.Debug("{0}: {1} --{2}--> {3}", this.Name, oldState, e.RequestedTrigger, newState);
            this.StateMachineChanged?.Invoke(this, new StateMachineChangedEventArgs(oldState, newState));
            return TriggerExecutionState.Executed;
        }

        #endregion
    }
}
