namespace QuareVel.SystemConfiguration.FieldConfiguration
{
    using System;
    using System.Linq;
    using System.Reflection;
    using QuareVel.DataPersistence;
    using QuareVel.Logging;
    using QuareVel.Property;
    using QuareVel.ResourceManager;
    using QuareVel.SystemConfiguration.PersistenceLayer;

    /// <summary>
    /// Loads a configuration class (e.g. the patient's field configuration) from the settings of a
    /// component: each of its <see cref="ConfigurationEntity{T}"/> properties gets the setting named
    /// like the property, and as display name the translation its <see cref="ResourceTranslationAttribute"/> names.
    /// </summary>
    public class FieldConfigurationLoader
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.SystemConfiguration);

        private readonly UnitOfWorkFactory<ISystemConfigurationContext> _systemConfigurationContextFactory;

        private UnitOfWork _context;

        public FieldConfigurationLoader(UnitOfWorkFactory<ISystemConfigurationContext> systemConfigurationContextFactory)
        {
            this._systemConfigurationContextFactory = systemConfigurationContextFactory;
        }

        /// <summary>
        /// Gets or sets the unit of work the settings are read in.
        /// </summary>
        public UnitOfWork Context
        {
            get { return this._context; }
            set
            {
                this._context = value;
                this._context.Register(this._systemConfigurationContextFactory);
            }
        }

        /// <summary>
        /// Creates the configuration class and loads its entities from the settings of the component.
        /// A setting that is missing or can't be read leaves the entity's default value.
        /// </summary>
        public T Load<T>(Guid componentId) where T : class, new()
        {
            var entries = new Repository<ISystemConfigurationContext, SystemConfigurationEntry>(this._context)
                .Query(e => e.ComponentId == componentId)
                .Where(e => e.Key != null)
                .GroupBy(e => e.Key, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.First().Value, StringComparer.OrdinalIgnoreCase);

            var configuration = new T();
            foreach (PropertyInfo property in typeof(T).GetProperties().Where(p => p.CanWrite && IsConfigurationEntity(p.PropertyType)))
            {
                object entity = Activator.CreateInstance(property.PropertyType);
                object instance = entity;
                var translation = property.GetCustomAttributes(typeof(ResourceTranslationAttribute), true).Cast<ResourceTranslationAttribute>().FirstOrDefault();
                NativePropertyHelper.SetValue("FieldName", property.Name, ref instance);
                NativePropertyHelper.SetValue("DisplayName", translation == null ? property.Name : GlobalResourceEnquirer.Instance.GetResourceByName(translation.ResourceName) as string ?? translation.ResourceName, ref instance);
                if (entries.TryGetValue(property.Name, out string value) && !string.IsNullOrEmpty(value))
                {
                    try
                    {
                        NativePropertyHelper.SetValue("Value", value, ref instance);
                    }
                    catch (InvalidOperationException ex)
                    {
                        Logger.Warning("Setting {0} of component {1} can't be read: {2}", property.Name, componentId, ex.Message);
                    }
                }
                property.SetValue(configuration, entity, null);
            }
            return configuration;
        }

        private static bool IsConfigurationEntity(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(ConfigurationEntity<>))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
