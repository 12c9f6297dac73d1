/*
 * Provides the Mire view model by binding TestViewModel to MireTestInformation and IMireContext.
 * The parameterless constructor supplies default factories for the Mire, application and resource
 * contexts, plus the shared command manager. The second constructor passes whatever it is given
 * straight to the base.
 */
using QuareVel.Mire.PersistenceLayer;
using QuareVel.Automaton.Command;
using QuareVel.DataExchange.Description;
using QuareVel.DataPersistence;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.Type1077.DataExchange;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.PatientManagement.Command;

namespace QuareVel.Mire
{
  public class MireViewModel : TestViewModel<MireTestInformation, IMireContext>
  {
    public MireViewModel()
      : this(new UnitOfWorkFactory<IMireContext>(MireContext.Create), 
        new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), 
        new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create),
        QuareVel.Automaton.Command.CommandManager.Instance)
    {
    }

    /// <summary>
    /// Use this overload to inject other factories or a different command manager.
    /// </summary>
    public MireViewModel(UnitOfWorkFactory<IMireContext> testUnitOfWorkFactory, 
      UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory,
      UnitOfWorkFactory<IResourceContext> resourceContextFactory, 
      ICommandManager commandManager)
      : base(testUnitOfWorkFactory, applicationModelContextFactory, resourceContextFactory, commandManager)
    { }
  }

}
