/*
 * Describes a transition that fires a follow-up Trigger when its GuardComposition holds. Both
 * constructors end in the composition overload, which requires non-null guards and a non-null
 * trigger. The single-guard overload first wraps its guard in a one-element composition. State has
 * a private setter that nothing here assigns.
 */
using System.Diagnostics;
using System.Diagnostics.Contracts;

using QuareVel.Automaton.Guard;

namespace QuareVel.Automaton.Transition
{
    [DebuggerDisplay ("State: {State} Guards: {Guards.Name} Trigger: {Trigger.Name}")]
    public class FollowUpTransition : ITransition
    {
        public Trigger Trigger { get; private set; }

        /// <summary>
        /// The guard is wrapped before the null check runs, so a null guard passes that check and
        /// ends up as an element of the composition.
        /// </summary>
        public FollowUpTransition(IGuard guard, Trigger trigger) : this(new GuardComposition(new [] { guard }), trigger)
        {
        }

        public FollowUpTransition(GuardComposition guards, Trigger trigger)
        {
            Contract.Requires<System.ArgumentNullException>(guards != null, "guards != null");
            Contract.Requires<System.ArgumentNullException>(trigger != null, "trigger != null");

            Trigger = trigger;

            Guards = guards;
        }

        public GuardComposition Guards { get; private set; }

        public State State { get; private set; }

        public override string ToString()
        {
            Contract.Ensures (Contract.Result<string> () != null);
            return string.Format ("Transtition [Guards: {0}] [Trigger: {1}]", Guards, Trigger);
        }
    }
}
