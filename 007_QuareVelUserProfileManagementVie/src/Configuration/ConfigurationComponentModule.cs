/*
 * Declares the configuration module for the application framework. Its constructor sets a fixed
 * Id, display texts and an image from the project resources, and a ConfigurationController bound
 * to this module.
 */
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.ModelViewController;
using System;

namespace QuareVel.UserProfileManagement.Viewer.WindowsForms.Configuration
{
  /// <summary>
  /// Provides the component module for the user profile management configuration.
  /// </summary>
  public class ConfigurationComponentModule : ApplicationComponentModuleBase<ConfigurationManager, ConfigurationEditor>
  {
    #region Construction and Destruction

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigurationComponentModule"/> class.
    /// </summary>
    public ConfigurationComponentModule()
    {
      // A constant Guid keeps the module's Id the same on every run.
      base.Id = new Guid("DD93D1F6-4FDB-4673-88BC-E8AC59E61493");
      base.Name = UserProfileManagement.Viewer.WindowsForms.Properties.Resources.ConfigurationComponentModule_ModuleName;
      base.ShortcutName = UserProfileManagement.Viewer.WindowsForms.Properties.Resources.ConfigurationComponentModule_ModuleShortcutName;
      base.Description = UserProfileManagement.Viewer.WindowsForms.Properties.Resources.ConfigurationComponentModule_ModuleDescription;
      // Passing this ties the controller to this module. The controller's constructor builds the
      // model, the editor view and its state machine.
      base.Controller = new ConfigurationController(this);
      base.Image = UserProfileManagement.Viewer.WindowsForms.Properties.Resources.Profiles;
    }

    #endregion Construction and Destruction
  }
}
