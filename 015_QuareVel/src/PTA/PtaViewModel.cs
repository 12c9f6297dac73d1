/*
 * A view model for PtaTestInformation records that adds nothing to TestViewModel beyond its
 * wiring. It sits in the QuareVel.Pta namespace, so the entity and context types from QuareVel.PTA
 * are written out in full. The parameterless constructor supplies default factories and the shared
 * command manager, and the second constructor takes all four as arguments.
 */
using QuareVel.Automaton.Command;
using QuareVel.DataPersistence;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.PTA.PersistenceLayer;
using QuareVel.ResourceManager.PersistenceLayer;
namespace QuareVel.Pta
{
    public class PtaViewModel : TestViewModel<QuareVel.PTA.PtaTestInformation, IPtaTestInformationContext>
    {
        /// <summary>
        /// Default wiring: the test, application model and resource context factories each wrap the
        /// matching static Create method, and commands go through CommandManager.Instance.
        /// </summary>
        public PtaViewModel()
            : this(new UnitOfWorkFactory<QuareVel.PTA.PersistenceLayer.IPtaTestInformationContext>(PtaTestInformationContext.Create), new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create), QuareVel.Automaton.Command.CommandManager.Instance)
        {
        }


        public PtaViewModel(UnitOfWorkFactory<IPtaTestInformationContext> testUnitOfWorkFactory, UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory, UnitOfWorkFactory<IResourceContext> resourceContextFactory, ICommandManager commandManager)
            : base(testUnitOfWorkFactory, applicationModelContextFactory, resourceContextFactory, commandManager)
        {
        }
    }
}
