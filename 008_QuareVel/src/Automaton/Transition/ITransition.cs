using QuareVel.Automaton.Guard;

namespace QuareVel.Automaton.Transition
{
    /// <summary>
    /// Guards decide whether the transition applies, and State is the state it leads to.
    /// </summary>
    public interface ITransition
    {
        #region Interface

        /// <summary>
        /// The guards collection of teh transition
        /// </summary>
        GuardComposition Guards { get; }

        /// <summary>
        /// Get the target state
        /// </summary>
        State State { get; }

        #endregion
    }
}
