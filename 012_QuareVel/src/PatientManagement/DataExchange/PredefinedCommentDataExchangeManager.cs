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
using QuareVel.SystemConfiguration;

namespace QuareVel.PatientManagement.DataExchange
{
   /// <summary>
   /// Provides data exchange management for predefined comments.
   /// </summary>
   internal class PredefinedCommentDataExchangeManager :
      IImportNativeEntities< PredefinedComment >,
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
      /// Holds the predefined comment model repository.
      /// </summary>
      private Repository< IApplicationModelContext, PredefinedComment > _predefinedCommentRepository;

      #endregion

      #region ImportProviderAdapter properties

      /// <summary>
      /// The unit of work.
      /// </summary>
      private UnitOfWork _context;

      #endregion

      #region Constructors and destructors

      /// <summary>
      /// Initializes a new <see cref="PredefinedCommentDataExchangeManager"/> class with default settings.
      /// </summary>
      public PredefinedCommentDataExchangeManager() :
         this( new UnitOfWorkFactory< IApplicationModelContext >( ApplicationModelContext.Create ) )
      {
      }

      /// <summary>
      /// Initializes a new <see cref="PredefinedCommentDataExchangeManager"/> class with provided arguments.
      /// </summary>
      /// <param name="applicationContextFactory">The registration method for the application context.</param>
      public PredefinedCommentDataExchangeManager(
         UnitOfWorkFactory< IApplicationModelContext > applicationContextFactory )
      {
         // The factory is registered on every unit of work later assigned to Context, so it must
         // exist before the setter runs.
         Contract.Requires< ArgumentNullException >( applicationContextFactory != null, "applicationContextFactory != null" );

         _applicationContextFactory = applicationContextFactory;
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
            // Context must be set before any import. Setting it registers the application context
            // factory on the new unit of work and rebuilds the repository on it. Any failure is
            // logged and rethrown.
            try
            {
               _context = value;
               _context.Register( _applicationContextFactory );

               _predefinedCommentRepository = new Repository< IApplicationModelContext, PredefinedComment >( _context );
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
      public PredefinedComment ImportEntity(
         PredefinedComment entity,
         IRegisterEntityMerge< PredefinedComment > entityMergeRegistrar,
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
            PredefinedComment localPredefinedComment = null;
            // Existing comments are matched by Id only. For an existing comment, nothing is read
            // from the incoming entity apart from Id and, for the log text, LocalizedText.
            PredefinedComment dbPredefinedComment =
               _predefinedCommentRepository.Query( p => p.Id == entity.Id ).FirstOrDefault();

            if ( dbPredefinedComment == null )
            {
               // A new comment copies only Id and CommentLanguageId and is always stored as
               // active. The incoming IsActive is never read.
               localPredefinedComment = new PredefinedComment
               {
                  Id = entity.Id,
                  CommentLanguageId = entity.CommentLanguageId,
                  IsActive = true
               };

               _predefinedCommentRepository.Add( localPredefinedComment );

               EventLogHelper.Add( eventLog, EventSeverity.Information,
                  string.Format( AppResources.Importer_PredefinedCommentImported, entity.LocalizedText, entity.Id ) );
            }
            else
            {
               localPredefinedComment = dbPredefinedComment;

               // Even with AlwaysOverwrite, an existing comment is only reactivated and no
               // other field is overwritten. Without the flag, the stored row stays untouched and
               // nothing is logged.
               if ( sessionConfiguration.Options.DefaultOverwriteOptions.HasFlag(
                  DataExchangeOverwriteOptions.AlwaysOverwrite ) )
               {
                  // database value = 'FALSE'
                  if ( localPredefinedComment.IsActive == false )
                  {
                     localPredefinedComment.IsActive = true;
                     EventLogHelper.Add( eventLog, EventSeverity.Information,
                        string.Format( AppResources.Importer_PredefinedCommentReactivated, entity.LocalizedText, entity.Id ) );
                  }
               }
            }

            // With the Pessimistic strategy each entity is saved at once. Otherwise the change stays
            // pending in the unit of work.
            if ( SystemConfigurationManager.Instance.ImportStoreStrategy == ImportStoreStrategy.Pessimistic )
            {
               Context.Save();
            }

            return localPredefinedComment;
         }
         catch ( System.Exception ex )
         {
            // The failure goes to both the logger and the event log and is then rethrown, so the
            // caller still sees it.
            Logger.Error( ex, "Failure while importing predefined comment {0} ({1}).", entity.Id, entity.LocalizedText );

            string importFailureMessage = string.Format( AppResources.Importer_PredefinedCommentImportFailure, entity.LocalizedText, entity.Id );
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
      public void ImportEntities( DataExchangeResultSetImporterParameter< PredefinedComment > importerParameter )
      {
         Contract.Requires< ArgumentNullException >( importerParameter != null, "importerParameter != null" );

         string importProgressMessage = AppResources.EntityImport_PredefinedComments;
         // The singular progress text is used only for exactly one entity. Count() enumerates the
         // sequence once more for this check.
         if ( importerParameter != null &&
              importerParameter.ImportEntities != null &&
              importerParameter.ImportEntities.Count() == 1 )
         {
            importProgressMessage = AppResources.EntityImport_PredefinedComment;
         }

         DatabaseResultSetImportHelper.ImportEntities( importerParameter, this, importProgressMessage );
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
      public Type[] TransformTokenSets( IEnumerable< DataExchangeTokenSet > dataExchangeTokenSets, EventLog eventLog, DataExchangeResultSet resultSet )
      {
         Contract.Requires< ArgumentNullException >( dataExchangeTokenSets != null, "dataExchangeTokenSets != null" );
         Contract.Requires< ArgumentNullException >( eventLog != null, "eventLog != null" );
         Contract.Requires< ArgumentNullException >( resultSet != null, "resultSet != null" );

         // The type array is returned whether or not fetching succeeds.
         Type[] entityTypes =
         {
            typeof ( PredefinedComment )
         };

         try
         {
            List< PredefinedComment > predefinedComments =
               DataExchangeManager.Instance.FetchFromTokenSets< PredefinedComment >( dataExchangeTokenSets );

            // A null or empty fetch result adds nothing to the result set.
            if ( predefinedComments != null && predefinedComments.Any() )
            {
               resultSet.AddResults( predefinedComments );
            }
         }
         catch ( System.Exception ex )
         {
            // Failures here are logged and recorded in the event log but not rethrown. The caller
            // still receives the type array.
            Logger.Error( ex, "Failure while importing data exchange token sets with predefined comments." );

            EventLogHelper.Add( eventLog, EventSeverity.Error, AppResources.PredefinedCommentImport_CommonFailure, ex );
         }

         return entityTypes;
      }

      #endregion
   }
}
