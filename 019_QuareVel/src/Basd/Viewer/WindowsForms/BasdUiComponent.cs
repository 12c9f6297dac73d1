/*
 * Supplies a test component with its viewer module type, view model and report layouts. The
 * parameterless constructor builds unit-of-work factories from each context class's Create method
 * and chains to the second constructor. That constructor hands the factories to the base, sets the
 * signature, registers a resource manager and records the viewer type. GetTestReport maps a report
 * category to a sub-report type, or to null.
 */
using QuareVel.DataPersistence;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.ResourceManager;
using QuareVel.UserInterface;
using System;

namespace QuareVel.Basd.Viewer.WindowsForms
{
    public class BasdUiComponent : BasdComponent, IProvideTestViewerModuleType, IProvideTestReportType
    {
        public BasdUiComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                  new UnitOfWorkFactory<Basd.PersistenceLayer.IBasdContext>(Basd.PersistenceLayer.BasdContext.Create))
        {
            
        }

        /// <summary>
        /// Callers can pass their own factories here instead of the defaults built by the
        /// parameterless constructor.
        /// </summary>
        public BasdUiComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
            UnitOfWorkFactory<Basd.PersistenceLayer.IBasdContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            // Set the fingerprint
            Fingerprint = Signatures.ViewerBasd;

            // Registers the singleton resource manager for this component's Properties.Resources
            // in the inherited ResourceProviders collection.
            ResourceProviders.Add(ComponentResourceManagementBase<Properties.Resources>.Instance.ResourceManager);

            // Only the Type is stored; this constructor creates no viewer instance.
            TestViewerModule = typeof(BasdTestViewer);
        }

        public Type TestViewerModule
        {
            get;
            // The private setter means the value is fixed once construction finishes.
            private set;
        }

        public PatientManagement.ViewModel.ITestViewModel CreateViewModel()
        {
            // Each call returns a new view model holding whatever Context is at call time.
            return new BasdViewModel() { Context = Context };
        }

        public Type GetTestReport(Reporting.ReportCategory reportCategory)
        {
            // Starting at null makes every category without an assignment below return null.
            Type reportType = null;
            switch (reportCategory)
            {
                // MasterOneDetail reuses the detail sub-report layout rather than a separate one.
                case Reporting.ReportCategory.MasterOneDetail:
                case Reporting.ReportCategory.MasterSelectedDetails:
                    {
                        reportType = typeof(Report.BasdDetailSubReport);
                        break;
                    }
                case Reporting.ReportCategory.SideBySideDetailReport:
                // Both side-by-side categories share one layout; for example, SideBySide returns
                // SideBySideBasdDetailSubSubReport.
                case Reporting.ReportCategory.SideBySide:
                    {
                        reportType = typeof(Report.SideBySideBasdDetailSubSubReport);
                        break;
                    }
                // MasterDetailOverview, Immittance and any category not listed fall through to null, meaning
                // this test offers no layout for that kind.
                case Reporting.ReportCategory.MasterDetailOverview:
                    {
                        break;
                    }
                case Reporting.ReportCategory.Immittance:
                    {
                        break;
                    }
            }
            return reportType;
        }
    }
}
