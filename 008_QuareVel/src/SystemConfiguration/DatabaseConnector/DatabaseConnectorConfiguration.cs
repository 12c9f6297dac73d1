using System.Configuration;

namespace QuareVel.SystemConfiguration.DatabaseConnector
{
    /// <summary>
    /// The app.config section "DatabaseConnectorConfiguration": the database providers, one
    /// "DatabaseConnector" element each.
    /// </summary>
    public class DatabaseConnectorConfiguration : ConfigurationSection
    {
        private static ConfigurationProperty connectorProperty;

        private static ConfigurationPropertyCollection configurationProperties;

        public DatabaseConnectorConfiguration()
        {
            configurationProperties = new ConfigurationPropertyCollection();
            connectorProperty = new ConfigurationProperty(string.Empty, typeof(DatabaseConnectorCollection), null, ConfigurationPropertyOptions.IsDefaultCollection | ConfigurationPropertyOptions.IsRequired);
            configurationProperties.Add(connectorProperty);
        }

        protected override ConfigurationPropertyCollection Properties
        {
            get { return configurationProperties; }
        }

        public DatabaseConnectorCollection DatabaseConnectors
        {
            get { return (DatabaseConnectorCollection)this[connectorProperty]; }
        }
    }

    /// <summary>
    /// BasicMap collection of DatabaseConnector elements, keyed by their Name.
    /// </summary>
    public class DatabaseConnectorCollection : ConfigurationElementCollection
    {
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        protected override string ElementName
        {
            get { return "DatabaseConnector"; }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new DatabaseConnectorElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((DatabaseConnectorElement)element).Name;
        }
    }

    /// <summary>
    /// One database provider: the full name of its class, its assembly, the SQL Server version
    /// option and the connection string (empty: taken from the registry; %DataDirectory% and
    /// %ApplicationDirectory% are replaced).
    /// </summary>
    public class DatabaseConnectorElement : ConfigurationElement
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

        [ConfigurationProperty("SqlServerVersion", IsRequired = false)]
        public string SqlServerVersion
        {
            get { return (string)this["SqlServerVersion"]; }
        }

        [ConfigurationProperty("ConnectionString", IsRequired = false)]
        public string ConnectionString
        {
            get { return (string)this["ConnectionString"]; }
        }
    }
}
