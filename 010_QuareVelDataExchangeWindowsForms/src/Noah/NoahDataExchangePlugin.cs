/*
 * Defines an export-only data-exchange plugin named "Noah". The constructor sets its metadata once
 * and points both the export command and the configuration export module at NoahExportWizard.
 */
using QuareVel.Plugin;
using System;
using System.Windows.Input;
using QuareVel.DataPersistence;
using Properties=QuareVel.DataExchange.WindowsForms.Properties;
using QuareVel.Infrastructure;
using QuareVel.Tap;

namespace QuareVel.DataExchange.WindowsForms.Noah
{
	public class NoahDataExchangePlugin: IProvideDataExchangeModules, IPlugin
	{
	    public NoahDataExchangePlugin()
	    {
	        Name = "Noah";
	        Description = Properties.Resources.NoahExportModule_ModuleDescription;
	        // A constant Guid, so every instance reports the same fingerprint.
	        Fingerprint = new Guid("38D18142-91C9-4DDE-942C-160A36E631D9");

	        // Reads Description and Name, so their assignments above must run first.
	        ExportCommand = new NavigationCommand(NavigationTarget.NewWizard, Properties.Resources.NoahExportModule_ModuleName, Description, Name, Properties.Resources.Noah4icon, typeof(NoahExportWizard));

	        ConfigurationExportModule = typeof (NoahExportWizard);
	        // ImportModule is never assigned either, so every import and configuration member is
	        // null.
	        ConfigurationImportModule = null;
            ConfigurationModule = null;
            ShowConfigurationCommand = null;
        }

        public string Name { get; private set; }
        
        public string Description { get; private set;}
        
        public Guid Fingerprint { get; private set;}
        
        public Type ImportModule { get; private set;}
        
        public ICommand ExportCommand { get; private set;}
        
        public Type ConfigurationImportModule { get; private set; }

        public Type ConfigurationExportModule { get; private set;}
        
        public Type ConfigurationModule { get; private set; }

        public ICommand ShowConfigurationCommand { get; private set; }
        
        /// <summary>
        /// The only publicly settable property; nothing here reads it.
        /// </summary>
        public UnitOfWork Context { get; set; }
	}
}
