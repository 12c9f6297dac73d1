/*
 * Binds the MAGIC screen test entity and its context to the generic test view model, and supplies
 * the database adapter used to fetch those entities. TestInformationAdapter wraps a DBScope for
 * MagicScreenTestInformation and adds nothing beyond its base constructor. The view model itself
 * adds no behavior; all work happens in TestViewModel with the factories it is given.
 */
using System.Linq.Expressions;
using QuareVel.Automaton.Command;
using QuareVel.DataPersistence;
using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.Magic.Screen.PersistenceLayer;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.Type1077.DataExchange;

namespace QuareVel.Magic.Screen
{
    #region MAGIC screen view model

    /// <summary>
    /// The MAGIC screen view model, derived from the test view model
    /// </summary>
    public class MagicScreenViewModel : TestViewModel<MagicScreenTestInformation, IMagicScreenContext>
    {
        /// <summary>
        /// Builds default factories from each context's Create method and takes the shared command
        /// manager, then hands all four to the injecting constructor.
        /// </summary>
        public MagicScreenViewModel()
            : this(
                new UnitOfWorkFactory<IMagicScreenContext>(MagicScreenContext.Create),
                new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create),
                QuareVel.Automaton.Command.CommandManager.Instance)
        {
        }

        /// <summary>
        /// Only forwards its arguments to the base, so callers can supply their own factories and
        /// command manager.
        /// </summary>
        public MagicScreenViewModel(
            UnitOfWorkFactory<IMagicScreenContext> testUnitOfWorkFactory,
            UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory,
            UnitOfWorkFactory<IResourceContext> resourceContextFactory,
            ICommandManager commandManager)
            : base(testUnitOfWorkFactory, applicationModelContextFactory, resourceContextFactory, commandManager)
        {
        }
    }
    #endregion

    // Adapter pattern provides link between "Binding" within Client and a "Model" i.e. the underlying database
    public class TestInformationAdapter : AdapterBase<MagicScreenTestInformation>
    {
        //--------------------------------------------------------------------------
        #region Constructor
        //--------------------------------------------------------------------------

        public TestInformationAdapter(DBScope scope)
            : base(scope)
        {
        }

        #endregion
    }
}
