/*
 * Fills one side-by-side DPOAE diagnostic detail block just before it prints. The constructor
 * creates two chart viewers, and the BeforePrint handler hooked up in InitializeComponent reads
 * the test detail, writes the header label, draws one chart into the shared chart1, then either
 * places the result table under the chart or hides the table and makes the chart taller. The
 * handler returns early and leaves the designer layout untouched if the test information, the
 * detail id or the DPOAE detail is missing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using DevExpress.Utils;

using DevExpress.XtraReports.UI;

using AudiologyTest.Viewer.WindowsForms.DpGramView;

using QuareVel.DpoaeThreshold;
using QuareVel.UserInterface.WindowsForms.Reports;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.Microsoft;
using AudiologyTest.Viewer.WindowsForms.DpChart;

namespace QuareVel.DpoaeDiagnostic.Viewer.WindowsForms.Report
{
    public partial class SideBySideDpoaeDiagnosticDetailSubSubReport : XtraSideBySideTestReportBase
    {
        public SideBySideDpoaeDiagnosticDetailSubSubReport()
        {
            InitializeComponent();
            
            var image = new ImageCollection();
            image.AddImage(Properties.AppResources.PATH_TestPass);
            image.AddImage(Properties.AppResources.PATH_TestRefer);
            image.AddImage(Properties.AppResources.PATH_TestUnknownResult);


            _dpGramViewer = new DpGramViewer {Dock = DockStyle.Fill};            

            _dpBarChartViewer = new DpChartViewer { Dock = DockStyle.Fill};

            CanShrink = true;
        }
        /// <summary>
        /// These viewers are created once per report instance, and each print passes chart1 to one
        /// of them, chosen by DpDiagnosticMode.
        /// </summary>
        private readonly DpGramViewer _dpGramViewer;
        private readonly DpChartViewer _dpBarChartViewer;
        private void OnDetailSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {


            if (AudiologyTestInformation == null) return;

            if (!TestDetailId.HasValue) return;
            var dpoaeDiagnosticTestInformation = TestDetailInformation as DpoaeDiagnosticTestInformation;
            if (dpoaeDiagnosticTestInformation == null) return;

            ReportHelper.ApplySideBySideHeader(
                xrResultGraphLabel,
                AudiologyTestInformation.TestName,
                dpoaeDiagnosticTestInformation.TestTimeStamp,
                dpoaeDiagnosticTestInformation.Ear,
                dpoaeDiagnosticTestInformation.TestResult,
                dpoaeDiagnosticTestInformation.TransducerTypeList,
                dpoaeDiagnosticTestInformation.TransducerSerialNumberList);

            // Sort out the single-level results.
            var singleLevelResults = DpoaeHelper.GetSingleLevelResults(dpoaeDiagnosticTestInformation);

            // Sort out tested frequencies, chart height and number of columns of result grid.
            var dpGramFrequencies = DpoaeHelper.GetTestedFrequencies(singleLevelResults);
            // Height is 100 plus 50 per level, capped at 340. For example, 3 levels gives 250, 5
            // levels gives 350 capped to 340, and no levels keeps 300.
            var numLevels = singleLevelResults.Count;
            var dpGramHeight = 300;
            const int PageMaxDpGramHeight = 340;
            if (numLevels != 0)
                dpGramHeight = Math.Min(100 + 50 * numLevels, PageMaxDpGramHeight);

            Dictionary<int, DpGramViewer.DpGramStimulusData> stimulusData;
            // Mode 4 uses the bar-chart viewer, which returns nothing, so stimulusData is null
            // when the table is filled. Every other mode takes its stimulus data from the DP-gram
            // viewer.
            if (dpoaeDiagnosticTestInformation.DpDiagnosticMode == 4)
            {
                _dpBarChartViewer.UpdateDpBarChart(dpoaeDiagnosticTestInformation, chart1, true);
                stimulusData = null;
            }
            else
                stimulusData = _dpGramViewer.UpdateDpGram(dpoaeDiagnosticTestInformation, singleLevelResults, chart1, false);
            

            // Prepare the table.

            var numFrequencies = dpGramFrequencies.Length;
            // With up to 13 frequencies, legends are switched off and the table is filled. Legends
            // are left as drawn when there are more frequencies.
            if (numFrequencies <= 13)
            {
                MsChartHelper.DisableAllLegends(chart1);

                DpoaeDiagnosticUiHelper.PopulateResultGridTable(_xrTableOaeData, dpoaeDiagnosticTestInformation.EEar,
                    singleLevelResults, dpGramFrequencies, chart1, stimulusData, numFrequencies, numLevels);

                chart1.Size = new Size(chart1.Size.Width, dpGramHeight);

                // Position table under DP-gram.
                var location = winControlContainer3.Location;
                var size = winControlContainer3.Size;
                // The table keeps the container's X and starts 20 units below the container's
                // bottom edge.
                _xrTableOaeData.LocationF = new PointF(location.X, location.Y + size.Height + 20);
            }
            else
            {

                // With more than 13 frequencies the table is hidden and the chart gets 50 extra
                // height, applied after the cap. A capped 340 becomes 390, and 2 levels give 250.
                _xrTableOaeData.Visible = false;

                dpGramHeight = dpGramHeight + 50;
                chart1.Size = new Size(chart1.Size.Width, dpGramHeight);
            }
        }  
    }
}
