/*
 * Command that starts a firmware import using the folder and recursion flag carried by the
 * trigger. Execute does nothing unless the manager, the trigger arguments and a
 * FirmwareImportTriggerContext are all present. Otherwise it copies the folder settings onto the
 * manager and starts the import, logging and rethrowing any failure.
 */
using System;
using QuareVel.Automaton.Command;
using QuareVel.Logging;
using QuareVel.Type1077.Firmware;

namespace QuareVel.Type1077.Automaton
{
    [CLSCompliant(false)]
    public class StartFirmwareImportCommand : CommandBase
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create("FirmwareImport");

        private readonly FirmwareManager firmwareManager;

        public StartFirmwareImportCommand(FirmwareManager firmwareManager)
        {
            this.firmwareManager = firmwareManager;
        }

        public override void Execute()
        {
            if (firmwareManager != null && TriggerEventArgs != null)
            {
                var context = TriggerEventArgs.TriggerContext as FirmwareImportTriggerContext;

                if (context != null)
                {
                    try
                    {
                        // Settings are copied onto the manager first, so StartImport runs with
                        // this trigger's folder and recursion choice.
                        firmwareManager.ImportFromFolder = context.Folder;
                        firmwareManager.SearchImportFolderRecursive = context.Recursive;

                        firmwareManager.StartImport();
                    }
                    catch (System.Exception ex)
                    {
                        Logger.Error(ex, "Failure while importing firmware");
                        throw;
                    }
                }
            }
        }
    }
}
