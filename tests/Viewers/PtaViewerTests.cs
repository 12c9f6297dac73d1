/*
 * Imports one pure tone audiogram record into a new database, opens it in the PTA viewer and
 * checks that the chart draws its thresholds as a four-point curve and that the grid holds one row
 * per frequency.
 */
using System;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraGrid;
using QuareVel.AudiologyTest;
using QuareVel.DataPersistence;
using QuareVel.Pta.Viewer.WindowsForms;
using QuareVel.PTA;
using QuareVel.Type1077.DataExchange.Column;
using Xunit;
using static QuareVel.Tests.TestTypes.TestPluginTests;

namespace QuareVel.Tests.Viewers
{
    /// <summary>
    /// The viewer of the pure tone audiogram.
    /// </summary>
    public partial class ViewerTests
    {
        [Fact]
        public void PtaViewerChartsAndTablesTheThresholdsOfTheTest()
        {
            var frequencies = new[] { 500, 1000, 2000, 4000 };
            // The three audiogram lists run in parallel with four entries each, and every entry
            // gets the same right air conduction result code, so the thresholds form one curve.
            var pta = new PtaTestInformation { Id = Guid.NewGuid(), Ear = (int)DeviceEarCode.RightEar, TestTypeCode = (int)RecordIdentifiers.PtaRecord, TestTimeStamp = new DateTime(2024, 6, 1), AudiogramFrequencyList = frequencies, AudiogramThresholdList = new[] { 15, 20, 30, 45 }, AudiogramThresholdResultList = frequencies.Select(f => (int)AudiogramThresholdResult.AirConductRight).ToArray() };
            StartWith(Received(pta));

            using (var context = new UnitOfWork())
            {
                var viewer = Open(context, pta.TestTimeStamp.Value, out _);
                // After the type check, the curve is taken as the chart's only series with four
                // points, one per frequency; Single throws if another series also had four.
                Assert.IsType<PtaTestViewer>(viewer);

                // The air conduction curve in the audiogram, and a row of the table for each frequency.
                var curve = Descendants(viewer).OfType<Chart>().Single().Series.Single(s => s.Points.Count == 4);
                // The y values are compared as doubles in frequency order, so 15, 20, 30 and 45
                // must come back exactly as given in AudiogramThresholdList.
                Assert.Equal(new[] { 15.0, 20, 30, 45 }, curve.Points.Select(p => p.YValues[0]));
                Assert.Equal(4, Descendants(viewer).OfType<GridControl>().Single().Rows.Count);
            }
        }
    }
}
