/*
 * Starts the main program from its own configuration on a fresh installation and checks the
 * resulting database, components, resources and first login. StartMiraOnANewInstallation creates a
 * temporary data folder with an empty SQL CE database and writes the registry values that point
 * the program at it. It resets the components, runs the configured start and hands the folder to a
 * check. Afterwards it always removes those registry values, clears the database provider and
 * deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.SQLServer;
using QuareVel.DatabaseUpdateManagement;
using QuareVel.Login;
using QuareVel.Mira;
using QuareVel.PatientManagement.Mira.WindowsForms;
using QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser;
using QuareVel.Permission;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.Component;
using QuareVel.SystemConfiguration.Maintenance;
using QuareVel.UserProfileManagement;
using Xunit;

namespace QuareVel.Tests.Start
{
    /// <summary>
    /// The start of the main program (part 001), on a new installation: its own data folder with
    /// an empty database, and the installation's registry values, which the test removes again.
    /// </summary>
    public class StartTests
    {
        private static void StartMiraOnANewInstallation(Action<string> check)
        {
            string folder = Path.Combine(Path.GetTempPath(), "quarevel-start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The database file exists but is empty; the start is expected to bring it to the
            // current version.
            new SqlCeEngine("Data Source=" + Path.Combine(folder, "Mira.sdf")).CreateDatabase();
            // The connection string checked later begins with this folder's Mira.sdf, so
            // %DataDirectory% ends up at ProgramDataFolder.
            var values = new Dictionary<string, string> { { "ProgramDataFolder", folder }, { "DatabaseLocation", "%DataDirectory%" }, { "DatabaseName", "Mira.sdf" } };
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Signatures.MiraRegistryPath))
            {
                values.ToList().ForEach(v => key.SetValue(v.Key, v.Value));
            }

            try
            {
                string programFolder = AppDomain.CurrentDomain.BaseDirectory;
                // Components from earlier tests are cleared so that only those the start registers
                // remain, which the Single checks rely on.
                ComponentManager.Instance.Reset();
                // The configuration is read from Mira.exe's config file in the test's base
                // directory.
                MiraApplicationStarter.Configure(SystemStartUpHelper.CreateNew(ApplicationSystem.Mira, ConfigurationManager.OpenExeConfiguration(Path.Combine(programFolder, "Mira.exe")), typeof(MiraApplicationStarter).Assembly, programFolder));
                check(folder);
            }
            finally
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Signatures.MiraRegistryPath))
                {
                    // DeleteValue with false does not throw for a value that is already gone.
                    values.Keys.ToList().ForEach(name => key.DeleteValue(name, false));
                }
                // Clearing the provider keeps later tests off the database that is deleted next.
                DatabaseProviderFactory.Instance.DatabaseProvider = null;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void StartsMiraFromItsConfigurationOnANewInstallation()
        {
            StartMiraOnANewInstallation(folder =>
            {
                Assert.True(File.Exists(Path.Combine(folder, "Mira_Undefined.txt")));
                Assert.StartsWith("Data Source=" + Path.Combine(folder, "Mira.sdf"), Assert.IsType<DatabaseProviderCe>(DatabaseProviderFactory.Instance.DatabaseProvider).ConnectionString);
                // 4623 is the database version that the start brings the empty database to.
                Assert.Equal("4623", new DatabaseUpdateManager().GetValue("SystemConfiguration", "Value", "ID", Signatures.DatabaseVersion));
                Assert.Single(ComponentManager.Instance.Plugins.OfType<SystemConfigurationComponent>());
                Assert.Equal(typeof(KidsTestBrowser), Assert.Single(ComponentManager.Instance.Plugins.OfType<PatientManagementComponent>()).MainModule);
                Assert.True(ConfigurationMaintenanceManager.Instance.TryGetMaintenanceParameters("ResourcesUpdates", out IEnumerable<Func<object>> updates));
                // The last update source yields a dictionary of language streams, and twelve of
                // them have content.
                var languages = (Dictionary<string, Stream>)updates.Last()();
                Assert.Equal(12, languages.Count(l => l.Value != null));
            });
        }

        [Fact]
        public void LetsTheAdministratorOfANewDatabaseLogInWithTheGrantsOfItsProfile()
        {
            StartMiraOnANewInstallation(folder =>
            {
                // A new database's administrator has an empty password, so any other password is
                // rejected and grants nothing.
                Assert.Equal(LoginResultKind.WrongPassword, LoginManager.Instance.Login("Admin", "secret").Kind);
                Assert.False(PermissionManager.Instance.HasPermission(UserProfileManagementPermissions.ViewUsers));

                Assert.Equal(LoginResultKind.Successful, LoginManager.Instance.Login("Admin", string.Empty).Kind);
                Assert.Equal(Signatures.AdministratorUserId, LoginManager.Instance.LoggedInUserData.Id);
                Assert.True(PermissionManager.Instance.HasPermission(UserProfileManagementPermissions.ViewUsers));
                // Logged out again, so the session does not carry into other tests.
                LoginManager.Instance.AutoLogin(Guid.Empty);
            });
        }
    }
}
