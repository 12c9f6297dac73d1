/*
 * Describes one export option to the plugin host, registered under the Name "CSV". The constructor
 * sets fixed metadata and a navigation command that opens the HearingCoach export wizard. Import
 * and configuration entries stay null. Only Context can be set from outside the class.
 */
using QuareVel.DataPersistence;
using QuareVel.Infrastructure;
using QuareVel.Plugin;
using QuareVel.Tap;
using System;
using System.Windows.Input;

namespace QuareVel.DataExchange.WindowsForms.HearingCoach
{
    public class HearingCoachDataExchangePlugin : IProvideDataExchangeModules, IPlugin
    {
        public HearingCoachDataExchangePlugin()
        {
            // Set before the command is created, because the command takes Name and Description as
            // arguments.
            this.Name = "CSV";
            this.Description = QuareVel.DataExchange.WindowsForms.Properties.Resources.CsvExportModule_ModuleDescription;
            // A constant literal, so each instance has the same Fingerprint.
            this.Fingerprint = new Guid("02C424CC-99F2-43E0-A23D-967A4A081E8F");
            this.ExportCommand = new NavigationCommand(NavigationTarget.NewWizard, QuareVel.DataExchange.WindowsForms.Properties.Resources.CsvExportModule_ModuleName, this.Description,
                this.Name, QuareVel.DataExchange.WindowsForms.Properties.Resources.CsvIcon, typeof(HearingCoachExportWizard));

            // Repeats the wizard type already passed to the command, so both places must change
            // together.
            this.ConfigurationExportModule = typeof(HearingCoachExportWizard);
            // This plugin has no import or configuration modules, so these entries are null.
            this.ConfigurationImportModule = null;
            this.ConfigurationModule = null;
            this.ShowConfigurationCommand = null;
        }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public Guid Fingerprint { get; private set; }

        /// <summary>
        /// No assignment anywhere in the class, so it stays null.
        /// </summary>
        public Type ImportModule { get; private set; }

        public ICommand ExportCommand { get; private set; }

        public Type ConfigurationImportModule { get; private set; }

        public Type ConfigurationExportModule { get; private set; }

        public Type ConfigurationModule { get; private set; }

        public ICommand ShowConfigurationCommand { get; private set; }

        /// <summary>
        /// Publicly settable and unused within this class; its value comes from whoever assigns it.
        /// </summary>
        public UnitOfWork Context { get; set; }
    }
}
