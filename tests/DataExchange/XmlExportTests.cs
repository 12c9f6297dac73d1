using System;
using System.IO;
using System.Linq;
using QuareVel.DataExchange;
using QuareVel.DataExchange.AudBase;
using QuareVel.DataExchange.Factories;
using QuareVel.DataExchange.PathTrackXml;
using QuareVel.DataExchange.PersistenceLayer;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataExchange.Stream;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Tymp;
using Xunit;

namespace QuareVel.Tests.DataExchange
{
    /// <summary>
    /// The XML exports of part 009 (AudBase, PathTrack): result sets written and read back as the
    /// formats' documents.
    /// </summary>
    public class XmlExportTests
    {
        private static DataExchangeTransmission Transmission(Guid signature)
        {
            return DataExchangeTransmissionFactory.Create(signature, DataExchangeType.Export, Guid.Empty);
        }

        [Fact]
        public void ExportsATympanogramToAudBase()
        {
            var patient = HearingCoachTests.Patient("P-1", "Müller", "Anna", new DateTime(1980, 12, 24));
            var test = new TympTestInformation
                           {
                               PatientId = patient.Id, TestTypeCode = 32965, TestName = "Tymp 226 Hz", Ear = 112, FirmwareVersion = 312,
                               TestTimeStamp = new DateTime(2024, 3, 5, 14, 7, 9), PeakdaPa = -25, Peakml = 0.756, ECV = 1.204,
                               TracedaPaList = new[] { -200, 0, 200 }, TraceReList = new[] { 1, 2, 4 }, TraceImList = new[] { 1, 1, 1 },
                               Settings = new byte[0], ConversionConstantsDB = new byte[20]
                           };
            var resultSet = new DataExchangeResultSet();
            resultSet.AddResults(new[] { patient });
            resultSet.AddResults(new[] { test });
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
            Assert.Equal(new object[] { -25.0, 0.76, 1.2 }, measured.Items);
            Assert.Equal(new[] { -200.0, 0.0, 200.0 }, measured.Measurement.Single().Items.Cast<MeasuredDataTypeMeasurementXYZData>().Select(p => p.X));
        }

        [Fact]
        public void ExportsPatientsToPathTrackXml()
        {
            var session = new DataExchangeSessionConfiguration();
            session.Options.Folder = Path.Combine(Path.GetTempPath(), "quarevel-pt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(session.Options.Folder);
            var resultSet = new DataExchangeResultSet();
            resultSet.AddResults(new[] { HearingCoachTests.Patient("P-1", "Müller", "Anna", new DateTime(1980, 12, 24)), HearingCoachTests.Patient("P-2", "Schmidt", "Ben", new DateTime(1975, 1, 2)) });
            var exporter = new XmlExporter();

            var result = exporter.ExchangeResultSet(resultSet, session, Transmission(Signatures.DataExchangePathTrackXimple), EventLogHelper.Create());

            Assert.Equal(ExchangeResult.Successfully, result);
            PathTrackXimple document;
            using (var file = File.OpenRead(Directory.GetFiles(session.Options.Folder).Single()))
            {
                document = new XmlStreamReader<PathTrackXimple>().Import(file);
            }
            Assert.Equal("en", document.BaseLanguage);
            Assert.Equal(new[] { "P-1", "P-2" }, document.Patients.Select(p => p.PatientRecordNumber));
            var contact = document.Patients[0].Contacts.Single();
            Assert.Equal(ContactTypeType.Patient, contact.Type);
            Assert.Equal("Müller", contact.Surname);
            Assert.Equal(new DateTime(1980, 12, 24), contact.DateOfBirth);
        }
    }
}
