/*
 * Supplies the Magic audio test's view model by closing the generic TestViewModel over
 * MagicAudioTestInformation and its entity context. All behaviour comes from the base class.
 */
using QuareVel.Automaton.Command;
using QuareVel.DataPersistence;
using QuareVel.Magic.Screen;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.PersistenceLayer;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.Magic.Audio.PersistenceLayer;

namespace QuareVel.Magic.Audio
{
    public class MagicAudioViewModel : TestViewModel<MagicAudioTestInformation, IMagicAudioContext>
    {
        /// <summary>
        /// Default wiring creates factories for the Magic audio, application model and resource
        /// contexts and uses the shared command manager. The second constructor takes these
        /// dependencies from the caller.
        /// </summary>
        public MagicAudioViewModel()
            : this(new UnitOfWorkFactory<IMagicAudioContext>(MagicAudioContext.Create), new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create), QuareVel.Automaton.Command.CommandManager.Instance)
        {
        }

        public MagicAudioViewModel(UnitOfWorkFactory<IMagicAudioContext> testUnitOfWorkFactory, UnitOfWorkFactory<IApplicationModelContext> applicationModelContextFactory, UnitOfWorkFactory<IResourceContext> resourceContextFactory, ICommandManager commandManager) : base(testUnitOfWorkFactory, applicationModelContextFactory, resourceContextFactory, commandManager)
        {
        }
    }
}
