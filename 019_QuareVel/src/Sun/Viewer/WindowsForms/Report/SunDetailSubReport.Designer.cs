using System;
using System.Linq;

namespace QuareVel.Sun.Viewer.WindowsForms.Report
{
	/// <summary>
	/// Detail report for an audiology test.
	/// </summary>
	public class SunDetailSubReport : QuareVel.UserInterface.WindowsForms.Reports.XtraTestSubReportBase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private DevExpress.XtraReports.UI.DetailBand testDetailOverviewDetails;

		private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;

		private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;

		private DevExpress.XtraReports.UI.XRLabel resultValue;

		private DevExpress.XtraReports.UI.XRLabel resultLabel;

		private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;

		private DevExpress.XtraReports.UI.XRLabel xrLabel1;

        private DevExpress.XtraReports.UI.XRLabel scoreValue;

        private DevExpress.XtraReports.UI.XRLabel scoreLabel;
        private DevExpress.XtraReports.UI.XRLabel LanguageValue;
        private DevExpress.XtraReports.UI.XRLabel xrLanguage;
        private DevExpress.XtraReports.UI.XRLabel charactersValue;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel noiseLabel;
        private DevExpress.XtraReports.UI.XRLabel noiseValue;
        private DevExpress.XtraReports.UI.XRLabel levelValue;
        private DevExpress.XtraReports.UI.XRLabel levelLabel;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;

		/// <summary>
		/// Constructor.
		/// </summary>
		public SunDetailSubReport()
		{
			InitializeComponent();
		}

        #region Properties
        /// <summary>
        /// Get SUN test information
        /// </summary>
        public SunTestInformation SunTestInformation { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// OnSunDetailSubSubReportBeforePrint
        /// </summary>
        private void OnSunDetailSubSubReportBeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            if (this.AudiologyTestInformation == null)
                return;

            // Get test detail information
            SunTestInformation = TestDetailInformation as SunTestInformation;

            // Fill common information
            DevExpress.XtraReports.UI.XtraReport subReport =
                    global::AudiologyTest.Viewer.WindowsForms.CommonTestInformationReport.
                        CommonTestInformationSubReport.
                            CreateCommonTestInformationSubReport(
                                AudiologyTestInformation,
                                TestDetailInformation);

            UserInterface.WindowsForms.Reports.ReportHelper.AddGroupHeaderBand(this, subReport);

            // Fill test specific details
            FillFields(SunTestInformation);

            // Fill comments
            if (SunTestInformation != null && SunTestInformation.HasComments)
            {
                bool hideDemographics;
                DevExpress.XtraReports.UI.XtraReport commentsSubReport;

                bool? hideDemographicsValue =
                    GetPrintParameter(QuareVel.Signatures.PrintParameterHidePatientDemographics)?.Value as bool?;

                hideDemographics = hideDemographicsValue ?? false;

                commentsSubReport =
                    global::AudiologyTest.Viewer.WindowsForms.TestCommentsReport.TestCommentSubReport.
                        CreateTestCommentReport(SunTestInformation, hideDemographics);

                UserInterface.WindowsForms.Reports.ReportHelper.AddGroupFooterBand(this, commentsSubReport);
            }
        }

        /// <summary>
        /// Fills the fields of the sub report.
        /// </summary>
        /// <param name="testInformation"></param>
        private void FillFields(SunTestInformation testInformation)
        {
            if (testInformation == null)
                return;

            // Level
            bool adaptiveMode = false;
            string scoreString;

            if (testInformation.LevelMode != null && testInformation.LevelMode == 0)
            {
                adaptiveMode = true;

                string levelLabelString = QuareVel.Properties.PriroVel.SunDetailSubReport_AdaptiveModeLabelText;

                if (!levelLabelString.EndsWith(":"))
                    levelLabelString += ":";

                levelLabel.Text = levelLabelString;

                if (testInformation.SignalNoiseRatiosList != null && testInformation.SignalNoiseRatiosList.Any()
                    && testInformation.TotalNr != null && testInformation.TrainingItems != null)
                {
                    float sumSNR = 0;
                    int? size = testInformation.TotalNr + testInformation.TrainingItems;
                    for (int i = 6; i <= size; ++i)
                    {
                        sumSNR += testInformation.SignalNoiseRatiosList[i];
                    }

                    double result = Math.Round(sumSNR / (size.Value - 5d), 1);

                    levelValue.Text = string.Format("{0} dB SNR", Convert.ToString(result));
                }
                else
                    levelValue.Text = string.Format("-- dB SNR");
            }
            else
            {
                levelValue.Text = string.Format("{0} dB HL", Convert.ToString(testInformation.TestLevel));
            }
 
            // Noise
            if (testInformation.UseOldBroadBandNoise != null)
                noiseValue.Text = testInformation.UseOldBroadBandNoise == 0 ? QuareVel.Properties.PriroVel.SunTestViewer_NoiseType_LowPassNoise : QuareVel.Properties.PriroVel.SunTestViewer_NoiseType_BroadBandNoise;
            else
                noiseValue.Text = QuareVel.Properties.PriroVel.SunTestViewer_NoiseType_BroadBandNoise;
 
            if (adaptiveMode)
            {
                scoreString = "--";
            }
            else
            {
                int notUnderstood = testInformation.NotUnderstood ?? 0;

                // Score (number of right answers of the total number)
                scoreString = string.Format("{0} / {2}", testInformation.Score, notUnderstood, testInformation.TotalNr);
            }

            scoreValue.Text = scoreString;

            // Language
            LanguageValue.Text = testInformation.Language;

            // Character set
            charactersValue.Text = testInformation.Characterset;

            // Result
            SunTestResult testResult = SunTestResult.None;
            try
            {
                if (testInformation.TestResult != null)
                {
                    testResult = (SunTestResult)testInformation.TestResult.Value;
                }
            }
            catch (InvalidCastException)
            {
            }
            switch (testResult)
            {
                case SunTestResult.ValidResponse:
                    resultValue.Text = QuareVel.Properties.AppResources.QuareVel__AudiologyTest__AudiologyTestResult__DiagnosticValidResponse + " - green";
                    break;
                case SunTestResult.InvalidResponse:
                    resultValue.Text = QuareVel.Properties.AppResources.QuareVel__AudiologyTest__AudiologyTestResult__DiagnosticInvalidResponse + " - red";
                    break;
                default:
                    resultValue.Text = QuareVel.Properties.AppResources.QuareVel__AudiologyTest__AudiologyTestResult__DiagnosticUnkownResponse + " - yellow";
                    break;
            }
        }
        #endregion
        

        #region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">Indicates, if managed resources shall be disposed too.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SunDetailSubReport));
            this.testDetailOverviewDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.levelValue = new DevExpress.XtraReports.UI.XRLabel();
            this.levelLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.scoreValue = new DevExpress.XtraReports.UI.XRLabel();
            this.scoreLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.resultValue = new DevExpress.XtraReports.UI.XRLabel();
            this.resultLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.noiseLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.noiseValue = new DevExpress.XtraReports.UI.XRLabel();
            this.charactersValue = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.LanguageValue = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLanguage = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.scoreLabel,
            this.levelLabel,
            this.scoreValue,
            this.levelValue,
            this.resultLabel,
            this.resultValue,
            this.xrLanguage,
            this.LanguageValue,
            this.xrLabel2,
            this.charactersValue,
            this.noiseValue,
            this.noiseLabel});
            resources.ApplyResources(this.DetailBand, "DetailBand");
            // 
            // TopMargin
            // 
            resources.ApplyResources(this.TopMargin, "TopMargin");
            // 
            // BottomMargin
            // 
            resources.ApplyResources(this.BottomMargin, "BottomMargin");
            // 
            // testDetailOverviewDetails
            // 
            resources.ApplyResources(this.testDetailOverviewDetails, "testDetailOverviewDetails");
            this.testDetailOverviewDetails.Name = "testDetailOverviewDetails";
            this.testDetailOverviewDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.testDetailOverviewDetails.StylePriority.UseFont = false;
            // 
            // levelValue
            // 
            resources.ApplyResources(this.levelValue, "levelValue");
            this.levelValue.Name = "levelValue";
            this.levelValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.levelValue.StylePriority.UseFont = false;
            this.levelValue.StylePriority.UsePadding = false;
            this.levelValue.StylePriority.UseTextAlignment = false;
            // 
            // levelLabel
            // 
            resources.ApplyResources(this.levelLabel, "levelLabel");
            this.levelLabel.Name = "levelLabel";
            this.levelLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.levelLabel.StylePriority.UseFont = false;
            this.levelLabel.StylePriority.UsePadding = false;
            this.levelLabel.StylePriority.UseTextAlignment = false;
            // 
            // scoreValue
            // 
            resources.ApplyResources(this.scoreValue, "scoreValue");
            this.scoreValue.Name = "scoreValue";
            this.scoreValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.scoreValue.StylePriority.UseFont = false;
            this.scoreValue.StylePriority.UsePadding = false;
            this.scoreValue.StylePriority.UseTextAlignment = false;
            // 
            // scoreLabel
            // 
            resources.ApplyResources(this.scoreLabel, "scoreLabel");
            this.scoreLabel.Name = "scoreLabel";
            this.scoreLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.scoreLabel.StylePriority.UseFont = false;
            this.scoreLabel.StylePriority.UsePadding = false;
            this.scoreLabel.StylePriority.UseTextAlignment = false;
            // 
            // resultValue
            // 
            resources.ApplyResources(this.resultValue, "resultValue");
            this.resultValue.Name = "resultValue";
            this.resultValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.resultValue.StylePriority.UseFont = false;
            this.resultValue.StylePriority.UsePadding = false;
            this.resultValue.StylePriority.UseTextAlignment = false;
            // 
            // resultLabel
            // 
            resources.ApplyResources(this.resultLabel, "resultLabel");
            this.resultLabel.Name = "resultLabel";
            this.resultLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.resultLabel.StylePriority.UseFont = false;
            this.resultLabel.StylePriority.UsePadding = false;
            this.resultLabel.StylePriority.UseTextAlignment = false;
            // 
            // topMarginBand1
            // 
            resources.ApplyResources(this.topMarginBand1, "topMarginBand1");
            this.topMarginBand1.Name = "topMarginBand1";
            // 
            // bottomMarginBand1
            // 
            resources.ApplyResources(this.bottomMarginBand1, "bottomMarginBand1");
            this.bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel1});
            resources.ApplyResources(this.PageHeader, "PageHeader");
            this.PageHeader.Name = "PageHeader";
            // 
            // xrLabel1
            // 
            resources.ApplyResources(this.xrLabel1, "xrLabel1");
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.StylePriority.UseFont = false;
            // 
            // noiseLabel
            // 
            resources.ApplyResources(this.noiseLabel, "noiseLabel");
            this.noiseLabel.Name = "noiseLabel";
            this.noiseLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.noiseLabel.StylePriority.UseFont = false;
            this.noiseLabel.StylePriority.UsePadding = false;
            this.noiseLabel.StylePriority.UseTextAlignment = false;
            // 
            // noiseValue
            // 
            resources.ApplyResources(this.noiseValue, "noiseValue");
            this.noiseValue.Name = "noiseValue";
            this.noiseValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.noiseValue.StylePriority.UseFont = false;
            this.noiseValue.StylePriority.UsePadding = false;
            this.noiseValue.StylePriority.UseTextAlignment = false;
            // 
            // charactersValue
            // 
            resources.ApplyResources(this.charactersValue, "charactersValue");
            this.charactersValue.Name = "charactersValue";
            this.charactersValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.charactersValue.StylePriority.UseFont = false;
            this.charactersValue.StylePriority.UsePadding = false;
            this.charactersValue.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel2
            // 
            resources.ApplyResources(this.xrLabel2, "xrLabel2");
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UsePadding = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            // 
            // LanguageValue
            // 
            resources.ApplyResources(this.LanguageValue, "LanguageValue");
            this.LanguageValue.Name = "LanguageValue";
            this.LanguageValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.LanguageValue.StylePriority.UseFont = false;
            this.LanguageValue.StylePriority.UsePadding = false;
            this.LanguageValue.StylePriority.UseTextAlignment = false;
            // 
            // xrLanguage
            // 
            resources.ApplyResources(this.xrLanguage, "xrLanguage");
            this.xrLanguage.Name = "xrLanguage";
            this.xrLanguage.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLanguage.StylePriority.UseFont = false;
            this.xrLanguage.StylePriority.UsePadding = false;
            this.xrLanguage.StylePriority.UseTextAlignment = false;
            // 
            // GroupHeader1
            // 
            resources.ApplyResources(this.GroupHeader1, "GroupHeader1");
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // GroupFooter1
            // 
            resources.ApplyResources(this.GroupFooter1, "GroupFooter1");
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // SunDetailSubReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin,
            this.PageHeader,
            this.GroupHeader1,
            this.GroupFooter1});
            resources.ApplyResources(this, "$this");
            this.Version = "13.2";
            this.BeforePrint += OnSunDetailSubSubReportBeforePrint;
            this.Controls.SetChildIndex(this.GroupFooter1, 0);
            this.Controls.SetChildIndex(this.GroupHeader1, 0);
            this.Controls.SetChildIndex(this.PageHeader, 0);
            this.Controls.SetChildIndex(this.BottomMargin, 0);
            this.Controls.SetChildIndex(this.TopMargin, 0);
            this.Controls.SetChildIndex(this.DetailBand, 0);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
		#endregion
    }
}
