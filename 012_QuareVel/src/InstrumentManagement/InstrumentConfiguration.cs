using System;
using QuareVel.SystemConfiguration.FieldConfiguration;

namespace QuareVel.InstrumentManagement
{
    /// <summary>
    /// The settings that all instruments share, stored under the instrument management component
    /// (loaded by <see cref="FieldConfigurationLoader"/>, each from the setting named like its
    /// property) and sent to an instrument with its configuration: timeouts in minutes, the site
    /// and the tracking system.
    /// </summary>
    public class InstrumentConfiguration
    {
        #region Properties

        public ConfigurationEntity<int?> InstrumentDisplayTimeout { get; set; }

        public ConfigurationEntity<int?> InstrumentPowerTimeout { get; set; }

        public ConfigurationEntity<Guid?> SiteId { get; set; }

        public ConfigurationEntity<string> SiteName { get; set; }

        public ConfigurationEntity<int?> TrackingSystem { get; set; }

        #endregion
    }
}
