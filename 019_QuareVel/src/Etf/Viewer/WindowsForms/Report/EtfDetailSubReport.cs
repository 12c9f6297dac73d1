/*
 * Fills the ETF detail sub-report when it is about to print. The handler casts the detail to
 * EtfTestInformation and adds the common test information sub-report as a group header. It then
 * draws the chart through EtfViewerHelper and, if the test has comments, adds a comments
 * sub-report as a group footer. The comments are anonymised when the hide-demographics print
 * parameter is true.
 */
using QuareVel.AudiologyTest;
using QuareVel.PatientManagement;
using QuareVel.Properties;
using QuareVel.Reporting;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.Reports;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraReports.UI;
using AudiologyTest.Viewer.WindowsForms.CommonTestInformationReport;
using AudiologyTest.Viewer.WindowsForms.TestCommentsReport;
using System.Drawing.Printing;

namespace QuareVel.Etf.Viewer.WindowsForms.Report
{
    /// <summary>
    /// XtraReport for printing ETF test
    /// </summary>
    public partial class EtfDetailSubReport : XtraTestSubReportBase
    {
        /// <summary>
        /// Set in the BeforePrint handler; null when the detail isn't an ETF test.
        /// </summary>
        public EtfTestInformation EtfTestInformation { get; private set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public EtfDetailSubReport()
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
            EtfTestInformation = TestDetailInformation as EtfTestInformation;
            // The common header is added even when the cast gave null.
            XtraReport commonTestInformationSubReport = CommonTestInformationSubReport.CreateCommonTestInformationSubReport(AudiologyTestInformation, TestDetailInformation);
            ReportHelper.AddGroupHeaderBand(this, commonTestInformationSubReport);

            FillFields(EtfTestInformation);
            if (EtfTestInformation != null && EtfTestInformation.HasComments)
            {
                PrintParameter printParameter = GetPrintParameter(Signatures.PrintParameterHidePatientDemographics);
                // A missing parameter or a non-bool value leaves anonymous false.
                var value = printParameter != null ? printParameter.Value as bool? : null;
                bool anonymous = value ?? false;
                XtraReport testCommentInformationSubreport = TestCommentSubReport.CreateTestCommentReport(EtfTestInformation, anonymous);
                ReportHelper.AddGroupFooterBand(this, testCommentInformationSubreport);
            }

        }

        /// <summary>
        /// Fill in all information for an etf test subreport
        /// </summary>
        private void FillFields(EtfTestInformation testInformation)
        {
            // With no ETF data the chart keeps its designer state and nothing is drawn.
            if (testInformation == null) { return; }

            EtfViewerHelper.DrawEtfChart(this.chart1, testInformation);
        }
    }
}
