using System.Drawing.Printing;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.Magic.Audio.Viewer.WindowsForms.Report
{
    /// <summary>
    /// XtraReport of one MagicAudio test in a column of the side-by-side report: its header and its audiogram.
    /// </summary>
    public class SideBySideMagicAudioDetailSubSubReport : XtraSideBySideTestReportBase
    {
        #region Fields

        private readonly XRLabel _headerLabel = new XRLabel { Multiline = true, WidthF = ReportHelper.SideBySideReportWidth, HeightF = 60F };
        private readonly Chart _chart = new Chart { Width = (int)ReportHelper.SideBySideReportWidth, Height = 250 };

        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public SideBySideMagicAudioDetailSubSubReport()
        {
            _chart.ChartAreas.Add(new ChartArea("magicAudioChartArea"));
            MagicAudioTestViewer.AddImagesToChart(_chart);
            DetailBand.Controls.Add(_headerLabel);
            DetailBand.Controls.Add(new WinControlContainer { TopF = _headerLabel.HeightF, WidthF = _chart.Width, HeightF = _chart.Height, WinControl = _chart });
            DetailBand.HeightF = _headerLabel.HeightF + _chart.Height;
            DetailBand.KeepTogether = true;
            BeforePrint += OnMagicAudioDetailSubSubReportBeforePrint;
        }

        /// <summary>
        /// The MagicAudio test that is printed, null while it is not one.
        /// </summary>
        public MagicAudioTestInformation MagicAudioTestInformation { get; private set; }

        /// <summary>
        /// Occurs when the report is about to print: fills the header and draws the audiogram of the test.
        /// </summary>
        /// <param name="sender">The object that triggered this event.</param>
        /// <param name="e">Contains print information.</param>
        protected virtual void OnMagicAudioDetailSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            MagicAudioTestInformation = TestDetailInformation as MagicAudioTestInformation;
            if (AudiologyTestInformation == null || MagicAudioTestInformation == null)
            {
                return;
            }

            _headerLabel.ApplySideBySideHeader(AudiologyTestInformation.TestName,
                MagicAudioTestInformation.TestTimeStamp,
                MagicAudioTestInformation.Ear,
                MagicAudioTestInformation.TestResult,
                MagicAudioTestInformation.TransducerTypeList,
                MagicAudioTestInformation.TransducerSerialNumberList);
            MagicAudioChartHelper.UpdateMagicAudioChart(MagicAudioTestInformation, _chart);
        }
    }
}
