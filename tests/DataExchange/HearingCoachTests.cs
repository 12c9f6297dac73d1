/*
 * Checks the HearingCoach export from start to finish. Two patients with TEOAE tests and a third
 * patient with only an audiogram go into one result set. The exporter writes them to a
 * semicolon-separated text file, and the test reads that file back line by line. Patient and Teoae
 * fix every measurement value, so only names, record numbers, birth dates, timestamps and signal
 * levels differ between rows. The audiograms are expected in an Excel workbook beside the text
 * file. A second export of the same result set must append data rows without repeating the two
 * header lines.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Factories;
using QuareVel.DataExchange.HearingCoach;
using QuareVel.DataExchange.ResultSet;
using QuareVel.Events;
using QuareVel.PatientManagement;
using QuareVel.PTA;
using QuareVel.TeoaeDiagnostic;
using Xunit;

namespace QuareVel.Tests.DataExchange
{
    /// <summary>
    /// HearingCoach export (part 009): the CSV file of the result set's patients and tests.
    /// </summary>
    public class HearingCoachTests
    {
        /// <summary>
        /// Builds a patient whose only contact association has the Patient relation type and
        /// carries the name and birth date. The Id is a new Guid on each call, so tests are tied to
        /// the patient only through patient.Id, never through the record number. PatientDataTests
        /// uses this builder too, which is why it is internal.
        /// </summary>
        internal static Patient Patient(string number, string surname, string forename, DateTime birth)
        {
            return new Patient
                       {
                           Id = Guid.NewGuid(),
                           PatientRecordNumber = number,
                           PatientContactAssociations = new ObservableCollection<PatientContactAssociation>
                               {
                                   new PatientContactAssociation { ERelationToPatient = ContactRelationType.Patient, Contact = new Contact { Surname = surname, Forename1 = forename, DateOfBirth = birth } }
                               }
                       };
        }

        /// <summary>
        /// Builds a TEOAE test for the patient with fixed ear, stimulus level, stability and a
        /// single transducer serial. All five ILO signal bands take the given signal, while the
        /// noise bands stay at 100. The graph holds 200 samples that alternate between 20 and -20.
        /// </summary>
        private static TeoaeDiagnosticTestInformation Teoae(Patient patient, DateTime time, int signal)
        {
            return new TeoaeDiagnosticTestInformation
                       {
                           PatientId = patient.Id,
                           TestTimeStamp = time,
                           Ear = 112,
                           StimulusLevel = 55,
                           Stability = 97,
                           TransducerSerialNumberList = new[] { 4711L },
                           IloSignalList = new[] { signal, signal, signal, signal, signal },
                           IloNoiseList = new[] { 100, 100, 100, 100, 100 },
                           GraphList = Enumerable.Range(0, 200).Select(i => (sbyte)(i % 2 == 0 ? 20 : -20)).ToArray(),
                           GraphScaleList = new[] { 1.0, 1.0 }
                       };
        }

        [Fact]
        public void ExportsTheTestsOfThePatientsToTheCsvFile()
        {
            // The main program's test types register the worksheet maps of the side files.
            TestTypes.TestPluginTests.StartMainProgramOnNewDatabase();
            var anna = Patient("P-1", "Müller", "Anna", new DateTime(1980, 12, 24));
            var ben = Patient("P-2", "Schmidt", "Ben", new DateTime(1975, 1, 2));
            var resultSet = new DataExchangeResultSet();
            resultSet.AddResults(new[] { anna, ben });
            // Tests point to their patient only by PatientId, and each AddResults call passes one
            // array of a single record type.
            resultSet.AddResults(new[] { Teoae(anna, new DateTime(2024, 3, 5, 14, 7, 9), 250), Teoae(ben, new DateTime(2024, 3, 6, 9, 0, 0), 300) });
            var pta = new PtaTestInformation { PatientId = ben.Id, Ear = 112, TestTimeStamp = new DateTime(2024, 3, 6, 9, 5, 0), AudiogramFrequencyList = new[] { 1000 }, AudiogramThresholdList = new[] { 35 }, AudiogramThresholdResultList = new[] { 0 } };
            // The export wizard hands over the general test of each test too.
            resultSet.AddResults(new[] { pta });
            resultSet.AddResults(new[] { AudiologyTestManager.CreateAudiologyTestInformation(pta) });
            // A third patient with an audiogram only: into the same side file, below Ben's.
            var carl = Patient("P-3", "Weber", "Carl", new DateTime(1990, 6, 1));
            resultSet.AddResults(new[] { carl });
            resultSet.AddResults(new[] { new PtaTestInformation { PatientId = carl.Id, Ear = 112, TestTimeStamp = new DateTime(2024, 3, 7, 10, 0, 0), AudiogramFrequencyList = new[] { 1000 }, AudiogramThresholdList = new[] { 40 }, AudiogramThresholdResultList = new[] { 0 } } });
            // Each run exports into its own new temporary folder. So the side file dataPTA.xlsx
            // written next to export.txt cannot come from an earlier run, and the first export has
            // to create the file together with its header lines.
            string file = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "quarevel-hc-" + Guid.NewGuid().ToString("N"))).FullName, "export.txt");

            // The exporter takes its target path from FileName, and the session configuration is
            // left at its defaults.
            var exporter = new HearingCoachExporter { FileName = file };
            var result = exporter.ExchangeResultSet(resultSet, new DataExchangeSessionConfiguration(),
                DataExchangeTransmissionFactory.Create(Signatures.DataExchangeHearingCoach, DataExchangeType.Export, Guid.Empty), EventLogHelper.Create());

            Assert.Equal(ExchangeResult.Successfully, result);
            var lines = File.ReadAllLines(file, Encoding.UTF8);
            // Four lines are expected: a signature line, the quoted column header line, and one
            // data row per TEOAE patient. The audiogram-only patient gets no row in this file.
            Assert.Equal(4, lines.Length);
            Assert.Equal("jhedmbv 6.23.11.HC.2004;", lines[0]);
            Assert.StartsWith("\"FamilyName\";\"Forename\";\"IDnumber\";\"DateOfBirth\";", lines[1]);
            var anna1 = lines[2].Split(';');
            // The first four columns are surname, forename, record number and birth date written
            // as yyyy/MM/dd.
            Assert.Equal(new[] { "Müller", "Anna", "P-1", "1980/12/24" }, anna1.Take(4));
            // The remaining fields are checked with Contains, so this test does not fix their
            // column positions. The value 11,1 requires a comma as the decimal separator.
            Assert.Contains("TE", anna1);
            Assert.Contains("2024/03/05", anna1);
            Assert.Contains("14:07:09", anna1);
            Assert.Contains("Right", anna1);
            Assert.Contains("4711", anna1);
            Assert.Contains("11,1", anna1);
            Assert.StartsWith("Schmidt;Ben;P-2;1975/01/02;", lines[3]);
            // The audiogram goes into its side file, the worksheet of the Excel export.
            var audiogram = new ClosedXML.Excel.XLWorkbook(Path.Combine(Path.GetDirectoryName(file), "dataPTA.xlsx")).Worksheet("Audiogram");
            // Columns 1, 2, 4, 6 and 10 of rows 2 and 3 hold record number, surname, test time as
            // yyyy-MM-dd HH:mm, ear and threshold. The rows follow the order in which their
            // patients were added.
            Assert.Equal(new[] { "P-2", "Schmidt", "2024-03-06 09:05", "RightEar", "35" }, new[] { 1, 2, 4, 6, 10 }.Select(c => audiogram.Cell(2, c).GetString()));
            Assert.Equal(new[] { "P-3", "Weber", "40" }, new[] { 1, 2, 10 }.Select(c => audiogram.Cell(3, c).GetString()));

            // A second export appends its rows to the file, without another header row.
            exporter.ExchangeResultSet(resultSet, new DataExchangeSessionConfiguration(),
                DataExchangeTransmissionFactory.Create(Signatures.DataExchangeHearingCoach, DataExchangeType.Export, Guid.Empty), EventLogHelper.Create());
            // After the second run the file must start with the first run's four lines and then
            // hold the same two data rows again. That is why Skip(4) of the new content has to
            // equal Skip(2) of the old.
            Assert.Equal(lines.Skip(2), File.ReadAllLines(file, Encoding.UTF8).Skip(4));
        }
    }
}
