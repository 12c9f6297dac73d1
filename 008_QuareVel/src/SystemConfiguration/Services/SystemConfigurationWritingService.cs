/*
 * Writes configuration entries by component id and setting name into the persistence context,
 * updating a matching entry or adding a new one. Both overloads turn the value into text and look
 * up the first entry with matching id and key. They call Save only when the stored text changes or
 * a new entry is created. Failures are logged and rethrown.
 */
using System;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.Logging;
using QuareVel.SystemConfiguration.Contracts.Services;
using QuareVel.SystemConfiguration.PersistenceLayer;
using ILogger = QuareVel.Logging.ILogger;

namespace QuareVel.SystemConfiguration.Services
{
    public class SystemConfigurationWritingService : ISystemConfigurationWritingService
    {
        #region private fields

        private readonly ISystemConfigurationContext _systemConfigurationContext;

        /// <summary>
        /// Static logger shared by all instances; records changes at info level and failures at
        /// error level.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);

        #endregion

        #region constructor

        public SystemConfigurationWritingService(ISystemConfigurationContext systemConfigurationContext)
        {
            Contract.Requires<ArgumentNullException>(systemConfigurationContext != null);
            _systemConfigurationContext = systemConfigurationContext;
        }
        
        #endregion

        #region ISystemConfiguratonWritingService Members

        /// <summary>
        /// Receives the setting for the given component and key.
        /// </summary>
        /// <typeparam name="T">Type of the setting.</typeparam>
        /// <param name="componentId">ID of the component, for which the setting was intended.</param>
        /// <param name="settingName">String that created the key of the setting.</param>
        /// <param name="settingValue">Value for the setting.</param>
        public void Set<T>(Guid componentId, string settingName, T settingValue) where T:struct
        {
            try
            {
                string settingStringValue = null;
                // Enums go through Convert.ToString of the boxed value, which yields the member
                // name for a defined value, e.g. "Release" rather than its number. Other types use
                // ToString, so bool becomes "True" or "False". The reading service parses both
                // back, ignoring case.
                if (typeof (T).IsEnum)
                    settingStringValue = Convert.ToString(settingValue as Enum);
                else
                    settingStringValue = settingValue.ToString();

                var dbEntry = _systemConfigurationContext.SystemConfigurationEntries.FirstOrDefault(s => s.ComponentId == componentId && s.Key == settingName);

                if (dbEntry != null)
                {
                    // Ordinal comparison skips both the write and the Save when the stored text
                    // already equals the new text; a difference only in letter case still counts
                    // as a change.
                    if (String.CompareOrdinal(dbEntry.Value, settingStringValue) != 0)
                    {
                        Logger.Info("Changing configuration value {0} of component ID {1} from {2} to {3}",
                                    settingName, componentId, dbEntry.Value, settingStringValue);
                        dbEntry.Value = settingStringValue;
                        _systemConfigurationContext.Save();
                    }
                }
                else
                {
                    // A missing entry is created with a fresh Guid as Id, added to the set and
                    // saved right away.
                    Logger.Info("Setting up new configuration value {2} for setting {0} of component ID {1} with {2}",
                                settingName, componentId, settingStringValue);
                    var setting = new SystemConfigurationEntry()
                                      {Id = Guid.NewGuid(), ComponentId = componentId, Key = settingName, Value = settingStringValue};
                    _systemConfigurationContext.SystemConfigurationEntries.AddObject(setting);
                    _systemConfigurationContext.Save();
                }
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while writing system configuration settings {0} for component {1}",
                             new object[] {settingName, componentId});
                // Rethrown after logging, so callers still receive the original exception.
                throw;
            }
        }

        /// <summary>
        /// Receives the setting for the given component and key.
        /// </summary>
        /// <param name="componentId">ID of the component, that wants to access the configuration.</param>
        /// <param name="settingName">Key for the setting.</param>
        /// <param name="settingValue">Value for the setting.</param>
        public void Set(Guid componentId, string settingName, String settingValue)
        {
            try
            {
                // The string overload stores the value exactly as given, null included, with no
                // conversion step.
                string stringValue = settingValue;

                var dbEntry = _systemConfigurationContext.SystemConfigurationEntries.FirstOrDefault(s => s.ComponentId == componentId && s.Key == settingName);

                if (dbEntry != null)
                {
                    // CompareOrdinal treats null as equal only to null, so replacing null with
                    // text, or text with null, is saved.
                    if (String.CompareOrdinal(dbEntry.Value, stringValue) != 0)
                    {
                        Logger.Info("Changing configuration value {0} of component ID {1} from {2} to {3}",
                                    settingName, componentId, dbEntry.Value, stringValue);
                        dbEntry.Value = stringValue;
                        _systemConfigurationContext.Save();
                    }
                }
                else
                {
                    // The new-entry path matches the generic overload: fresh Id, AddObject, then
                    // Save.
                    Logger.Info("Setting up new configuration value {2} for setting {0} of component ID {1} with {2}",
                                settingName, componentId, stringValue);
                    var setting = new SystemConfigurationEntry()
                                      {Id = Guid.NewGuid(), ComponentId = componentId, Key = settingName, Value = stringValue};
                    _systemConfigurationContext.SystemConfigurationEntries.AddObject(setting);
                    _systemConfigurationContext.Save();
                }
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while writing system configuration settings {0} for component {1}",
                             new object[] { settingName, componentId });
                throw;
            }
        }

        #endregion
    }
}
