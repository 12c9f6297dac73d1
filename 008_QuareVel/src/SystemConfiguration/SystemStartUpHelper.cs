/*
 * Drives application startup: a factory builds the helper from an executable configuration, reads
 * release metadata from the application assembly, and publishes the title, revision, registry path
 * and data directory through SystemConfigurationManager. Callers then chain the public methods,
 * each returning the same instance, to start logging, set language and expiry, prepare services
 * and run Configure. Configure loads assemblies, database connectors, components, maintenance
 * modules and data integration connectors from named configuration sections in a fixed order. The
 * later steps rely on state set by earlier ones: the registry path from the factory, the data
 * directory from the registry, and database providers that components and maintenance use.
 * Progress text goes to subscribers of one event, and expiry dates are kept per release type.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;
using Microsoft.Win32;
using QuareVel.Culture;
using QuareVel.DatabaseManagement;
using QuareVel.DataExchange;
using QuareVel.Events;
using QuareVel.Exception;
using QuareVel.FileSystem;
using QuareVel.Logging;
using QuareVel.Login;
using QuareVel.Permission;
using QuareVel.Plugin;
using QuareVel.RegistryManagement;
using QuareVel.ResourceManager;
using QuareVel.ResourceManager.Database;
using QuareVel.SystemConfiguration.Assembly;
using QuareVel.SystemConfiguration.Authorization;
using QuareVel.SystemConfiguration.Component;
using QuareVel.SystemConfiguration.DatabaseConnector;
using QuareVel.SystemConfiguration.DataIntegrationConnector;
using QuareVel.SystemConfiguration.Maintenance;
using QuareVel.UserInterface;

namespace QuareVel.SystemConfiguration
{
  /// <summary>
  /// Instances are built through CreateNew, because the constructor is protected; most methods
  /// return this, so startup is written as one fluent chain.
  /// </summary>
  public class SystemStartUpHelper
  {
    /// <summary>
    /// Shared by all instances; after StartLogging it writes to the file chosen there.
    /// </summary>
    private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);
    /// <summary>
    /// The configuration file whose custom sections drive every Load step; it is fixed at
    /// construction.
    /// </summary>
    private readonly Configuration _configuration;
    /// <summary>
    /// Expiry moment per release type; a type with no entry never expires in IsApplicationExpired.
    /// </summary>
    private readonly Dictionary<AssemblyReleaseType, DateTime> _expirationDates;
    /// <summary>
    /// Static, so it is shared by every instance. CreateNew sets it from the assembly file's
    /// timestamp, and SetExpirationDate(TimeSpan, ...) counts from it, or from the current time
    /// while it is still null.
    /// </summary>
    private static DateTime? _evaluationStartTimeStamp;

    /// <summary>
    /// Raised by InformProgressListener with a step description before each startup phase, so a
    /// splash screen can show progress.
    /// </summary>
    public event EventHandler<ProgressingEventArgs> ProgressingEventHandler;

    public System.Reflection.Assembly ApplicationAssembly { get; set; }
    /// <summary>
    /// Filled only by LoadRegistrySettings, and only when the registry value is non-empty;
    /// StartLogging, PrepareStartup and Configure all need it set.
    /// </summary>
    public string ApplicationDataDirectory { get; set; }
    public string ApplicationRootDirectory { get; set; }
    /// <summary>
    /// Set by SetApplicationSystem; LoadRegistrySettings, the registry fallback for connection
    /// strings and component loading all read below this key.
    /// </summary>
    public string ApplicationRegistryPathLocalMachine { get; set; }
    public string DownloadUrl { get; }

    protected SystemStartUpHelper(Configuration configuration)
    {
      Contract.Requires<ArgumentNullException>(configuration != null);

      _configuration = configuration;
      _expirationDates = new Dictionary<AssemblyReleaseType, DateTime>();
      ExpirationGracePeriod = new TimeSpan(10, 0, 0, 0); // default: 10 days
    }

    /// <summary>
    /// Registers every AssemblyLoaderElement from the AssemblyLoaderConfiguration section. An
    /// assembly that fails with AssemblyLoadException is logged and skipped, so one bad entry does
    /// not stop startup, but any other exception propagates. A missing or empty section is a silent
    /// no-op, and the elapsed time is logged even on that early return because it happens in
    /// finally.
    /// </summary>
    private void LoadAssemblies()
    {
      InformProgressListener(Properties.Resources.CommonStartup_LoadingAssemblies);
      DateTime timeStamp = DateTime.Now;
      try
      {
        Logger.Debug("Registering assemblies");
        if (!(_configuration.GetSection("AssemblyLoaderConfiguration") is AssemblyLoaderConfiguration assemblyLoaderConfiguration) ||
            assemblyLoaderConfiguration.Assemblies == null ||
            assemblyLoaderConfiguration.Assemblies.Count == 0)
        {
          return;
        }
        foreach(AssemblyLoaderElement assemblySetting in assemblyLoaderConfiguration.Assemblies.OfType<AssemblyLoaderElement>())
        {
          if (assemblySetting != null)
          {
            try
            {
              AssemblyLoaderElement setting = assemblySetting;
              AssemblyManager.Instance.Register(setting.Name);
            }
            catch (AssemblyLoadException ex)
            {
              Logger.Error(ex, "Load of assembly {0} has been skipped due to load errors.", assemblySetting.Name);
            }
          }
        }
      }
      finally
      {
        Logger.Debug("Registration of assemblies completed in {0} ms", DateTime.Now.Subtract(timeStamp).TotalMilliseconds);
      }
    }

    /// <summary>
    /// Creates a database provider for each connector entry and gives it a connection string. A
    /// configured string has its placeholders replaced first; when it is empty, the string is read
    /// from the registry below ApplicationRegistryPathLocalMachine and preprocessed the same way.
    /// </summary>
    private void LoadDatabaseConnectors()
    {
      InformProgressListener(Properties.Resources.CommonStartup_LoadingDatabaseConnectors);

      if (!(_configuration.GetSection("DatabaseConnectorConfiguration") is DatabaseConnectorConfiguration databaseConnectorConfiguration) ||
          databaseConnectorConfiguration.DatabaseConnectors == null ||
          databaseConnectorConfiguration.DatabaseConnectors.Count == 0)
      {
        return;
      }

      foreach (object setting in databaseConnectorConfiguration.DatabaseConnectors)
      {
        if (setting is DatabaseConnectorElement)
        {
          var databaseConnectorSetting = setting as DatabaseConnectorElement;

          Logger.Info($"Creating database provider from {databaseConnectorSetting.Name} from assembly {databaseConnectorSetting.AssemblyName}. SqlServer-Option: {databaseConnectorSetting.SqlServerVersion}");
          IDatabaseProvider databaseProvider = DatabaseProviderFactory.Instance.CreateDatabaseProvider(
            databaseConnectorSetting.AssemblyName, databaseConnectorSetting.Name, databaseConnectorSetting.SqlServerVersion);
          var connectionString = GetPreprocessedValue(databaseConnectorSetting.ConnectionString);

          // The registry fallback runs only for a provider that was actually created; an
          // InvalidOperationException there is logged and rethrown, which aborts Configure before
          // any component loads.
          if (databaseProvider != null && string.IsNullOrEmpty(connectionString))
          {
            try
            {
              var databaseConnectionString = DatabaseProviderFactory.Instance.GetConnectionStringFromRegistry(databaseProvider, ApplicationRegistryPathLocalMachine);
              connectionString = GetPreprocessedValue(databaseConnectionString);
            }
            catch (InvalidOperationException excptn)
            {
              Logger.Error(excptn, "Failure while loading database settings for provider {0}", databaseProvider.GetType());
              throw;
            }
          }
          // When the factory returns null, the entry is skipped and its connection string is never
          // used.
          if (databaseProvider != null)
          {
            databaseProvider.ConnectionString = connectionString;
          }

        }
      }
    }

    /// <summary>
    /// Runs after LoadDatabaseConnectors so the factory's current provider already has its
    /// connection string; when no provider exists, the check is skipped.
    /// </summary>
    private void CheckDatabaseConnections()
    {
      InformProgressListener(Properties.Resources.CommonStartup_CheckingDatabaseConnection);
      if (DatabaseProviderFactory.Instance.DatabaseProvider != null)
      {
        DatabaseProviderFactory.Instance.DatabaseProvider.TestConnection();
      }
    }

    /// <summary>
    /// Registers maintenance modules by name and assembly; they are only registered here, and
    /// ApplyDatabaseUpdates later runs them. Load failures are logged per module and skipped, as in
    /// LoadAssemblies.
    /// </summary>
    private void LoadMaintenanceConfiguration()
    {
      InformProgressListener(Properties.Resources.CommonStartup_ExecutingMaintenanceModules);
      DateTime timeStamp = DateTime.Now;
      try
      {
        if (!(_configuration.GetSection("MaintenanceConfiguration") is MaintenanceConfiguration maintenanceConfiguration) ||
            maintenanceConfiguration.MaintenanceComponents == null ||
            maintenanceConfiguration.MaintenanceComponents.Count == 0)
        {
          return;
        }
        // ToList takes a snapshot of the matching elements before the loop registers them.
        foreach(MaintenanceConfigurationElement assemblySetting in maintenanceConfiguration.MaintenanceComponents.OfType<MaintenanceConfigurationElement>().ToList())
        {
          if (assemblySetting != null)
          {
            try
            {
              ConfigurationMaintenanceManager.Instance.Register(assemblySetting.Name, assemblySetting.AssemblyName);
            }
            catch (AssemblyLoadException ex)
            {
              Logger.Error(ex, "Load of maintenance component {0} has been skipped due to load errors.", assemblySetting.Name);
            }
          }
        }
      }
      finally
      {
        var registrationElapsed = DateTime.Now.Subtract(timeStamp).TotalMilliseconds;
        Logger.Debug("Registration of maintenance components completed in {0} ms", registrationElapsed);
      }
    }

    /// <summary>
    /// Unlike the other loaders, it sends no progress message, and any failure from Register
    /// propagates.
    /// </summary>
    private void LoadDataIntegrationConnectors()
    {
      if (!(_configuration.GetSection("DataIntegrationConnectorConfiguration") is DataIntegrationConnectorConfiguration
            dataIntegrationConnectorConfiguration) ||
          dataIntegrationConnectorConfiguration.DataIntegrationConnectors == null ||
          dataIntegrationConnectorConfiguration.DataIntegrationConnectors.Count == 0)
      {
        return;
      }

      foreach (object setting in dataIntegrationConnectorConfiguration.DataIntegrationConnectors)
      {
        if (setting is DataIntegrationConnectorElement)
        {
          var dataIntegrationConnectorSetting = setting as DataIntegrationConnectorElement;

          // Rewrites the Folder on the configuration element itself before registration, so a
          // Folder of %DataDirectory%\Import becomes the data directory joined with Import.
          dataIntegrationConnectorSetting.Folder = GetPreprocessedValue(dataIntegrationConnectorSetting.Folder);
          DataIntegrationConnectorManager.Instance.Register(dataIntegrationConnectorSetting);
        }
      }
    }

    /// <summary>
    /// Adds each configured component to ComponentManager, passing the registry path and the
    /// entry's switch name along with its name, assembly and role. Any exception is logged and
    /// rethrown, so one failing component stops the load. Each component also sends its own
    /// progress message.
    /// </summary>
    private void LoadComponents()
    {
      InformProgressListener(Properties.Resources.CommonStartup_LoadingComponents);
      try
      {
        Logger.Debug(Properties.Resources.CommonStartup_LoadingSingleComponent, DateTime.Now);
        if (!(_configuration.GetSection("ComponentLoaderConfiguration") is ComponentLoaderConfiguration componentLoaderConfiguration) ||
            componentLoaderConfiguration.Components == null ||
            componentLoaderConfiguration.Components.Count == 0)
        {
          return;
        }
        foreach (object setting in componentLoaderConfiguration.Components)
        {
          if (setting is ComponentLoaderElement)
          {
            var componentSetting = setting as ComponentLoaderElement;
            InformProgressListener(string.Format(Properties.Resources.CommonStartup_LoadingSingleComponent, componentSetting.Name));
            ComponentManager.Instance.Add(
              componentSetting.Name, 
              componentSetting.AssemblyName, 
              componentSetting.Role,
              ApplicationRegistryPathLocalMachine, 
              componentSetting.RegistrySwitchName);
          }
        }
      }
      catch (System.Exception ex)
      {
        Logger.Error(ex, "Failure while loading configured components.");
        throw;
      }
      finally
      {
        Logger.Debug("Component loading completed: {0}", DateTime.Now);
      }
    }

    /// <summary>
    /// Clears the component manager and the module cache so that ReloadComponents can call
    /// LoadComponents again without the components from the previous load.
    /// </summary>
    private void UnloadComponents()
    {
      ComponentManager.Instance.Reset();
      ApplicationComponentModuleManager.Instance.DestroyCache();
    }

    /// <summary>
    /// Convenience overload that reads the running executable's own configuration file.
    /// </summary>
    public static SystemStartUpHelper CreateNew(ApplicationSystem applicationSystem, System.Reflection.Assembly applicationAssembly, string startupPath)
    {
      return CreateNew(applicationSystem, ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None), applicationAssembly, startupPath);
    }

    /// <summary>
    /// Builds the helper and fills SystemConfigurationManager with the release type, extra release
    /// text, title and revision from the assembly. It also checks online for a newer version and
    /// stores the assembly timestamp used by time-span expiry. The order matters:
    /// SetApplicationSystem must come before LoadRegistrySettings, which throws when no registry
    /// path is set. The start path and any data directory found in the registry are then checked to
    /// be valid, existing folders, and an ArgumentOutOfRangeException is thrown otherwise.
    /// </summary>
    public static SystemStartUpHelper CreateNew(ApplicationSystem applicationSystem, Configuration configuration, System.Reflection.Assembly applicationAssembly, string startupPath)
    {
      Contract.Requires<ArgumentNullException>(applicationAssembly != null);
      Contract.Requires<ArgumentNullException>(configuration != null);
      Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(startupPath));

      var singleton = new SystemStartUpHelper(configuration) { ApplicationRootDirectory = startupPath, ApplicationAssembly = applicationAssembly };

      IsNewMiraVersionAvailable(applicationAssembly);

      string productName = SystemConfigurationManager.Instance.ProductName;
      SystemConfigurationManager.Instance.ReleaseType = GetAssemblyReleaseType(applicationAssembly);
      SystemConfigurationManager.Instance.ReleaseTypeInformation = GetAssemblyReleaseTypeAdditionalInformation(applicationAssembly);
      _evaluationStartTimeStamp = GetAssemblyCompilationDate(applicationAssembly);
      // Title suffix example: product X with release type Beta and extra text RC1 becomes "X [Beta
      // RC1]". A Release build with RC1 becomes "X [RC1]", and a Release build with no extra text
      // stays "X". An assembly with no release attribute reports Undefined, which is not Release,
      // so it gets "[Undefined]".
      var sb = new StringBuilder();
      string sep = string.Empty;
      if (SystemConfigurationManager.Instance.ReleaseType != AssemblyReleaseType.Release)
      {
        sb.Append($"{sep}{Convert.ToString(SystemConfigurationManager.Instance.ReleaseType)}");
        sep = " ";
      }
      if (!string.IsNullOrEmpty(SystemConfigurationManager.Instance.ReleaseTypeInformation))
      {
        sb.Append($"{sep}{SystemConfigurationManager.Instance.ReleaseTypeInformation}");
      }
      string title;
      if (sb.Length > 0)
      {
        title = $"{productName} [{sb}]";
      }
      else
      {
        title = productName;
      }
      SystemConfigurationManager.Instance.ApplicationTitle = title;
      // GetAssemblyVersion can return null, and GetRevisionNumber requires a non-empty string.
      SystemConfigurationManager.Instance.ApplicationRevisionNumber = GetRevisionNumber(GetAssemblyVersion(applicationAssembly));

      singleton.SetApplicationSystem(applicationSystem)
               .LoadRegistrySettings();

      // startupPath was already required to be non-empty above, so this check always passes and
      // both validations always run.
      if (!string.IsNullOrEmpty(startupPath))
      {
        if (!FileSystemHelper.IsDirectoryNameValid(startupPath))
        {
          throw ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>($"Parameter {nameof(startupPath)}: {startupPath} is not a valid directory name");
        }
        if (!FileSystemHelper.DoesFolderExist(startupPath))
        {
          throw ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>($"Parameter {nameof(startupPath)}: Folder {startupPath} is invalid or doesn't exist.");
        }
      }
      // The data directory is validated only when the registry supplied one; an empty value passes
      // here but makes StartLogging throw later.
      string commonDataPath = singleton.ApplicationDataDirectory;
      if (!string.IsNullOrEmpty(commonDataPath))
      {
        if (!FileSystemHelper.IsDirectoryNameValid(commonDataPath))
        {
          throw ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>($"Parameter {nameof(commonDataPath)}: {commonDataPath} is not a valid directory name");
        }
        if (!FileSystemHelper.DoesFolderExist(commonDataPath))
        {
          throw ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>($"Parameter {nameof(commonDataPath)}: Folder {commonDataPath} is invalid or doesn't exist.");
        }
      }
      

      return singleton;
    }

    /// <summary>
    /// Downloads a small XML document and sets the new-version flag and URL in
    /// SystemConfigurationManager when its version is higher than the assembly version. The request
    /// is synchronous, so it blocks CreateNew until it answers or fails. Any failure, including a
    /// malformed version text, is caught and only logged as a warning.
    /// </summary>
    private static void IsNewMiraVersionAvailable(System.Reflection.Assembly applicationAssembly)
    {
      Version currentInstalledVersion = null;
      var locationUri = "";
      
      string XmlUrlLocation = "https://www.vendor.example/download/software/latest_mira.xml";
      XmlTextReader xmlTextReader = null;

      try
      {
        // ServicePointManager settings apply to the whole process, so every later request made
        // through it also uses TLS 1.2.
        ServicePointManager.Expect100Continue = true;
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

        var httpWebRequest = (HttpWebRequest)WebRequest.Create(XmlUrlLocation);
        httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
        xmlTextReader = new XmlTextReader(((HttpWebResponse)httpWebRequest.GetResponse()).GetResponseStream());
        // DTDs are ignored and no resolver is set, so the reader fetches no external entities.
        xmlTextReader.DtdProcessing = DtdProcessing.Ignore;
        xmlTextReader.XmlResolver = null;

        xmlTextReader.MoveToContent();
        var currentValueText = "";

        // Reads only below a root element named Mira. The name of the last opened element decides
        // where the next text node goes: text under version becomes the remote Version, and text
        // under url becomes the download link.
        if ((xmlTextReader.NodeType == XmlNodeType.Element) && (xmlTextReader.Name == "Mira"))
        {
          while (xmlTextReader.Read())
          {
            if (xmlTextReader.NodeType == XmlNodeType.Element)
            {
              currentValueText = xmlTextReader.Name;
            }
            else
            {
              if ((xmlTextReader.NodeType == XmlNodeType.Text) && (xmlTextReader.HasValue))
              {
                switch(currentValueText)
                {
                  case "version":
                    currentInstalledVersion = new Version(xmlTextReader.Value);
                    break;
                  case "url":
                    locationUri = xmlTextReader.Value;
                    break;
                }
              }
            }

          }
        }

      }
      catch (System.Exception)
      {
        Logger.Warning("Can't get ");
      }
      finally
      {
        xmlTextReader?.Close();
      }

      var currentVersion = applicationAssembly.GetName().Version;
      var compareValue = currentVersion.CompareTo(currentInstalledVersion);

      if (compareValue >= 0)
      {
        return;
      }

      SystemConfigurationManager.Instance.IsNewVersionAvailAble = true;
      SystemConfigurationManager.Instance.NewVersionUrl = locationUri;
    }

    /// <summary>
    /// Reads language support settings from the application settings, then picks a language. The
    /// given culture is applied only when CurrentLanguage is already non-null. Otherwise
    /// BaseLanguage is used, and as a last resort CurrentLanguage is applied again.
    /// </summary>
    public SystemStartUpHelper SetSystemLanguage(CultureInfo systemCulture = null)
    {
      SystemConfigurationManager.Instance.SetLanguageSupport(ConfigurationManager.AppSettings[Signatures.ApplicationSettingMultiLanguageBaseKey], ConfigurationManager.AppSettings[Signatures.ApplicationSettingMultiLanguageSupportKey]);
      if (systemCulture != null && SystemConfigurationManager.Instance.CurrentLanguage != null)
      {
        SystemConfigurationManager.Instance.SetLanguage(systemCulture);
      }
      else if (SystemConfigurationManager.Instance.BaseLanguage != null)
      {
        SystemConfigurationManager.Instance.SetLanguage(SystemConfigurationManager.Instance.BaseLanguage);
      }
      else
      {
        SystemConfigurationManager.Instance.SetLanguage(SystemConfigurationManager.Instance.CurrentLanguage);
      }
      return this;
    }

    /// <summary>
    /// Requires SetApplicationSystem to have set the registry path, which CreateNew does. It reads
    /// the ProgramDataFolder value from that local-machine key and, when present, stores it on both
    /// the helper and SystemConfigurationManager; an empty value leaves the earlier directory
    /// unchanged.
    /// </summary>
    public SystemStartUpHelper LoadRegistrySettings()
    {
      if (string.IsNullOrEmpty(ApplicationRegistryPathLocalMachine))
      {
        throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(Properties.Resources.SystemStartUpHelper_RegstryKeyMissing);
      }

      string dataDirectory = RegistryHelper.GetLocalMachineRegistryKeyValue(ApplicationRegistryPathLocalMachine, "ProgramDataFolder", RegistryView.Default);
      if (!string.IsNullOrEmpty(dataDirectory))
      {
        ApplicationDataDirectory = dataDirectory;
        SystemConfigurationManager.Instance.ApplicationDataDirectory = dataDirectory;
      }

      return this;
    }

    /// <summary>
    /// Without an AuthorizationConfiguration section, nothing changes. For each configured type,
    /// the type is registered and instantiated by name. The login verifier or permission manager is
    /// installed only when the instance implements the matching interface; otherwise it is dropped
    /// without an error.
    /// </summary>
    public SystemStartUpHelper ConfigureUserAuthorization()
    {
      InformProgressListener(Properties.Resources.CommonStartup_ConfiguringUserAuthorization);

      if (!(_configuration.GetSection("AuthorizationConfiguration") is UserAuthorizationConfiguration userAuthorizationConfiguration))
      {
        return this;
      }

      // Login verification assignment

      if (userAuthorizationConfiguration.UserAuthorization != null)
      {
        TypeManager.Instance.RegisterType(userAuthorizationConfiguration.UserAuthorization.AssemblyName, userAuthorizationConfiguration.UserAuthorization.Name);
        var instance = TypeManager.Instance.CreateInstance(userAuthorizationConfiguration.UserAuthorization.Name);
        if (instance is ILoginVerifier)
        {
          LoginManager.Instance.InitializeLoginVerifier(instance as ILoginVerifier);
        }
      }

      // Permission assignment

      if (userAuthorizationConfiguration.PermissionAuthorization != null)
      {
        TypeManager.Instance.RegisterType(userAuthorizationConfiguration.PermissionAuthorization.AssemblyName, userAuthorizationConfiguration.PermissionAuthorization.Name);
        var instance = TypeManager.Instance.CreateInstance(userAuthorizationConfiguration.PermissionAuthorization.Name);
        if (instance is IPermissionManager)
        {
          PermissionManager.Instance.ConcretePermissionManager = instance as IPermissionManager;
        }
      }
      return this;
    }

    public SystemStartUpHelper ApplyPrintingService(IPrintService documentPrintManager)
    {
      Contract.Requires<ArgumentNullException>(documentPrintManager != null);

      SystemConfigurationManager.Instance.DocumentPrintManager = documentPrintManager;
      return this;
    }

    /// <summary>
    /// Requires ApplicationDataDirectory to be set, because Path.Combine throws on a null path. It
    /// also links the user interface manager back to this helper, so callers holding the UI manager
    /// can reach ReloadComponents and the other steps.
    /// </summary>
    public SystemStartUpHelper PrepareStartup(IUserInterfaceManager userInterfaceManager, IPrintService documentPrintManager, ICultureManager cultureManager, string helpFile = null)
    {
      Contract.Requires<ArgumentNullException>(userInterfaceManager != null);
      Contract.Requires<ArgumentNullException>(documentPrintManager != null);
      Contract.Requires<ArgumentNullException>(cultureManager != null);

      InformProgressListener(Properties.Resources.CommonStartup_PreparingStartup);

      SystemConfigurationManager.Instance.LogEnvironment();
      // These keys are written as literals here, while SetSystemLanguage reads its keys from
      // Signatures.
      SystemConfigurationManager.Instance.SetLanguageSupport(
        ConfigurationManager.AppSettings["MultiLanguageBase"],
        ConfigurationManager.AppSettings["MultiLanguageSupport"]);
      SystemConfigurationManager.Instance.SetLanguage(SystemConfigurationManager.Instance.CurrentLanguage);
      // The global settings (auto login, confirmations, USB support, ...) of this start; the
      // maintenance reads them only when it runs.
      SystemConfigurationManager.Instance.LoadSystemConfigurationEntries();

      ExceptionFactory.Instance.CultureManager = cultureManager;

      // Register the database resource manager
      GlobalResourceEnquirer.Instance.RegisterResourceManager(new DatabaseResourceManager(String.Empty));

      SystemConfigurationManager.Instance.TemporaryInstrumentDataDirectory = Path.Combine(ApplicationDataDirectory, "InstrumentData");

      userInterfaceManager.HelpUrl = helpFile;
      userInterfaceManager.SystemStartUpHelper = this;
      SystemConfigurationManager.Instance.UserInterfaceManager = userInterfaceManager;

      ApplyPrintingService(documentPrintManager);

      return this;
    }

    /// <summary>
    /// Maps the system to its local-machine registry key; any value not listed explicitly falls
    /// back to the PathTrack path.
    /// </summary>
    private SystemStartUpHelper SetApplicationSystem(ApplicationSystem applicationSystem)
    {
      SystemConfigurationManager.Instance.ApplicationSystem = applicationSystem;
      switch (applicationSystem)
      {
        case ApplicationSystem.Mira:
          ApplicationRegistryPathLocalMachine = Signatures.MiraRegistryPath;
          break;
        case ApplicationSystem.PathTrack:
          ApplicationRegistryPathLocalMachine = Signatures.PathTrackRegistryPath;
          break;
        case ApplicationSystem.BioLink:
          ApplicationRegistryPathLocalMachine = Signatures.BioLinkRegistryPath;
          break;
        default:
          ApplicationRegistryPathLocalMachine = Signatures.PathTrackRegistryPath;
          break;
      }
      SystemConfigurationManager.Instance.ApplicationSystemRegistryPath = ApplicationRegistryPathLocalMachine;
      return this;
    }

    /// <summary>
    /// Call this before Configure so that LoadAssemblies can find the assemblies in the extra path.
    /// </summary>
    public SystemStartUpHelper AddAssemblySearchPath(string path)
    {
      AssemblyManager.Instance.AddAssemblySearchPath(path);
      return this;
    }

    /// <summary>
    /// Each load step depends on the ones before it: assemblies are registered before their types
    /// are used, connectors get connection strings before the connection test, and components and
    /// maintenance modules load only after the database is reachable. Setting the working directory
    /// to the application root lets relative paths in the configuration resolve against it.
    /// </summary>
    public SystemStartUpHelper Configure()
    {
      /**********************************
       * Register components and assemblies
       ***********************************/

      InformProgressListener(Properties.Resources.Common_LoadingComponents);
      // Reset working directory
      Environment.CurrentDirectory = ApplicationRootDirectory;
      SystemConfigurationManager.Instance.TemporaryInstrumentDataDirectory = Path.Combine(ApplicationDataDirectory, "InstrumentData");

      LoadAssemblies();
      LoadDatabaseConnectors();
      CheckDatabaseConnections();
      LoadComponents();
      LoadMaintenanceConfiguration();
      LoadDataIntegrationConnectors();

      return this;
    }

    /// <summary>
    /// Loads components again from the same configuration section after clearing the previous ones;
    /// the assemblies and database connectors stay as they are.
    /// </summary>
    public SystemStartUpHelper ReloadComponents()
    {
      UnloadComponents();
      LoadComponents();
      return this;
    }

    /// <summary>
    /// The callback runs before maintenance so that any parameters it registers are in place when
    /// the modules run. Modules are only those registered earlier by Configure; when no event log
    /// is given, a new one is created for the run.
    /// </summary>
    public SystemStartUpHelper ApplyDatabaseUpdates(ITransformResources resourceTransformer, Action registerDatabaseUpdateParameter = null, EventLog eventLog = null)
    {
      SystemConfigurationManager.Instance.ResourceTransformer = resourceTransformer;
      registerDatabaseUpdateParameter?.Invoke();

      // Perform all updates which are relevant for the software version

      var tempEventLog = eventLog ?? EventLogHelper.Create();
      ConfigurationMaintenanceManager.Instance.RunMaintenance(tempEventLog);

      return this;
    }

    /// <summary>
    /// Throws when the maintenance manager reports the database below the required revision. The
    /// message names Mira for ApplicationSystem.Mira and BioLink for every other system.
    /// </summary>
    public SystemStartUpHelper VerifyRequiredDatabaseRevision()
    {
      if (!ConfigurationMaintenanceManager.Instance.IsRequiredMaintenanceRevision())
      {
        var applicationSystem = SystemConfigurationManager.Instance.ApplicationSystem;
        throw ExceptionFactory.Instance.CreateException<ApplicationException>(string.Format(Properties.Resources.UpdateDatabaseMessage, applicationSystem == ApplicationSystem.Mira ? "Mira" : "BioLink"));
      }

      return this;
    }

    /// <summary>
    /// Starts the logging system
    /// </summary>
    /// <param name="fileName">In case this argument is specified, it will be used for logging, otherwise the application system and 
    /// the release type is used for the log file name.</param>
    /// <returns>This instance</returns>
    public SystemStartUpHelper StartLogging(string fileName = null, bool keepFile = false)
    {
      // Example: ApplicationSystem BioLink and release type Beta with no file name give
      // BioLink_Beta.txt inside the data directory. The full path is also stored in
      // SystemConfigurationManager.
      if (string.IsNullOrEmpty(ApplicationDataDirectory))
      {
        throw ExceptionFactory.Instance.CreateException<InvalidOperationException>("Application data directory isn't defined.");
      }

      string filename = string.IsNullOrEmpty(fileName) ? 
        $"{Convert.ToString(SystemConfigurationManager.Instance.ApplicationSystem)}_{Convert.ToString(SystemConfigurationManager.Instance.ReleaseType)}.txt" :
        fileName;
      string logfile = Path.Combine(ApplicationDataDirectory, filename);
      SystemConfigurationManager.Instance.ApplicationLogFile = logfile;
      Logger.LogTo(SystemConfigurationManager.Instance.ApplicationLogFile, keepFile);
      Logger.Info("Starting logging...");
      return this;
    }

    /// <summary>
    /// Specifies a period before the expiration date in which a warning message about the upcoming
    /// expiration is provided.
    /// </summary>
    public TimeSpan ExpirationGracePeriod { get; set; }

    /// <summary>
    /// Verifies whether the application has expired or not.
    /// ===========================
    /// WARNING: Please note that this method should be called in the main application startup before any configuration
    /// has been done at all.
    /// ===========================
    /// </summary>
    /// <param name="message">Message to display in the message box</param>
    /// <returns>True when the application has expired, false otherwise</returns>
    public bool IsApplicationExpired(out string message)
    {
      // The message may be filled even when the result is false, during the grace period, so
      // callers should show it whenever it is non-empty.
      message = string.Empty;
      AssemblyReleaseType releaseType = SystemConfigurationManager.Instance.ReleaseType;
      // When no entry exists for the release type, FirstOrDefault yields a default pair whose
      // Value is DateTime.MinValue, which means no expiry.
      var expirationDate = _expirationDates.FirstOrDefault(ed => ed.Key == releaseType).Value;
      if (expirationDate != DateTime.MinValue)
      {
        if (DateTime.Compare(DateTime.Now, expirationDate) > 0)
        {
          message = $"Application has expired on {expirationDate:d}.{Environment.NewLine}Please visit our homepage http://www.vendor.example to update your version.";
          return true;
        }
        else
        {
          // In case we come close to an expiration situation, we display an additional information message.
          var graceExpirationDate = expirationDate.Subtract(ExpirationGracePeriod);
          // Example: expiry at moment E with the default 10-day grace period gives a warning from
          // E minus 10 days until E; after E the method returns true.
          if (DateTime.Compare(DateTime.Now, graceExpirationDate) > 0)
          {
            message = $"Application is about to expire on {expirationDate:d}.{Environment.NewLine}Please visit our homepage http://www.vendor.example to update your version.";
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Sets the expiration date for the given release types.
    /// </summary>
    /// <param name="expirationPeriodTimeSpan">TimeSpan object which defines the expiration period</param>
    /// <param name="releaseTypes">Release type list for which the expiration is valid for</param>
    public SystemStartUpHelper SetExpirationDate(TimeSpan expirationPeriodTimeSpan, AssemblyReleaseType[] releaseTypes)
    {
      if (releaseTypes != null && releaseTypes.Any())
      {
        // Expiration date is always start date (e. g. compilation date) + offset time span
        var timeStamp = _evaluationStartTimeStamp ?? DateTime.Now;
        DateTime expirationDate = timeStamp.Add(expirationPeriodTimeSpan);
        foreach(AssemblyReleaseType releaseType in releaseTypes)
        {
          if (!_expirationDates.ContainsKey(releaseType))
          {
            _expirationDates.Add(releaseType, expirationDate);
          }
          else
          {
            _expirationDates[releaseType] = expirationDate;
          }
        }
      }
      return this;
    }

    /// <summary>
    /// Same add-or-overwrite rule as the time-span overload, but it stores the given moment as it
    /// is.
    /// </summary>
    public SystemStartUpHelper SetExpirationDate(DateTime expirationData, AssemblyReleaseType[] releaseTypes)
    {
      if (releaseTypes != null && releaseTypes.Any())
      {
        foreach(AssemblyReleaseType releaseType in releaseTypes)
        {
          if (!_expirationDates.ContainsKey(releaseType))
          {
            _expirationDates.Add(releaseType, expirationData);
          }
          else
          {
            _expirationDates[releaseType] = expirationData;
          }
        }
      }
      return this;
    }

    public SystemStartUpHelper SubscribeProgressInformation(EventHandler<ProgressingEventArgs> showProgressInformation)
    {
      ProgressingEventHandler += showProgressInformation;
      return this;
    }

    public SystemStartUpHelper UnsubscribeProgressInformation(EventHandler<ProgressingEventArgs> showProgressInformation)
    {
      if (ProgressingEventHandler != null)
      {
        ProgressingEventHandler -= showProgressInformation;
      }
      return this;
    }

    public SystemStartUpHelper VerifyRequiredClientVersion()
    {

      return this;
    }

    /// <summary>
    /// Replaces the %DataDirectory% and %ApplicationDirectory% placeholders, case-sensitively, with
    /// the current directories. A directory that is not set becomes an empty string, and a null or
    /// empty input is returned unchanged. Example: %ApplicationDirectory%\db with root C:\App
    /// becomes C:\App\db.
    /// </summary>
    private string GetPreprocessedValue(string value)
    {
      if (string.IsNullOrEmpty(value))
      {
        return value;
      }
      return value.Replace("%DataDirectory%", ApplicationDataDirectory ?? string.Empty).Replace("%ApplicationDirectory%", ApplicationRootDirectory ?? string.Empty);
    }

    public static int GetRevisionNumber(string productVersion)
    {
      Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(productVersion));
      var revisionNumber = 0;
      string[] versions = productVersion.Split('.');
      if (versions.Length >= 4)
      {
        if (!int.TryParse(versions[3], out revisionNumber))
        {
          revisionNumber = 0;
        }
      }
      return revisionNumber;
    }

    /// <summary>
    /// Does nothing when no one has subscribed; the handler is called synchronously on the caller's
    /// thread.
    /// </summary>
    private void InformProgressListener(string text)
    {
      if (ProgressingEventHandler != null)
      {
        var e = new ProgressingEventArgs(-1) { OverallStepDescription = text };
        ProgressingEventHandler(this, e);
      }
    }

    private static string GetAssemblyTitle(System.Reflection.Assembly assembly)
    {
      Contract.Requires<ArgumentNullException>(assembly != null);
      
      // Uses the first non-empty title attribute; without one, the name comes from the executing
      // assembly's code base rather than the assembly passed in.
      if (assembly != null)
      {
      // Retrieve the title of the assembly
        object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
        var titleAttribute = attributes.Cast<AssemblyTitleAttribute>().FirstOrDefault(aa => !string.IsNullOrEmpty(aa.Title));
        if (titleAttribute != null)
        {
          return titleAttribute.Title;
        }
        else
        {
          return Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
        }
      }
      return null;
    }

    private static string GetAssemblyVersion(System.Reflection.Assembly assembly)
    {
      Contract.Requires<ArgumentNullException>(assembly != null);

      // Tries the version attribute first and falls back to the file version attribute; it returns
      // null when neither has a value.
      if (assembly != null)
      {
        // Retrieve the version of the assembly
        object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyVersionAttribute), false);
        var versionAttribute = attributes.Cast<AssemblyVersionAttribute>().FirstOrDefault(aa => !string.IsNullOrEmpty(aa.Version));
        if (versionAttribute != null)
        {
          return versionAttribute.Version;
        }
        else
        {
          // Retrieve the file version of the assembly
          var customAttributes = assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
          var attribute = customAttributes.Cast<AssemblyFileVersionAttribute>().FirstOrDefault(aa => !string.IsNullOrEmpty(aa.Version));
          if (attribute != null)
          {
            return attribute.Version;
          }
        }
      }
      return null;
    }

    private static AssemblyReleaseType GetAssemblyReleaseType(System.Reflection.Assembly assembly)
    {
      Contract.Requires<ArgumentNullException>(assembly != null);
      
      if (assembly != null)
      {
        // Uses the first release type attribute and returns Undefined when the assembly has none.
        AssemblyReleaseTypeAttribute ct = (AssemblyReleaseTypeAttribute)assembly.GetCustomAttributes(typeof(AssemblyReleaseTypeAttribute), false).Cast<AssemblyReleaseTypeAttribute>().FirstOrDefault();
        if (ct != null)
        {
          return ct.EReleaseType;
        }
      }
      return AssemblyReleaseType.Undefined;
    }

    private static string GetAssemblyReleaseTypeAdditionalInformation(System.Reflection.Assembly assembly)
    {
      Contract.Requires<ArgumentNullException>(assembly != null);

      if (assembly != null)
      {
        AssemblyReleaseTypeAdditionalInformationAttribute ct = (AssemblyReleaseTypeAdditionalInformationAttribute)assembly.GetCustomAttributes(typeof(AssemblyReleaseTypeAdditionalInformationAttribute), false).Cast<AssemblyReleaseTypeAdditionalInformationAttribute>().FirstOrDefault();
        if (ct != null)
        {
          return ct.Information;
        }
      }
      return null;
    }

    /// <summary>
    /// Reads the first 2048 bytes of the assembly file. It takes a 32-bit offset stored at byte 60,
    /// then a 32-bit seconds count eight bytes past that offset, and converts it from UTC seconds
    /// since 1970 to local time. Any failure, such as no file location, an unreadable file or an
    /// offset beyond the buffer, is swallowed and the current time is returned.
    /// </summary>
    private static DateTime GetAssemblyCompilationDate(System.Reflection.Assembly assembly)
    {
      Contract.Requires<ArgumentNullException>(assembly != null);

      DateTime result = DateTime.Now;
      try
      {
        var location = assembly.Location;
        var bytes = new byte[2048];
        Stream s = null;
        try
        {
          s = new FileStream(location, FileMode.Open, FileAccess.Read);
          s.Read(bytes, 0, 2048);
        }
        finally
        {
          s?.Close();
        }

        int offset = BitConverter.ToInt32(bytes, 60);
        int secondsSince1970 = BitConverter.ToInt32(bytes, offset + 8);

        result = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        result = result.AddSeconds(secondsSince1970);
        result = result.ToLocalTime();
      }
      catch (System.Exception)
      {
        // Intentionally left empty
      }
      return result;
    }

  }
}
