/*
 * Command that starts a firmware update on the instrument carried by an
 * IntrumentSelectionTriggerContext, through the Type1077Manager. Execute returns without effect
 * when the manager or the trigger arguments are null, or when the context is of another type.
 * Exceptions from UpdateFirmware are neither caught nor logged here.
 */
using System;
using QuareVel.Automaton.Command;

namespace QuareVel.Type1077.Automaton
{
    [CLSCompliant(false)]
    public class UpdateFirmwareCommand : CommandBase
    {
        private readonly Type1077Manager instrumentDataManager;

        public UpdateFirmwareCommand(Type1077Manager instrumentDataManager)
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
                    var instrument = intrumentTriggerContext.Instrument;
                    instrumentDataManager.UpdateFirmware(instrument);
                }
            }
        }
    }
}
