using System.Drawing.Printing;
using AudiologyTest.Viewer.WindowsForms.CommonTestInformationReport;
using AudiologyTest.Viewer.WindowsForms.TestCommentsReport;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.Magic.Audio.Viewer.WindowsForms.Report
{
    /// <summary>
    /// XtraReport of one MagicAudio test in a detail report: the common test information above the audiogram, the
    /// comments below it.
    /// </summary>
    public class MagicAudioDetailSubSubReport : SideBySideMagicAudioDetailSubSubReport
    {
        /// <summary>
        /// Occurs when the report is about to print.
        /// </summary>
        /// <param name="sender">The object that triggered this event.</param>
        /// <param name="e">Contains print information.</param>
        protected override void OnMagicAudioDetailSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            base.OnMagicAudioDetailSubSubReportBeforePrint(sender, e);
            if (MagicAudioTestInformation == null)
            {
                return;
            }

            ReportHelper.AddGroupHeaderBand(this, CommonTestInformationSubReport.CreateCommonTestInformationSubReport(AudiologyTestInformation, TestDetailInformation));
            if (MagicAudioTestInformation.HasComments)
            {
                bool hideDemographics = GetPrintParameter(Signatures.PrintParameterHidePatientDemographics)?.Value as bool? ?? false;
                ReportHelper.AddGroupFooterBand(this, TestCommentSubReport.CreateTestCommentReport(MagicAudioTestInformation, hideDemographics));
            }
        }
    }
}
