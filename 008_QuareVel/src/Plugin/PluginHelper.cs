/*
 * Sets context as the Context of plugin when it implements IPlugin; any other object, or null, is
 * left untouched.
 */
using QuareVel.DataPersistence;
using System.Diagnostics.CodeAnalysis;

namespace QuareVel.Plugin
{
  public static class PluginHelper
  {
    public static void ApplyContext(object plugin, UnitOfWork context)
    {
      if (plugin is IPlugin)
      {
        IPlugin temp = plugin as IPlugin;
        if (temp != null)
          temp.Context = context;
      }
    }
  }
}
