using System.Drawing.Printing;
using AudiologyTest.Viewer.WindowsForms.CommonTestInformationReport;
using AudiologyTest.Viewer.WindowsForms.TestCommentsReport;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.Magic.Screen.Viewer.WindowsForms.Report
{
    /// <summary>
    /// XtraReport of one screening test in a detail report: the common test information above the result table, the
    /// comments below it.
    /// </summary>
    public class MagicScreenDetailSubSubReport : SideBySideMagicScreenDetailSubSubReport
    {
        /// <summary>
        /// Occurs when the report is about to print.
        /// </summary>
        /// <param name="sender">The object that triggered this event.</param>
        /// <param name="e">Contains print information.</param>
        protected override void OnMagicScreenDetailSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            base.OnMagicScreenDetailSubSubReportBeforePrint(sender, e);
            if (MagicScreenTestInformation == null)
            {
                return;
            }

            ReportHelper.AddGroupHeaderBand(this, CommonTestInformationSubReport.CreateCommonTestInformationSubReport(AudiologyTestInformation, TestDetailInformation));
            if (MagicScreenTestInformation.HasComments)
            {
                bool hideDemographics = GetPrintParameter(Signatures.PrintParameterHidePatientDemographics)?.Value as bool? ?? false;
                ReportHelper.AddGroupFooterBand(this, TestCommentSubReport.CreateTestCommentReport(MagicScreenTestInformation, hideDemographics));
            }
        }
    }
}
