/*
 * Sets up the Mira Windows Forms patient-management plugin component. All state is fixed once in
 * the constructor through private setters: display text, fingerprint, a registered editor type,
 * this assembly's resources, the browser type used as main module, and six report selectors taken
 * from PatientReportSelectors. Saving a report goes to a new PatientReportPrinter on each call.
 */
namespace QuareVel.PatientManagement.Mira.WindowsForms
{
  using System;
  using System.Collections.Generic;

  using QuareVel.DataExchange;
  using QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser;
  using QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports;
  using QuareVel.PatientManagement.Mira.WindowsForms.Properties;
  using QuareVel.Plugin;
  using QuareVel.Reporting;
  using QuareVel.UserInterface;

  /// <summary>
  /// PatientManagement
  /// </summary>
  public class PatientManagementComponent : QuareVel.PatientManagement.PatientManagementComponent, IProvideMainModule, IPlugin, IProvideReports, ISupportDataExchangeEntityExporter
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="PatientManagementComponent"/> class.
    /// </summary>
    public PatientManagementComponent()
    {
      this.Name = Resources.PatientManagementComponent_ComponentName;
      this.Description = Resources.PatientManagementComponent_ComponentDescription;
      this.Fingerprint = Signatures.ComponentMiraPatientManagement;
      // Registers the Mira patient editor under its assembly name in the shared TypeManager
      // singleton, so this runs again for every component instance that is built.
      TypeManager.Instance.RegisterType(UserInterfaceModules.MiraPatientEditorAssemblyName, UserInterfaceModules.MiraPatientEditor);

      // Adds this assembly's resource manager to the inherited provider list, so lookups can reach
      // its localized strings.
      this.ResourceProviders.Add(ResourceManager.ComponentResourceManagementBase<Resources>.Instance.ResourceManager);

      // Stores only the browser's type; no browser instance is created here.
      this.MainModule = typeof(KidsTestBrowser);

      // This order, with the combined audiogram before the side-by-side one, can differ from the
      // field order in PatientReportSelectors. Both audiogram entries use the same report type and
      // differ only by category.
      this.ReportSelectors = new List<ReportSelector>
                                            {
                                              PatientReportSelectors.SingleTestDetailReport,
                                              PatientReportSelectors.TestOverviewBasicReport,
                                              PatientReportSelectors.SideBySideDetailReport,
                                              PatientReportSelectors.ImmittanceReport,
                                              PatientReportSelectors.AudiogramReportCombined,
                                              PatientReportSelectors.AudiogramReportSideBySide
                                            };
    }

    #region Implementation of IProvideReports
    /// <summary>
    /// Provides the patient reports.
    /// </summary>
    /// <value>
    /// The patient reports.
    /// </value>
    public IEnumerable<ReportSelector> PatientReports
    {
      get;
      private set;
    }
    /// <summary>
    /// Saves the report.
    /// </summary>
    /// <param name="printParameters">The printParameters.</param>
    /// <returns></returns>
    public string SaveReport(IEnumerable<PrintParameter> printParameters)
    {
      // A fresh printer is made per call, so no printer state carries between saves; the shown
      // printer returns an empty string for any input.
      PatientReportPrinter patientReportPrinter = new PatientReportPrinter();

      return patientReportPrinter.SaveReport(printParameters);
    }
    /// <summary>
    /// Gets the main module.
    /// </summary>
    /// <value>
    /// The main module.
    /// </value>
    public Type MainModule
    {
      get;
      private set;
    }
    /// <summary>
    /// Gets or sets the report selectors.
    /// </summary>
    /// <value>
    /// The report selectors.
    /// </value>
    public IEnumerable<ReportSelector> ReportSelectors
    {
      get;
      private set;
    }
    #endregion Implementation of IProvideReports
  }
}
