/*
 * Filters the plugins held by ComponentManager.Instance down to those implementing
 * IProvideDataExchangeModules and returns them as a new ObservableCollection. One selection keeps
 * plugins that have a configuration module, the other keeps those that have an export command.
 */
namespace QuareVel.DataExchange
{
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Extensions;
    using SystemConfiguration.Component;

    [ExcludeFromCodeCoverage]
    public class DataExchangePluginHelper
    {
        /// <summary>
        /// A plugin with both a configuration module and an export command appears in both
        /// collections.
        /// </summary>
        public static ObservableCollection<IProvideDataExchangeModules> GetActiveConfigurableDataExchangePlugins()
        {
            return
                ComponentManager.Instance.Plugins.OfType<IProvideDataExchangeModules>()
                    .Where(p => p.ConfigurationModule != null)
                    .ToObservableCollection();
        }

        public static ObservableCollection<IProvideDataExchangeModules> GetActiveDataExchangeExportPlugins()
        {
            return
                ComponentManager.Instance.Plugins.OfType<IProvideDataExchangeModules>()
                    .Where(p => p.ExportCommand != null)
                    .ToObservableCollection();
        }
    }
}
