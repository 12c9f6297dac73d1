using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using QuareVel.Culture;
using QuareVel.DataExchange;
using QuareVel.DataPersistence;
using QuareVel.Infrastructure;
using QuareVel.Logging;
using QuareVel.Login;
using QuareVel.ResourceManager;
using QuareVel.Singleton;
using QuareVel.SystemConfiguration.Assembly;
using QuareVel.SystemConfiguration.Component;
using QuareVel.SystemConfiguration.PersistenceLayer;
using QuareVel.SystemConfiguration.Services;
using QuareVel.UserInterface;

namespace QuareVel.SystemConfiguration
{
  /// <summary>
  /// Holds the configuration of the running program: what the start-up found out (system,
  /// release, folders, languages), the services it was given (user interface, printing) and the
  /// global settings stored in the SystemConfiguration table.
  /// </summary>
  public class SystemConfigurationManager
  {
    #region Constants

    private const string KeyAutoLoginUserId = "AutoLoginUserId";
    private const string KeyTrackingSystem = "TrackingSystem";
    private const string KeyUserManagementOnInstrument = "UserManagementOnInstrument";
    private const string KeySupportUsbOnly = "SupportUsbOnly";
    private const string KeyDisplayMessageAfterSuccessfullyDeletion = "DisplayMessageAfterSuccessfullyDeletion";
    private const string KeyDisplayMessageAfterSuccessfullyStorage = "DisplayMessageAfterSuccessfullyStorage";

    #endregion

    #region Private members

    private static readonly ILogger Logger = LogFactory.Instance.Create(Log.SystemConfiguration);
    private readonly List<string> _backupFiles = new List<string>();
    private readonly List<string> _systemMessages = new List<string>();
    private List<SystemConfigurationEntry> _systemConfigurationEntries;

    #endregion

    #region Ctor

    /// <summary>
    /// The settings start with the values that apply while the table holds none, the languages
    /// with those of the program's app.config (the components that the start loads read the base
    /// language).
    /// </summary>
    private SystemConfigurationManager()
    {
      CurrentLanguage = CultureInfo.CurrentUICulture;
      SupportedLanguages = new List<CultureInfo>();
      SetLanguageSupport(System.Configuration.ConfigurationManager.AppSettings[Signatures.ApplicationSettingMultiLanguageBaseKey], System.Configuration.ConfigurationManager.AppSettings[Signatures.ApplicationSettingMultiLanguageSupportKey]);
      ApplySettings(new Dictionary<string, SystemConfigurationEntry>());
    }

    #endregion

    #region Singleton

    public static SystemConfigurationManager Instance { get { return Singleton<SystemConfigurationManager>.Instance; } }

    #endregion

    #region Application

    /// <summary>
    /// The product name of the program's entry assembly.
    /// </summary>
    public string ProductName
    {
      get
      {
        var entryAssembly = System.Reflection.Assembly.GetEntryAssembly();
        var product = entryAssembly?.GetCustomAttributes(typeof(AssemblyProductAttribute), false).Cast<AssemblyProductAttribute>().FirstOrDefault();
        return !string.IsNullOrEmpty(product?.Product) ? product.Product : Process.GetCurrentProcess().ProcessName;
      }
    }

    public ApplicationSystem ApplicationSystem { get; set; }

    public string ApplicationSystemRegistryPath { get; set; }

    public AssemblyReleaseType ReleaseType { get; set; }

    public string ReleaseTypeInformation { get; set; }

    public string ApplicationTitle { get; set; }

    public int ApplicationRevisionNumber { get; set; }

    public bool IsNewVersionAvailAble { get; set; }

    public string NewVersionUrl { get; set; }

    public string ApplicationDataDirectory { get; set; }

    public string TemporaryInstrumentDataDirectory { get; set; }

    public string ApplicationLogFile { get; set; }

    public Dictionary<string, string> CommandLineArguments { get; set; }

    public bool AllowAllInstruments { get; set; }

    /// <summary>
    /// True while a debugger is attached; the database version is then kept under the developer key.
    /// </summary>
    public bool RunsInDeveloperEnvironment
    {
      get { return Debugger.IsAttached; }
    }

    public IUserInterfaceManager UserInterfaceManager { get; set; }

    public IPrintService DocumentPrintManager { get; set; }

    public ITransformResources ResourceTransformer { get; set; }

    public ImportStoreStrategy ImportStoreStrategy { get; set; }

    /// <summary>
    /// Messages for the user collected during the start, e.g. by the database updates.
    /// </summary>
    public ReadOnlyCollection<string> SystemMessages
    {
      get { return _systemMessages.AsReadOnly(); }
    }

    /// <summary>
    /// The database files that are backed up when their data changes.
    /// </summary>
    public ReadOnlyCollection<string> BackupFiles
    {
      get { return _backupFiles.AsReadOnly(); }
    }

    #endregion

    #region Components

    public bool IsUserManagementActive
    {
      get { return ComponentManager.Instance.Plugins.Any(p => p.Fingerprint == Signatures.ComponentUserProfileManagement); }
    }

    public bool IsSiteAndFacilityManagementActive
    {
      get { return ComponentManager.Instance.Plugins.Any(p => p.Fingerprint == Signatures.ComponentSiteFacilityManagement); }
    }

    public ISupportUserProfileManagement UserProfileManagement
    {
      get { return ComponentManager.Instance.Plugins.OfType<ISupportUserProfileManagement>().FirstOrDefault(); }
    }

    public ISupportSiteFacilityManagement SiteFacilityManagement
    {
      get { return ComponentManager.Instance.Plugins.OfType<ISupportSiteFacilityManagement>().FirstOrDefault(); }
    }

    #endregion

    #region Languages

    public CultureInfo BaseLanguage { get; private set; }

    /// <summary>
    /// The two letter code of the base language, e.g. "fa"; empty while none is set.
    /// </summary>
    public string BaseLanguageIdentifier
    {
      get { return BaseLanguage == null ? string.Empty : BaseLanguage.TwoLetterISOLanguageName; }
    }

    public List<CultureInfo> SupportedLanguages { get; private set; }

    public CultureInfo CurrentLanguage { get; private set; }

    public CultureInfo CurrentUserLanguage
    {
      get { return CurrentLanguage; }
    }

    /// <summary>
    /// Sets the base language and the languages the program offers, e.g. "en" and "en,de,fr".
    /// The base language is always offered; an empty base leaves the languages as they are.
    /// </summary>
    public void SetLanguageSupport(string baseLanguage, string supportedLanguages)
    {
      if (string.IsNullOrWhiteSpace(baseLanguage))
      {
        return;
      }

      BaseLanguage = CultureInfo.GetCultureInfo(baseLanguage.Trim());
      SupportedLanguages = (supportedLanguages ?? string.Empty)
        .Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
        .Select(l => CultureInfo.GetCultureInfo(l.Trim()))
        .Concat(new[] { BaseLanguage })
        .Distinct()
        .ToList();
    }

    /// <summary>
    /// Makes the language the user interface language of this thread and of the threads started
    /// later. A null language is ignored.
    /// </summary>
    public void SetLanguage(CultureInfo language)
    {
      if (language == null)
      {
        return;
      }

      CurrentLanguage = language;
      Thread.CurrentThread.CurrentUICulture = language;
      CultureInfo.DefaultThreadCurrentUICulture = language;
      CultureHelper.SetDefaultCulture(language);
    }

    #endregion

    #region Global settings

    public StorageConfirmation InformUserAfterSuccessfulStorageOperation { get; set; }

    public DeletionConfirmation InformUserAfterSuccessfulDeleteOperation { get; set; }

    public UserManagementOnInstrument DoUserManagementOnInstrument { get; set; }

    public SupportUsb SupportUsbOnly { get; set; }

    public TrackingSytem TrackingSystem { get; set; }

    public Guid? AutoLoginUserId { get; set; }

    /// <summary>
    /// Reads the settings of the SystemConfiguration table and applies the global ones.
    /// </summary>
    public void LoadSystemConfigurationEntries()
    {
      using (var context = new UnitOfWork())
      {
        var provider = new SystemConfigurationEntriesProvider { Context = context };
        _systemConfigurationEntries = provider.GetAll().ToList();
      }

      ApplySettings(_systemConfigurationEntries
        .Where(e => e.ComponentId == Signatures.ComponentPathSystemConfiguration && e.Key != null)
        .GroupBy(e => e.Key)
        .ToDictionary(g => g.Key, g => g.First()));
    }

    /// <summary>
    /// Gets the value of a setting of a component; <c>null</c> if it isn't set.
    /// </summary>
    public string GetSystemConfigurationValue(Guid componentId, string key)
    {
      if (_systemConfigurationEntries == null)
      {
        LoadSystemConfigurationEntries();
      }

      return _systemConfigurationEntries
        .FirstOrDefault(e => e.ComponentId == componentId && string.Equals(e.Key, key, StringComparison.OrdinalIgnoreCase))?.Value;
    }

    /// <summary>
    /// Gets the value of a setting of a component as number; <c>null</c> if it isn't set or no number.
    /// </summary>
    public int? GetSystemConfigurationValueAsInt(Guid componentId, string key)
    {
      return int.TryParse(GetSystemConfigurationValue(componentId, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : (int?)null;
    }

    /// <summary>
    /// Changes the value of a setting of a component; <see cref="StoreConfigurationChanges"/> writes it.
    /// </summary>
    public void SetSystemConfigurationValue(Guid componentId, string key, object value)
    {
      if (_systemConfigurationEntries == null)
      {
        LoadSystemConfigurationEntries();
      }

      var entry = _systemConfigurationEntries.FirstOrDefault(e => e.ComponentId == componentId && string.Equals(e.Key, key, StringComparison.OrdinalIgnoreCase));
      if (entry == null)
      {
        entry = new SystemConfigurationEntry { Id = Guid.NewGuid(), ComponentId = componentId, Key = key };
        _systemConfigurationEntries.Add(entry);
      }
      entry.Value = Convert.ToString(value, CultureInfo.InvariantCulture);
      entry.IsChanged = true;
    }

    /// <summary>
    /// Writes the changed settings to the SystemConfiguration table.
    /// </summary>
    public void StoreConfigurationChanges()
    {
      if (_systemConfigurationEntries == null)
      {
        return;
      }

      using (var context = SystemConfigurationContext.Create())
      {
        var writingService = new SystemConfigurationWritingService(context);
        foreach (var entry in _systemConfigurationEntries.Where(e => e.IsChanged))
        {
          writingService.Set(entry.ComponentId ?? Guid.Empty, entry.Key, entry.Value);
          entry.IsChanged = false;
        }
      }
    }

    /// <summary>
    /// Forgets the settings read and the changes not stored, so the next read takes them from the table again.
    /// </summary>
    public void ResetConfigurationChanges()
    {
      _systemConfigurationEntries = null;
    }

    /// <summary>
    /// Applies the global settings; a missing or unreadable value gets the value the system
    /// configuration view falls back to.
    /// </summary>
    private void ApplySettings(Dictionary<string, SystemConfigurationEntry> entries)
    {
      InformUserAfterSuccessfulStorageOperation = GetSetting(entries, KeyDisplayMessageAfterSuccessfullyStorage, StorageConfirmation.No);
      InformUserAfterSuccessfulDeleteOperation = GetSetting(entries, KeyDisplayMessageAfterSuccessfullyDeletion, DeletionConfirmation.No);
      DoUserManagementOnInstrument = GetSetting(entries, KeyUserManagementOnInstrument, UserManagementOnInstrument.No);
      SupportUsbOnly = GetSetting(entries, KeySupportUsbOnly, SupportUsb.No);
      TrackingSystem = GetSetting(entries, KeyTrackingSystem, TrackingSytem.None);
      AutoLoginUserId = entries.TryGetValue(KeyAutoLoginUserId, out SystemConfigurationEntry entry) && Guid.TryParse(entry.Value, out Guid userId) && userId != Guid.Empty
        ? userId
        : (Guid?)null;
    }

    private static T GetSetting<T>(Dictionary<string, SystemConfigurationEntry> entries, string key, T fallback) where T : struct
    {
      return entries.TryGetValue(key, out SystemConfigurationEntry entry) && Enum.TryParse(entry.Value, true, out T value) ? value : fallback;
    }

    #endregion

    #region Session

    /// <summary>
    /// Gets the id of the user logged in; <see cref="Guid.Empty"/> while nobody is.
    /// </summary>
    public Guid GetLoggedInUserId()
    {
      return LoginManager.Instance.LoggedInUserData?.Id ?? Guid.Empty;
    }

    public void AddSystemMessage(string message)
    {
      Logger.Info("{0}", message);
      _systemMessages.Add(message);
    }

    public void AddBackupFile(string fileName)
    {
      if (!_backupFiles.Contains(fileName, StringComparer.OrdinalIgnoreCase))
      {
        _backupFiles.Add(fileName);
      }
    }

    public void ResetBackup()
    {
      _backupFiles.Clear();
    }

    /// <summary>
    /// Writes the program and its environment to the log.
    /// </summary>
    public void LogEnvironment()
    {
      Logger.Info("{0} ({1}, {2} {3}), revision {4}", ApplicationTitle, ApplicationSystem, ReleaseType, ReleaseTypeInformation, ApplicationRevisionNumber);
      Logger.Info("Operating system {0}, {1}-bit process, CLR {2}", Environment.OSVersion, IntPtr.Size * 8, Environment.Version);
      Logger.Info("Culture {0}, UI culture {1}, base language {2}", CultureInfo.CurrentCulture, CurrentLanguage, BaseLanguage);
      Logger.Info("Data directory {0}, registry path {1}", ApplicationDataDirectory, ApplicationSystemRegistryPath);
    }

    #endregion
  }
}
