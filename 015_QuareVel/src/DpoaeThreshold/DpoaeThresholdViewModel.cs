using System.IO;
using QuareVel.Automaton.Command;
using QuareVel.DataPersistence;
using QuareVel.DpoaeThreshold.PersistenceLayer;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.ResourceManager.PersistenceLayer;

namespace QuareVel.DpoaeThreshold
{
    /// <summary>
    /// Provides DPOAE threshold BASE data model.
    /// </summary>
    public class DpoaeThresholdViewModel : TestViewModel<DpoaeThresholdTestInformation, IDpoaeThresholdContext>
    {
        #region Constructors 
        /// <summary>
        /// Initializes a new instance of the <see cref="DpoaeThresholdViewModel" /> class.
        /// </summary>
        public DpoaeThresholdViewModel()
            : this(new UnitOfWorkFactory<IDpoaeThresholdContext>(DpoaeThresholdContext.Create),
                   new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                   new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create),
                   QuareVel.Automaton.Command.CommandManager.Instance)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DpoaeThresholdViewModel" /> class.
        /// </summary>
        /// <param name="testUnitOfWorkFactory">The test unit of work factory.</param>
        /// <param name="applicationModelContextFactory">The application model context factory.</param>
        /// <param name="resourceContextFactory">The resource context factory.</param>
        /// <param name="commandManager">The command manager.</param>
        public DpoaeThresholdViewModel(UnitOfWorkFactory<IDpoaeThresholdContext> testUnitOfWorkFactory, UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory, UnitOfWorkFactory<IResourceContext> resourceContextFactory, ICommandManager commandManager)
            : base(testUnitOfWorkFactory, applicationModelContextFactory, resourceContextFactory, commandManager)
        {
        }
        #endregion
    }
}
