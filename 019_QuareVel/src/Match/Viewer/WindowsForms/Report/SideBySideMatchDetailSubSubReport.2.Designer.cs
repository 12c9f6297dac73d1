using System;

namespace QuareVel.Match.Viewer.WindowsForms.Report
{
    public partial class SideBySideMatchDetailSubSubReport : QuareVel.UserInterface.WindowsForms.Reports.XtraSideBySideTestReportBase
    {
        #region constructor
        public SideBySideMatchDetailSubSubReport()
        {
            InitializeComponent();
        }
        #endregion

        #region Event handling
        private void OnMatchDetailSubSubReportBeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            MatchTestInformation testInformation = this.TestDetailInformation as MatchTestInformation;
            if (testInformation == null)
            {
                return;
            }

            MatchTestViewer.GeneratePsychometricFunctionChart(testInformation, discriminationChart, 8);
            FillFields(testInformation);
        }
        #endregion

        #region private functions

        private void FillFields(MatchTestInformation testInformation)
        {
            if (testInformation == null)
            {
                return;
            }

            QuareVel.UserInterface.WindowsForms.Reports.ReportHelper.ApplySideBySideHeader(
               this.xrLabel2, this.AudiologyTestInformation.TestName, testInformation.TestTimeStamp, testInformation.Ear, testInformation.TestResult, testInformation.TransducerTypeList, testInformation.TransducerSerialNumberList);


            if (testInformation.IsFixedModeTest)
            {
                this.intelligibilityLabel.Visible = true;
            }
            else
            {
                this.intelligibilityLabel.Visible = false;
            }


            this.languageValue.Text = MatchTestViewer.GenerateFormatedResultText(testInformation, MatchTestViewer.MatchTextMode.language);
            this.thresholdLabel.Text = MatchTestViewer.GenerateFormatedResultText(testInformation, MatchTestViewer.MatchTextMode.threshLabel);
            this.thresholdValue.Text = MatchTestViewer.GenerateFormatedResultText(testInformation, MatchTestViewer.MatchTextMode.threshold);
            this.intelligibilityValue.Text = MatchTestViewer.GenerateFormatedResultText(testInformation, MatchTestViewer.MatchTextMode.intelligibility);
            this.scoreValue.Text = String.Format("{0} / {1}", testInformation.CorrectItems, testInformation.TotalItems);
        }

        #endregion
    }
}
