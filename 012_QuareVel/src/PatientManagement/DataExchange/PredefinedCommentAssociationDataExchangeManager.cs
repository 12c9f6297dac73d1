namespace QuareVel.PatientManagement.DataExchange
{
    using System;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using QuareVel.DataExchange;
    using QuareVel.DataExchange.ResultSet;
    using DataPersistence;
    using Events;
    using Logging;
    using PersistenceLayer;
    using SystemConfiguration;

    /// <summary>
    /// Represents a type which handles the import process of <c>PredefinedCommentAssociation</c> entities.<br/>
    /// </summary>
    /// <seealso cref="QuareVel.DataExchange.IImportNativeEntities{PredefinedCommentAssociation}"/>
    internal class PredefinedCommentAssociationDataExchangeManager : IImportNativeEntities<PredefinedCommentAssociation>
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private Repository<IApplicationModelContext, PredefinedCommentAssociation> _predefinedCommentAssocRepository;
        private Repository<IApplicationModelContext, PredefinedComment> _predefinedCommentRepository;
        private FreeTextCommentDataExchangeManager _freeTextCommentDataExchangeManager;
        private UnitOfWork _context;

        /// <summary>
        /// Gets or sets the persistence context for <see cref="QuareVel.DataExchange.ResultSet.DataExchangeResultSet"/> entities.
        /// </summary>
        /// <remarks>
        /// The context also holds initialized repositories for access to the patient database entities.
        /// </remarks>
        /// <value>
        /// A reference to an initialized <c>IApplicationModelContext</c>.
        /// </value>
        public UnitOfWork Context
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._context;
            }

            set
            {
                try
                {
                    this._context = value;
                    // The factory is registered before the repositories are created on this unit
                    // of work.
                    this._context.Register(this._applicationContextFactory);
                    this._predefinedCommentAssocRepository =
                        new Repository<IApplicationModelContext, PredefinedCommentAssociation>(this._context);
                    this._predefinedCommentRepository =
                        new Repository<IApplicationModelContext, PredefinedComment>(this._context);
                    // A new free-text manager is created per context. It is never given this
                    // Context, so its handling of storage is decided by its own code.
                    this._freeTextCommentDataExchangeManager = new FreeTextCommentDataExchangeManager();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Failure while setting context for {0}.", this.GetType().FullName);
                    throw;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PredefinedCommentAssociationDataExchangeManager"/> class.
        /// </summary>
        /// <remarks>
        /// This will create a default <see cref="UnitOfWorkFactory{T}"/> of type <see cref="IApplicationModelContext"/> for the construction.
        /// </remarks>
        /// <seealso cref="UnitOfWorkFactory{T}"/>
        /// <seealso cref="IApplicationModelContext"/>
        public PredefinedCommentAssociationDataExchangeManager()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PredefinedCommentAssociationDataExchangeManager"/> class.
        /// </summary>
        /// <param name="applicationContextFactory">A reference to an initialized <c>UnitOfWorkFactory&lt;IApplicationModelContext&gt;</c>.</param>
        /// <seealso cref="UnitOfWorkFactory{T}"/>
        /// <seealso cref="IApplicationModelContext"/>
        /// <exception cref="ArgumentNullException">Raised when the passed in <paramref name="applicationContextFactory"/> is null.</exception>
        public PredefinedCommentAssociationDataExchangeManager(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
        {
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null);
            this._applicationContextFactory = applicationContextFactory;
        }

        /// <summary>
        /// Imports a single <see cref="PredefinedCommentAssociation"/>.
        /// </summary>
        /// <remarks>
        /// If the result set is configured for immediate storage (<see cref="ImportStoreStrategy.Pessimistic"/>) the entity will
        /// be stored immediately.<br/>
        /// A returned <see cref="PredefinedCommentAssociation"/> may not indicate a successful import/store on the respective target.
        /// You should access the import result for detailed information on the success status (<see cref="ImportResult"/>).
        /// </remarks>
        /// <param name="entity">The <see cref="PredefinedCommentAssociation"/> to import.</param>
        /// <param name="entityMergeRegistrar">An optional registrar to register entity merges to.</param>
        /// <param name="sessionConfiguration">The configuration to be used for the import session.</param>
        /// <param name="dataExchangeTransmission">The transmission using the entity data.</param>
        /// <param name="eventLog">The event log for logging.</param>
        /// <returns>The resulting, successfully imported <see cref="PredefinedCommentAssociation"/> entity.</returns>
        /// <exception cref="ArgumentNullException">Raised when <paramref name="entity"/> or <paramref name="sessionConfiguration"/> or <paramref name="dataExchangeTransmission"/> or <paramref name="eventLog"/> is null.</exception>
        public PredefinedCommentAssociation ImportEntity(
            PredefinedCommentAssociation entity,
            IRegisterEntityMerge<PredefinedCommentAssociation> entityMergeRegistrar,
            DataExchangeSessionConfiguration sessionConfiguration,
            DataExchangeTransmission dataExchangeTransmission,
            EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(entity != null);
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null);
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);

            // This is declared outside the try so the catch block can include the comment type in
            // its messages. It stays null if the lookup itself failed.
            PredefinedComment commentType = null;
            try
            {
                PredefinedCommentAssociation resultEntity = null;
                commentType =
                    this._predefinedCommentRepository.Query(pdc => pdc.Id == entity.PredefinedCommentId)
                        .FirstOrDefault();
                if (commentType != null)
                {
                    // An existing link is matched by reference and comment type, not by
                    // AssociationId. Re-importing the same pair returns the stored link and adds
                    // no duplicate.
                    var commentAssocExisting =
                        this._predefinedCommentAssocRepository.Query(
                            pca =>
                            (pca.ReferenceId == entity.ReferenceId)
                            && (pca.PredefinedCommentId == entity.PredefinedCommentId)).FirstOrDefault();
                    if (commentAssocExisting == null)
                    {
                        resultEntity = new PredefinedCommentAssociation
                        {
                            AssociationId = entity.AssociationId,
                            PredefinedCommentId = entity.PredefinedCommentId,
                            ReferenceId = entity.ReferenceId,
                            CreationDate = entity.CreationDate,
                            UserAccountId = entity.UserAccountId
                        };
                        this._predefinedCommentAssocRepository.Add(resultEntity);

                        // Only new links are registered with the transmission.
                        dataExchangeTransmission.AddEntity(
                            new DataExchangeEntity(
                                PredefinedCommentAssociation.EntitySignature, entity.Id));
                    }
                    else
                    {
                        resultEntity = commentAssocExisting;
                    }
                }

                // A comment type unknown locally is converted to a free-text comment with the same
                // AssociationId and reference. The method still returns null in this case because
                // no association is created.
                if ((commentType == null) && (entity.PredefinedComment != null))
                {
                    var text = entity.PredefinedComment.Text;
                    // An unknown type with empty text is dropped without any event log entry.
                    if (!string.IsNullOrEmpty(text))
                    {
                        var freeTextComment = new FreeTextComment
                        {
                            Id = entity.AssociationId,
                            ReferenceId = entity.ReferenceId,
                            UserAccountId = entity.UserAccountId,
                            BaseText = text
                        };
                        // A null result from the free-text import counts as failure and is
                        // reported as an error event. It is not thrown.
                        if (null != this._freeTextCommentDataExchangeManager.ImportEntity(freeTextComment, null, sessionConfiguration, dataExchangeTransmission, eventLog))
                        {
                            var message = string.Format(
                                Properties.AppResources.PredefinedCommentImport_ChangedCommentType,
                                PatientHelper.GetPredefinedCommentInformation(entity.PredefinedComment),
                                entity.ReferenceId,
                                entity.PredefinedCommentId);
                            EventLogHelper.Add(eventLog, EventSeverity.Information, message);

                            // The converted link is still registered under the association
                            // signature, so the transmission records the entity as handled.
                            dataExchangeTransmission.AddEntity(
                                new DataExchangeEntity(PredefinedCommentAssociation.EntitySignature, entity.Id));
                        }
                        else
                        {
                            var message = string.Format(
                                Properties.AppResources.PredefinedCommentImport_ChangeCommentTypeFailed,
                                PatientHelper.GetPredefinedCommentInformation(entity.PredefinedComment),
                                entity.PredefinedCommentId);
                            EventLogHelper.Add(eventLog, EventSeverity.Error, message);
                        }
                    }
                }

                // The save is immediate only under this strategy. Otherwise changes stay pending
                // in the unit of work.
                if (SystemConfigurationManager.Instance.ImportStoreStrategy
                    == ImportStoreStrategy.Pessimistic)
                {
                    this.Context.Save();
                }

                return resultEntity;
            }
            catch (Exception ex)
            {
                // commentType may be null here, either because the type is unknown or because the
                // lookup threw. The format arguments are listed in the order {0} then {1}.
                Logger.Error(
                    ex,
                    "Failure while importing for predefined comment {1} for entity {0}.",
                    entity.Id,
                    PatientHelper.GetPredefinedCommentInformation(commentType));
                var message = string.Format(
                    Properties.AppResources.PredefinedCommentImport_ImportFailure,
                    entity.Id,
                    PatientHelper.GetPredefinedCommentInformation(commentType));
                EventLogHelper.Add(eventLog, EventSeverity.Error, message, ex);
                throw;
            }
        }

        /// <summary>
        /// Imports the collection of <c>PredefinedCommentAssociation</c> entities.
        /// </summary>
        /// <remarks>
        /// If the import strategy <see cref="ImportStoreStrategy.Pessimistic"/> is not in use, the entities will stored in the patient database
        /// when <paramref name="importerParameter"/> gets disposed.
        /// </remarks>
        /// <param name="importerParameter">
        /// An instance of a <see cref="DataExchangeResultSetImporterParameter{T}"/> type carrying the optional entity merge registrar, data exchange
        /// configuration and exchange entity transmission information and last but not least an instance of a collection of entities.
        /// </param>
        /// <exception cref="ArgumentNullException">Raised when <paramref name="importerParameter"/> is null.</exception>
        public void ImportEntities(DataExchangeResultSetImporterParameter<PredefinedCommentAssociation> importerParameter)
        {
            Contract.Requires<ArgumentNullException>(importerParameter != null);
            string resultSetType = Properties.AppResources.EntityImport_PredefinedCommentAssociations;
            // The result set is labelled singular only for exactly one entity. Count() enumerates
            // the collection once before the helper iterates it again.
            if ((importerParameter != null) && (importerParameter.ImportEntities != null)
                && importerParameter.ImportEntities.Count() == 1)
            {
                resultSetType = Properties.AppResources.EntityImport_PredefinedCommentAssociation;
            }

            // Per-entity import goes through the shared helper, which calls back into
            // ImportEntity.
            DatabaseResultSetImportHelper.ImportEntities(importerParameter, this, resultSetType);
        }
    }
}
