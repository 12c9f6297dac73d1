using System.Drawing;
using System.Drawing.Printing;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.WindowsForms.Reports;
using Chart = System.Windows.Forms.DataVisualization.Charting.Chart;

namespace QuareVel.Tinnitus.Viewer.WindowsForms.Report
{
    /// <summary>
    /// The report layout of one tinnitus test in a column of the side-by-side report: its header,
    /// the tinnitus marks in the audiogram and the table of the marks
    /// (<see cref="TinnitusShortDetailDataReport"/>).
    /// </summary>
    public class SideBySideTinnitusDetailSubSubReport : XtraSideBySideTestReportBase
    {
        #region Fields

        private readonly XRLabel headerLabel = new XRLabel { SizeF = new SizeF(ReportHelper.SideBySideReportWidth, 50F), Multiline = true };

        private readonly Chart tinnitusChart = new Chart { Size = new Size(350, 300) };

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SideBySideTinnitusDetailSubSubReport"/> class.
        /// </summary>
        public SideBySideTinnitusDetailSubSubReport()
        {
            this.Bands.AddRange(new Band[] { this.DetailBand, this.TopMargin, this.BottomMargin });
            ReportHelper.AddControlToBand(this.DetailBand, this.headerLabel);
            ReportHelper.AddControlToBand(this.DetailBand, new WinControlContainer { WinControl = this.tinnitusChart, SizeF = new SizeF(ReportHelper.SideBySideReportWidth, 300F) }, this.headerLabel, 5F);
            TinnitusViewerHelper.AddTinnitusImagesToChart(this.tinnitusChart);
            this.BeforePrint += this.OnTinnitusSubSubReportBeforePrint;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Leaves the report empty when there is no test or its detail is not a tinnitus test.
        /// </summary>
        private void OnTinnitusSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            var testInformation = this.TestDetailInformation as TinnitusTestInformation;
            if (this.AudiologyTestInformation == null || testInformation == null)
            {
                return;
            }

            this.headerLabel.ApplySideBySideHeader(this.AudiologyTestInformation.TestName, testInformation.TestTimeStamp, testInformation.Ear, testInformation.TestResult, testInformation.TransducerTypeList, testInformation.TransducerSerialNumberList);
            TinnitusViewerHelper.UpdateTinnitusChart(testInformation, this.tinnitusChart);

            var table = new TinnitusShortDetailDataReport();
            table.AddPrintParameter(this.PrintParameters);
            this.AddGroupFooterBand(table);
        }

        #endregion
    }
}
