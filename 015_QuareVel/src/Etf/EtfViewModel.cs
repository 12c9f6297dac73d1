/*
 * Supplies the ETF test's view model by closing the generic TestViewModel over EtfTestInformation
 * and the ETF entity context. All behaviour comes from the base class.
 */
using QuareVel.Automaton.Command;
using QuareVel.DataPersistence;
using QuareVel.Etf.PersistenceLayer;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.ResourceManager.PersistenceLayer;

namespace QuareVel.Etf
{
    public class EtfViewModel : TestViewModel<EtfTestInformation, IEtfContext>
    {
        /// <summary>
        /// Default wiring creates factories for the ETF, application model and resource contexts
        /// and uses the shared command manager. The second constructor accepts these dependencies
        /// from the caller instead.
        /// </summary>
        public EtfViewModel()
            : this(new UnitOfWorkFactory<IEtfContext>(EtfContext.Create), new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create), QuareVel.Automaton.Command.CommandManager.Instance)
        {
        }

        public EtfViewModel(UnitOfWorkFactory<IEtfContext> testUnitOfWorkFactory, UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory, UnitOfWorkFactory<IResourceContext> resourceContextFactory, ICommandManager commandManager) : base(testUnitOfWorkFactory, applicationModelContextFactory, resourceContextFactory, commandManager)
        {
        }
    }
}
