/*
 * Command that tells a Type1077Manager to reset its found instruments; if the constructor got a
 * null manager, Execute does nothing and reports no error.
 */
using System;
using QuareVel.Automaton.Command;

namespace QuareVel.Type1077.Automaton
{
    [CLSCompliant(false)]
    public class ResetFoundInstrumentListCommand : CommandBase
    {
        private readonly Type1077Manager instrumentDataManager;

        public ResetFoundInstrumentListCommand(Type1077Manager instrumentDataManager)
        {
            this.instrumentDataManager = instrumentDataManager;
        }

        public override void Execute()
        {
            if (instrumentDataManager != null)
            {
                instrumentDataManager.ResetFoundInstrument();
            }
        }
    }
}
