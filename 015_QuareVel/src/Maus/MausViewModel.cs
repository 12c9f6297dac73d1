namespace QuareVel.Maus
{
    using QuareVel.Automaton.Command;
    using QuareVel.DataPersistence;
    using QuareVel.Maus.PersistenceLayer;
    using QuareVel.PatientManagement.ViewModel;
    using QuareVel.PersistenceLayer;
    using QuareVel.ResourceManager.PersistenceLayer;

    /// <summary>
    /// Maus view model.
    /// </summary>
    public class MausViewModel : TestViewModel<MausTestInformation, IMausTestInformationContext>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MausViewModel"/> class.
        /// </summary>
        public MausViewModel()
            : this(
            new UnitOfWorkFactory<IMausTestInformationContext>(MausTestInformationContext.Create), 
            new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), 
            new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create), 
            QuareVel.Automaton.Command.CommandManager.Instance)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MausViewModel"/> class.
        /// </summary>
        /// <param name="testUnitOfWorkFactory">Test unit of work factory.</param>
        /// <param name="applicationModelContextFactory">Application model context factory.</param>
        /// <param name="resourceContextFactory">Resource context factory.</param>
        /// <param name="commandManager">Command manager.</param>
        public MausViewModel(
            UnitOfWorkFactory<IMausTestInformationContext> testUnitOfWorkFactory, 
            UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory,
            UnitOfWorkFactory<IResourceContext> resourceContextFactory,
            ICommandManager commandManager)
            : base(testUnitOfWorkFactory, applicationModelContextFactory, resourceContextFactory, commandManager)
        {
        }
    }
}
