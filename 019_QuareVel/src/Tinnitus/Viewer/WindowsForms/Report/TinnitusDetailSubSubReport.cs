using System.Drawing.Printing;
using AudiologyTest.Viewer.WindowsForms.CommonTestInformationReport;
using AudiologyTest.Viewer.WindowsForms.TestCommentsReport;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.Tinnitus.Viewer.WindowsForms.Report
{
    /// <summary>
    /// The detail sub report of a tinnitus test: the common test information above the layout of the
    /// side-by-side report, and the comments of the test below it.
    /// </summary>
    public class TinnitusDetailSubSubReport : SideBySideTinnitusDetailSubSubReport
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TinnitusDetailSubSubReport"/> class.
        /// </summary>
        public TinnitusDetailSubSubReport()
        {
            this.BeforePrint += this.OnTinnitusDetailSubSubReportBeforePrint;
        }

        /// <summary>
        /// Adds the common test information and, when the test has comments, the comments.
        /// </summary>
        private void OnTinnitusDetailSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            var testInformation = this.TestDetailInformation as TinnitusTestInformation;
            if (this.AudiologyTestInformation == null || testInformation == null)
            {
                return;
            }

            this.AddGroupHeaderBand(CommonTestInformationSubReport.CreateCommonTestInformationSubReport(this.AudiologyTestInformation, testInformation));
            if (testInformation.HasComments)
            {
                // Patient demographics are hidden only when the print parameter says so.
                var hideDemographics = this.GetPrintParameter(Signatures.PrintParameterHidePatientDemographics)?.Value as bool?;
                this.AddGroupFooterBand(TestCommentSubReport.CreateTestCommentReport(testInformation, hideDemographics ?? false));
            }
        }
    }
}
