/*
 * Drives the import of one entity type out of a DataExchangeResultSet. Import wraps the result set
 * in a DataExchangeResultSetImporterParameter and hands it to a caller-supplied action only when
 * entities of that type exist; any exception is logged, written to the event log and rethrown.
 * ImportEntities is a per-entity loop such an action can use: it passes each entity to an
 * IImportNativeEntities implementation, counts successes and failures without stopping, and writes
 * one summary event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.Events;
using QuareVel.Logging;

namespace QuareVel.DataExchange.ResultSet
{
  public static class DatabaseResultSetImportHelper
  {
    private static readonly ILogger Logger = LogFactory.Instance.Create ( Log.DataExchange );

    /// <summary>
    /// Imports the specified data exchange result set.
    /// </summary>
    /// <typeparam name="TEntity">The type of the entity.</typeparam>
    /// <param name="dataExchangeResultSet">The data exchange result set.</param>
    /// <param name="sessionConfiguration">The session configuration.</param>
    /// <param name="dataExchangeTransmission">The data exchange transmission.</param>
    /// <param name="eventLog">The event log.</param>
    /// <param name="entityImporter">The entity importer.</param>
    public static void Import<TEntity>(DataExchangeResultSet dataExchangeResultSet
                                       , DataExchangeSessionConfiguration sessionConfiguration
                                       , DataExchangeTransmission dataExchangeTransmission
                                       , EventLog eventLog
                                       , Action<DataExchangeResultSetImporterParameter< TEntity >> entityImporter 
                                       )
      where TEntity : class
    {
      Contract.Requires<ArgumentNullException>(dataExchangeResultSet != null);
      Contract.Requires<ArgumentNullException>(sessionConfiguration != null);
      Contract.Requires<ArgumentNullException>(entityImporter != null);
      Contract.Requires<ArgumentNullException>(eventLog != null);

      try
      {
        // The constructor reuses the merge dictionary stored in the result set or adds a new one,
        // so it changes the result set even when no TEntity entities exist, and later importers
        // share its registrations.
        DataExchangeResultSetImporterParameter<TEntity> importerParameter =
          new DataExchangeResultSetImporterParameter<TEntity>(dataExchangeResultSet)
          {
            DataExchangeSessionConfiguration = sessionConfiguration,
            DataExchangeTransmission = dataExchangeTransmission,
            EventLog = eventLog
          };

        // Reading ImportEntities copies the current TEntity entries into a new list; an
        // unregistered type gives an empty list, so the action is skipped.
        IEnumerable<TEntity> entities = importerParameter.ImportEntities;
        if ( entities != null
          && entities.Any ( ) )
        {
          entityImporter.Invoke(importerParameter);
        } // if
      }
      catch ( System.Exception e )
      {
        // The failure goes to the logger and to the event log as an error naming the type, then
        // throw rethrows it with its original stack trace.
        Logger.Error ( e
                     , "Failure while importing entites of type {0}."
                     , typeof ( TEntity ) );
        EventLogHelper.Add ( eventLog
                           , EventSeverity.Error
                           , String.Format(QuareVel.Properties.Resources.Import_EntityImportFailure, typeof ( TEntity ))
                           , null );
        throw;
      }
    } // Import

    /// <summary>
    /// Imports the entities.
    /// </summary>
    /// <typeparam name="TEntity">The type of the entity.</typeparam>
    /// <param name="importerParameter">The importer parameter.</param>
    /// <param name="entityImporter">The entity importer.</param>
    /// <param name="entitiesName">Name of the entities.</param>
    public static void ImportEntities<TEntity> (DataExchangeResultSetImporterParameter<TEntity> importerParameter
                                                , IImportNativeEntities<TEntity> entityImporter
                                                , [ Localizable ( true ) ] string entitiesName
                                                ) where TEntity : class
    {
      // Each read of ImportEntities builds a fresh list from the result set, so the checks, the
      // count and the loop below each get their own copy.
      if ( importerParameter.ImportEntities == null
        || ( importerParameter.ImportEntities.Any ( ) == false ) )
      {
        return;
      } // if

      // Null entries are counted here but skipped below: with 5 entries, one null and one that
      // throws, the summary reads 5 total, 3 successful, 1 failed.
      var numberOfImports = importerParameter.ImportEntities.Count();
      var numberOfSuccessfullyImports = 0;
      var numberOfFailedImports = 0;

      foreach ( TEntity entity in importerParameter.ImportEntities )
      {
        if ( entity == null )
          continue;

        // An entity's exception is logged and counted but not rethrown, so one bad entity does not
        // stop the rest.
        try
        {
          entityImporter.ImportEntity ( entity
                                      , importerParameter
                                      , importerParameter.DataExchangeSessionConfiguration
                                      , importerParameter.DataExchangeTransmission
                                      , importerParameter.EventLog );
          numberOfSuccessfullyImports++;
        }
        catch ( System.Exception e )
        {
          numberOfFailedImports++;
          Logger.Error ( e
                       , "Failure while importing data of type {0}."
                       , typeof(TEntity) );
        }

      } // foreach

      // EventLog has a public setter and may be null here, so the summary is written only when a
      // log is present.
      if ( importerParameter.EventLog != null )
      {
        string message = String.Format ( QuareVel.Properties.Resources.DatabaseResultSetImportHelper_ImportEntities_Import_of__0___1__completed___2__successfully____3__failed___
                                       , numberOfImports
                                       , entitiesName
                                       , numberOfSuccessfullyImports
                                       , numberOfFailedImports );

        EventLogHelper.Add ( importerParameter.EventLog
                           , EventSeverity.Information
                           , message
                           , null );
      } // if
    } // ImportEntities
  } // DatabaseResultSetImportHelper
} // QuareVel.DataExchange.ResultSet
