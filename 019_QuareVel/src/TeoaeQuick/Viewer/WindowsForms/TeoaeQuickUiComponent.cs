/*
 * Adapts the TEOAE quick component for the Windows Forms viewer. It sets a fingerprint, records
 * the viewer module type, builds a view model that shares the component's Context, and maps report
 * categories to sub-report types. The parameterless constructor builds default unit-of-work
 * factories for the application and test contexts. It then chains to the two-factory constructor,
 * which passes them to the base class.
 */
using System;

using QuareVel.DataPersistence;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.Reporting;
using QuareVel.TeoaeQuick.PersistenceLayer;
using QuareVel.TeoaeQuick.Viewer.WindowsForms.Report;

namespace QuareVel.TeoaeQuick.Viewer.WindowsForms
{
    public class TeoaeQuickUiComponent : TeoaeQuickComponent, IProvideTestViewerModuleType, IProvideTestReportType
    {
        #region Construction

        /// <summary>
        /// Chains to the two-factory constructor with factories built from each context's Create
        /// method, so both construction paths end in the same setup.
        /// </summary>
        public TeoaeQuickUiComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<ITeoaeQuickContext>(TeoaeQuickContext.Create))
        {
        }

        public TeoaeQuickUiComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<ITeoaeQuickContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            Fingerprint = Signatures.ViewerTeoaeQuick;

            // Stored as a Type rather than an instance, and the setter is private, so it keeps the
            // type assigned here.
            TestViewerModule = typeof(TeoaeQuickTestViewer);
        }

        #endregion

        #region Public Properties

        public Type TestViewerModule
        {
            get; private set;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Each call returns a new view model holding the component's current Context reference,
        /// not a copy of it.
        /// </summary>
        public ITestViewModel CreateViewModel()
        {
            var viewModel = new TeoaeQuickViewModel
            {
                Context = Context
            };

            return viewModel;
        }

        /// <summary>
        /// Returns null for MasterDetailOverview, Immittance and any unlisted category, meaning this test has no
        /// layout there, so callers must handle a null type.
        /// </summary>
        public Type GetTestReport(ReportCategory reportCategory)
        {
            Type type = null;

            switch (reportCategory)
            {
                // MasterOneDetail and MasterSelectedDetails share one layout, as do the two side-by-side categories.
                case ReportCategory.MasterOneDetail:
                case ReportCategory.MasterSelectedDetails:
                    type = typeof(TeoaeQuickDetailSubReport);
                    break;

                case ReportCategory.SideBySide:
                case ReportCategory.SideBySideDetailReport:
                    type = typeof(SideBySideTeoaeQuickDetailSubSubReport);
                    break;

                case ReportCategory.MasterDetailOverview:
                    break;

                case ReportCategory.Immittance:
                    break;
            }

            return type;
        }

        #endregion
    }
}
