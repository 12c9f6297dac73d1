using QuareVel.DataPersistence;
using QuareVel.Maus.PersistenceLayer;
using QuareVel.Maus.Viewer.WindowsForms.Report;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.Reporting;
using System;

namespace QuareVel.Maus.Viewer.WindowsForms
{
    /// <summary>
    /// Registers the MAUS viewer screen, its view model and the report layout used for each print
    /// category.
    /// </summary>
    public class MausUiComponent : MausComponent, IProvideTestViewerModuleType, IProvideTestReportType
    {
        /// <summary>
        /// The default constructor builds both unit-of-work factories from the contexts' own Create
        /// methods.
        /// </summary>
        public MausUiComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                   new UnitOfWorkFactory<IMausTestInformationContext>(MausTestInformationContext.Create))
        {
        }

        /// <summary>
        /// Takes the factories as parameters so callers can supply their own contexts.
        /// </summary>
        /// <param name="applicationContextFactory">The application context factory.</param>
        /// <param name="entityContextFactory">The entity context factory.</param>
        public MausUiComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
                               UnitOfWorkFactory<IMausTestInformationContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            Fingerprint = Signatures.ViewerMaus;
            TestViewerModule = typeof(MausTestViewer);
        }

        public Type TestViewerModule { get; private set; }

        #region Implementation of IProvideTestViewerModuleType

        public ITestViewModel CreateViewModel()
        {
            // Each call returns a new view model bound to this component's shared Context.
            var viewModel = new MausViewModel();
            viewModel.Context = Context;
            return viewModel;
        }

        #endregion

        #region Implementation of IProvideTestReportType

        /// <summary>
        /// The detail sub-report for the detail categories, the side-by-side one for the
        /// side-by-side categories; null for any other category.
        /// </summary>
        public Type GetTestReport(ReportCategory reportCategory)
        {
            switch (reportCategory)
            {
                case ReportCategory.MasterOneDetail:
                case ReportCategory.MasterSelectedDetails:
                    return typeof(MausDetailSubReport);

                case ReportCategory.SideBySideDetailReport:
                case ReportCategory.SideBySide:
                    return typeof(SideBySideMausDetailSubSubReport);
            }

            return null;
        }

        #endregion
    }
}
