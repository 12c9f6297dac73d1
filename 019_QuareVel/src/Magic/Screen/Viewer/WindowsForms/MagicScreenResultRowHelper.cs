using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QuareVel.Properties;

namespace QuareVel.Magic.Screen.Viewer.WindowsForms
{
    /// <summary>
    /// Fills the result grid of a screening test: one row per tested level, one column per tested frequency.
    /// </summary>
    internal static class MagicScreenResultRowHelper
    {
        #region Nested Types

        /// <summary>
        /// The results of one level; Results[i] belongs to the i-th frequency column.
        /// </summary>
        public class MagicScreenResultRow
        {
            public string Level { get; set; }

            public object[] Results { get; } = new object[8];

            public object Frequency1 => Results[0];
            public object Frequency2 => Results[1];
            public object Frequency3 => Results[2];
            public object Frequency4 => Results[3];
            public object Frequency5 => Results[4];
            public object Frequency6 => Results[5];
            public object Frequency7 => Results[6];
            public object Frequency8 => Results[7];
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the points of the test in the grid: the level column first, then the frequency columns in the order of
        /// the test's frequencies; columns beyond them are hidden.
        /// </summary>
        /// <param name="gridView">The view with the level column and the eight frequency columns.</param>
        /// <param name="gridControl">The grid that shows the rows.</param>
        /// <param name="testInformation">The test.</param>
        /// <param name="showNoneResults">Whether points without a result (None) show as such; otherwise their cells stay empty.</param>
        public static void PopulateResultGrid(GridView gridView, GridControl gridControl, MagicScreenTestInformation testInformation, bool showNoneResults)
        {
            var frequencies = testInformation.FrequencyTestList;
            var columns = gridView.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().ToList();
            columns[0].FieldName = "Level";
            for (var i = 1; i < columns.Count; i++)
            {
                columns[i].FieldName = "Frequency" + i;
                columns[i].Visible = i <= frequencies.Length;
                if (i <= frequencies.Length)
                {
                    columns[i].Caption = MagicScreenTestViewer.GetFrequencyColumnHeader(frequencies[i - 1]);
                }
            }

            gridControl.DataSource = GetRows(testInformation, showNoneResults);
        }

        /// <summary>
        /// The rows of the test: one per tested level, in the order of the points, each result in the column of its
        /// frequency.
        /// </summary>
        /// <param name="testInformation">The test.</param>
        /// <param name="showNoneResults">Whether points without a result (None) are kept; otherwise their cells stay empty.</param>
        public static List<MagicScreenResultRow> GetRows(MagicScreenTestInformation testInformation, bool showNoneResults)
        {
            var frequencies = testInformation.FrequencyTestList;
            var rows = new List<MagicScreenResultRow>();
            foreach (var levelPoints in testInformation.PointList.GroupBy(p => p.Level))
            {
                var row = new MagicScreenResultRow { Level = GlobalTestHelper.FormatUnit(levelPoints.Key, PathTestResources.Common_db) };
                foreach (var point in levelPoints.Where(p => showNoneResults || p.Result != MagicSingleTestResult.None))
                {
                    var index = System.Array.IndexOf(frequencies, point.Frequency);
                    if (index >= 0 && index < row.Results.Length)
                    {
                        row.Results[index] = point.Result;
                    }
                }

                rows.Add(row);
            }

            return rows;
        }

        #endregion
    }
}
