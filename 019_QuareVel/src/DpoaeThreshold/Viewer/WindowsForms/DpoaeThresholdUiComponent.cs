using System;
using QuareVel.DataPersistence;
using QuareVel.DpoaeThreshold.PersistenceLayer;
using QuareVel.DpoaeThreshold.Viewer.WindowsForms.Report;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.Reporting;

namespace QuareVel.DpoaeThreshold.Viewer.WindowsForms
{
    /// <summary>
    /// WinForms UI component of DPOAE Threshold module.
    /// </summary>
    public class DpoaeThresholdUiComponent : DpoaeThresholdComponent, IProvideTestViewerModuleType, IProvideTestReportType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DpoaeThresholdUiComponent"/> class.
        /// </summary>
        public DpoaeThresholdUiComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                   new UnitOfWorkFactory<IDpoaeThresholdContext>(DpoaeThresholdContext.Create))
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DpoaeThresholdUiComponent"/> class.
        /// </summary>
        /// <param name="applicationContextFactory">The application context factory.</param>
        /// <param name="entityContextFactory">The entity context factory.</param>
        public DpoaeThresholdUiComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
                                         UnitOfWorkFactory<IDpoaeThresholdContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            // set component specific properties.
            Fingerprint = Signatures.ViewerDpoaeThreshold;

            // set exported interface implementations.
            TestViewerModule = typeof(DpoaeThresholdTestViewer);
        }

        #region IProvideTestViewerModuleType Members

        /// <summary>
        /// Test Viewer
        /// </summary>
        public Type TestViewerModule
        {
            get; private set;
        }

        /// <summary>
        /// Factory method for test view model.
        /// </summary>
        /// <returns>view model of this component.</returns>
        public ITestViewModel CreateViewModel()
        {
            // The view model shares this component's Context, so the viewer reads test data
            // through the same unit of work factories passed to the constructor.
            var vm = new DpoaeThresholdViewModel();
            vm.Context = Context;
            return vm;
        }

        #endregion

        #region IProvideTestReportType Members

        /// <summary>
        /// Get the test report of the given category 
        /// </summary>
        /// <param name="reportCategory">category of the report</param>
        /// <returns>test report as System.Type</returns>
        public Type GetTestReport(ReportCategory reportCategory)
        {
            Type report = null;

            // Categories not listed here, and the audiogram and summary categories, return null,
            // which means this module contributes no sub report for them.
            switch (reportCategory)
            {
                // Test and matrix reports share one detail layout; only the GDT variants use a
                // separate layout.
                case ReportCategory.MasterOneDetail:
                case ReportCategory.MasterSelectedDetails:
                    report = typeof(DpoaeThresholdDetailSubReport);
                    break;

                case ReportCategory.SideBySideDetailReport:
                case ReportCategory.SideBySide:
                    report = typeof(GdtDpoaeThresholdDetailSubReport);
                    break;

                // These categories fall through to the null result on purpose; the break only
                // keeps them from reaching another case.
                case ReportCategory.MasterDetailOverview:
                case ReportCategory.Immittance:
                    break;
            }

            return report;
        }

        #endregion
    }
}
