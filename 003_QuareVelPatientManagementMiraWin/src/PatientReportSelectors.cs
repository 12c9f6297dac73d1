namespace QuareVel.PatientManagement.Mira.WindowsForms
{
  using QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports;
  using QuareVel.PatientManagement.Mira.WindowsForms.Properties;
  using QuareVel.Properties;
  using QuareVel.Reporting;

  /// <summary>
  /// The PatientReportSelectors class
  /// </summary>
  public static class PatientReportSelectors
  {
    #region Static Fields
    /// <summary>
    /// The SingleTestDetailReport
    /// </summary>
    public static ReportSelector SingleTestDetailReport = new ReportSelector(
      Signatures.SingleTestDetailReportSelector, 
      () => Properties.Resources.PatientReportSelectors_SingleTestDetailReport_Name, 
      typeof(SingleTestReportMira), 
      ReportCategory.MasterOneDetail);

    /// <summary>
    /// TestOverviewBasicReport
    /// </summary>
    public static ReportSelector TestOverviewBasicReport = new ReportSelector(
      Signatures.TestOverviewBasicReportSelector, 
      () => Properties.Resources.PatientReportSelectors_BasicTestOverviewReport_Name,
      typeof(PatientTestOverviewReport),
      ReportCategory.MasterDetailOverview);

    /// <summary>
    /// SideBySideDetailReport
    /// </summary>
    public static ReportSelector SideBySideDetailReport = new ReportSelector(
      Signatures.SideBySideDetailReportSelector, 
      () => Properties.Resources.PatientReportSelectors_SideBySideDetailReport_Name, 
      typeof(MultipleDetailTestReportMira), 
      ReportCategory.SideBySideDetailReport);

    /// <summary>
    /// ImmittanceReport
    /// </summary>
    public static ReportSelector ImmittanceReport = new ReportSelector(
      Signatures.ImmittanceReportSelector, 
      () => AppResources.QuareVel__Reporting__ReportCategory__Immittance, 
      typeof(QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports.ImmittanceReport), 
      ReportCategory.Immittance);

    /// <summary>
    /// AudiogramReport
    /// </summary>
    public static ReportSelector AudiogramReportSideBySide = new ReportSelector(
      Signatures.AudiogramReportSelector, 
      () => AppResources.QuareVel__Reporting__ReportCategory__AudiogramHistorySideBySide, 
      typeof(AudiogramReport), 
      ReportCategory.AudiogramHistorySideBySide);

    /// <summary>
    /// AudiogramReport
    /// </summary>
    public static ReportSelector AudiogramReportCombined = new ReportSelector(
      Signatures.AudiogramReportCombinedSelector,
      () => AppResources.QuareVel__Reporting__ReportCategory__AudiogramHistoryCombined,
      typeof(AudiogramReport),
      ReportCategory.AudiogramHistoryCombined);
    #endregion Static Fields
  }
}
