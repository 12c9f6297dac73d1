using System.Collections.Generic;
using System.Drawing.Printing;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.Reports;
using QuareVel.Vemp.Viewer.WindowsForms.Services;
using QuareVel.Vemp.Viewer.WindowsForms.Viewer;

namespace QuareVel.Vemp.Viewer.WindowsForms.Report
{
    /// <summary>
    /// The table of the traces of a VEMP test in its detail report: level, latencies, amplitudes
    /// and recording values of each shown trace, built at print time from the traces of the test's
    /// chart (<see cref="PrintParameterUiVempTraces"/>) and printed as the condensed detail table.
    /// </summary>
    public class VempDetailInformationSubReport : XtraTestSubReportBase
    {
        /// <summary>
        /// The name of the print parameter with the traces (<c>Dictionary&lt;int, UiVempTrace&gt;</c>).
        /// </summary>
        public const string PrintParameterUiVempTraces = "UiVempTraces";

        /// <summary>
        /// The name of the print parameter with the rows of the table (<c>IEnumerable&lt;VempDetailsUiData&gt;</c>).
        /// </summary>
        public const string PrintParameterUiVempDetailData = "UiVempDetailData";

        private readonly VempDetailDataProviderService _vempDetailDataProviderService = new VempDetailDataProviderService();

        public VempDetailInformationSubReport()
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
            var testInformation = TestDetailInformation as VempTestInformation;
            var uiVempTraces = GetPrintParameterValue<Dictionary<int, UiVempTrace>>(PrintParameterUiVempTraces);
            if (testInformation == null || uiVempTraces == null)
            {
                return;
            }

            var table = new VempDetailInformationCondensedReport();
            table.SetPrintParameter(PrintParameters);
            table.AddPrintParameter(new PrintParameter
            {
                Name = PrintParameterUiVempDetailData,
                Value = _vempDetailDataProviderService.Get(new List<VempTestInformation> { testInformation },
                    new[] { uiVempTraces }, new int?[] { null }, true, true)
            });
            ReportHelper.AddReportDetailBand(this, table);
        }
    }
}
