/*
 * Pairs a target State with the guards that must hold to reach it. Every constructor requires a
 * non-null state. The guarded constructors replace a null guard or null composition with an empty
 * GuardComposition, while the state-only constructor leaves Guards unset.
 */
using System.Diagnostics;
using System.Diagnostics.Contracts;

using QuareVel.Automaton.Guard;

namespace QuareVel.Automaton.Transition
{
    [DebuggerDisplay ("State: {State} Guards: {Guards.Name}")]
    public class FollowUpState : ITransition
    {
        public FollowUpState (State state)
        {
            Contract.Requires<System.ArgumentNullException>(state != null, "state != null");
            State = state;
        }

        public FollowUpState(IGuard guard, State state) : this(state)
        {
            // A single guard is wrapped in a one-element composition, so callers of the guarded
            // constructors always get a GuardComposition.
            Guards = guard != null
                ? new GuardComposition (new [] { guard })
                : new GuardComposition (new IGuard[0]);
        }

        public FollowUpState(GuardComposition guards, State state) : this(state)
        {
            // A null composition becomes an empty one, so Guards is never null after this
            // constructor.
            Guards = guards ?? new GuardComposition (new IGuard[0]);
        }

        public GuardComposition Guards { get; private set; }

        public State State { get; private set; }

        public override string ToString()
        {
            Contract.Ensures (Contract.Result<string> () != null);
            return string.Format ("FollowUpState [State: {0}] [Guards: {1}]", State, Guards);
        }
    }
}
