/*
 * Supplies the ASSR view model by binding TestViewModel to AssrTestInformation and
 * IAssrTestInformationContext; all of its behaviour lives in the base class.
 */
using QuareVel.Assr.PersistenceLayer;
using QuareVel.Automaton.Command;
using QuareVel.DataPersistence;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.ResourceManager.PersistenceLayer;

namespace QuareVel.Assr
{
    /// <summary>
    /// View model presenting ASSR test information.
    /// </summary>
    public class AssrViewModel : TestViewModel<AssrTestInformation, IAssrTestInformationContext>
    {
        /// <summary>
        /// Wires default dependencies: three unit-of-work factories built around each context's
        /// static Create method, and the shared CommandManager.Instance.
        /// </summary>
        public AssrViewModel()
            : this(new UnitOfWorkFactory<IAssrTestInformationContext>(AssrTestInformationContext.Create),
                   new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                   new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create),
                   QuareVel.Automaton.Command.CommandManager.Instance)
        {
        }

        /// <summary>
        /// Passes all four dependencies unchanged to the base constructor; this is the overload for
        /// callers that supply their own factories or command manager.
        /// </summary>
        public AssrViewModel(UnitOfWorkFactory<IAssrTestInformationContext> testUnitOfWorkFactory,
            UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory,
            UnitOfWorkFactory<IResourceContext> resourceContextFactory,
            ICommandManager commandManager)
            : base(testUnitOfWorkFactory, applicationModelContextFactory, resourceContextFactory, commandManager)
        {
        }
    }
}
