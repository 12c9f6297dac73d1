/*
 * Builds the reflex viewer component that the patient-management host queries for a view model, a
 * viewer module type and report types. Construction fixes the fingerprint, adds this component's
 * resource manager to ResourceProviders and records ReflexTestViewer as the module type. The
 * parameterless constructor builds both unit-of-work factories from the persistence contexts'
 * Create methods, and the other constructor accepts factories from the caller.
 */
using QuareVel.ResourceManager;
using System;

namespace QuareVel.Reflex.Viewer.WindowsForms
{
    public class ReflexUiComponent : ReflexComponent, PatientManagement.IProvideTestViewerModuleType, PatientManagement.IProvideTestReportType
    {
        public ReflexUiComponent()
            : this(new DataPersistence.UnitOfWorkFactory<QuareVel.PersistenceLayer.IApplicationModelContext>(QuareVel.PersistenceLayer.ApplicationModelContext.Create),
            new DataPersistence.UnitOfWorkFactory<Reflex.PersistenceLayer.IReflexTestInformationContext>(Reflex.PersistenceLayer.ReflexTestInformationContext.Create))
        { }
        public ReflexUiComponent(DataPersistence.UnitOfWorkFactory<QuareVel.PersistenceLayer.IApplicationModelContext> applicationContextFactory,
            DataPersistence.UnitOfWorkFactory<Reflex.PersistenceLayer.IReflexTestInformationContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            this.Fingerprint = Signatures.ViewerReflex;
            ResourceProviders.Add(ComponentResourceManagementBase<Properties.Resources>.Instance.ResourceManager);
            this.TestViewerModule = typeof(ReflexTestViewer);
        }
        public Type TestViewerModule
        {
            get;
            private set;
        }
        public PatientManagement.ViewModel.ITestViewModel CreateViewModel()
        {
            // Each call returns a new ReflexViewModel that is given this component's Context, so
            // it works against the same context the component holds.
            var viewModel = new ReflexViewModel();
            viewModel.Context = this.Context;
            return viewModel;
        }
        public Type GetTestReport(Reporting.ReportCategory reportCategory)
        {
            // Categories that match no case leave this null, so callers get no report type for
            // them. The two master categories share one sub-report type, and the two side-by-side
            // categories share another.
            Type xrReport = null;

            switch (reportCategory)
            {
                case QuareVel.Reporting.ReportCategory.MasterOneDetail:
                case QuareVel.Reporting.ReportCategory.MasterSelectedDetails:
                    xrReport = typeof(Report.ReflexDetailSubReport);
                    break;

                case QuareVel.Reporting.ReportCategory.SideBySideDetailReport:
                case QuareVel.Reporting.ReportCategory.SideBySide:
                    xrReport = typeof(Report.SideBySideReflexDetailSubSubReport);
                    break;
            }

            return xrReport;
        }
    }
}
