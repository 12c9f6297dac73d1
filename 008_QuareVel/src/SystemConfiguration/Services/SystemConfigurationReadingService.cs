/*
 * Reads configuration entries by component id and setting name from the persistence context, as
 * strings or as parsed value types. Both methods take the first entry matching id and key and fall
 * back when there is none. Any failure is logged and rethrown. The generic method parses enums,
 * booleans, 32-bit integers and Guids, keeps the fallback when parsing fails, and throws for any
 * other value type.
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
    public class SystemConfigurationReadingService : ISystemConfigurationReadingService
    {
        #region private fields

        private readonly ISystemConfigurationContext _systemConfigurationContext;

        /// <summary>
        /// One static logger shared by all instances, used only to record failures before they are
        /// rethrown.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);

        #endregion

        #region constructor

        public SystemConfigurationReadingService(ISystemConfigurationContext systemConfigurationContext)
        {
            Contract.Requires<ArgumentNullException>(systemConfigurationContext != null);
            _systemConfigurationContext = systemConfigurationContext;
        }
        
        #endregion

        #region ISystemConfiguratonReadingService Members

        /// <summary>
        /// Receives the setting for the given component and key.
        /// </summary>
        /// <typeparam name="T">Type of the setting.</typeparam>
        /// <param name="componentId">ID of the component, for which the setting was intended.</param>
        /// <param name="settingName">String that created the key of the setting.</param>
        /// <param name="fallback">Value that will be returned if no setting could be found.</param>
        public T GetSettingOrDefault<T>(Guid componentId, string settingName, T fallback = default(T))
            where T : struct
        {
            Contract.Requires<ArgumentNullException>(componentId != Guid.Empty);
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(settingName));

            // Starts from the fallback, so a missing entry or unparsable text returns it
            // unchanged. With no fallback given, default(T) comes back, e.g. 0 for int or false
            // for bool.
            var value = fallback;

            try
            {
                var dbEntry = _systemConfigurationContext.SystemConfigurationEntries.FirstOrDefault(s => s.ComponentId == componentId && s.Key == settingName);
                if (dbEntry != null)
                {
                    // Dispatches on T. Each branch boxes the parsed value through object so it can
                    // be cast to T. A type outside the four branches throws
                    // InvalidOperationException, which the catch below logs and rethrows.
                    if (typeof (T).IsEnum)
                    {
                        T enumValue;
                        // Parsing ignores case and also accepts numeric text. IsDefined then
                        // rejects numbers that are not members, so "99" for an enum with no member
                        // 99 keeps the fallback.
                        if (Enum.TryParse(dbEntry.Value, true, out enumValue) && Enum.IsDefined(typeof (T), enumValue))
                            value = enumValue;
                    }
                    else if (typeof (T) == typeof (bool))
                    {
                        bool boolValue;
                        // Accepts "true" or "false" in any case; text such as "1" or "yes" keeps
                        // the fallback.
                        if (Boolean.TryParse(dbEntry.Value, out boolValue))
                            value = (T) (Object) boolValue;
                    }
                    else if (typeof (T) == typeof (Int32))
                    {
                        int intValue;
                        if (Int32.TryParse(dbEntry.Value, out intValue))
                            value = (T) (Object) intValue;
                    }
                    else if (typeof (T) == typeof (Guid))
                    {
                        Guid guidValue = Guid.Empty;
                        if (Guid.TryParse(dbEntry.Value, out guidValue))
                            value = (T) (Object) guidValue;
                    }
                    else
                        throw new InvalidOperationException(String.Format("Reading attempt for configuration entry {0} of component {1} failed. System configuration of type {2} isn't supported yet.",
                                                                          settingName, componentId, typeof (T)));
                }
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while reading system configuration settings {0} for component {1}",
                             new object[] {settingName, componentId});
                // A bare throw rethrows the original exception after logging, with its stack trace
                // intact.
                throw;
            }

            return value; 
        }
        
        /// <summary>
        /// Receives the setting for the given component and key.
        /// </summary>
        /// <param name="componentId">ID of the component, that wants to access the configuration.</param>
        /// <param name="settingName">Key for the setting.</param>
        public String GetSettingOrDefault(System.Guid componentId, string settingName)
        {
            Contract.Requires<ArgumentNullException>(componentId != Guid.Empty);
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(settingName));

            // Null is the result for a missing entry or a null stored value; unlike the generic
            // overload, callers supply no fallback.
            string value = null;

            try
            {
                var dbEntry = _systemConfigurationContext.SystemConfigurationEntries.FirstOrDefault(s => s.ComponentId == componentId && s.Key == settingName);

                if (dbEntry != null && dbEntry.Value != null)
                    value = Convert.ToString(dbEntry.Value);
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while reading system configuration settings {0} for component {1}",
                             new object[] { settingName, componentId });
                throw;
            }

            return value;
        }

        #endregion
    }
}
