/*
 * Registers the GDT data exchange extension with the host by filling in the plugin's identity and
 * its module slots in the constructor. The name and description come from resources, and the
 * fingerprint is a fixed GUID. The component's resource manager is registered with the global
 * resource enquirer. Only export and configuration are offered: export is a command that opens a
 * wizard, and configuration is an editor type plus a command that shows it on the main screen.
 */
namespace QuareVel.DataExchange.GDT.WindowsForms {
    using QuareVel.DataExchange.GDT.WindowsForms.Export;
    using QuareVel.DataExchange.GDT.WindowsForms.Configuration;
    using QuareVel.DataExchange.GDT.WindowsForms.Properties;
    using QuareVel.Plugin;
    using QuareVel.Tap;
    using System;
    using System.Windows.Input;

    /// <summary>
    /// Loader for the GDT data exchange extension.
    /// </summary>
    public class GdtDataExchangePlugin : GdtDataExchangeComponent, IProvideDataExchangeModules, IPlugin
    {
        public Type ImportModule {
            get;
            private set;
        }

        public ICommand ExportCommand {
            get;
            private set;
        }

        public Type ConfigurationImportModule {
            get;
            private set;
        }

        public Type ConfigurationExportModule { 
            get;
            private set;
        }

        public Type ConfigurationModule { 
            get;
            private set;
        }

        public ICommand ShowConfigurationCommand {
            get;
            private set;
        }

        /// <summary>
        /// The constructor never assigns this property, so it stays null.
        /// </summary>
        public Type MainModule { 
            get; 
            private set;
        }

        /// <summary>
        /// Copied into Fingerprint by each new instance. The field is static and not readonly, so
        /// reassigning it changes the fingerprint of instances created afterwards.
        /// </summary>
        public static Guid GdtDataExchangePluginSignature = new Guid("0F433325-18C7-485A-9BC6-5398B840CDEC");

        /// <summary>
        /// Initializes a new instance of the <see cref="GdtDataExchangePlugin"/> class.
        /// </summary>
        public GdtDataExchangePlugin()
        {
            Name = Resources.GdtDataExchangePlugin_GdtDataExchangePlugin_PluginName;
            Description = Resources.GdtDataExchangePlugin_GdtDataExchangePlugin_PluginDescription;
            Fingerprint = GdtDataExchangePluginSignature;

            // Passes this component's resource manager to the process-wide enquirer singleton.
            QuareVel.ResourceManager.GlobalResourceEnquirer.Instance.RegisterResourceManager(QuareVel.ResourceManager.ComponentResourceManagementBase<Resources>.Instance.ResourceManager);
            QuareVel.ResourceManager.GlobalResourceEnquirer.Instance.RegisterResourceManager(QuareVel.ResourceManager.ComponentResourceManagementBase<Resources>.Instance.ResourceManager);

            // Export opens GdtExportWizard in a window of its own, which its Finish closes. Name,
            // description and shortcut come from the export module resources.
            ExportCommand = new NavigationCommand(QuareVel.Infrastructure.NavigationTarget.NewWizard,
                Resources.GdtExportModule_ModuleName,
                Resources.GdtExportModule_ModuleDescription,
                Resources.GdtExportModule_ModuleShortcutName,
                Resources.Export, typeof(GdtExportWizard));
            // Null means no import. Callers reading ImportModule, ConfigurationImportModule or
            // ConfigurationExportModule get null.
            ImportModule = null;

            ConfigurationExportModule = null;
            ConfigurationImportModule = null;
            ConfigurationModule = typeof(GdtConfigurationEditor);
            // Unlike the export command, this command passes only a shortcut name, with no
            // separate name or description. It reuses the Export resource and targets the same
            // editor type as ConfigurationModule.
            ShowConfigurationCommand = new NavigationCommand(QuareVel.Infrastructure.NavigationTarget.MainScreen, 
  Resources.GdtConfigurationModule_GdtConfigurationModule_PluginShortcutName,
                Resources.Export, typeof(GdtConfigurationEditor));
        }
    }
}
