/*
 * Fills a side-by-side report's detail labels with one test's values just before it prints. The
 * designer wires BeforePrint to the handler, which casts TestDetailInformation to
 * SunTestInformation and passes it to FillFields. FillFields writes the header, level, noise type,
 * score, language, character set and result into the labels. Nothing is filled when
 * AudiologyTestInformation is null or the cast yields null.
 */
using System;
using System.Linq;
using DevExpress.XtraReports.UI;
using System.Drawing.Printing;
using QuareVel.UserInterface.WindowsForms;
using QuareVel.UserInterface.WindowsForms.Reports;
using QuareVel.Properties;
using QuareVel.PatientManagement;

namespace QuareVel.Sun.Viewer.WindowsForms.Report {
	public partial class SideBySideSunDetailSubSubReport : XtraSideBySideTestReportBase {
		public SunTestInformation SunTestInformation { get; private set; }

		public SideBySideSunDetailSubSubReport() {
			InitializeComponent();
		}

		/// <summary>
		/// Runs on every BeforePrint, so the labels show the test information set at print time.
		/// </summary>
		private void OnSunDetailSubSubReportBeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e) {
			if (AudiologyTestInformation == null)
				return;
			SunTestInformation = TestDetailInformation as SunTestInformation;
			FillFields(SunTestInformation);
		}

		private void FillFields(SunTestInformation testInformation) {
			if (testInformation == null) return;
			ReportHelper.ApplySideBySideHeader(xrLabel2, AudiologyTestInformation.TestName,
				testInformation.TestTimeStamp,
				testInformation.Ear,
				testInformation.TestResult,
				testInformation.TransducerTypeList,
				testInformation.TransducerSerialNumberList);

			// Set only when LevelMode is 0; it later makes the score print as "--".
			bool isAdaptive = false;
			if (testInformation.LevelMode != null) {
				if (testInformation.LevelMode == 0) {
					isAdaptive = true;
					string labelText = QuareVel.Properties.PriroVel.SunDetailSubReport_AdaptiveModeLabelText;
					if (!labelText.EndsWith(":"))
						labelText += ":";

					levelLabel.Text = labelText;

					// Averages list entries from index 6 through TotalNr + TrainingItems
					// inclusive, dividing by range - 5, the count of those indices. Example:
					// TotalNr 20 and TrainingItems 5 give range 25, indices 6..25, twenty values,
					// divisor 20.
					if (testInformation.SignalNoiseRatiosList != null && testInformation.SignalNoiseRatiosList.Any()
						&& testInformation.TotalNr != null && testInformation.TrainingItems != null) {
						float sum = 0;
						var range = testInformation.TotalNr + testInformation.TrainingItems;
						for (int i = 6; i <= (range ?? int.MinValue); i++) {
							sum += testInformation.SignalNoiseRatiosList[i];
						}

						// Rounded to one decimal place before formatting.
						var average = Math.Round(sum / (range.Value - 5d), 1);

						levelText.Text = string.Format("{0} dB SNR", Convert.ToString(average));
					} else
						levelText.Text = string.Format("-- dB SNR");
				} else {
					levelText.Text = string.Format("{0} dB HL", Convert.ToString(testInformation.TestLevel));
				}
			} else
				levelText.Text = string.Format("{0} dB HL", Convert.ToString(testInformation.TestLevel));

			// A null UseOldBroadBandNoise counts as broadband noise; only 0 selects low-pass
			// noise.
			if (testInformation.UseOldBroadBandNoise != null) {
				noiseValue.Text = testInformation.UseOldBroadBandNoise == 0 ? PriroVel.SunTestViewer_NoiseType_LowPassNoise : PriroVel.SunTestViewer_NoiseType_BroadBandNoise;
			}
			else {
				noiseValue.Text = PriroVel.SunTestViewer_NoiseType_BroadBandNoise;
			}

			string score = "";
			if (isAdaptive) {
				score = "--";
			} else {
				int notUnderstoodCount = testInformation.NotUnderstood ?? 0;
				// Only placeholders 0 and 2 are used, so the text reads "Score / TotalNr", e.g.
				// "12 / 20".
				score = string.Format("{0} / {2}", testInformation.Score, notUnderstoodCount, testInformation.TotalNr);
			}

			scoreValue.Text = score;
			xrLanguageValue.Text = testInformation.Language;
			charactersValue.Text = testInformation.Characterset;

			// A null TestResult or a failed cast leaves None, which falls to the unknown, yellow
			// branch below.
			var testResult = SunTestResult.None;
			try {
				if (testInformation.TestResult != null)
					testResult = (SunTestResult)testInformation.TestResult;
			}
			catch (InvalidCastException) { }

			switch (testResult) {
				case SunTestResult.ValidResponse:
					resultValue.Text = AppResources.QuareVel__AudiologyTest__AudiologyTestResult__DiagnosticValidResponse + " - green";
					break;
				case SunTestResult.InvalidResponse:
					resultValue.Text = AppResources.QuareVel__AudiologyTest__AudiologyTestResult__DiagnosticInvalidResponse + " - red";
					break;
				default:
					resultValue.Text = AppResources.QuareVel__AudiologyTest__AudiologyTestResult__DiagnosticUnkownResponse + " - yellow";
					break;
			}

		}
	}
}
