/*
 * Trigger context carrying one Type1077Instrument; the download, upload and firmware update
 * commands cast the trigger's context to this type to find their instrument.
 */
using System;
using QuareVel.Automaton;

namespace QuareVel.Type1077.Automaton
{
    [CLSCompliant(false)]
    public class IntrumentSelectionTriggerContext : TriggerContext
    {
        public Type1077Instrument Instrument { get; protected set; }

        public IntrumentSelectionTriggerContext(Type1077Instrument instrument)
        {
            Instrument = instrument;
        }
    }
}
