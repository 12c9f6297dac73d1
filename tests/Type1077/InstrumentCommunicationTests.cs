using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using QuareVel.Communication;
using QuareVel.Events;
using QuareVel.InstrumentManagement;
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
            Assert.Equal(2, reader.GetRawDataRecords(0x80EE).Count);
            Assert.Single(reader.GetRawDataRecords(0x80CC));
            Assert.Contains("message panel opened", Log());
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
