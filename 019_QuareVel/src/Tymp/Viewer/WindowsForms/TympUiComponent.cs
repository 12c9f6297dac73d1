/*
 * Registers the tympanometry viewer with the host. It names the viewer control type, builds view
 * models bound to the component's data context, and maps report categories to the report classes
 * used for tymp results. The parameterless constructor supplies default application and tymp
 * unit-of-work factories, while the second constructor takes both from the caller and passes them
 * to the TympComponent base.
 */
using QuareVel.DataPersistence;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.Reporting;
using QuareVel.ResourceManager;
using QuareVel.Tymp.PersistenceLayer;
using QuareVel.Tymp.Viewer.WindowsForms.Report;
using System;
using QuareVel.Properties;
using QuareVel.PersistenceLayer;

namespace QuareVel.Tymp.Viewer.WindowsForms
{
    public class TympUiComponent : TympComponent, IProvideTestViewerModuleType, IProvideTestReportType
    {
        /// <summary>
        /// Default wiring that gives each factory the Create method of its own context type.
        /// </summary>
        public TympUiComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                   new UnitOfWorkFactory<ITympContext>(TympContext.Create))
        {
        }

        public TympUiComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
                               UnitOfWorkFactory<ITympContext> entityContextFactory)
            : base(applicationContextFactory,entityContextFactory)
        {
            // Marks the component with the tymp viewer signature and adds the Resources class's
            // manager to ResourceProviders, next to whatever the base has placed there.
            Fingerprint = Signatures.ViewerTymp;
            ResourceProviders.Add(ComponentResourceManagementBase<Resources>.Instance.ResourceManager);
            TestViewerModule = typeof (TympTestViewer);
        }

        /// <summary>
        /// Holds the TympTestViewer type set in the constructor, so the host receives a type, not
        /// an instance.
        /// </summary>
        public Type TestViewerModule { get; private set; }

        #region Implementation of IProvideTestViewerModuleType

        /// <summary>
        /// Returns a fresh view model on every call, and each one is handed the component's own
        /// Context.
        /// </summary>
        public ITestViewModel CreateViewModel()
        {
            var viewModel = new TympViewModel();
            viewModel.Context = Context;
            return viewModel;
        }

        #endregion

        #region Implementation of IProvideTestReportType

        /// <summary>
        /// MasterOneDetail and MasterSelectedDetails share one sub-report, and both side-by-side
        /// categories share the side-by-side one. MasterDetailOverview, Immittance and any category
        /// not listed return null.
        /// </summary>
        public Type GetTestReport(ReportCategory reportCategory)
        {
            Type reportModuleType = null;

            switch (reportCategory)
            {
                case ReportCategory.MasterOneDetail:
                case ReportCategory.MasterSelectedDetails:
                    reportModuleType = typeof(TympDetailSubReport);
                    break;
                
                case ReportCategory.SideBySideDetailReport:
                case ReportCategory.SideBySide:
                    reportModuleType = typeof(SideBySideTympDetailSubSubReport);
                    break;

                // These two categories are listed only to make explicit that they have no tymp
                // report; they leave the null set above in place.
                case ReportCategory.MasterDetailOverview:
                    break;

                case ReportCategory.Immittance:
                    break;
            }

            return reportModuleType;
        }

        #endregion
    }
}
