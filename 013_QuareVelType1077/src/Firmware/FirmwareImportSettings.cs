/*
 * Holds the folder to import firmware from and whether its subfolders are included; unset, these
 * are null and false.
 */
namespace QuareVel.Type1077.Firmware
{
    public class FirmwareImportSettings
    {
        public FirmwareImportSettings()
        { }

        public string ImportFolder { get; set; }
        public bool IncludeSubFolders { get; set; }
    }
}
