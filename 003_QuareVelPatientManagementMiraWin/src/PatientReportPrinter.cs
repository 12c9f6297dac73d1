namespace QuareVel.PatientManagement.Mira.WindowsForms
{
  using System.Collections.Generic;

  using QuareVel.Reporting;
  using QuareVel.UserInterface;

  /// <summary>
  /// PatientReportPrinter
  /// </summary>
  public class PatientReportPrinter : ISupportReportPrinting
  {
    #region Implementation of ISupportReportPrinting
    /// <summary>
    /// Saves the report.
    /// </summary>
    /// <param name="printParameters">The printParameters.</param>
    /// <returns></returns>
    public string SaveReport(IEnumerable<PrintParameter> printParameters)
    {
      // Never reads printParameters, so null or empty input gives the same result and never
      // throws.
      return string.Empty;
    }
    #endregion Implementation of ISupportReportPrinting
  }
}
