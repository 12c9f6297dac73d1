using System;
using System.Configuration;

namespace QuareVel.SystemConfiguration.Assembly
{
    /// <summary>
    /// Specifies the concept of an Configuration Element for the Assembly Manager which will be converted with default
    /// Framework configuration management into a .NET configration element.
    /// The element will contain following attributes:
    /// 1. Name (string) used for reflection to get or execute members
    /// 2. LoadPriority (short) if the application should load assemblies in a special order -> currently not used by AssemblyManager
    /// </summary>
    public class AssemblyLoaderElement : ConfigurationElement
    {
        #region Private properties
        /// <summary>
        /// The configuration property holding the assembly name.
        /// </summary>
        private static ConfigurationProperty nameProperty;

        /// <summary>
        /// The configuration property holding the load priority.
        /// </summary>
        private static ConfigurationProperty loadPriorityProperty;
        #endregion

        #region Public properties
        #region Basic Information
        /// <summary>
        /// Specifies the assembly name contained by the application configuration file.
        /// </summary>
        /// <value>The assembly name.</value>
        [ConfigurationProperty("Name", IsRequired = true)]
        public string Name
        {
            // Required attribute; configuration loading fails if Name is absent.
            get
            {
                return (String)this[nameProperty];
            }
        }

        /// <summary>
        /// Specifies the load priority contained by the application configuration file.
        /// </summary>
        /// <value>The load priority.</value>
        [ConfigurationProperty("LoadPriority", IsRequired = false, DefaultValue = System.Int16.MaxValue)]
        public short LoadPriority
        {
            get
            {
                // With no attribute set, the indexer returns the registered default, so MaxValue
                // only shows up when that default is null; lower values presumably load first.
                object o = this[loadPriorityProperty];
                if (o != null)
                {
                    return (short)o;
                }
                return short.MaxValue;
            }
        }
        #endregion
        #endregion Public properties

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyLoaderElement"/> class.
        /// </summary>
        public AssemblyLoaderElement()
        {
            // Both fields are static but are reassigned by every instance constructor, so all
            // elements share the most recently created property objects.
            nameProperty = new ConfigurationProperty("Name", typeof(System.String), null, ConfigurationPropertyOptions.IsRequired);
            loadPriorityProperty = new ConfigurationProperty("LoadPriority", typeof(System.Int16), null);
        }
        #endregion
    }
}
