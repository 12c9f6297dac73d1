/*
 * Wires the Match test into the viewer host. The default constructor builds unit-of-work factories
 * for the application and match contexts and passes them to the base component. The main
 * constructor then sets the viewer signature, registers a resource manager and records the viewer
 * module type. CreateViewModel returns a fresh view model bound to the component's Context.
 * GetTestReport maps a report category to a sub-report type, or to null.
 */
using System;
using DevExpress.XtraVerticalGrid;
using QuareVel.DataPersistence;
using QuareVel.Match.Viewer.WindowsForms.Report;
using QuareVel.PersistenceLayer;
using QuareVel.UserInterface.WindowsForms;
using QuareVel.ResourceManager;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PatientManagement;
using QuareVel.Reporting;
using QuareVel.Match.PersistenceLayer;

namespace QuareVel.Match.Viewer.WindowsForms
{
    public class MatchUiComponent : MatchComponent, IProvideTestViewerModuleType, IProvideTestReportType
        {
        /// <summary>
        /// Chains to the two-factory constructor, giving it factories built from each context's
        /// Create method.
        /// </summary>
        public MatchUiComponent() 
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), 
            new UnitOfWorkFactory<IMatchContext>(MatchContext.Create))
            {}

        public MatchUiComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
            UnitOfWorkFactory<IMatchContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
            {
            Fingerprint = Signatures.ViewerMatch;
            // Appends this resource manager to ResourceProviders, so lookups through that
            // collection can reach its resources as well.
            ResourceProviders.Add(ComponentResourceManagementBase<QuareVel.Properties.Resources>.Instance.ResourceManager);
            // Hosts receive this type through TestViewerModule and create the viewer from it; no
            // instance is built here.
            TestViewerModule = typeof (MatchTestViewer);

            }

        #region IProvideTestViewerModuleType Members

        public Type TestViewerModule { get; private set; }

        #endregion

        #region IProvideTestViewModelType Members

        public ITestViewModel CreateViewModel()
            {
            var viewModel = new MatchViewModel();
            // Each call creates a new view model, but every one is assigned this component's
            // Context rather than a context of its own.
            viewModel.Context = Context;
            return viewModel;
            }

        #endregion

        #region IProvideTestReportType Members

        /// <summary>
        /// MasterOneDetail and MasterSelectedDetails share one layout, and the two side-by-side categories share another. The
        /// summary categories and any unlisted category return null, so callers must handle a
        /// missing report type.
        /// </summary>
        public Type GetTestReport(ReportCategory reportCategory)
            {
            // Stays null for any category the switch does not set, including values not listed at
            // all.
            Type reportType = null;
            switch(reportCategory)
                {
                case ReportCategory.MasterOneDetail:
                case ReportCategory.MasterSelectedDetails:
                    reportType = typeof (MatchDetailSubReport);
                    break;
                case ReportCategory.SideBySideDetailReport:
                case ReportCategory.SideBySide:
                    reportType = typeof (SideBySideMatchDetailSubSubReport);
                    break;
                case ReportCategory.MasterDetailOverview:
                    break;
                case ReportCategory.Immittance:
                    break;
                }
            return reportType;
            }

        #endregion
        }
}
