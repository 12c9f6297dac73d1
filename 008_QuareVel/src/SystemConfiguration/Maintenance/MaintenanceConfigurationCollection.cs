/*
 * Collection of MaintenanceComponent elements keyed by their Name and read from the configuration
 * file as a basic map. Items can be reached by position or by name, and can be added, replaced and
 * removed.
 */
namespace QuareVel.SystemConfiguration.Maintenance
{
    using System.Configuration;

    public class MaintenanceConfigurationCollection : ConfigurationElementCollection
    {
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        protected override string ElementName
        {
            get
            {
                return "MaintenanceComponent";
            }
        }

        protected override ConfigurationPropertyCollection Properties
        {
            // The collection has no properties of its own and carries only its child elements.
            get { return new ConfigurationPropertyCollection(); }
        }

        public MaintenanceConfigurationElement this[int index]
        {
            get
            {
                return (MaintenanceConfigurationElement)this.BaseGet(index);
            }
            
            // Replacing at an index removes the current element first and then inserts the new one
            // at the same position.
            set
            {
                if (this.BaseGet(index) != null)
                {
                    this.BaseRemoveAt(index);
                }

                this.BaseAdd(index, value);
            }
        }

        public MaintenanceConfigurationElement this[string name]
        {
            get
            {
                return (MaintenanceConfigurationElement)this.BaseGet(name);
            }
        }

        public void Add(MaintenanceConfigurationElement item)
        {
            this.BaseAdd(item);
        }

        public void Remove(MaintenanceConfigurationElement item)
        {
            // Removal goes by the element's Name, the same key that GetElementKey returns.
            this.BaseRemove(item.Name);
        }

        public void RemoveAt(int index)
        {
            this.BaseRemoveAt(index);
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new MaintenanceConfigurationElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            this.Require(element != null, "element != null");

            // Elements of any other type all get the empty string as their key.
            return element is MaintenanceConfigurationElement ? (element as MaintenanceConfigurationElement).Name : string.Empty;
        }
    }
}
