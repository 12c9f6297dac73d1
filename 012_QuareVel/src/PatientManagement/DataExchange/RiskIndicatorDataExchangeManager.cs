using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.DataExchange;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataExchange.Tokens;
using QuareVel.Events;
using QuareVel.DataPersistence;

using QuareVel.Logging;
using QuareVel.PersistenceLayer;
using QuareVel.Properties;

using QuareVel.ResourceManager;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.SystemConfiguration;

namespace QuareVel.PatientManagement.DataExchange
{
   /// <summary>
   /// Provides data exchange management for risk indicators.
   /// </summary>
   internal class RiskIndicatorDataExchangeManager :
      IImportNativeEntities< RiskIndicator >,
      IActivateEntities< RiskIndicator >,
      ITransformDataExchangeTokenSets
   {
      #region Private constants and fields

      /// <summary>
      /// Gets the logger instance.
      /// </summary>
      private static readonly ILogger Logger = LogFactory.Instance.Create( Log.DataExchange );

      /// <summary>
      /// Holds the application context registration method.
      /// </summary>
      private readonly UnitOfWorkFactory< IApplicationModelContext > _applicationContextFactory;

      /// <summary>
      /// Holds the resource context registration method.
      /// </summary>
      private readonly UnitOfWorkFactory< IResourceContext > _resourceContextFactory;

      /// <summary>
      /// Holds the risk indicator model repository.
      /// </summary>
      private Repository< IApplicationModelContext, RiskIndicator > _riskIndicatorRepository;

      /// <summary>
      /// Holds the resource translation model repository.
      /// </summary>
      private Repository< IResourceContext, ResourceTranslation > _resourceTranslationRepository;

      #endregion

      #region ImportProviderAdapter properties

      /// <summary>
      /// The unit of work.
      /// </summary>
      private UnitOfWork _context;

      #endregion

      #region Constructors and destructors

      /// <summary>
      /// Initializes a new <see cref="RiskIndicatorDataExchangeManager"/> class with default settings.
      /// </summary>
      public RiskIndicatorDataExchangeManager() :
         this( new UnitOfWorkFactory< IApplicationModelContext >( ApplicationModelContext.Create ),
            new UnitOfWorkFactory< IResourceContext >( ResourceContext.Create ) )
      {
      }

      /// <summary>
      /// Initializes a new <see cref="RiskIndicatorDataExchangeManager"/> class with provided arguments.
      /// </summary>
      /// <param name="applicationContextFactory">The registration method for the application context.</param>
      /// <param name="resourceContextFactory">The registration method for the resource context.</param>
      public RiskIndicatorDataExchangeManager(
         UnitOfWorkFactory< IApplicationModelContext > applicationContextFactory, UnitOfWorkFactory< IResourceContext > resourceContextFactory )
      {
         // Both factories are registered on every unit of work assigned to Context.
         Contract.Requires< ArgumentNullException >( applicationContextFactory != null, "applicationContextFactory != null" );
         Contract.Requires< ArgumentNullException >( resourceContextFactory != null, "resourceContextFactory != null" );

         _applicationContextFactory = applicationContextFactory;
         _resourceContextFactory = resourceContextFactory;
      }

      #endregion

      #region IImportNativeEntities implementation

      /// <summary>
      /// Gets or sets the unit of work for interacting with storage.
      /// </summary>
      /// <value>
      /// The unit of work for interacting with storage.
      /// </value>
      public UnitOfWork Context
      {
         get
         {
            return _context;
         }
         set
         {
            try
            {
               // Context must be set before ImportEntity, ActivateEntity, Get or
               // GetRiskIndicatorTranslations. Both factories are registered on the same unit of
               // work, and both repositories are built on it, so indicators and their translations
               // share it.
               _context = value;
               _context.Register( _applicationContextFactory );
               _context.Register( _resourceContextFactory );

               _riskIndicatorRepository = new Repository< IApplicationModelContext, RiskIndicator >( _context, ctx => ctx.RiskIndicators );
               _resourceTranslationRepository = new Repository< IResourceContext, ResourceTranslation >( Context, ctx => ctx.ResourceTranslations );
            }
            catch ( System.Exception ex )
            {
               Logger.Error( ex, "Failure while setting context for {0}.", GetType().FullName );
               throw;
            }
         }
      }

      /// <summary>
      /// Imports the provided entity.
      /// </summary>
      /// <param name="entity">The entity to import.</param>
      /// <param name="entityMergeRegistrar">The entity merge registrar.</param>
      /// <param name="sessionConfiguration">The data exchange session configuration.</param>
      /// <param name="dataExchangeTransmission">The data exchange transmission the entity was transmitted in.</param>
      /// <param name="eventLog">The event log for being aware of potential problems.</param>
      /// <returns>
      /// The imported entity.
      /// </returns>
      /// <remarks>
      /// If you access storage through the connection defined by <c>Context.SqlConnection</c>,
      /// the connection may not open yet. It is a good practice to explicitly open it.
      /// </remarks>
      public RiskIndicator ImportEntity(
         RiskIndicator entity,
         IRegisterEntityMerge< RiskIndicator > entityMergeRegistrar,
         DataExchangeSessionConfiguration sessionConfiguration,
         DataExchangeTransmission dataExchangeTransmission,
         EventLog eventLog )
      {
         Contract.Requires< ArgumentNullException >( entity != null, "entity != null" );
         Contract.Requires< ArgumentNullException >( sessionConfiguration != null, "sessionConfiguration != null" );
         Contract.Requires< ArgumentNullException >( dataExchangeTransmission != null, "dataExchangeTransmission != null" );
         Contract.Requires< ArgumentNullException >( eventLog != null, "eventLog != null" );

         try
         {
            RiskIndicator localRiskIndicator = null;
            // Existing indicators are matched by Id only.
            RiskIndicator dbRiskIndicator = _riskIndicatorRepository.Query( r => r.Id == entity.Id ).FirstOrDefault();

            if ( dbRiskIndicator == null )
            {
               // Unlike predefined comments, a new risk indicator takes every field, including
               // IsActive, from the incoming entity.
               localRiskIndicator = new RiskIndicator
               {
                  Id = entity.Id,
                  NameLanguageId = entity.NameLanguageId,
                  DescriptionLanguageId = entity.DescriptionLanguageId,
                  OrderNumber = entity.OrderNumber,
                  IsActive = entity.IsActive
               };

               _riskIndicatorRepository.Add( localRiskIndicator );
            }
            else
            {
               localRiskIndicator = dbRiskIndicator;

               // With AlwaysOverwrite, language ids, order number and activation state are
               // replaced by the incoming values. Without it, the stored row is kept unchanged.
               if ( sessionConfiguration.Options.DefaultOverwriteOptions.HasFlag( DataExchangeOverwriteOptions.AlwaysOverwrite ) )
               {
                  localRiskIndicator.NameLanguageId = entity.NameLanguageId;
                  localRiskIndicator.DescriptionLanguageId = entity.DescriptionLanguageId;
                  localRiskIndicator.OrderNumber = entity.OrderNumber;
                  localRiskIndicator.IsActive = entity.IsActive;
               }
            }

            // The imported message is logged for new and existing indicators alike, even when
            // nothing was changed.
            string importProgressMessage = string.Format( AppResources.Importer_RiskIndicatorImported, entity.Name );
            EventLogHelper.Add( eventLog, EventSeverity.Information, importProgressMessage );

            // With the Pessimistic strategy each entity is saved at once. Otherwise the change stays
            // pending in the unit of work.
            if ( SystemConfigurationManager.Instance.ImportStoreStrategy == ImportStoreStrategy.Pessimistic )
            {
               Context.Save();
            }

            return localRiskIndicator;
         }
         catch ( System.Exception ex )
         {
            // The failure goes to both the logger and the event log and is then rethrown.
            Logger.Error( ex, "Failure while importing risk indicator {0} ({1}).", entity.Id, entity.Name );

            string importFailureMessage = string.Format( AppResources.Importer_RiskIndicatorImportFailure, entity.Name, entity.Id );
            EventLogHelper.Add( eventLog, EventSeverity.Error, importFailureMessage, ex );

            throw;
         }
      }

      /// <summary>
      /// Imports the provided entities.
      /// </summary>
      /// <param name="importerParameter">The importer parameters.</param>
      /// <remarks>
      /// If you access storage through the connection defined by <c>Context.SqlConnection</c>,
      /// the connection may not open yet. It is a good practice to explicitly open it.
      /// </remarks>
      public void ImportEntities( DataExchangeResultSetImporterParameter< RiskIndicator > importerParameter )
      {
         Contract.Requires< ArgumentNullException >( importerParameter != null, "importerParameter != null" );

         string importProgressMessage = AppResources.EntityImport_RiskIndicators;
         // The singular progress text is used only for exactly one entity.
         if ( importerParameter != null &&
              importerParameter.ImportEntities != null &&
              importerParameter.ImportEntities.Count() == 1 )
         {
            importProgressMessage = AppResources.EntityImport_RiskIndicator;
         }

         DatabaseResultSetImportHelper.ImportEntities( importerParameter, this, importProgressMessage );
      }

      #endregion

      #region IActivateEntities implementation

      /// <summary>
      /// Activates or deactivates the provided entity.
      /// </summary>
      /// <param name="entity">The entity to (de-)activate.</param>
      /// <param name="eventLog">The event log for being aware of potential problems.</param>
      /// <param name="activate">Determines if entity shall be activated.</param>
      public void ActivateEntity( RiskIndicator entity, ref EventLog eventLog, bool activate = true )
      {
         // Only the stored row is changed; the incoming entity supplies just Id and Name. Nothing
         // is saved here. Failures are logged but not rethrown, so ActivateEntities goes on with
         // the next entity.
         try
         {
            RiskIndicator dbRiskIndicator = _riskIndicatorRepository.Query( ri => ri.Id == entity.Id ).FirstOrDefault();
            if ( dbRiskIndicator != null )
            {
               // A null IsActive counts as inactive and becomes true on activation. A message is
               // logged only when the state actually changes.
               if ( activate )
               {
                  // database value = 'FALSE' or not set
                  if ( dbRiskIndicator.IsActive == null || false == dbRiskIndicator.IsActive )
                  {
                     dbRiskIndicator.IsActive = true;
                     EventLogHelper.Add( eventLog, EventSeverity.Information,
                        string.Format( AppResources.Importer_RiskIndicatorActivated, entity.Name, entity.Id ) );
                  }
               }

               // Deactivation changes only indicators that are exactly true. A null IsActive stays
               // null.
               if ( false == activate )
               {
                  // database value = 'TRUE'
                  if ( dbRiskIndicator.IsActive != null && true == dbRiskIndicator.IsActive )
                  {
                     dbRiskIndicator.IsActive = false;
                     EventLogHelper.Add( eventLog, EventSeverity.Information,
                        string.Format( AppResources.Importer_RiskIndicatorDeactivated, entity.Name, entity.Id ) );
                  }
               }
            }
            else
            {
               // A missing indicator is reported as a warning and is not created.
               string noMatchingElementMessage = string.Format( AppResources.Importer_RiskIndicatorMissingForActivation, entity.Name, entity.Id );
               EventLogHelper.Add( eventLog, EventSeverity.Warning, noMatchingElementMessage );
            }
         }
         catch ( System.Exception ex )
         {
            Logger.Error( ex, "Failure while changing activation status of risk indicator {0} ({1}).", entity.Id, entity.Name );

            string failureMessage = string.Format( AppResources.Importer_RiskIndicatorStatusChangeFailure, entity.Name, entity.Id );
            EventLogHelper.Add( eventLog, EventSeverity.Error, failureMessage, ex );
         }
      }

      /// <summary>
      /// Activates or deactivates the provided entities.
      /// </summary>
      /// <param name="entities">The entities to (de-)activate.</param>
      /// <param name="eventLog">The event log for being aware of potential problems.</param>
      /// <param name="deActivateOther">Determines if not listed entities shall be deactivated.</param>
      public void ActivateEntities( IEnumerable< RiskIndicator > entities, ref EventLog eventLog, bool deActivateOther = false )
      {
         // On a null or empty list the method returns before deActivateOther is applied, so an
         // empty list never deactivates every stored indicator.
         if ( entities == null || !entities.Any() )
         {
            EventLogHelper.Add( eventLog, EventSeverity.Information, AppResources.Importer_NoRiskIndicatorsForStatusChange );
            return;
         }

         // Null entries are skipped. Every listed indicator is activated, because activate
         // defaults to true.
         foreach ( RiskIndicator entity in entities )
         {
            if ( entity != null )
            {
               ActivateEntity( entity, ref eventLog );
            }
         }

         // Stored indicators whose Id is not in the list are passed to ActivateEntity with
         // activate false. The entities sequence is enumerated several times, so a lazily built
         // sequence is evaluated again each time.
         if ( deActivateOther )
         {
            IEnumerable< Guid > activeRiskIndicatorIds = entities.Select( ri => ri.Id );
            IEnumerable< RiskIndicator > toDeactivateRiskIndicators =
               _riskIndicatorRepository.Query( ri => !activeRiskIndicatorIds.Contains( ri.Id ) ).Where( ri => ri.IsActive != null || ri.IsActive == true );

            if ( toDeactivateRiskIndicators != null && toDeactivateRiskIndicators.Any() )
            {
               foreach ( RiskIndicator toDeActivateRiskIndicator in toDeactivateRiskIndicators )
               {
                  if ( toDeActivateRiskIndicator != null )
                  {
                     ActivateEntity( toDeActivateRiskIndicator, ref eventLog, false );
                  }
               }
            }
         }
      }

      #endregion

      #region ITransformDataExchangeTokenSets implementation

      /// <summary>
      /// Transforms the provided <see cref="DataExchangeTokenSet"/> collection to a transmission dependent <see cref="DataExchangeResultSet"/>,
      /// containing related model entities.
      /// </summary>
      /// <param name="dataExchangeTokenSets">The token sets with native entities.</param>
      /// <param name="eventLog">The event log for being aware of potential problems.</param>
      /// <param name="resultSet">The transmission dependent result <see cref="DataExchangeResultSet"/> to return data in.</param>
      /// <returns>
      /// A <see cref="Type"/> array with transformed entities.
      /// </returns>
      public Type[] TransformTokenSets( IEnumerable< DataExchangeTokenSet > dataExchangeTokenSets, EventLog eventLog,
         DataExchangeResultSet resultSet )
      {
         Contract.Requires< ArgumentNullException >( dataExchangeTokenSets != null, "dataExchangeTokenSets != null" );
         Contract.Requires< ArgumentNullException >( eventLog != null, "eventLog != null" );
         Contract.Requires< ArgumentNullException >( resultSet != null, "resultSet != null" );

         // The type array is returned whether or not fetching succeeds.
         Type[] entityTypes =
         {
            typeof ( RiskIndicator )
         };

         try
         {
            List< RiskIndicator > riskIndicators =
               DataExchangeManager.Instance.FetchFromTokenSets< RiskIndicator >( dataExchangeTokenSets );

            if ( riskIndicators != null && riskIndicators.Any() )
            {
               resultSet.AddResults( riskIndicators );
            }
         }
         catch ( System.Exception ex )
         {
            // Failures here are logged and recorded in the event log but not rethrown.
            Logger.Error( ex, "Failure while importing data exchange token sets with risk indicator." );

            EventLogHelper.Add( eventLog, EventSeverity.Error, AppResources.RiskIndicatorImport_CommonFailure, ex );
         }

         return entityTypes;
      }

      #endregion

      #region Public methods

      /// <summary>
      /// Fetches the risk indicator with the specified ID.
      /// </summary>
      /// <param name="riskIndicatorId">The ID of the risk indicator to fetch.</param>
      /// <returns>
      /// The risk indicator with the specified ID.
      /// </returns>
      public RiskIndicator Get( Guid riskIndicatorId )
      {
         try
         {
            RiskIndicator riskIndicator = _riskIndicatorRepository.Query( r => r.Id == riskIndicatorId ).FirstOrDefault();

            if ( riskIndicator != null )
            {
               // Name is replaced by the base-language translation of NameLanguageId. If no
               // translation exists, the stored Name is kept. An unknown Id returns null.
               ResourceTranslation translation = GetRiskIndicatorTranslations( riskIndicator.NameLanguageId );
               if ( translation != null )
               {
                  riskIndicator.Name = translation.ResourceText;
               }
            }

            return riskIndicator;
         }
         catch ( System.Exception ex )
         {
            Logger.Error( ex, "Failure while loading risk indicator with ID {0}.", riskIndicatorId );
            throw;
         }
      }

      /// <summary>
      /// Fetches the resource translation with the specified culture from the risk indicator resource set.
      /// </summary>
      /// <param name="resourceName">
      /// The name of the risk indicator resource to fetch.<para/>
      /// Usually this is the <c>NameLanguageId</c>.
      /// </param>
      /// <param name="culture">
      /// The culture of the resource translation to fetch.<para/>
      /// If this is <see langword="null"/>, the translation for system base language will be returned.
      /// </param>
      /// <returns>
      /// The resource translation with the specified culture.
      /// </returns>
      public ResourceTranslation GetRiskIndicatorTranslations( string resourceName, System.Globalization.CultureInfo culture = null )
      {
         try
         {
            // A null culture falls back to the system base language. The culture must match the
            // IETF tag exactly, so "de-DE" does not find a translation stored as "de".
            string baseLanguage = culture == null ?
               SystemConfigurationManager.Instance.BaseLanguage.IetfLanguageTag : culture.IetfLanguageTag;

            // Only the "RiskIndicatorList" resource set is searched, and the resource name is
            // compared ignoring case. The first match is returned, or null when none exists.
            return _resourceTranslationRepository.Query(
               r => r.ResourceSetName == "RiskIndicatorList" &&
                    String.Compare( r.ResourceName, resourceName, StringComparison.OrdinalIgnoreCase ) == 0 &&
                    r.Culture == baseLanguage )
               .FirstOrDefault();
         }
         catch ( System.Exception ex )
         {
            Logger.Error( ex, "Failure while getting resource translation for ID {0}.", resourceName );
            throw;
         }
      }

      #endregion
   }
}
