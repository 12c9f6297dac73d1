/*
 * Defines a configuration section with two required child elements, UserAuthorization and
 * PermissionAuthorization. Each child carries a Name and an Assembly string. The section builds a
 * static ConfigurationPropertyCollection in its constructor and returns it through the Properties
 * override, so only these two elements are parsed. Each element class reads its values through the
 * indexer, using static ConfigurationProperty objects its constructor creates.
 * ConfigurationProperty attributes on the same properties also declare the attribute names as
 * required.
 */
using System.Configuration;

namespace QuareVel.SystemConfiguration.Authorization
{
    /// <summary>
    /// Configuration data for user authorization factories.
    /// </summary>
    public class UserAuthorizationConfiguration : ConfigurationSection
    {
        #region configuration properties.

        private static ConfigurationPropertyCollection configurationProperties;

        private static ConfigurationProperty userAuthorizationProperty;
        private static ConfigurationProperty permissionAuthorizationProperty;

        #endregion

        #region overrides.

        /// <summary>
        /// Overriding Properties means only the properties in this collection are recognized inside
        /// the section.
        /// </summary>
        protected override ConfigurationPropertyCollection Properties
        {
            get { return configurationProperties; }
        }

        #endregion

        public UserAuthorizationLoaderElement UserAuthorization
        {
            get { return (UserAuthorizationLoaderElement) this[userAuthorizationProperty]; }
        }

        public PermissionAuthorizationLoaderElement PermissionAuthorization
        {
            get { return (PermissionAuthorizationLoaderElement) this[permissionAuthorizationProperty]; }
        }

        /// <summary>
        /// Every instance reassigns the static fields and rebuilds the shared collection. Both
        /// children are marked required, so a section missing either element fails when loaded.
        /// </summary>
        public UserAuthorizationConfiguration()
        {
            userAuthorizationProperty = new ConfigurationProperty("UserAuthorization", typeof (UserAuthorizationLoaderElement),
                                                                    null, ConfigurationPropertyOptions.IsRequired);
            permissionAuthorizationProperty = new ConfigurationProperty("PermissionAuthorization", typeof (PermissionAuthorizationLoaderElement),
                                                                    null, ConfigurationPropertyOptions.IsRequired);
            configurationProperties = new ConfigurationPropertyCollection();
            configurationProperties.Add(userAuthorizationProperty);
            configurationProperties.Add(permissionAuthorizationProperty);
        }
    }

    public class PermissionAuthorizationLoaderElement : ConfigurationElement
    {
        /// <summary>
        /// Static and reassigned on each construction; the getters use them as keys into the
        /// element's values.
        /// </summary>
        private static ConfigurationProperty nameProperty;
        private static ConfigurationProperty assemblyNameProperty;

        [ConfigurationProperty("Name", IsRequired = true)]
        public string Name
        {
            get { return (string) this[nameProperty]; }
        }

        [ConfigurationProperty("Assembly", IsRequired = true)]
        public string AssemblyName
        {
            get { return (string) this[assemblyNameProperty]; }
        }

        /// <summary>
        /// Creates the property objects the getters index with; both are required, matching the
        /// attributes on Name and AssemblyName.
        /// </summary>
        public PermissionAuthorizationLoaderElement()
        {
            nameProperty = new ConfigurationProperty("Name", typeof (string), null, ConfigurationPropertyOptions.IsRequired);
            assemblyNameProperty = new ConfigurationProperty("Assembly", typeof (string), null,
                                                             ConfigurationPropertyOptions.IsRequired);
        }
    }

    public class UserAuthorizationLoaderElement : ConfigurationElement
    {
        private static ConfigurationProperty nameProperty;
        private static ConfigurationProperty assemblyNameProperty;

        [ConfigurationProperty("Name", IsRequired = true)]
        public string Name { get { return (string) this[nameProperty]; } }

        [ConfigurationProperty("Assembly", IsRequired = true)]
        public string AssemblyName { get { return (string) this[assemblyNameProperty]; } }

        /// <summary>
        /// Same construction as the permission element: required Name and Assembly string
        /// properties stored in the static fields.
        /// </summary>
        public UserAuthorizationLoaderElement()
        {
            nameProperty = new ConfigurationProperty("Name", typeof (string), null, ConfigurationPropertyOptions.IsRequired);
            assemblyNameProperty = new ConfigurationProperty("Assembly", typeof (string), null,
                                                             ConfigurationPropertyOptions.IsRequired);
        }

    }
}
