using System.Drawing;
using System.Drawing.Printing;
using DevExpress.XtraReports.UI;
using QuareVel.PatientManagement;
using QuareVel.UserInterface.WindowsForms.Reports;
using Chart = System.Windows.Forms.DataVisualization.Charting.Chart;

namespace QuareVel.Reflex.Viewer.WindowsForms.Report
{
    /// <summary>
    /// The report layout of one reflex test in a column of the side-by-side report: its header, the
    /// pressure, the threshold table of its ear and the ipsilateral and contralateral traces.
    /// </summary>
    public class SideBySideReflexDetailSubSubReport : XtraSideBySideTestReportBase
    {
        #region Fields

        private readonly XRLabel headerLabel = new XRLabel { SizeF = new SizeF(ReportHelper.SideBySideReportWidth, 50F), Multiline = true };

        private readonly XRLabel pressureLabel = new XRLabel { SizeF = new SizeF(ReportHelper.SideBySideReportWidth, 20F) };

        private readonly XRTable thresholdTable = new XRTable { SizeF = new SizeF(ReportHelper.SideBySideReportWidth, 120F) };

        private readonly Chart chartIpsi = new Chart { Size = new Size(350, 250) };

        private readonly Chart chartContra = new Chart { Size = new Size(350, 250) };

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SideBySideReflexDetailSubSubReport"/> class.
        /// </summary>
        public SideBySideReflexDetailSubSubReport()
        {
            this.Bands.AddRange(new Band[] { this.DetailBand, this.TopMargin, this.BottomMargin });
            ReportHelper.AddControlToBand(this.DetailBand, this.headerLabel);
            ReportHelper.AddControlToBand(this.DetailBand, this.pressureLabel, this.headerLabel);
            ReportHelper.AddControlToBand(this.DetailBand, this.thresholdTable, this.pressureLabel, 5F);
            var ipsi = new WinControlContainer { WinControl = this.chartIpsi, SizeF = new SizeF(ReportHelper.SideBySideReportWidth, 250F) };
            ReportHelper.AddControlToBand(this.DetailBand, ipsi, this.thresholdTable, 5F);
            ReportHelper.AddControlToBand(this.DetailBand, new WinControlContainer { WinControl = this.chartContra, SizeF = ipsi.SizeF }, ipsi, 5F);
            ReflexViewerHelper.AddImagesToChart(this.chartIpsi);
            ReflexViewerHelper.AddImagesToChart(this.chartContra);
            this.BeforePrint += this.OnReflexSubSubReportBeforePrint;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Leaves the report empty when there is no test or its detail is not a reflex test.
        /// </summary>
        private void OnReflexSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            var testInformation = this.TestDetailInformation as ReflexTestInformation;
            if (this.AudiologyTestInformation == null || testInformation == null)
            {
                return;
            }

            this.headerLabel.ApplySideBySideHeader(this.AudiologyTestInformation.TestName, testInformation.TestTimeStamp, testInformation.Ear, testInformation.TestResult, testInformation.TransducerTypeList, testInformation.TransducerSerialNumberList);
            this.pressureLabel.Text = ReflexViewerHelper.GetPressureText(testInformation);

            // The table holds both ears; the ear of this test fills its rows.
            ReflexViewerHelper.CreateThresholdTable(this.thresholdTable, testInformation.IsLeftSide() ? testInformation : null, testInformation.IsRightSide() ? testInformation : null);
            ReflexViewerHelper.DrawChartsSubplots(testInformation, this.chartIpsi, false);
            ReflexViewerHelper.DrawChartsSubplots(testInformation, this.chartContra, true);
        }

        #endregion
    }
}
