/*
 * Fills one quick TEOAE test's section of a side-by-side report just before it prints: a header
 * label, artefact and stability percentages, a result text, and the spectrum and waveform charts.
 * The print handler checks that test information, a detail id and a quick TEOAE detail are all
 * present, then passes the detail to CreateGraph. CreateGraph writes the labels and asks
 * TeoaeQuickTestViewer to draw both charts. If any check fails, the controls keep what
 * InitializeComponent set.
 */
using System;
using System.Drawing.Printing;

using DevExpress.XtraReports.UI;

using QuareVel.Properties;
using QuareVel.PatientManagement;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.TeoaeQuick.Viewer.WindowsForms.Report
{
	public partial class SideBySideTeoaeQuickDetailSubSubReport : XtraSideBySideTestReportBase
	{
		public SideBySideTeoaeQuickDetailSubSubReport() {
            InitializeComponent();
        }

		/// <summary>
		/// InitializeComponent subscribes this handler to BeforePrint, so it runs once per print of
		/// this report.
		/// </summary>
		private void TeoaeQuickSubSubReportBeforePrint(object sender, PrintEventArgs e) {
            if (AudiologyTestInformation == null)
            {
                return;
            }

            if (TestDetailId.HasValue == false)
            {
                return;
            }

			// A detail of any other type yields null here and stops the handler.
			var teoaeQuickTestInformation = TestDetailInformation as TeoaeQuickTestInformation;

			if(teoaeQuickTestInformation == null) return;

			if(AudiologyTestInformation == null) return;

			CreateGraph(teoaeQuickTestInformation);
        }

		private void CreateGraph(TeoaeQuickTestInformation teoaeQuickTestInformation) {

			if (teoaeQuickTestInformation == null) {
				return;
			}

			ReportHelper.ApplySideBySideHeader(xrLabel2, AudiologyTestInformation.TestName, teoaeQuickTestInformation.TestTimeStamp, teoaeQuickTestInformation.Ear, teoaeQuickTestInformation.TestResult, teoaeQuickTestInformation.TransducerTypeList, teoaeQuickTestInformation.TransducerSerialNumberList);

			// The format rounds to a whole number, so 87.6 prints as "88 %" and 0 as "0 %".
			artefactValue.Text = string.Format("{0:##0} %", teoaeQuickTestInformation.Artefact);
			stabilityValue.Text = string.Format("{0:##0} %", teoaeQuickTestInformation.Stability);

			var testResult = TeoaeQuickTestResult.None;
			// If the cast throws InvalidCastException, testResult stays None.
			try {
				// An absent result stays None, so it falls through to the default case below.
				if (teoaeQuickTestInformation.TestResult.HasValue) testResult = (TeoaeQuickTestResult) teoaeQuickTestInformation.TestResult.Value;
			} catch (InvalidCastException) {
			}


			switch(testResult) {
				case TeoaeQuickTestResult.ValidResponse:
					resultValue.Text = AppResources.QuareVel__AudiologyTest__AudiologyTestResult__DiagnosticValidResponse;
					break;
				case TeoaeQuickTestResult.IncompleteResponse:
					resultValue.Text = PathTestResources.QuareVel__TeoaeQuick__TeoaeQuickTestResult__IncompleteResponse;
					break;
				// None and any other unmatched value print the invalid-response text, the
				// same as a fail.
				default:
					resultValue.Text = AppResources.QuareVel__AudiologyTest__AudiologyTestResult__DiagnosticInvalidResponse;
					break;
			}

			TeoaeQuickTestViewer.UpdateSpectrumChart(teoaeQuickTestInformation, spectrumChart);
			TeoaeQuickTestViewer.UpdateWaveChart(teoaeQuickTestInformation, waveForm);
		}
    }
}
