using System.Collections.Generic;
using System.Drawing.Printing;
using DevExpress.XtraReports.UI;
using QuareVel.Abr.Viewer.WindowsForms.Services;
using QuareVel.AbrQuick;
using QuareVel.AbrQuick.Viewer.WindowsForms.Viewer;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.ABR.Quick.Viewer.WindowsForms.Report
{
    /// <summary>
    /// The table of the traces of an ABR test in its detail report: level, latencies, interpeak
    /// intervals and recording values of each shown trace, built at print time from the traces of
    /// the test's chart (<see cref="PrintParameterUiAbrTraces"/>) and printed as the condensed
    /// detail table.
    /// </summary>
    public class AbrDetailInformationSubReport : XtraTestSubReportBase
    {
        /// <summary>
        /// The name of the print parameter with the traces (<c>Dictionary&lt;int, UiAbrTrace&gt;</c>).
        /// </summary>
        public const string PrintParameterUiAbrTraces = "UiAbrTraces";

        /// <summary>
        /// The name of the print parameter with the rows of the table (<c>IEnumerable&lt;AbrDetailsUiData&gt;</c>).
        /// </summary>
        public const string PrintParameterUiAbrDetailData = "UiAbrDetailData";

        private readonly AbrDetailDataProviderService _abrDetailDataProviderService = new AbrDetailDataProviderService();

        public AbrDetailInformationSubReport()
        {
            DetailBand.HeightF = 0F;
            TopMargin.HeightF = 0F;
            BottomMargin.HeightF = 0F;
            Margins = new Margins(0, 0, 0, 0);
            BeforePrint += OnBeforePrint;
        }

        /// <summary>
        /// Builds the rows of the shown traces (hidden traces left out) and hands them with this
        /// report's print parameters on to the table.
        /// </summary>
        private void OnBeforePrint(object sender, PrintEventArgs e)
        {
            var testInformation = TestDetailInformation as AbrQuickTestInformation;
            var uiAbrTraces = GetPrintParameterValue<Dictionary<int, UiAbrTrace>>(PrintParameterUiAbrTraces);
            if (testInformation == null || uiAbrTraces == null)
            {
                return;
            }

            var table = new AbrDetailInformationCondensedReport();
            table.SetPrintParameter(PrintParameters);
            table.AddPrintParameter(new PrintParameter
            {
                Name = PrintParameterUiAbrDetailData,
                Value = _abrDetailDataProviderService.Get(testInformation, uiAbrTraces, true, true)
            });
            ReportHelper.AddReportDetailBand(this, table);
        }
    }
}
