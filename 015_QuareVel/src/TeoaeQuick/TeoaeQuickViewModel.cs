/*
 * Provides the view model for the TEOAE quick test by binding the generic TestViewModel to the
 * quick test record type and its context. The parameterless constructor creates default factories
 * for the test, application model and resource contexts, and uses the shared command manager
 * singleton. The second constructor passes whatever factories and command manager it receives
 * straight to the base.
 */
using System.Diagnostics.Contracts;

using QuareVel.Automaton;
using QuareVel.Automaton.Command;
using QuareVel.AudiologyTest;
using QuareVel.DataPersistence;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.ResourceManager;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.TeoaeQuick.PersistenceLayer;

namespace QuareVel.TeoaeQuick
{
    public class TeoaeQuickViewModel : TestViewModel<TeoaeQuickTestInformation, ITeoaeQuickContext>
    {
        public TeoaeQuickViewModel()
            : this(new UnitOfWorkFactory<ITeoaeQuickContext>(TeoaeQuickContext.Create),
                new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create),
                QuareVel.Automaton.Command.CommandManager.Instance)
        {
        }

        public TeoaeQuickViewModel(UnitOfWorkFactory<ITeoaeQuickContext> testUnitOfWorkFactory,
                                   UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory,
                                   UnitOfWorkFactory<IResourceContext> resourceContextFactory, ICommandManager commandManager)
            : base(testUnitOfWorkFactory, applicationModelContextFactory, resourceContextFactory, commandManager)
        {
        }
    }
}
