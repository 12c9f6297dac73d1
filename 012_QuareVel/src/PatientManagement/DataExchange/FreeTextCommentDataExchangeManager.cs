namespace QuareVel.PatientManagement.DataExchange
{
    using QuareVel.DataExchange;
    using QuareVel.DataExchange.ResultSet;
    using QuareVel.DataPersistence;
    using QuareVel.Events;
    using QuareVel.Logging;
    using QuareVel.PersistenceLayer;
    using QuareVel.Properties;
    using QuareVel.SystemConfiguration;
    using System;
    using System.Diagnostics.Contracts;
    using System.Linq;
    
    /// <summary>
    /// Imports <see cref="FreeTextComment" /> -objects to database.
    /// </summary>
    internal class FreeTextCommentDataExchangeManager : IImportNativeEntities<FreeTextComment>
    {
        /// <summary>
        /// The logger for the data exchange.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        /// <summary>
        /// The database context object for the application model context.
        /// </summary>
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;

        /// <summary>
        /// The repository for the <see cref="FreeTextComment"/> objects.
        /// </summary>
        private Repository<IApplicationModelContext, FreeTextComment> _freeTextCommentRepository;

        /// <summary>
        /// The unit of work to be associated to this data exchange manager.
        /// </summary>
        private UnitOfWork _context;

        /// <summary>
        /// Gets or sets the <see cref="UnitOfWork" /> to be associated to this data exchange manager.
        /// </summary>
        public UnitOfWork Context
        {
            get { return _context; }
            set
            {
                try
                {
                    // The field is assigned before registration, so if registration or repository
                    // creation throws, the new unit of work remains assigned while the repository
                    // still belongs to the previous one.
                    _context = value;
                    // The application model factory is registered with each new unit of work
                    // before a repository is built on it.
                    _context.Register(_applicationContextFactory);
                    // The repository is rebuilt for every assigned unit of work; this setter must
                    // run before ImportEntity, because the repository is only created here.
                    _freeTextCommentRepository = new Repository<IApplicationModelContext, FreeTextComment>(_context);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Failure while setting context for {0}.", GetType().FullName);
                    throw;
                }
            }
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="FreeTextCommentDataExchangeManager" /> class.
        /// </summary>
        public FreeTextCommentDataExchangeManager() :
            this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FreeTextCommentDataExchangeManager" /> class.
        /// </summary>
        /// <param name="applicationContextFactory">The factory for creating <see cref="ApplicationModelContext" />-objects.</param>
        public FreeTextCommentDataExchangeManager(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
        {
            // The factory is kept and registered with each unit of work that is later assigned
            // through Context.
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null);

            _applicationContextFactory = applicationContextFactory;
        }

        /// <summary>
        /// Imports one entity of type TEntity to the database.
        /// </summary>
        /// <param name="entity">The entity to be imported.</param>
        /// <param name="entityMergeRegistrar">The registrar for entity merges.</param>
        /// <param name="sessionConfiguration">The session configuration for the data exchange.</param>
        /// <param name="dataExchangeTransmission">The information object for the data exchange.</param>
        /// <param name="eventLog">The event log for saving warnings and errors.</param>
        /// <returns>Returns the imported object of <see cref="FreeTextComment" /> imported to database.</returns>
        public FreeTextComment ImportEntity(
            FreeTextComment entity,
            IRegisterEntityMerge<FreeTextComment> entityMergeRegistrar,
            DataExchangeSessionConfiguration sessionConfiguration,
            DataExchangeTransmission dataExchangeTransmission,
            EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null, "sessionConfiguration != null");
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null, "dataExchangeTransmission != null");
            Contract.Requires<ArgumentNullException>(eventLog != null, "eventLog != null");

            FreeTextComment importedFreeTextComment = null;
            try
            {
                // Matching is by Id alone, so an incoming comment whose Id is already stored is
                // reused unchanged, even if its text, user or reference differ.
                var existingFreeTextComment = _freeTextCommentRepository
                     .Query(ft => ft.Id == entity.Id)
                     .FirstOrDefault();

                if (existingFreeTextComment == null)
                {
                    // A new object is built instead of adding the incoming entity, so only these
                    // five values are stored and the incoming instance itself is never attached to
                    // the repository.
                    importedFreeTextComment = new FreeTextComment
                    {
                        Id = entity.Id,
                        BaseText = entity.BaseText,
                        UserAccountId = entity.UserAccountId,
                        ReferenceId = entity.ReferenceId,
                        CreationDate = entity.CreationDate
                    };

                    _freeTextCommentRepository.Add(importedFreeTextComment);
                    // Only newly added comments are recorded in the transmission; reused ones
                    // leave no entry there and no event log message.
                    dataExchangeTransmission.AddEntity(new DataExchangeEntity(FreeTextComment.EntitySignature, entity.Id));

                    var message = string.Format(
                       AppResources.Importer_FreeTextCommentImported,
                       entity.BaseText,
                       entity.Id);
                    EventLogHelper.Add(eventLog, EventSeverity.Information, message);
                }
                else
                {
                    // The stored object is returned so that callers link to the row already in the
                    // database rather than to the incoming copy.
                    importedFreeTextComment = existingFreeTextComment;
                }

                // Saving here commits each comment as soon as it is handled; under any other
                // strategy the added comment stays pending in the unit of work until the caller
                // saves it.
                if (SystemConfigurationManager.Instance.ImportStoreStrategy == ImportStoreStrategy.Pessimistic)
                {
                    Context.Save();
                }

                return importedFreeTextComment;
            }
            catch (Exception ex)
            {
                // Failures are written to both the data exchange log and the event log and then
                // rethrown, so the caller still sees the original exception.
                Logger.Error(ex, "Failure while importing for freetext comment {1} for entity {0}.", entity.Id, entity.BaseText);

                var message = string.Format(AppResources.Importer_FreeTextCommentImportFailure, entity.Id, entity.BaseText);
                EventLogHelper.Add(eventLog, EventSeverity.Error, message, ex);
                throw;
            }
        }

        /// <summary>
        /// All entities are imported by this method to database.
        /// </summary>
        /// <param name="importerParameter">The parameters object for entity import.</param>
        public void ImportEntities(DataExchangeResultSetImporterParameter<FreeTextComment> importerParameter)
        {
            Contract.Requires<ArgumentNullException>(importerParameter != null, "importerParameter != null");

            var progressMessage = AppResources.EntityImport_FreeTextComments;
            // With exactly one entity the singular progress text is used; zero or several entities
            // use the plural text.
            if (importerParameter != null && importerParameter.ImportEntities != null && importerParameter.ImportEntities.Count() == 1)
            {
                progressMessage = AppResources.EntityImport_FreeTextComment;
            }

            // The helper drives the import and receives this manager, which it can use to import
            // the entities one by one.
            DatabaseResultSetImportHelper.ImportEntities(importerParameter, this, progressMessage);
        }
    }
}
