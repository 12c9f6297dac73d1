using System.Windows.Input;

using QuareVel.Plugin;

namespace QuareVel.InstrumentManagement
{
    /// <summary>
    /// A plug-in of an instrument type: the commands that navigate to its modules for downloading
    /// and uploading data, synchronizing the configuration, importing firmware files and remote
    /// control. A command the instrument type does not offer is null.
    /// </summary>
    public interface IInstrumentPlugin : IPlugin
    {
        ICommand ShowDataDownloadCommand { get; }

        ICommand ShowDataUploadCommand { get; }

        ICommand ShowConfigurationSynchronizationCommand { get; }

        ICommand ShowImportFirmwareFilesCommand { get; }

        ICommand ShowRemoteControlCommand { get; }
    }
}
