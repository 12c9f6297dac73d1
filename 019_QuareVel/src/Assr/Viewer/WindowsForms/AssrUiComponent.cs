/*
 * Registers the ASSR viewer component and tells the host which viewer module and report types to
 * use for ASSR tests. The constructors set the fingerprint, add a resource manager and record
 * AssrTestViewer as the viewer module. CreateViewModel gives out view models bound to this
 * component's Context. GetTestReport maps a report category to a report type, or to null.
 */
namespace QuareVel.Assr.Viewer.WindowsForms
{
    using System;
    using System.Diagnostics.Contracts;
    using System.Windows.Forms;

    using global::AudiologyTest.Viewer.WindowsForms;

    using global::QuareVel.Assr.PersistenceLayer;
    using global::QuareVel.DataPersistence;
    using global::QuareVel.PatientManagement;
    using DataPersistenceResources = global::QuareVel.Properties.AppResources;
    using global::QuareVel.Reporting;
    using global::QuareVel.ResourceManager;
    using global::QuareVel.UserInterface.WindowsForms;
    using global::QuareVel.UserInterface.WindowsForms.Reports;
    using DevExpressXtraReports = global::DevExpress.XtraReports.UI;
    using global::QuareVel.PersistenceLayer;
    using global::QuareVel.PatientManagement.ViewModel;

    public class AssrUiComponent : AssrComponent, IProvideTestViewerModuleType, IProvideTestReportType
    {
        /// <summary>
        /// Uses unit-of-work factories built from the static Create methods of the application and
        /// ASSR test contexts.
        /// </summary>
        public AssrUiComponent()
            : this(
                new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                new UnitOfWorkFactory<IAssrTestInformationContext>(AssrTestInformationContext.Create))
        {
        }

        public AssrUiComponent(
            UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
            UnitOfWorkFactory<IAssrTestInformationContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            // Context factories are handed to the base component; the rest only sets what the host
            // queries later.
            this.Fingerprint = Signatures.ViewerAssr;
            this.ResourceProviders.Add(ComponentResourceManagementBase<global::QuareVel.Properties.Resources>.Instance.ResourceManager);
            this.TestViewerModule = typeof(AssrTestViewer);
        }

        public Type TestViewerModule { get; private set; }

        /// <summary>
        /// Each call returns a new view model that shares this component's Context rather than
        /// owning its own.
        /// </summary>
        public ITestViewModel CreateViewModel()
        {
            var viewModel = new AssrViewModel();
            viewModel.Context = this.Context;
            return viewModel;
        }

        public Type GetTestReport(ReportCategory reportCategory)
        {
            // Stays null for MasterDetailOverview, Immittance and any category not listed, so
            // callers must cope with a null report type.
            Type result = null;

            switch (reportCategory)
            {
                    // Both master-detail categories fall through to the single-test sub-report.
                    case ReportCategory.MasterOneDetail:

                    case ReportCategory.MasterSelectedDetails:

                    result = typeof(AssrSubReport);
                    break;

                    // Both side-by-side categories share one report type.
                    case ReportCategory.SideBySide:

                    case ReportCategory.SideBySideDetailReport:

                    result = typeof(AssrSideBySideReport);
                    break;

                    // These categories are listed but have no ASSR report, so they return null
                    // just like unlisted categories.
                    case ReportCategory.MasterDetailOverview:

                    break;

                    case ReportCategory.Immittance:

                    break;
            }

            return result;
        }
    }
}
