using QuareVel.DataPersistence;
using QuareVel.Mire.PersistenceLayer;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using System;

namespace QuareVel.Mire.Viewer.WindowsForms
{
    /// <summary>
    /// Registers the MIRE viewer screen and its view model.
    /// </summary>
    public class MireUiComponent : MireComponent, IProvideTestViewerModuleType
    {
        /// <summary>
        /// The default constructor builds both unit-of-work factories from the contexts' own Create
        /// methods.
        /// </summary>
        public MireUiComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                   new UnitOfWorkFactory<IMireContext>(MireContext.Create))
        {
        }

        /// <summary>
        /// Takes the factories as parameters so callers can supply their own contexts.
        /// </summary>
        /// <param name="applicationContextFactory">The application context factory.</param>
        /// <param name="entityContextFactory">The entity context factory.</param>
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
