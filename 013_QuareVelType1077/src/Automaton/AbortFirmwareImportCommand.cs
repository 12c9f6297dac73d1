/*
 * Command that asks a FirmwareManager to cancel its running import; if the constructor got a null
 * manager, Execute does nothing and reports no error.
 */
using System;

using QuareVel.Automaton.Command;
using QuareVel.Type1077.Firmware;

namespace QuareVel.Type1077.Automaton
{
    [CLSCompliant(false)]
    public class AbortFirmwareImportCommand : CommandBase
    {
        private readonly FirmwareManager firmwareManager;

        public AbortFirmwareImportCommand(FirmwareManager firmwareManager)
        {
            this.firmwareManager = firmwareManager;
        }

        public override void Execute()
        {
            if (firmwareManager != null)
            {
                firmwareManager.CancelImport();
            }
        }
    }
}
