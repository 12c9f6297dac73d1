/*
 * Fills a side-by-side tympanometry detail report just before it prints. The BeforePrint handler
 * wired in InitializeComponent takes the test detail from the base report, and FillFields then
 * writes the header, peak, ECV and probe-tone texts and draws the chart through TympViewerHelper.
 * When a required input is missing, the labels keep their designer defaults.
 */
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.UserInterface.WindowsForms.Reports;
using System;
using System.Drawing.Printing;

namespace QuareVel.Tymp.Viewer.WindowsForms.Report
{
    public partial class SideBySideTympDetailSubSubReport : XtraSideBySideTestReportBase
    {
        /// <summary>
        /// Set whenever the first two checks pass, to the result of the cast, so it ends up null
        /// when the detail belongs to another test type.
        /// </summary>
        public TympTestInformation TympTestInformation { get; private set; }

        public SideBySideTympDetailSubSubReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs as the report's BeforePrint event and returns without touching any label if there
        /// is no test information, no detail id, or a detail that is not a tymp test.
        /// </summary>
        private void OnTympDetailSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            if (AudiologyTestInformation == null) return;
            if (!TestDetailId.HasValue) return;
            TympTestInformation = TestDetailInformation as TympTestInformation;
            if (TympTestInformation == null) return;

            if (AudiologyTestInformation == null) return;

            FillFields(TympTestInformation);
        }

        private void FillFields(TympTestInformation testInformation)
        {
            if (testInformation == null)
            {
                return;
            }

            ReportHelper.ApplySideBySideHeader(xrLabel2,
                                               AudiologyTestInformation.TestDetailName,
                                               testInformation.TestTimeStamp,
                                               testInformation.Ear,
                                               testInformation.TestResult,
                                               testInformation.TransducerTypeList,
                                               testInformation.TransducerSerialNumberList);


            labelPeak.Text = TympViewerHelper.GetPeakText(testInformation);
            labelECV.Text = TympViewerHelper.GetEcvText(testInformation);
            // The TW text is empty unless the TwValid bit is set. Otherwise it is appended to the
            // ECV label, e.g. the ECV text followed by " - TW: 80 daPa".
            var labelTW = TympViewerHelper.GetTympTw(testInformation);
            if (!String.IsNullOrEmpty(labelTW))
            {
                labelECV.Text += String.Format(" - TW: {0}",labelTW);
            }
            labelProbetone.Text = TympViewerHelper.GetProbetoneText(testInformation);
            TympViewerHelper.DrawTympChart(chart1, testInformation);
        }
    }
}
