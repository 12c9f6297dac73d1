/*
 * Reads settings keyed by component Guid and setting name. The generic overload, limited to value
 * types, takes a fallback that defaults to default(T); the string overload takes none.
 */
using System;

namespace QuareVel.SystemConfiguration.Contracts.Services
{
    public interface ISystemConfigurationReadingService
    {
        T GetSettingOrDefault<T>(Guid componentId, string settingName, T fallback = default(T)) where T : struct;
        string GetSettingOrDefault(Guid componentId, string settingName);
    }
}
