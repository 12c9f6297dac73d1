/*
 * Command that sends data to the instrument chosen in the trigger's
 * IntrumentSelectionTriggerContext through the Type1077Manager. A null manager, missing trigger
 * arguments or a context of another type make Execute a silent no-op. Exceptions from the upload
 * propagate unhandled.
 */
using System;
using QuareVel.Automaton.Command;

namespace QuareVel.Type1077.Automaton
{
    [CLSCompliant(false)]
    public class StartInstrumentDataUploadCommand : CommandBase
    {
        private readonly Type1077Manager instrumentDataManager;

        public StartInstrumentDataUploadCommand(Type1077Manager instrumentDataManager)
        {
            this.instrumentDataManager = instrumentDataManager;
        }

        public override void Execute()
        {
            if (instrumentDataManager != null && TriggerEventArgs != null)
            {
                var intrumentTriggerContext = TriggerEventArgs.TriggerContext as IntrumentSelectionTriggerContext;

                if (intrumentTriggerContext != null)
                {
                    instrumentDataManager.UploadInstrumentData(intrumentTriggerContext.Instrument);
                }
            }
        }
    }
}
