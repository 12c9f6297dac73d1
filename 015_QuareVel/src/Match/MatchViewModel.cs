namespace QuareVel.Match
{
    using PatientManagement.ViewModel;
    using PersistenceLayer;
    using DataPersistence;
    using QuareVel.PersistenceLayer;
    using ResourceManager.PersistenceLayer;
    using Automaton.Command;

    /// <summary>
    /// Match the image view model
    /// </summary>
    public class MatchViewModel : TestViewModel<MatchTestInformation, IMatchContext>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MatchViewModel"/> class.
        /// </summary>
        public MatchViewModel()
            : this(
                new UnitOfWorkFactory<IMatchContext>(MatchContext.Create),
                new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create),
                QuareVel.Automaton.Command.CommandManager.Instance)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MatchViewModel"/> class.
        /// </summary>
        /// <param name="testUnitOfWorkFactory">The unit of work factory.</param>
        /// <param name="applicationModelContextFactory">the application model context factory</param>
        /// <param name="resourceContextFactory">the resource context factory</param>
        /// <param name="commandManager">The command manager.</param>
        public MatchViewModel(
            UnitOfWorkFactory<IMatchContext> testUnitOfWorkFactory,
            UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory,
            UnitOfWorkFactory<IResourceContext> resourceContextFactory,
            ICommandManager commandManager)
            : base(testUnitOfWorkFactory, applicationModelContextFactory, resourceContextFactory, commandManager)
        {
        }
    }
}
