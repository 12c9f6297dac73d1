/*
 * Brings the database up to the revision the application expects by running pluggable maintenance
 * providers and then recording the new revision. Providers are registered as type and assembly
 * names. RunMaintenance first creates the base tables for an empty database, then asks
 * IsRequiredMaintenanceRevision whether the stored revision already suffices; that call also fills
 * the required revision, the version row key and the current revision that the final write depends
 * on. Providers are created through the assembly and type managers and run in three phases. A
 * separate registry lets callers hand parameter factories to providers by key.
 */
namespace QuareVel.SystemConfiguration.Maintenance
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using QuareVel.DatabaseUpdateManagement;
    using QuareVel.Events;
    using QuareVel.Exception;
    using QuareVel.Logging;
    using QuareVel.Plugin;
    using QuareVel.Singleton;
    using QuareVel.SystemConfiguration.Assembly;

    public class ConfigurationMaintenanceManager
    {
        #region Static Fields

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);

        #endregion

        #region Fields

        /// <summary>
        /// Type name and assembly name pairs in registration order; because this is a list,
        /// registering the same pair twice yields two provider instances.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> _maintenanceProviders;

        /// <summary>
        /// Parameter factories grouped by key; one key can collect several factories, kept in the
        /// order they were registered.
        /// </summary>
        private readonly Dictionary<string, List<Func<object>>> _objectRegistry;

        private readonly DatabaseUpdateManager _databaseUpdateManager;

        /// <summary>
        /// Set by IsRequiredMaintenanceRevision from the stored version text; it is 0 when that
        /// text is missing or not a number, which makes RunMaintenance insert the version row
        /// instead of updating it.
        /// </summary>
        private int _currentDatabaseRevision;

        /// <summary>
        /// Row ID of the version entry, chosen between the developer and the normal version
        /// signature so the two revisions are stored apart.
        /// </summary>
        private Guid _databaseVersionKey;

        /// <summary>
        /// Target revision recorded by IsRequiredMaintenanceRevision and written to the version row
        /// when RunMaintenance finishes.
        /// </summary>
        private int _requiredDatabaseRevision;

        #endregion

        #region Properties

        public static ConfigurationMaintenanceManager Instance
        {
            get
            {
                return Singleton<ConfigurationMaintenanceManager>.Instance;
            }
        }

        /// <summary>
        /// Used as the required revision only in the developer environment; left unset it is 0.
        /// </summary>
        public int DeveloperDatabaseRevision { get; set; }

        /// <summary>
        /// Optional; when null, progress messages are simply not shown.
        /// </summary>
        public QuareVel.Infrastructure.IProvideSplashScreenCommunication SplashScreenCommunicationProvider { get; set; }
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Private constructor; callers use Instance.
        /// </summary>
        private ConfigurationMaintenanceManager()
        {
            this._maintenanceProviders = new List<KeyValuePair<string, string>>();
            this._objectRegistry = new Dictionary<string, List<Func<object>>>();
            this._databaseUpdateManager = new DatabaseUpdateManager();
        }

        #endregion

        #region Methods

        public void Register(string maintenanceProviderTypeName, string assemblyName)
        {
            this.Require(!String.IsNullOrEmpty(maintenanceProviderTypeName), "!String.IsNullOrEmpty(maintenanceProviderTypeName)");
            this.Require(!String.IsNullOrEmpty(assemblyName), "!String.IsNullOrEmpty(assemblyName)");

            // Both names are trimmed before storing, so " Foo.Provider " and "Foo.Provider"
            // register the same type name.
            this._maintenanceProviders.Add(new KeyValuePair<string, string>(maintenanceProviderTypeName.Trim(), assemblyName.Trim()));
        }

        public void RegisterMaintenanceParameter([Localizable(false)] string registryKey, Func<object> resourceProvider)
        {
            if (!this._objectRegistry.ContainsKey(registryKey))
            {
                this._objectRegistry.Add(registryKey, new List<Func<object>>());
            }

            // Factories are stored, not invoked; the objects are produced only when a consumer
            // calls them.
            this._objectRegistry[registryKey].Add(resourceProvider);
        }

        public bool TryGetMaintenanceParameters([Localizable(false)] string registryKey, out IEnumerable<Func<object>> parameters)
        {
            // The caller always gets a fresh list: a copy of the registered factories when the key
            // exists, or an empty list with false when it does not. Adding to the result never
            // changes the registry.
            var result = new List<Func<object>>();
            var found = false;

            if (this._objectRegistry.ContainsKey(registryKey))
            {
                result.AddRange(this._objectRegistry[registryKey]);
                found = true;
            }

            parameters = result;
            return found;
        }

        public void RunMaintenance(EventLog eventLog)
        {
            this.Require(eventLog != null, "eventLog != null");
            // Base tables must exist before the version check, because that check reads the
            // SystemConfiguration table.
            this.ProvideBaseTables();
            // Returns early when the stored revision is at least the required one; the call also
            // sets the fields used by the version write at the end of this method.
            if (this.IsRequiredMaintenanceRevision())
            {
                return;
            }

            if (this.SplashScreenCommunicationProvider != null)
            {
                this.SplashScreenCommunicationProvider.UpdateSplashScreen("Running database update...");
            }

            // Maintenance is needed but there is nothing to perform it, so the condition is
            // logged, recorded in the event log and thrown before any revision is written.
            if (this._maintenanceProviders == null || this._maintenanceProviders.Count == 0)
            {
                Logger.Error("Maintenance required but no maintenance providers available.");
                EventLogHelper.Add(eventLog, QuareVel.Events.EventSeverity.Error, "Maintenance required but no maintenance providers available.", null);
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>("Maintenance required but no maintenance providers available.");
            }

            var maintenanceProviders = new List<KeyValuePair<string, Infrastructure.IProvideComponentConfigurationMaintenance>>();
            foreach (var maintenanceProviderInformation in this._maintenanceProviders)
            {
                var maintenanceProviderType = maintenanceProviderInformation.Key;
                var maintenanceAssemblyName = maintenanceProviderInformation.Value;

                // A failure while creating one provider is logged and recorded, and that provider
                // is left out of the phases; the remaining providers are still created.
                try
                {
                    // An empty assembly name skips assembly registration, but the type is still
                    // registered with that name; an empty type name skips the entry entirely.
                    if (!String.IsNullOrEmpty(maintenanceAssemblyName))
                    {
                        AssemblyManager.Instance.Register(maintenanceAssemblyName);
                    }

                    if (!String.IsNullOrEmpty(maintenanceProviderType))
                    {
                        TypeManager.Instance.RegisterType(maintenanceAssemblyName, maintenanceProviderType);
                        // An instance that does not implement the maintenance interface becomes
                        // null through the cast and is reported as a failure by the catch below.
                        var maintenanceProvider = TypeManager.Instance.CreateInstance(maintenanceProviderType) as Infrastructure.IProvideComponentConfigurationMaintenance;
                        if (maintenanceProvider == null)
                        {
                            throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(String.Format("The configured maintenance provider {0} can't be started.", maintenanceProviderType));
                        }

                        maintenanceProviders.Add(new KeyValuePair<string, Infrastructure.IProvideComponentConfigurationMaintenance>(maintenanceProviderType, maintenanceProvider));
                    }
                }
                catch (global::System.Exception exception)
                {
                    Logger.Error(exception, "Failure while creating maintenance provider {0}", maintenanceProviderType);
                    EventLogHelper.Add(eventLog, QuareVel.Events.EventSeverity.Error, string.Format("Failure while creating maintenance provider for {0}", maintenanceProviderType), null);
                }
            }

            // Configuration maintenance: maintenance must support multiple phases
            // which are 0. Pre, 1. Main, 2: Post database configuration maintenance
            for (var phase = 0; phase <= 2; phase++)
            {
                // Every created provider runs a phase, in registration order, before any provider
                // starts the next phase, so phase 1 of each provider comes after phase 0 of all of
                // them.
                foreach (var maintenanceProviderInformation in maintenanceProviders)
                {
                    var maintenanceProviderType = maintenanceProviderInformation.Key;
                    var maintenanceProvider = maintenanceProviderInformation.Value;

                    // An error in one provider and phase is logged and recorded but stops neither
                    // the other providers nor later phases, and the revision is still written
                    // after phase 2.
                    try
                    {
                        maintenanceProvider.PerformModuleConfigurationMaintenance(phase, eventLog);
                    }
                    catch (global::System.Exception exception)
                    {
                        Logger.Error(exception, "Failure while executing maintenance provider {0} on level {1}.", maintenanceProviderType, phase);
                        EventLogHelper.Add(eventLog, QuareVel.Events.EventSeverity.Error, string.Format("Failure while executing maintenance provider for {0} on level {1}.", maintenanceProviderType, phase), null);
                    }
                }

                // System configuration entries are loaded again after phases 1 and 2, but not
                // after phase 0.
                if (phase > 0)
                {
                    SystemConfigurationManager.Instance.LoadSystemConfigurationEntries();
                }
            }

            // The revision is stored as text, so required revision 42 becomes the string "42"; the
            // where data identifies the row by version key, component and key name.
            var databaseVersionData = new Dictionary<string, object> { { "Value", Convert.ToString(this._requiredDatabaseRevision) } };
            var whereData = new Dictionary<string, object>
                                {
                                    { "ID", this._databaseVersionKey },
                                    { "ComponentId", Signatures.ComponentSystemConfiguration },
                                    { "Key", "DatabaseVersion" },
                                };

            // A value of 0 means the stored version was absent or unreadable, so a new row is
            // inserted; any other value means a row exists and is updated. Example: stored "41"
            // with required 42 updates the row to "42".
            if (this._currentDatabaseRevision == 0)
            {
                this._databaseUpdateManager.InsertRow(
                "SystemConfiguration", 
                databaseVersionData, 
                whereData);
            }
            else
            {
                this._databaseUpdateManager.UpdateRow(
                "SystemConfiguration", 
                databaseVersionData, 
                whereData);
            }

            Logger.Info("Database has been updated to version {0}.", this._requiredDatabaseRevision);
        }

        public bool IsRequiredMaintenanceRevision()
        {
            if (this.SplashScreenCommunicationProvider != null)
            {
                this.SplashScreenCommunicationProvider.UpdateSplashScreen("Checking for database updates ...");
            }

            // Must be set before the comparison below and before RunMaintenance writes the
            // version.
            this._requiredDatabaseRevision = this.GetEffectiveDatabaseRevisionNumber();

            this._databaseVersionKey = SystemConfigurationManager.Instance.RunsInDeveloperEnvironment
                                                    ? Signatures.DeveloperDatabaseVersion
                                                    : Signatures.DatabaseVersion;

            // get version
            var databaseVersionString = this._databaseUpdateManager.GetValue(
                                                                            "SystemConfiguration", 
                                                                            "Value", 
                                                                            "ID", 
                                                                            this._databaseVersionKey) as string;

            // TryParse writes straight into the field and leaves it 0 on failure. Only a parsed
            // value at least as large as the required one counts as up to date: stored "42" with
            // required 42 returns true, while stored "41" or a null value returns false.
            if (Int32.TryParse(databaseVersionString, out this._currentDatabaseRevision) && this._currentDatabaseRevision >= this._requiredDatabaseRevision)
            {
                Logger.Info("Current database version is {0} and {1} has been requested. OK", this._currentDatabaseRevision, this._requiredDatabaseRevision);
                return true;
            }

            Logger.Info("Current database version is {0} and {1} has been requested. An update is required.", this._currentDatabaseRevision, this._requiredDatabaseRevision);
            return false;
        }

        /// <summary>
        /// A new database holds no tables yet: it gets the base tables that the installed database
        /// held (the embedded QuareVel.PersistenceLayer.BaseSchema.sql, one statement per ';'), which
        /// the maintenance providers then rename and extend.
        /// </summary>
        private void ProvideBaseTables()
        {
            // An existing SystemConfiguration table means the base tables are already present, so
            // nothing is created.
            if (this._databaseUpdateManager.DoesTableExist("SystemConfiguration"))
            {
                return;
            }

            Logger.Info("New database: creating the base tables.");
            using (var stream = typeof(ConfigurationMaintenanceManager).Assembly.GetManifestResourceStream("QuareVel.PersistenceLayer.BaseSchema.sql"))
            using (var reader = new System.IO.StreamReader(stream))
            {
                foreach (var statement in reader.ReadToEnd().Split(';'))
                {
                    // Lines that start with "--" after leading whitespace are dropped, and the
                    // rest are rejoined and trimmed; a statement left empty, such as the text
                    // after the final ';', is not executed.
                    var sql = string.Join("\n", statement.Split('\n').Where(line => !line.TrimStart().StartsWith("--"))).Trim();
                    if (sql.Length > 0)
                    {
                        this._databaseUpdateManager.ExecuteSql(sql);
                    }
                }
            }
        }

        public int GetEffectiveDatabaseRevisionNumber()
        {
            if (SystemConfigurationManager.Instance.RunsInDeveloperEnvironment)
            {
                return this.DeveloperDatabaseRevision;
            }

            return SystemConfigurationManager.Instance.ApplicationRevisionNumber;
        }
        #endregion
    }
}
