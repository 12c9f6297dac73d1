using System;
using System.Configuration;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using QuareVel.AudiologyTest;
using QuareVel.DatabaseManagement;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Factories;
using QuareVel.DataExchange.PersistenceLayer;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataPersistence;
using QuareVel.DataExchange.Excel;
using QuareVel.Events;
using QuareVel.Mire;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.Component;
using QuareVel.Tests.Database;
using Xunit;

namespace QuareVel.Tests.TestTypes
{
    /// <summary>
    /// The test types as plug-ins of the main program: registered from its App.config, importing
    /// instrument records into the database and exporting them again.
    /// </summary>
    public class TestPluginTests
    {
        /// <summary>
        /// A new maintained database, and the components of the main program's App.config.
        /// </summary>
        internal static void StartMainProgramOnNewDatabase()
        {
            DatabaseTests.StartOnNewDatabase().ApplyDatabaseUpdates(null, null, EventLogHelper.Create());
            SystemConfigurationManager.Instance.SetLanguageSupport("en", "en");

            string programFolder = Path.GetDirectoryName(typeof(DatabaseProviderFactory).Assembly.Location);
            string root = Path.GetDirectoryName(new Uri(typeof(TestPluginTests).Assembly.CodeBase).LocalPath);
            while (!Directory.Exists(Path.Combine(root, "001_QuareVel")))
            {
                root = Path.GetDirectoryName(root);
            }

            var configuration = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = Path.Combine(root, "001_QuareVel", "App.config") }, ConfigurationUserLevel.None);
            SystemStartUpHelper.CreateNew(ApplicationSystem.Mira, configuration, typeof(TestPluginTests).Assembly, programFolder)
                .AddAssemblySearchPath(programFolder)
                .ReloadComponents();
        }

        /// <summary>
        /// Records received from an instrument or another system, as a data exchange result set.
        /// </summary>
        internal static DataExchangeResultSet Received<T>(params T[] records) where T : class
        {
            var resultSet = new DataExchangeResultSet();
            resultSet.AddResults(records);
            return resultSet;
        }

        /// <summary>
        /// A result set into the database, as the instrument's data integration does it.
        /// </summary>
        internal static void Import(DataExchangeResultSet resultSet)
        {
            using (var context = new UnitOfWork())
            {
                context.Register(new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create));
                var transmission = DataExchangeTransmissionFactory.Create(Signatures.ComponentCoreType1077, DataExchangeType.Import, Guid.Empty);
                Assert.Equal(ExchangeResult.Successfully, new DatabaseResultSetImporter { Context = context }.ExchangeResultSet(resultSet, new DataExchangeSessionConfiguration(), transmission, EventLogHelper.Create()));
                context.Save();
            }
        }

        [Fact]
        public void MainProgramLoadsEveryTestTypeWithItsDataExchangeRegistration()
        {
            StartMainProgramOnNewDatabase();

            var testPlugins = ComponentManager.Instance.Get<IProvideTestPlugin>().ToList();
            Assert.Equal(20, testPlugins.Select(p => p.TestTypeSignature).Distinct().Count());
            Assert.NotNull(DataExchangeManager.Instance.GetRecordMap("TYMP-XLS", "TYMP"));
            Assert.NotNull(DataExchangeManager.Instance.GetRecordMap("PTA-XLS", "Audio"));
        }
    }
}
