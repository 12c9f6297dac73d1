using System.Diagnostics.Contracts;

using QuareVel.Automaton.Command;
using QuareVel.AudiologyTest;
using QuareVel.DataPersistence;
using QuareVel.Logging;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.ResourceManager;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.Tymp.PersistenceLayer;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.Tymp
{
	/// <summary>
    /// Implements tympanometry viewmodel functionality
	/// </summary>
    public class TympViewModel : TestViewModel<TympTestInformation, ITympContext>
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="TympViewModel"/> class.
        /// </summary>
		public TympViewModel ()
            : this (
                testUnitOfWorkFactory: new UnitOfWorkFactory<ITympContext> (TympContext.Create),
                applicationModelContextFactory: new UnitOfWorkFactory<IApplicationModelContext> (ApplicationModelContext.Create),
                resourceContextFactory: new UnitOfWorkFactory<IResourceContext> (ResourceContext.Create),
                commandManager: QuareVel.Automaton.Command.CommandManager.Instance)
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="TympViewModel"/> class.
        /// </summary>
        /// <param name="testUnitOfWorkFactory">The test unit of work factory.</param>
        /// <param name="applicationModelContextFactory">The application model context factory.</param>
        /// <param name="resourceContextFactory">The resource context factory.</param>
        /// <param name="commandManager">The command manager.</param>
        public TympViewModel (
            UnitOfWorkFactory<ITympContext> testUnitOfWorkFactory,
			UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory,
			UnitOfWorkFactory<IResourceContext> resourceContextFactory,
			ICommandManager commandManager)
            : base (
                testUnitOfWorkFactory: testUnitOfWorkFactory,
                applicationModelContextFactory: applicationModelContextFactory,
                resourceContextFactory: resourceContextFactory,
				commandManager: commandManager)
		{
		}
	}
}
