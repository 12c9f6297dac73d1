/*
 * Registers the ETF viewer plugin. The constructors pass the application and ETF context factories
 * to EtfComponent, set the viewer fingerprint, add this module's resources and expose
 * EtfTestViewer as the viewer type. CreateViewModel hands the component's Context to a new
 * EtfViewModel. GetTestReport maps a report category to the sub-report type to print, or to null
 * where ETF contributes nothing.
 */
using System;
using QuareVel.DataPersistence;
using QuareVel.Etf.PersistenceLayer;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.Reporting;
using QuareVel.ResourceManager;
using QuareVel.UserInterface;
using QuareVel.PersistenceLayer;
namespace QuareVel.Etf.Viewer.WindowsForms
{
    /// <summary>
    /// UI module for viewer plugin
    /// </summary>
    public class EtfUiComponent :
        EtfComponent,
        IProvideTestViewerModuleType,
        IProvideTestReportType
    {
        #region constructor
        /// <summary>
        /// Creates new instance
        /// </summary>
        public EtfUiComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                 new UnitOfWorkFactory<IEtfContext>(EtfContext.Create))
        {
        }

        /// <summary>
        /// Creates new instance
        /// </summary>
        /// <param name="applicationContextFactory">Context factory for application context</param>
        /// <param name="entityContextFactory">Context factory for entity context</param>
        public EtfUiComponent(
            UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
            UnitOfWorkFactory<IEtfContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            // These three settings tie the component to the viewer: its signature, its resource
            // strings and the viewer type read through TestViewerModule.
            Fingerprint = Signatures.ViewerEtf;
            ResourceProviders.Add(ComponentResourceManagementBase<Properties.Resources>.Instance.ResourceManager);
            TestViewerModule = typeof(EtfTestViewer);
        }
        #endregion
        #region public methods

        /// <summary>
        /// Gets the etf test viewer type
        /// </summary>
        public Type TestViewerModule { get; private set; }

        /// <summary>
        /// Created the EtfViewModel
        /// </summary>
        /// <returns>EtfViewModel</returns>
        public ITestViewModel CreateViewModel()
        {
            // Each call returns a new view model that shares this component's Context property.
            EtfViewModel etfViewModel = new EtfViewModel
            {
                Context = Context,
            };
            return etfViewModel;
        }

        /// <summary>
        /// Gets the report for the given report category
        /// </summary>
        /// <param name="reportCategory">The report category</param>
        /// <returns>Type of the sub-report</returns>
        public Type GetTestReport(ReportCategory reportCategory)
        {
            // Stays null for MasterDetailOverview, Immittance and any category not listed. Callers
            // have to accept null as "no ETF sub-report".
            Type result = null;
            switch (reportCategory)
            {
                // Both master-detail categories print the same detail sub-report.
                case ReportCategory.MasterOneDetail:
                case ReportCategory.MasterSelectedDetails:
                    {
                        result = typeof(Report.EtfDetailSubReport);
                    }
                    break;
                // Both side-by-side categories use the same side-by-side sub-report.
                case ReportCategory.SideBySide:
                case ReportCategory.SideBySideDetailReport:
                    {
                        result = typeof(Report.SideBySideEtfDetailSubSubReport);
                    }
                    break;
                case ReportCategory.MasterDetailOverview:
                    {
                        result = null;
                    }
                    break;
                case ReportCategory.Immittance:
                    {
                        result = null;
                    }
                    break;
            }

            return result;
        }
        #endregion
    }
}
