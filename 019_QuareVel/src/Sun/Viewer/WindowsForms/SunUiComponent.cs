using System;
using QuareVel.DataPersistence;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.Sun.PersistenceLayer;
using QuareVel.ResourceManager;
using QuareVel.Properties;
using QuareVel.Reporting;

namespace QuareVel.Sun.Viewer.WindowsForms
{
    /// <summary>
    /// Bedienoberflächenkomponente der SUN-Anwendung
    /// </summary>
    public class SunUiComponent : SunComponent, IProvideTestViewerModuleType, IProvideTestReportType
    {
        #region Konstruktion

        /// <summary>
        /// Konstruktion des Objekts
        /// </summary>
        public SunUiComponent() : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<ISunTestInformationContext>(SunTestInformationContext.Create))
        {
	    }

        /// <summary>
        /// Konstruktion des Objekts
        /// </summary>
        /// <param name="applicationContextFactory">Fabrik für UnitOfWork-Instanzen</param>
        /// <param name="entityContextFactory">Fabrik für UnitOfWork-Instanzen</param>
		public SunUiComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<ISunTestInformationContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            // Fingerprint angeben
            this.Fingerprint = Signatures.ViewerSun;

            // Resourcenmanager anmelden
            ResourceProviders.Add(ComponentResourceManagementBase<Resources>.Instance.ResourceManager);
            
            // Testdetailviewer angeben
            TestViewerModule = typeof(SunTestViewer);
        }
        #endregion

        #region Methoden

        #region IProvideTestViewerModuleType Members

        /// <summary>
        /// Eigenschaft - Typ Modul zum Darstellen eines Test
        /// </summary>
        public Type TestViewerModule { get; private set; }

    #endregion

        #region <IProvideTestViewModel> Members

        /// <summary>
        /// Erstellung eines View Model Testobjekt
        /// </summary>
        /// <returns>View Model des Tests</returns>
        public ITestViewModel CreateViewModel()
        {
            // Each call builds a new view model that shares this component's Context instead of
            // opening one of its own.
            var viewModel = new SunViewModel
            {
                Context = Context
            };
            // The caller receives the concrete SunViewModel only through the ITestViewModel
            // interface.
            return viewModel;
        }

        #endregion

        #region IProvideTestReportType Members

        /// <summary>
        /// Methode zur Abfrage des Reports
        /// </summary>
        /// <param name="reportCategory">Parameter zur Report Abfrage</param>
        /// <returns>Rückgabe des aktuell ausgewählten Typ des Reports</returns>
        public Type GetTestReport(ReportCategory reportCategory)
        {
            // Stays null unless one of the cases below matches; no default case is present.
            Type reportType = null;

            switch (reportCategory)
            {
                // The diagnostics detail and the common detail category both map to the same
                // detail sub report.
                case ReportCategory.MasterOneDetail:
                case ReportCategory.MasterSelectedDetails:
                    reportType = typeof(Report.SunDetailSubReport);
                    break;
                // Both comparison frames print through the same side-by-side report type.
                case ReportCategory.SideBySideDetailReport:
                case ReportCategory.SideBySide:
                    reportType = typeof(Report.SideBySideSunDetailSubSubReport);
                    break;
            }

            // Returns null for every category not listed in the switch, so callers must handle a
            // null report type.
            return reportType;
        }

        #endregion

        #endregion
    }
}
