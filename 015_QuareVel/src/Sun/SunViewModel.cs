/*
 * View model for Sun tests, with all behaviour in the generic TestViewModel base typed to
 * SunTestInformation and its persistence context.
 */
namespace QuareVel.Sun
{
    #region Using Directives

    using QuareVel.Automaton.Command;
    using QuareVel.DataPersistence;
    using QuareVel.PatientManagement.ViewModel;
    using QuareVel.PersistenceLayer;
    using QuareVel.ResourceManager.PersistenceLayer;
    using QuareVel.Sun.PersistenceLayer;

    #endregion Using Directives

    public class SunViewModel : TestViewModel<SunTestInformation, ISunTestInformationContext>
    {

        #region Constructors

        /// <summary>
        /// Default wiring: each factory wraps a context's static Create method, and commands go to
        /// the shared command manager instance.
        /// </summary>
        public SunViewModel()
            : this(new UnitOfWorkFactory<ISunTestInformationContext>(SunTestInformationContext.Create),
                   new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                   new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create),
                   QuareVel.Automaton.Command.CommandManager.Instance)
        {
        }

        /// <summary>
        /// Lets callers pass their own factories and command manager, all forwarded unchanged to
        /// the base.
        /// </summary>
        public SunViewModel(UnitOfWorkFactory<ISunTestInformationContext> testUnitOfWorkFactory,
                                 UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory,
                                 UnitOfWorkFactory<IResourceContext> resourceContextFactory,
                                 ICommandManager commandManager)
            : base(testUnitOfWorkFactory, applicationModelContextFactory, resourceContextFactory, commandManager)
        {
        }

        #endregion Constructors
    }
}
