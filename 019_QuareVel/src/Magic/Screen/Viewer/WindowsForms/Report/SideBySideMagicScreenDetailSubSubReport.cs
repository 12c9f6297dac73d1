using System.Drawing.Printing;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.Formatter;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.Magic.Screen.Viewer.WindowsForms.Report
{
    /// <summary>
    /// XtraReport of one screening test in a column of the side-by-side report: its header and its result table (one
    /// row per level, one column per frequency), as the viewer's result grid shows them.
    /// </summary>
    public class SideBySideMagicScreenDetailSubSubReport : XtraSideBySideTestReportBase
    {
        #region Fields

        private readonly XRLabel _headerLabel = new XRLabel { Multiline = true, WidthF = ReportHelper.SideBySideReportWidth, HeightF = 60F };
        private readonly XRTable _resultTable = new XRTable { TopF = 60F, WidthF = ReportHelper.SideBySideReportWidth };

        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public SideBySideMagicScreenDetailSubSubReport()
        {
            DetailBand.Controls.Add(_headerLabel);
            DetailBand.Controls.Add(_resultTable);
            DetailBand.KeepTogether = true;
            BeforePrint += OnMagicScreenDetailSubSubReportBeforePrint;
        }

        /// <summary>
        /// The screening test that is printed, null while it is not one.
        /// </summary>
        public MagicScreenTestInformation MagicScreenTestInformation { get; private set; }

        /// <summary>
        /// Occurs when the report is about to print: fills the header and the result table.
        /// </summary>
        /// <param name="sender">The object that triggered this event.</param>
        /// <param name="e">Contains print information.</param>
        protected virtual void OnMagicScreenDetailSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            MagicScreenTestInformation = TestDetailInformation as MagicScreenTestInformation;
            if (AudiologyTestInformation == null || MagicScreenTestInformation == null)
            {
                return;
            }

            _headerLabel.ApplySideBySideHeader(AudiologyTestInformation.TestName,
                MagicScreenTestInformation.TestTimeStamp,
                MagicScreenTestInformation.Ear,
                MagicScreenTestInformation.TestResult,
                MagicScreenTestInformation.TransducerTypeList,
                MagicScreenTestInformation.TransducerSerialNumberList);

            var frequencies = MagicScreenTestInformation.FrequencyTestList;
            _resultTable.Rows.Clear();
            AddRow(string.Empty, frequencies, f => MagicScreenTestViewer.GetFrequencyColumnHeader((int)f));
            foreach (var row in MagicScreenResultRowHelper.GetRows(MagicScreenTestInformation, false))
            {
                AddRow(row.Level, row.Results, r => r == null ? string.Empty : EnumFormatter.Format((MagicSingleTestResult)r));
            }

            _resultTable.HeightF = _resultTable.Rows.Count * 20F;
            DetailBand.HeightF = _resultTable.TopF + _resultTable.HeightF;
        }

        /// <summary>
        /// Adds a table row: the first cell, then one cell per frequency of the test.
        /// </summary>
        private void AddRow<T>(string first, System.Collections.Generic.IList<T> values, System.Func<object, string> format)
        {
            var tableRow = new XRTableRow { HeightF = 20F };
            tableRow.Cells.Add(new XRTableCell { Text = first });
            for (var i = 0; i < MagicScreenTestInformation.FrequencyTestList.Length && i < values.Count; i++)
            {
                tableRow.Cells.Add(new XRTableCell { Text = format(values[i]) });
            }

            _resultTable.Rows.Add(tableRow);
        }
    }
}
