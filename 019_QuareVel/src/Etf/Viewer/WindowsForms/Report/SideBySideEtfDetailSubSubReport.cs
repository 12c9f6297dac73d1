using QuareVel.AudiologyTest;
using QuareVel.PatientManagement;
using QuareVel.Properties;
using QuareVel.Reporting;
using QuareVel.UserInterface.WindowsForms.Reports;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraReports.UI;
using System.Drawing.Printing;

namespace QuareVel.Etf.Viewer.WindowsForms.Report
{
    /// <summary>
    /// XtraReport for ETF SideBySide detail printing 
    /// </summary>
    public partial class SideBySideEtfDetailSubSubReport : XtraSideBySideTestReportBase
    {
        public EtfTestInformation EtfTestInformation { get; private set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public SideBySideEtfDetailSubSubReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Occurs when the report is about to print.
        /// </summary>
        /// <param name="sender">The object that triggered this event.</param>
        /// <param name="e">Contains print information.</param>
        private void OnEtfDetailSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            // Each guard returns before anything is filled, so a missing test, a missing detail id
            // or a non-ETF detail leaves the header and chart blank.
            if (AudiologyTestInformation == null) { return; }
            if (!TestDetailId.HasValue) { return; }

            EtfTestInformation = TestDetailInformation as EtfTestInformation;
            if (EtfTestInformation == null) { return; }

            FillFields();
        }

        /// <summary>
        /// Fill in all information for a etf test subreport
        /// </summary>
        private void FillFields()
        {
            if (AudiologyTestInformation == null) { return; }
            if (EtfTestInformation == null) { return; }
            // This layout has only detail and margin bands, so the test header is written into
            // xrLabel2 inside the detail band.
            ReportHelper.ApplySideBySideHeader(xrLabel2,
              AudiologyTestInformation.TestName,
              EtfTestInformation.TestTimeStamp,
              EtfTestInformation.Ear,
              EtfTestInformation.TestResult,
              EtfTestInformation.TransducerTypeList,
              EtfTestInformation.TransducerSerialNumberList);

            EtfViewerHelper.DrawEtfChart(this.chart1, this.EtfTestInformation);
        }

    }
}
