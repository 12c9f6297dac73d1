using QuareVel.DataPersistence;
using QuareVel.Mire.PersistenceLayer;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using System;

namespace QuareVel.Mire.Viewer.WindowsForms
{
    public class MireUiComponent : MireComponent, IProvideTestViewerModuleType
    {
        public MireUiComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                   new UnitOfWorkFactory<IMireContext>(MireContext.Create))
        {
        }

        public MireUiComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
                               UnitOfWorkFactory<IMireContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            Fingerprint = Signatures.ViewerMire;
            TestViewerModule = typeof(MireTestViewer);
        }

        public Type TestViewerModule { get; private set; }

        #region Implementation of IProvideTestViewerModuleType

        public ITestViewModel CreateViewModel()
        {
            // Each call returns a new view model bound to this component's shared Context.
            var viewModel = new MireViewModel();
            viewModel.Context = Context;
            return viewModel;
        }

        #endregion
    }
}
