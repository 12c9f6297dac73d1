using QuareVel.DataPersistence;
using QuareVel.PersistenceLayer;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.Automaton.Command;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.TeoaeDiagnostic.PersistenceLayer;

namespace QuareVel.TeoaeDiagnostic
{
    /// <summary>
    /// Class that holds the view model for an Teoae diagnostic test
    /// </summary>
    public class TeoaeDiagnosticViewModel : TestViewModel<TeoaeDiagnosticTestInformation, ITeoaeDiagnosticTestInformationContext>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TeoaeDiagnosticViewModel" /> class.
        /// </summary>
        public TeoaeDiagnosticViewModel()
            : this(
            new UnitOfWorkFactory<ITeoaeDiagnosticTestInformationContext>(TeoaeDiagnosticTestInformationContext.Create), 
            new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
            new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create),
            QuareVel.Automaton.Command.CommandManager.Instance)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TeoaeDiagnosticViewModel" /> class.
        /// </summary>
        /// <param name="testUnitOfWorkFactory">The test unit of work factory.</param>
        /// <param name="applicationModelContextFactory">The application model context factory.</param>
        /// <param name="resourceContextFactory">The resource context factory.</param>
        /// <param name="commandManager">The command manager.</param>
        public TeoaeDiagnosticViewModel(
            UnitOfWorkFactory<ITeoaeDiagnosticTestInformationContext> testUnitOfWorkFactory, 
            UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory, 
            UnitOfWorkFactory<IResourceContext> resourceContextFactory,
            ICommandManager commandManager)
            : base(testUnitOfWorkFactory, applicationModelContextFactory, resourceContextFactory, commandManager)
        {
        }
    }
}
