namespace QuareVel.InstrumentManagement.Automaton
{
    using System.Diagnostics.CodeAnalysis;
    using QuareVel.Automaton;
    
    /// <summary>
    /// Defines the <see cref="State"/> of the automaton
    /// used by an instance of the <see cref="InstrumentManagementPlugin"/>.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class InstrumentManagementStates
    {
        /// <summary>
        /// <see cref="State"/> for searching unknown instruments.
        /// </summary>
        public static readonly State SearchingInstruments = new State("SearchingInstruments");

        /// <summary>
        /// <see cref="State"/> for downloading instrument data.
        /// </summary>
        public static readonly State DownloadingInstrumentData = new State("DownloadingInstrumentData");
    }
}
