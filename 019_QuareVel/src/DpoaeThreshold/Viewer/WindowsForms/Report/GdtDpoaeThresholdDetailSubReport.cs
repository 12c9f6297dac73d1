using System.Drawing.Printing;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.DpoaeThreshold.Viewer.WindowsForms.Report
{
    /// <summary>
    /// XtraReport of one DPOAE threshold test in a column of the side-by-side report: its header and its threshold chart.
    /// </summary>
    public class GdtDpoaeThresholdDetailSubReport : XtraSideBySideTestReportBase
    {
        #region Fields

        private readonly XRLabel _headerLabel = new XRLabel { Multiline = true, WidthF = ReportHelper.SideBySideReportWidth, HeightF = 60F };
        private readonly Chart _chart = new Chart { Width = (int)ReportHelper.SideBySideReportWidth, Height = 250 };

        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public GdtDpoaeThresholdDetailSubReport()
        {
            _chart.ChartAreas.Add(new ChartArea("dpoaeThresholdChartArea"));
            DpoaeThresholdChartHelper.AddImagesToChart(_chart);
            DetailBand.Controls.Add(_headerLabel);
            DetailBand.Controls.Add(new WinControlContainer { TopF = _headerLabel.HeightF, WidthF = _chart.Width, HeightF = _chart.Height, WinControl = _chart });
            DetailBand.HeightF = _headerLabel.HeightF + _chart.Height;
            DetailBand.KeepTogether = true;
            BeforePrint += OnDpoaeThresholdDetailSubReportBeforePrint;
        }

        /// <summary>
        /// The DPOAE threshold test that is printed, null while it is not one.
        /// </summary>
        public DpoaeThresholdTestInformation DpoaeThresholdTestInformation { get; private set; }

        /// <summary>
        /// Occurs when the report is about to print: fills the header and draws the chart of the test.
        /// </summary>
        /// <param name="sender">The object that triggered this event.</param>
        /// <param name="e">Contains print information.</param>
        protected virtual void OnDpoaeThresholdDetailSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            DpoaeThresholdTestInformation = TestDetailInformation as DpoaeThresholdTestInformation;
            if (AudiologyTestInformation == null || DpoaeThresholdTestInformation == null)
            {
                return;
            }

            _headerLabel.ApplySideBySideHeader(AudiologyTestInformation.TestName,
                DpoaeThresholdTestInformation.TestTimeStamp,
                DpoaeThresholdTestInformation.Ear,
                DpoaeThresholdTestInformation.TestResult,
                DpoaeThresholdTestInformation.TransducerTypeList,
                DpoaeThresholdTestInformation.TransducerSerialNumberList);
            DpoaeThresholdChartHelper.UpdateDpoaeThresholdChart(DpoaeThresholdTestInformation, _chart);
        }
    }
}
