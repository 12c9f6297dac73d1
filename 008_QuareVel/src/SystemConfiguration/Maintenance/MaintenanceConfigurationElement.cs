/*
 * One MaintenanceComponent entry of the configuration file, with two required attributes, Name and
 * Assembly, exposed read-only as Name and AssemblyName.
 */
namespace QuareVel.SystemConfiguration.Maintenance
{
    using System.Configuration;

    public class MaintenanceConfigurationElement : ConfigurationElement
    {
        // Static so all properties will use same object
        private static ConfigurationProperty nameProperty;

        private static ConfigurationProperty assemblyNameProperty;

        public MaintenanceConfigurationElement()
        {
            nameProperty = new ConfigurationProperty("Name", typeof(string), null, ConfigurationPropertyOptions.IsRequired);
            assemblyNameProperty = new ConfigurationProperty("Assembly", typeof(string), null, ConfigurationPropertyOptions.IsRequired);
        }

        [ConfigurationProperty("Name", IsRequired = true)]
        public string Name
        {
            get
            {
                // Values are read through the ConfigurationProperty objects built in the
                // constructor, and Name also serves as the key in the collection.
                return (string)this[nameProperty];
            }
        }

        [ConfigurationProperty("Assembly", IsRequired = true)]
        public string AssemblyName
        {
            get
            {
                return (string)this[assemblyNameProperty];
            }
        }
    }
}
