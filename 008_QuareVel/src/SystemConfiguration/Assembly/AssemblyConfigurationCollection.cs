using System.Configuration;
using System.Diagnostics.Contracts;

namespace QuareVel.SystemConfiguration.Assembly
{
    /// <summary>
    /// Manages the collection configuration element collection.
    /// </summary>
    public class AssemblyConfigurationCollection : ConfigurationElementCollection
    {
        #region Public properties
        /// <summary>
        /// Gets the type of this collection.
        /// </summary>
        /// <value>The type of the collection.</value>
        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                // BasicMap means plain Assembly child elements with no add, remove or clear tags.
                return ConfigurationElementCollectionType.BasicMap;
            }
        }

        /// <summary>
        /// Gets the name of the element.
        /// </summary>
        protected override string ElementName
        {
            get
            {
                // Child elements in the configuration file must use this exact tag name.
                string ret = "Assembly";
                Contract.Ensures(!(ret == null), "Contract.Result<string>() != null");
                return ret;
            }
        }

        /// <summary>
        /// Gets the configuration elements collection.
        /// </summary>
        protected override ConfigurationPropertyCollection Properties
        {
            get
            {
                // Returns a new empty collection on every call, so the collection itself declares
                // no attributes of its own.
                return new ConfigurationPropertyCollection();
            }
        }

        /// <summary>
        /// Gets or sets the assembly element at the specified index.
        /// </summary>
        /// <param name="index">The index position.</param>
        /// <returns>An assembly element at the specified index.</returns>
        public AssemblyLoaderElement this[int index]
        {
            get
            {
                return (AssemblyLoaderElement)BaseGet(index);
            }
            set
            {
                // The setter replaces: an element already at the index is removed first so the new
                // one takes its slot instead of shifting the rest.
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }

                BaseAdd(index, value);
            }
        }

        /// <summary>
        /// Gets the assembly element with the specified name.
        /// </summary>
        /// <param name="name">The name of the assembly.</param>
        /// <returns>An assembly element.</returns>
        public new AssemblyLoaderElement this[string name]
        {
            get
            {
                // Name lookup goes through GetElementKey, so it matches the Name attribute.
                return (AssemblyLoaderElement)BaseGet(name);
            }
        }
        #endregion Public properties

        #region Public methods
        /// <summary>
        /// Adds the specified assembly item to the configuration element collection.
        /// </summary>
        /// <param name="item">The assembly configuration item.</param>
        public void Add(AssemblyLoaderElement item)
        {
            // An element whose key is already present raises a configuration error unless the
            // element is identical to the existing one.
            BaseAdd(item);
        }

        /// <summary>
        /// Removes the specified assembly item from the configuration element collection.
        /// </summary>
        /// <param name="item">The assembly configuration item.</param>
        public void Remove(AssemblyLoaderElement item)
        {
            BaseRemove(item);
        }

        /// <summary>
        /// Removes the specified assembly at the specified index.
        /// </summary>
        /// <param name="index">The index of the assembly item.</param>
        /// <exception cref="ConfigurationErrorsException">Removes the ASSEMBLY tag</exception>
        public void RemoveAt(int index)
        {
            BaseRemoveAt(index);
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Creates a new <see cref="System.Configuration.ConfigurationElement"/>.
        /// </summary>
        /// <returns>A new <see cref="System.Configuration.ConfigurationElement"/>.</returns>
        protected override ConfigurationElement CreateNewElement()
        {
            ConfigurationElement ret = new AssemblyLoaderElement();
            Contract.Ensures(!(ret == null), "Contract.Result<ConfigurationElement>() != null");
            return ret;
        }

        /// <summary>
        /// Gets the element key.
        /// </summary>
        /// <param name="element">Returns the asssembly configuration element.</param>
        /// <returns>An object representing the element key.</returns>
        protected override object GetElementKey(ConfigurationElement element)
        {
            Contract.Requires(!(element == null), "element != null");

            // Use assembly name as key.
            object ret;
            // Elements of any other type all share the empty string key, so a second such element
            // collides with the first.
            if (element is AssemblyLoaderElement)
            {
                // Name is required, so a key is always present for elements loaded from
                // configuration.
                ret = (element as AssemblyLoaderElement).Name;
            }
            else
            {
                ret = string.Empty;
            }

            Contract.Ensures(!(ret == null), "Contract.Result<object>() != null");
            return ret;
        }
        #endregion Protected methods
    }
}
