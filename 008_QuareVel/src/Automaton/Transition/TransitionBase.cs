using System.Collections.Generic;
using System.Diagnostics;
using QuareVel.Automaton.Command;
using QuareVel.Automaton.Guard;

namespace QuareVel.Automaton.Transition
{
    /// <summary>
    /// A transition of a state machine: from each of its source states, the trigger leads to the
    /// source's target state when the guards pass, running the command on the way.
    /// </summary>
    [DebuggerDisplay("Trigger: {Trigger} Guards: {Guards.Name} Command: {Command}")]
    public abstract class TransitionBase
    {
        /// <summary>
        /// The target state of each source state.
        /// </summary>
        private readonly Dictionary<State, State> targetStates = new Dictionary<State, State>();

        #region propertys

        /// <summary>
        /// Gets the trigger that fires this transition.
        /// </summary>
        public Trigger Trigger { get; protected set; }

        /// <summary>
        /// Gets the guards that must all pass before the transition is taken.
        /// </summary>
        public GuardComposition Guards { get; private set; }

        /// <summary>
        /// Gets the command run when the transition is taken, or null.
        /// </summary>
        public ICommand Command { get; protected set; }

        #endregion

        #region construction and finalization

        protected TransitionBase()
        {
            this.Guards = new GuardComposition();
        }

        #endregion

        #region implementation

        /// <summary>
        /// Gets the state this transition leads to from the given state, or null if it does not
        /// start there.
        /// </summary>
        public State GetTargetState(State sourceState)
        {
            State targetState;
            return sourceState != null && this.targetStates.TryGetValue(sourceState, out targetState) ? targetState : null;
        }

        protected void AddTargetState(State sourceState, State targetState)
        {
            this.targetStates[sourceState] = targetState;
        }

        #endregion
    }
}
