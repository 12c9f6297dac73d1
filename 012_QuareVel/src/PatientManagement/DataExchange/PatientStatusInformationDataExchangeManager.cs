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
    /// Represents a type which handles the import process of <c>PatientStatusInformation</c> entities.<br/>
    /// </summary>
    /// <seealso cref="QuareVel.DataExchange.IImportNativeEntities{PatientStatusInformation}"/>
    internal class PatientStatusInformationDataExchangeManager : IImportNativeEntities<PatientStatusInformation>
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private Repository<IApplicationModelContext, PatientStatusInformation> _patientStatusInformationRepository;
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
                    // The factory must be registered before the repository is built on this unit
                    // of work. Import calls fail until the setter has run.
                    this._context.Register<IApplicationModelContext>(this._applicationContextFactory);
                    this._patientStatusInformationRepository =
                        new Repository<IApplicationModelContext, PatientStatusInformation>(this._context);
                }
                catch (Exception ex)
                {
                    // The failure is logged and rethrown, so a caller never proceeds with a
                    // half-initialised manager.
                    Logger.Error(ex, "Failure while setting context for {0}.", this.GetType().FullName);
                    throw;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PatientStatusInformationDataExchangeManager"/> class.
        /// </summary>
        /// <remarks>
        /// This will create a default <see cref="UnitOfWorkFactory{T}"/> of type <see cref="IApplicationModelContext"/> for the construction.
        /// </remarks>
        /// <seealso cref="UnitOfWorkFactory{T}"/>
        /// <seealso cref="IApplicationModelContext"/>
        public PatientStatusInformationDataExchangeManager()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PatientStatusInformationDataExchangeManager"/> class.
        /// </summary>
        /// <param name="applicationContextFactory">A reference to an initialized <c>UnitOfWorkFactory&lt;IApplicationModelContext&gt;</c>.</param>
        /// <seealso cref="UnitOfWorkFactory{T}"/>
        /// <seealso cref="IApplicationModelContext"/>
        /// <exception cref="ArgumentNullException">Raised when the passed in <paramref name="applicationContextFactory"/> is null.</exception>
        public PatientStatusInformationDataExchangeManager(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
        {
            // Only the factory is kept here. The repository is created once a Context is assigned.
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null);
            this._applicationContextFactory = applicationContextFactory;
        }

        /// <summary>
        /// Imports a single <see cref="PatientStatusInformation"/>.
        /// </summary>
        /// <remarks>
        /// If the result set is configured for immediate storage (<see cref="ImportStoreStrategy.Pessimistic"/>) the entity will
        /// be stored immediately.<br/>
        /// A returned <see cref="PatientStatusInformation"/> may not indicate a successful import/store on the respective target.
        /// You should access the import result for detailed information on the success status (<see cref="ImportResult"/>).
        /// </remarks>
        /// <param name="entity">The <see cref="PatientStatusInformation"/> to import.</param>
        /// <param name="entityMergeRegistrar">An optional registrar to register entity merges to.</param>
        /// <param name="sessionConfiguration">The configuration to be used for the import session.</param>
        /// <param name="dataExchangeTransmission">The transmission using the entity data.</param>
        /// <param name="eventLog">The event log for logging.</param>
        /// <returns>The resulting, successfully imported <see cref="PatientStatusInformation"/> entity.</returns>
        /// <exception cref="ArgumentNullException">Raised when <paramref name="entity"/> or <paramref name="sessionConfiguration"/> or <paramref name="dataExchangeTransmission"/> or <paramref name="eventLog"/> is null.</exception>
        public PatientStatusInformation ImportEntity(
            PatientStatusInformation entity,
            IRegisterEntityMerge<PatientStatusInformation> entityMergeRegistrar,
            DataExchangeSessionConfiguration sessionConfiguration,
            DataExchangeTransmission dataExchangeTransmission,
            EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(entity != null);
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null);
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);

            try
            {
                PatientStatusInformation statusInformation = null;
                // Existing records are matched by Id alone. A record already present is returned
                // as is, and none of its fields are overwritten by the incoming data.
                var statusInformationExisting =
                    this._patientStatusInformationRepository.Query(psi => psi.Id == entity.Id).FirstOrDefault();
                if (statusInformationExisting == null)
                {
                    // The new record copies every field, including Id and the Created and Modified
                    // timestamps, so the local copy keeps the sending station's identity and
                    // times.
                    statusInformation = new PatientStatusInformation
                    {
                        Id = entity.Id,
                        PatientId = entity.PatientId,
                        FacilityId = entity.FacilityId,
                        Role = entity.Role,
                        Attendance = entity.Attendance,
                        Reassessment = entity.Reassessment,
                        ResultLeftEar = entity.ResultLeftEar,
                        ResultRightEar = entity.ResultRightEar,
                        IcdCodeLeftEar = entity.IcdCodeLeftEar,
                        IcdCodeRightEar = entity.IcdCodeRightEar,
                        TestReferences = entity.TestReferences,
                        Comment = entity.Comment,
                        UserAccountId = entity.UserAccountId,
                        UserName = entity.UserName,
                        StatusCreationDate = entity.StatusCreationDate,
                        Created = entity.Created,
                        Modified = entity.Modified
                    };
                    this._patientStatusInformationRepository.Add(statusInformation);
                    // Only newly added records are registered with the transmission. Records that
                    // already exist are not registered again.
                    dataExchangeTransmission.AddEntity(
                        new DataExchangeEntity(PatientStatusInformation.EntitySignature, entity.Id));

                    var message = string.Format(
                        "Imported patient status information (ID {0}).",
                        entity.Id);
                    EventLogHelper.Add(eventLog, EventSeverity.Information, message);
                }
                else
                {
                    statusInformation = statusInformationExisting;
                }

                // The save is immediate only under this strategy. Otherwise the added record waits
                // in the unit of work.
                if (SystemConfigurationManager.Instance.ImportStoreStrategy
                    == ImportStoreStrategy.Pessimistic)
                {
                    this.Context.Save();
                }

                return statusInformation;
            }
            catch (Exception ex)
            {
                // The failure is logged and reported to the event log, then rethrown so the result
                // set importer sees it.
                Logger.Error(
                    ex,
                    "Failure while importing patient status information [ID {0}] for patient with ID {1}.",
                    entity.Id,
                    entity.PatientId);
                var message = string.Format(
                    Properties.AppResources.Importer_PateintStatusInformationImportFailure,
                    entity.Id,
                    entity.PatientId);
                EventLogHelper.Add(eventLog, EventSeverity.Error, message, ex);
                throw;
            }
        }

        /// <summary>
        /// Imports the collection of <c>PatientStatusInformation</c> entities.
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
        public void ImportEntities(DataExchangeResultSetImporterParameter<PatientStatusInformation> importerParameter)
        {
            Contract.Requires<ArgumentNullException>(importerParameter != null);
            string resultSetType = Properties.AppResources.EntityImport_PatientStatusInformationList;
            // The result set is labelled singular only when exactly one entity arrives. Null or
            // multiple entities keep the list label. Count() enumerates the collection once here.
            if ((importerParameter != null) && (importerParameter.ImportEntities != null)
                && importerParameter.ImportEntities.Count() == 1)
            {
                resultSetType = Properties.AppResources.EntityImport_PatientStatusInformation;
            }

            // Iteration and per-entity calls are delegated to the shared helper, with this manager
            // as the importer.
            DatabaseResultSetImportHelper.ImportEntities(importerParameter, this, resultSetType);
        }
    }
}
