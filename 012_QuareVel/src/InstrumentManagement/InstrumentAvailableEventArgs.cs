using System;

namespace QuareVel.InstrumentManagement
{
    /// <summary>
    /// Names the instrument that a search found.
    /// </summary>
    public class InstrumentAvailableEventArgs : EventArgs
    {
        public Instrument Instrument { get; private set; }

        public InstrumentAvailableEventArgs(Instrument instrument)
        {
            this.Instrument = instrument;
        }
    }
}
