/*
 * Source of system configuration entries, visible only inside this assembly, returning either all
 * of them as an observable collection or one by component and key.
 */
using System;
using System.Collections.ObjectModel;

namespace QuareVel.SystemConfiguration
{
    internal interface IProvideSystemConfigurationEntries
    {
        ObservableCollection<SystemConfigurationEntry> GetAll();

        SystemConfigurationEntry GetValue(Guid componentId, string key);
    }
}
