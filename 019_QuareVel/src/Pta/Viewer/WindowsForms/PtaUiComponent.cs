using QuareVel.DataPersistence;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.PTA;
using QuareVel.PTA.PersistenceLayer;
using System;

namespace QuareVel.Pta.Viewer.WindowsForms
{
    /// <summary>
    /// Registers the PTA viewer screen and its view model.
    /// </summary>
    public class PtaUiComponent : PtaComponent, IProvideTestViewerModuleType
    {
        /// <summary>
        /// The default constructor builds both unit-of-work factories from the contexts' own Create
        /// methods.
        /// </summary>
        public PtaUiComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                   new UnitOfWorkFactory<IPtaTestInformationContext>(PtaTestInformationContext.Create))
        {
        }

        /// <summary>
        /// Takes the factories as parameters so callers can supply their own contexts.
        /// </summary>
        /// <param name="applicationContextFactory">The application context factory.</param>
        /// <param name="entityContextFactory">The entity context factory.</param>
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
