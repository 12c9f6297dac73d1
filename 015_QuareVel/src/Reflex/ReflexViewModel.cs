/*
 * A view model for ReflexTestInformation records that adds nothing to TestViewModel beyond its
 * wiring. The parameterless constructor builds unit-of-work factories from
 * ReflexTestInformationContext.Create, ApplicationModelContext.Create and ResourceContext.Create,
 * and uses the shared CommandManager instance. The second constructor takes those four
 * dependencies directly and passes them unchanged to the base class, so substitutes can be
 * supplied in their place.
 */
using QuareVel.Automaton.Command;
using QuareVel.DataPersistence;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.Reflex;
using QuareVel.Reflex.PersistenceLayer;

namespace QuareVel.Reflex
{

    public class ReflexViewModel : TestViewModel<ReflexTestInformation, IReflexTestInformationContext>
    {
        public ReflexViewModel()
            : this(new UnitOfWorkFactory<IReflexTestInformationContext>(ReflexTestInformationContext.Create), new UnitOfWorkFactory<QuareVel.PersistenceLayer.IApplicationModelContext>(QuareVel.PersistenceLayer.ApplicationModelContext.Create), new UnitOfWorkFactory<ResourceManager.PersistenceLayer.IResourceContext>(ResourceManager.PersistenceLayer.ResourceContext.Create), QuareVel.Automaton.Command.CommandManager.Instance) { }

        public ReflexViewModel(UnitOfWorkFactory<IReflexTestInformationContext> testUnitOfWorkFactory, UnitOfWorkFactory<QuareVel.PersistenceLayer.IApplicationModelContext> applicationModelContextFactory, UnitOfWorkFactory<ResourceManager.PersistenceLayer.IResourceContext> resourceContextFactory, ICommandManager commandManager)
            : base(testUnitOfWorkFactory, applicationModelContextFactory, resourceContextFactory, commandManager)
        {

        }
    }
}
