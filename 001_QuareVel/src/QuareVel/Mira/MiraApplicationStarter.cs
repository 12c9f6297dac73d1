using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using QuareVel.SystemConfiguration.Maintenance;
using QuareVel.Mira.Properties;

namespace QuareVel.Mira
{
    /// <summary>
    /// Describes the application starter of the BioLink PC Client.
    /// </summary>
    public class MiraApplicationStarter
    {
        #region Static Methods

        private static void RegisterDatabaseUpdateParameter()
        {
            // setup base developer revision
            ConfigurationMaintenanceManager.Instance.DeveloperDatabaseRevision = DatabaseRevision.MiraDeveloperDatabaseRevision;

            // resource update
            var assembly = Assembly.GetExecutingAssembly();

            // English comes from the main assembly, so it stays out of the culture loop, which
            // must not repeat "en".
            var resourceUpdates = new Dictionary<string, Stream>
            {
                { "en", assembly.GetManifestResourceStream(@"QuareVel.Mira.Update.DatabaseResources.resources") },
            };

            foreach (var target in new[] {"de", "es", "tr", "fr", "ru", "cs", "hu", "pt-BR", "ja", "kk", "uk" })
            {
                // For "pt-BR" this gives "QuareVel.Mira.Update.DatabaseResources.pt-BR.resources".
                var resourceName = string.Format(@"QuareVel.Mira.Update.DatabaseResources.{0}.resources", target);

                // GetSatelliteAssembly throws if a listed culture ships no satellite assembly, so
                // no maintenance parameters get registered; a wrong resource name gives a null
                // stream instead.
                resourceUpdates.Add(target, assembly.GetSatelliteAssembly(new System.Globalization.CultureInfo(target)).GetManifestResourceStream(resourceName));
            }

            // Every call returns these same streams, opened once here.
            ConfigurationMaintenanceManager.Instance.RegisterMaintenanceParameter("ResourcesUpdates", () => resourceUpdates);

            ConfigurationMaintenanceManager.Instance.RegisterMaintenanceParameter("FirmwareImageFolder", () => string.Format(@"{0}\{1}", Application.StartupPath, @"Firmware"));
            ConfigurationMaintenanceManager.Instance.RegisterMaintenanceParameter("SpeechFilesFolder", () => string.Format(@"{0}\{1}", Application.StartupPath, @"Firmware"));
        }

        #endregion
    }
}
