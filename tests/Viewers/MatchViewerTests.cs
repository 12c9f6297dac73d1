/*
 * Imports a Match record and opens its viewer. It checks the progress and psychometric function
 * charts, the threshold label, the item table, a stored comment and the report page count. A
 * second test calls the viewer's static text formatting directly on test data that is never
 * stored, so it needs no database.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using QuareVel.DataPersistence;
using QuareVel.Match;
using QuareVel.Match.Viewer.WindowsForms;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.Reporting;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using Xunit;
using static QuareVel.Tests.TestTypes.TestPluginTests;

namespace QuareVel.Tests.Viewers
{
    /// <summary>
    /// The viewer and detail report of the Match test.
    /// </summary>
    public partial class ViewerTests
    {
        [Fact]
        public void MatchViewerChartsTheItemsTakesACommentAndPrintsTheDetailReport()
        {
            // An adaptive test in noise: the levels go down after a right image, up after a wrong one (items 4 and 7).
            var match = new MatchTestInformation { Id = Guid.NewGuid(), Ear = 7, TestTimeStamp = new DateTime(2024, 5, 1), TestMode = (int)MatchTestMode.Adaptive, NoiseMode = 1, LanguageId = 0x6465, Threshold = 58.5, TotalItems = 8, CorrectItems = 6, LevelList = new[] { 70.0, 66, 62, 58, 62, 58, 54, 58 }, TestItemList = new[] { 3, 7, 1, 4, 9, 2, 5, 8 }, ClickItemList2 = new[] { 3, 7, 1, 6, 9, 2, 1, 8 }, ReactionTimeList = new uint[] { 1200, 900, 1500, 2100, 800, 1000, 2500, 1100 } };
            // Items 1 to 3 are right, so the level falls 70, 66, 62 to 58 for item 4. Item 4 is
            // wrong (6 clicked for 4), so item 5 is at 62. Items 5 and 6 are right, giving 58 and
            // 54. Item 7 is wrong (1 clicked for 5), so item 8 is at 58. The six matching clicks
            // give CorrectItems = 6.
            StartWith(Received(match));

            using (var context = new UnitOfWork())
            {
                var viewer = Open(context, match.TestTimeStamp.Value, out var viewModel);
                Assert.IsType<MatchTestViewer>(viewer);
                Assert.Equal(3, Descendants(viewer).OfType<XtraTabControl>().Single().TabPages.Count);

                // The progress marks the wrong items red; the psychometric function gives the share of right images a signal-to-noise ratio.
                var charts = Descendants(viewer).OfType<Chart>().ToList();
                // The progress series is the only one with eight points, one for each item.
                var progress = charts.SelectMany(c => c.Series).Single(s => s.Points.Count == 8);
                // X counts items from 1, so 4 and 7 are the two items where the click differs from
                // the item shown.
                Assert.Equal(new[] { 4.0, 7 }, progress.Points.Where(p => p.MarkerColor == System.Drawing.Color.Red).Select(p => p.XValue));
                var function = charts.SelectMany(c => c.Series).Single(s => s.Name == "Intelligibility");
                // The function is sampled at five signal-to-noise ratios 4 dB apart, from −11 to
                // 5.
                Assert.Equal(new[] { -11.0, -7, -3, 1, 5 }, function.Points.Select(p => p.XValue));
                // Y values are rounded before comparing, so only whole percentages are checked.
                Assert.Equal(new[] { 0.0, 67, 100, 100, 100 }, function.Points.Select(p => Math.Round(p.YValues[0])));
                Assert.Equal("-6.5 [dB SNR]", Descendants(viewer).OfType<LabelControl>().Single(l => l.Name == "thresholdValue").Text);
                // The item table has one row for each of the eight items.
                Assert.Equal(8, Descendants(viewer).OfType<DataGridView>().Single(g => g.Name == "itemTable").Rows.Count);

                ((ITestViewModel)viewModel).AddCommentCommand.Execute("Looked away twice");
                var tests = new Repository<IApplicationModelContext, AudiologyTestInformation>(context, c => c.AudiologyTestInformation).Query(t => t.TestDate == match.TestTimeStamp).ToList();
                // Previewed with the one-detail category for the tests of this date, after the
                // comment was added.
                int pages = PreviewedPages(tests, ReportCategory.MasterOneDetail, context);

                // The results and charts on one page, the table of the items after the page break.
                Assert.True(pages >= 2);
            }

            using (var context = new UnitOfWork())
            {
                Open(context, match.TestTimeStamp.Value, out var viewModel);
                // The comment was stored and is the record's only free-text comment.
                Assert.Equal("Looked away twice", ((ITestViewModel)viewModel).GetCurrentTestEntity().FreeTextComments.Single().Text);
            }
        }

        [Fact]
        public void MatchResultTextsGiveTheLevelAndIntelligibilityOfAFixedTestAndTheThresholdOfAnAdaptiveOne()
        {
            // In the fixed test every level is 65, and 3 of 4 right items give 75 %; it has no
            // threshold.
            var fixedTest = new MatchTestInformation { TestMode = (int)MatchTestMode.Fixed, NoiseMode = 0, LevelList = new[] { 65.0, 65, 65, 65 }, TotalItems = 4, CorrectItems = 3, Threshold = null };
            // The adaptive test has a threshold of 42.25; its 14 of 20 right items get no
            // intelligibility text.
            var adaptive = new MatchTestInformation { TestMode = (int)MatchTestMode.Adaptive, NoiseMode = 0, Threshold = 42.25, TotalItems = 20, CorrectItems = 14 };
            // For each test, the label, threshold and intelligibility texts in that order, one
            // inner array per test.
            var texts = new[] { fixedTest, adaptive }.Select(t => new[] { MatchTestViewer.MatchTextMode.threshLabel, MatchTestViewer.MatchTextMode.threshold, MatchTestViewer.MatchTextMode.intelligibility }.Select(m => MatchTestViewer.GenerateFormatedResultText(t, m)).ToArray()).ToArray();
            // For a fixed test, the label reads Level and the value shows the level of its items.
            Assert.Equal(new[] { "Level", "65 [dB SPL]", "75 %" }, texts[0]);
            // The threshold keeps one decimal, so 42.25 appears as 42.2, and the adaptive test
            // gets no intelligibility text.
            Assert.Equal(new[] { "Threshold", "42.2 [dB SPL]", string.Empty }, texts[1]);
        }
    }
}
