using QuareVel.DataPersistence;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.PTA;
using QuareVel.PTA.PersistenceLayer;
using System;

namespace QuareVel.Pta.Viewer.WindowsForms
{
    public class PtaUiComponent : PtaComponent, IProvideTestViewerModuleType
    {
        public PtaUiComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                   new UnitOfWorkFactory<IPtaTestInformationContext>(PtaTestInformationContext.Create))
        {
        }

        public PtaUiComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
                              UnitOfWorkFactory<IPtaTestInformationContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            Fingerprint = Signatures.ViewerPta;
            TestViewerModule = typeof(PtaTestViewer);
        }

        public Type TestViewerModule { get; private set; }

        #region Implementation of IProvideTestViewerModuleType

        public ITestViewModel CreateViewModel()
        {
            // Each call returns a new view model bound to this component's shared Context.
            var viewModel = new PtaViewModel();
            viewModel.Context = Context;
            return viewModel;
        }

        #endregion
    }
}
