using System.Configuration;

namespace QuareVel.SystemConfiguration.Component
{
    /// <summary>
    /// The app.config section "ComponentLoaderConfiguration": the components (plug-ins) the program
    /// loads, one "Component" element each.
    /// </summary>
    public class ComponentLoaderConfiguration : ConfigurationSection
    {
        private static ConfigurationProperty componentProperty;

        private static ConfigurationPropertyCollection configurationProperties;

        public ComponentLoaderConfiguration()
        {
            configurationProperties = new ConfigurationPropertyCollection();
            componentProperty = new ConfigurationProperty(string.Empty, typeof(ComponentConfigurationCollection), null, ConfigurationPropertyOptions.IsDefaultCollection | ConfigurationPropertyOptions.IsRequired);
            configurationProperties.Add(componentProperty);
        }

        protected override ConfigurationPropertyCollection Properties
        {
            get { return configurationProperties; }
        }

        public ComponentConfigurationCollection Components
        {
            get { return (ComponentConfigurationCollection)this[componentProperty]; }
        }
    }

    /// <summary>
    /// BasicMap collection of Component elements, keyed by their Name.
    /// </summary>
    public class ComponentConfigurationCollection : ConfigurationElementCollection
    {
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        protected override string ElementName
        {
            get { return "Component"; }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new ComponentLoaderElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((ComponentLoaderElement)element).Name;
        }
    }

    /// <summary>
    /// One component: the full name of its class, its assembly, its role and the name of the
    /// registry value that switches it on or off.
    /// </summary>
    public class ComponentLoaderElement : ConfigurationElement
    {
        [ConfigurationProperty("Name", IsRequired = true)]
        public string Name
        {
            get { return (string)this["Name"]; }
        }

        [ConfigurationProperty("Assembly", IsRequired = true)]
        public string AssemblyName
        {
            get { return (string)this["Assembly"]; }
        }

        [ConfigurationProperty("Role", IsRequired = false)]
        public string Role
        {
            get { return (string)this["Role"]; }
        }

        [ConfigurationProperty("RegistrySwitch", IsRequired = false)]
        public string RegistrySwitchName
        {
            get { return (string)this["RegistrySwitch"]; }
        }
    }
}
