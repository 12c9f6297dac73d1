/*
 * Checks that the program's configuration starts on a fresh SQL Server Compact file and that the
 * provider, schema maintenance, entity contexts and DBScope transactions work against it.
 * StartOnNewDatabase makes a new temp folder and .sdf file and writes their location under the
 * program's registry key. It registers the maintenance components once, through a static flag, and
 * configures SystemStartUpHelper from the test assembly. Each test calls it first, then either
 * uses the provider directly or runs ApplyDatabaseUpdates before working through contexts. The
 * registry key and the managers are shared by the whole process, so parallel runs are switched off
 * below.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.SQLServer;
using QuareVel.DatabaseUpdateManagement;
using QuareVel.Events;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.Maintenance;
using QuareVel.Tymp;
using QuareVel.Tymp.PersistenceLayer;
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
        /// Static, so it outlives the per-test class instances and covers the whole run.
        /// </summary>
        private static bool maintenanceComponentsRegistered;

        /// <summary>
        /// Registers the maintenance components of the main program's App.config once for the test
        /// run: each start from a configuration listing them would register them again, and
        /// ApplyDatabaseUpdates runs each registration.
        /// </summary>
        internal static void RegisterMaintenanceComponents()
        {
            if (!maintenanceComponentsRegistered)
            {
                ConfigurationMaintenanceManager.Instance.Register("QuareVel.PersistenceLayer.ApplicationModelDatabaseUpdater", "QuareVel.dll");
                ConfigurationMaintenanceManager.Instance.Register("QuareVel.PersistenceLayer.AudiologyTestUpdater", "QuareVel.dll");
                // Set only after both registrations return, so a throwing Register leaves it false
                // and the next call repeats both.
                maintenanceComponentsRegistered = true;
            }
        }

        /// <summary>
        /// Does what an installation does (a new database file, its location under the program's
        /// registry key) and starts the program's configuration from its app.config.
        /// </summary>
        internal static SystemStartUpHelper StartOnNewDatabase()
        {
            // The "N" format gives 32 hex digits without hyphens, so every call gets a distinct
            // folder; the folders are not deleted here.
            string folder = Path.Combine(Path.GetTempPath(), "quarevel-db-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The folder was just created, so CreateDatabase cannot meet an existing file; the
            // result is an empty database with no tables.
            new SqlCeEngine("Data Source=" + Path.Combine(folder, "QuareVel.sdf")).CreateDatabase();
            // Every test overwrites these same values under HKLM, which needs write access to that
            // hive and is another reason tests cannot run side by side.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Signatures.MiraRegistryPath))
            {
                key.SetValue("ProgramDataFolder", folder);
                // The first test checks that this placeholder resolves to QuareVel.sdf inside
                // SystemConfigurationManager's ApplicationDataDirectory.
                key.SetValue("DatabaseLocation", "%DataDirectory%");
                key.SetValue("DatabaseName", "QuareVel.sdf");
            }
            // The folder holding the assembly of DatabaseProviderFactory serves both as program
            // folder and as search path, so components registered by file name ("QuareVel.dll")
            // can be found there.
            string programFolder = Path.GetDirectoryName(typeof(DatabaseProviderFactory).Assembly.Location);
            RegisterMaintenanceComponents();

            // Returns the configured helper, so callers can go on with ApplyDatabaseUpdates; tests
            // that skip it get a file with no schema.
            return SystemStartUpHelper.CreateNew(ApplicationSystem.Mira, ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None), typeof(DatabaseTests).Assembly, programFolder)
                .AddAssemblySearchPath(programFolder)
                .Configure();
        }

        [Fact]
        public void CreatesTheCompactProviderFromTheConfigurationAndConnects()
        {
            StartOnNewDatabase();
            string folder = SystemConfigurationManager.Instance.ApplicationDataDirectory;

            // IsType demands the exact type and returns the cast provider.
            var provider = Assert.IsType<DatabaseProviderCe>(DatabaseProviderFactory.Instance.DatabaseProvider);
            // Only the prefix is checked: the file path followed by an empty password; any later
            // connection options are left open.
            Assert.StartsWith("Data Source=" + Path.Combine(folder, "QuareVel.sdf") + ";Password=;", provider.ConnectionString);
            provider.TestConnection();

            // With the file gone, TestConnection must throw ConnectionException.
            File.Delete(Path.Combine(folder, "QuareVel.sdf"));
            Assert.Throws<ConnectionException>(() => provider.TestConnection());
        }

        [Fact]
        public void MaintainsANewDatabaseAndRecordsItsRevision()
        {
            // Runs the registered maintenance components over the empty file, with null for the
            // first two arguments and a fresh event log.
            StartOnNewDatabase().ApplyDatabaseUpdates(null, null, EventLogHelper.Create());

            var database = new DatabaseUpdateManager();
            Assert.True(database.DoesTableExist("Patient"));
            Assert.True(database.DoesColumnExist("User", "SiteId"));
            Assert.True(database.DoesRowExist("User", new Dictionary<string, object> { { "Id", Signatures.AdministratorUserId }, { "ProfileId", Signatures.AdministrativeProfileId } }));
            Assert.True(database.DoesAccessPermissionExist(UserProfileManagementPermissions.ViewUsers));
            // The revision is stored as text in SystemConfiguration's Value column, in the row
            // whose ID is Signatures.DatabaseVersion.
            Assert.Equal("17", database.GetValue("SystemConfiguration", "Value", "ID", Signatures.DatabaseVersion));
            Assert.True(ConfigurationMaintenanceManager.Instance.IsRequiredMaintenanceRevision());
        }

        [Fact]
        public void ReadsASavedPatientWithItsContactAndCommentInANewContext()
        {
            StartOnNewDatabase().ApplyDatabaseUpdates(null, null, EventLogHelper.Create());
            // The collection is created here, because the Add below would otherwise have no
            // collection to add to.
            var patient = new Patient { PatientRecordNumber = "MRN-1", PatientContactAssociations = new ObservableCollection<PatientContactAssociation>() };
            using (var context = new ApplicationModelContext())
            {
                var contact = new Contact { Surname = "Doe", Forename1 = "Jane" };
                context.Patients.AddObject(patient);
                context.Contacts.AddObject(contact);
                patient.PatientContactAssociations.Add(new PatientContactAssociation { Patient = patient, Contact = contact });
                context.FreeTextComments.AddObject(new FreeTextComment { Id = Guid.NewGuid(), Patient = patient, Text = "First visit" });
                // Save reports failure as text, so an empty string means every object was written.
                Assert.Equal(string.Empty, context.Save());
            }

            // A second context has no tracked objects from the first one, so everything asserted
            // below comes back from the file.
            using (var context = new ApplicationModelContext())
            {
                Patient stored = context.Patients.Single(p => p.Id == patient.Id);
                Assert.Equal("MRN-1", stored.PatientRecordNumber);
                Assert.Equal("Doe", stored.PatientContactAssociations.Single().Contact.Surname);
                Assert.Equal("First visit", stored.FreeTextComments.Single().Text);
            }
        }

        [Fact]
        public void UpdatesThePatientsOverallResultToTheBestTestOnSave()
        {
            StartOnNewDatabase().ApplyDatabaseUpdates(null, null, EventLogHelper.Create());
            // The patient is saved alone first, so each test below is added to a patient that
            // already exists.
            var patient = new Patient { PatientRecordNumber = "MRN-2" };
            using (var context = new ApplicationModelContext())
            {
                context.Patients.AddObject(patient);
                Assert.Equal(string.Empty, context.Save());
            }

            // A referred test, then a later passed one of the same type and ear, each saved with the patient's tests loaded.
            foreach (var result in new[] { AudiologyTest.AudiologyTestResult.Refer, AudiologyTest.AudiologyTestResult.Pass })
            {
                using (var context = new ApplicationModelContext())
                {
                    // The patient and, on the next line, its tests are loaded into the context
                    // before the new test is added; ToList is what makes the query run.
                    context.Patients.Single(p => p.Id == patient.Id);
                    context.AudiologyTestInformation.Where(t => t.PatientId == patient.Id).ToList();
                    // DateTime.Now is read on each pass, so the Pass test is dated later than the
                    // Refer one, for the same type and left ear.
                    context.AudiologyTestInformation.AddObject(new AudiologyTestInformation { TestDetailId = Guid.NewGuid(), TestTypeSignature = Signatures.TestTymp, PatientId = patient.Id, TestDate = DateTime.Now, ETestType = AudiologyTest.TestType.Tymp, ETestObject = AudiologyTest.TestObject.LeftEar, ELeftEarTestResult = result });
                    Assert.Equal(string.Empty, context.Save());
                }
            }

            using (var context = new ApplicationModelContext())
            {
                // Single proves the two tests share one overall row, and that row holds Pass, not
                // the earlier Refer.
                Assert.Equal(AudiologyTest.AudiologyTestResult.Pass, context.Patients.Single(p => p.Id == patient.Id).OverallTestInformations.Single().EOverallTestResult);
            }
        }

        [Fact]
        public void ReadsATestRecordSavedThroughItsTestTypesContext()
        {
            StartOnNewDatabase().ApplyDatabaseUpdates(null, null, EventLogHelper.Create());
            // PatientId names no saved patient, yet the save below is still expected to return an
            // empty string.
            var test = new TympTestInformation { Id = Guid.NewGuid(), AudiologyTestId = Guid.NewGuid(), PatientId = Guid.NewGuid(), ECV = 1.25, PeakdaPa = -40 };
            using (var context = new TympContext())
            {
                context.TympTestInformation.AddObject(test);
                Assert.Equal(string.Empty, context.Save());
            }

            using (var context = new TympContext())
            {
                TympTestInformation stored = context.TympTestInformation.Single(t => t.AudiologyTestId == test.AudiologyTestId);
                // 1.25 is exactly representable as a double, so exact equality is reliable here.
                Assert.Equal(1.25, stored.ECV);
                Assert.Equal(-40, stored.PeakdaPa);
            }
        }

        [Fact]
        public void AnswersWhetherATableIndexExists()
        {
            // No updates are applied, so the table is created by hand on the empty file.
            StartOnNewDatabase();
            var updater = new DatabaseUpdateManager();
            updater.ExecuteSql("CREATE TABLE [Site] ([Id] uniqueidentifier NOT NULL, [Code] nvarchar(255) NULL)");
            updater.ProvideIndex("Site", "Code");

            // ProvideIndex("Site", "Code") is expected to create an index named IX_Site_Code.
            Assert.True(DatabaseProviderCe.Instance.DoesTableIndexExist("Site", "IX_Site_Code"));
            // An index name that was never created must answer false.
            Assert.False(DatabaseProviderCe.Instance.DoesTableIndexExist("Site", "IX_Site_Name"));
        }

        [Fact]
        public void LeavesNoRowWhenTheTransactionIsRolledBack()
        {
            StartOnNewDatabase();
            new DatabaseUpdateManager().ExecuteSql("CREATE TABLE [Site] ([Id] uniqueidentifier NOT NULL, [Code] nvarchar(255) NULL)");

            // The outer scope is never completed, while the inner one is.
            using (var scope = new DBScope())
            using (var inner = new DBScope())
            using (var command = inner.CreateDbCommand())
            {
                command.CommandText = "INSERT INTO [Site] ([Id], [Code]) VALUES (@Id, @Code)";
                inner.AddDbParameter(command, "@Id", Guid.NewGuid());
                inner.AddDbParameter(command, "@Code", "S1");
                // One affected row shows that the insert did run inside the transaction.
                Assert.Equal(1, command.ExecuteNonQuery());
                inner.Complete();
            }

            // Read after both scopes are disposed: the outer scope ends without Complete and
            // leaves no row, although the inner scope completed.
            Assert.False(new DatabaseUpdateManager().DoesAnyRowExist("Site"));
        }
    }
}
