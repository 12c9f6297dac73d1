using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using QuareVel.Communication;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.InstrumentManagement;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.SystemConfiguration.Component;
using QuareVel.Tests.TestTypes;
using QuareVel.Type1077;
using QuareVel.Type1077.Channel;
using QuareVel.Type1077.DataExchange;
using QuareVel.Type1077.InstrumentCommand;
using QuareVel.Type1077.Model;
using QuareVel.Type1077.Service;
using Xunit;

namespace QuareVel.Tests.Type1077
{
    /// <summary>
    /// The instrument's jobs through the command layer (helper, command manager, USB channel) over
    /// the simulated instrument of stubs/FTD2XX_NET, whose state folder each test sets up anew.
    /// </summary>
    [Collection("Type1077 instruments")]
    public class InstrumentCommunicationTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "quarevel-instruments-" + Guid.NewGuid().ToString("N"));

        public InstrumentCommunicationTests()
        {
            Environment.SetEnvironmentVariable("FTD2XX_SIMULATOR_DIRECTORY", _folder);
            Environment.SetEnvironmentVariable("FTD2XX_SIMULATED_INSTRUMENTS", "1");
            CommunicationChannelProvider.Instance.Register<UniversalSerialBusChannel>(UniversalSerialBusChannel.GetAvailableCommunicationPorts);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("FTD2XX_SIMULATED_INSTRUMENTS", null);
        }

        private static IEnumerable<IClient> Search()
        {
            return new InstrumentSearchModel().SearchConnectedInstrumentsAsync(new[] { InstrumentTypes.AccuScreenBasicInstrument }, EventLogHelper.Create(), CancellationToken.None).Result;
        }

        private Type1077Instrument Connected()
        {
            return (Type1077Instrument)Search().Single();
        }

        /// <summary>Sets a setting of the simulated instrument 1 (its ini file).</summary>
        private void Set(string name, string value)
        {
            var file = Path.Combine(_folder, "instrument-1.ini");
            File.AppendAllLines(file, new[] { name + "=" + value });
        }

        private string Log()
        {
            return File.ReadAllText(Path.Combine(_folder, "instrument-1.log"));
        }

        [Fact]
        public void SearchFindsEveryConnectedInstrumentAndNoneWhenNoneIsConnected()
        {
            Environment.SetEnvironmentVariable("FTD2XX_SIMULATED_INSTRUMENTS", "2");
            var found = Search().Cast<Type1077Instrument>().OrderBy(i => i.SerialNumber).ToList();
            Assert.Equal(new[] { "770001", "770002" }, found.Select(i => i.SerialNumber));
            Assert.Equal("Simulated instrument 1", found[0].Name);
            Assert.Equal((int)InstrumentTypes.AccuScreenBasicInstrument, found[0].InstrumentType);
            Assert.Equal(7500, found[0].FirmwareBuildNumber);

            Environment.SetEnvironmentVariable("FTD2XX_SIMULATED_INSTRUMENTS", "0");
            Assert.Empty(Search());
        }

        [Fact]
        public void DownloadsTheFlashRecordsOfPatientsAndTests()
        {
            var raw = new DataDownloadService().DownloadDataAsync(Connected(), EventLogHelper.Create(), CancellationToken.None).Result;

            var reader = new Type1077RawDataReader(raw);
            Assert.Equal(new[] { "Doe", "Mustermann" }, reader.FetchAll<Type1077Patient>().Select(p => p.Surname));
            Assert.Equal(2, reader.GetRawDataRecords(0x80E0).Count);
            Assert.Single(reader.GetRawDataRecords(0x80C5));
            Assert.Contains("message panel opened", Log());
        }

        /// <summary>
        /// The main program's components on a new database, whose instrument manager has
        /// downloaded the measurements of the simulated instrument 1.
        /// </summary>
        private Type1077Manager DownloadIntoNewDatabase(Type1077Instrument instrument)
        {
            TestPluginTests.StartMainProgramOnNewDatabase();

            // The patient management isn't among the main program's components yet (issue 8): it
            // imports the patients before the test types import their tests (for this download).
            var components = ComponentManager.Instance.Plugins.ToList();
            ComponentManager.Instance.Reset();
            ComponentManager.Instance.Add(new PatientManagementComponent());
            components.ForEach(ComponentManager.Instance.Add);

            var manager = new Type1077Manager { Context = new UnitOfWork() };
            manager.Context.Register(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create));
            try
            {
                manager.DownloadInstrumentData(instrument);
            }
            finally
            {
                ComponentManager.Instance.Reset();
                components.ForEach(ComponentManager.Instance.Add);
            }

            return manager;
        }

        [Fact]
        public void DownloadedMeasurementsAppearUnderTheirPatientsInTheDatabase()
        {
            var manager = DownloadIntoNewDatabase(Connected());

            var patients = new Repository<IApplicationModelContext, Patient>(manager.Context).All().ToList();
            var tests = new Repository<IApplicationModelContext, AudiologyTestInformation>(manager.Context).All().ToList();
            Assert.Equal(2, tests.Count(t => t.PatientId == patients.Single(p => p.PatientRecordNumber == "HOSP-1001").Id));
            Assert.Equal(2, tests.Count(t => t.PatientId == patients.Single(p => p.PatientRecordNumber == "HOSP-1002").Id));
        }

        [Fact]
        public void ThePatientsOfTheDatabaseAreUploadedToTheInstrument()
        {
            var instrument = Connected();
            DownloadIntoNewDatabase(instrument).UploadInstrumentData(instrument);

            Assert.Contains(Log().Split('\n'), l => l.Contains("appended") && l.Contains("patient Jane Doe"));
            Assert.Contains(Log().Split('\n'), l => l.Contains("appended") && l.Contains("patient Max Mustermann"));
        }

        [Fact]
        public void ABusyInstrumentIsNotDownloaded()
        {
            var instrument = Connected();
            Set("DeviceReady", "8046");
            var manager = new Type1077Manager();
            manager.DownloadInstrumentData(instrument);

            Assert.Contains(manager.EventLog.EventInformations, e => e.Text == QuareVel.Type1077.Properties.Resources.InstrumentPatientDataUpload_Device_Busy);
            Assert.DoesNotContain("GETFLASH", Log());
        }

        [Fact]
        public void ALicenceCheckedInstrumentWithoutCommunicationLicenceIsNotDownloaded()
        {
            Connected();
            Set("InstrumentType", "7502");
            var instrument = (Type1077Instrument)new InstrumentSearchModel().SearchConnectedInstrumentsAsync(new[] { InstrumentTypes.Sentiero }, EventLogHelper.Create(), CancellationToken.None).Result.Single();

            Assert.Throws<AggregateException>(() => new DataDownloadService().DownloadDataAsync(instrument, EventLogHelper.Create(), CancellationToken.None).Wait());
            Assert.DoesNotContain("GETFLASH", Log());
        }

        [Fact]
        public void ABlockAnsweredWithNakIsSentAgainAndRepeatedNaksAbort()
        {
            var instrument = Connected();
            Set("NakBlocks", "1");
            var command = InstrumentCommands.DeviceReady;
            Type1077CommandExecutionHelper.ExecuteCommand(instrument, command, CancellationToken.None, EventLogHelper.Create());
            Assert.Equal(2, Log().Split('\n').Count(l => l.Contains("<- DEVREADY")));

            Set("NakBlocks", "9");
            Assert.Throws<OperationCanceledException>(() => Type1077CommandExecutionHelper.ExecuteCommand(instrument, InstrumentCommands.DeviceReady, CancellationToken.None, EventLogHelper.Create()));
        }

        [Fact]
        public void APrintRequestOfTheInstrumentBecomesAPrintJob()
        {
            var port = Connected().CommunicationPort;
            var service = new ClientCommandBrokerService();
            using (var jobAvailable = new ManualResetEventSlim())
            {
                Guid? signature = null;
                service.JobQueueEntityAvailable += (sender, e) => { signature = e.CommandSignature; jobAvailable.Set(); };
                service.Add(port);
                File.WriteAllText(Path.Combine(_folder, "instrument-1.print"), string.Empty);

                Assert.True(jobAvailable.Wait(10000));
                service.Remove(port);
                Assert.Equal(Signatures.PrintPatientReportCommandSignature, signature);
            }
        }

        [Fact]
        public void AnInstrumentThatDoesNotAnswerTimesOut()
        {
            var instrument = Connected();
            Set("Silent", "1");
            var command = InstrumentCommands.GetDateTime;
            command.FirstAcknowledgeTimeout = 300;
            command.ExecutionTimeout = 300;
            command.MaximumNumberOfPackageRetransmissions = 1;

            Assert.Throws<InstrumentCommunicationException>(() => Type1077CommandExecutionHelper.ExecuteCommand(instrument, command, CancellationToken.None, EventLogHelper.Create()));
        }
    }
}
