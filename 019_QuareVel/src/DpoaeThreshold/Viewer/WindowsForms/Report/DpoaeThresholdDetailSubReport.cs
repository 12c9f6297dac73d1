using System.Drawing.Printing;
using AudiologyTest.Viewer.WindowsForms.CommonTestInformationReport;
using AudiologyTest.Viewer.WindowsForms.TestCommentsReport;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.DpoaeThreshold.Viewer.WindowsForms.Report
{
    /// <summary>
    /// XtraReport of one DPOAE threshold test in a detail report: the common test information above the chart, the
    /// comments below it.
    /// </summary>
    public class DpoaeThresholdDetailSubReport : GdtDpoaeThresholdDetailSubReport
    {
        /// <summary>
        /// Occurs when the report is about to print.
        /// </summary>
        /// <param name="sender">The object that triggered this event.</param>
        /// <param name="e">Contains print information.</param>
        protected override void OnDpoaeThresholdDetailSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            base.OnDpoaeThresholdDetailSubReportBeforePrint(sender, e);
            if (DpoaeThresholdTestInformation == null)
            {
                return;
            }

            ReportHelper.AddGroupHeaderBand(this, CommonTestInformationSubReport.CreateCommonTestInformationSubReport(AudiologyTestInformation, TestDetailInformation));
            if (DpoaeThresholdTestInformation.HasComments)
            {
                bool hideDemographics = GetPrintParameter(Signatures.PrintParameterHidePatientDemographics)?.Value as bool? ?? false;
                ReportHelper.AddGroupFooterBand(this, TestCommentSubReport.CreateTestCommentReport(DpoaeThresholdTestInformation, hideDemographics));
            }
        }
    }
}
