/*
 * Maintains ABR quick test records and their Jewett markers for the model/view/controller layer. A
 * caller first assigns Context, which registers the three unit-of-work factories on the shared
 * UnitOfWork and builds two repositories and a CommentRelationManager over it. The data members
 * work through those fields, so they cannot be used before that assignment. Reads come from the
 * information repository. Refreshes cascade from a test to its markers, and deleting by audiology
 * test ID also cascades to its comments. Save commits whatever the shared context has pending.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.AbrQuick.PersistenceLayer;
using QuareVel.DataPersistence;
using QuareVel.Infrastructure;
using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.AbrQuick
{
    public class AbrQuickTestManager
        :
            IModel, IEntityMaintenanceModel<AbrQuickTestInformation>, IProvideDataSource<AbrQuickTestInformation>
    {
        /// <summary>
        /// Shared by all instances; failures in Context assignment, Delete(Guid) and ReassignTest
        /// are logged here and then rethrown.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        /// <summary>
        /// The factories are only registered on the UnitOfWork when Context is assigned; the
        /// application and resource factories are also handed to CommentRelationManager.
        /// </summary>
        private readonly UnitOfWorkFactory<IAbrQuickTestInformationContext> _abrQuickContextFactory;
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private readonly UnitOfWorkFactory<IResourceContext> _resourceContext;

        /// <summary>
        /// Null until Context is set, and rebuilt on each assignment so that it wraps the current
        /// UnitOfWork.
        /// </summary>
        private Repository<IAbrQuickTestInformationContext, AbrQuickTestInformation> _abrQuickInformationRepository;

        private Repository<IAbrQuickTestInformationContext, AbrQuickJewettMarker> _abrQuickJewettMarkerRepository;

        private CommentRelationManager _commentRelationManager;
        private UnitOfWork _context;

        /// <summary>
        /// Default wiring, where each factory builds its concrete context through that context's
        /// static Create method.
        /// </summary>
        public AbrQuickTestManager()
            : this(
                new UnitOfWorkFactory<IAbrQuickTestInformationContext>(
                    AbrQuickTestInformationContext.Create),
                new UnitOfWorkFactory<IApplicationModelContext>(
                    ApplicationModelContext.Create), new UnitOfWorkFactory<IResourceContext>(
                    ResourceContext.Create))
        { }

        /// <summary>
        /// Contract checks reject a null factory with ArgumentNullException; nothing is registered
        /// until Context is assigned.
        /// </summary>
        public AbrQuickTestManager(UnitOfWorkFactory<IAbrQuickTestInformationContext> abrQuickContextFactory,
            UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
            UnitOfWorkFactory<IResourceContext> resourceContextFactory)
        {
            Contract.Requires<ArgumentNullException>(abrQuickContextFactory != null,
                "abrQuickContextFactory != null");
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null,
                "applicationContextFactory != null");
            Contract.Requires<ArgumentNullException>(resourceContextFactory != null, "resourceContextFactory != null");

            _abrQuickContextFactory = abrQuickContextFactory;
            _applicationContextFactory = applicationContextFactory;
            _resourceContext = resourceContextFactory;
        }

        public UnitOfWork Context
        {
            get { return _context; }
            // Assigning a new UnitOfWork re-registers all three factories and replaces both
            // repositories and the comment manager, so later calls work against the new context.
            // If any step throws, the error is logged with this type's full name and rethrown;
            // _context already holds the new value at that point.
            set
            {
                try
                {
                    _context = value;
                    _context.Register(_abrQuickContextFactory);
                    _context.Register(_applicationContextFactory);
                    _context.Register(_resourceContext);
                    _abrQuickInformationRepository = new Repository<IAbrQuickTestInformationContext, AbrQuickTestInformation>(_context);
                    _abrQuickJewettMarkerRepository = new Repository<IAbrQuickTestInformationContext, AbrQuickJewettMarker>(_context);
                    // The comment manager receives the same context, so comment deletions in
                    // Delete(Guid) join the same unit of work as the record deletions.
                    _commentRelationManager = new CommentRelationManager(_applicationContextFactory, _resourceContext)
                    {
                        Context = _context
                    };
                }
                catch (System.Exception e)
                {
                    Logger.Error(e, "Failure while setting context for plugin {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        #region IModel members

        public event EventHandler<ModelChangedEventArgs> Changed;

        #endregion IModel members

        #region IEntityMaintenanceModel members

        /// <summary>
        /// Does nothing; Refresh(entity) reloads a specific record.
        /// </summary>
        public void Refresh()
        { }

        /// <summary>
        /// Commits everything pending on the shared UnitOfWork, including PatientId changes made by
        /// ReassignTest.
        /// </summary>
        public void Save()
        {
            _context.Save();
        }

        /// <summary>
        /// Removes only the test information record; unlike Delete(Guid), it leaves its markers and
        /// comments alone.
        /// </summary>
        public void Delete(AbrQuickTestInformation entity)
        {
            _abrQuickInformationRepository.Delete(entity);
        }

        /// <summary>
        /// Deletes each item in turn through Delete(entity); a null sequence throws when the
        /// foreach starts.
        /// </summary>
        public void Delete(System.Collections.Generic.IEnumerable<AbrQuickTestInformation> entities)
        {
            foreach (var entity in entities)
            {
                Delete(entity);
            }
        }

        /// <summary>
        /// Reloads the record, then each non-null marker it holds; an entity whose marker
        /// collection is null or empty is refreshed on its own.
        /// </summary>
        public void Refresh(AbrQuickTestInformation entity)
        {
            _abrQuickInformationRepository.Refresh(entity);

            if (entity.AbrQuickJewettMarkers != null
                && entity.AbrQuickJewettMarkers.Any())
            {
                foreach (var marker in entity.AbrQuickJewettMarkers)
                {
                    if (marker == null)
                    {
                        continue;
                    }

                    _abrQuickJewettMarkerRepository.Refresh(marker);
                }
            }
        }

        /// <summary>
        /// Reloads the record and then each non-null marker, in the same order as Refresh(entity).
        /// </summary>
        public void RevertEntityChanges(AbrQuickTestInformation entity)
        {
            _abrQuickInformationRepository.Refresh(entity);

            foreach (var marker in entity.AbrQuickJewettMarkers)
            {
                if (marker == null)
                {
                    continue;
                }

                _abrQuickJewettMarkerRepository.Refresh(marker);
            }
        }

        #endregion IEntityMaintenanceModel members

        #region IProvideDataSource members

        /// <summary>
        /// Returns the full set from the repository's All().
        /// </summary>
        public void Get(out ObservableCollection<AbrQuickTestInformation> testInformation)
        {
            testInformation = _abrQuickInformationRepository.All();
        }

        /// <summary>
        /// Loads all records and picks the first one whose AudiologyTestId matches; testInformation
        /// is null when none does.
        /// </summary>
        public void Get(Guid id, out AbrQuickTestInformation testInformation)
        {
            testInformation =
                _abrQuickInformationRepository.All()
                    .FirstOrDefault(t => t.AudiologyTestId == id);
        }

        #endregion IProvideDataSource members

        #region Public methods

        /// <summary>
        /// Removes every ABR quick record linked to an audiology test, together with its comments
        /// and Jewett markers. Guid.Empty makes the call a no-op. Several records can share one
        /// AudiologyTestId, and each of them is handled. Any exception is logged with the ID and
        /// rethrown.
        /// </summary>
        public void Delete(Guid audiologyTestInformationId)
        {
            if (audiologyTestInformationId == Guid.Empty)
            {
                return;
            }

            try
            {
                var testInformation =
                    _abrQuickInformationRepository.Query(aqt => aqt.AudiologyTestId == audiologyTestInformationId);
                foreach (var abrQuickTestInformation in testInformation)
                {
                    var abrQuickTestId = abrQuickTestInformation.Id;

                    // Comments are keyed by the quick test's own Id, not by the audiology test ID.
                    _commentRelationManager.DeleteComments(abrQuickTestId);

                    // Markers point to their test through ReferenceId, so they are collected and
                    // removed before the parent record.
                    var jewettMarkers =
                        _abrQuickJewettMarkerRepository.Query(ajm => ajm.ReferenceId == abrQuickTestId);

                    foreach (var jewettMarker in jewettMarkers)
                    {
                        _abrQuickJewettMarkerRepository.Delete(jewettMarker);
                    }

                    _abrQuickInformationRepository.Delete(abrQuickTestInformation);
                }
            }
            catch (System.Exception e)
            {
                Logger.Error(e,
                    "Failure while deleting ABR test with reference ID {0} (AudiologyTest).",
                    audiologyTestInformationId);
                throw;
            }
        }

        /// <summary>
        /// Moves every record of an audiology test to another patient by setting PatientId; if
        /// either ID is Guid.Empty, nothing happens. The change stays in memory until Save commits
        /// the context. Failures are logged and rethrown.
        /// </summary>
        public void ReassignTest(Guid newPatientId, Guid audiologyTestInformationId)
        {
            if (audiologyTestInformationId == Guid.Empty
                || newPatientId == Guid.Empty)
            {
                return;
            }

            try
            {
                var testInformation =
                    _abrQuickInformationRepository.Query(aqt => aqt.AudiologyTestId == audiologyTestInformationId);
                foreach (var abrQuickTestInformation in testInformation)
                {
                    abrQuickTestInformation.PatientId = newPatientId;
                }
            }
            catch (System.Exception e)
            {
                Logger.Error(e,
                    "Failure while reassigning ABR test with reference ID {0} (AudiologyTest).",
                    audiologyTestInformationId);
                throw;
            }
        }

        #endregion Public methods
    }
}
