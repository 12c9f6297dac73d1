/*
 * Describes one export option, AudBase, to the plugin host. The constructor fills fixed metadata
 * and builds a command that opens the AudBase export wizard. The import and configuration entries
 * are left empty. Every property except Context can only be set inside the class.
 */
using QuareVel.DataExchange.WindowsForms.AudBase;
using QuareVel.DataPersistence;
using QuareVel.Infrastructure;
using QuareVel.Plugin;
using QuareVel.Tap;
using System;
using System.Windows.Input;

namespace QuareVel.DataExchange.WindowsForms.AudBase
{
    public class AudBaseDataExchangePlugin : IProvideDataExchangeModules, IPlugin
    {
        public AudBaseDataExchangePlugin()
        {
            // Name and Description are assigned first because the command built below reads both
            // of them.
            this.Name = "AudBase";
            this.Description = QuareVel.DataExchange.WindowsForms.Properties.Resources.AudBaseExportModule_ModuleDescription;
            // A constant literal, so every instance reports the same Fingerprint.
            this.Fingerprint = new Guid("250E9B07-F58B-44BD-9C9F-288BC1DB37CD");
            this.ExportCommand = new NavigationCommand(NavigationTarget.NewWizard, QuareVel.DataExchange.WindowsForms.Properties.Resources.AudBaseExportModule_ModuleName, this.Description,
                this.Name, QuareVel.DataExchange.WindowsForms.Properties.Resources.AudBase32, typeof(AudBaseExportWizard));

            // The same wizard type is also passed to the command above, so a replacement wizard
            // has to be changed in both places.
            this.ConfigurationExportModule = typeof(AudBaseExportWizard);
            // This plugin offers no import or configuration screens, so these entries are
            // explicitly null.
            this.ConfigurationImportModule = null;
            this.ConfigurationModule = null;
            this.ShowConfigurationCommand = null;
        }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public Guid Fingerprint { get; private set; }

        /// <summary>
        /// Never assigned in the constructor, so it keeps its default of null.
        /// </summary>
        public Type ImportModule { get; private set; }

        public ICommand ExportCommand { get; private set; }

        public Type ConfigurationImportModule { get; private set; }

        public Type ConfigurationExportModule { get; private set; }

        public Type ConfigurationModule { get; private set; }

        public ICommand ShowConfigurationCommand { get; private set; }

        /// <summary>
        /// The only property with a public setter; nothing in this class reads it, so it is left
        /// for the host to assign.
        /// </summary>
        public UnitOfWork Context { get; set; }
    }
}
