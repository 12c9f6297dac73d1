/*
 * Describes a configuration section whose child elements form one unnamed, required default
 * collection, so MaintenanceComponent entries sit directly inside the section and are read back
 * through MaintenanceComponents.
 */
namespace QuareVel.SystemConfiguration.Maintenance
{
    using System.Configuration;

    public class MaintenanceConfiguration : ConfigurationSection
    {
        private static ConfigurationProperty componentProperty;

        private static ConfigurationPropertyCollection configurationProperties;

        public MaintenanceConfiguration()
        {
            configurationProperties = new ConfigurationPropertyCollection();
            // The empty name together with IsDefaultCollection lets the elements appear without a
            // wrapping collection element.
            componentProperty = new ConfigurationProperty(string.Empty, typeof(MaintenanceConfigurationCollection), null, ConfigurationPropertyOptions.IsDefaultCollection | ConfigurationPropertyOptions.IsRequired);

            configurationProperties.Add(componentProperty);
        }

        protected override ConfigurationPropertyCollection Properties
        {
            get { return configurationProperties; }
        }

        public MaintenanceConfigurationCollection MaintenanceComponents
        {
            get { return (MaintenanceConfigurationCollection)this[componentProperty]; }
        }
    }
}
