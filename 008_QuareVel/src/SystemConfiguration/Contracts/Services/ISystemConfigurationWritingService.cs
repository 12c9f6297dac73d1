/*
 * Writes settings keyed by component Guid and setting name, with a generic overload for value
 * types and a separate one for strings.
 */
using System;

namespace QuareVel.SystemConfiguration.Contracts.Services
{
    public interface ISystemConfigurationWritingService
    {
        void Set<T>(Guid componentId, string settingName, T settingValue) where T : struct;
        void Set(Guid componentId, string settingName, string settingValue);
    }
}
