/*
 * Offers the shared test view model for BASD tests, with default contexts and the global command
 * manager.
 */
using QuareVel.Automaton.Command;
using QuareVel.Basd.PersistenceLayer;
using QuareVel.DataPersistence;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.ResourceManager.PersistenceLayer;

namespace QuareVel.Basd
{
	public class BasdViewModel: TestViewModel<BasdTestInformation, IBasdContext>
	{
		#region Constructors

		/// <summary>
		/// The parameterless constructor wires default factories, while the other accepts injected
		/// factories and a command manager.
		/// </summary>
		public BasdViewModel()
            : this(new UnitOfWorkFactory<IBasdContext>(BasdContext.Create), new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), 
                new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create), QuareVel.Automaton.Command.CommandManager.Instance)
		{}

        public BasdViewModel(UnitOfWorkFactory<IBasdContext> testUnitOfWorkFactory, 
            UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory, UnitOfWorkFactory<IResourceContext> resourceContextFactory, ICommandManager commandManager)
            : base(testUnitOfWorkFactory, applicationModelContextFactory, resourceContextFactory, commandManager)
        {}
		#endregion
	}
}
