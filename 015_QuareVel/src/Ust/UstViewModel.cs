/*
 * Provides the UST view model, a TestViewModel over UstTestInformation. Its parameterless
 * constructor builds the three unit-of-work factories from their Create methods, takes the
 * CommandManager instance, and chains to the constructor that accepts these dependencies. Neither
 * constructor does anything beyond handing them to the base class.
 */
using QuareVel.Automaton.Command;
using QuareVel.DataPersistence;
using QuareVel.PatientManagement.ViewModel;

using QuareVel.PersistenceLayer;
using QuareVel.UST.PersistenceLayer;
using QuareVel.DataExchange.Map;
using QuareVel.Ust;
using QuareVel.ResourceManager.PersistenceLayer;

namespace QuareVel.UST
{
    public class UstViewModel : TestViewModel<UstTestInformation, IUstTestInformationContext>
    {
        #region Constructor
        public UstViewModel()
            : this(new UnitOfWorkFactory<IUstTestInformationContext>(UstTestInformationContext.Create), new UnitOfWorkFactory<IApplicationModelContext> (ApplicationModelContext.Create), new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create), QuareVel.Automaton.Command.CommandManager.Instance)
        {
        }

        /// <summary>
        /// Accepts the factories and the command manager so callers can supply their own, and
        /// passes all of them straight to the base constructor.
        /// </summary>
        public UstViewModel(UnitOfWorkFactory<IUstTestInformationContext> testUnitOfWorkFactory,
            UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory,
			UnitOfWorkFactory<IResourceContext>  resourceContextFactory,
			ICommandManager commandManager)
			: base(testUnitOfWorkFactory, applicationModelContextFactory, resourceContextFactory, commandManager)
        {
        }
        #endregion
    }
}
