using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using QuareVel.Exception;
using QuareVel.Infrastructure;
using QuareVel.Logging;
using QuareVel.Plugin;
using QuareVel.RegistryManagement;
using QuareVel.ResourceManager;
using QuareVel.Singleton;

namespace QuareVel.SystemConfiguration.Component
{
  /// <summary>
  /// Holds the components (plug-ins) of the running program, as the component loader section of
  /// the app.config lists them or as other components add them.
  /// </summary>
  public class ComponentManager
  {
    #region Ctor

    private ComponentManager()
    {
      _plugins = new List<IPlugin>();
    }

    #endregion

    #region Singleton

    public static ComponentManager Instance { get { return Singleton<ComponentManager>.Instance; } }

    #endregion

    #region Private members

    private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);
    private readonly List<IPlugin> _plugins;

    #endregion

    #region Public members

    /// <summary>
    /// The components, in the order they were added.
    /// </summary>
    public IEnumerable<IPlugin> Plugins
    {
      get { return _plugins.ToList(); }
    }

    /// <summary>
    /// Gets the components that implement <typeparamref name="T"/>.
    /// </summary>
    public IEnumerable<T> Get<T>()
    {
      return Plugins.OfType<T>();
    }

    /// <summary>
    /// Adds a component; one with the same fingerprint is added only once.
    /// </summary>
    public void Add(IPlugin plugin)
    {
      if (plugin != null && _plugins.All(p => p.Fingerprint != plugin.Fingerprint))
      {
        _plugins.Add(plugin);
        // The texts of the plug-in (names of enum members, of tests, ...) become available to
        // all, as GlobalResourceEnquirer looks them up.
        (plugin as IProvideResources)?.ResourceProviders?.ForEach(GlobalResourceEnquirer.Instance.RegisterResourceManager);
      }
    }

    /// <summary>
    /// Creates the component class <paramref name="name"/> of the assembly and adds it. A component
    /// with a registry switch is loaded only while the switch (a value under the registry path) is
    /// set to 1 or true.
    /// </summary>
    public void Add(string name, string assemblyName, string role, string registryPath, string registrySwitchName)
    {
      if (!string.IsNullOrEmpty(registrySwitchName))
      {
        string switchValue = RegistryHelper.GetLocalMachineRegistryKeyValue(registryPath, registrySwitchName, RegistryView.Default);
        if (!string.Equals(switchValue, "1", StringComparison.Ordinal) && !string.Equals(switchValue, bool.TrueString, StringComparison.OrdinalIgnoreCase))
        {
          Logger.Info("Component {0} is switched off by {1}\\{2}.", name, registryPath, registrySwitchName);
          return;
        }
      }

      if (!TypeManager.Instance.RegisterType(assemblyName, name))
      {
        throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(string.Format("The component {0} can't be found in assembly {1}.", name, assemblyName));
      }

      var plugin = TypeManager.Instance.CreateInstance(name) as IPlugin;
      if (plugin == null)
      {
        throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(string.Format("The component {0} of assembly {1} is no plug-in.", name, assemblyName));
      }

      Logger.Debug("Loaded component {0} ({1}) in role {2}.", plugin.Name, name, role);
      Add(plugin);
    }

    /// <summary>
    /// Removes all components.
    /// </summary>
    public void Reset()
    {
      _plugins.Clear();
    }

    #endregion
  }
}
