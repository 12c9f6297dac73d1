/*
 * Provides the VEMP test information database adapter and VempTestManager, which reads, deletes,
 * refreshes and reassigns VEMP test records. The manager holds three context factories and, once a
 * unit of work is assigned through Context, registers them on it and builds the test and marker
 * repositories and the comment relation manager on top of it. Context must therefore be set before
 * other members are used, since those objects are null until then. Deletion by audiology test
 * removes comments, then peak markers, then the test record itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Xml.Serialization;
using QuareVel.AudiologyTest;
using QuareVel.DataPersistence;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.DatabaseManagement;
using QuareVel.PatientManagement;
using QuareVel.Logging;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.Vemp.PersistenceLayer;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.Infrastructure;

namespace QuareVel.Vemp
{
    public class VempTestInformationAdapater : AdapterBase<VempTestInformation>
    {
        /// <summary>
        /// Hands the database scope straight to the base adapter.
        /// </summary>
        public VempTestInformationAdapater(DBScope scope) : base(scope)
        {
        }
    }

    public class VempTestManager : IModel, IEntityMaintenanceModel<VempTestInformation>, IProvideDataSource<VempTestInformation>
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        /// <summary>
        /// Factories for the VEMP, application and resource contexts; each is registered on every
        /// unit of work assigned to Context.
        /// </summary>
        private readonly UnitOfWorkFactory<IVempTestInformationContext> _vempContextFactory;
        private readonly UnitOfWorkFactory<QuareVel.PersistenceLayer.IApplicationModelContext> _applicationContextFactory;
        private readonly UnitOfWorkFactory<IResourceContext> _resourceContext;

        private Repository<IVempTestInformationContext, VempTestInformation> _vempInformationRepository;
        private Repository<IVempTestInformationContext, VempPeakMarker> _vempPeakMarkerRepository;
        private CommentRelationManager _commentRelationManager;

        /// <summary>
        /// Null until Context is set; Save and the repository-based methods depend on it.
        /// </summary>
        private UnitOfWork _context;

        public UnitOfWork Context
        {
            get
            {
                return _context;
            }
            // The field is assigned before registration, so if a Register call throws, Context
            // holds the new value while the repositories still belong to the previous one; a null
            // value fails at the first Register and is logged and rethrown.
            set
            {
                try
                {
                    // Set new context.
                    _context = value;

                    _context.Register(_vempContextFactory);
                    _context.Register(_applicationContextFactory);
                    _context.Register(_resourceContext);

                    // Create repositories.
                    _vempInformationRepository = new Repository<IVempTestInformationContext, VempTestInformation>(_context);
                    _vempPeakMarkerRepository = new Repository<IVempTestInformationContext, VempPeakMarker>(_context);
                    // The comment manager is bound to the same unit of work as the repositories.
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

        /// <summary>
        /// Initializes a new instance of the <see cref="VempTestManager"/> class.
        /// </summary>
        public VempTestManager()
            : this(new UnitOfWorkFactory<IVempTestInformationContext>(VempTestInformationContext.Create),
                   new UnitOfWorkFactory<QuareVel.PersistenceLayer.IApplicationModelContext>(QuareVel.PersistenceLayer.ApplicationModelContext.Create),
                   new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VempTestManager"/> class.
        /// </summary>
        /// <param name="vempContextFactory">The VEMP context factory.</param>
        /// <param name="applicationContextFactory">The application context factory.</param>
        /// <param name="resourceContextFactory">The resource context factory.</param>
        public VempTestManager(UnitOfWorkFactory<IVempTestInformationContext> vempContextFactory,
            UnitOfWorkFactory<QuareVel.PersistenceLayer.IApplicationModelContext> applicationContextFactory,
            UnitOfWorkFactory<IResourceContext> resourceContextFactory)
        {
            // A null factory fails here with ArgumentNullException.
            Contract.Requires<ArgumentNullException>(vempContextFactory != null, "vempContextFactory != null");
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null, "applicationContextFactory != null");
            Contract.Requires<ArgumentNullException>(resourceContextFactory != null, "resourceContextFactory != null");

            _vempContextFactory = vempContextFactory;
            _applicationContextFactory = applicationContextFactory;
            _resourceContext = resourceContextFactory;
        }

        public event EventHandler<ModelChangedEventArgs> Changed;

        public void Refresh()
        {
        }

        /// <summary>
        /// Saves through the unit of work assigned via Context; before that is set, this throws
        /// NullReferenceException.
        /// </summary>
        public void Save()
        {
            _context.Save();
        }

        public void Delete(VempTestInformation entity)
        {
            _vempInformationRepository.Delete(entity);
        }

        /// <summary>
        /// Deletes one entity at a time through the single-entity overload.
        /// </summary>
        public void Delete(IEnumerable<VempTestInformation> entities)
        {
            foreach (var vti in entities)
            {
                Delete(vti);
            }
        }

        /// <summary>
        /// Refreshes the test first, then each non-null peak marker; a null or empty marker
        /// collection leaves only the test refreshed.
        /// </summary>
        public void Refresh(VempTestInformation entity)
        {
            _vempInformationRepository.Refresh(entity);

            if (entity.VempPeakMarkers != null
                && entity.VempPeakMarkers.Any())
            {
                foreach (var p in entity.VempPeakMarkers)
                {
                    if (p != null)
                    {
                        _vempPeakMarkerRepository.Refresh(p);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as Refresh, but the marker collection is enumerated without a check, so it
        /// must not be null here.
        /// </summary>
        public void RevertEntityChanges(VempTestInformation entity)
        {
            _vempInformationRepository.Refresh(entity);
            foreach (var p in entity.VempPeakMarkers)
            {
                if (p != null)
                {
                    _vempPeakMarkerRepository.Refresh(p);
                }
            }
        }

        public void Get(out ObservableCollection<VempTestInformation> testInformation)
        {
            testInformation = _vempInformationRepository.All();
        }

        /// <summary>
        /// Loads every test and filters in memory by AudiologyTestId; returns the first match, or
        /// null when none matches.
        /// </summary>
        public void Get(Guid id, out VempTestInformation testInformation)
        {
            testInformation = _vempInformationRepository.All().FirstOrDefault(t => t.AudiologyTestId == id);
        }

        public void Delete(Guid audiologyTestInformationId)
        {
            // An empty id is treated as no test and nothing is deleted.
            if (audiologyTestInformationId == Guid.Empty)
            {
                return;
            }

            try
            {
                // An audiology test may have several VEMP records; each is removed with its own
                // comments and markers.
                var vempInformations = _vempInformationRepository.Query(vti => vti.AudiologyTestId == audiologyTestInformationId);
                foreach (var vempInformation in vempInformations)
                {
                    var tempVempTestId = vempInformation.Id;

                    // First remove comments
                    _commentRelationManager.DeleteComments(tempVempTestId);

                    // Second: remove associated vemp peak markers
                    var markers = _vempPeakMarkerRepository.Query(vpm => vpm.ReferenceId == tempVempTestId);
                    // Markers are found by ReferenceId equal to the test's Id and deleted one by
                    // one before the test record.
                    foreach (var m in markers)
                    {
                        _vempPeakMarkerRepository.Delete(m);
                    }

                    // Third. remove VEMP test information object.
                    _vempInformationRepository.Delete(vempInformation);
                }
            }
            catch (System.Exception e)
            {
                // Logs with the audiology test id and rethrows the original exception.
                Logger.Error(e, "Failure while deleting VEMP test with reference ID {0} (AudiologyTest).", audiologyTestInformationId);
                throw;
            }
        }

        public void ReassignTest(Guid newPatientId, Guid audiologyTestInformationId)
        {
            // Either id being empty makes this a no-op.
            if (audiologyTestInformationId == Guid.Empty
                || newPatientId == Guid.Empty)
            {
                return;
            }

            try
            {
                var vempInformations = _vempInformationRepository.Query(vti => vti.AudiologyTestId == audiologyTestInformationId);
                foreach (var test in vempInformations)
                {
                    // Only the loaded entities change; nothing here calls Save.
                    test.PatientId = newPatientId;
                }
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while reassigning VEMP test with reference ID {0} (AudiologyTest).", audiologyTestInformationId);
                throw;
            }
        }
    }
}
