/*
 * Imports a BASD, an ETF, a DPOAE threshold and a screening record together and opens each by its
 * own test date, checking viewer types, tab counts and charted or tabled data. It then adds a
 * comment in the ETF viewer hosted in a shown form, previews the detail report of all four tests,
 * and reopens the ETF test in a fresh unit of work to read the comment back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;
using QuareVel.AudiologyTest;
using QuareVel.Basd;
using QuareVel.Basd.Viewer.WindowsForms;
using QuareVel.DataPersistence;
using QuareVel.DpoaeThreshold;
using QuareVel.DpoaeThreshold.Viewer.WindowsForms;
using QuareVel.Etf;
using QuareVel.Etf.Viewer.WindowsForms;
using QuareVel.Magic.Screen;
using QuareVel.Magic.Screen.Viewer.WindowsForms;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.Reporting;
using QuareVel.Type1077.DataExchange.Column;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using Xunit;
using static QuareVel.Tests.TestTypes.TestPluginTests;

namespace QuareVel.Tests.Viewers
{
    /// <summary>
    /// The viewers and detail reports of the BASD, ETF, DPOAE threshold and screening tests.
    /// </summary>
    public partial class ViewerTests
    {
        [Fact]
        public void ThresholdAndScreeningViewersChartTheRecordTakeACommentAndPrintTheDetailReport()
        {
            // The twelve Progress values match Trials, and the check below looks for a series of
            // exactly twelve points.
            var basd = new BasdTestInformation { Id = Guid.NewGuid(), Ear = 7, TestTimeStamp = new DateTime(2024, 4, 1), TestMode = (int)LippTestMode.Dl, Trials = 12, Threshold = 3.5, Progress = new[] { 10.0, 8, 6, 5, 4, 5, 4, 3, 4, 3, 3, 4 } };
            // The trace is 0, 5, 10 up to 195 daPa over TraceLen 40 points (5 × 39 = 195), so the
            // last charted point must be 195, the pressure the comment text below also names.
            var etf = new EtfTestInformation { Id = Guid.NewGuid(), TestTypeCode = (int)RecordIdentifiers.EtfNonPerforatedRecord, Ear = 7, TestTimeStamp = new DateTime(2024, 4, 2), ECV = 1.0, TraceLen = 40, TracedaPaList = Enumerable.Range(0, 40).Select(i => 5 * i).ToArray() };
            // F2 values are in Hz; the chart is expected to place them at 1, 2, 4 and 6 on its x
            // axis, one unit per 1000 Hz.
            var dpoae = new DpoaeThresholdTestInformation { Id = Guid.NewGuid(), Ear = 112, TestTimeStamp = new DateTime(2024, 4, 3), F2ArrayList = new[] { 1000, 2000, 4000, 6000 }, EstimatedThresholdValueList = new[] { 20, 25, 30, 0 }, EstimatedThresholdTypeCodeList = new[] { 3, 3, 2, 1 } };
            var screen = new MagicScreenTestInformation { Id = Guid.NewGuid(), Ear = 7, TestTimeStamp = new DateTime(2024, 4, 4), ScreeningLevel = 25, AudiogramThresholds = new byte[] { 0xAA, 0xAA, 0xAA, 0xBB, 0xAA, 0xAA, 0xCC, 0xAA } };
            // The other records are appended to the result set of the first, so StartWith imports
            // all four at once.
            var records = Received(basd);
            records.AddResults(new[] { etf });
            records.AddResults(new[] { dpoae });
            records.AddResults(new[] { screen });
            StartWith(records);

            using (var context = new UnitOfWork())
            {
                // The four dates differ, which Open needs because it takes the single test with
                // the given date.
                var dates = new[] { basd.TestTimeStamp, etf.TestTimeStamp, dpoae.TestTimeStamp, screen.TestTimeStamp };
                var viewModels = new List<object>();
                // ToList runs the lambda once per date right here; a lazy Select would reopen the
                // viewers and add view models again on every enumeration of viewers.
                var viewers = dates.Select(date => { var viewer = Open(context, date.Value, out var viewModel); viewModels.Add(viewModel); return viewer; }).ToList();
                Assert.Equal(new[] { typeof(BasdTestViewer), typeof(EtfTestViewer), typeof(DpoaeThresholdTestViewer), typeof(MagicScreenTestViewer) }, viewers.Select(v => v.GetType()));
                Assert.Equal(new[] { 3, 3, 4, 3 }, viewers.Select(v => Descendants(v).OfType<XtraTabControl>().Single().TabPages.Count));

                // BASD: the progress of its trials; ETF: its pressure trace; DPOAE threshold: one point a measured frequency;
                // screening: one row for its level, the refer at 2 kHz in the fourth frequency column.
                var series = viewers.Take(3).Select(v => Descendants(v).OfType<Chart>().SelectMany(c => c.Series).ToList()).ToList();
                Assert.Contains(series[0], s => s.Points.Count == 12);
                Assert.Contains(series[1], s => s.Points.Count == 40 && s.Points.Last().YValues[0] == 195);
                Assert.Contains(series[2], s => s.Points.Select(p => p.XValue).SequenceEqual(new[] { 1.0, 2, 4, 6 }));
                // The screening grid is found by name, its data source is read as a plain
                // sequence, and the row's Frequency4 property is read by reflection, so the row
                // type is never named here.
                var rows = (IEnumerable<object>)Descendants(viewers[3]).OfType<GridControl>().First(g => g.Name == "gridTestResults").DataSource;
                Assert.Equal(MagicSingleTestResult.InvalidResponse, rows.Single().GetType().GetProperty("Frequency4").GetValue(rows.Single()));

                // A comment typed into the ETF viewer's comments tab and added with its button, then the detail report of all four (one page a test).
                using (var form = new Form { Controls = { viewers[1] } })
                {
                    // Showing the form creates the viewer's controls as on screen; the last tab
                    // page is then selected as the comments tab before its combo box and add
                    // button are used.
                    form.Show();
                    var tabs = Descendants(viewers[1]).OfType<XtraTabControl>().Single();
                    tabs.SelectedTabPage = (XtraTabPage)tabs.TabPages[tabs.TabPages.Count - 1];
                    Descendants(viewers[1]).OfType<DevExpressComboBoxEdit>().Single().Text = "Tube opens at 195 daPa";
                    Descendants(viewers[1]).OfType<SimpleButton>().Single(b => b.Name == "addCommentButton").PerformClick();
                }

                // All four tests are looked up by date again; at least one page per test is
                // expected, so a longer report still passes.
                var tests = new Repository<IApplicationModelContext, AudiologyTestInformation>(context, c => c.AudiologyTestInformation).Query(t => dates.Contains(t.TestDate)).ToList();
                int pages = PreviewedPages(tests, ReportCategory.MasterSelectedDetails, context);

                Assert.True(pages >= 4);
            }

            using (var context = new UnitOfWork())
            {
                // A new unit of work starts with nothing loaded, so this comment must have been
                // written to the database by the add button; Single also requires it to be the
                // only comment.
                Open(context, etf.TestTimeStamp.Value, out var viewModel);
                Assert.Equal("Tube opens at 195 daPa", ((ITestViewModel)viewModel).GetCurrentTestEntity().FreeTextComments.Single().Text);
            }
        }
    }
}
