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
    /// Represents a type which handles the import process of <c>PatientRiskIndicator</c> entities.<br/>
    /// </summary>
    /// <seealso cref="QuareVel.DataExchange.IImportNativeEntities{PatientRiskIndicator}"/>
    internal class PatientRiskIndicatorDataExchangeManager : IImportNativeEntities<PatientRiskIndicator>
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private Repository<IApplicationModelContext, PatientRiskIndicator> _patientRiskIndicatorAssociationRepository;
        private Repository<IApplicationModelContext, Patient> _patientRepository;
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
                    // Registering the factory before the repositories are built lets them resolve
                    // an IApplicationModelContext from this unit of work. Every import call
                    // depends on this setter having run first, because the repositories stay null
                    // until then.
                    this._context.Register(this._applicationContextFactory);
                    // Both repositories are rebuilt on every assignment, so they always share the
                    // unit of work that Save later commits.
                    this._patientRiskIndicatorAssociationRepository =
                        new Repository<IApplicationModelContext, PatientRiskIndicator>(this._context);
                    this._patientRepository = new Repository<IApplicationModelContext, Patient>(this._context);
                }
                catch (Exception ex)
                {
                    // The failure is logged and then rethrown, so a broken context is never
                    // silently kept. _context may already hold the new value at this point.
                    Logger.Error(ex, "Failure while setting context for {0}.", this.GetType().FullName);
                    throw;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PatientRiskIndicatorDataExchangeManager"/> class.
        /// </summary>
        /// <remarks>
        /// This will create a default <see cref="UnitOfWorkFactory{T}"/> of type <see cref="IApplicationModelContext"/> for the construction.
        /// </remarks>
        /// <seealso cref="UnitOfWorkFactory{T}"/>
        /// <seealso cref="IApplicationModelContext"/>
        public PatientRiskIndicatorDataExchangeManager()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PatientRiskIndicatorDataExchangeManager"/> class.
        /// </summary>
        /// <param name="applicationContextFactory">A reference to an initialized <c>UnitOfWorkFactory&lt;IApplicationModelContext&gt;</c>.</param>
        /// <seealso cref="UnitOfWorkFactory{T}"/>
        /// <seealso cref="IApplicationModelContext"/>
        /// <exception cref="ArgumentNullException">Raised when the passed in <paramref name="applicationContextFactory"/> is null.</exception>
        public PatientRiskIndicatorDataExchangeManager(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
        {
            // Only the factory is stored here. Repositories are created later, when Context is
            // assigned.
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null);
            this._applicationContextFactory = applicationContextFactory;
        }

        /// <summary>
        /// Imports a single <see cref="PatientRiskIndicator"/>.
        /// </summary>
        /// <remarks>
        /// If the result set is configured for immediate storage (<see cref="ImportStoreStrategy.Pessimistic"/>) the entity will
        /// be stored immediately.<br/>
        /// A returned <see cref="PatientRiskIndicator"/> may not indicate a successful import/store on the respective target.
        /// You should access the import result for detailed information on the success status (<see cref="ImportResult"/>).
        /// </remarks>
        /// <param name="entity">The <see cref="PatientRiskIndicator"/> to import.</param>
        /// <param name="entityMergeRegistrar">An optional registrar to register entity merges to.</param>
        /// <param name="sessionConfiguration">The configuration to be used for the import session.</param>
        /// <param name="dataExchangeTransmission">The transmission using the entity data.</param>
        /// <param name="eventLog">The event log for logging.</param>
        /// <returns>The resulting, successfully imported <see cref="PatientRiskIndicator"/> entity.</returns>
        /// <exception cref="ArgumentNullException">Raised when <paramref name="entity"/> or <paramref name="sessionConfiguration"/> or <paramref name="dataExchangeTransmission"/> or <paramref name="eventLog"/> is null.</exception>
        public PatientRiskIndicator ImportEntity(
            PatientRiskIndicator entity,
            QuareVel.DataExchange.ResultSet.IRegisterEntityMerge<PatientRiskIndicator> entityMergeRegistrar,
            DataExchangeSessionConfiguration sessionConfiguration,
            DataExchangeTransmission dataExchangeTransmission,
            QuareVel.Events.EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(entity != null);
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null);
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);

            try
            {
                PatientRiskIndicator resultEntity = null;
                // The patient must already exist locally. An indicator for an unknown patient is
                // skipped with an info log entry rather than treated as an error, and the method
                // returns null.
                var patient = this._patientRepository.Query(p => p.Id == entity.PatientId).FirstOrDefault();
                if (patient == null)
                {
                    Logger.Info(
                        "Skipping import of risk indicators for patient with ID {0} since patient doesn't exist.", entity.PatientId);
                    return null;
                }

                // The indicator row is looked up by both PatientId and RiskIndicatorId, so an
                // incoming indicator is merged only into the row of the same indicator.
                var existingRiskIndicator =
                    this._patientRiskIndicatorAssociationRepository.Query(pr => pr.PatientId == entity.PatientId && pr.RiskIndicatorId == entity.RiskIndicatorId)
                        .FirstOrDefault();
                if (existingRiskIndicator == null)
                {
                    // A new row is created only for a known value. An incoming Unknown with no
                    // existing row leaves resultEntity null and adds nothing.
                    if (entity.EPatientRiskIndicatorValue != RiskIndicatorValueType.Unknown)
                    {
                        resultEntity = new PatientRiskIndicator
                        {
                            PatientId = entity.PatientId,
                            RiskIndicatorId = entity.RiskIndicatorId,
                            RiskIndicatorValue = entity.RiskIndicatorValue
                        };
                        this._patientRiskIndicatorAssociationRepository.Add(resultEntity);
                    }
                }
                else
                {
                    resultEntity = existingRiskIndicator;

                    // An identical value needs no change, so the method returns before the
                    // optional save.
                    if (entity.EPatientRiskIndicatorValue == existingRiskIndicator.EPatientRiskIndicatorValue)
                    {
                        return resultEntity;
                    }

                    // The stored value may only change when the session allows state changes.
                    // Otherwise the existing row is returned unchanged.
                    if (sessionConfiguration.Options.DefaultOverwriteOptions.HasFlag(DataExchangeOverwriteOptions.AlwaysOverwrite))
                    {
                        var prevRiskIndicatorValue = existingRiskIndicator.EPatientRiskIndicatorValue;
                        // The existing value is merged with the incoming one by
                        // GetHighestRiskIndicatorValue, not replaced. For example, existing 1 with
                        // incoming 2 becomes 2, while existing 2 with incoming 0 stays 2.
                        existingRiskIndicator.RiskIndicatorValue = PatientRiskIndicatorDataExchangeManager.GetHighestRiskIndicatorValue(
                            existingRiskIndicator.RiskIndicatorValue, entity.RiskIndicatorValue);

                        // The row is deleted when the merged value is Unknown and the previous
                        // value was either known or null. The previous value is captured before
                        // the merge so this comparison sees the state before the change.
                        if ((existingRiskIndicator.EPatientRiskIndicatorValue == RiskIndicatorValueType.Unknown)
                            &&
                            ((prevRiskIndicatorValue != RiskIndicatorValueType.Unknown)
                             || (prevRiskIndicatorValue == null)))
                        {
                            this._patientRiskIndicatorAssociationRepository.Delete(existingRiskIndicator);
                        }
                    }
                }

                // The save happens only under immediate storage. Otherwise the changes stay
                // pending in the unit of work until it is saved elsewhere.
                if (SystemConfigurationManager.Instance.ImportStoreStrategy
                    == ImportStoreStrategy.Pessimistic)
                {
                    this.Context.Save();
                }

                return resultEntity;
            }
            catch (Exception ex)
            {
                // Both the technical log and the user-facing event log get the failure. The
                // exception is then rethrown, so ImportEntities stops at the first failing
                // indicator.
                Logger.Error(
                    ex,
                    "Failure while importing patient risk indicator ({0}) for patient ({1}).",
                    entity.RiskIndicatorId,
                    entity.PatientId);
                var message = string.Format(
                    Properties.AppResources.RiskIndicatorImport_CommonFailure,
                    entity.RiskIndicatorId,
                    entity.PatientId);
                EventLogHelper.Add(eventLog, EventSeverity.Error, message, ex);
                throw;
            }
        }

        /// <summary>
        /// Imports the collection of <c>PatientRiskIndicator</c> entities.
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
        public void ImportEntities(DataExchangeResultSetImporterParameter<PatientRiskIndicator> importerParameter)
        {
            Contract.Requires<ArgumentNullException>(importerParameter != null);
            // This repeats the contract check so the method also returns quietly when contracts
            // are not enforced at runtime. An empty or missing collection does nothing.
            if (importerParameter == null || importerParameter.ImportEntities == null
                || !importerParameter.ImportEntities.Any())
            {
                return;
            }

            // Indicators are grouped by patient so the overall risk is recalculated once per
            // patient, after all of that patient's indicators are processed.
            var patientIndicatorGroups = importerParameter.ImportEntities.GroupBy(ra => ra.PatientId);
            foreach (var patientIndicatorGroup in patientIndicatorGroups)
            {
                var patientId = patientIndicatorGroup.Key;
                // Unknown patients are checked here as well, so their whole group is skipped.
                // Without this check, ImportEntity would skip each indicator on its own, and the
                // overall risk update would run for a patient that does not exist.
                var patient = this._patientRepository.Query(p => p.Id == patientId).FirstOrDefault();
                if (patient == null)
                {
                    Logger.Info(
                        "Skipping import of risk indicators for patient with ID {0} since patient doesn't exist.", patientId);
                    continue;
                }

                foreach (var riskIndicator in patientIndicatorGroup)
                {
                    if (riskIndicator == null)
                    {
                        continue;
                    }

                    // The parameter object itself is passed as the merge registrar.
                    this.ImportEntity(riskIndicator, importerParameter, importerParameter.DataExchangeSessionConfiguration, importerParameter.DataExchangeTransmission, importerParameter.EventLog);
                }

                // This runs after the inner loop so the overall value reflects every indicator
                // just imported. Failures in it are logged but not rethrown.
                this.UpdatePatientOverallRiskIndicator(patientId, importerParameter.EventLog);
            }
        }

        /// <summary>
        /// This returns the higher of two risk values under the order 1 &lt; 0 &lt; 2, not numeric
        /// order. A null side yields the other value, and two nulls yield null. Pairs not listed
        /// below, including values outside 0 to 2, keep the existing value. For example, (1, 0)
        /// gives 0, (0, 1) gives 0, and (2, 1) gives 2.
        /// </summary>
        public static short? GetHighestRiskIndicatorValue(short? existingPatientRiskValue, short? newPatientRiskValue)
        {
            if (!existingPatientRiskValue.HasValue && !newPatientRiskValue.HasValue)
            {
                return null;
            }

            if (!existingPatientRiskValue.HasValue)
            {
                return newPatientRiskValue;
            }

            if (!newPatientRiskValue.HasValue)
            {
                return existingPatientRiskValue;
            }

            if ((existingPatientRiskValue == (short)RiskIndicatorValueType.No) && (newPatientRiskValue == (short)RiskIndicatorValueType.Unknown))
            {
                return (short)RiskIndicatorValueType.Unknown;
            }

            if ((existingPatientRiskValue == (short)RiskIndicatorValueType.No) && (newPatientRiskValue == (short)RiskIndicatorValueType.Yes))
            {
                return (short)RiskIndicatorValueType.Yes;
            }

            if ((existingPatientRiskValue == (short)RiskIndicatorValueType.Unknown) && (newPatientRiskValue == (short)RiskIndicatorValueType.Yes))
            {
                return (short)RiskIndicatorValueType.Yes;
            }

            return existingPatientRiskValue;
        }

        private void UpdatePatientOverallRiskIndicator(Guid patientId, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(eventLog != null);
            try
            {
                var patient = this._patientRepository.Query(p => p.Id == patientId).FirstOrDefault();
                var indicators = this._patientRiskIndicatorAssociationRepository.Query(p => p.PatientId == patientId);

                if ((patient != null) && (indicators != null) && indicators.Any())
                {
                    var prevOverallRiskIndicator = patient.OverallRiskIndicator;
                    // The fold starts at null, so the first known value seeds the result and an
                    // all-null set of indicators yields null.
                    short? overallRiskIndicator = null;
                    foreach (var patientRiskIndicator in indicators)
                    {
                        overallRiskIndicator = PatientRiskIndicatorDataExchangeManager.GetHighestRiskIndicatorValue(
                            overallRiskIndicator, patientRiskIndicator.RiskIndicatorValue);
                    }

                    // The patient is updated and an event is logged only when the value actually
                    // changes.
                    if (prevOverallRiskIndicator != overallRiskIndicator)
                    {
                        // The new overall value is only set on the tracked patient here, not
                        // saved. It is persisted when the unit of work is saved.
                        patient.OverallRiskIndicator = overallRiskIndicator;
                        var message = string.Format(
                            Properties.AppResources.RiskIndicatorImport_OverallStateChanged,
                            PatientHelper.GetPatientInformation(patient),
                            prevOverallRiskIndicator,
                            overallRiskIndicator);
                        EventLogHelper.Add(eventLog, EventSeverity.Information, message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged but not rethrown, so a failed recalculation does not abort the
                // import of later patients.
                PatientRiskIndicatorDataExchangeManager.Logger.Error(
                    ex,
                    "Failure while calculating overall risk indicator for patient ID ({0}).",
                    patientId);
                var message = string.Format(
                    Properties.AppResources.RiskIndicatorImport_FailureWhileComputingOverallRisk, patientId);
                EventLogHelper.Add(eventLog, EventSeverity.Error, message, ex);
            }
        }
    }
}
