/*
 * Opens the viewers and prints the reports of the SOAE, SUN, TEOAE diagnostic, UST, reflex and
 * tinnitus tests from records imported in the constructor. xUnit makes a new instance for each
 * test, so each test starts from the same imported records, and Dispose logs out afterwards. Open
 * and Descendants come from ViewerTests; SeriesOf gathers the chart series of a viewer, and Print
 * builds a report the way patient reports bind one. The tests rely on the order of Tests, both for
 * the list of viewers and for the two reports per test.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraGauges.Win;
using DevExpress.XtraGauges.Win.Gauges.State;
using DevExpress.XtraTab;
using DevExpress.XtraReports.UI;
using QuareVel.DataPersistence;
using QuareVel.Login;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.Reflex;
using QuareVel.Reflex.Viewer.WindowsForms;
using QuareVel.Reporting;
using QuareVel.Soae;
using QuareVel.Soae.Viewer.WindowsForms;
using QuareVel.Sun;
using QuareVel.Sun.Viewer.WindowsForms;
using QuareVel.TeoaeDiagnostic;
using QuareVel.TeoaeDiagnostic.Viewer.WindowsForms;
using QuareVel.Tinnitus;
using QuareVel.Tinnitus.Viewer.WindowsForms;
using QuareVel.Type1077.DataExchange.Column;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.Reports;
using QuareVel.Ust;
using QuareVel.Ust.Viewer.WindowsForms;
using QuareVel.UST.Viewer.WindowsForms;
using Xunit;
using static QuareVel.Tests.TestTypes.TestPluginTests;
using static QuareVel.Tests.Viewers.ViewerTests;

namespace QuareVel.Tests.Viewers
{
    /// <summary>
    /// The viewers of the emission, speech and reflex tests (part 019), opened from imported records.
    /// </summary>
    public class ResponseAndSpeechViewerTests : IDisposable
    {
        /// <summary>
        /// The viewer test expects exactly one series with these 640 spectrum points, drawn in red.
        /// </summary>
        private static readonly SoaeTestInformation Soae = new SoaeTestInformation { Id = Guid.NewGuid(), Ear = 0x70, TestTimeStamp = new DateTime(2024, 4, 1), ParameterList = new[] { 48000, 4096, 500, 8000, 30, 10, -10 }, SpectrumList = Enumerable.Range(0, 640).Select(i => (int)(-20 + (15 * Math.Sin(i / 20.0)))).ToArray(), DbA = 12.5 };

        // No stored result: a German test scored 12 of 15 is a valid response by the score rules.
        private static readonly SunTestInformation Sun = new SunTestInformation { Id = Guid.NewGuid(), Ear = 0x7, TestTimeStamp = new DateTime(2024, 4, 2), Score = 12, TotalNr = 15, LanguageId = 0x6465, TestLevel = 65 };

        // A threshold-mode SUN test from before training items were stored: no threshold to average.
        private static readonly SunTestInformation SunThreshold = new SunTestInformation { Id = Guid.NewGuid(), Ear = 0x70, TestTimeStamp = new DateTime(2024, 4, 7), LevelMode = 0, TotalNr = 20, SignalNoiseRatiosList = new float[26] };

        /// <summary>
        /// The noise bins are all zero and the signal bins run 10 to 16 over and over; the viewer
        /// test expects five band bars from them.
        /// </summary>
        private static readonly TeoaeDiagnosticTestInformation Teoae = new TeoaeDiagnosticTestInformation { Id = Guid.NewGuid(), Ear = 0x7, TestResult = (int)TeoaeDiagnosticTestResult.ValidResponse, TestTimeStamp = new DateTime(2024, 4, 3), Artefact = 5, Stability = 90, FrequencySamplingRate = 25000, GraphList = new sbyte[512], GraphScaleList = new[] { 1.0, 1.0 }, FftBinsSignalList = Enumerable.Range(0, 60).Select(i => 10 + (i % 7)).ToArray(), FftBinsNoiseList = new int[60] };

        // A Dutch NVA list in ipsilateral noise: the scores are plotted over speech minus noise.
        private static readonly UstTestInformation Ust = new UstTestInformation { Id = Guid.NewGuid(), Ear = 0x7, TestTimeStamp = new DateTime(2024, 4, 4), TestCategory = (int)UstTestInformation.SpeechTestCategories.ust_dutch_nva_test, MaskingMode = (int)UstTestInformation.MaskingModeEnum.maskIpsi, FixedLevelModeSpeechLevelList = new[] { 60, 65, 70 }, FixedLevelModeNoiseLevelList = new[] { 65, 65, 65 }, FixedLevelModeNrCorrectItemsList = new[] { 3, 7, 10 }, FixedLevelModeNrTotalItemsList = new[] { 10, 10, 10 }, FixedLevelModeThreshold = 45 };

        // Right ear, at 1 kHz: ipsilateral at 85, 90 and 95 dB, contralateral at 95 dB.
        private static readonly ReflexTestInformation Reflex = new ReflexTestInformation { Id = Guid.NewGuid(), TestTypeCode = (int)RecordIdentifiers.ReflexRecord, Ear = 0x70, TestTimeStamp = new DateTime(2024, 4, 5), ReflexPressure = -10, ReflexTraceMetadata = new[] { 0, 0, 0, 1 }.Select((side, i) => new byte[] { (byte)side, (byte)(85 + (5 * Math.Min(i, 2))), 0xE8, 0x03 }).ToList(), ReflexTraceCurve = Enumerable.Range(1, 4).Select(k => Enumerable.Range(0, 100).Select(i => (byte)(sbyte)(-k * 20 * Math.Sin(Math.PI * i / 100.0))).ToArray()).ToList() };

        // Two marks of the left ear: narrow band noise at 4 kHz, a pure tone at 6 kHz.
        private static readonly TinnitusTestInformation Tinnitus = new TinnitusTestInformation { Id = Guid.NewGuid(), Ear = 0x7, TestTimeStamp = new DateTime(2024, 4, 6), NumberOfMarks = 2, TinnitusFrequencyList = new[] { 4000f, 6000f }, TinnitusLevelList = new[] { 45, 50 }, TinnitusSignalTypeList = new[] { 6, 3 } };

        /// <summary>
        /// The order fixes the indices used below: viewer i is Tests[i], and reports 2i and 2i + 1
        /// are the detail and side-by-side reports of Tests[i], so report 2 is the SUN detail and
        /// report 9 is the reflex side-by-side. SunThreshold is left out on purpose.
        /// </summary>
        private static readonly ITestInformation[] Tests = { Soae, Sun, Teoae, Ust, Reflex, Tinnitus };

        public ResponseAndSpeechViewerTests()
        {
            var records = Received(Soae);
            // SunThreshold is imported with the others, though it is not in Tests, so its own test
            // can open it by date.
            records.AddResults(new[] { Sun, SunThreshold });
            records.AddResults(new[] { Teoae });
            records.AddResults(new[] { Ust });
            records.AddResults(new[] { Reflex });
            records.AddResults(new[] { Tinnitus });
            StartWith(records);
        }

        public void Dispose()
        {
            if (LoginManager.Instance.LoggedInUserData != null)
            {
                LoginManager.Instance.AutoLogin(Guid.Empty);
            }
        }

        private static Series[] SeriesOf(Control viewer) => Descendants(viewer).OfType<Chart>().SelectMany(c => c.Series).ToArray();

        [Fact]
        public void ViewersShowTheirTabsAndChartTheRecord()
        {
            using (var context = new UnitOfWork())
            {
                // All six viewers are opened in one unit of work, each found by its test's
                // timestamp.
                var viewers = Tests.Select(t => Open(context, t.TestTimeStamp.Value, out _)).ToList();
                Assert.Equal(new[] { typeof(SoaeTestViewer), typeof(SunTestViewer), typeof(TeoaeDiagnosticTestViewer), typeof(UstTestViewer), typeof(ReflexTestViewer), typeof(TinnitusTestViewer) }, viewers.Select(v => v.GetType()));
                Assert.Equal(new[] { 3, 3, 4, 4, 3, 3 }, viewers.Select(v => Descendants(v).OfType<XtraTabControl>().First().TabPages.Count));

                // SOAE: the spectrum of the right ear in red; SUN: the pass lamp lit.
                Assert.Equal(Color(System.Drawing.Color.Red), SeriesOf(viewers[0]).Where(s => s.Points.Count == 640).Select(s => Color(s.Color)).Single());
                Assert.Equal(new[] { 0, 0, 1 }, Descendants(viewers[1]).OfType<GaugeControl>().Single().Gauges.OfType<StateIndicatorGauge>().Single().Indicators.Select(i => i.StateIndex));

                // TEOAE, drawn again as a reload of the test draws it: signal bars of the five bands in the left ear's colour;
                // UST: the scores over the signal-to-noise ratio.
                TeoaeDiagnosticTestViewer.UpdateStackedChart(Teoae, Descendants(viewers[2]).OfType<Chart>().Single(c => c.ChartAreas.FindByName("teoaeStacked") != null));
                Assert.Single(SeriesOf(viewers[2]).Where(s => s.ChartType == SeriesChartType.RangeColumn && s.Points.Count == 5 && s.Color == AudiologyTest.DeviceEarColor.LeftEarColor2));
                var scores = SeriesOf(viewers[3]).Single(s => s.Points.Count == 3 && s.MarkerStyle == MarkerStyle.Cross);
                // X is speech level minus noise level: 60 − 65 = −5, 65 − 65 = 0 and 70 − 65 = 5.
                Assert.Equal(new[] { -5.0, 0, 5 }, scores.Points.Select(p => p.XValue));
                // Y is the percentage correct: 3 of 10 is 30, 7 of 10 is 70 and 10 of 10 is 100.
                Assert.Equal(new[] { 30.0, 70, 100 }, scores.Points.Select(p => p.YValues[0]));

                // Reflex: the four traces of the right ear in red; tinnitus: the marks of the left ear in blue, joined by a line.
                Assert.Equal(4, SeriesOf(viewers[4]).Count(s => s.Points.Count == 100 && Color(s.Color) == Color(System.Drawing.Color.Red)));
                var marks = SeriesOf(viewers[5]).Single(s => Color(s.Color) == Color(System.Drawing.Color.Blue));
                Assert.Equal(new[] { 4000.0, 45, 6000, 50 }, marks.Points.SelectMany(p => new[] { p.XValue, p.YValues[0] }));
                // A point with no dash style set would draw no joining line, so every mark must
                // carry one.
                Assert.DoesNotContain(marks.Points, p => p.BorderDashStyle == ChartDashStyle.NotSet);
            }
        }

        [Fact]
        public void AddsACommentFromTheViewerAndPrintsTheDetailAndSideBySideReports()
        {
            using (var context = new UnitOfWork())
            {
                // The comment is added in one unit of work and read back in another, so the
                // reports below show it only if it was stored.
                Open(context, Sun.TestTimeStamp.Value, out var viewModel);
                ((ITestViewModel)viewModel).AddCommentCommand.Execute("Tired after the test");
            }

            using (var context = new UnitOfWork())
            {
                // Each type's detail and side-by-side report, bound as the patient reports bind them.
                var reports = Tests.SelectMany(t => new[] { ReportCategory.MasterOneDetail, ReportCategory.SideBySide }.Select(category => Print(context, t.TestTimeStamp.Value, category))).ToList();

                // The comment follows the SUN details; the reflex table marks no reflex up to 95 dB.
                Assert.Contains(reports[2].Bands.OfType<GroupFooterBand>().SelectMany(b => b.Controls.OfType<XRSubreport>()), s => s.ReportSource.GetType().Name == "TestCommentSubReport");
                // The SUN score is printed as correct over total, 12 / 15.
                Assert.Contains("12 / 15", reports[2].GetBandPrintableControls(reports[2].DetailBand).Select(c => c.Text));
                var table = reports[9].GetBandPrintableControls(reports[9].DetailBand).OfType<XRTable>().Single();
                // Both ipsilateral traces that reach 95 dB show no reflex up to that level, so
                // their two cells read NR (95).
                Assert.Equal(2, table.Rows.Cast<XRTableRow>().SelectMany(r => r.Cells.Cast<XRTableCell>()).Count(c => c.Text == "NR (95)"));
            }
        }

        [Fact]
        public void SunThresholdTestWithoutTrainingItemsShowsAndPrintsNoThreshold()
        {
            using (var context = new UnitOfWork())
            {
                // The viewer and both reports print dashes, because there is no threshold to show.
                Assert.Contains("-- dB SNR", Descendants(Open(context, SunThreshold.TestTimeStamp.Value, out _)).Select(c => c.Text));
                foreach (var report in new[] { ReportCategory.MasterOneDetail, ReportCategory.SideBySide }.Select(category => Print(context, SunThreshold.TestTimeStamp.Value, category)))
                {
                    Assert.Contains("-- dB SNR", report.GetBandPrintableControls(report.DetailBand).Select(c => c.Text));
                }
            }
        }

        /// <summary>
        /// The report of <paramref name="category"/> for the test taken on that date, printed into a file
        /// (its details prepared by a viewer's view model, as PatientViewModel prepares them).
        /// </summary>
        private static XtraTestSubReportBase Print(UnitOfWork context, DateTime testDate, ReportCategory category)
        {
            context.Register(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create));
            // The same lookup as opening a viewer: one test per date, with its detail read through
            // its plugin in this unit of work.
            var test = new Repository<IApplicationModelContext, AudiologyTestInformation>(context, c => c.AudiologyTestInformation).Query(t => t.TestDate == testDate).Single();
            var plugin = TestPluginHelper.GetTestPlugin(test.TestTypeSignature);
            plugin.Context = context;
            var detail = plugin.GetTestInformation(test.TestDetailId);
            // Running the view model's load command prepares the test details before the report is
            // bound.
            TestPluginHelper.GetTestViewerPlugin(test.TestTypeSignature).CreateViewModel().LoadTestCommand.Execute(test);
            // The plugin names the report type for each category, and the report is created from
            // that type.
            var report = (XtraTestSubReportBase)Activator.CreateInstance(((IProvideTestReportType)plugin).GetTestReport(category));
            report.AddPrintParameter(PrintParameter.Create<AudiologyTestInformation>(Signatures.PrintParameterNameAudiologyTestInformation, test));
            report.AddPrintParameter(PrintParameter.Create<Guid>(Signatures.PrintParameterNameTestDetailId, detail.Id));
            report.AddPrintParameter(PrintParameter.Create<ITestInformation>(Signatures.PrintParameterNameTestDetailInformation, detail));
            var file = System.IO.Path.GetTempFileName();
            // Exporting to PDF makes the report build its bands, so the returned report's
            // printable controls can be checked; the file only has to be non-empty.
            report.ExportToPdf(file);
            Assert.True(new System.IO.FileInfo(file).Length > 0);
            System.IO.File.Delete(file);
            return report;
        }

        /// <summary>
        /// Packs a colour into its ARGB integer, so two colours compare by value alone.
        /// </summary>
        private static int Color(System.Drawing.Color color) => color.ToArgb();
    }
}
