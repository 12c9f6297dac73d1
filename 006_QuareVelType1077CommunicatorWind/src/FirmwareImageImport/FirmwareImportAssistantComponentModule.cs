/*
 * Registers the firmware import assistant as an application component module. The constructor sets
 * its fixed id and localized names, creates the controller that binds the firmware manager and the
 * assistant view, and picks the module image from the running product name.
 */
using System.Windows.Forms;

namespace QuareVel.Type1077.Communicator.WindowsForms.FirmwareImageImport
{
    public class FirmwareImportAssistantComponentModule :
        QuareVel.UserInterface.ApplicationComponentModuleBase<QuareVel.Type1077.Firmware.FirmwareManager, FirmwareImportAssistant>
    {
        public FirmwareImportAssistantComponentModule()
        {
            base.Id = new System.Guid("D3E2DACB-8130-4c0e-A42D-BCB59C8FA55A");
            base.Name = Communicator.WindowsForms.Properties.Resources.FirmwareImportAssistantComponentModule_ModuleName;
            base.ShortcutName = Communicator.WindowsForms.Properties.Resources.FirmwareImportAssistantComponentModule_ShortcutName;
            base.Controller = new FirmwareImportController(this);
            // StartsWith here is case-sensitive. A product name with either prefix gets the
            // Firmware image, and any other name gets the search-firmware image.
            if (Application.ProductName.StartsWith("Mira") || Application.ProductName.StartsWith("PathServiceTool"))
            {
                base.Image = Communicator.WindowsForms.Properties.Resources.Firmware;
            }
            else
            {
                base.Image = Communicator.WindowsForms.Properties.Resources.GN_SearchFirmware;
            }
        }
    }
}
