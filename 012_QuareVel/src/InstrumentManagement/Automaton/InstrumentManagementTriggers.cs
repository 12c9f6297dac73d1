namespace QuareVel.InstrumentManagement.Automaton
{
    using System.Diagnostics.CodeAnalysis;
    using QuareVel.Automaton;

    /// <summary>
    /// Defines the <see cref="Trigger"/> of the automaton
    /// used by an instance of the <see cref="InstrumentManagementPlugin"/>.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class InstrumentManagementTriggers
    {
        /// <summary>
        /// <see cref="Trigger"/> for selecting a user.
        /// </summary>
        public static readonly Trigger SelectUser = new Trigger("SelectUser");
    }
}
