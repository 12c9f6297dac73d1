namespace QuareVel.SystemConfiguration.Viewer.WindowsForms
{
  using System;

  using QuareVel.Plugin;
  using QuareVel.SystemConfiguration.Viewer.WindowsForms.ComponentBrowser;
  using QuareVel.SystemConfiguration.Viewer.WindowsForms.Properties;

  /// <summary>
  /// The system configuration component with its screen: the main window shows the
  /// <see cref="SystemConfigurationViewer"/> as the component's main module.
  /// </summary>
  public class SystemConfigurationComponent : QuareVel.SystemConfiguration.SystemConfigurationComponent, IProvideMainModule
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="SystemConfigurationComponent"/> class.
    /// </summary>
    public SystemConfigurationComponent()
    {
      this.Name = Resources.SystemConfigurationComponent_ComponentName;
      this.Description = Resources.SystemConfigurationComponent_ComponentDescription;
      this.MainModule = typeof(SystemConfigurationViewer);
    }

    /// <summary>
    /// Gets the type of the main screen.
    /// </summary>
    public Type MainModule { get; private set; }
  }
}
