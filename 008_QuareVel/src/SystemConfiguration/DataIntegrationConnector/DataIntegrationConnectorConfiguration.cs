/*
 * Declares the data integration connector section in code rather than by attributes. Its only
 * property is an unnamed default collection, so connector elements sit directly inside the section
 * element, each keyed by its Name and naming an optional Folder. DataIntegrationConnectors reads
 * that collection through the property object the constructor built.
 */
using System.Configuration;

namespace QuareVel.SystemConfiguration.DataIntegrationConnector
{
    /// <summary>
    /// The app.config section "DataIntegrationConnectorConfiguration": the folders through which
    /// other systems hand over data, one "DataIntegrationConnector" element each.
    /// </summary>
    public class DataIntegrationConnectorConfiguration : ConfigurationSection
    {
        /// <summary>
        /// Static and rebuilt by every instance constructor, so Properties and
        /// DataIntegrationConnectors use the objects of the section instance created last.
        /// </summary>
        private static ConfigurationProperty connectorProperty;

        private static ConfigurationPropertyCollection configurationProperties;

        public DataIntegrationConnectorConfiguration()
        {
            configurationProperties = new ConfigurationPropertyCollection();
            // The empty name with IsDefaultCollection lets the child elements appear without a
            // wrapper element; IsRequired makes the collection mandatory.
            connectorProperty = new ConfigurationProperty(string.Empty, typeof(DataIntegrationConnectorCollection), null, ConfigurationPropertyOptions.IsDefaultCollection | ConfigurationPropertyOptions.IsRequired);
            configurationProperties.Add(connectorProperty);
        }

        protected override ConfigurationPropertyCollection Properties
        {
            get { return configurationProperties; }
        }

        public DataIntegrationConnectorCollection DataIntegrationConnectors
        {
            get { return (DataIntegrationConnectorCollection)this[connectorProperty]; }
        }
    }

    /// <summary>
    /// BasicMap collection of DataIntegrationConnector elements, keyed by their Name.
    /// </summary>
    public class DataIntegrationConnectorCollection : ConfigurationElementCollection
    {
        public override ConfigurationElementCollectionType CollectionType
        {
            // BasicMap: the file lists elements under ElementName only, with no add, remove or
            // clear tags.
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        protected override string ElementName
        {
            get { return "DataIntegrationConnector"; }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new DataIntegrationConnectorElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((DataIntegrationConnectorElement)element).Name;
        }
    }

    /// <summary>
    /// One data integration connector: its name and its folder.
    /// </summary>
    public class DataIntegrationConnectorElement : ConfigurationElement
    {
        [ConfigurationProperty("Name", IsRequired = true)]
        public string Name
        {
            // Name has no setter, so its value comes only from the configuration file.
            get { return (string)this["Name"]; }
        }

        [ConfigurationProperty("Folder", IsRequired = false)]
        public string Folder
        {
            get { return (string)this["Folder"]; }
            set { this["Folder"] = value; }
        }
    }
}
