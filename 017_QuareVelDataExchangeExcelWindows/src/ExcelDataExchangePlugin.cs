using System;

using QuareVel.DataExchange.Excel.WindowsForms.Export;
using QuareVel.Infrastructure;
using QuareVel.Plugin;
using QuareVel.ResourceManager;
using QuareVel.SystemConfiguration.Component;
using QuareVel.Tap;

namespace QuareVel.DataExchange.Excel.WindowsForms
{

#if !COMPACT_FRAMEWORK

    /// <summary>
    /// An Excel data exchange plugin.
    /// </summary>
    public class ExcelDataExchangePlugin : IProvideDataExchangeModules
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelDataExchangePlugin"/> class.
        /// </summary>
        public ExcelDataExchangePlugin()
        {
            Name = Properties.Resources.ExcelDataExchangePlugin_PluginName;
            Description = Properties.Resources.ExcelDataExchangePlugin_PluginDescription;
            Fingerprint = ExcelDataExchangePluginSignature;
            GlobalResourceEnquirer.Instance.RegisterResourceManager(ComponentResourceManagementBase<Properties.Resources>.Instance.ResourceManager);

            ComponentManager.Instance.Add(ExcelDataExchangeComponent.Instance);
            
            ExportCommand = new NavigationCommand(NavigationTarget.NewWizard, Properties.Resources.ExcelExportModule_ModuleName, Properties.Resources.ExcelExportModule_ModuelDescription, Properties.Resources.ExcelExportModule_ModuleShortcutName,Properties.Resources.Excel,typeof (ExcelExportWizard));

            ImportModule = null;
            ConfigurationExportModule = null;
            ConfigurationImportModule = null;
            ConfigurationModule = null;
            ShowConfigurationCommand = null;

        }
        #endregion
        
        #region IPlugin Members

        #region Static Memebers

        /// <summary>
        /// Plugin signature.
        /// </summary>
        public static readonly Guid ExcelDataExchangePluginSignature = new Guid("53C95289-6FE4-481A-B563-BAC1735AAAD9");
        #endregion

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; private set; }

        /// <summary>
        /// Gets the fingerprint.
        /// </summary>
        /// <value>
        /// The fingerprint.
        /// </value>
        public Guid Fingerprint { get; private set; }

        /// <summary>
        /// Gets the import module.
        /// </summary>
        /// <value>
        /// The import module.
        /// </value>
        public Type ImportModule { get; private set; }

        /// <summary>
        /// Gets the export command.
        /// </summary>
        /// <value>
        /// The export command.
        /// </value>
        public System.Windows.Input.ICommand ExportCommand { get; private set; }

        /// <summary>
        /// Gets the import module for configuration data.
        /// </summary>
        /// <value>
        /// The configuration import module.
        /// </value>
        public Type ConfigurationImportModule { get; private set; }

        /// <summary>
        /// Gets the export module for configuration data.
        /// </summary>
        /// <value>
        /// The configuration export module.
        /// </value>
        public Type ConfigurationExportModule { get; private set; }

        /// <summary>
        /// Gets the configuration module.
        /// </summary>
        /// <value>
        /// The configuration module.
        /// </value>
        public Type ConfigurationModule { get; private set; }

        /// <summary>
        /// Gets the show configuration command
        /// </summary>
        /// <value>
        /// The show configuration command.
        /// </value>
        public System.Windows.Input.ICommand ShowConfigurationCommand { get; private set; }

        #endregion

        #region IProvideDataExchangeModules Members

        /// <summary>
        /// Gets or sets the context.
        /// </summary>
        /// <value>
        /// The context.
        /// </value>
        public DataPersistence.UnitOfWork Context { get; set; }

        #endregion

    }
#endif
}
