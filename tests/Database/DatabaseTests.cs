using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlServerCe;
using System.IO;
using Microsoft.Win32;
using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.SQLServer;
using QuareVel.DatabaseUpdateManagement;
using QuareVel.Events;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.Maintenance;
using QuareVel.UserProfileManagement;
using Xunit;

// The program's managers are singletons (provider factory, system configuration, working folder):
// tests that start it must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuareVel.Tests.Database
{
    /// <summary>
    /// The database jobs: the provider of the app.config (QuareVel.Tests.dll.config, as the main
    /// program's), the database file of the SQL Server Compact stand-in, DBScope's transactions.
    /// Each test starts on a new database file in its own temp folder.
    /// </summary>
    public class DatabaseTests
    {
        /// <summary>
        /// Does what an installation does (a new database file, its location under the program's
        /// registry key) and starts the program's configuration from its app.config.
        /// </summary>
        internal static SystemStartUpHelper StartOnNewDatabase()
        {
            string folder = Path.Combine(Path.GetTempPath(), "quarevel-db-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            new SqlCeEngine("Data Source=" + Path.Combine(folder, "QuareVel.sdf")).CreateDatabase();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Signatures.MiraRegistryPath))
            {
                key.SetValue("ProgramDataFolder", folder);
                key.SetValue("DatabaseLocation", "%DataDirectory%");
                key.SetValue("DatabaseName", "QuareVel.sdf");
            }
            string programFolder = Path.GetDirectoryName(typeof(DatabaseProviderFactory).Assembly.Location);

            return SystemStartUpHelper.CreateNew(ApplicationSystem.Mira, ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None), typeof(DatabaseTests).Assembly, programFolder)
                .AddAssemblySearchPath(programFolder)
                .Configure();
        }

        [Fact]
        public void CreatesTheCompactProviderFromTheConfigurationAndConnects()
        {
            StartOnNewDatabase();
            string folder = SystemConfigurationManager.Instance.ApplicationDataDirectory;

            var provider = Assert.IsType<DatabaseProviderCe>(DatabaseProviderFactory.Instance.DatabaseProvider);
            Assert.StartsWith("Data Source=" + Path.Combine(folder, "QuareVel.sdf") + ";Password=;", provider.ConnectionString);
            provider.TestConnection();

            File.Delete(Path.Combine(folder, "QuareVel.sdf"));
            Assert.Throws<ConnectionException>(() => provider.TestConnection());
        }

        [Fact]
        public void MaintainsANewDatabaseAndRecordsItsRevision()
        {
            StartOnNewDatabase().ApplyDatabaseUpdates(null, null, EventLogHelper.Create());

            var database = new DatabaseUpdateManager();
            Assert.True(database.DoesTableExist("Patient"));
            Assert.True(database.DoesRowExist("User", new Dictionary<string, object> { { "Id", Signatures.AdministratorUserId }, { "ProfileId", Signatures.AdministrativeProfileId } }));
            Assert.True(database.DoesAccessPermissionExist(UserProfileManagementPermissions.ViewUsers));
            Assert.Equal("17", database.GetValue("SystemConfiguration", "Value", "ID", Signatures.DatabaseVersion));
            Assert.True(ConfigurationMaintenanceManager.Instance.IsRequiredMaintenanceRevision());
        }

        [Fact]
        public void AnswersWhetherATableIndexExists()
        {
            StartOnNewDatabase();
            var updater = new DatabaseUpdateManager();
            updater.ExecuteSql("CREATE TABLE [Site] ([Id] uniqueidentifier NOT NULL, [Code] nvarchar(255) NULL)");
            updater.ProvideIndex("Site", "Code");

            Assert.True(DatabaseProviderCe.Instance.DoesTableIndexExist("Site", "IX_Site_Code"));
            Assert.False(DatabaseProviderCe.Instance.DoesTableIndexExist("Site", "IX_Site_Name"));
        }

        [Fact]
        public void LeavesNoRowWhenTheTransactionIsRolledBack()
        {
            StartOnNewDatabase();
            new DatabaseUpdateManager().ExecuteSql("CREATE TABLE [Site] ([Id] uniqueidentifier NOT NULL, [Code] nvarchar(255) NULL)");

            using (var scope = new DBScope())
            using (var inner = new DBScope())
            using (var command = inner.CreateDbCommand())
            {
                command.CommandText = "INSERT INTO [Site] ([Id], [Code]) VALUES (@Id, @Code)";
                inner.AddDbParameter(command, "@Id", Guid.NewGuid());
                inner.AddDbParameter(command, "@Code", "S1");
                Assert.Equal(1, command.ExecuteNonQuery());
                inner.Complete();
            }

            Assert.False(new DatabaseUpdateManager().DoesAnyRowExist("Site"));
        }
    }
}
