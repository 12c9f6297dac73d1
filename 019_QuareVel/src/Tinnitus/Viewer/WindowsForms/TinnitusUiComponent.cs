/*
 * Adds viewer and report wiring to the tinnitus component. It sets a fingerprint, registers a
 * resource manager and names the viewer module type, builds view models tied to the component's
 * context, and maps report categories to report types. The parameterless constructor chains to the
 * two-factory constructor, so both run the same setup.
 */
namespace QuareVel.Tinnitus.Viewer.WindowsForms
{
    using System;

    using QuareVel.DataPersistence;
    using QuareVel.PatientManagement;
    using QuareVel.PatientManagement.ViewModel;
    using QuareVel.PersistenceLayer;
    using QuareVel.ResourceManager;
    using QuareVel.Tinnitus.PersistenceLayer;

    public class TinnitusUiComponent : TinnitusComponent,
        IProvideTestViewerModuleType,
        IProvideTestReportType
    {
        /// <summary>
        /// The default factories build their contexts through the static Create methods; the second
        /// constructor lets callers pass their own factories.
        /// </summary>
        public TinnitusUiComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                new UnitOfWorkFactory<ITinnitusTestInformationContext>(TinnitusTestInformationContext.Create))
        {
        }

        public TinnitusUiComponent(
            UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
            UnitOfWorkFactory<ITinnitusTestInformationContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            this.Fingerprint = Signatures.ViewerTinnitus;
            this.ResourceProviders.Add(ComponentResourceManagementBase<QuareVel.Properties.Resources>.Instance.ResourceManager);
            this.TestViewerModule = typeof(TinnitusTestViewer);
        }

        public Type TestViewerModule { get; private set; }

        public ITestViewModel CreateViewModel()
        {
            // The view model gets whatever Context this component holds when the call is made, so
            // call this only after that context is available.
            var viewModel = new TinnitusViewModel
                            {
                                Context = this.Context
                            };

            return viewModel;
        }

        public Type GetTestReport(Reporting.ReportCategory reportCategory)
        {
            // Stays null for overview, immittance and any unlisted category, so a null result
            // means no tinnitus report exists for that category.
            Type reportType = null;

            switch (reportCategory)
            {
                // Both master-detail categories share the single-column detail report.
                case Reporting.ReportCategory.MasterOneDetail:
                case Reporting.ReportCategory.MasterSelectedDetails:
                    reportType = typeof(Report.TinnitusDetailSubSubReport);
                    break;
                case Reporting.ReportCategory.SideBySideDetailReport:
                case Reporting.ReportCategory.SideBySide:
                    reportType = typeof(Report.SideBySideTinnitusDetailSubSubReport);
                    break;
                case Reporting.ReportCategory.MasterDetailOverview:
                    break;
                case Reporting.ReportCategory.Immittance:
                    break;
                default:
                    break;
            }

            return reportType;
        }
    }
}
