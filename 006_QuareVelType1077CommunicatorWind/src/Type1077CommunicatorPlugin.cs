/*
 * Declares the Type1077 instrument plug-in: its name, description and fixed fingerprint, and five
 * navigation commands that the host can show. The constructor hands the plug-in's resource manager
 * to the global resource enquirer, then builds every command once. Each command names where it
 * opens and the module type to open there.
 */
using System;
using System.Windows.Input;

using QuareVel.DataPersistence;
using QuareVel.Infrastructure;
using QuareVel.InstrumentManagement;
using QuareVel.Plugin;
using QuareVel.ResourceManager;
using QuareVel.Tap;
using QuareVel.Type1077.Communicator.WindowsForms.DataUpload;
using QuareVel.Type1077.Communicator.WindowsForms.FirmwareImageImport;
using QuareVel.Type1077.Communicator.WindowsForms.Properties;

namespace QuareVel.Type1077.Communicator.WindowsForms
{
    /// <summary>
    /// The instrument plug-in of the Type 1077 instruments: the commands that show the download,
    /// configuration and remote control wizards, the patient upload and the firmware import, which
    /// the patient browser, the user and the system configuration put on their ribbons.
    /// </summary>
    public class Type1077CommunicatorPlugin : PluginBase, IInstrumentPlugin
    {
        /// <summary>
        /// Plugin signature.
        /// </summary>
        public static readonly Guid Type1077CommunicatorPluginSignature = new Guid("3B8E2A51-6C0D-4F7E-9A14-52D8C1E7F093");

        /// <summary>
        /// Initializes a new instance of the <see cref="Type1077CommunicatorPlugin"/> class.
        /// </summary>
        public Type1077CommunicatorPlugin()
        {
            Name = Resources.Type1077CommunicatorPlugin_PluginName;
            Description = Resources.Type1077CommunicatorPlugin_PluginDescription;
            // The fingerprint is the constant Guid above, so it is the same on every run.
            Fingerprint = Type1077CommunicatorPluginSignature;
            GlobalResourceEnquirer.Instance.RegisterResourceManager(ComponentResourceManagementBase<Resources>.Instance.ResourceManager);

            // Download, configuration and remote control open as new wizards and take a name, a
            // description, a null, an image and the wizard type.
            ShowDataDownloadCommand = new NavigationCommand(NavigationTarget.NewWizard, Resources.InstrumentDataDownloadWizard_Name, Resources.InstrumentDataDownloadWizard_Description, null, Resources.InstrumentDownload, typeof(InstrumentDataDownloadWizard));
            // Upload and firmware import open on the main screen and take only a name, an image
            // and the module type.
            ShowDataUploadCommand = new NavigationCommand(NavigationTarget.MainScreen, Resources.DataUploadComponentModule_ModuleName, Resources.SentieroUpload, typeof(DataUploadComponentModule));
            ShowConfigurationSynchronizationCommand = new NavigationCommand(NavigationTarget.NewWizard, Resources.InstrumentConfigurationWizard_Name, Resources.InstrumentConfigurationWizard_Description, null, Resources.InstrumentSynchronization, typeof(InstrumentConfigurationWizard));
            ShowImportFirmwareFilesCommand = new NavigationCommand(NavigationTarget.MainScreen, Resources.FirmwareImportAssistantComponentModule_ModuleName, Resources.Firmware, typeof(FirmwareImportAssistantComponentModule));
            ShowRemoteControlCommand = new NavigationCommand(NavigationTarget.NewWizard, Resources.InstrumentRemoteControlWizard_Name, Resources.InstrumentRemoteControlWizard_Description, null, Resources.RemoteControl, typeof(InstrumentRemoteControlWizard));
        }

        /// <summary>
        /// The plug-in only stores the unit of work it is given; nothing here reads it.
        /// </summary>
        public override UnitOfWork Context { get; set; }

        /// <summary>
        /// The commands have private setters and are assigned only in the constructor, so each
        /// stays the same object for the plug-in's lifetime.
        /// </summary>
        public ICommand ShowDataDownloadCommand { get; private set; }

        public ICommand ShowDataUploadCommand { get; private set; }

        public ICommand ShowConfigurationSynchronizationCommand { get; private set; }

        public ICommand ShowImportFirmwareFilesCommand { get; private set; }

        public ICommand ShowRemoteControlCommand { get; private set; }
    }
}
