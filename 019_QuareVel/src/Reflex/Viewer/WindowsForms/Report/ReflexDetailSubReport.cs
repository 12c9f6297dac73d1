using System.Drawing.Printing;
using AudiologyTest.Viewer.WindowsForms.CommonTestInformationReport;
using AudiologyTest.Viewer.WindowsForms.TestCommentsReport;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.Reflex.Viewer.WindowsForms.Report
{
    /// <summary>
    /// The detail sub report of a reflex test: the common test information above the layout of the
    /// side-by-side report, and the comments of the test below it.
    /// </summary>
    public class ReflexDetailSubReport : SideBySideReflexDetailSubSubReport
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReflexDetailSubReport"/> class.
        /// </summary>
        public ReflexDetailSubReport()
        {
            this.BeforePrint += this.OnReflexSubReportBeforePrint;
        }

        /// <summary>
        /// Adds the common test information and, when the test has comments, the comments.
        /// </summary>
        private void OnReflexSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            var testInformation = this.TestDetailInformation as ReflexTestInformation;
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
