using QuareVel.DataExchange;
using QuareVel.DataExchange.PersistenceLayer;
using QuareVel.DataPersistence;
using QuareVel.Encryption;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Provides access to <see cref="PredefinedCommentAssociation"/>.
    /// </summary>
    public class PredefinedCommentAssociationManager
    {
        /// <summary>
        /// One logger is shared by all instances and writes to the patient-management log.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PatientManagement);

        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private readonly UnitOfWorkFactory<IDataExchangeContext> _dataExchangeContextFactory;

        /// <summary>
        /// Repository for <see cref="PredefinedCommentAssociation"/> objects.
        /// </summary>
        private Repository<IApplicationModelContext, PredefinedCommentAssociation> _predefinedCommentAssociationRepository;
        /// <summary>
        /// Repository for <see cref="PredefinedComment"/> objects.
        /// </summary>
        private Repository<IApplicationModelContext, PredefinedComment> _predefinedCommentRepository;
        /// <summary>
        /// Repository for <see cref="FreeTextComment"/> objects.
        /// </summary>
        private Repository<IApplicationModelContext, FreeTextComment> _freetextCommentRepository;
        /// <summary>
        /// Provider for integration of predefined comment badges.
        /// </summary>
        private DataExchangeTransmissionManager _dataExchangeTransmissionManager;

        /// <summary>
        /// Stays null until Context is set, so every method below needs Context to be set first.
        /// </summary>
        private UnitOfWork _context;

        /// <summary>
        /// Gets or sets the <see cref="UnitOfWork"/> used in the <see cref="PredefinedCommentAssociationManager"/>.
        /// </summary>
        public UnitOfWork Context
        {
            get
            {
                return _context;
            }
            // Setting a unit of work rebuilds all repositories and the transmission manager, so
            // they all share that one unit of work. If any step throws, the error is logged and
            // rethrown, and _context still holds the new value.
            set
            {
                try
                {
                    _context = value;

                    _context.Register(_applicationContextFactory);
                    _context.Register(_dataExchangeContextFactory);

                    _predefinedCommentAssociationRepository = new Repository<IApplicationModelContext, PredefinedCommentAssociation>(_context, ctx => ctx.PredefinedCommentAssociations);
                    _predefinedCommentRepository = new Repository<IApplicationModelContext, PredefinedComment>(_context, ctx => ctx.PredefinedComments);
                    _freetextCommentRepository = new Repository<IApplicationModelContext, FreeTextComment>(_context, ctx => ctx.FreeTextComments);

                    _dataExchangeTransmissionManager = new DataExchangeTransmissionManager(_dataExchangeContextFactory)
                    {
                        Context = _context
                    };
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex, "Failure while setting context for {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PredefinedCommentAssociationManager"/> class.
        /// </summary>
        public PredefinedCommentAssociationManager()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                   new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PredefinedCommentAssociationManager"/> class with foreign unit of work factories.
        /// </summary>
        /// <param name="applicationContextFactory">The application context factory which provides the unit of work.</param>
        /// <param name="dataExchangeContextFactory">The data exchange context factory which provides the unit of work.</param>
        /// <exception cref="ArgumentNullException"><paramref name="applicationContextFactory" /> and/or <paramref name="dataExchangeContextFactory" /> is <c>NULL</c> (Nothing in Visual Basic).</exception>
        public PredefinedCommentAssociationManager(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<IDataExchangeContext> dataExchangeContextFactory)
        {
            // The contracts reject null factories with ArgumentNullException.
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null);
            Contract.Requires<ArgumentNullException>(dataExchangeContextFactory != null);

            _applicationContextFactory = applicationContextFactory;
            _dataExchangeContextFactory = dataExchangeContextFactory;
        }

        /// <summary>
        /// Gets all predefined comments.
        /// </summary>
        /// <returns>Returns all predefined comments.</returns>
        public List<PredefinedComment> GetPredefinedComments()
        {
            return _predefinedCommentRepository.All().ToList();
        }

        /// <summary>
        /// Gets the new or modified predefined comment associations of a specific <paramref name="dataExchangePluginId"/>
        /// since the last export with this <see cref="IDataExchangePlugin"/>.
        /// </summary>
        /// <param name="dataExchangePluginId">The Id of the <see cref="IDataExchangePlugin"/> which should transmit the <see cref="PredefinedCommentAssociation"/> to another user.</param>
        /// <param name="referenceIds">The optional Ids of the referenced objects whose associations should be considered.</param>
        /// <returns>Returns the new or modified predefined comment associations of a specific <paramref name="dataExchangePluginId"/> since the last export with this <see cref="IDataExchangePlugin"/>.</returns>
        public IEnumerable<PredefinedCommentAssociation> GetChangedPredefinedCommentAssociations(Guid dataExchangePluginId, IEnumerable<Guid> referenceIds = null)
        {
            IEnumerable<PredefinedCommentAssociation> changedPredefinedCommentAssociations = new List<PredefinedCommentAssociation>();
            // An empty plugin Id returns an empty list without querying.
            if (dataExchangePluginId == Guid.Empty)
            {
                return changedPredefinedCommentAssociations;
            }

            // Lazy loading and proxy creation are turned off so that plain entities come back. The
            // finally block restores the caller's options, even when an exception is thrown.
            ObjectContextOptionsBackup optionsBackup = new ObjectContextOptionsBackup(_context.ContextOptions);
            try
            {
                _context.ContextOptions.LazyLoadingEnabled = false;
                _context.ContextOptions.ProxyCreationEnabled = false;

                Logger.Debug("Collecting changed predefined comment associations.");

                IEnumerable<Guid> skipExistingPredefinedCommentAssociationIdList = null;
                // Only a non-empty referenceIds narrows the exported-Id lookup. A null or empty
                // list passes null.
                if (referenceIds != null && referenceIds.Any())
                {
                    // The ReferenceId != null test guards the cast to Guid.
                    skipExistingPredefinedCommentAssociationIdList = _predefinedCommentAssociationRepository
                        .Query(pdca => pdca.ReferenceId != null && referenceIds.Contains((Guid)pdca.ReferenceId))
                        .Select(pdca => pdca.AssociationId);
                }

                IEnumerable<Guid> exportedEntityIdList = _dataExchangeTransmissionManager.GetExportedEntityIdList(dataExchangePluginId, PredefinedCommentAssociation.EntitySignature, DataExchangeType.Export, skipExistingPredefinedCommentAssociationIdList);

                IEnumerable<Guid> containingEntityIdList = null;
                // A non-null but empty referenceIds matches no association, so nothing is reported
                // as new.
                if (referenceIds != null)
                {
                    containingEntityIdList = _predefinedCommentAssociationRepository.Query(ft => referenceIds.Contains(ft.ReferenceId)).Select(ft => ft.AssociationId);
                }
                else
                {
                    containingEntityIdList = _predefinedCommentAssociationRepository.All().Select(ft => ft.AssociationId);
                }

                // Drops the Ids that were already exported. For example, contained {A, B, C} and
                // exported {B} give new {A, C}.
                List<Guid> newEntityIdList = containingEntityIdList.Except(exportedEntityIdList).ToList();

                //Now we have to collect the predefined comment association which were changed after the last export.
                Logger.Debug("Collecting modified predefined comments for export.");
                DateTime lastDataExchangeTimeStamp = _dataExchangeTransmissionManager.GetLastDataExchangeTimeStamp(dataExchangePluginId, PredefinedCommentAssociation.EntitySignature, DataExchangeType.Export);
                // Only already exported associations changed at or after the last export time are
                // picked up. They cannot overlap the new Ids.
                IEnumerable<Guid> modifiedPredefinedCommentAssociations = _predefinedCommentAssociationRepository.Query(pca => exportedEntityIdList.Contains(pca.AssociationId), null).Where(pca => pca.Modified >= lastDataExchangeTimeStamp).Select(pca => pca.AssociationId);

                // Counted before AddRange, which enumerates the query a second time.
                int modifiedEntityIdCount = modifiedPredefinedCommentAssociations.Count();
                // The placeholders are out of order on purpose: {3} is the modified count and {2}
                // is the new count.
                Logger.Info("Found {0} total records, {1} already exported records, {3} modifed records which will be exported again and {2} new records to export", containingEntityIdList.Count(), exportedEntityIdList.Count(), newEntityIdList.Count(), modifiedEntityIdCount);

                if (modifiedEntityIdCount > 0)
                {
                    // With B modified in the example above, the list becomes {A, C, B}.
                    newEntityIdList.AddRange(modifiedPredefinedCommentAssociations);
                }

                // If nothing is new or modified, the empty list from the start is returned.
                if (newEntityIdList.Any())
                {
                    changedPredefinedCommentAssociations = _predefinedCommentAssociationRepository.Query(pca => newEntityIdList.Contains(pca.AssociationId));
                }
            }
            finally
            {
                optionsBackup.Restore(_context.ContextOptions);
            }

            return changedPredefinedCommentAssociations;
        }

        /// <summary>
        /// Merges the given <paramref name="commentAssociations"/> into the data storage.
        /// </summary>
        /// <param name="commentAssociations">The <see cref="PredefinedCommentAssociation"/> to merge into the data storage.</param>
        /// <exception cref="ArgumentNullException"><paramref name="commentAssociations"/> is <c>NULL</c> (Nothing in Visual Basic).</exception>
        public void Merge(IEnumerable<PredefinedCommentAssociation> commentAssociations)
        {
            Contract.Requires<ArgumentNullException>(commentAssociations != null);

            foreach (PredefinedCommentAssociation commentAssociation in commentAssociations)
            {
                // Null entries are skipped.
                if (commentAssociation == null)
                {
                    continue;
                }

                // Only the fields listed below are taken from the import. The others keep the
                // defaults of a new instance.
                PredefinedCommentAssociation imported = commentAssociation;
                var associationToAdd = new PredefinedCommentAssociation
                {
                    AssociationId = imported.AssociationId,
                    PredefinedCommentId = imported.PredefinedCommentId,
                    ReferenceId = imported.ReferenceId,
                    CreationDate = imported.CreationDate,
                    UserAccountId = imported.UserAccountId,
                    Created = imported.Created
                };

                // An association that already exists with the same Id is left as it is. Imports
                // never update existing rows.
                if (_predefinedCommentAssociationRepository.Query(pca => pca.AssociationId == imported.AssociationId).FirstOrDefault() == null)
                {
                    // The link is only stored when the referenced stock comment exists locally.
                    if (_predefinedCommentRepository.Query(pc => pc.Id == associationToAdd.PredefinedCommentId).FirstOrDefault() != null)
                    {
                        _predefinedCommentAssociationRepository.Add(associationToAdd);
                    }
                    else if (imported.PredefinedComment != null && !string.IsNullOrEmpty(imported.PredefinedComment.BaseText))
                    {
                        // If the stock comment is missing but its text came with the import, the
                        // link is kept as a free-text comment instead.
                        var transformedComment = new FreeTextComment
                        {
                            UserAccountId = associationToAdd.UserAccountId,
                            ReferenceId = associationToAdd.ReferenceId,
                            CreationDate = associationToAdd.CreationDate,
                            Text = imported.PredefinedComment.BaseText,
                            Created = associationToAdd.Created
                        };

                        // The Id is derived from reference, user, creation time and text.
                        // Re-importing the same data therefore gives the same Guid, and the check
                        // below keeps it from being added twice. An MD5 digest is 128 bits, the
                        // same size as a Guid. new Guid throws FormatException if the hash string
                        // is not in a format it can parse.
                        string hash = MD5Engine.GetMD5Hash(String.Format("{0}{1}{2}{3}", transformedComment.ReferenceId, transformedComment.UserAccountId, transformedComment.Created, transformedComment.Text));
                        transformedComment.Id = new Guid(hash);

                        if (_freetextCommentRepository.Query(ft => ft.Id == transformedComment.Id).FirstOrDefault() == null)
                        {
                            _freetextCommentRepository.Add(transformedComment);
                        }
                    }
                    else
                    {
                        // Without a local stock comment or an imported text there is nothing to
                        // store, so the entry is only logged.
                        Logger.Error("Skipped integration of predefined comment assocation with ID {0} which references predefined comment {1}. The predefined comment doesn't exists in the local system and the import data doesn't contain a text value for the predefined comment.", associationToAdd.Id, associationToAdd.PredefinedCommentId);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the given <paramref name="predefinedCommentAssociations" />.
        /// </summary>
        /// <param name="predefinedCommentAssociations">The predefined comment association to delete.</param>
        /// <exception cref="ArgumentNullException"><paramref name="predefinedCommentAssociations" /> is <c>NULL</c> (Nothing in Visual Basic).</exception>
        public void Delete(IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociations)
        {
            Contract.Requires<ArgumentNullException>(predefinedCommentAssociations != null);

            // Null entries are skipped.
            foreach (PredefinedCommentAssociation predefinedCommentAssociation in predefinedCommentAssociations)
            {
                if (predefinedCommentAssociation != null)
                {
                    Guid associationId = predefinedCommentAssociation.AssociationId;
                    // Matched by AssociationId, not Id. The local entity is looked up and deleted,
                    // and entries with no local match are skipped silently.
                    PredefinedCommentAssociation predefinedCommentAssociationOfGlobalContext = _predefinedCommentAssociationRepository.Query(pdca => pdca.AssociationId == associationId).FirstOrDefault();
                    if (predefinedCommentAssociationOfGlobalContext != null)
                    {
                        _predefinedCommentAssociationRepository.Delete(predefinedCommentAssociationOfGlobalContext);
                    }
                }
            }
        }
    }
}
