using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.Properties;
using QuareVel.UserInterface.WindowsForms.Reports;
using QuareVel.Vemp.Viewer.WindowsForms.Report;

namespace QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports
{
    /// <summary>
    /// Builds a date-ordered comment table and places it in the last detail band of a printed
    /// sub-report.
    /// </summary>
    public static class VempCommentHelper
    {
        /// <summary>
        /// Adds a XRTable containing the given <paramref name="comments"/> into the DetailBand of the given <paramref name="subReport"/>
        /// excluding the NestedSubReport's.
        /// </summary>        
        public static void AddCommentTableBandToDetailBand(XtraReport subReport, IEnumerable<Comment> comments, Font font = null)
        {
            // A null report or control collection is ignored silently, so callers need no check of
            // their own.
            if (subReport == null || subReport.Controls == null)
            {
                return;
            }

            float x, y, width;
            // The out order is y, x, width. Only the width is used here; the position is worked
            // out again when the table is placed.
            ReportHelper.GetLastLocationWithFullWidth(subReport, out y, out x, out width);

            var table = CreateCommentXrTable(comments, width, font);

            if (table != null)
            {
                // Asks the layout to keep the table on one page where it fits.
                table.KeepTogether = true;
                AddControlToDetailBand(subReport, table);
            }
        }

        private static XRTable CreateCommentXrTable(IEnumerable<Comment> comments, float tableWidth = 335, Font font = null)
        {
            // Null or empty comments give no table, and then nothing is added to the report.
            if (comments == null || !comments.Any())
            {
                return null;
            }

            // Widths under 200 are raised to 200, so 150 gives a 130 wide text column.
            var width = tableWidth < 200 ? 200 : tableWidth;

            var tableFont = font == null ? new Font("Arial", 8, FontStyle.Regular) : font;

            const int columnDateWidth = 70;
            // The text column takes what the fixed date column leaves; the default 335 gives 265.
            var columnTextWidth = width - columnDateWidth;
            var padding = new PaddingInfo(2);

            var table = new XRTable
            {
                Font = tableFont,
                WidthF = width
            };

            var cellDate = new XRTableCell { Text = AppResources.Common_Date, WidthF = columnDateWidth, Padding = padding};
            var cellText = new XRTableCell { Text = AppResources.Common_CommentText, WidthF = columnTextWidth, Padding = padding};
            var row = new XRTableRow { Borders = BorderSide.Bottom };
                
            row.Controls.AddRange(new XRControl[] { cellDate, cellText });
            table.Rows.Add(row);

            // Oldest comment first. The header row stays on top because it is added before the
            // loop.
            foreach (var comment in comments.OrderBy(ft => ft.CreationDate))
            {
                var date = new XRTableCell
                {
                    Text = string.Format("{0:d}", comment.CreationDate),
                    TextAlignment = TextAlignment.TopLeft,
                    WidthF = columnDateWidth,
                    Padding = padding
                };
                var text = new XRTableCell
                {
                    Text = string.Format("{0}", comment.Text),
                    TextAlignment = TextAlignment.TopLeft,
                    WidthF = columnTextWidth,
                    Padding = padding
                };
                var dataRow = new XRTableRow();
                dataRow.Controls.Add(date);
                dataRow.Controls.Add(text);
                table.Rows.Add(dataRow);
            }

            return table;
        }

        private static void AddControlToDetailBand(XtraReport subReport, XRControl control)
        {
            if (subReport == null || subReport.Controls == null)
            {
                return;
            }

            float x, y, width;
            ReportHelper.GetLastLocationWithFullWidth(subReport, out y, out x, out width);

            // The report must be a SideBySideVempDetailSubSubReport, or this cast throws. For
            // tests of both ears the table starts at x 356.
            x = ((SideBySideVempDetailSubSubReport)subReport).AudiologyTestInformation.ETestObject == AudiologyTest.TestObject.BothEars ? 356 : x;

            // The float position is truncated to whole units.
            control.Location = new Point((int)x, (int)y + 10); // add some vertical margin
            
            // at this time the comments are "end-users", they are located at the end of the non-nested report
            // since the reports may become there complicated structure it is hard to get the right DetailBand programmatically 
            // thus we add the comment table at the last DetailBand of the LAST DetailReportBand
            // a DetailReportBand is always a ReportSubBand if it get printed as a ReportSubBand they need a DetailBand to work
            var r = subReport.Bands.OfType<DetailReportBand>().LastOrDefault();
            if (r != null)
            {
                var db = r.Bands.OfType<DetailBand>().LastOrDefault();
                if (db != null)
                {
                    db.Controls.Add(control);
                }
            }
            else
            {
                var db = subReport.Bands.OfType<DetailBand>().LastOrDefault();
                // With no DetailBand anywhere, the table is quietly not added.
                if (db != null)
                {
                    db.Controls.Add(control);
                }
            }
        }
    }
}
