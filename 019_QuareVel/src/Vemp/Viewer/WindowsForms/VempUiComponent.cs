/*
 * Registers the VEMP viewer component. The constructors pass two context factories to the base
 * component, then set its signature, resource manager and viewer module type. GetTestReport maps a
 * report category to a report class, and CreateViewModel returns a view model bound to this
 * component's Context.
 */
using System;
using QuareVel.DataPersistence;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.ResourceManager;
using QuareVel.Vemp.PersistenceLayer;
using QuareVel.Vemp.Viewer.WindowsForms.Viewer;
using QuareVel.Properties;
using QuareVel.Reporting;
using QuareVel.Vemp.Viewer.WindowsForms.Report;

namespace QuareVel.Vemp.Viewer.WindowsForms
{
    public class VempUiComponent : VempComponent, IProvideTestViewerModuleType, IProvideTestReportType
    {
        /// <summary>
        /// The parameterless constructor builds both unit-of-work factories from the contexts'
        /// Create methods and hands them to the constructor below.
        /// </summary>
        public VempUiComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), 
                   new UnitOfWorkFactory<IVempTestInformationContext>(VempTestInformationContext.Create))
        {}

        public VempUiComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
                                UnitOfWorkFactory<IVempTestInformationContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            Fingerprint = Signatures.ViewerVemp;
           
            ResourceProviders.Add(ComponentResourceManagementBase<PriroVel>.Instance.ResourceManager);
            TestViewerModule = typeof(VempViewer);
        }

        public Type GetTestReport(ReportCategory reportCategory)
        {
            // The result stays null for MasterDetailOverview, Immittance and any category not
            // listed, so callers must handle a null report type.
            Type result = null;

            switch (reportCategory)
            {              
                // The two master categories share one report class, and the two side-by-side
                // categories share another.
                case ReportCategory.MasterOneDetail:
                case ReportCategory.MasterSelectedDetails:
                    result = typeof(VempTestReport);
                    break;
                case ReportCategory.SideBySideDetailReport:
                case ReportCategory.SideBySide:
                    result = typeof(SideBySideVempDetailSubSubReport);
                    break;
                case ReportCategory.MasterDetailOverview:
                    break;
                case ReportCategory.Immittance:
                    break;                
            }

            return result;
        }

        public Type TestViewerModule { get; private set; }
        
        public ITestViewModel CreateViewModel()
        {
            // The view model is given this component's Context rather than one of its own.
            return new VempViewModel { Context = Context };
        }
    } 
}
