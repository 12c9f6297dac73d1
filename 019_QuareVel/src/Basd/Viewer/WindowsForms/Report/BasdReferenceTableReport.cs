using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTest;
using QuareVel.Properties;
using QuareVel.UserInterface.Formatter;

namespace QuareVel.Basd.Viewer.WindowsForms.Report
{
  /// <summary>
  /// Reference table printed at the end of a BASD detail report: the adaptive test modes with the unit their result is
  /// given in (as BasdHelper formats it).
  /// </summary>
  public class BasdReferenceTableReport
    : XtraReport
  {
    /// <summary>
    /// Creates the reference table.
    /// </summary>
    public BasdReferenceTableReport()
    {
      var table = new XRTable { WidthF = 300F };
      AddRow(table, LippTestMode.Dt, PathTestResources.Common_millisec);
      AddRow(table, LippTestMode.Dl, PathTestResources.Common_db);
      AddRow(table, LippTestMode.Df, PathTestResources.Common_Abrevation_Hertz);
      AddRow(table, LippTestMode.DSam, PathTestResources.Common_Abrevation_Hertz);

      var detail = new DetailBand { HeightF = table.Rows.Count * 20F };
      detail.Controls.Add(table);
      Bands.Add(detail);
    }

    /// <summary>
    /// Adds the row of one test mode.
    /// </summary>
    private static void AddRow(XRTable table, LippTestMode mode, string unit)
    {
      var row = new XRTableRow { HeightF = 20F };
      row.Cells.Add(new XRTableCell { Text = EnumFormatter.Format(mode) });
      row.Cells.Add(new XRTableCell { Text = unit });
      table.Rows.Add(row);
    }
  }
}
