namespace QuareVel.TeoaeDiagnostic.Viewer.WindowsForms
{
    using QuareVel.DataPersistence;
    using QuareVel.PatientManagement;
    using QuareVel.PatientManagement.ViewModel;
    using QuareVel.PersistenceLayer;
    using QuareVel.Reporting;
    using QuareVel.TeoaeDiagnostic.Viewer.WindowsForms.Report;
    using System;
    using QuareVel.TeoaeDiagnostic.PersistenceLayer;

    /// <summary>
    /// User interface component to observe Transient Evoked OAE test models.
    /// </summary>
    public class TeoaeDiagnosticUiComponent : TeoaeDiagnosticComponent, IProvideTestViewerModuleType,
        IProvideTestReportType
    {
        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="TeoaeDiagnosticUiComponent" /> class.
        /// </summary>
        public TeoaeDiagnosticUiComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                  new UnitOfWorkFactory<ITeoaeDiagnosticTestInformationContext>(TeoaeDiagnosticTestInformationContext.Create))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TeoaeDiagnosticUiComponent" />
        /// class using inversion of control.
        /// </summary>
        /// <param name="applicationContextFactory">The application context factory.</param>
        /// <param name="entityContextFactory">The entity context factory.</param>
        public TeoaeDiagnosticUiComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
            UnitOfWorkFactory<ITeoaeDiagnosticTestInformationContext> entityContextFactory) :
            base(applicationContextFactory, entityContextFactory)
        {
            // Fingerprint is set after the base constructor runs, so it replaces any value the
            // base assigned.
            Fingerprint = Signatures.ViewerTeoaeDiagnostic;
            TestViewerModule = typeof (TeoaeDiagnosticTestViewer);
        }

        #endregion Construction and Destruction

        #region IProvideTestViewerModuleType Implementation

        /// <summary>
        /// Gets the type of the viewer module for TEOAE tests.
        /// </summary>
        public Type TestViewerModule { get; private set; }

        #endregion IProvideTestViewerModuleType Implementation

        /// <summary>
        /// Creates the view model for viewing this instance.
        /// </summary>
        /// <returns>
        /// The view model for viewing this TEOAE measurements.
        /// </returns>
        public ITestViewModel CreateViewModel()
        {
            // The view model gets the same Context instance this component holds, rather than a
            // new one from the factories.
            return new TeoaeDiagnosticViewModel { Context = Context };
        }

        /// <summary>
        /// Gets the TEOAE test report type.
        /// </summary>
        /// <param name="reportCategory">The report category.</param>
        /// <returns>
        /// The report class type.
        /// </returns>
        public Type GetTestReport(ReportCategory reportCategory)
        {
            // Stays null for MasterDetailOverview and for any category the switch does not list, so
            // callers get no report type for those.
            Type type = null;
            switch (reportCategory)
            {
                // Summary reports deliberately map to no TEOAE layout; the explicit case keeps
                // this choice visible rather than leaving it to the default.
                case ReportCategory.MasterDetailOverview:
                    break;
                // Raw data reports reuse the detail layout, so a change to
                // TeoaeDiagnosticDetailSubReport also changes raw data output.
                case ReportCategory.MasterOneDetail:
                case ReportCategory.MasterSelectedDetails:
                    type = typeof(TeoaeDiagnosticDetailSubReport);
                    break;
                // Both side-by-side categories share one layout; splitting them needs a separate
                // case here.
                case ReportCategory.SideBySide:
                case ReportCategory.SideBySideDetailReport:
                    type = typeof(SideBySideTeoaeDiagnosticDetailSubSubReport);
                    break;
            }

            return type;
        }
    }
}
