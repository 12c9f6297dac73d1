using System.Windows.Input;

using QuareVel.Plugin;

namespace QuareVel.InstrumentManagement
{
    /// <summary>
    /// A plug-in of an instrument family: the commands that show its screens. A command is null
    /// where the plug-in offers no such screen; the callers hand their navigation service to the
    /// commands that are NavigationCommands.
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
