using System;

namespace QuareVel.InstrumentManagement
{
    /// <summary>
    /// Reports an instrument found by an instrument search.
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
