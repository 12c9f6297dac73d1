/*
 * Declares a configuration section whose only content is a required collection of assembly
 * entries, plus the exception type raised when initializing an assembly fails. The section exposes
 * those entries through Assemblies. Because the collection property has an empty name and is the
 * default collection, the configuration system fills it from the section's child elements.
 */
using System;
using System.Configuration;

namespace QuareVel.SystemConfiguration.Assembly
{
    public class AssemblyLoaderConfiguration : ConfigurationSection
    {
        private static ConfigurationPropertyCollection configurationProperties;
        private static ConfigurationProperty assembliesProperty;


        protected override ConfigurationPropertyCollection Properties
        {
            get { return configurationProperties; }
        }

        public AssemblyConfigurationCollection Assemblies
        {
            get { return (AssemblyConfigurationCollection)this[assembliesProperty]; }
        }

        /// <summary>
        /// Each construction rebuilds the static property collection that every instance shares, so
        /// Properties and Assemblies work only after at least one constructor has run.
        /// </summary>
        public AssemblyLoaderConfiguration()
	    {
            configurationProperties = new ConfigurationPropertyCollection();
            // An empty name together with IsDefaultCollection places the collection's items
            // directly under the section element. IsRequired makes loading fail when the section
            // has none.
            assembliesProperty = new ConfigurationProperty(String.Empty, typeof(AssemblyConfigurationCollection),
						                                              null, ConfigurationPropertyOptions.IsDefaultCollection |
                                                                            ConfigurationPropertyOptions.IsRequired);
		    configurationProperties.Add(assembliesProperty);            
	    }
    }


    /// <summary>
    /// Gets thrown by AssemblyLoader, when an attempt to initialize an assembly failed.
    /// </summary>
    public class AssemblyLoadException : System.Exception
    {
        public AssemblyLoadException()
        {
        }

        public AssemblyLoadException(string message) : base(message)
        {
        }

        public AssemblyLoadException(string message, System.Exception inner) : base(message, inner)
        {
        }

        protected AssemblyLoadException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {
        }
    }
}
