using QuareVel.DpoaeDiagnostic.Viewer.WindowsForms;

namespace QuareVel.DpoaeDiagnostic.Viewer.WindowsForms
{
    using QuareVel.DataPersistence;
    using QuareVel.DpoaeDiagnostic.Viewer.WindowsForms.Report;
    using QuareVel.PatientManagement;
    using QuareVel.PatientManagement.ViewModel;
    using QuareVel.PersistenceLayer;
    using QuareVel.DpoaeDiagnostic.PersistenceLayer;
    using QuareVel.Reporting;
    using QuareVel.ResourceManager;
    using System;

    /// <summary>
    /// The dpoae diagnostic viewer component.
    /// </summary>
    public class DpoaeDiagnosticUiComponent : DpoaeDiagnosticComponent, IProvideTestViewerModuleType, IProvideTestReportType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DpoaeDiagnosticUiComponent"/> class.
        /// </summary>
        public DpoaeDiagnosticUiComponent() : this (new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<IDpoaeDiagnosticTestInformationContext>(DpoaeDiagnosticTestInformationContext.Create))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DpoaeDiagnosticUiComponent"/> class.
        /// </summary>
        /// <param name="applicationContextFactory">
        /// The application context factory.
        /// </param>
        /// <param name="entityContextFactory">
        /// The entity context factory.
        /// </param>
        public DpoaeDiagnosticUiComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<IDpoaeDiagnosticTestInformationContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            // This fingerprint identifies the component as the DPOAE diagnostic viewer.
            this.Fingerprint = Signatures.ViewerDpoaeDiagnostic;
            // Adds the shared resource manager so that the component's resource lookups can reach
            // these strings.
            this.ResourceProviders.Add(ComponentResourceManagementBase<QuareVel.Properties.Resources>.Instance.ResourceManager);
            // The host gets this type through IProvideTestViewerModuleType and creates the viewer
            // from it.
            this.TestViewerModule = typeof(DpoaeDiagnosticTestViewer);
        }

        /// <summary>
        /// Gets the test viewer module.
        /// </summary>
        /// <value>
        /// The test viewer module.
        /// </value>
        public Type TestViewerModule { get; private set; }

        /// <summary>
        /// Create view model.
        /// </summary>
        public ITestViewModel CreateViewModel()
        {
            // The view model uses the same context as the component.
            return new DpoaeDiagnosticViewModel { Context = this.Context };
        }

        /// <summary>
        /// Gets the test report.
        /// </summary>
        /// <param name="reportCategory">
        /// The report category.
        /// </param>
        /// <returns></returns>
        public Type GetTestReport(ReportCategory reportCategory)
        {
            Type result = null;
            // Any category not listed here returns null, which means no report type is provided
            // for it.
            switch (reportCategory)
            {
                case ReportCategory.MasterOneDetail:
                case ReportCategory.MasterSelectedDetails:
                    // The table and expert table categories use the same single-test report.
                    result = typeof (DpoaeDiagnosticDetailSubSubReport);
                break;
                case ReportCategory.SideBySideDetailReport:
                case ReportCategory.SideBySide:
                    result = typeof (SideBySideDpoaeDiagnosticDetailSubSubReport);
                break;
            }

            return result;
        }
    }
}
