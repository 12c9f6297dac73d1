/*
 * Selects the loaded instrument plugins that offer at least one user command, returned as an
 * observable collection.
 */
using System.Linq;
using System.Collections.ObjectModel;
using QuareVel.Extensions;
using QuareVel.SystemConfiguration.Component;

namespace QuareVel.InstrumentManagement
{
    public static class InstrumentPluginHelper
    {
        public static ObservableCollection<IInstrumentPlugin> GetActiveInstrumentPlugins()
        {
            // A plugin is kept if any one of its four Show commands is non-null.
            return ComponentManager.Instance.Plugins
                .OfType<IInstrumentPlugin>()
                .Where(p => p.ShowDataDownloadCommand != null || p.ShowDataUploadCommand != null || p.ShowConfigurationSynchronizationCommand != null || p.ShowImportFirmwareFilesCommand != null)
                .ToObservableCollection();
        }
    }
}
