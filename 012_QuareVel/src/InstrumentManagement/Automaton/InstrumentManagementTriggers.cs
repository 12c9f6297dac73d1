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

        /// <summary>
        /// <see cref="Trigger"/> for searching the connected instruments.
        /// </summary>
        public static readonly Trigger StartInstrumentSearch = new Trigger("StartInstrumentSearch");

        /// <summary>
        /// <see cref="Trigger"/> for uploading the patients to the instrument selected.
        /// </summary>
        public static readonly Trigger StartDataUpload = new Trigger("StartDataUpload");

        /// <summary>
        /// <see cref="Trigger"/> for synchronizing the configuration of the instrument selected.
        /// </summary>
        public static readonly Trigger StartConfigurationSynchronization = new Trigger("StartConfigurationSynchronization");
    }
}
