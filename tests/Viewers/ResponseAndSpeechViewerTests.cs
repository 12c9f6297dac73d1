using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraGauges.Win;
using DevExpress.XtraGauges.Win.Gauges.State;
using DevExpress.XtraTab;
using QuareVel.DataPersistence;
using QuareVel.Login;
using QuareVel.Soae;
using QuareVel.Soae.Viewer.WindowsForms;
using QuareVel.Sun;
using QuareVel.Sun.Viewer.WindowsForms;
using QuareVel.TeoaeDiagnostic;
using QuareVel.TeoaeDiagnostic.Viewer.WindowsForms;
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
        private static readonly SoaeTestInformation Soae = new SoaeTestInformation { Id = Guid.NewGuid(), Ear = 0x70, TestTimeStamp = new DateTime(2024, 4, 1), ParameterList = new[] { 48000, 4096, 500, 8000, 30, 10, -10 }, SpectrumList = Enumerable.Range(0, 640).Select(i => (int)(-20 + (15 * Math.Sin(i / 20.0)))).ToArray(), DbA = 12.5 };

        // No stored result: a German test scored 12 of 15 is a valid response by the score rules.
        private static readonly SunTestInformation Sun = new SunTestInformation { Id = Guid.NewGuid(), Ear = 0x7, TestTimeStamp = new DateTime(2024, 4, 2), Score = 12, TotalNr = 15, LanguageId = 0x6465, TestLevel = 65 };

        private static readonly TeoaeDiagnosticTestInformation Teoae = new TeoaeDiagnosticTestInformation { Id = Guid.NewGuid(), Ear = 0x7, TestResult = (int)TeoaeDiagnosticTestResult.ValidResponse, TestTimeStamp = new DateTime(2024, 4, 3), Artefact = 5, Stability = 90, FrequencySamplingRate = 25000, GraphList = new sbyte[512], GraphScaleList = new[] { 1.0, 1.0 }, FftBinsSignalList = Enumerable.Range(0, 60).Select(i => 10 + (i % 7)).ToArray(), FftBinsNoiseList = new int[60] };

        // A Dutch NVA list in ipsilateral noise: the scores are plotted over speech minus noise.
        private static readonly UstTestInformation Ust = new UstTestInformation { Id = Guid.NewGuid(), Ear = 0x7, TestTimeStamp = new DateTime(2024, 4, 4), TestCategory = (int)UstTestInformation.SpeechTestCategories.ust_dutch_nva_test, MaskingMode = (int)UstTestInformation.MaskingModeEnum.maskIpsi, FixedLevelModeSpeechLevelList = new[] { 60, 65, 70 }, FixedLevelModeNoiseLevelList = new[] { 65, 65, 65 }, FixedLevelModeNrCorrectItemsList = new[] { 3, 7, 10 }, FixedLevelModeNrTotalItemsList = new[] { 10, 10, 10 }, FixedLevelModeThreshold = 45 };

        public ResponseAndSpeechViewerTests()
        {
            var records = Received(Soae);
            records.AddResults(new[] { Sun });
            records.AddResults(new[] { Teoae });
            records.AddResults(new[] { Ust });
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
                var viewers = new[] { Soae, Sun, Teoae, (QuareVel.PatientManagement.ITestInformation)Ust }.Select(t => Open(context, t.TestTimeStamp.Value, out _)).ToList();
                Assert.Equal(new[] { typeof(SoaeTestViewer), typeof(SunTestViewer), typeof(TeoaeDiagnosticTestViewer), typeof(UstTestViewer) }, viewers.Select(v => v.GetType()));
                Assert.Equal(new[] { 3, 3, 4, 4 }, viewers.Select(v => Descendants(v).OfType<XtraTabControl>().Single().TabPages.Count));

                // SOAE: the spectrum of the right ear in red; SUN: the pass lamp lit.
                Assert.Equal(Color(System.Drawing.Color.Red), SeriesOf(viewers[0]).Where(s => s.Points.Count == 640).Select(s => Color(s.Color)).Single());
                Assert.Equal(new[] { 0, 0, 1 }, Descendants(viewers[1]).OfType<GaugeControl>().Single().Gauges.OfType<StateIndicatorGauge>().Single().Indicators.Select(i => i.StateIndex));

                // TEOAE: signal bars of the five bands in the left ear's colour; UST: the scores over the signal-to-noise ratio.
                Assert.Single(SeriesOf(viewers[2]).Where(s => s.ChartType == SeriesChartType.RangeColumn && s.Points.Count == 5 && s.Color == AudiologyTest.DeviceEarColor.LeftEarColor2));
                var scores = SeriesOf(viewers[3]).Single(s => s.Points.Count == 3 && s.MarkerStyle == MarkerStyle.Cross);
                Assert.Equal(new[] { -5.0, 0, 5 }, scores.Points.Select(p => p.XValue));
                Assert.Equal(new[] { 30.0, 70, 100 }, scores.Points.Select(p => p.YValues[0]));
            }
        }

        private static int Color(System.Drawing.Color color) => color.ToArgb();
    }
}
