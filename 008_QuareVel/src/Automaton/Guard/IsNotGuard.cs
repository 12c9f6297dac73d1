using System.Diagnostics.Contracts;

namespace QuareVel.Automaton.Guard
{
    /// <summary>
    /// A NOT GuardBase
    /// </summary>
    public class IsNotGuard : GuardBase
    {
        private readonly IGuard guard;

        /// <summary>
        /// Constructs the guard instance.
        /// </summary>
        /// <param name="guard">Guard to be evaluated.</param>
        public IsNotGuard(IGuard guard)
        {
            Contract.Requires<System.ArgumentNullException>(guard != null, "guard != null");

            // Embeds the inner guard's name so the negation is readable while debugging.
            Name = string.Format ("IsNotGuard ({0})", guard.Name);
            this.guard = guard;
        }

        /// <summary>
        /// Executes the guard's evaluation.
        /// </summary>
        /// <param name="e">TriggerEventArgs</param>
        /// <returns>bool</returns>
        public override bool Execute (TriggerEventArgs e)
        {
            // Only the returned result is inverted; exceptions from the inner guard pass through
            // unchanged.
            return (!guard.Execute (e));
        }
    }
}
