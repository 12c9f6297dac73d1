#region Using directives

using global::DevExpress.XtraReports.UI;

#endregion

namespace QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.DevExpress
{
    /// <summary>
    /// Builds the rows of report tables.
    /// </summary>
    public static class DevExpressXrTableHelper
    {
        /// <summary>
        /// Creates a row without cells; its cells are added with <see cref="AddCell"/>.
        /// </summary>
        /// <param name="columnCount">The number of columns of the table (the row's weight among rows of other counts).</param>
        /// <returns>The row.</returns>
        public static XRTableRow CreateRow(int columnCount)
        {
            return new XRTableRow { Weight = 1 };
        }

        /// <summary>
        /// Creates a row of <paramref name="cellCount"/> cells of equal width, the first one
        /// holding <paramref name="text"/>.
        /// </summary>
        /// <param name="text">The text of the first cell.</param>
        /// <param name="cellCount">The number of cells.</param>
        /// <returns>The row.</returns>
        public static XRTableRow CreateRow(string text, int cellCount)
        {
            var row = new XRTableRow { Weight = 1 };
            for (int i = 0; i < cellCount; i++)
            {
                row.Cells.Add(new XRTableCell { Text = i == 0 ? text : string.Empty, Weight = 1 });
            }

            return row;
        }

        /// <summary>
        /// Adds a cell to <paramref name="row"/>.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="text">The text of the cell.</param>
        /// <param name="width">The width of the cell (its weight within the row).</param>
        /// <returns>The cell.</returns>
        public static XRTableCell AddCell(XRTableRow row, string text, float width)
        {
            var cell = new XRTableCell { Text = text, Weight = width, WidthF = width };
            row.Cells.Add(cell);
            return cell;
        }
    }
}
