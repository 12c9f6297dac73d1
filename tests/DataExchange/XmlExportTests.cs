/*
 * Writes result sets through the AudBase, PathTrack XML and NoahXmlExporter exporters, then reads
 * each output back as its typed document to check the values. Instrument data arrives as raw
 * bytes: Token and Record build them, and Received has a component's plug-in read them into a
 * result set that already holds patient P-1. The Noah tests run a separate module process, found
 * through a registry folder value and reached over a named pipe. StartNoahModule starts it, and
 * the caller must kill it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using QuareVel.AudiologyTest;
using QuareVel.DataExchange;
using QuareVel.DataExchange.AudBase;
using QuareVel.DataExchange.Factories;
using QuareVel.DataExchange.Noah;
using QuareVel.DataExchange.Noah.Audiogram;
using QuareVel.DataExchange.PathTrackXml;
using QuareVel.DataExchange.PersistenceLayer;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataExchange.Stream;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.PTA;
using QuareVel.Reflex;
using QuareVel.SystemConfiguration;
using QuareVel.Type1077.DataExchange;
using QuareVel.Tymp;
using Xunit;

namespace QuareVel.Tests.DataExchange
{
    /// <summary>
    /// The XML exports of part 009 (AudBase, PathTrack, Noah): result sets written and read back as the
    /// formats' documents.
    /// </summary>
    public class XmlExportTests
    {
        private static DataExchangeTransmission Transmission(Guid signature)
        {
            // Every export here runs under a new export transmission for the given signature with
            // an empty Guid.
            return DataExchangeTransmissionFactory.Create(signature, DataExchangeType.Export, Guid.Empty);
        }

        /// <summary>
        /// One field of an instrument record: number, length, data.
        /// </summary>
        private static byte[] Token(ushort field, byte[] data)
        {
            // The field number and the data length each take two bytes in BitConverter's byte
            // order, followed by the data, so Token(0x8003, {0x70}) is 5 bytes long.
            return BitConverter.GetBytes(field).Concat(BitConverter.GetBytes((ushort)data.Length)).Concat(data).ToArray();
        }

        /// <summary>
        /// An instrument record of a type as the instrument sends it in a print request: the header
        /// (right ear, taken 2024-03-05 14:07:09) and the test's own fields.
        /// </summary>
        private static IEnumerable<byte> Record(ushort type, string testName, params byte[][] fields)
        {
            // The header fields come first and the test's own fields after, all flattened into one
            // byte sequence; only the type, the test name and the fresh Guid change between calls.
            return new[]
                       {
                           Token(0x6000, new byte[] { 0xC3, 0xC3 }), Token(0x6001, BitConverter.GetBytes(type)), Token(0x6003, new byte[] { 0xF0, 0 }),
                           Token(0x6005, Guid.NewGuid().ToByteArray()), Token(0x8003, new byte[] { 0x70 }), Token(0x800B, Encoding.Unicode.GetBytes(testName)),
                           Token(0x8007, new byte[] { 0xE8, 0x07, 3, 5, 14, 7, 9 })
                       }.Concat(fields).SelectMany(t => t);
        }

        private static DataExchangeResultSet Received(IExtendDataExchangeResultSet plugin, params IEnumerable<byte>[] records)
        {
            var resultSet = new DataExchangeResultSet();
            resultSet.AddResults(new[] { HearingCoachTests.Patient("P-1", "Müller", "Anna", new DateTime(1980, 12, 24)) });
            // All records are joined into one array, so a single read delivers several records
            // into a result set that already holds the patient.
            plugin.AddToDataExchangeResultSet(new Type1077RawDataReader(records.SelectMany(r => r).ToArray(), false), EventLogHelper.Create(), resultSet);
            return resultSet;
        }

        [Fact]
        public void ExportsATympanogramToAudBase()
        {
            // A tymp record as the instrument sends it: ECV, peak (ml, daPa), trace (daPa, real, imaginary), settings, conversion constants.
            Func<int[], byte[]> ints = values => values.SelectMany(BitConverter.GetBytes).ToArray();
            // Field 35845 holds 1.204 and 35846 holds 0.756 as floats, 35847 holds the int -25,
            // and each trace field holds three values.
            var resultSet = Received(new TympComponent(), Record(0x80C5, "Tymp 226 Hz",
                Token(35845, BitConverter.GetBytes(1.204f)), Token(35846, BitConverter.GetBytes(0.756f)), Token(35847, BitConverter.GetBytes(-25)),
                Token(35848, ints(new[] { -200, 0, 200 })), Token(35849, ints(new[] { 1, 2, 4 })), Token(35850, ints(new[] { 1, 1, 1 })),
                Token(35852, new byte[0]), Token(35853, new byte[20])));
            var stream = new MemoryStream();

            var result = new AudBaseExporter(new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create), stream)
                .ExchangeResultSet(resultSet, new DataExchangeSessionConfiguration(), Transmission(Signatures.DataExchangeAudBase), EventLogHelper.Create());

            Assert.Equal(ExchangeResult.Successfully, result);
            var document = new XmlStreamReader<DataType>().Import(stream);
            Assert.Equal("Müller", document.ClientInfo.LastName);
            Assert.Equal(new DateTime(1980, 12, 24), document.ClientInfo.BirthDate);
            var data = document.Session.Single().Test.Single().Data.Single();
            Assert.Equal(ItemChoiceType.Tympanometry, data.Settings.TypeSettings.ItemElementName);
            var measured = data.Measured.Single();
            Assert.Equal(EarsideType.Right, measured.EarSide);
            // The items are the pressure -25, then 0.756 and 1.204 rounded to two places, 0.76 and
            // 1.20.
            Assert.Equal(new object[] { -25.0, 0.76, 1.2 }, measured.Items);
            // The X values of the trace are the pressures -200, 0 and 200 from field 35848.
            Assert.Equal(new[] { -200.0, 0.0, 200.0 }, measured.Measurement.Single().Items.Cast<MeasuredDataTypeMeasurementXYZData>().Select(p => p.X));
        }

        [Fact]
        public void ExportsReflexGrowthAndDecayOfInstrumentRecordsToAudBase()
        {
            // Two reflex records (growth, decay): per measurement a metadata field (state: bit 1
            // contralateral, bit 4 reflex seen; level; frequency; decay time in ms) and a trace
            // field, both repeated.
            Func<ushort, IEnumerable<byte>> record = type => Record(type, "Reflex",
                        Token(36016, new byte[] { 0, 85, 0xE8, 0x03, 120, 0 }), Token(36016, new byte[] { 4, 90, 0xE8, 0x03, 80, 0 }), Token(36016, new byte[] { 5, 95, 0xD0, 0x07, 60, 0 }),
                        Token(36017, new byte[] { 0, 100, 0xFF }), Token(36017, new byte[] { 0, 100, 0xFF }), Token(36017, new byte[] { 0, 100, 0xFF }));
            // The same fields are sent as types 0x80C6 and 0x80C8, which come out as the tests
            // "Reflex" and "Reflex decay".
            var resultSet = Received(new ReflexComponent(), record(0x80C6), record(0x80C8));
            var eventLog = EventLogHelper.Create();
            var stream = new MemoryStream();

            var result = new AudBaseExporter(new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create), stream)
                .ExchangeResultSet(resultSet, new DataExchangeSessionConfiguration(), Transmission(Signatures.DataExchangeAudBase), eventLog);

            Assert.Equal(ExchangeResult.Successfully, result);
            var tests = new XmlStreamReader<DataType>().Import(stream).Session.Single().Test;
            Assert.Equal(new[] { "Reflex", "Reflex decay" }, tests.Select(t => t.TestName));
            var growth = tests[0].Data.Single();
            // The sides present become the sub-reflexes: ipsilateral from the first two
            // measurements, contralateral from the third.
            Assert.Equal(new[] { "Ipsi", "Contra" }, ((StandardReflexType)growth.Settings.TypeSettings.Item).SubReflex.Select(r => r.Output.ToString()));
            // The second measurement (state 4, level 90) reads back as level 90, 1 kHz, Ipsi and
            // true for the reflex seen.
            Assert.Equal(new object[] { 0, 1, 90, 0.0, StimulusType._1_kHz, OutputType.Ipsi, true }, growth.Measured[1].Items);
            Assert.Equal(EarsideType.Right, growth.Measured[2].EarSide);
            Assert.Equal(new[] { 0.0, 2500.0, 5000.0 }, growth.Measured[0].Measurement.Single().Items.Cast<XYData>().Select(p => p.X));
            // In the decay test the last item is the decay time, 60 from the third measurement,
            // instead of the reflex-seen flag.
            Assert.Equal(new object[] { 1, 0, 95, 0.0, StimulusType._2_kHz, OutputType.Contra, 60.0 }, tests[1].Data.Single().Measured[2].Items);
        }

        [Fact]
        public void ExportsTheLevelRangeOfEachSideOfAReflexFrequencyToAudBase()
        {
            // At 1 kHz ipsi at 80 and 90 dB, contra at 100 dB.
            var resultSet = Received(new ReflexComponent(), Record(0x80C6, "Reflex",
                Token(36016, new byte[] { 0, 80, 0xE8, 0x03, 0, 0 }), Token(36016, new byte[] { 0, 90, 0xE8, 0x03, 0, 0 }), Token(36016, new byte[] { 1, 100, 0xE8, 0x03, 0, 0 }),
                Token(36017, new byte[] { 0, 100, 0xFF }), Token(36017, new byte[] { 0, 100, 0xFF }), Token(36017, new byte[] { 0, 100, 0xFF })));
            var stream = new MemoryStream();

            new AudBaseExporter(new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create), stream)
                .ExchangeResultSet(resultSet, new DataExchangeSessionConfiguration(), Transmission(Signatures.DataExchangeAudBase), EventLogHelper.Create());

            var settings = (StandardReflexType)new XmlStreamReader<DataType>().Import(stream).Session.Single().Test.Single().Data.Single().Settings.TypeSettings.Item;
            Assert.Equal(new[] { "Ipsi 80-90", "Contra 100-100" }, settings.SubReflex.Select(r => r.Output + " " + r.StartLevel + "-" + r.StopLevel));
        }

        [Fact]
        public void RefusesExportsWithoutTheirTestsOrWithoutTheNoahModule()
        {
            var anna = HearingCoachTests.Patient("P-1", "Müller", "Anna", new DateTime(1980, 12, 24));
            var patientOnly = new DataExchangeResultSet();
            patientOnly.AddResults(new[] { anna });
            var eventLog = EventLogHelper.Create();

            // A result set with a patient but no tests fails, and the exporter logs the
            // NoPatientAndTestData text as its latest event.
            Assert.Equal(ExchangeResult.Failure, new AudBaseExporter(new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create), new MemoryStream())
                .ExchangeResultSet(patientOnly, new DataExchangeSessionConfiguration(), Transmission(Signatures.DataExchangeAudBase), eventLog));
            Assert.Equal(QuareVel.Properties.AppResources.DataExchange_NoPatientAndTestData, eventLog.EventInformations.Last().Text);
            // Both exporters write into the same event log, so each check reads its last entry.
            Assert.Equal(ExchangeResult.Failure, new NoahXmlExporter().ExchangeResultSet(patientOnly, new DataExchangeSessionConfiguration(), Transmission(Signatures.DataExchangeNoah), eventLog));
            Assert.Contains("no audiograms", eventLog.EventInformations.Last().Text);

            // Noah's installation folder without the module.
            SystemConfigurationManager.Instance.ApplicationSystem = ApplicationSystem.Mira;
            // Nothing removes this value afterwards, so StartNoahModule writes its own value
            // before every start.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Signatures.MiraRegistryPath))
            {
                key.SetValue("NoahInstallationFolder", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "quarevel-noah-" + Guid.NewGuid().ToString("N"))).FullName);
            }

            var withAudiogram = new DataExchangeResultSet();
            withAudiogram.AddResults(new[] { anna });
            withAudiogram.AddResults(new[] { Pta(anna, DeviceEarCode.RightEar, 20) });
            Assert.Equal(ExchangeResult.Failure, new NoahXmlExporter().ExchangeResultSet(withAudiogram, new DataExchangeSessionConfiguration(), Transmission(Signatures.DataExchangeNoah), eventLog));
            Assert.Contains("Noah module was not found", eventLog.EventInformations.Last().Text);
        }

        [Fact]
        public void ExportsPatientsToPathTrackXml()
        {
            var session = new DataExchangeSessionConfiguration();
            // This export gets its own new folder, so the single file found in it afterwards is
            // the one the exporter wrote.
            session.Options.Folder = Path.Combine(Path.GetTempPath(), "quarevel-pt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(session.Options.Folder);
            var resultSet = new DataExchangeResultSet();
            resultSet.AddResults(new[] { HearingCoachTests.Patient("P-1", "Müller", "Anna", new DateTime(1980, 12, 24)), HearingCoachTests.Patient("P-2", "Schmidt", "Ben", new DateTime(1975, 1, 2)) });
            var exporter = new XmlExporter();

            var result = exporter.ExchangeResultSet(resultSet, session, Transmission(Signatures.DataExchangePathTrackXimple), EventLogHelper.Create());

            Assert.Equal(ExchangeResult.Successfully, result);
            PathTrackXimple document;
            // Single fails if the exporter wrote more than one file.
            using (var file = File.OpenRead(Directory.GetFiles(session.Options.Folder).Single()))
            {
                document = new XmlStreamReader<PathTrackXimple>().Import(file);
            }
            Assert.Equal("en", document.BaseLanguage);
            // The patients keep the order in which they were added.
            Assert.Equal(new[] { "P-1", "P-2" }, document.Patients.Select(p => p.PatientRecordNumber));
            var contact = document.Patients[0].Contacts.Single();
            Assert.Equal(ContactTypeType.Patient, contact.Type);
            Assert.Equal("Müller", contact.Surname);
            Assert.Equal(new DateTime(1980, 12, 24), contact.DateOfBirth);
        }

        /// <summary>
        /// Starts the Noah module (stand-in), which serves the pipe and writes each message into
        /// its folder, once it serves; the export finds it through the Noah installation folder of
        /// the registry.
        /// </summary>
        internal static Process StartNoahModule(string arguments)
        {
            // The module's executable lies in the test's base directory, and this directory
            // becomes the registered installation folder.
            string programFolder = AppDomain.CurrentDomain.BaseDirectory;
            SystemConfigurationManager.Instance.ApplicationSystem = ApplicationSystem.Mira;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Signatures.MiraRegistryPath))
            {
                key.SetValue("NoahInstallationFolder", programFolder);
            }
            var module = Process.Start(new ProcessStartInfo(Path.Combine(programFolder, "QuareVel.Noah4Module.exe"), arguments) { UseShellExecute = false });
            // Connecting waits up to 20 seconds for a server on the pipe; once it succeeds the
            // module serves the pipe, and the probe closes at once.
            using (var probe = new NamedPipeClientStream(".", Signatures.DefaultNoahNamedPipeName, PipeDirection.Out))
            {
                probe.Connect(20000);
            }
            // A module that exits within a second has given way to another instance, which then
            // served the probe.
            Assert.False(module.WaitForExit(1000), "another Noah module serves the pipe");
            return module;
        }

        /// <summary>
        /// Under Mono the export starts the module once more (it can't see it running by name);
        /// that one leaves at once while this one serves: waits for it.
        /// </summary>
        internal static void WaitForTheModulesStartedSince(Process module, DateTime started)
        {
            // The other processes with the module's name that started no earlier than one second
            // before started are each given up to 10 seconds to exit.
            foreach (var other in Process.GetProcessesByName(module.ProcessName).Where(p => p.Id != module.Id && p.StartTime >= started.AddSeconds(-1)))
            {
                other.WaitForExit(10000);
            }
        }

        [Fact]
        public void ExportsAudiogramsToNoahOverThePipe()
        {
            string folder = Path.Combine(Path.GetTempPath(), "quarevel-noah-" + Guid.NewGuid().ToString("N"));
            var module = StartNoahModule("out=" + folder);
            try
            {
                var anna = HearingCoachTests.Patient("P-1", "Müller", "Anna", new DateTime(1980, 12, 24));
                var ben = HearingCoachTests.Patient("P-2", "Schmidt", "Ben", new DateTime(1975, 1, 2));
                var resultSet = new DataExchangeResultSet();
                resultSet.AddResults(new[] { anna, ben });
                resultSet.AddResults(new[] { Pta(anna, DeviceEarCode.RightEar, 20), Pta(ben, DeviceEarCode.LeftEar, 35) });
                var transmission = Transmission(Signatures.DataExchangeNoah);

                // The time is taken just before the export, so only modules started by the export
                // are waited for.
                var started = DateTime.Now;
                var result = new NoahXmlExporter().ExchangeResultSet(resultSet, new DataExchangeSessionConfiguration(), transmission, EventLogHelper.Create());
                WaitForTheModulesStartedSince(module, started);

                Assert.Equal(ExchangeResult.Successfully, result);
                // The transmission records one entity for each exported audiogram, Anna's and
                // Ben's.
                Assert.Equal(2, transmission.DataExchangeEntities.Count);
                string file = null;
                // The module writes its file on its own schedule, so the folder is polled up to
                // 100 times, 100 ms apart, about ten seconds. If no Noah-*.xml appears, file stays
                // null and OpenRead throws.
                for (int wait = 0; wait < 100 && file == null; wait++, Thread.Sleep(100))
                {
                    file = Directory.Exists(folder) ? Directory.GetFiles(folder, "Noah-*.xml").FirstOrDefault() : null;
                }
                HIMSAAudiometricStandard document;
                using (var stream = File.OpenRead(file))
                {
                    document = new XmlStreamReader<HIMSAAudiometricStandard>().Import(stream);
                }
                var right = document.ToneThresholdAudiogram[0];
                Assert.Equal(SignalOutput_Type.AirConductorRight, right.AudMeasurementConditions.StimulusSignalOutput);
                Assert.Equal(AudioMetricMeasurementConditions_TypeStimulusSignalType.PureTone, right.AudMeasurementConditions.StimulusSignalType);
                // Only 500 and 1000 Hz appear; the 2000 Hz point, with result 0 and threshold -20,
                // is left out.
                Assert.Equal(new[] { "500", "1000" }, right.TonePoints.Select(p => p.StimulusFrequency));
                Assert.Equal(new[] { 20, 20 }, right.TonePoints.Select(p => p.StimulusLevel));
                // The heard result code gives Normal and the not-heard code gives NoResponse, both
                // at the 20 dB threshold.
                Assert.Equal(new[] { "Normal", "NoResponse" }, right.TonePoints.Select(p => p.TonePointStatus.ToString()));
                // Ben's audiogram comes out on the left although his result codes are the
                // right-ear ones, so the output side follows Ear.
                Assert.Equal(SignalOutput_Type.AirConductorLeft, document.ToneThresholdAudiogram[1].AudMeasurementConditions.StimulusSignalOutput);
                // The audiometer serial number comes from InstrumentSerialNumber 4711.
                Assert.Equal("4711", document.ToneNotes.AudiometerSerialNumber);
            }
            finally
            {
                module.Kill();
            }
        }

        /// <summary>
        /// A pure tone audiogram of one ear (air conduction): 500 Hz heard, 1000 Hz not heard,
        /// 2000 Hz not measured.
        /// </summary>
        private static PtaTestInformation Pta(QuareVel.PatientManagement.Patient patient, DeviceEarCode ear, int threshold)
        {
            // Every list holds one entry for each frequency, matched by index.
            return new PtaTestInformation
                       {
                           AudiologyTestId = Guid.NewGuid(), PatientId = patient.Id, Ear = (int)ear, StimType = (int)PtaStimTypes.Sin, InstrumentSerialNumber = 4711,
                           TransducerLastServiceDateList = new[] { new DateTime(2024, 1, 2) },
                           AudiogramFrequencyList = new[] { 500, 1000, 2000 }, AudiogramThresholdList = new[] { threshold, threshold, -20 },
                           AudiogramThresholdResultList = new[] { (int)AudiogramThresholdResult.AirConductRight, (int)AudiogramThresholdResult.AirConductRightNotHeard, 0 },
                           MaskingAirList = new[] { -20, -20, -20 }
                       };
        }
    }
}
