/*
 * Checks that test entities exported by the Excel manager land in a worksheet laid out by three
 * registrations: the test's record description, the worksheet's record description and the map
 * between them. The test registers all three, builds two entities through Test and exports them
 * into a file in the new database's folder. It then reads the file back with ClosedXML and
 * compares the header row and the data rows cell by cell.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ClosedXML.Excel;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Excel;
using Xunit;

namespace QuareVel.Tests.DataExchange
{
    /// <summary>
    /// Excel export (part 009): a worksheet per test type, through the test type's registered map.
    /// </summary>
    public class ExcelTests
    {
        [Fact]
        public void ExportsTestsIntoTheWorksheetOfTheirTestType()
        {
            string folder = GdtTests.StartOnNewDatabase();
            // The components still loaded (ASSR's among Mira's) register first, so the registrations below take their place.
            DataExchangeManager.Instance.GetRecordMap("ASSR-XLS", "ASSR");
            // A test type's registrations as its component embeds them: the test's record, the
            // worksheet's record and the map between them.
            DataExchangeHelper.RegisterDescription(XElement.Parse(
                @"<RecordDescriptionSet Name='ASSR'><RecordDescription Identifier='ASSR'>
                    <TextColumn Identifier='Patient.PatientRecordNumber' /><TextColumn Identifier='TestDate' DataType='DateTime' /><NumericColumn Identifier='Thresholds' DataType='Int32Array' />
                  </RecordDescription></RecordDescriptionSet>"));
            // The worksheet record's Description names the sheet "Assr", and each column's
            // Description becomes its header; the Format strings shape the cells, so 2024-03-05
            // becomes "2024-03-05" and 10 becomes "10 dB".
            DataExchangeHelper.RegisterDescription(XElement.Parse(
                @"<RecordDescriptionSet Name='ASSR-XLS'><RecordDescription Identifier='ASSR' Description='Assr'>
                    <TextColumn Identifier='Number' Description='Patient number' /><TextColumn Identifier='Date' Format='{0:yyyy-MM-dd}' Description='Test date' />
                    <NumericColumn Identifier='Threshold' DataType='Int32' Format='{0} dB' Description='Threshold' /><TextColumn Identifier='Kind' Description='Kind' />
                  </RecordDescription></RecordDescriptionSet>"));
            // The dotted source name reaches into the child entity named "Patient", and the
            // Literal writes the same "Assr" into Kind on every row.
            DataExchangeHelper.RegisterMap(XElement.Parse(
                @"<DataExchangeSetMaps><DataExchangeSetMap Name='ASSR-XLS' From='ASSR' To='ASSR-XLS'><RecordMap Identifier='ASSR' From='ASSR' To='ASSR'>
                    <ColumnMap From='Patient.PatientRecordNumber' To='Number' /><ColumnMap From='TestDate' To='Date' /><ColumnMap From='Thresholds' To='Threshold' /><Literal To='Kind' Value='Assr' />
                  </RecordMap></DataExchangeSetMap></DataExchangeSetMaps>"));
            // P-1 has two thresholds and P-2 has one, so the array column splits into as many
            // indexed columns as the longest array needs.
            var tests = new[] { Test("P-1", new DateTime(2024, 3, 5), 10, 20), Test("P-2", new DateTime(2024, 3, 6), 30) };

            var manager = ExcelDataExchangeManager.Instance;
            manager.ExcelFileName = Path.Combine(folder, "tests.xlsx");
            manager.Progressing += (sender, e) => { };
            manager.Export(tests, null);

            var sheet = new XLWorkbook(manager.ExcelFileName).Worksheet("Assr");
            // Each element of the array column gets its own header with a two-digit index,
            // "Threshold [00]" and "Threshold [01]".
            Assert.Equal(new[] { "Patient number", "Test date", "Threshold [00]", "Threshold [01]", "Kind" }, new[] { 1, 2, 3, 4, 5 }.Select(c => sheet.Cell(1, c).GetString()));
            Assert.Equal(new[] { "P-1", "2024-03-05", "10 dB", "20 dB", "Assr" }, new[] { 1, 2, 3, 4, 5 }.Select(c => sheet.Cell(2, c).GetString()));
            // P-2's single threshold fills column 3 only, so column 4 reads as an empty string.
            Assert.Equal(new[] { "P-2", "2024-03-06", "30 dB", "", "Assr" }, new[] { 1, 2, 3, 4, 5 }.Select(c => sheet.Cell(3, c).GetString()));
        }

        /// <summary>
        /// A test detail as its data exchange entity answers it.
        /// </summary>
        private static DataExchangeEntity Test(string patientNumber, DateTime date, params int[] thresholds)
        {
            // The getter below throws KeyNotFoundException for any name not in this dictionary, so
            // the export may ask the test for these three values only.
            var values = new Dictionary<string, object>
                             {
                                 { "DetailTestTypeSignature", Signatures.TestAssr },
                                 { "TestDate", date },
                                 { "Thresholds", thresholds }
                             };
            var test = new DataExchangeEntity(Signatures.TestAssr, Guid.NewGuid(), null, name => values[name], (name, value) => values[name] = value);
            // The child answers its patient number for every name and drops every write; this is
            // enough for the map's one patient column.
            test.Add(new DataExchangeEntity(Guid.NewGuid(), Guid.NewGuid(), "Patient", name => patientNumber, (name, value) => { }));
            return test;
        }
    }
}
