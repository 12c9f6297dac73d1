/*
 * Builds a two-column report table of comments, date then text, and places it in a report's detail
 * band. AddCommentTableBandToDetailBand gets a width from ReportHelper and passes it, with the
 * comments and optional font, to CreateCommentXrTable. That method returns null for a null or
 * empty list, and the caller then adds nothing.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.Properties;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports
{
    internal static class CommentHelper
    {
        internal static XRTable CreateCommentXrTable(IEnumerable<Comment> comments, float tableWidth = 335.0f,
            Font font = null)
        {
            if (comments == null || !comments.Any())
            {
                return (null);
            }

            // keep the table a reasonable width
            var width = tableWidth;

            // Widths under 200 become 200, so the text column keeps at least 130 beside the fixed
            // 70-wide date column; a requested 150 gives a 200-wide table with a 130-wide text
            // column.
            if (width < 200.0f)
            {
                width = 200.0f;
            }

            // With no font passed, the table uses 8-point regular Arial.
            var commentFont = (font != null) ? font : new Font("Arial", 8.0f, FontStyle.Regular);
            var dateCellWidth = 70;
            var commentWidth = width - dateCellWidth;
            var padding = new PaddingInfo(2);

            // make the table
            var table = new XRTable { Font = commentFont, WidthF = width };

            // add the header
            var headerRow = new XRTableRow { Borders = BorderSide.Bottom };
            var dateHeaderCell = new XRTableCell
            {
                Text = AppResources.Common_Date,
                WidthF = dateCellWidth,
                Padding = padding
            };

            var commentHeaderCell = new XRTableCell
            {
                Text = AppResources.Common_CommentText,
                WidthF = commentWidth,
                Padding = padding
            };

            headerRow.Controls.AddRange(new XRControl[] { dateHeaderCell, commentHeaderCell });
            table.Rows.Add(headerRow);

            // sort the comments
            var sortedComments = comments.OrderBy(c => c.CreationDate);

            foreach (var comment in sortedComments)
            {
                var dateCell = new XRTableCell
                {
                    Text = $"{comment.CreationDate:d}",
                    TextAlignment = TextAlignment.TopLeft,
                    WidthF = dateCellWidth,
                    Padding = padding
                };

                // This cell holds the comment text in the wider second column.
                var timeCell = new XRTableCell
                {
                    Text = $"{comment.Text}",
                    TextAlignment = TextAlignment.TopLeft,
                    WidthF = commentWidth,
                    Padding = padding
                };

                var row = new XRTableRow();
                row.Controls.Add(dateCell);
                row.Controls.Add(timeCell);
                table.Rows.Add(row);
            }

            return table;
        }


        internal static void AddCommentTableBandToDetailBand(XtraReport subReport,
            IEnumerable<Comment> comments, Font font = null)
        {
            // Without a report or its controls there is nowhere to place the table, so nothing
            // happens.
            if (subReport == null || subReport.Controls == null)
            {
                return;
            }

            // add a band below the detail band and add the comments to it
            float y;
            float width;
            float x;

            // get the location bounds
            ReportHelper.GetLastLocationWithFullWidth(subReport, out y, out x, out width);

            var commentTable = CommentHelper.CreateCommentXrTable(comments, width, font);

            // Null means there were no comments to show.
            if (commentTable == null)
            {
                return;
            }

            // keep the comments together
            commentTable.KeepTogether = true;
            ReportHelper.AddControlToDetailBand(subReport, commentTable);
        }
    }
}
