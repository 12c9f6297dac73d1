using System.IO;
using QuareVel.Automaton.Command;
using QuareVel.DataPersistence;
using QuareVel.DpoaeDiagnostic.PersistenceLayer;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.ResourceManager.PersistenceLayer;

namespace QuareVel.DpoaeDiagnostic
{
    /// <summary>
    /// Provides DPOAE diagnostic data model.
    /// </summary>
    public class DpoaeDiagnosticViewModel : TestViewModel<DpoaeDiagnosticTestInformation, IDpoaeDiagnosticTestInformationContext>
    {
        #region Constructors 
        /// <summary>
        /// Initializes a new instance of the <see cref="DpoaeDiagnosticViewModel" /> class.
        /// </summary>
        public DpoaeDiagnosticViewModel()
            : this(new UnitOfWorkFactory<IDpoaeDiagnosticTestInformationContext>(DpoaeDiagnosticTestInformationContext.Create),
                   new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                   new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create),
                   QuareVel.Automaton.Command.CommandManager.Instance)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DpoaeDiagnosticViewModel" /> class.
        /// </summary>
        /// <param name="testUnitOfWorkFactory">The test unit of work factory.</param>
        /// <param name="applicationModelContextFactory">The application model context factory.</param>
        /// <param name="resourceContextFactory">The resource context factory.</param>
        /// <param name="commandManager">The command manager.</param>
        public DpoaeDiagnosticViewModel(UnitOfWorkFactory<IDpoaeDiagnosticTestInformationContext> testUnitOfWorkFactory, UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory, UnitOfWorkFactory<IResourceContext> resourceContextFactory, ICommandManager commandManager)
            : base(testUnitOfWorkFactory, applicationModelContextFactory, resourceContextFactory, commandManager)
        {
        }
        #endregion
    }
}
