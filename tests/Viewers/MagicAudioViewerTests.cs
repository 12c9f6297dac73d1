/*
 * Imports one MagicAudio record, opens its viewer and checks the audiogram chart, a comment added
 * through the view model and the preview of the detail report. The comment is added in the first
 * unit of work and read again in a second one, so it must have been stored, not just kept in
 * memory.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraTab;
using QuareVel.AudiologyTest;
using QuareVel.DataPersistence;
using QuareVel.Magic.Audio;
using QuareVel.Magic.Audio.Viewer.WindowsForms;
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
    /// The viewer and detail report of the MagicAudio test.
    /// </summary>
    public partial class ViewerTests
    {
        [Fact]
        public void MagicAudioViewerChartsTheAudiogramTakesACommentAndPrintsTheDetailReport()
        {
            // Audiogram frequencies; each one pairs by position with a threshold and a symbol, for
            // example 2000 with threshold 80 and symbol 12.
            var frequencies = new[] { 250, 500, 1000, 2000, 4000 };
            // 8 kHz was tested too but has no audiogram threshold: it gets no point.
            var audio = new MagicAudioTestInformation { Id = Guid.NewGuid(), Ear = 7, TestTimeStamp = new DateTime(2024, 5, 1), AudiogramFrequencyList = frequencies, FrequenciesList = frequencies.Concat(new[] { 8000 }).ToArray(), AudiogramThresholdList2 = new sbyte[] { 10, 20, 30, 80, 40 }, AudiogramSymbolList = new[] { 1, 1, 1, 12, 1 } };
            StartWith(Received(audio));

            using (var context = new UnitOfWork())
            {
                var viewer = Open(context, audio.TestTimeStamp.Value, out var viewModel);
                Assert.IsType<MagicAudioTestViewer>(viewer);
                // The viewer shows a single tab control with three pages.
                Assert.Equal(3, Descendants(viewer).OfType<XtraTabControl>().Single().TabPages.Count);

                // One point a frequency at its threshold, in the left ear's colour, marked by its symbol (12: not heard).
                var curve = Descendants(viewer).OfType<Chart>().Single().Series.Single(s => s.Points.Count == 5);
                Assert.Equal(frequencies.Select(f => (double)f), curve.Points.Select(p => p.XValue));
                Assert.Equal(new[] { 10.0, 20, 30, 80, 40 }, curve.Points.Select(p => p.YValues[0]));
                Assert.Equal(System.Drawing.Color.Blue, curve.Color);
                // Only the fourth marker differs, because its symbol is 12 while the others use 1.
                Assert.Equal(new[] { "Left_Ear_Air_Threshold", "Left_Ear_Air_Threshold", "Left_Ear_Air_Threshold", "Left_Ear_Air_Not_Heared", "Left_Ear_Air_Threshold" }, curve.Points.Select(p => p.MarkerImage));

                // A comment added, then the detail report of the test.
                Assert.False(((ITestViewModel)viewModel).GetCurrentTestEntity().HasComments);
                ((ITestViewModel)viewModel).AddCommentCommand.Execute("Retest in six months");
                // Checked before and after, so the command is shown to add the comment rather than
                // find one already there.
                Assert.True(((ITestViewModel)viewModel).GetCurrentTestEntity().HasComments);
                // The report is built from the tests with this date, loaded through the same unit
                // of work.
                var tests = new Repository<IApplicationModelContext, AudiologyTestInformation>(context, c => c.AudiologyTestInformation).Query(t => t.TestDate == audio.TestTimeStamp).ToList();
                int pages = PreviewedPages(tests, ReportCategory.MasterSelectedDetails, context);

                // The report must preview at least one page; the exact count is left open.
                Assert.True(pages >= 1);
            }

            using (var context = new UnitOfWork())
            {
                Open(context, audio.TestTimeStamp.Value, out var viewModel);
                // The text was stored, and it is the record's only free-text comment.
                Assert.Equal("Retest in six months", ((ITestViewModel)viewModel).GetCurrentTestEntity().FreeTextComments.Single().Text);
            }
        }
    }
}
