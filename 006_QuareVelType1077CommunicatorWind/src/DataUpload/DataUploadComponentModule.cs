/*
 * Gives the upload module its identity and look: the constructor sets a fixed Guid, a localized
 * name and shortcut from resources, a controller that receives this module, and an icon chosen by
 * product name.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using QuareVel.Type1077.Communicator.WindowsForms.Properties;
using QuareVel.UserInterface;

namespace QuareVel.Type1077.Communicator.WindowsForms.DataUpload
{
    public class DataUploadComponentModule : ApplicationComponentModuleBase<Type1077Manager, UploadAssistant>
    {
        public DataUploadComponentModule()
        {
            Id = new Guid("8EEE2D19-1FC4-455d-A5A1-6723DEB2B0E9");
            Name = Resources.DataUploadComponentModule_ModuleName;
            ShortcutName = Resources.DataUploadComponentModule_ShortcutName;
            Controller = new DataUploadController(this);
            // Product names beginning with Mira or PathServiceTool get the Sentiero icon, and
            // every other product gets the AccuScreen one.
            if (Application.ProductName.StartsWith("Mira") || Application.ProductName.StartsWith("PathServiceTool"))
                Image = Resources.SentieroUpload;
            else
                Image = Resources.GN_AccuScreenUpload;
        }
    }
}
